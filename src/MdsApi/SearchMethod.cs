/*
 * Text search modes, where each Header mode is its plain mode plus 10, e.g. HeaderBeginOfWord 12 =
 * BeginOfWord 2 + 10.
 */
namespace MdsApi
{
    public enum SearchMethod
    {
        None = 0,
        ExactMatch = 1,
        BeginOfWord = 2,
        InsideWordMatch = 3,
        
        HeaderExactMatch = 11,
        HeaderBeginOfWord = 12,
        HeaderInsideWordMatch = 13
    }
}
