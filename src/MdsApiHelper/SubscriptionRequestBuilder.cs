using MdsApi;
using System;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds subscription request.
    /// </summary>
    public class SubscriptionRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="uniqueSymbolName">Symbol to subscribe/unsubscribe for.</param>
        /// <param name="action">Subscribe/unsubscribe?</param>
        public SubscriptionRequestBuilder(string uniqueSymbolName, SubscriptionAction action)
        {
            MakeRequest(MessageType.SubscriptionRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.SubscriptionRequest);
            subReq.AddItem(new MessageItem(FID.Action, (int)action));
            var symIder = subReq.CreateChild(MessageFolderName.SymbolIdentification);
            symIder.AddItem(new MessageItem(FID.UniqueSymbolName, uniqueSymbolName));
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="symbolid">Symbol to subscribe/unsubscribe for.</param>
        /// <param name="action">Subscribe/unsubscribe?</param>
        public SubscriptionRequestBuilder(int symbolid, SubscriptionAction action)
        {
            MakeRequest(MessageType.SubscriptionRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.SubscriptionRequest);
            subReq.AddItem(new MessageItem(FID.Action, (int)action));
            var symIder = subReq.CreateChild(MessageFolderName.SymbolIdentification);
            symIder.AddItem(new MessageItem(FID.SymbolID, symbolid));
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="pContinContrBlock">Continuation contract block.</param>
        /// <param name="action">Subscribe/unsubscribe?</param>
        public SubscriptionRequestBuilder(ContinuationContractBlockBuilder pContinContrBlock, SubscriptionAction action)
        {
            MakeRequest(MessageType.SubscriptionRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.SubscriptionRequest);
            subReq.AddItem(new MessageItem(FID.Action, (int)action));
            var symIder = subReq.CreateChild(MessageFolderName.SymbolIdentification);
            symIder.AddChild(pContinContrBlock.GetFolder(MessageFolderName.ContinuationContractDescriptor));
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="sRootSymbolID">Root symbol name.</param>
        /// <param name="rollingFOffset">Rolling forward offset.</param>
        /// <param name="action">Subscribe or unsubscribe?</param>
        public SubscriptionRequestBuilder(string sRootSymbolID, int rollingFOffset, SubscriptionAction action)
        {
            MakeRequest(MessageType.SubscriptionRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.SubscriptionRequest);
            subReq.AddItem(new MessageItem(FID.Action, (int)action));
            var symIder = subReq.CreateChild(MessageFolderName.SymbolIdentification);
            var rolling = symIder.CreateChild(MessageFolderName.RollingForwardSymbol);
            if (rolling != null)
            {
                rolling.AddItem(new MessageItem(FID.UniqueRootSymbolName, sRootSymbolID));
                rolling.AddItem(new MessageItem(FID.RollingForwardOffset, rollingFOffset));
            }
        }

        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="sRootSymbolID">Root symbol ID.</param>
        /// <param name="rollingFOffset">Rolling forward offset.</param>
        /// <param name="action">Subscribe or unsubscribe?</param>
        public SubscriptionRequestBuilder(int sRootSymbolID, int rollingFOffset, SubscriptionAction action)
        {
            MakeRequest(MessageType.SubscriptionRequest);
            var subReq = m_Message.CreateFolder(MessageFolderName.SubscriptionRequest);
            subReq.AddItem(new MessageItem(FID.Action, (int)action));
            var symIder = subReq.CreateChild(MessageFolderName.SymbolIdentification);
            var rolling = symIder.CreateChild(MessageFolderName.RollingForwardSymbol);
            if (rolling != null)
            {
                rolling.AddItem(new MessageItem(FID.RootSymbolID, sRootSymbolID));
                rolling.AddItem(new MessageItem(FID.RollingForwardOffset, rollingFOffset));
            }
        }
        /// <summary>
        /// Adds a field filter to the msg.
        /// The first call to this function automatically adds the 
        /// FIDContainer folder.
        /// </summary>
        /// <param name="fid">FID.</param>
        /// <returns>This instance.</returns>
        public SubscriptionRequestBuilder AddFieldFilter(FID fid)
        {
            var subReq = m_Message.GetFolder(MessageFolderName.SubscriptionRequest);
            if (subReq != null)
            {
                var fidContainer = subReq.GetFolder(MessageFolderName.FIDContainer);
                if (fidContainer == null)
                    fidContainer = subReq.CreateChild(MessageFolderName.FIDContainer);
                fidContainer.AddItem(new MessageItem(fid));
            }
            return this;
        }
    }
}
