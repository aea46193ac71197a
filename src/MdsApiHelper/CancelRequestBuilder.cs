using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds cancellation request.
    /// </summary>
    public class CancelRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="cancelledReqID">Request to cancel.</param>
        public CancelRequestBuilder(int cancelledReqID)
        {
            MakeRequest(MessageType.CancelRequest);
            var cancelRequest = m_Message.CreateFolder(MessageFolderName.CancelRequest);
            cancelRequest.AddItem(new MessageItem(FID.RequestID, cancelledReqID));            
        }
    }
}
