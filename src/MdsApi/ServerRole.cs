/*
 * Role of a server, where an unset value defaults to Primary because Primary is 0.
 */
namespace MdsApi
{
    public enum ServerRole
    {
        Primary = 0,
        Backup = 1
    }
}
