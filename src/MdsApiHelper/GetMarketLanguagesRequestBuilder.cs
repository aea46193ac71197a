using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds market languages request.
    /// </summary>
    public class GetMarketLanguagesRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes instance.
        /// </summary>
        public GetMarketLanguagesRequestBuilder(int reqID, int userID)
        {
            MakeRequest(MessageType.GetMarketLanguagesRequest, reqID, userID);
        }
    }
}
