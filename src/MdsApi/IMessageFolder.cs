using System;
using System.Text;

namespace MdsApi
{
	/// <summary>
	/// An abstract folder of IMessageItem objects that appears in an IMessage object.
	/// IMessageFolders can contain IMessageItems and other IMessageFolders as child folders.
	/// 
	/// The IMessageFolder operations can be used to deal with an IMessageFolder object.
	/// Accepted operations are the following:
	///
	/// <h3>Accessing Properties</h3>
	/// <ul>
	/// <li> IMessageFolder::Name
	/// </ul>
	///
	/// The property links an IMessageFolder object to a specific MessageFolderName identifier.
	/// The caller needs to know about the available MessageFolderName identifiers that can be used.
	///
	/// <h3>Reading Field Value</h3>
	/// <ul>
	/// <li> IMessageFolder::GetItem()
	/// </ul>
	///
	/// IMessageFolder::GetItem() is used to get an IMessageItem that belongs to this IMessageFolder.
	/// The caller must know the name (FID) of the required IMessageItem in order to get the appropriate
	/// IMessageItem object. There is no way to access a IMessageItem by index. Once, the required
	/// IMessageItem is acquired it can be used to access its value and type. Applications that need
	/// to retrieve all available IMessageItems can use the IMessageFolder::GetItems() operation.
	///
	/// If the IMessageItem can not be found GetItem() will return null.
	///
	/// <h3>Multiple Instances of IMessageFolders</h3>
	/// <ul>
	/// <li> IMessageFolder::GetFolder()
	/// <li> IMessageFolder::GetFolders()
	/// </ul>
	/// Multiple IMessageFolders can exist in an IMessageFolder with the same name.
	/// In order to access all these instances there is an iterator IMessageFolderIterator available.
	/// The caller can iterate over the IMessageFolders (the child instances) by using the IMessageFolderIterator's 
	/// operation IMessageFolderIterator::Fetch().
	///
	/// If only one instance of such an IMessageFolder is assumed the facilitation of the iterator can be 
	/// avoided by using the IMessageFolder::GetFolder() operation which will just return the first IMessageFolder found.
	/// It will return null if no IMessageFolder can be found.
	///
	/// <h3>Multiple Instances of IMessageItems</h3>
	/// <ul>
	/// <li> IMessageFolder::GetItem()
	/// <li> IMessageFolder::GetItems()
	/// </ul>
	/// Multiple IMessageItems can exist in an IMessageFolder with the same name.
	/// In order to access all these instances there is an iterator IMessageItemIterator available.
	/// The caller can iterate over the IMessageItems by using the IMessageItemIterator's operation IMessageItemIterator::Fetch().
	///
	/// If only one instance of such an IMessageItem is assumed the facilitation of the iterator can be 
	/// avoided by using the IMessageFolder::GetItem() operation which will just return the first IMessageItem found.
	/// It will return null if no IMessageItem can be found.
	///
	/// <h3>Creating Nested IMessageFolders</h3>
	/// <ul>
	/// <li> IMessageFolder::CreateChild()
	/// </ul>
	///
	/// IMessageFolder::CreateChild() is used to create an additional layer of IMessageFolders (nested IMessageFolders).
	/// The function will return a new child IMessageFolder object and associates it
	/// with the given IMessageFolder. The caller will need such new child instances in order to add
	/// IMessageItems to them.
	///
	/// <h3>Creating and Adding IMessageItems</h3>
	/// <ul>
	/// <li> IMessageFolder::AddItem()
	/// </ul>
	///
	/// An IMessageFolder can hold zero to any number of IMessageItems. If there should be
	/// IMessageItems they can be added by invoking the IMessageFolder::AddItem() operation.
	/// It is highly recommended to not reuse IMessageItems instance
	/// (and especially not to re-assign their values).
	/// </summary>
	[Serializable]
	abstract public class IMessageFolder
	{	
		/// <summary>
		/// Hash code built from the structure of the folder
		/// </summary>
		public override int GetHashCode()
		{
			StringBuilder sb = new StringBuilder();
			CollectForHash( ref sb, 0 );

			String tmp = sb.ToString();
			return tmp.GetHashCode();
		}

