/*
 * Iterators with no elements. Fetch always returns false, so a while (it.Fetch()) loop runs zero
 * times, and Value is always null.
 */
using MdsApi;

namespace MdsApiHelper
{
	public class DummyItemIterator : IMessageItemIterator
	{
		#region IMessageItemIterator Members

		virtual public IMessageItem Value
		{
			get
			{
				return null;
			}
		}

		virtual public bool Fetch()
		{
			return false;
		}

		#endregion
	}

	// ----------------

	public class DummyFolderIterator : IMessageFolderIterator
	{
		#region IMessageFolderIterator Members

		virtual public IMessageFolder Value
		{
			get
			{
				return null;
			}
		}

		virtual public bool Fetch()
		{
			return false;
		}
		#endregion
	}
}
