/*
 * Builds request messages by wrapping a Message and filling it with named folders of items.
 * RequestBuilder forwards the IMessage members to that wrapped message, and its MakeRequest
 * methods create the Header folder holding the message type. Each derived constructor calls
 * MakeRequest and then creates a body folder named after the request. Its chainable methods look
 * that folder up again by name, append items, and return the builder. Those methods silently skip
 * their work when the folder is missing, so the constructor must create it before any chained call
 * has effect. History builders add a layer: MakeHistoryRequest creates the HistoryRequest folder
 * with its compression kind, and overloads add symbol identification before subclasses append a
 * compression period.
 */
using System;
using MdsApi;

namespace MdsApiHelper
{
    /// <summary>
    /// Defines the base class for all request-builders. Make porper request through calling
    /// MakeRequest(..) function.
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class RequestBuilder : IMessage
    {
        /// <summary>
        /// A request to be built.
        /// </summary>
        protected IMessage      m_Message;

        #region Implementation of IMessage 
        /// <summary>
        /// Each IMessage member simply forwards to m_Message, so a builder can be handed to
        /// anything expecting an IMessage and exposes exactly the folders built so far.
        /// </summary>
        public override IMessageFolder GetFolder(MessageFolderName iFolderName)
        {
             return m_Message.GetFolder(iFolderName);
        }


        public override IMessageFolderIterator GetFolders(MessageFolderName iFolderName)
        {
            return m_Message.GetFolders(iFolderName);
        }


        public override IMessageFolderIterator GetFolders()
        {
            return m_Message.GetFolders();
        }


        public override IMessageFolder CreateFolder(MessageFolderName iFolderName)
        {
            // Creates a top-level folder in the wrapped message; the builders below use it for the
            // Header and body folders and later find them again through GetFolder.
            return m_Message.CreateFolder(iFolderName);
        }


        public override void RemoveFolder(IMessageFolder pFolderToRemove)
        {
            m_Message.RemoveFolder(pFolderToRemove);
        }

        public override void AddFolder(IMessageFolder pChildFolder)
        {
            m_Message.AddFolder(pChildFolder);
        }
        #endregion

        /// <summary>
        /// Set message Id form calling program
        /// </summary>
        /// <param name="reqid">Given message Id</param>
        public void AddReqID(int reqid)
        {
            // Expects the Header folder made by MakeRequest; GetFolder's result is used with no
            // null check. The item is appended without removing any RequestID already present,
            // such as one added by the three-argument MakeRequest.
            IMessageFolder header = GetFolder(MessageFolderName.Header);
            header.AddItem(new MessageItem(FID.RequestID, reqid));
        }

        /// <summary>
        /// Sets user id
        /// </summary>
        /// <param name="userid">User id from calling program</param>
        public void AddUserID(int userid)
        {
            // Same precondition as AddReqID: the Header folder must already exist. The LoginID
            // item is appended beside any existing one rather than replacing it.
            IMessageFolder header = GetFolder(MessageFolderName.Header);
            header.AddItem(new MessageItem(FID.LoginID, userid));
        }

        /// <summary>
        /// Initially sets REQUEST ID and LOGIN ID fields
        /// </summary>
        /// <param name="reqid">Message Id</param>
        /// <param name="userid">User Id</param>
        public void AddReqIDAndUserID(int reqid, int userid)
        {
            // Fetches the header once and appends both items to it in this order, RequestID first
            // and LoginID second.
            IMessageFolder header = GetFolder(MessageFolderName.Header);
            header.AddItem(new MessageItem(FID.RequestID, reqid));
            header.AddItem(new MessageItem(FID.LoginID, userid));
        }


        /// <summary>
        /// Creates RequestBuilder object
        /// </summary>
        protected RequestBuilder()
        {
            // Runs before every derived constructor body, explicit ": base()" or not, so m_Message
            // is never null when a derived constructor starts adding folders.
            m_Message = new Message();
        }


        /// <summary>
        /// Makes request building
        /// </summary>
        /// <param name="messageType">Message type</param>
        /// <param name="reqID">Message Id</param>
        /// <param name="userID">User Id</param>
        protected void MakeRequest(MessageType messageType, int reqID, int userID)
        {
            // Every call creates a new Header folder, so a builder should call MakeRequest only
            // once. The message type enum is stored as a plain integer item.
            IMessageFolder header = m_Message.CreateFolder(MessageFolderName.Header);
            header.AddItem(new MessageItem(FID.MessageType, (int)messageType));
            header.AddItem(new MessageItem(FID.RequestID, reqID));
            header.AddItem(new MessageItem(FID.LoginID, userID));
        }


        /// <summary>
        /// Makes request building
        /// </summary>
        /// <param name="messageType">Message type</param>
        protected void MakeRequest(MessageType messageType)
        {
            // Same as the overload above, but the header carries only the message type; the
            // request and login IDs can be added afterwards with AddReqID, AddUserID or
            // AddReqIDAndUserID.
            IMessageFolder header = m_Message.CreateFolder(MessageFolderName.Header);
            header.AddItem(new MessageItem(FID.MessageType, (int)messageType));
        }

    }


