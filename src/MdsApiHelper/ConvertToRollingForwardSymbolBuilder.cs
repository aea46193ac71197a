using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds request for convertion of dynamical symbol to rolling
    /// forward symbol.
    /// </summary>
    public class ConvertToRollingForwardSymbolBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="uniqueSymbolName">Unique symbol name.</param>
        public ConvertToRollingForwardSymbolBuilder(string uniqueSymbolName)
        {
            MakeRequest(MessageType.ConvertToRollingForwardSymbolRequest);
            var convReq = m_Message.CreateFolder(MessageFolderName.ConvertToRollingForwardSymbolRequest);
            convReq.AddItem(new MessageItem(FID.UniqueSymbolName, uniqueSymbolName));
        }
    }
}
