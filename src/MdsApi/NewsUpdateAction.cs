/*
 * Integer codes naming the action that a news update carries.
 */
namespace MdsApi
{
    public enum NewsUpdateAction
    {
        Error = 0,
        Insert = 1,

        Update = Error,
        Delete = Insert,
    }
}
