namespace MdsApi
{
    /// <summary>
    /// Specifies the prefered history compression.
    /// </summary>
    public enum HistoryCompression
    {
        /// <summary>
        /// Tick history compression.
        /// </summary>
        Tick = 1,

        /// <summary>
        /// Intraday history compression.
        /// </summary>
        Intraday = 2,

        /// <summary>
        /// Interday history compression.
        /// </summary>
        Interday = 3,
    }
}
