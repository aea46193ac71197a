using MdsApi;
using System;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds news subscription request.
    /// </summary>
    public class NewsSubscriptionRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="action">Subscribe/unsubscribe?</param>
        /// <param name="getArticle">True if news article should be received, False otherwise.</param>
        public NewsSubscriptionRequestBuilder(SubscriptionAction action, bool getArticle = false)
        {
            MakeRequest(MessageType.NewsSubscriptionRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.NewsSubscriptionRequest);
            subReq.AddItem(new MessageItem(FID.Action, (int)action));
            subReq.AddItem(new MessageItem(FID.GetArticle, getArticle));
        }
    }
}
