/*
 * Builds a request for FID definitions in one language. It creates the message, adds its request
 * folder and stores the language ID there.
 */
using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Builds get FID definitions request.
    /// </summary>
    public class GetFIDDefinitionsRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes instance.
        /// </summary>
        public GetFIDDefinitionsRequestBuilder(int langID)
        {
            MakeRequest(MessageType.GetFIDDefinitionsRequest);
            var fidDefinitionRequest = m_Message.CreateFolder(MessageFolderName.GetFIDDefinitionsRequest);
            // langID is added unchecked, so any int is passed on.
            fidDefinitionRequest.AddItem(new MessageItem(FID.LanguageID, langID));
        }

    }
}
