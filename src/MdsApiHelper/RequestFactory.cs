/*
 * Provides static helpers that create the request builders for each kind of server request. Most
 * requests come as an overload pair. The short form only passes its payload to the matching
 * builder constructor. The long form calls the short one, stamps the result with AddReqID and
 * AddUserID, and returns it. History, quote and subscription requests can name a symbol by unique
 * name or by numeric ID. All of them also accept a root symbol with a rolling offset, and all
 * except the tick history ones accept a continuation-contract block.
 */
namespace MdsApiHelper
{
	/// <summary>
	/// Creates requests builders
	/// </summary>
	public class RequestFactory
	{
		#region login and logout requests

		/// <summary>
		/// Returns the builder typed as MdsApi.IMessage and adds only the request ID. No user ID is
		/// added, unlike the other long overloads.
		/// </summary>
		public static MdsApi.IMessage MakeLoginRequest(int reqID, string username, string password)
		{
			LoginRequestBuilder reqBuilder = MakeLoginRequest(username, password);
			reqBuilder.AddReqID(reqID);
			return reqBuilder;
		}

		/// <summary>
		/// Short form: the builder holds only the credentials, and the caller adds any request ID
		/// afterwards.
		/// </summary>
		public static LoginRequestBuilder MakeLoginRequest(string username, string password)
		{
			return new LoginRequestBuilder(username, password);
		}
		
