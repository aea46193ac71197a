/*
 * Result codes of an operation, where 0 is OK and every other value names a failure.
 */
namespace MdsApi
{
    public enum OperationStatus
    {
        OK = 0,
        Error = 1,
        Timeout = 2,
        InternalError = 3,
        BufferOverload = 4
    }
}
