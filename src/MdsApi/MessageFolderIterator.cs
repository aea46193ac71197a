/*
 * Filters an enumerator over a folder's children by name, where MessageFolderName.All lets every
 * folder through. Fetch advances to the next match and must succeed before Value is meaningful;
 * Value before the first Fetch or after the end yields null.
 */
using System;
using System.Collections;

namespace MdsApi
{
	/// <summary>
	/// Iterates the child folders of a folder, optionally filtered by name.
	/// </summary>
	internal class MessageFolderIterator : IMessageFolderIterator
	{
		private IEnumerator parentCollection;
		private MessageFolderName folderName;

		public MessageFolderIterator( IEnumerator parentColl, MessageFolderName name )
		{
			parentCollection = parentColl;
			folderName = name;
		}

		#region overrides
		public IMessageFolder Value
		{
			get
			{
				try
				{
					return parentCollection.Current as IMessageFolder;
				}
				catch ( InvalidOperationException )
				{
					return null;
				}
			}
		}

		public bool Fetch()
		{
			try
			{
				while ( parentCollection.MoveNext() )
				{
					IMessageFolder folder = parentCollection.Current as IMessageFolder;
					// A null or non-folder entry ends the iteration as if the list were exhausted,
					// rather than being skipped.
					if ( folder == null )
						return false;

					if ( folderName == MessageFolderName.All || folder.Name == folderName )
						return true;
				}

				return false;
			}
			catch ( InvalidOperationException )
			{
				return false;
			}
		}
		#endregion
	}
}
