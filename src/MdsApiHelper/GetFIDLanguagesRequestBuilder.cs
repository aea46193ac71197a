using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds FID languages request message.
    /// </summary>
    public class GetFIDLanguagesRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes instance.
        /// </summary>
        public GetFIDLanguagesRequestBuilder()
        {
            MakeRequest(MessageType.GetFIDLanguagesRequest);
        }
    }
}