    /// <summary>
    /// Encapulates building of LoginRequest message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class LoginRequestBuilder : RequestBuilder
    {

        /// <summary>
        /// Creates LoginRequestBuilder object
        /// </summary>
        /// <param name="username">User name</param> 
        /// <param name="password">Password</param>
        public LoginRequestBuilder(string username, string password)
        {
            // Header first, then the body; the body folder shares its name with the message type.
            MakeRequest(MessageType.LoginRequest);

            // Both credentials are stored as string items in the LoginRequest folder, username
            // before password.
            IMessageFolder rq = m_Message.CreateFolder(MessageFolderName.LoginRequest);
            rq.AddItem(new MessageItem(FID.Username, username));
            rq.AddItem(new MessageItem(FID.Password, password));
        }
    }


    /// <summary>
    /// Encapulates building of LoginCheckRequest message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class LoginCheckRequestBuilder : RequestBuilder
    {

        /// <summary>
        /// Creates LoginCheckRequestBuilder object
        /// </summary>
        /// <param name="userID">User Id</param> 
        public LoginCheckRequestBuilder(int userID)
        {
            // The header carries only the message type, and the body holds just the integer UserID
            // item.
            MakeRequest(MessageType.LoginCheckRequest);

            IMessageFolder rq = m_Message.CreateFolder(MessageFolderName.LoginCheckRequest);
            rq.AddItem(new MessageItem(FID.UserID, userID));
        }
    }


