using System.Linq;
using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Think of it as multiple snapshot quote requests in one msg.
    /// 
    /// (a QuotesRequest is not a subscription and that the msgs aren't
    /// updated when the price changes.)
    /// 
    /// The QuotesRequest msg primarily differs from quote request msg in
    /// that the SymbolIdentificationContainer may contain a list of SymbolIdentification folders.
    /// 
    /// Fields in this msg are:
    ///   FID_name     type    required?
    ///   Delay         I4      optional
    ///   
    ///   Possible subfolder(s) are these and only these:
    ///   SymbolIdentificationContainer
    ///     SymbolIdentification      (1 or more)
    ///     
    ///   FIDContainer
    ///    FID       (0 or more)
    /// </summary>
    public class QuotesRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes empty instance.
        /// </summary>
        public QuotesRequestBuilder()
        {
            MakeRequest(MessageType.QuotesRequest);
            var quotesRequest = m_Message.CreateFolder(MessageFolderName.QuotesRequest);
            quotesRequest.CreateChild(MessageFolderName.SymbolIdentificationContainer);
            quotesRequest.CreateChild(MessageFolderName.FIDContainer);
        }

        /// <summary>
        /// Sets a delay.
        /// </summary>
        /// <param name="delay">Delay in msec.</param>
        /// <returns>This instance.</returns>
        public QuotesRequestBuilder SetDelay(int delay)
        {
            var quotesRequest = m_Message.GetFolder(MessageFolderName.QuotesRequest);
            if (quotesRequest != null)
                quotesRequest.AddItem(new MessageItem(FID.Delay, delay));
            return this;
        }

        /// <summary>
        /// Adds symbol to the request.
        /// </summary>
        /// <param name="uniqueSymbolName">Unique symbol name.</param>
        /// <returns>This instance</returns>
        public QuotesRequestBuilder AddSymbol(string uniqueSymbolName)
        {
            var quotesRequest = m_Message.GetFolder(MessageFolderName.QuotesRequest);
            if (quotesRequest != null)
            {
                var symContainer = quotesRequest.GetFolder(MessageFolderName.SymbolIdentificationContainer);
                if (symContainer != null)
                {
                    var sym = symContainer.CreateChild(MessageFolderName.SymbolIdentification);
                    sym.AddItem(new MessageItem(FID.UniqueSymbolName, uniqueSymbolName));
                }
            }
            return this;
        }

        /// <summary>
        /// Adds symbol to the request.
        /// </summary>
        /// <param name="symbolID">Symbol ID.</param>
        /// <returns>This instance</returns>
        public QuotesRequestBuilder AddSymbol(int symbolID)
        {
            var quotesRequest = m_Message.GetFolder(MessageFolderName.QuotesRequest);
            if (quotesRequest != null)
            {
                var symContainer = quotesRequest.GetFolder(MessageFolderName.SymbolIdentificationContainer);
                if (symContainer != null)
                {
                    var sym = symContainer.CreateChild(MessageFolderName.SymbolIdentification);
                    sym.AddItem(new MessageItem(FID.SymbolID, symbolID));
                }
            }
            return this;
        }

        /// <summary>
        /// Adds a field filter to the msg.
        /// </summary>
        /// <param name="fieldName">FID.</param>
        /// <returns>This instance</returns>
        public QuotesRequestBuilder AddFieldFilter(FID fieldName)
        {
            var quotesRequest = m_Message.GetFolder(MessageFolderName.QuotesRequest);
            if (quotesRequest != null)
            {
                var fidContainer = quotesRequest.GetFolder(MessageFolderName.FIDContainer);
                if (fidContainer != null)
                    fidContainer.AddItem(new MessageItem(fieldName));
            }
            return this;
        }
    }
}
