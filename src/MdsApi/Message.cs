/*
 * Implements IMessage by forwarding every folder operation to a single root MessageFolder, so the
 * message's top-level folders are that root's children and follow its ordering and lookup rules.
 * Equality walks those top-level folders pairwise, and the inherited hash is built from the same
 * children.
 */
using System;

namespace MdsApi
{
	/// <summary>
	/// Message implementation holding its folders in a root folder.
	/// </summary>
	[Serializable]
	internal class Message : IMessage
	{
		#region overrides
		public override IMessageFolder GetFolder( MessageFolderName name )
		{
			return rootFolder.GetFolder( name );
		}

		public override IMessageFolderIterator GetFolders()
		{
			return rootFolder.GetFolders();
		}

		public override IMessageFolderIterator GetFolders( MessageFolderName name )
		{
			return rootFolder.GetFolders( name );
		}

		public override IMessageFolder CreateFolder( MessageFolderName name )
		{
			return rootFolder.CreateChild( name );
		}
	
		public override void RemoveFolder( IMessageFolder child )
		{
			rootFolder.RemoveChild( child );
		}

		public override void AddFolder( IMessageFolder child )
		{
			rootFolder.AddChild( child );
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is Message ) )
				return false;

			return Equals( (Message)obj );
		}

		/// <summary>
		/// Advances both iterators in lockstep and stops at the first unequal pair; if the loop
		/// ends because one side ran out, the differing Fetch results mean one message has more
		/// folders, so two matching folders against three gives false.
		/// </summary>
		public bool Equals( Message msg )
		{
			IMessageFolderIterator folderIter1 = GetFolders();
			IMessageFolderIterator folderIter2 = msg.GetFolders();
			
			bool moreFolder1 = folderIter1.Fetch();
			bool moreFolder2 = folderIter2.Fetch();

			while ( moreFolder1 && moreFolder2 )
			{
				if ( !folderIter1.Value.Equals( folderIter2.Value ) )
					return false;
				
				moreFolder1 = folderIter1.Fetch();
				moreFolder2 = folderIter2.Fetch();
			}

			if ( moreFolder1 != moreFolder2 )
				return false;

			return true;
		}
		#endregion

		#region fields
		/// <summary>
		/// Hidden container whose own name never enters equality or the hash, because both only
		/// iterate its children.
		/// </summary>
		protected MessageFolder rootFolder = new MessageFolder( MessageFolderName.All );
		#endregion
	}
}
