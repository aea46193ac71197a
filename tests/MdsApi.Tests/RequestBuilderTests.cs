/*
 * Checks the RequestFactory builders by reading back the messages they build. Each request has a
 * Header with MessageType, RequestID and LoginID, plus a folder named for the request, and the
 * chained setters put their values into items or child folders of it. Request checks the header
 * and returns that folder. Int and Str read one item, so an absent item throws instead of failing
 * an assertion. Login ID 9 is used throughout, and each builder's defaults are checked where it
 * leaves fields out.
 */
using MdsApi;
using MdsApiHelper;
using Xunit;

namespace MdsApi.Tests
{
	public class RequestBuilderTests
	{
		/// <summary>
		/// Checks the header's MessageType, RequestID and LoginID and returns the request folder.
		/// </summary>
		static IMessageFolder Request( IMessage msg, MessageType type, int reqID, int loginID, MessageFolderName name )
		{
			IMessageFolder header = msg.GetFolder( MessageFolderName.Header );
			Assert.Equal( (int)type, header.GetItem( FID.MessageType ).AsInteger() );
			Assert.Equal( reqID, header.GetItem( FID.RequestID ).AsInteger() );
			Assert.Equal( loginID, header.GetItem( FID.LoginID ).AsInteger() );
			// Returns null when the message lacks the named folder. Callers that pass
			// MessageFolderName.All only want the header checked.
			return msg.GetFolder( name );
		}

		/// <summary>
		/// Throws if the item is missing, since GetItem then returns null.
		/// </summary>
		static int Int( IMessageFolder folder, FID fid )
		{
			return folder.GetItem( fid ).AsInteger();
		}

		static string Str( IMessageFolder folder, FID fid )
		{
			return folder.GetItem( fid ).AsString();
		}

		[Fact]
		public void LoginAndLoginCheck()
		{
			IMessage login = RequestFactory.MakeLoginRequest( 1, "user", "secret" );
			// A login header has no LoginID, so Request does not fit here and the header is read
			// directly.
			IMessageFolder header = login.GetFolder( MessageFolderName.Header );
			Assert.Equal( (int)MessageType.LoginRequest, Int( header, FID.MessageType ) );
			Assert.Equal( 1, Int( header, FID.RequestID ) );
			Assert.Null( header.GetItem( FID.LoginID ) );
			IMessageFolder rq = login.GetFolder( MessageFolderName.LoginRequest );
			Assert.Equal( "user", Str( rq, FID.Username ) );
			Assert.Equal( "secret", Str( rq, FID.Password ) );

			// A login check carries the login ID 7 twice: in the header and as UserID in its own
			// folder.
			IMessage check = RequestFactory.MakeLoginCheckRequest( 2, 7 );
			Assert.Equal( 7, Int( Request( check, MessageType.LoginCheckRequest, 2, 7, MessageFolderName.LoginCheckRequest ), FID.UserID ) );
		}

		[Fact]
		public void SearchRequestsWithFilters()
		{
			// The setters return the message, so calls chain. AddLanguageID writes LanguageID into
			// the request folder.
			IMessage market = RequestFactory.MakeMarketSearchRequest( 1, 9 ).AddLanguageID( 3 );
			Assert.Equal( 3, Int( Request( market, MessageType.MarketSearchRequest, 1, 9, MessageFolderName.MarketSearchRequest ), FID.LanguageID ) );

			// Two AddMarket calls share one FilterByMarkets folder, which holds the names in call
			// order.
			IMessage root = RequestFactory.MakeRootSymbolSearchRequest( 2, 9 ).AddMarket( "M1" ).AddMarket( "M2" );
			IMessageFolder markets = Request( root, MessageType.RootSymbolSearchRequest, 2, 9, MessageFolderName.RootSymbolSearchRequest ).GetFolder( MessageFolderName.FilterByMarkets );
			IMessageItemIterator names = markets.GetItems( FID.UniqueMarketName );
			Assert.True( names.Fetch() && names.Value.AsString() == "M1" );
			Assert.True( names.Fetch() && names.Value.AsString() == "M2" );

			// All symbols under a root are requested with an ordinary SymbolSearchRequest that
			// names the root.
			IMessage all = RequestFactory.MakeAllSymbolsFromRootSymbolRequest( 3, 9, "ROOT" );
			Assert.Equal( "ROOT", Str( Request( all, MessageType.SymbolSearchRequest, 3, 9, MessageFolderName.SymbolSearchRequest ), FID.UniqueRootSymbolName ) );

			// Each filter lands in its own child folder, for markets, fields to search and symbol
			// types. SetRestricted adds a boolean SearchRestricted item to the request folder.
			IMessage search = RequestFactory.MakeSymbolSearchRequest( 4, 9, "ab*" ).AddMarketFilter( "M1" )
				.AddSearchField( FieldNamesToSearch.Ticker ).AddSymbolTypeFilter( SymbolType.Future ).SetRestricted( true );
			IMessageFolder rq = Request( search, MessageType.SymbolSearchRequest, 4, 9, MessageFolderName.SymbolSearchRequest );
			Assert.Equal( "ab*", Str( rq, FID.SearchString ) );
			Assert.True( rq.GetItem( FID.SearchRestricted ).AsBoolean() );
			Assert.Equal( "M1", Str( rq.GetFolder( MessageFolderName.FilterByMarkets ), FID.UniqueMarketName ) );
			Assert.Equal( (int)FieldNamesToSearch.Ticker, Int( rq.GetFolder( MessageFolderName.FieldsToSearch ), FID.FieldName ) );
			Assert.Equal( (int)SymbolType.Future, Int( rq.GetFolder( MessageFolderName.FilterBySymbolType ), FID.SymbolType ) );
		}

