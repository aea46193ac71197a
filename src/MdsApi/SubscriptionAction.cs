/*
 * Subscription actions numbered from 1, so a default of 0 matches no member.
 */
namespace MdsApi
{
    public enum SubscriptionAction
    {
        Subscribe = 1,
        Unsubscribe = 2,
        SubscribeWithHeader = 3,
        SubscribeWithIncMD = 4
    }
}
