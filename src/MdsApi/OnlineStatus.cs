/*
 * Online status codes, including manual variants of three of the states.
 */
namespace MdsApi
{
    public enum OnlineStatus
    {
        Erased = 0,
        Disabled = 1,
        Online = 2,
        Restricted = 3,

        /// <summary>
        /// Each manual value is its plain counterpart plus 16, e.g. OnlineManual 18 = Online 2 +
        /// 16.
        /// </summary>
        DisabledManual = 17,
        OnlineManual = 18,
        RestrictedManual = 19
    }
}
