namespace MdsApi
{
    /// <summary>
    /// Defines an iterator over the child folders of a MessageItem.
    /// </summary>
    public interface IMessageFolderIterator
    {
        /// <summary>
        /// Gets the current value of the iterator.
        /// </summary>
        IMessageFolder Value
        {
            get;
        }

        /// <summary>
        /// Moves the iterator one step forward.
        /// </summary>
        /// <returns>true if the current value is valid and can be acced; otherwise false.</returns>
        bool Fetch();
    }
}