		[Fact]
		public void HistoryRequests()
		{
			DateTimeStruct from = new DateTimeStruct( 2026, 1, 2, 0, 0, 0 );
			// In a tick history request the symbol goes into a SymbolIdentification child. The bar
			// count, range and Shift sit in the request folder itself.
			IMessage tick = RequestFactory.MakeTickHistoryRequest( 1, 9, "SYM" ).Bars( 100 ).From( from ).To( from ).AddFieldFilter( FID.Bid ).AddFieldFilter( FID.Ask ).Shift( 2 );
			IMessageFolder rq = Request( tick, MessageType.HistoryRequest, 1, 9, MessageFolderName.HistoryRequest );
			Assert.Equal( (int)HistoryCompression.Tick, Int( rq, FID.Compression ) );
			Assert.Equal( "SYM", Str( rq.GetFolder( MessageFolderName.SymbolIdentification ), FID.UniqueSymbolName ) );
			Assert.Equal( 100, Int( rq, FID.NumOfBars ) );
			Assert.Equal( from, rq.GetItem( FID.From ).AsDateTime() );
			Assert.Equal( from, rq.GetItem( FID.To ).AsDateTime() );
			Assert.Equal( 2, Int( rq, FID.Shift ) );
			// Both field filters share one HistoryRequestFilter folder, with each FID stored as a
			// Flag item.
			Assert.Equal( 1, MessageTests.Count( rq.GetFolders( MessageFolderName.HistoryRequestFilter ) ) );
			Assert.Equal( FieldType.Flag, rq.GetFolder( MessageFolderName.HistoryRequestFilter ).GetItem( FID.Bid ).Type );
			Assert.NotNull( rq.GetFolder( MessageFolderName.HistoryRequestFilter ).GetItem( FID.Ask ) );

			// In an intraday request by symbol ID, 55 becomes SymbolID and 60 becomes
			// IntradayCompressionPeriod.
			rq = Request( RequestFactory.MakeIntradayHistoryRequest( 2, 9, 55, 60 ), MessageType.HistoryRequest, 2, 9, MessageFolderName.HistoryRequest );
			Assert.Equal( (int)HistoryCompression.Intraday, Int( rq, FID.Compression ) );
			Assert.Equal( 60, Int( rq, FID.IntradayCompressionPeriod ) );
			Assert.Equal( 55, Int( rq.GetFolder( MessageFolderName.SymbolIdentification ), FID.SymbolID ) );

			// The block sets both a root symbol ID and a name, and the descriptor built from it
			// keeps only the name.
			ContinuationContractBlockBuilder block = new ContinuationContractBlockBuilder().SetRootSymbolID( 4 ).SetRootSymbolName( "ES" )
				.AddSelectedMonth( Months.March ).SetTrigger( ContinuationContractTrigger.Volume ).SetNumberOfDays( 3 );
			rq = Request( RequestFactory.MakeInterdayContinuationContractRequest( 3, 9, block, InterdayCompression.Weekly ).SetWeeklyBarDay( WeeklyBarDay.Monday ),
				MessageType.HistoryRequest, 3, 9, MessageFolderName.HistoryRequest );
			// An interday continuation request sets the compression kind, the weekly period, and
			// the bar day chosen by SetWeeklyBarDay.
			Assert.Equal( (int)HistoryCompression.Interday, Int( rq, FID.Compression ) );
			Assert.Equal( (int)InterdayCompression.Weekly, Int( rq, FID.InterdayCompressionPeriod ) );
			Assert.Equal( (int)WeeklyBarDay.Monday, Int( rq, FID.WeeklyBarDay ) );
			IMessageFolder desc = rq.GetFolder( MessageFolderName.SymbolIdentification ).GetFolder( MessageFolderName.ContinuationContractDescriptor );
			Assert.Equal( "ES", Str( desc, FID.UniqueRootSymbolName ) );
			Assert.Null( desc.GetItem( FID.RootSymbolID ) );
			Assert.Equal( (int)Months.March, Int( desc.GetFolder( MessageFolderName.SelectedMonths ), FID.SelectedMonth ) );
			Assert.Equal( (int)ContinuationContractTrigger.Volume, Int( desc, FID.Trigger ) );
			Assert.Equal( 3, Int( desc, FID.NumberOfDays ) );
			// SelectedMonths is the descriptor's only child folder. Fields the block leaves unset
			// read 0, except ForwardMonth, which reads 1.
			Assert.Equal( 1, MessageTests.Count( desc.GetFolders() ) );
			foreach ( FID fid in new[] { FID.Timing, FID.Pricing, FID.Accumulation, FID.FromDate, FID.Confirmation, FID.MonthPrior } )
				Assert.Equal( 0, Int( desc, fid ) );
			Assert.Equal( 1, Int( desc, FID.ForwardMonth ) );

			// Rolling-forward requests put the root symbol and the offset into a
			// RollingForwardSymbol folder under SymbolIdentification. The root symbol can be given
			// by name or by ID.
			rq = Request( RequestFactory.MakeIntradayRollingForwardRequest( 4, 9, "ES", 1, 300 ), MessageType.HistoryRequest, 4, 9, MessageFolderName.HistoryRequest );
			IMessageFolder rolling = rq.GetFolder( MessageFolderName.SymbolIdentification ).GetFolder( MessageFolderName.RollingForwardSymbol );
			Assert.Equal( "ES", Str( rolling, FID.UniqueRootSymbolName ) );
			Assert.Equal( 1, Int( rolling, FID.RollingForwardOffset ) );

			// Here 621 is a root symbol ID rather than a name.
			rq = Request( RequestFactory.MakeTickRollingForwardRequest( 5, 9, 621, 2 ), MessageType.HistoryRequest, 5, 9, MessageFolderName.HistoryRequest );
			Assert.Equal( 621, Int( rq.GetFolder( MessageFolderName.SymbolIdentification ).GetFolder( MessageFolderName.RollingForwardSymbol ), FID.RootSymbolID ) );
		}
	
