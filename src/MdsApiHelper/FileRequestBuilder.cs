using MdsApi;
using System;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds file request message.
    /// </summary>
    public class FileRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes this instance with given elements.
        /// </summary>
        /// <param name="sFileName">File name.</param>
        /// <param name="sVersion">File version.</param>
        public FileRequestBuilder(string sFileName, string sVersion)
        {
            MakeRequest(MessageType.FileRequest);
            var fileRequest = m_Message.CreateFolder(MessageFolderName.FileRequest);
            if (sFileName != null)
                fileRequest.AddItem(new MessageItem(FID.FileName, sFileName));
            if (sVersion != null)
                fileRequest.AddItem(new MessageItem(FID.Version, sVersion));
        }
    }
}