		/**
		 * Collect the level and name of this folder, its items and its child
		 * folders in a StringBuilder. This method is recursive.
		 */
		public void CollectForHash( ref StringBuilder sb, int level )
		{
			sb.Append( level ).Append( "F" ).Append( Name ).Append( "." );
			IMessageItemIterator items = GetItems();
			while ( items.Fetch() )
			{
				items.Value.CollectForHash( ref sb, level + 1 ); 
			}
			
			IMessageFolderIterator folders = GetFolders();
			while ( folders.Fetch() )
			{
				folders.Value.CollectForHash( ref sb, level+1 );
			}
		}

		/// <summary>
		/// Factory
		/// </summary>
		public static IMessageFolder New( MessageFolderName name )
		{
			return new MessageFolder( name );
		}
		
		/////////////////////// ABSTRACT INTERFACE /////////////////////		
		
		/// <summary>
		/// The name of this IMessageFolder
		/// </summary>
		abstract public MessageFolderName Name{ get; }

		/// <summary>
		/// Returns the IMessageFolder with the given name.
		/// Returns null if no such IMessageFolder could be
		/// found
		///
		/// This call is redundant to Iterate the IMessageFolders and using
		/// IMessageFolderIterator.Value.Name to look for a
		/// given name.
		/// </summary>
		/// <returns>The folder or null</returns>
		abstract public IMessageFolder		GetFolder		( MessageFolderName name );
		/// <summary>
		/// This method can be used for iterating the IMessageFolders in an IMessageFolder.
		/// </summary>
		abstract public IMessageFolderIterator		GetFolders		();
		/// <summary>
		/// This method can be used for iterating the IMessageFolders with a given name
		/// in an IMessageFolder. It is recommended to use the GetFolder method first and
		/// iterate here only if multiple instances with the same name exist.
		/// </summary>
		abstract public IMessageFolderIterator		GetFolders		( MessageFolderName name );

		/// <summary>
		/// Returns the IMessageItem with the given name.
		/// Returns null if no such IMessageItem could be found.
		///
		/// This call is redundant to Iterate the IMessageItems and using
		/// IMessageItemIterator.Value.Id to look for a given name.
		/// </summary>
		abstract public IMessageItem 		GetItem			( FID name );
		/// <summary>
		/// This method can be used for iterating the IMessageItems in an IMessageFolder.
		/// It is recommended to use the IMessageFolder::GetItem method first and
		/// iterate here only if multiple instances with the same name exist.
		/// </summary>
		abstract public IMessageItemIterator		GetItems		();
		/// <summary>
		/// This method can be used for iterating the IMessageItems with a given name
		/// in an IMessageFolder. It is recommended to use the IMessageFolder::GetItem method first and
		/// iterate here only if multiple instances with the same name exist.
		/// </summary>
		abstract public IMessageItemIterator		GetItems		( FID name );

		/// <summary>
		/// Creates a new IMessageFolder within the IMessageFolder and returns it.
		/// </summary>
		abstract public IMessageFolder		CreateChild		( MessageFolderName name );
		/// <summary>
		/// Removes the given folder from the folder.
		/// 
		/// The method does nothing if child is null.
		/// </summary>
		abstract public void				RemoveChild		( IMessageFolder child );
		/// <summary>
		/// Adds the folder as child.
		/// </summary>
		abstract public void				AddChild		( IMessageFolder child );

		/// <summary>
		/// Removes the first item with the given name from the folder.
		/// </summary>
		abstract public void				RemoveItem		( FID name );
		/// <summary>
		/// Adds the given item to the folder.
		/// </summary>
		abstract public void				AddItem			( IMessageItem item );
	}
}
