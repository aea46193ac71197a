/*
 * Works like the folder iterator but over a folder's items, matching on Id, with FID.Unknown
 * letting every item through; a Value read before the first Fetch or past the end also comes back
 * as null.
 */
using System;
using System.Collections;

namespace MdsApi
{
	/// <summary>
	/// Iterates the items of a folder, optionally filtered by name.
	/// </summary>
	internal class MessageItemIterator : IMessageItemIterator
	{
		private IEnumerator parentCollection;
		private FID itemName;

		public MessageItemIterator( IEnumerator parentColl, FID name )
		{
			parentCollection = parentColl;
			itemName = name;
		}

		#region overrides
		public IMessageItem Value
		{
			get
			{
				try
				{
					return parentCollection.Current as IMessageItem;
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
					IMessageItem item = parentCollection.Current as IMessageItem;
					if ( item == null )
						return false;

					// Because FID.Unknown means no filter, items whose Id is FID.Unknown cannot be
					// selected on their own through this iterator.
					if ( itemName == FID.Unknown || item.Id == itemName )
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
