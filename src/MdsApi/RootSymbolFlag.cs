/*
 * Three codes, 0 to 2, for the storage and listing state of a root symbol.
 */
namespace MdsApi
{
    public enum RootSymbolFlag
    {
        NotStored = 0,
        Stored = 1,
        NotListed = 2,
    }
}