    /// <summary>
    /// Encapulates building of MarketSearchRequest message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class MarketSearchRequestBuilder : RequestBuilder
    {

        /// <summary>
        /// Creates MarketSearchRequestBuilder object
        /// </summary>
        public MarketSearchRequestBuilder()
        {
            // The body folder is created empty here; AddLanguageID is the only shown way to fill
            // it.
            MakeRequest(MessageType.MarketSearchRequest);

            m_Message.CreateFolder(MessageFolderName.MarketSearchRequest);
        }


        public MarketSearchRequestBuilder AddLanguageID(int languageID)
        {
            // Looks the folder up by name each time instead of keeping a reference. If it is
            // missing, nothing is added but the builder is still returned, so chaining never
            // breaks.
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.MarketSearchRequest);
            // Builds the item through IMessageItem.New rather than the MessageItem constructor
            // that the other builders use.
            if (request != null)
                request.AddItem(IMessageItem.New(FID.LanguageID, languageID));

            return this;
        }
    }


    /// <summary>
    /// Encapulates building of RootSymbolSearchRequest message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class RootSymbolSearchRequestBuilder : RequestBuilder
    {

        /// <summary>
        /// Creates RootSymbolSearchRequestBuilder object
        /// </summary>
        public RootSymbolSearchRequestBuilder()
        {
            MakeRequest(MessageType.RootSymbolSearchRequest);

            // Created empty; AddMarket adds market filters under it as a child folder.
            m_Message.CreateFolder(MessageFolderName.RootSymbolSearchRequest);
        }


        public RootSymbolSearchRequestBuilder AddMarket(string marketName)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.RootSymbolSearchRequest);
            if (request != null)
            {
                // The FilterByMarkets child is created on the first call and reused later. For
                // example, AddMarket("A").AddMarket("B") yields one FilterByMarkets folder holding
                // two UniqueMarketName items.
                IMessageFolder filter = request.GetFolder(MessageFolderName.FilterByMarkets);
                if (filter == null)
                    filter = request.CreateChild(MessageFolderName.FilterByMarkets);

                // Guards against CreateChild returning null; in that case the market is dropped
                // silently.
                if (filter != null)
                    filter.AddItem(new MessageItem(FID.UniqueMarketName, marketName));
            }

            return this;
        }
    }


    /// <summary>
    /// Encapulates building of AllSymbolsFromRootSymbolRequest message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class AllSymbolsFromRootSymbolRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Create AllSymbolsFromRootSymbolRequestBuilder object
        /// </summary>
        /// <param name="rootSymbol">the unique root symbol</param>
        public AllSymbolsFromRootSymbolRequestBuilder(string rootSymbol)
        {
            // Reuses the SymbolSearchRequest message type and folder. It puts a
            // UniqueRootSymbolName item in the body where SymbolSearchRequestBuilder puts a
            // SearchString.
            MakeRequest(MessageType.SymbolSearchRequest);

            IMessageFolder rq = m_Message.CreateFolder(MessageFolderName.SymbolSearchRequest);
            rq.AddItem(new MessageItem(FID.UniqueRootSymbolName, rootSymbol));
        }

    }


    /// <summary>
    /// Encapulates building of SymbolSearchRequest message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class SymbolSearchRequestBuilder : RequestBuilder
    {

        /// <summary>
        /// Creates SymbolSearchRequestBuilder object
        /// </summary>
        /// <param name="searchString">Search string</param>
        public SymbolSearchRequestBuilder(string searchString)
        {
            MakeRequest(MessageType.SymbolSearchRequest);
            
            // Creates the body and then fetches it again by name, so the search string lands in
            // the same folder later found by the Add and Set methods.
            m_Message.CreateFolder(MessageFolderName.SymbolSearchRequest);

            IMessageFolder request = m_Message.GetFolder(MessageFolderName.SymbolSearchRequest);
            if (request != null)
            {
                // The search string is always the first item of the body; the chained methods
                // below only append after it.
                request.AddItem(new MessageItem(FID.SearchString, searchString));
            }
        }


        public SymbolSearchRequestBuilder AddMarketFilter(string marketName)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.SymbolSearchRequest);
            if (request != null)
            {
                // Get-or-create, like RootSymbolSearchRequestBuilder.AddMarket: repeated calls
                // collect several UniqueMarketName items in one FilterByMarkets child.
                IMessageFolder filter = request.GetFolder(MessageFolderName.FilterByMarkets);
                if (filter == null)
                    filter = request.CreateChild(MessageFolderName.FilterByMarkets);

                if (filter != null)
                    filter.AddItem(new MessageItem(FID.UniqueMarketName, marketName));
            }

            return this;
        }


        public SymbolSearchRequestBuilder AddSearchField(FieldNamesToSearch fieldToSearch)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.SymbolSearchRequest);
            if (request != null)
            {
                // Fields to search go into their own FieldsToSearch child, created on the first
                // call. Each enum value is stored as an integer FieldName item.
                IMessageFolder fields = request.GetFolder(MessageFolderName.FieldsToSearch);
                if (fields == null)
                    fields = request.CreateChild(MessageFolderName.FieldsToSearch);

                if (fields != null)
                    fields.AddItem(new MessageItem(FID.FieldName, (int)fieldToSearch));
            }

            return this;
        }


        public SymbolSearchRequestBuilder AddSymbolTypeFilter(SymbolType symbolType)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.SymbolSearchRequest);
            if (request != null)
            {
                // Symbol types gather in a FilterBySymbolType child, kept apart from the market
                // filter, and each is stored as an integer SymbolType item.
                IMessageFolder filter = request.GetFolder(MessageFolderName.FilterBySymbolType);
                if (filter == null)
                    filter = request.CreateChild(MessageFolderName.FilterBySymbolType);

                if (filter != null)
                    filter.AddItem(new MessageItem(FID.SymbolType, (int)symbolType));
            }

            return this;
        }


        public SymbolSearchRequestBuilder SetRestricted(bool restricted)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.SymbolSearchRequest);
            if (request != null)
            {
                // Appends with no removal, so calling SetRestricted twice leaves two
                // SearchRestricted boolean items in the body.
                request.AddItem(new MessageItem(FID.SearchRestricted, restricted));
            }

            return this;
        }
    }


    /// <summary>
    /// Encapulates building of ContinuationContractDescriptor message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class ContinuationContractBlockBuilder : RequestBuilder
    {

        /// <summary>
        /// Create ContinuationContractBlockBuilder object
        /// </summary>
        public ContinuationContractBlockBuilder()
        {
            // MakeRequest is never called, so this message has no Header folder. Its descriptor
            // folder is attached to a history request by the MakeHistoryRequest overload that
            // takes this builder.
            IMessageFolder contin_contr = m_Message.CreateFolder(MessageFolderName.ContinuationContractDescriptor);

            // The SelectedMonths child is made up front because AddSelectedMonth only looks it up
            // and never creates it.
            contin_contr.CreateChild(MessageFolderName.SelectedMonths);

            // set default values
            contin_contr.AddItem(new MessageItem(FID.Trigger, (int)ContinuationContractTrigger.Date));
            // Each enum default is stored as an integer item. The Set methods below replace these
            // defaults instead of adding beside them.
            contin_contr.AddItem(new MessageItem(FID.Timing, (int)ContinuationContractTiming.Anticipate));
            contin_contr.AddItem(new MessageItem(FID.Pricing, (int)ContinuationContractPricing.CloseOldCloseNew));
            contin_contr.AddItem(new MessageItem(FID.Accumulation, (int)ContinuationContractAccumulation.BackAdjust));
            contin_contr.AddItem(new MessageItem(FID.FromDate, (int)ContinuationContractFromContDate.StartOfMonth));
            contin_contr.AddItem(new MessageItem(FID.Confirmation, (int)ContinuationContractConfirmation.FirstTrigger));
            // Numeric defaults: ForwardMonth 1, NumberOfDays 15, MonthPrior 0. SetForwardMonth,
            // SetNumberOfDays and SetMonthPrior replace them.
            contin_contr.AddItem(new MessageItem(FID.ForwardMonth, 1));
            contin_contr.AddItem(new MessageItem(FID.NumberOfDays, 15));
            contin_contr.AddItem(new MessageItem(FID.MonthPrior, 0));
        }


        public ContinuationContractBlockBuilder AddSelectedMonth(Months iMonth)
        {
            // Returns this even when the descriptor or SelectedMonths folder is missing. Repeated
            // calls append one SelectedMonth integer item per month, with no check for duplicates.
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                IMessageFolder selected_months = contin_contr.GetFolder(MessageFolderName.SelectedMonths);
                if (selected_months != null)
                {
                    selected_months.AddItem(new MessageItem(FID.SelectedMonth, (int)iMonth));
                }
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetRootSymbolName(string uniqueRootSymbolName)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                // A root symbol name and a root symbol ID are kept mutually exclusive by clearing
                // both first. For example, SetRootSymbolName("X") followed by SetRootSymbolID(5)
                // leaves only RootSymbolID 5.
                contin_contr.RemoveItem(FID.UniqueRootSymbolName);
                contin_contr.RemoveItem(FID.RootSymbolID);

                contin_contr.AddItem(new MessageItem(FID.UniqueRootSymbolName, uniqueRootSymbolName));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetRootSymbolID(int id)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                // Same clearing as SetRootSymbolName, so whichever of the two setters runs last
                // decides the identifier.
                contin_contr.RemoveItem(FID.UniqueRootSymbolName);
                contin_contr.RemoveItem(FID.RootSymbolID);

                contin_contr.AddItem(new MessageItem(FID.RootSymbolID, id));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetTrigger(ContinuationContractTrigger iTrigger)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                // Remove-then-add keeps exactly one Trigger item, replacing the default set in the
                // constructor; all the Set methods below follow the same pattern.
                contin_contr.RemoveItem(FID.Trigger);
                contin_contr.AddItem(new MessageItem(FID.Trigger, (int)iTrigger));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetTiming(ContinuationContractTiming iTiming)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                contin_contr.RemoveItem(FID.Timing);
                contin_contr.AddItem(new MessageItem(FID.Timing, (int)iTiming));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetPricing(ContinuationContractPricing iPricing)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                contin_contr.RemoveItem(FID.Pricing);
                contin_contr.AddItem(new MessageItem(FID.Pricing, (int)iPricing));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetAccumulation(ContinuationContractAccumulation iAccumulation)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                contin_contr.RemoveItem(FID.Accumulation);
                contin_contr.AddItem(new MessageItem(FID.Accumulation, (int)iAccumulation));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetFromDate(ContinuationContractFromContDate iFromDate)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                contin_contr.RemoveItem(FID.FromDate);
                contin_contr.AddItem(new MessageItem(FID.FromDate, (int)iFromDate));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetConfirmation(ContinuationContractConfirmation iConfirmation)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                contin_contr.RemoveItem(FID.Confirmation);
                contin_contr.AddItem(new MessageItem(FID.Confirmation, (int)iConfirmation));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetForwardMonth(int iForwardMonth)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                // No range check: any int, including zero or a negative value, replaces the
                // default of 1.
                contin_contr.RemoveItem(FID.ForwardMonth);
                contin_contr.AddItem(new MessageItem(FID.ForwardMonth, iForwardMonth));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetNumberOfDays(int iNumberOfDays)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                // Replaces the default of 15 with whatever value is passed, unchecked.
                contin_contr.RemoveItem(FID.NumberOfDays);
                contin_contr.AddItem(new MessageItem(FID.NumberOfDays, iNumberOfDays));
            }

            return this;
        }


        public ContinuationContractBlockBuilder SetMonthPrior(int iMonthPrior)
        {
            IMessageFolder contin_contr = m_Message.GetFolder(MessageFolderName.ContinuationContractDescriptor);
            if (contin_contr != null)
            {
                // Replaces the default of 0; the value is stored as given.
                contin_contr.RemoveItem(FID.MonthPrior);
                contin_contr.AddItem(new MessageItem(FID.MonthPrior, iMonthPrior));
            }

            return this;
        }
    }


    #region History request builders

    
    /// <summary>
    /// Encapulates building of HistoryRequest message
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class HistoryRequestBuilder : RequestBuilder
    {
        public HistoryRequestBuilder Bars(int numOfBars)
        {
            // HistoryRequest exists only after one of the MakeHistoryRequest overloads has run. On
            // a bare HistoryRequestBuilder from the public constructor, this call and the others
            // like it add nothing.
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
                request.AddItem(new MessageItem(FID.NumOfBars, numOfBars));

            return this;
        }


        public HistoryRequestBuilder From(DateTimeStruct from)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            // Appends without removal, so calling From twice leaves two From items; the same holds
            // for Bars, To and Shift.
            if (request != null)
                request.AddItem(new MessageItem(FID.From, from));

            return this;
        }


        public HistoryRequestBuilder To(DateTimeStruct to)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
                request.AddItem(new MessageItem(FID.To, to));

            return this;
        }


        public HistoryRequestBuilder AddFieldFilter(FID filterName)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
            { 
                // The filter child is created on the first call and reused later. Each filter is a
                // flag item, because the MessageItem(FID) constructor gives it a ValueFlag that
                // carries only the field ID.
                IMessageFolder filter = request.GetFolder(MessageFolderName.HistoryRequestFilter);
                if (filter == null)
                    filter = request.CreateChild(MessageFolderName.HistoryRequestFilter);

                if (filter != null)
                    filter.AddItem(new MessageItem(filterName));
            }

            return this;
        }


        public HistoryRequestBuilder Shift(int shift)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
                request.AddItem(new MessageItem(FID.Shift, shift));

            return this;
        }


        protected void AddRollingForward(string sRootSymbolID, int rollingFOffset)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
            {
                // Requires the SymbolIdentification folder to exist already; the
                // MakeHistoryRequest overloads that call this create it first.
                IMessageFolder symbolID = request.GetFolder(MessageFolderName.SymbolIdentification);
                if (symbolID != null)
                {
                    // CreateChild runs on every call with no look-up first, so calling it again
                    // adds another RollingForwardSymbol child and does not replace the first.
                    IMessageFolder pRollingF = symbolID.CreateChild(MessageFolderName.RollingForwardSymbol);
                    if (pRollingF != null)
                    {
                        pRollingF.AddItem(new MessageItem(FID.UniqueRootSymbolName, sRootSymbolID));
                        pRollingF.AddItem(new MessageItem(FID.RollingForwardOffset, rollingFOffset));
                    }
                }
            }
        }


        protected void AddRollingForward(int sRootSymbolID, int rollingFOffset)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
            {
                IMessageFolder symbolID = request.GetFolder(MessageFolderName.SymbolIdentification);
                if (symbolID != null)
                {
                    IMessageFolder pRollingF = symbolID.CreateChild(MessageFolderName.RollingForwardSymbol);
                    if (pRollingF != null)
                    {
                        // Identifies the root by integer RootSymbolID instead of
                        // UniqueRootSymbolName; the offset item is the same as in the string
                        // overload.
                        pRollingF.AddItem(new MessageItem(FID.RootSymbolID, sRootSymbolID));
                        pRollingF.AddItem(new MessageItem(FID.RollingForwardOffset, rollingFOffset));
                    }
                }
            }
        }

        
        protected void MakeHistoryRequest(HistoryCompression cmp)
        {
            // Each history request needs both the Header and the HistoryRequest folder. Every
            // overload below starts here, so the Compression item comes before any symbol data.
            MakeRequest(MessageType.HistoryRequest);

            IMessageFolder request = m_Message.CreateFolder(MessageFolderName.HistoryRequest);
            request.AddItem(new MessageItem(FID.Compression, (int)cmp));
        }


        protected void MakeHistoryRequest(string uniqueSymbolName, HistoryCompression cmp)
        {
            MakeHistoryRequest(cmp);
                       
            // Fetched without a null check because the overload called just above has created the
            // folder.
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
 
            // Created directly; this folder is brand new, so no existing SymbolIdentification
            // child is expected.
            IMessageFolder symbolID = request.CreateChild(MessageFolderName.SymbolIdentification);
            symbolID.AddItem(new MessageItem(FID.UniqueSymbolName, uniqueSymbolName));

        }


        protected void MakeHistoryRequest(int symbol, HistoryCompression cmp)
        {
            MakeHistoryRequest(cmp);

            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);

            IMessageFolder symbolID = request.CreateChild(MessageFolderName.SymbolIdentification);
            symbolID.AddItem(new MessageItem(FID.SymbolID, symbol));

        }


        protected void MakeHistoryRequest(ContinuationContractBlockBuilder pContinuationContractBlock, HistoryCompression cmp)
        {
            MakeHistoryRequest(cmp);

            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
            {
                IMessageFolder symbolID = request.GetFolder(MessageFolderName.SymbolIdentification);
                if (symbolID == null)
                    symbolID = request.CreateChild(MessageFolderName.SymbolIdentification);

                // Attaches the block's descriptor folder only if none is present. A second block
                // is ignored, and the builder's own HistoryRequest keeps the descriptor's defaults
                // and any Set values.
                IMessageFolder contContractDesc = symbolID.GetFolder(MessageFolderName.ContinuationContractDescriptor);
                if (contContractDesc == null)
                {
                    // The folder passed in comes from the block builder's own message, so later
                    // changes to the block may or may not show up here depending on how AddChild
                    // stores it.
                    symbolID.AddChild(pContinuationContractBlock.GetFolder(MessageFolderName.ContinuationContractDescriptor));
                }
            }
        }


        protected void MakeHistoryRequest(String sRootSymbolID, int rollingFOffset, HistoryCompression cmp)
        {
            MakeHistoryRequest(cmp);

            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
            {
                // The created folder isn't kept here, because AddRollingForward fetches
                // SymbolIdentification again by name.
                IMessageFolder symbolID = request.GetFolder(MessageFolderName.SymbolIdentification);
                if (symbolID == null)
                    request.CreateChild(MessageFolderName.SymbolIdentification);

                // Without the CreateChild above, AddRollingForward would find no
                // SymbolIdentification folder and add nothing.
                AddRollingForward(sRootSymbolID, rollingFOffset);
            }
        }


        protected void MakeHistoryRequest(int sRootSymbolID, int rollingFOffset, HistoryCompression cmp)
        {
            MakeHistoryRequest(cmp);

            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            if (request != null)
            {
                IMessageFolder symbolID = request.GetFolder(MessageFolderName.SymbolIdentification);
                if (symbolID == null)
                    request.CreateChild(MessageFolderName.SymbolIdentification);

                // Same flow as the string overload, but the root is given as an integer
                // RootSymbolID.
                AddRollingForward(sRootSymbolID, rollingFOffset);
            }
        }


        /// <summary>
        /// Public but builds nothing; only subclass constructors call a MakeHistoryRequest
        /// overload, so a direct instance has no folders to fill.
        /// </summary>
        public HistoryRequestBuilder() 
            : base()
        {
        }
    }


    /// <summary>
    /// Encapulates building of tick history request
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class TickHistoryRequestBuilder : HistoryRequestBuilder
    {
        public TickHistoryRequestBuilder(string uniqueSymbolName)
            : base()
        {
            // Tick requests carry only the Compression kind and add no compression period, unlike
            // the intraday and interday builders.
            MakeHistoryRequest(uniqueSymbolName, HistoryCompression.Tick);
         
        }


        public TickHistoryRequestBuilder(int symbolID)
            : base()
        {
            // Identifies the symbol by integer SymbolID in the SymbolIdentification folder.
            MakeHistoryRequest(symbolID, HistoryCompression.Tick);
        }

        public TickHistoryRequestBuilder(String sRootSymbolID, int rollingFOffset)
            : base()
        {
            // Builds a rolling forward symbol from the root name and offset instead of a single
            // symbol.
            MakeHistoryRequest(sRootSymbolID, rollingFOffset, HistoryCompression.Tick);
        }


        public TickHistoryRequestBuilder(int sRootSymbolID, int rollingFOffset)
            : base()
        {
            MakeHistoryRequest(sRootSymbolID, rollingFOffset, HistoryCompression.Tick);
        }
    }


    /// <summary>
    /// Encapulates building of intraday history request
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class IntradayHistoryRequestBuilder : HistoryRequestBuilder
    {

        /// <summary>
        /// Create IntradayHistoryRequestBuilder object
        /// </summary>
        /// <param name="uniqueSymbolName">Credentials of the symbol</param>
        /// <param name="compression">Period, in seconds, to compress data</param>
        public IntradayHistoryRequestBuilder(string uniqueSymbolName, int compression)
            : base()
        {
            MakeHistoryRequest(uniqueSymbolName, HistoryCompression.Intraday);
            // Must follow MakeHistoryRequest, since AddCompression does nothing until the
            // HistoryRequest folder exists.
            AddCompression(compression);
        }


        public IntradayHistoryRequestBuilder(int symbolID, int compression)
            : base()
        {
            MakeHistoryRequest(symbolID, HistoryCompression.Intraday);
            AddCompression(compression);
        }


        /// <summary>
        /// Without ": base()", C# still runs the parameterless base constructor implicitly, so
        /// m_Message is created before this body runs.
        /// </summary>
        public IntradayHistoryRequestBuilder(ContinuationContractBlockBuilder pContinContrBlock, int compression)
        {
            // The block must have been built and configured beforehand; its descriptor folder is
            // attached once, here.
            MakeHistoryRequest(pContinContrBlock, HistoryCompression.Intraday);
            AddCompression(compression);
        }


        public IntradayHistoryRequestBuilder(String sRootSymbolID, int rollingFOffset, int compression)
        {
            // Rolling forward with a string root; the period is appended after the symbol data.
            MakeHistoryRequest(sRootSymbolID, rollingFOffset, HistoryCompression.Intraday);
            AddCompression(compression);
        }


        public IntradayHistoryRequestBuilder(int sRootSymbolID, int rollingFOffset, int compression)
        {
            MakeHistoryRequest(sRootSymbolID, rollingFOffset, HistoryCompression.Intraday);
            AddCompression(compression);
        }


        protected void AddCompression(int compression)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            // Stored as an integer item that the constructor comment defines as a period in
            // seconds; for example, 60 asks for one-minute bars. The value isn't checked.
            if (request != null)
                request.AddItem(new MessageItem(FID.IntradayCompressionPeriod, compression));
        }
    }


    /// <summary>
    /// Encapulates building of interday history request
    /// </summary>
    /// <exclude/>  Excluded from documentation.
    public class InterdayHistoryRequestBuilder : HistoryRequestBuilder
    {

        /// <summary>
        /// Create InterdayHistoryRequestBuilder object
        /// </summary>
        /// <param name="uniqueSymbolName">Credentials of the symbol</param>
        /// <param name="compression">Period to compress data</param>
        public InterdayHistoryRequestBuilder(string uniqueSymbolName, InterdayCompression compression)
            : base()
        {
            MakeHistoryRequest(uniqueSymbolName, HistoryCompression.Interday);
            // The interday period is an enum stored as an integer, unlike the plain int seconds of
            // the intraday builder.
            AddCompression(compression);
        }


        public InterdayHistoryRequestBuilder(int symbolID, InterdayCompression compression)
            : base()
        {
            MakeHistoryRequest(symbolID, HistoryCompression.Interday);
            AddCompression(compression);
        }

        public InterdayHistoryRequestBuilder(ContinuationContractBlockBuilder pContinContrBlock, InterdayCompression compression)
        {
            // Same ordering as the intraday builder: the descriptor is attached first, then the
            // period is appended.
            MakeHistoryRequest(pContinContrBlock, HistoryCompression.Interday);
            AddCompression(compression);
        }


        public InterdayHistoryRequestBuilder(String sRootSymbolID, int rollingFOffset, InterdayCompression compression)
        {
            MakeHistoryRequest(sRootSymbolID, rollingFOffset, HistoryCompression.Interday);
            AddCompression(compression);
        }


        public InterdayHistoryRequestBuilder(int sRootSymbolID, int rollingFOffset, InterdayCompression compression)
        {
            MakeHistoryRequest(sRootSymbolID, rollingFOffset, HistoryCompression.Interday);
            AddCompression(compression);
        }


        public InterdayHistoryRequestBuilder SetWeeklyBarDay(WeeklyBarDay day)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            // Appended with no removal, so repeated calls leave several WeeklyBarDay items.
            if (request != null)
                request.AddItem(new MessageItem(FID.WeeklyBarDay, (int)day));

            return this;
        }


        protected void AddCompression(InterdayCompression compression)
        {
            IMessageFolder request = m_Message.GetFolder(MessageFolderName.HistoryRequest);
            // Shares the method name with IntradayHistoryRequestBuilder.AddCompression, but writes
            // an InterdayCompressionPeriod item holding the enum's integer value.
            if (request != null)
                request.AddItem(new MessageItem(FID.InterdayCompressionPeriod, (int)compression));
        }
    }

    #endregion
}
