/*
 * Kinds of server, where Undefined is -1, so a default of 0 means StorageServer.
 */
namespace MdsApi
{
    public enum ServerType
    {
        Undefined = -1,
        StorageServer = 0,
        NewsServer = 1,
        RankingServer = 2,
        DistributionServer = 3,
    }
}
