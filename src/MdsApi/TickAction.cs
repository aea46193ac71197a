/*
 * Tick actions numbered implicitly from 0: Insert 0, Update 1, Delete 2.
 */
namespace MdsApi
{
    public enum TickAction
    {
        Insert = 0, 
        Update,
        Delete
    }
}
