/*
 * Server lifecycle states, where a default value of 0 means Dead.
 */
namespace MdsApi
{
    public enum ServerState
    {
        Dead = 0,
        Ready = 1,
        Startup = 2,
    }
}
