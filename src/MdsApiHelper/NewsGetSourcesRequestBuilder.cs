using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds news sources request.
    /// </summary>
    public class NewsGetSourcesRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        public NewsGetSourcesRequestBuilder()
        {
            MakeRequest(MessageType.NewsGetSourcesRequest);
            m_Message.CreateFolder(MessageFolderName.NewsGetSourcesRequest);

        }

    }
}