		[Fact]
		public void QuoteSubscriptionAndCancelRequests()
		{
			// A quote request keeps its delay in the request folder and its field filters in a
			// FIDContainer child.
			IMessageFolder rq = Request( RequestFactory.MakeQuoteRequest( 1, 9, "SYM" ).SetDelay( 15 ).AddFieldFilter( FID.Bid ), MessageType.QuoteRequest, 1, 9, MessageFolderName.QuoteRequest );
			Assert.Equal( "SYM", Str( rq.GetFolder( MessageFolderName.SymbolIdentification ), FID.UniqueSymbolName ) );
			Assert.Equal( 15, Int( rq, FID.Delay ) );
			Assert.NotNull( rq.GetFolder( MessageFolderName.FIDContainer ).GetItem( FID.Bid ) );

			rq = Request( RequestFactory.MakeRollingForwardQuoteRequest( 2, 9, "ES", 1 ), MessageType.QuoteRequest, 2, 9, MessageFolderName.QuoteRequest );
			Assert.Equal( "ES", Str( rq.GetFolder( MessageFolderName.SymbolIdentification ).GetFolder( MessageFolderName.RollingForwardSymbol ), FID.UniqueRootSymbolName ) );

			// Even an empty block builder produces a ContinuationContractDescriptor folder.
			rq = Request( RequestFactory.MakeContinuationContractQuoteRequest( 3, 9, new ContinuationContractBlockBuilder() ), MessageType.QuoteRequest, 3, 9, MessageFolderName.QuoteRequest );
			Assert.NotNull( rq.GetFolder( MessageFolderName.SymbolIdentification ).GetFolder( MessageFolderName.ContinuationContractDescriptor ) );

			// Each AddSymbol adds a separate SymbolIdentification folder inside
			// SymbolIdentificationContainer, in call order. A name becomes UniqueSymbolName and a
			// number becomes SymbolID.
			rq = Request( RequestFactory.MakeQuotesRequest( 4, 9 ).AddSymbol( "A" ).AddSymbol( 55 ).SetDelay( 0 ).AddFieldFilter( FID.Ask ), MessageType.QuotesRequest, 4, 9, MessageFolderName.QuotesRequest );
			IMessageFolderIterator symbols = rq.GetFolder( MessageFolderName.SymbolIdentificationContainer ).GetFolders( MessageFolderName.SymbolIdentification );
			Assert.True( symbols.Fetch() );
			Assert.Equal( "A", Str( symbols.Value, FID.UniqueSymbolName ) );
			Assert.True( symbols.Fetch() );
			Assert.Equal( 55, Int( symbols.Value, FID.SymbolID ) );
			Assert.False( symbols.Fetch() );
			Assert.NotNull( rq.GetFolder( MessageFolderName.FIDContainer ).GetItem( FID.Ask ) );

			// A subscription request takes the symbol ID and the action, here Unsubscribe, plus
			// any field filters in a FIDContainer.
			rq = Request( RequestFactory.MakeSubscriptionRequest( 5, 9, 55, SubscriptionAction.Unsubscribe ).AddFieldFilter( FID.Bid ), MessageType.SubscriptionRequest, 5, 9, MessageFolderName.SubscriptionRequest );
			Assert.Equal( (int)SubscriptionAction.Unsubscribe, Int( rq, FID.Action ) );
			Assert.Equal( 55, Int( rq.GetFolder( MessageFolderName.SymbolIdentification ), FID.SymbolID ) );
			Assert.NotNull( rq.GetFolder( MessageFolderName.FIDContainer ).GetItem( FID.Bid ) );

			rq = Request( RequestFactory.MakeRollingForwardSubscriptionRequest( 6, 9, 621, 2, SubscriptionAction.Subscribe ), MessageType.SubscriptionRequest, 6, 9, MessageFolderName.SubscriptionRequest );
			IMessageFolder rolling = rq.GetFolder( MessageFolderName.SymbolIdentification ).GetFolder( MessageFolderName.RollingForwardSymbol );
			Assert.Equal( 621, Int( rolling, FID.RootSymbolID ) );
			Assert.Equal( 2, Int( rolling, FID.RollingForwardOffset ) );

			// The cancel folder's RequestID holds the third argument, 5, separate from the
			// header's RequestID 7.
			rq = Request( RequestFactory.MakeCancelRequest( 7, 9, 5 ), MessageType.CancelRequest, 7, 9, MessageFolderName.CancelRequest );
			Assert.Equal( 5, Int( rq, FID.RequestID ) );
		}

