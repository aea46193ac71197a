using System;
using System.Text;

namespace MdsApi
{
	/// <summary>
	/// An abstract message format that transports IMessageFolders.
	///
	/// The IMessage operations can be used to accumulate data and handover data.
	///
	/// The operations that are accepted are the following:
	///
	/// <h3>Getting IMessageFolders</h3>
	/// <ul>
	/// <li> IMessage::GetFolder()
	/// </ul>
	/// IMessage::GetFolder() can be used in order to get folders from this IMessage.
	/// If there are multiple instances of folders with the same name, the operation will
	/// return the first one. This call is similar to creating an IMessageFolderIterator (GetFolders())
	/// and looking for the correct IMessageFolder name. GetFolder() will return null or
	/// the IMessageFolder.
	///
	/// <h2>Iterating Folders</h2>
	/// <ul>
	/// <li> IMessageFolderIterator::Fetch()
	/// <li> IMessageFolderIterator::Value
	/// <li> IMessageFolder::Name
	/// </ul>
	/// IMessageFolderIterator::Fetch() can be used in order to get all the folders that exist in an IMessage.
	/// It moves to the next IMessageFolder which is then available through IMessageFolderIterator::Value.
	/// When there are no more IMessageFolders left, Fetch will return false.
	/// This operation can be also applied to get all the child folders that exist in an IMessageFolder.
	///
	/// In case some specific IMessageFolders should be returned only, IMessageFolder::Name
	/// can be used to select the interesting folders for further inspection.
	///
	/// The below algorithm can be used in order to acquire more information about the layering
	/// of an IMessage:
	/// 1) Create an IMessageFolder iterator using the operation IMessage::GetFolders().
	/// 2) Use the iterator to detect an IMessageFolder by calling IMessageFolderIterator::Fetch() and IMessageFolderIterator::Value.
	/// 3) Create and use an IMessageFolder::GetItems() iterator to detect the IMessageItems in the IMessageFolder.
	/// 4) Create and use an IMessageFolder::GetFolders() iterator to detect all child folders of the current IMessageFolder.
	/// 5) Use IMessageItemIterator::Fetch() to get each item.
	/// 6) If an item with an unknown name should be returned and queried ( IMessageItemIterator::Value ) its root IMessageFolder and all possible
	/// child folders must be iterated until all IMessageItems have been accessed.
	///
	/// The following restrictions come often up:
	/// <ul>
	/// <li> IMessageItems are restricted to elementary types.
	/// <li> An IMessageFolder in general can support an unknown range of potential names. In order to access
	/// an IMessageItem and query it, the name must be known. Any software solution
	/// accessing and querying such an IMessage (IMessageFolder) should not depend on a specific name
	/// of an IMessageItem (IMessageFolder). It should BE ABLE TO DEAL with any possible name an IMessageItem
	/// (IMessageFolder) might have.
	/// <li> Iterators are restricted to their parent objects
	/// </ul>
	/// </summary>
	[Serializable] 
	abstract public class IMessage
	{
		/// <summary>
		/// Hash code built from the structure of the folders of the message
		/// </summary>
		public override int GetHashCode()
		{
			StringBuilder sb = new StringBuilder();
			IMessageFolderIterator iterator = GetFolders();
			while ( iterator.Fetch() )
			{
				iterator.Value.CollectForHash( ref sb, 0 );
			}

			String tmp = sb.ToString();
			return tmp.GetHashCode();
		}

		/// <summary>
		/// Factory
		/// </summary>
		public static IMessage New()
		{
			return new Message();
		}

		///////////////////////ABSTRACT INTERFACE /////////////////////////
		
		/// <summary>
		/// Returns the IMessageFolder with the given name, or null if no such
		/// folder exists.
		///
		/// This call is redundant to iterate the IMessageFolders and using
		/// IMessageFolder::Name to look for a given name.
		/// </summary>
		abstract public IMessageFolder				GetFolder           ( MessageFolderName	name );
		/// <summary>
		/// This method can be used for iterating the IMessageFolders in an IMessage.
		/// </summary>
		abstract public IMessageFolderIterator		GetFolders          ();
		/// <summary>
		/// This method can be used for iterating the IMessageFolders with a given name
		/// in an IMessage. It is recommended to use the GetFolder() method first and
		/// iterate here only if multiple instances with the same name exist.
		/// </summary>
		abstract public IMessageFolderIterator		GetFolders          ( MessageFolderName name );
		/// <summary>
		/// Creates a new IMessageFolder within the IMessage and returns it.
		/// </summary>
		abstract public IMessageFolder				CreateFolder        ( MessageFolderName name );
		/// <summary>
		/// Removes the given folder from the message.
		/// The method does nothing if child is null.
		/// </summary>
		abstract public void						RemoveFolder      	( IMessageFolder child );
		/// <summary>
		/// Adds the given folder as a child to this message.
		/// </summary>
		abstract public void						AddFolder           ( IMessageFolder child );
	}
}
