/*
 * Drives the client against an EchoServer on the loopback address. The server writes back every
 * byte it reads, so each message the client sends returns as the answer it receives. This lets a
 * test compare what went out with what came back. The keep-alive test works the same way: its
 * timer sends a login check, and the echo brings it back. The logout and reload tests send nothing
 * and wait for notifications that the client factories produce on their own.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MdsApi;
using MdsApiHelper;
using MdsServer;
using Xunit;

namespace MdsApi.Tests
{
	/// <summary>
	/// Runs the client over the native layer's stand-in against the stand-in server on 127.0.0.1.
	/// </summary>
	public class ConnectionTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so each test gets its own
		/// server. Port 0 lets the listener take a free port, which Connected reads back through
		/// Port.
		/// </summary>
		private EchoServer m_Server = new EchoServer( 0 );

		/// <summary>
		/// xUnit calls this after each test. Stopping the listener ends the server's accept loop.
		/// </summary>
		public void Dispose()
		{
			m_Server.Dispose();
		}

		/// <summary>
		/// Fails the test unless the connect succeeds within the 5000 ms timeout. It returns the
		/// same client so the call can sit inside a using statement.
		/// </summary>
		IMDSClient Connected( IMDSClient client )
		{
			Assert.Equal( OperationStatus.OK, client.Connect( "127.0.0.1", (ushort)m_Server.Port, 5000 ) );
			return client;
		}

		static byte[] Bytes( IMessage message )
		{
			return new MessageWriter().StreamMessage( message );
		}

		[Fact]
		public void ConnectsAndDisconnects()
		{
			using ( IMDSClient client = Connected( IMDSClient.New() ) )
			{
				Assert.True( client.Connected );
				Assert.False( client.IsUnicode() );
				client.SetUnicode( true );
				Assert.True( client.IsUnicode() );
				client.Disconnect();
				Assert.False( client.Connected );
			}

			// Binding to port 0, reading the port and stopping again gives a port with no
			// listener, so the connect below has nothing to reach.
			TcpListener closed = new TcpListener( IPAddress.Loopback, 0 );
			closed.Start();
			int port = ( (IPEndPoint)closed.LocalEndpoint ).Port;
			closed.Stop();
			using ( IMDSClient client = IMDSClient.New() )
			{
				// This overload has no timeout argument. A failed connect must leave Connected
				// false and record both a nonzero network error code and a description.
				Assert.Equal( OperationStatus.Error, client.Connect( "127.0.0.1", (ushort)port ) );
				Assert.False( client.Connected );
				Assert.NotEqual( 0, client.GetLastNetworkError() );
				Assert.False( string.IsNullOrEmpty( client.GetLastErrorDescription() ) );
			}
		}

		[Fact]
		public void SendsAndReceivesWholeMessages()
		{
			using ( IMDSClient client = Connected( IMDSClient.New() ) )
			{
				IMessage login = RequestFactory.MakeLoginRequest( 1, "user", "secret" );
				// The echo returns the login's own bytes, so the answer matches it in serialized
				// form and still reads as a login request with the same user name.
				Assert.Equal( OperationStatus.OK, client.Send( login ) );
				IMessage answer = null;
				Assert.Equal( OperationStatus.OK, client.Receive( ref answer ) );
				Assert.Equal( Bytes( login ), Bytes( answer ) );
				Assert.Equal( "user", new SafeMessage( answer )[MessageFolderName.LoginRequest][FID.Username].AsString() );

				// Nothing more was sent, so the server writes nothing more and the 200 ms receive
				// ends in Timeout.
				Assert.Equal( OperationStatus.Timeout, client.Receive( ref answer, 200 ) );

				// A 50000-byte blob comes back from the server in pieces of at most 8192 bytes. If
				// it is longer than the client's receive buffer, Receive grows the buffer and
				// receives again. Either way the whole message must come back equal.
				IMessage large = IMessage.New();
				large.CreateFolder( MessageFolderName.Header ).AddItem( IMessageItem.New( FID.ArticleText, Enumerable.Range( 0, 50000 ).Select( i => (byte)i ).ToArray() ) );
				Assert.Equal( OperationStatus.OK, client.Send( large ) );
				Assert.Equal( OperationStatus.OK, client.Receive( ref answer, 5000 ) );
				Assert.Equal( large, answer );
			}
		}

		[Fact]
		public void KeepAliveSendsLoginChecks()
		{
			IMDSClient client = Connected( IMDSClient.New() );
			using ( client )
			{
				// The login check this sets off goes to the server and is echoed, so receiving it
				// within 35000 ms shows one was sent, with 7 as its UserID.
				client.KeepAlive( 10, 7 );
				IMessage check = null;
				Assert.Equal( OperationStatus.OK, client.Receive( ref check, 35000 ) );
				SafeMessage safe = new SafeMessage( check );
				Assert.Equal( (int)MessageType.LoginCheckRequest, safe[MessageFolderName.Header][FID.MessageType].AsInteger() );
				Assert.Equal( 7, safe[MessageFolderName.LoginCheckRequest][FID.UserID].AsInteger() );
			}
			// Reads the private timer by reflection to check that disposing the client left it
			// disabled.
			FieldInfo timer = typeof( IMDSClient ).GetField( "timer", BindingFlags.NonPublic | BindingFlags.Instance );
			Assert.False( ( (System.Timers.Timer)timer.GetValue( client ) ).Enabled );
		}

		[Fact]
		public void LogoutSimulatorNotifiesAfterDueTime()
		{
			using ( IMDSClient client = Connected( IMDSClient.NewLogoutNotificationSimulator( 1 ) ) )
			{
				IMessage message = null;
				// No notification is due after 100 ms. Then two follow, each within 1500 ms, each
				// with reason code 3.
				Assert.Equal( OperationStatus.Timeout, client.Receive( ref message, 100 ) );
				for ( int i = 0; i < 2; i++ )
				{
					message = null;
					Assert.Equal( OperationStatus.OK, client.Receive( ref message, 1500 ) );
					SafeMessage safe = new SafeMessage( message );
					Assert.Equal( (int)MessageType.LogoutNotification, safe[MessageFolderName.Header][FID.MessageType].AsInteger() );
					Assert.Equal( 3, safe[MessageFolderName.LogoutNotification][FID.ReasonCode].AsInteger() );
				}
			}
		}

		[Fact]
		public void ReloadItemsSimulatorNotifiesAfterDueTime()
		{
			using ( IMDSClient client = Connected( IMDSClient.NewReloadItemsNotificationSimulator( 1 ) ) )
			{
				IMessage message = null;
				// The symbols sit as UniqueSymbolName items in a Symbols folder nested in the
				// notification folder. They are expected as SYMBOL_1 to SYMBOL_4, in that order
				// and no more.
				Assert.Equal( OperationStatus.OK, client.Receive( ref message, 1500 ) );
				IMessageItemIterator symbols = message.GetFolder( MessageFolderName.ReloadItemsNotification )
					.GetFolder( MessageFolderName.Symbols ).GetItems( FID.UniqueSymbolName );
				for ( int i = 1; i <= 4; i++ )
				{
					Assert.True( symbols.Fetch() );
					Assert.Equal( "SYMBOL_" + i, symbols.Value.AsString() );
				}
				Assert.False( symbols.Fetch() );
			}
		}
	}
}