		[Fact]
		public void NewsRequests()
		{
			// The last argument sets the GetArticle boolean.
			IMessageFolder rq = Request( RequestFactory.MakeNewsSubscriptionRequest( 1, 9, SubscriptionAction.Subscribe, true ), MessageType.NewsSubscriptionRequest, 1, 9, MessageFolderName.NewsSubscriptionRequest );
			Assert.Equal( (int)SubscriptionAction.Subscribe, Int( rq, FID.Action ) );
			Assert.True( rq.GetItem( FID.GetArticle ).AsBoolean() );

			// Language and source requests are checked only for their header and request folder.
			Assert.NotNull( Request( RequestFactory.MakeNewsGetLanguagesRequest( 2, 9 ), MessageType.NewsGetLanguagesRequest, 2, 9, MessageFolderName.NewsGetLanguagesRequest ) );
			Assert.NotNull( Request( RequestFactory.MakeNewsGetSourcesRequest( 3, 9 ), MessageType.NewsGetSourcesRequest, 3, 9, MessageFolderName.NewsGetSourcesRequest ) );
			// Without a source, the categories request has no SourceID. The ForSource form adds
			// SourceID 11 and LanguageID 12 under the same message type.
			Assert.Null( Request( RequestFactory.MakeNewsGetCategoriesRequest( 4, 9 ), MessageType.NewsGetCategoriesRequest, 4, 9, MessageFolderName.NewsGetCategoriesRequest ).GetItem( FID.SourceID ) );

			rq = Request( RequestFactory.MakeNewsGetCategoriesForSourceRequest( 5, 9, 11, 12 ), MessageType.NewsGetCategoriesRequest, 5, 9, MessageFolderName.NewsGetCategoriesRequest );
			Assert.Equal( 11, Int( rq, FID.SourceID ) );
			Assert.Equal( 12, Int( rq, FID.LanguageID ) );

			DateTimeStruct from = new DateTimeStruct( 2026, 12, 1, 8, 0, 0 );
			// The headers builder chains the range, search text, count, source and category
			// filters, and the search method. Sources and categories each get their own child
			// folder.
			IMessage headers = RequestFactory.MakeNewsGetHeadersRequest( 6, 9 ).From( from ).To( from ).SearchString( "oil" ).NumOfHeaders( 20 )
				.AddSource( 11 ).AddCategory( 13 ).SearchMethod( SearchMethod.BeginOfWord );
			rq = Request( headers, MessageType.NewsGetHeadersRequest, 6, 9, MessageFolderName.NewsGetHeadersRequest );
			Assert.Equal( from, rq.GetItem( FID.From ).AsDateTime() );
			Assert.Equal( from, rq.GetItem( FID.To ).AsDateTime() );
			Assert.Equal( "oil", Str( rq, FID.SearchString ) );
			Assert.Equal( 20, Int( rq, FID.NumOfHeaders ) );
			Assert.Equal( 11, Int( rq.GetFolder( MessageFolderName.Sources ), FID.SourceID ) );
			Assert.Equal( 13, Int( rq.GetFolder( MessageFolderName.Categories ), FID.CategoryID ) );
			Assert.Equal( (int)SearchMethod.BeginOfWord, Int( rq, FID.SearchMethod ) );

			// Each AddArticle adds an ArticleID to the Articles folder.
			rq = Request( RequestFactory.MakeNewsGetArticleRequest( 7, 9 ).AddArticle( 70 ), MessageType.NewsGetArticleRequest, 7, 9, MessageFolderName.NewsGetArticleRequest );
			Assert.Equal( 70, Int( rq.GetFolder( MessageFolderName.Articles ), FID.ArticleID ) );
		}

