/*
 * Tick types numbered implicitly from 0: Trade 0, Bid 1, Ask 2.
 */
namespace MdsApi
{
    public enum TickType
    {
        Trade = 0,
        Bid,
        Ask
    }
}
