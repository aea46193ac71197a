/*
 * Wraps a message folder that may be absent, so lookups can be chained without null checks. A
 * missing subfolder yields an empty wrapper, and a missing field yields the default item, whose
 * accessors that take a fallback return the caller's value.
 */
using MdsApi;

namespace MdsApiHelper
{
	public class SafeMessageFolder
	{
		IMessageFolder m_Folder;
		SafeMessageItem m_DefaultValue;

		public SafeMessageFolder()
		{
			m_DefaultValue = new SafeMessageItem();
		}

		public SafeMessageFolder(SafeMessageItem def)
		{
			m_DefaultValue = def;
			if (m_DefaultValue == null)
				m_DefaultValue = new SafeMessageItem();
		}

		public SafeMessageFolder(IMessageFolder f)
		{
			m_Folder = f;
			m_DefaultValue = new SafeMessageItem();
		}

		public SafeMessageFolder(IMessageFolder f, SafeMessageItem def)
		{
			m_Folder = f;
			m_DefaultValue = def;
			if (m_DefaultValue == null)
				m_DefaultValue = new SafeMessageItem();
		}

		public void SetDefaultValue(SafeMessageItem def)
		{
			m_DefaultValue = def;
		}

		/// <summary>
		/// With no underlying folder, this returns an empty wrapper with a fresh default item. When
		/// only the child is missing, the empty wrapper keeps this folder's default, so nested
		/// misses end at that same default item.
		/// </summary>
		public SafeMessageFolder this[MessageFolderName folderName]
		{
			get {
				if (m_Folder == null)
					return new SafeMessageFolder();
				
				IMessageFolder folder = m_Folder.GetFolder(folderName);

				if (folder == null)
				{
					return new SafeMessageFolder(m_DefaultValue); 
				}

				return new SafeMessageFolder(folder, m_DefaultValue); 
			}
		}

		/// <summary>
		/// Every missing field returns the same default instance, so values changed through its
		/// setters show up on every miss.
		/// </summary>
		public ISafeMessageItem this[FID itemName]
		{
			get {
				if (m_Folder == null)
					return m_DefaultValue;

				IMessageItem item = m_Folder.GetItem(itemName);
				
				if (item == null)
					return m_DefaultValue;
				
				return new SafeMessageRealItemAdapter(item);
			}
		}

		public IMessageFolder GetUnderlyingFolder()
		{
			return m_Folder;
		}
		
		public bool IsValidFolder()
		{
			return m_Folder != null;
		}

		public IMessageFolderIterator GetFolders(MessageFolderName iFolderName)
		{
			if (m_Folder == null)
				return new DummyFolderIterator();

			return m_Folder.GetFolders(iFolderName);
		}

		public IMessageItemIterator GetItems()
		{
			if (m_Folder == null)
				return new DummyItemIterator();
			
			return m_Folder.GetItems();
		}
	}
}