		[Fact]
		public void SymbolFileFidAndDeviceRequests()
		{
			// The conversion request takes a full symbol name in the request folder.
			IMessageFolder rq = Request( RequestFactory.MakeConvertToRollingForwardSymbolRequest( 1, 9, "ESH7" ), MessageType.ConvertToRollingForwardSymbolRequest, 1, 9, MessageFolderName.ConvertToRollingForwardSymbolRequest );
			Assert.Equal( "ESH7", Str( rq, FID.UniqueSymbolName ) );

			// A null version leaves the Version item out.
			rq = Request( RequestFactory.MakeFileRequest( 2, 9, "a.txt", null ), MessageType.FileRequest, 2, 9, MessageFolderName.FileRequest );
			Assert.Equal( "a.txt", Str( rq, FID.FileName ) );
			Assert.Null( rq.GetItem( FID.Version ) );

			// These requests are checked only for their header. Passing All means no request
			// folder is looked for, and the device request's header is its only folder.
			Request( RequestFactory.MakeGetFIDLanguagesRequest( 3, 9 ), MessageType.GetFIDLanguagesRequest, 3, 9, MessageFolderName.All );
			rq = Request( RequestFactory.MakeGetFIDDefinitionsRequest( 4, 9, 2 ), MessageType.GetFIDDefinitionsRequest, 4, 9, MessageFolderName.GetFIDDefinitionsRequest );
			Assert.Equal( 2, Int( rq, FID.LanguageID ) );

			IMessage device = RequestFactory.MakeGetDeviceIDRequestBuilder( 5, 9 );
			Request( device, MessageType.GetDeviceIDRequest, 5, 9, MessageFolderName.All );
			Assert.Equal( 1, MessageTests.Count( device.GetFolders() ) );
			// The market languages request is checked the same way, by header alone.
			Request( RequestFactory.MakeGetMarketLanguagesRequestBuilder( 6, 9 ), MessageType.GetMarketLanguagesRequest, 6, 9, MessageFolderName.All );
		}
	}
}
