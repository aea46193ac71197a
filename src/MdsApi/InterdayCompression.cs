namespace MdsApi
{
    /// <summary>
    /// Specifies the prefered interday compression.
    /// </summary>
    public enum InterdayCompression
    {
        /// <summary>
        /// Daily compression.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Weekly compression.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Monthly compression.
        /// </summary>
        Monthly = 3,
    }
}
