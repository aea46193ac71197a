/*
 * Kinds of split event, where a default-initialized value is Split, which is 0.
 */
namespace MdsApi
{
    public enum SplitType
    {
        Split = 0, 
        SpinOff = 1,
        Other = 2
    }
}
