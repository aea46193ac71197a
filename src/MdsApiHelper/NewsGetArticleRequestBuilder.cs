using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds news article request.
    /// </summary>
    public class NewsGetArticleRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        public NewsGetArticleRequestBuilder()
        {
            MakeRequest(MessageType.NewsGetArticleRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.NewsGetArticleRequest);
            subReq.CreateChild(MessageFolderName.Articles);
        }

        /// <summary>
        /// Add article to be retrieved.
        /// </summary>
        /// <param name="iArticleId">Id of article to be retrieved.</param>
        /// <returns>This instance.</returns>
        public NewsGetArticleRequestBuilder AddArticle(int iArticleId)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetArticleRequest);
            if (subReq != null)
            {
                var srcFolder = subReq.GetFolder(MessageFolderName.Articles);
                if (srcFolder == null)
                    srcFolder = subReq.CreateChild(MessageFolderName.Articles);
                if (srcFolder != null)
                    srcFolder.AddItem(new MessageItem(FID.ArticleID, iArticleId));
            }
            return this;
        }
    }
}
