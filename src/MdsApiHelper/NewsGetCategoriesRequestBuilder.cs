using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds news categories request.
    /// </summary>
    public class NewsGetCategoriesRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        public NewsGetCategoriesRequestBuilder()
        {
            MakeRequest(MessageType.NewsGetCategoriesRequest);
            m_Message.CreateFolder(MessageFolderName.NewsGetCategoriesRequest);
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="iSourceId">Id of source of categories to retrieve.</param>
        /// <param name="iLanguageId">Id of language of categoies to retrieve.</param>
        public NewsGetCategoriesRequestBuilder(int iSourceId, int iLanguageId)
        {
            MakeRequest(MessageType.NewsGetCategoriesRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.NewsGetCategoriesRequest);
            subReq.AddItem(new MessageItem(FID.SourceID, iSourceId));
            subReq.AddItem(new MessageItem(FID.LanguageID, iLanguageId));
        }
    }
}
