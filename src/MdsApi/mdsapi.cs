/*
 * Declares the integer-backed enumerations the API shares for continuation contract settings, data
 * quality, datafeed status and error codes. Each member has an explicit value, so reordering
 * members leaves their numbers unchanged.
 */
namespace MdsApi
{
    public enum ContinuationContractAccumulation { BackAdjust = 0, ProportionalAdjust = 1, NoAdjustment = 2 }
    public enum ContinuationContractConfirmation { FirstTrigger = 0, SecondTrigger = 1, ThirdTrigger = 2, FourthTrigger = 3 }
    public enum ContinuationContractFromContDate { StartOfMonth = 0, EndOfMonth = 1, ExpirationDate = 2 }
    /// <summary>
    /// Unlike the other continuation contract enums, these values start at 1, so a default (zero)
    /// value of this type matches no named member.
    /// </summary>
    public enum ContinuationContractHistoryPeriod { Daily = 1, Weekly = 2, Monthly = 3, Intraday = 4 }
    public enum ContinuationContractPricing { CloseOldCloseNew = 0, OpenOldOpenNew = 1, CloseOldOpenNew = 2 }
    public enum ContinuationContractTiming { Anticipate = 0, PriceData = 1, WhenKnown = 2 }
    public enum ContinuationContractTrigger { Date = 0, OpenInterest = 1, Volume = 2, OpenInterestAndVolume = 3, OpenInterestOrVolume = 4 }
    public enum DataQuality
    {
        /// <summary>
        /// Unknown is -1 and Level2 is 0, so default(DataQuality) is Level2, not Unknown.
        /// </summary>
        Unknown = -1, Level2 = 0, RealtimeOrDelayed = 1, EndOfTradingSession = 2,
        EndOfDay = 3, DisallowBidAsk = 4, EndOfDayDaily = 5, EndOfTradingSessionDaily = 6,
        DisallowVolume = 7, DisallowVolumeBidAsk = 8
    }
    public enum DatafeedStatus { Undefined = -1, Online = 0, Offline = 1 }
    public enum ErrorCode
    {
        /// <summary>
        /// None is -1, so an uninitialized ErrorCode holds SSError rather than None.
        /// </summary>
        None = -1, SSError = 0, SSErrorServerBusy = 1, SSWarning = 2, SSInfo = 3, SSStat = 4,
        SSTimeout = 5, Error = 6, Warning = 7, OK = 8, SubcriptionUpdateConfirmation = 9, UnsubscriptionConfirmation = 10, UnsubscriptionUpdateConfirmation = 11
    }
    public enum ExtendedErrorCode
    {
        /// <summary>
        /// Likewise, the default value here is SubscriptionLimitError, not None.
        /// </summary>
        None = -1, SubscriptionLimitError = 0, NoSymbol = 1, NotLoggedIn = 2, ServerDown = 3, 
        SymbolNotAllowed = 4, RootSymbolNotExists = 5
    }
}
