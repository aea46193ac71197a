namespace MdsApi
{
    /// <summary>
    /// Defines an iterator over the items of a MessageItem.
    /// </summary>
    public interface IMessageItemIterator
    {
        /// <summary>
        /// Gets the IMessage item.
        /// </summary>
        IMessageItem Value
        {
            get;
        }

        /// <summary>
        /// Moves the iterator one step forward.
        /// </summary>
        /// <returns>true if the current value is valid and can be accessed; otherwise false.</returns>
        bool Fetch();
    }
}
