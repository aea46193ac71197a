using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds QuoteRequest.
    /// </summary>
    public class QuoteRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="pContinuationContractBlock">Contract continuaction block.</param>
        public QuoteRequestBuilder(ContinuationContractBlockBuilder pContinuationContractBlock)
        {
            MakeRequest(MessageType.QuoteRequest);
            var quoteRequest = m_Message.CreateFolder(MessageFolderName.QuoteRequest);
            var symbol = quoteRequest.CreateChild(MessageFolderName.SymbolIdentification);
            symbol.AddChild(pContinuationContractBlock.GetFolder(MessageFolderName.ContinuationContractDescriptor));
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="uniqueSymbolName">Unique symbol name.</param>
        public QuoteRequestBuilder(string uniqueSymbolName)
        {
            MakeRequest(MessageType.QuoteRequest);
            var quoteRequest = m_Message.CreateFolder(MessageFolderName.QuoteRequest);
            var symbol = quoteRequest.CreateChild(MessageFolderName.SymbolIdentification);
            symbol.AddItem(new MessageItem(FID.UniqueSymbolName, uniqueSymbolName));
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="symbolID">Symbol ID.</param>
        public QuoteRequestBuilder(int symbolID)
        {
            MakeRequest(MessageType.QuoteRequest);
            var quoteRequest = m_Message.CreateFolder(MessageFolderName.QuoteRequest);
            var symbol = quoteRequest.CreateChild(MessageFolderName.SymbolIdentification);
            symbol.AddItem(new MessageItem(FID.SymbolID, symbolID));
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="sRootSymbolID">Root symbol name.</param>
        /// <param name="rollingFOffset">Rolling forward offset.</param>
        public QuoteRequestBuilder(string sRootSymbolID, int rollingFOffset)
        {
            MakeRequest(MessageType.QuoteRequest);
            var quoteRequest = m_Message.CreateFolder(MessageFolderName.QuoteRequest);
            quoteRequest.CreateChild(MessageFolderName.SymbolIdentification);
            AddRollingForward(sRootSymbolID, rollingFOffset);
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="sRootSymbolID">Root symbol ID.</param>
        /// <param name="rollingFOffset">Rolling forward offset.</param>
        public QuoteRequestBuilder(int sRootSymbolID, int rollingFOffset)
        {
            MakeRequest(MessageType.QuoteRequest);
            var quoteRequest = m_Message.CreateFolder(MessageFolderName.QuoteRequest);
            quoteRequest.CreateChild(MessageFolderName.SymbolIdentification);
            AddRollingForward(sRootSymbolID, rollingFOffset);
        }

        /// <summary>
        /// Sets a delay.
        /// </summary>
        /// <param name="delay">Delay in msec.</param>
        /// <returns>This instance.</returns>
        public QuoteRequestBuilder SetDelay(int delay)
        {
            var quoteRequest = m_Message.GetFolder(MessageFolderName.QuoteRequest);
            if (quoteRequest != null)
                quoteRequest.AddItem(new MessageItem(FID.Delay, delay));
            return this;
        }

        /// <summary>
        /// Adds a field filter to the msg.
        /// The first call to this function automatically adds the 
        /// FIDContainer folder.
        /// </summary>
        /// <param name="fid">FID.</param>
        /// <returns>This instance.</returns>
        public QuoteRequestBuilder AddFieldFilter(FID fid)
        {
            var quoteRequest = m_Message.GetFolder(MessageFolderName.QuoteRequest);
            if (quoteRequest != null)
            {
                var fidContainer = quoteRequest.GetFolder(MessageFolderName.FIDContainer);
                if (fidContainer == null)
                    fidContainer = quoteRequest.CreateChild(MessageFolderName.FIDContainer);

                if (fidContainer != null)
                    fidContainer.AddItem(new MessageItem(fid));
            }
            return this;
        }

        /// <summary>
        /// Adds rolling forward block to the symbol identification.
        /// </summary>
        protected void AddRollingForward(string sRootSymbolID, int rollingFOffset)
        {
            var quoteRequest = m_Message.GetFolder(MessageFolderName.QuoteRequest);

            if (quoteRequest != null) {
                var iders = quoteRequest.GetFolder(MessageFolderName.SymbolIdentification);
                if (iders != null) {
                    var rolling = iders.CreateChild(MessageFolderName.RollingForwardSymbol);
                    if (rolling != null) {
                    rolling.AddItem(new MessageItem(FID.UniqueRootSymbolName, sRootSymbolID));
                    rolling.AddItem(new MessageItem(FID.RollingForwardOffset, rollingFOffset));
                    }
                }
            }
        }

        /// <summary>
        /// Adds rolling forward block to the symbol identification.
        /// </summary>
        protected void AddRollingForward(int sRootSymbolID, int rollingFOffset)
        {
            var quoteRequest = m_Message.GetFolder(MessageFolderName.QuoteRequest);

            if (quoteRequest != null) {
                var iders = quoteRequest.GetFolder(MessageFolderName.SymbolIdentification);
                if (iders != null) {
                    var rolling = iders.CreateChild(MessageFolderName.RollingForwardSymbol);
                    if (rolling != null) {
                        rolling.AddItem(new MessageItem(FID.RootSymbolID, sRootSymbolID));
                        rolling.AddItem(new MessageItem(FID.RollingForwardOffset, rollingFOffset));
                    }
                }
            }
        }
    }
}
