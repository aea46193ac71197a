using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds news headers request.
    /// </summary>
    public class NewsGetHeadersRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        public NewsGetHeadersRequestBuilder()
        {
            MakeRequest(MessageType.NewsGetHeadersRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.NewsGetHeadersRequest);
            subReq.CreateChild(MessageFolderName.Sources);
            subReq.CreateChild(MessageFolderName.Categories);
        }

        /// <summary>
        /// Sets start point for news headers.
        /// </summary>
        /// <param name="from">Start point.</param>
        /// <returns>This instance.</returns>
        public NewsGetHeadersRequestBuilder From(DateTimeStruct from)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetHeadersRequest);
            if (subReq != null)
            {
                subReq.AddItem(new MessageItem(FID.From, from));
            }
            return this;
        }

        /// <summary>
        /// Sets end point for news headers.
        /// </summary>
        /// <param name="to">End point.</param>
        /// <returns>This instance.</returns>
        public NewsGetHeadersRequestBuilder To(DateTimeStruct to)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetHeadersRequest);
            if (subReq != null)
            {
                subReq.AddItem(new MessageItem(FID.To, to));
            }
            return this;
        }

        /// <summary>
        /// Sets search phrase for news headers.
        /// </summary>
        /// <param name="sSearchString">Search phrase.</param>
        /// <returns>This instance.</returns>
        public NewsGetHeadersRequestBuilder SearchString(string sSearchString)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetHeadersRequest);
            if (subReq != null)
            {
                subReq.AddItem(new MessageItem(FID.SearchString, sSearchString));
            }
            return this;
        }

        /// <summary>
        /// Sets nubmer of news headers to retrieve.
        /// </summary>
        /// <param name="iNumOfHeaders">Number of news headers to retrieve.</param>
        /// <returns>This instance.</returns>
        public NewsGetHeadersRequestBuilder NumOfHeaders(int iNumOfHeaders)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetHeadersRequest);
            if (subReq != null)
            {
                subReq.AddItem(new MessageItem(FID.NumOfHeaders, iNumOfHeaders));
            }
            return this;
        }

        /// <summary>
        /// Add source to be searchged.
        /// </summary>
        /// <param name="iSourceId">Id of source sto be searched.</param>
        /// <returns>This instance.</returns>
        public NewsGetHeadersRequestBuilder AddSource(int iSourceId)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetHeadersRequest);
            if (subReq != null)
            {
                var srcFolder = subReq.GetFolder(MessageFolderName.Sources);
                if (srcFolder == null)
                    srcFolder = subReq.CreateChild(MessageFolderName.Sources);
                if (srcFolder != null)
                    srcFolder.AddItem(new MessageItem(FID.SourceID, iSourceId));
            }
            return this;
        }

        /// <summary>
        /// Add category to be searchged.
        /// </summary>
        /// <param name="iCategoryId">Id of category to be searched.</param>
        /// <returns>This instance.</returns>
        public NewsGetHeadersRequestBuilder AddCategory(int iCategoryId)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetHeadersRequest);
            if (subReq != null)
            {
                var ctgFolder = subReq.GetFolder(MessageFolderName.Categories);
                if (ctgFolder == null)
                    ctgFolder = subReq.CreateChild(MessageFolderName.Categories);
                if (ctgFolder != null)
                    ctgFolder.AddItem(new MessageItem(FID.CategoryID, iCategoryId));
            }
            return this;
        }

        /// <summary>
        /// Sets search method.
        /// </summary>
        /// <param name="enSearchMethod">Search method.</param>
        /// <returns>This instance.</returns>
        public NewsGetHeadersRequestBuilder SearchMethod(MdsApi.SearchMethod enSearchMethod)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.NewsGetHeadersRequest);
            if (subReq != null)
            {
                subReq.AddItem(new MessageItem(FID.SearchMethod, (int)enSearchMethod));
            }
            return this;
        }
    }
}
