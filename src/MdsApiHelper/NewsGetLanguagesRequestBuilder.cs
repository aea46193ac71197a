using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds news languages request.
    /// </summary>
    public class NewsGetLanguagesRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        public NewsGetLanguagesRequestBuilder()
        {
            MakeRequest(MessageType.NewsGetLanguagesRequest);
            m_Message.CreateFolder(MessageFolderName.NewsGetLanguagesRequest);
        }

    }
}