		/// <summary>
		/// The user ID reaches the builder twice, once through the constructor and again through
		/// AddUserID. The request ID is added only here, and the result is returned as
		/// MdsApi.IMessage.
		/// </summary>
		public static MdsApi.IMessage MakeLoginCheckRequest(int reqID, int userID)
		{
			LoginCheckRequestBuilder reqBuilder = MakeLoginCheckRequest(userID);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		/// <summary>
		/// Passes the user ID only to the constructor; no request ID is set on this path.
		/// </summary>
		public static LoginCheckRequestBuilder MakeLoginCheckRequest(int userID)
		{
			return new LoginCheckRequestBuilder(userID);
		}

		#endregion login and logout requests

		#region search requests

		/// <summary>
		/// Market search carries no payload of its own, so the long form differs from the short one
		/// only by the two stamped IDs.
		/// </summary>
		public static MarketSearchRequestBuilder MakeMarketSearchRequest(int reqID, int userID)
		{
			MarketSearchRequestBuilder reqBuilder = MakeMarketSearchRequest();
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		/// <summary>
		/// Returns a fresh builder on each call; nothing is cached or shared between requests.
		/// </summary>
		public static MarketSearchRequestBuilder MakeMarketSearchRequest()
		{
			return new MarketSearchRequestBuilder();
		}

		/// <summary>
		/// Same shape as the market search: a builder with no payload plus the request and user
		/// IDs.
		/// </summary>
		public static RootSymbolSearchRequestBuilder MakeRootSymbolSearchRequest(int reqID, int userID)
		{
			RootSymbolSearchRequestBuilder reqBuilder = MakeRootSymbolSearchRequest();
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static RootSymbolSearchRequestBuilder MakeRootSymbolSearchRequest()
		{
			return new RootSymbolSearchRequestBuilder();
		}

		/// <summary>
		/// Delegates to the short overload so the root symbol reaches the constructor before the
		/// IDs are stamped on the returned builder.
		/// </summary>
		public static AllSymbolsFromRootSymbolRequestBuilder MakeAllSymbolsFromRootSymbolRequest(int reqID, int userID, string rootSymbol)
		{
			AllSymbolsFromRootSymbolRequestBuilder reqBuilder = MakeAllSymbolsFromRootSymbolRequest(rootSymbol);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		/// <summary>
		/// The root symbol string is passed to the constructor as given; this method does no
		/// trimming or null check.
		/// </summary>
		public static AllSymbolsFromRootSymbolRequestBuilder MakeAllSymbolsFromRootSymbolRequest(string rootSymbol)
		{
			return new AllSymbolsFromRootSymbolRequestBuilder(rootSymbol);
		}

		/// <summary>
		/// The search string goes to the builder constructor, and the request and user IDs follow
		/// through the Add calls.
		/// </summary>
		public static SymbolSearchRequestBuilder MakeSymbolSearchRequest(int reqID, int userID, string searchString)
		{
			SymbolSearchRequestBuilder reqBuilder = MakeSymbolSearchRequest(searchString);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static SymbolSearchRequestBuilder MakeSymbolSearchRequest(string searchString)
		{
			return new SymbolSearchRequestBuilder(searchString);
		}

		#endregion search requests

		#region tick history requests

		/// <summary>
		/// Names the symbol by its unique name string. The overload below names it by numeric
		/// symbol ID, and C# picks between the two by the type of the third argument.
		/// </summary>
		public static TickHistoryRequestBuilder MakeTickHistoryRequest(int reqID, int userID, string uniqueSymbolName)
		{
			TickHistoryRequestBuilder reqBuilder = MakeTickHistoryRequest(uniqueSymbolName);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static TickHistoryRequestBuilder MakeTickHistoryRequest(string uniqueSymbolName)
		{
			return new TickHistoryRequestBuilder(uniqueSymbolName);
		}

		/// <summary>
		/// Same request with a numeric symbol ID; the returned builder is the same
		/// TickHistoryRequestBuilder type.
		/// </summary>
		public static TickHistoryRequestBuilder MakeTickHistoryRequest(int reqID, int userID, int symbolID)
		{
			TickHistoryRequestBuilder reqBuilder = MakeTickHistoryRequest(symbolID);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static TickHistoryRequestBuilder MakeTickHistoryRequest(int symbolID)
		{
			return new TickHistoryRequestBuilder(symbolID);
		}

		/// <summary>
		/// Rolling-forward tick history reuses TickHistoryRequestBuilder, choosing its
		/// root-symbol-plus-offset constructor instead of the single-symbol one.
		/// </summary>
		public static TickHistoryRequestBuilder MakeTickRollingForwardRequest(int reqID, int userID, string sRootSymbolID, int rollingFOffset)
		{
			TickHistoryRequestBuilder reqBuilder = MakeTickRollingForwardRequest(sRootSymbolID, rollingFOffset);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		/// <summary>
		/// Both values go straight to the constructor. The factory applies no range check to the
		/// offset, so zero or negative offsets reach the builder as they are.
		/// </summary>
		public static TickHistoryRequestBuilder MakeTickRollingForwardRequest(string sRootSymbolID, int rollingFOffset)
		{
			return new TickHistoryRequestBuilder(sRootSymbolID, rollingFOffset);
		}

		/// <summary>
		/// Numeric root symbol variant. The four ints are reqID, userID, root symbol and offset in
		/// that order, so swapping them still compiles.
		/// </summary>
		public static TickHistoryRequestBuilder MakeTickRollingForwardRequest(int reqID, int userID, int sRootSymbolID, int rollingFOffset)
		{
			TickHistoryRequestBuilder reqBuilder = MakeTickRollingForwardRequest(sRootSymbolID, rollingFOffset);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		/// <summary>
		/// Two-int form: the first int is the root symbol and the second is the rolling offset.
		/// </summary>
		public static TickHistoryRequestBuilder MakeTickRollingForwardRequest(int sRootSymbolID, int rollingFOffset)
		{
			return new TickHistoryRequestBuilder(sRootSymbolID, rollingFOffset);
		}

		#endregion tick history requests

		#region intraday history requests

		/// <summary>
		/// Intraday requests add a compression value, an int passed to the builder unchanged along
		/// with the symbol name.
		/// </summary>
		public static IntradayHistoryRequestBuilder MakeIntradayHistoryRequest(int reqID, int userID, string uniqueSymbolName, int compression)
		{
			IntradayHistoryRequestBuilder reqBuilder = MakeIntradayHistoryRequest(uniqueSymbolName, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static IntradayHistoryRequestBuilder MakeIntradayHistoryRequest(string uniqueSymbolName, int compression)
		{
			return new IntradayHistoryRequestBuilder(uniqueSymbolName, compression);
		}

		/// <summary>
		/// All four parameters are ints, so only the argument order tells reqID, userID, symbolID
		/// and compression apart.
		/// </summary>
		public static IntradayHistoryRequestBuilder MakeIntradayHistoryRequest(int reqID, int userID, int symbolID, int compression)
		{
			IntradayHistoryRequestBuilder reqBuilder = MakeIntradayHistoryRequest(symbolID, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		/// <summary>
		/// Has the same two-int shape as the single-symbol tick and quote helpers, but the second
		/// int is the compression.
		/// </summary>
		public static IntradayHistoryRequestBuilder MakeIntradayHistoryRequest(int symbolID, int compression)
		{
			return new IntradayHistoryRequestBuilder(symbolID, compression);
		}

		/// <summary>
		/// The caller builds the ContinuationContractBlockBuilder first; this factory only forwards
		/// the reference and the compression to the request builder.
		/// </summary>
		public static IntradayHistoryRequestBuilder MakeIntradayContinuationContractRequest(int reqID, int userID, ContinuationContractBlockBuilder pContinContrBlock, int compression)
		{
			IntradayHistoryRequestBuilder reqBuilder = MakeIntradayContinuationContractRequest(pContinContrBlock, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static IntradayHistoryRequestBuilder MakeIntradayContinuationContractRequest(ContinuationContractBlockBuilder pContinContrBlock, int compression)
		{
			return new IntradayHistoryRequestBuilder(pContinContrBlock, compression);
		}

		/// <summary>
		/// Rolling-forward intraday request by string root symbol. The offset and compression are
		/// forwarded in the order root, offset, compression.
		/// </summary>
		public static IntradayHistoryRequestBuilder MakeIntradayRollingForwardRequest(int reqID, int userID, string sRootSymbolID, int rollingFOffset, int compression)
		{
			IntradayHistoryRequestBuilder reqBuilder = MakeIntradayRollingForwardRequest(sRootSymbolID, rollingFOffset, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static IntradayHistoryRequestBuilder MakeIntradayRollingForwardRequest(string sRootSymbolID, int rollingFOffset, int compression)
		{
			return new IntradayHistoryRequestBuilder(sRootSymbolID, rollingFOffset, compression);
		}

		/// <summary>
		/// Five ints in a row: a misplaced compression or offset still compiles, so keep the order
		/// reqID, userID, root, offset, compression.
		/// </summary>
		public static IntradayHistoryRequestBuilder MakeIntradayRollingForwardRequest(int reqID, int userID, int sRootSymbolID, int rollingFOffset, int compression)
		{
			IntradayHistoryRequestBuilder reqBuilder = MakeIntradayRollingForwardRequest(sRootSymbolID, rollingFOffset, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static IntradayHistoryRequestBuilder MakeIntradayRollingForwardRequest(int sRootSymbolID, int rollingFOffset, int compression)
		{
			return new IntradayHistoryRequestBuilder(sRootSymbolID, rollingFOffset, compression);
		}

		#endregion intraday history requests

		#region interday history requests

		/// <summary>
		/// Interday requests type their compression as MdsApi.InterdayCompression, so, unlike the
		/// intraday helpers, a plain int cannot be passed without a cast.
		/// </summary>
		public static InterdayHistoryRequestBuilder MakeInterdayHistoryRequest(int reqID, int userID, string uniqueSymbolName, MdsApi.InterdayCompression compression)
		{
			InterdayHistoryRequestBuilder reqBuilder = MakeInterdayHistoryRequest(uniqueSymbolName, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static InterdayHistoryRequestBuilder MakeInterdayHistoryRequest(string uniqueSymbolName, MdsApi.InterdayCompression compression)
		{
			return new InterdayHistoryRequestBuilder(uniqueSymbolName, compression);
		}

		/// <summary>
		/// Numeric symbol ID variant of the interday request. The enum-typed compression keeps this
		/// overload apart from the intraday int forms.
		/// </summary>
		public static InterdayHistoryRequestBuilder MakeInterdayHistoryRequest(int reqID, int userID, int symbolID, MdsApi.InterdayCompression compression)
		{
			InterdayHistoryRequestBuilder reqBuilder = MakeInterdayHistoryRequest(symbolID, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static InterdayHistoryRequestBuilder MakeInterdayHistoryRequest(int symbolID, MdsApi.InterdayCompression compression)
		{
			return new InterdayHistoryRequestBuilder(symbolID, compression);
		}

		/// <summary>
		/// Continuation-contract interday request: the block builder and compression go to the
		/// constructor, and the IDs are added afterwards.
		/// </summary>
		public static InterdayHistoryRequestBuilder MakeInterdayContinuationContractRequest(int reqID, int userID, ContinuationContractBlockBuilder pContinContrBlock, MdsApi.InterdayCompression compression)
		{
			InterdayHistoryRequestBuilder reqBuilder = MakeInterdayContinuationContractRequest(pContinContrBlock, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static InterdayHistoryRequestBuilder MakeInterdayContinuationContractRequest(ContinuationContractBlockBuilder pContinContrBlock, MdsApi.InterdayCompression compression)
		{
			return new InterdayHistoryRequestBuilder(pContinContrBlock, compression);
		}

		/// <summary>
		/// Rolling-forward interday request by string root symbol and offset.
		/// </summary>
		public static InterdayHistoryRequestBuilder MakeInterdayRollingForwardRequest(int reqID, int userID, string sRootSymbolID, int rollingFOffset, MdsApi.InterdayCompression compression)
		{
			InterdayHistoryRequestBuilder reqBuilder = MakeInterdayRollingForwardRequest(sRootSymbolID, rollingFOffset, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static InterdayHistoryRequestBuilder MakeInterdayRollingForwardRequest(string sRootSymbolID, int rollingFOffset, MdsApi.InterdayCompression compression)
		{
			return new InterdayHistoryRequestBuilder(sRootSymbolID, rollingFOffset, compression);
		}

		/// <summary>
		/// Numeric root symbol form of the rolling-forward interday request.
		/// </summary>
		public static InterdayHistoryRequestBuilder MakeInterdayRollingForwardRequest(int reqID, int userID, int sRootSymbolID, int rollingFOffset, MdsApi.InterdayCompression compression)
		{
			InterdayHistoryRequestBuilder reqBuilder = MakeInterdayRollingForwardRequest(sRootSymbolID, rollingFOffset, compression);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static InterdayHistoryRequestBuilder MakeInterdayRollingForwardRequest(int sRootSymbolID, int rollingFOffset, MdsApi.InterdayCompression compression)
		{
			return new InterdayHistoryRequestBuilder(sRootSymbolID, rollingFOffset, compression);
		}

		#endregion interday history requests

		#region quote requests

		/// <summary>
		/// Single-symbol quote request by unique name. QuoteRequestBuilder serves all four symbol
		/// forms in this region through different constructors.
		/// </summary>
		public static QuoteRequestBuilder MakeQuoteRequest(int reqID, int userID, string uniqueSymbolName)
		{
			QuoteRequestBuilder reqBuilder = MakeQuoteRequest(uniqueSymbolName);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static QuoteRequestBuilder MakeQuoteRequest(string uniqueSymbolName)
		{
			return new QuoteRequestBuilder(uniqueSymbolName);
		}
		/// <summary>
		/// Numeric symbol ID version of the quote request.
		/// </summary>
		public static QuoteRequestBuilder MakeQuoteRequest(int reqID, int userID, int symbolID)
		{
			QuoteRequestBuilder reqBuilder = MakeQuoteRequest(symbolID);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static QuoteRequestBuilder MakeQuoteRequest(int symbolID)
		{
			return new QuoteRequestBuilder(symbolID);
		}

		/// <summary>
		/// Rolling-forward quote request; the offset is forwarded as given.
		/// </summary>
		public static QuoteRequestBuilder MakeRollingForwardQuoteRequest(int reqID, int userID, string sRootSymbolID, int rollingFOffset)
		{
			QuoteRequestBuilder reqBuilder = MakeRollingForwardQuoteRequest(sRootSymbolID, rollingFOffset);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static QuoteRequestBuilder MakeRollingForwardQuoteRequest(string sRootSymbolID, int rollingFOffset)
		{
			return new QuoteRequestBuilder(sRootSymbolID, rollingFOffset);
		}

		public static QuoteRequestBuilder MakeRollingForwardQuoteRequest(int reqID, int userID, int sRootSymbolID, int rollingFOffset)
		{
			QuoteRequestBuilder reqBuilder = MakeRollingForwardQuoteRequest(sRootSymbolID, rollingFOffset);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static QuoteRequestBuilder MakeRollingForwardQuoteRequest(int sRootSymbolID, int rollingFOffset)
		{
			return new QuoteRequestBuilder(sRootSymbolID, rollingFOffset);
		}

		/// <summary>
		/// Quote request for a continuation contract described by the caller's block builder.
		/// </summary>
		public static QuoteRequestBuilder MakeContinuationContractQuoteRequest(int reqID, int userID, ContinuationContractBlockBuilder pContinContrBlock)
		{
			QuoteRequestBuilder reqBuilder = MakeContinuationContractQuoteRequest(pContinContrBlock);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static QuoteRequestBuilder MakeContinuationContractQuoteRequest(ContinuationContractBlockBuilder pContinContrBlock)
		{
			return new QuoteRequestBuilder(pContinContrBlock);
		}

		#endregion quote requests

		#region quotes requests

		/// <summary>
		/// QuotesRequestBuilder is built without any symbol argument, so this wrapper supplies only
		/// the two IDs.
		/// </summary>
		public static QuotesRequestBuilder MakeQuotesRequest(int reqID, int userID)
		{
			QuotesRequestBuilder reqBuilder = MakeQuotesRequest();
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static QuotesRequestBuilder MakeQuotesRequest()
		{
			return new QuotesRequestBuilder();
		}

		#endregion quotes requests

		#region subscription requests

		/// <summary>
		/// Subscription requests carry an MdsApi.SubscriptionAction next to the symbol; the factory
		/// passes it through without looking at its value.
		/// </summary>
		public static SubscriptionRequestBuilder MakeSubscriptionRequest(int reqID, int userID, string uniqueSymbolName, MdsApi.SubscriptionAction action)
		{
			SubscriptionRequestBuilder reqBuilder = MakeSubscriptionRequest(uniqueSymbolName, action);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static SubscriptionRequestBuilder MakeSubscriptionRequest(string uniqueSymbolName, MdsApi.SubscriptionAction action)
		{
			return new SubscriptionRequestBuilder(uniqueSymbolName, action);
		}

		/// <summary>
		/// Numeric symbol ID variant of the subscription request.
		/// </summary>
		public static SubscriptionRequestBuilder MakeSubscriptionRequest(int reqID, int userID, int symbolID, MdsApi.SubscriptionAction action)
		{
			SubscriptionRequestBuilder reqBuilder = MakeSubscriptionRequest(symbolID, action);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static SubscriptionRequestBuilder MakeSubscriptionRequest(int symbolID, MdsApi.SubscriptionAction action)
		{
			return new SubscriptionRequestBuilder(symbolID, action);
		}

		/// <summary>
		/// Continuation-contract subscription: the block reference and the action go to the
		/// constructor.
		/// </summary>
		public static SubscriptionRequestBuilder MakeContinuationContractSubscriptionRequest(int reqID, int userID, ContinuationContractBlockBuilder pContinContrBlock, MdsApi.SubscriptionAction action)
		{
			SubscriptionRequestBuilder reqBuilder = MakeContinuationContractSubscriptionRequest(pContinContrBlock, action);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static SubscriptionRequestBuilder MakeContinuationContractSubscriptionRequest(ContinuationContractBlockBuilder pContinContrBlock, MdsApi.SubscriptionAction action)
		{
			return new SubscriptionRequestBuilder(pContinContrBlock, action);
		}

		/// <summary>
		/// Rolling-forward subscription by string root symbol. The parameter list wraps, but the
		/// order stays reqID, userID, root, offset, action.
		/// </summary>
		public static SubscriptionRequestBuilder MakeRollingForwardSubscriptionRequest(int reqID, int userID, string sRootSymbolID, int rollingFOffset, 
			MdsApi.SubscriptionAction action)
		{
			SubscriptionRequestBuilder reqBuilder = MakeRollingForwardSubscriptionRequest(sRootSymbolID, rollingFOffset, action);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static SubscriptionRequestBuilder MakeRollingForwardSubscriptionRequest(string sRootSymbolID, int rollingFOffset, MdsApi.SubscriptionAction action)
		{
			return new SubscriptionRequestBuilder(sRootSymbolID, rollingFOffset, action);
		}

		/// <summary>
		/// Numeric root symbol form of the rolling-forward subscription.
		/// </summary>
		public static SubscriptionRequestBuilder MakeRollingForwardSubscriptionRequest(int reqID, int userID, int sRootSymbolID, int rollingFOffset, 
			MdsApi.SubscriptionAction action)
		{
			SubscriptionRequestBuilder reqBuilder = MakeRollingForwardSubscriptionRequest(sRootSymbolID, rollingFOffset, action);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static SubscriptionRequestBuilder MakeRollingForwardSubscriptionRequest(int sRootSymbolID, int rollingFOffset, MdsApi.SubscriptionAction action)
		{
			return new SubscriptionRequestBuilder(sRootSymbolID, rollingFOffset, action);
		}

		#endregion subscription requests

		#region cancel request

		/// <summary>
		/// cancelledReqID names the earlier request to cancel and goes to the constructor, while
		/// reqID is this cancel request's own ID. Swapping the two still compiles.
		/// </summary>
		public static CancelRequestBuilder MakeCancelRequest(int reqID, int userID, int cancelledReqID)
		{
			CancelRequestBuilder reqBuilder = MakeCancelRequest(cancelledReqID);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static CancelRequestBuilder MakeCancelRequest(int cancelledReqID)
		{
			return new CancelRequestBuilder(cancelledReqID);
		}
        #endregion

        #region news requests

        /// <summary>
        /// getArticle defaults to false. C# compiles optional defaults into each call site, so
        /// changing the default here only affects callers once they are recompiled.
        /// </summary>
        public static NewsSubscriptionRequestBuilder MakeNewsSubscriptionRequest(int reqID, int userID, MdsApi.SubscriptionAction action, bool getArticle = false)
        {
            NewsSubscriptionRequestBuilder reqBuilder = MakeNewsSubscriptionRequest(action, getArticle);
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static NewsSubscriptionRequestBuilder MakeNewsSubscriptionRequest(MdsApi.SubscriptionAction action, bool getArticle = false)
        {
            return new NewsSubscriptionRequestBuilder(action, getArticle);
        }


        /// <summary>
        /// The language list request has no payload; only the two IDs are stamped.
        /// </summary>
        public static NewsGetLanguagesRequestBuilder MakeNewsGetLanguagesRequest(int reqID, int userID)
        {
            NewsGetLanguagesRequestBuilder reqBuilder = MakeNewsGetLanguagesRequest();
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static NewsGetLanguagesRequestBuilder MakeNewsGetLanguagesRequest()
        {
            return new NewsGetLanguagesRequestBuilder();
        }


        /// <summary>
        /// The sources list request follows the same pattern with no payload.
        /// </summary>
        public static NewsGetSourcesRequestBuilder MakeNewsGetSourcesRequest(int reqID, int userID)
        {
            NewsGetSourcesRequestBuilder reqBuilder = MakeNewsGetSourcesRequest();
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static NewsGetSourcesRequestBuilder MakeNewsGetSourcesRequest()
        {
            return new NewsGetSourcesRequestBuilder();
        }


        /// <summary>
        /// Categories request without filters. The ForSource helpers below build the same builder
        /// type with a source and a language.
        /// </summary>
        public static NewsGetCategoriesRequestBuilder MakeNewsGetCategoriesRequest(int reqID, int userID)
        {
            NewsGetCategoriesRequestBuilder reqBuilder = MakeNewsGetCategoriesRequest();
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static NewsGetCategoriesRequestBuilder MakeNewsGetCategoriesRequest()
        {
            return new NewsGetCategoriesRequestBuilder();
        }


        /// <summary>
        /// Returns NewsGetCategoriesRequestBuilder, the same type as the unfiltered request, built
        /// through its two-int constructor with the source ID first and the language ID second.
        /// </summary>
        public static NewsGetCategoriesRequestBuilder MakeNewsGetCategoriesForSourceRequest(int reqID, int userID, int iSourceId, int iLanguageId)
        {
            NewsGetCategoriesRequestBuilder reqBuilder = MakeNewsGetCategoriesForSourceRequest(iSourceId, iLanguageId);
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static NewsGetCategoriesRequestBuilder MakeNewsGetCategoriesForSourceRequest(int iSourceId, int iLanguageId)
        {
            return new NewsGetCategoriesRequestBuilder(iSourceId, iLanguageId);
        }


        /// <summary>
        /// The headers request builder is created with no arguments, and the factory adds only the
        /// IDs.
        /// </summary>
        public static NewsGetHeadersRequestBuilder MakeNewsGetHeadersRequest(int reqID, int userID)
        {
            NewsGetHeadersRequestBuilder reqBuilder = MakeNewsGetHeadersRequest();
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static NewsGetHeadersRequestBuilder MakeNewsGetHeadersRequest()
        {
            return new NewsGetHeadersRequestBuilder();
        }


        /// <summary>
        /// The article request likewise takes no constructor arguments here.
        /// </summary>
        public static NewsGetArticleRequestBuilder MakeNewsGetArticleRequest(int reqID, int userID)
        {
            NewsGetArticleRequestBuilder reqBuilder = MakeNewsGetArticleRequest();
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static NewsGetArticleRequestBuilder MakeNewsGetArticleRequest()
        {
            return new NewsGetArticleRequestBuilder();
        }

        #endregion news requests

        #region convert symbol request

        /// <summary>
        /// Conversion starts from a unique symbol name; only this string form exists, with no
        /// numeric symbol ID overload.
        /// </summary>
        public static ConvertToRollingForwardSymbolBuilder MakeConvertToRollingForwardSymbolRequest(int reqID, int userID, string uniqueSymbolName)
		{
			ConvertToRollingForwardSymbolBuilder reqBuilder = MakeConvertToRollingForwardSymbolRequest(uniqueSymbolName);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static ConvertToRollingForwardSymbolBuilder MakeConvertToRollingForwardSymbolRequest(string uniqueSymbolName)
		{
			return new ConvertToRollingForwardSymbolBuilder(uniqueSymbolName);
		}

		#endregion convert symbol request

		#region file request

		/// <summary>
		/// The file request forwards the file name and version strings unchanged to the builder.
		/// </summary>
		public static FileRequestBuilder MakeFileRequest(int reqID, int userID, string sFileName, string sVersion)
		{
			FileRequestBuilder reqBuilder = MakeFileRequest(sFileName, sVersion);
			reqBuilder.AddReqID(reqID);
			reqBuilder.AddUserID(userID);
			return reqBuilder;
		}

		public static FileRequestBuilder MakeFileRequest(string sFileName, string sVersion)
		{
			return new FileRequestBuilder(sFileName, sVersion);
		}

		#endregion file request

		#region FID definitions requests

        /// <summary>
        /// The FID languages request has no payload beyond the IDs.
        /// </summary>
        public static GetFIDLanguagesRequestBuilder MakeGetFIDLanguagesRequest(int reqID, int userID)
        {
            GetFIDLanguagesRequestBuilder reqBuilder = MakeGetFIDLanguagesRequest();
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static GetFIDLanguagesRequestBuilder MakeGetFIDLanguagesRequest()
        {
            return new GetFIDLanguagesRequestBuilder();
        }


        /// <summary>
        /// langID selects the language for the FID definitions and goes to the constructor before
        /// the request and user IDs are stamped.
        /// </summary>
        public static GetFIDDefinitionsRequestBuilder MakeGetFIDDefinitionsRequest(int reqID, int userID, int langID)
        {
            GetFIDDefinitionsRequestBuilder reqBuilder = MakeGetFIDDefinitionsRequest(langID);
            reqBuilder.AddReqID(reqID);
            reqBuilder.AddUserID(userID);
            return reqBuilder;
        }

        public static GetFIDDefinitionsRequestBuilder MakeGetFIDDefinitionsRequest(int langID)
        {
            return new GetFIDDefinitionsRequestBuilder(langID);
        }


        #endregion FID definitions requests

        #region GetDeviceID

        /// <summary>
        /// To get Device ID need to make request for GetDeviceID builder
        /// </summary>
        /// <param name="reqID">Request id</param>
        /// <param name="userID">User id</param>
        /// <returns>GetDeviceIDRequestBuilder</returns>
        public static GetDeviceIDRequestBuilder MakeGetDeviceIDRequestBuilder(int reqID, int userID)
        {
            // Unlike most helpers here, the request and user IDs go straight into the constructor,
            // and there is no short overload without them.
            return new GetDeviceIDRequestBuilder(reqID, userID);
        }

        #endregion

        #region GetMarketLanguages

        /// <summary>
        /// To get market languages need to make request for GetMarketLanguages builder
        /// </summary>
        /// <param name="reqID">Request id</param>
        /// <param name="userID">User id</param>
        /// <returns>GetMarketLanguagesRequestBuilder</returns>
        public static GetMarketLanguagesRequestBuilder MakeGetMarketLanguagesRequestBuilder(int reqID, int userID)
        {
            // Passes the IDs through the constructor, as the device ID helper does; no AddReqID or
            // AddUserID call is made.
            return new GetMarketLanguagesRequestBuilder(reqID, userID);
        }

        #endregion
    }
}
