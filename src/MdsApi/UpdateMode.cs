/*
 * Update modes numbered from 1, so a default of 0 matches no member.
 */
namespace MdsApi
{
    public enum UpdateMode
    {
        AutoUpdate = 1,
        DoNotUpdate = 2,
        Manual = 3
    }
}
