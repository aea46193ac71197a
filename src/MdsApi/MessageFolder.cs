/*
 * Keeps a folder in memory as two ArrayLists, child folders and items, each in insertion order and
 * allowing repeated names. Single lookups scan linearly and return the first match; the iterator
 * methods wrap a live enumerator of a list together with a name filter, where
 * MessageFolderName.All or FID.Unknown means no filter. Equality is structural and recursive: same
 * name, then items in order, then children in order.
 */
using System;
using System.Collections;

namespace MdsApi
{
	[Serializable]
	internal class MessageFolder : IMessageFolder
	{
		#region fields
		protected MessageFolderName folderName;
		protected ArrayList children = new ArrayList();
		protected ArrayList items = new ArrayList();
		#endregion

		public MessageFolder( MessageFolderName name )
		{
			folderName = name;
		}

		// overrides
		public override MessageFolderName Name
		{
			get
			{
				return folderName;
			}
		}

		public override void AddChild( IMessageFolder child )
		{
			children.Add( child );
		}

		public override void AddItem( IMessageItem item )
		{
			items.Add( item );
		}

		/// <summary>
		/// First match wins, so later folders with the same name are reachable only through
		/// GetFolders(name).
		/// </summary>
		public override IMessageFolder GetFolder( MessageFolderName name )
		{
			foreach ( IMessageFolder fld in children )
				if ( fld.Name == name )
					return fld;

			return null;
		}

		public override IMessageItem GetItem( FID name )
		{
			foreach ( IMessageItem itm in items )
				if ( itm.Id == name )
					return itm;

			return null;
		}

		public override IMessageFolderIterator GetFolders()
		{
			return GetFolders( MessageFolderName.All );
		}

		/// <summary>
		/// The enumerator runs over the live list, so adding or removing children while an iterator
		/// is in use invalidates it; MoveNext then throws InvalidOperationException, which the
		/// iterator turns into Fetch returning false.
		/// </summary>
		public override IMessageFolderIterator GetFolders( MessageFolderName name )
		{
			return new MessageFolderIterator( children.GetEnumerator(), name );
		}

		public override IMessageItemIterator GetItems()
		{
			return new MessageItemIterator( items.GetEnumerator(), FID.Unknown );
		}

		public override IMessageItemIterator GetItems( FID name )
		{
			return new MessageItemIterator( items.GetEnumerator(), name );
		}
	
		public override IMessageFolder CreateChild( MessageFolderName name )
		{
			IMessageFolder child = new MessageFolder( name );
			AddChild( child );
			
			return child;
		}

		/// <summary>
		/// ArrayList.Remove matches with Equals, which this class overrides structurally, so the
		/// first child equal in content is removed, not necessarily the same instance.
		/// </summary>
		public override void RemoveChild( IMessageFolder child )
		{
			if ( child != null )
				children.Remove( child );
		}

		/// <summary>
		/// Only the first item with this Id is removed; later duplicates stay, and no match leaves
		/// the list unchanged.
		/// </summary>
		public override void RemoveItem( FID name )
		{
			int pos = -1;

			for ( int i = 0; i < items.Count; i++ )
			{
				IMessageItem mi = (IMessageItem)items[i];
				if ( mi.Id == name )
				{
					pos = i;
					break;
				}
			}

			if ( pos != -1 )
				items.RemoveAt( pos );
		}
	
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is MessageFolder ) )
				return false;

			return Equals( (MessageFolder)obj );
		}

		/// <summary>
		/// Order matters: a folder holding items A then B is not equal to one holding B then A,
		/// even when both have the same name.
		/// </summary>
		public bool Equals( MessageFolder folder )
		{
			if ( Name != folder.Name )
				return false;

			IMessageItemIterator itemIter1 = GetItems();
			IMessageItemIterator itemIter2 = folder.GetItems();
			
			bool moreFolder1 = itemIter1.Fetch();
			bool moreFolder2 = itemIter2.Fetch();

			while ( moreFolder1 && moreFolder2 )
			{
				if ( !itemIter1.Value.Equals( itemIter2.Value ) )
					return false;
				
				moreFolder1 = itemIter1.Fetch();
				moreFolder2 = itemIter2.Fetch();
			}

			if ( moreFolder1 != moreFolder2 )
				return false;

			IMessageFolderIterator folderIter1 = GetFolders();
			IMessageFolderIterator folderIter2 = folder.GetFolders();
			
			moreFolder1 = folderIter1.Fetch();
			moreFolder2 = folderIter2.Fetch();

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
	}
}
