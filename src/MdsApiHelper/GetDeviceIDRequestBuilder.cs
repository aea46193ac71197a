using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds DeviceID request message.
    /// </summary>
    public class GetDeviceIDRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="reqID">Request ID.</param>
        /// <param name="userID">User ID.</param>
        public GetDeviceIDRequestBuilder(int reqID, int userID)
        {
            MakeRequest(MessageType.GetDeviceIDRequest, reqID, userID);
        }
    }
}
