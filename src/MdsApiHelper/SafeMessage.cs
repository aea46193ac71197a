/*
 * Null-safe entry point over a message. Indexing by folder name returns a wrapper for that folder,
 * or one shared empty wrapper when the message or folder is missing, so chained lookups end at
 * default items instead of throwing.
 */
using MdsApi;

namespace MdsApiHelper
{
	public class SafeMessage
	{
		IMessage m_Message;
		SafeMessageFolder m_DummyFolder;
		SafeMessageItem m_DefaultValue;

        public SafeMessage(IMessage message)
		{
			m_Message = message; 

			m_DummyFolder = new SafeMessageFolder();
			m_DefaultValue = new SafeMessageItem();
		}

		public SafeMessageFolder this[MessageFolderName folderName]
		{
			get {
				if (m_Message == null)
					return m_DummyFolder;
				
				IMessageFolder folder = m_Message.GetFolder(folderName);
				
				if (folder == null)
					return m_DummyFolder; 

				return new SafeMessageFolder(folder, m_DefaultValue); 
			}
		}

		/// <summary>
		/// Updates both the empty wrapper's default and the default given to wrappers created
		/// afterwards; wrappers already handed out keep their old default.
		/// </summary>
		private void SetDefaultValue(SafeMessageItem def)
		{
			m_DummyFolder.SetDefaultValue(def);
			m_DefaultValue = def;
		}
	}
}
