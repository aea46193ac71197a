namespace MdsApi
{
    /// <summary>
    /// The priority of a transaction
    /// </summary>
    public enum Priority
    {
        Low = 0,
        Normal = 1,
        High = 2
    }
}
