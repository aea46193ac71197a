/*
 * Wraps a connection handle from the native MDSConnection layer; every public call passes that
 * handle through, so it must exist before Connect, and Dispose releases it. KeepAlive starts a
 * repeating timer whose handler builds a login-check message and hands it to Send. The
 * notification simulators sit on top of MDSClient's Receive. A one-shot timer sets an event after
 * a delay, and from then on any receive that times out returns a built-in notification instead.
 */
using System;
using System.Threading;
using System.Timers;
using System.Runtime.InteropServices;

namespace MdsApi
{
	public abstract partial class IMDSClient : IDisposable
	{
		// --- protected 

		protected int m_UserID;
		
		protected byte[] buffer;
		protected byte[] errBuffer;
		/// <summary>
		/// Native handle used by every MDSConnection call. Dispose destroys it only while it is
		/// positive and then sets it to zero, so a second Dispose or a later finalizer does not
		/// destroy it again.
		/// </summary>
		protected int connection;
		protected System.Timers.Timer timer;
		
		public IMDSClient()
		{
			m_UserID=0;
			buffer = new byte[10 * 1024];
			errBuffer = new byte[1024];
		}
		
		public OperationStatus Connect(string serverName, ushort serverPort)
		{
			return (OperationStatus) MDSConnection.MDSConnect(connection, serverName, serverPort, 0);
		}
		
		public OperationStatus Connect(string serverName, ushort serverPort, int timeoutInMillisec)
		{
			return (OperationStatus) MDSConnection.MDSConnect(connection, serverName, serverPort, timeoutInMillisec);
		}
				
		public void Disconnect()
		{
			MDSConnection.MDSDisconnect(connection);
		}

		public int GetLastNetworkError()
		{
			return MDSConnection.MDSGetLastNetworkError(connection);
		}

		public string GetLastErrorDescription()
		{
			IntPtr pUnmanagedStr = MDSConnection.MDSGetLastErrorDescription(connection);
			// The native layer returns a pointer to a narrow-character string, which is read as
			// ANSI text up to its first zero byte.
			return Marshal.PtrToStringAnsi(pUnmanagedStr);
		}

		public abstract OperationStatus Receive(ref IMessage message);

		public abstract OperationStatus Receive(ref IMessage message, int timeoutInMillisec);

		public bool Connected
		{
			get {
				return MDSConnection.MDSIsConnected(connection);
			}
		}

		public bool IsUnicode()
		{
			return MDSConnection.MDSIsUnicode(connection);
		}

		public void SetUnicode(bool unicode)
		{
			MDSConnection.MDSSetUnicode(connection, unicode);
		}
		
		/// <summary>
		/// The period is in seconds, and values under 30 are raised to 30, so KeepAlive(10, 7)
		/// fires every 30 000 ms. Each call stores the user id and replaces the timer. A
		/// System.Timers.Timer repeats by default, so the checks continue until Dispose.
		/// </summary>
		public void KeepAlive(int iTimerPeriod,int userID)
		{
			if (iTimerPeriod < 30)
				iTimerPeriod = 30;
			m_UserID=userID;
			if (timer != null)
				timer.Dispose();
			timer=new System.Timers.Timer();
			timer.Elapsed+=new ElapsedEventHandler(OnTimedEvent);
			timer.Interval=iTimerPeriod*1000;
			timer.Enabled=true;
		}
		
		/// <summary>
		/// Runs on a thread-pool thread each time the keep-alive timer fires. It builds a header
		/// with message type LoginCheckRequest and request id 0, plus a LoginCheckRequest folder
		/// holding the stored user id. With a user id of zero or less, nothing is sent.
		/// </summary>
		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			IMessage askMessage = new Message();
			IMessageFolder headerFolder = askMessage.CreateFolder(MessageFolderName.Header);
			headerFolder.AddItem(new MessageItem(FID.MessageType,(int)MessageType.LoginCheckRequest));
			headerFolder.AddItem(new MessageItem(FID.RequestID,0));
			if (m_UserID>0)
			{
				IMessageFolder loginCheckRequestFolder=askMessage.CreateFolder(MessageFolderName.LoginCheckRequest);
				loginCheckRequestFolder.AddItem(new MessageItem(FID.UserID,m_UserID));
				Send(askMessage);
			}
		}
		
		// --- static functions ---
		
		public static IMDSClient New()
		{
			return new MDSClient();
		}

		public static IMDSClient NewLogoutNotificationSimulator(int dueTimeSec)
		{
			// The returned client acts like the real one, but dueTimeSec seconds after creation it
			// starts answering timed-out receives with a logout notification.
			return new MDSClient_LogoutNotificationSimulator(dueTimeSec);
		}

		public static IMDSClient NewReloadItemsNotificationSimulator(int dueTimeSec)
		{
			return new MDSClient_ReloadItemsNotificationSimulator(dueTimeSec);
		}

		// --- class implementation --- 

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);			
			GC.SuppressFinalize(this);			
		}

		/// <summary>
		/// disposing is true when called from Dispose and false from the finalizer. The managed
		/// buffer and the keep-alive timer are dropped only in the first case, while the native
		/// handle is released in both.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				buffer = null;
				if (timer != null)
					timer.Dispose();
			}

			if (connection > 0)
				MDSConnection.MDSDestroyConnection(connection);

			connection = 0;
		}

		~IMDSClient()
		{
			Dispose(false);
		}
		#endregion

	}

	// --- MDSClient ---

	partial class MDSClient : IMDSClient 	{

		public MDSClient()
		{
			connection = MDSConnection.MDSCreateConnection();
		}

		public override OperationStatus Receive(ref IMessage message)
		{
			// Delegates to the timed overload with a timeout of 0.
			return Receive(ref message, 0);
		}

	}

	// --- MDSClient_BaseNotificationSimulator ---

	abstract class MDSClient_BaseNotificationSimulator : MDSClient
	{
		protected abstract void MakeNotification(ref IMessage message);
		
		/// <summary>
		/// dueTime is in seconds. The timer fires once because AutoReset is off, and it sets the
		/// event that Receive waits on.
		/// </summary>
		public MDSClient_BaseNotificationSimulator(int dueTime)
		{
			m_event = new System.Threading.ManualResetEvent(false);

			m_notificationTimer = new System.Timers.Timer();
			m_notificationTimer.AutoReset = false;
			m_notificationTimer.Interval = dueTime * 1000;
			m_notificationTimer.Enabled = true;

			m_notificationTimer.Elapsed += new ElapsedEventHandler(TimerHandler);
		}

		void TimerHandler(object source, ElapsedEventArgs e)
		{
			m_event.Set();
		}

		public override OperationStatus Receive(ref IMessage message, int timeoutInMillisec)
		{
			// Real traffic comes first: any result other than Timeout, whether a message or an
			// error, is returned unchanged.
			OperationStatus status = base.Receive(ref message, timeoutInMillisec);
			
			if (status != OperationStatus.Timeout)
				return status;
			
			// Waits up to the same timeout for the event; with 0 the check returns at once. A
			// ManualResetEvent stays set once signalled, so every later receive that times out
			// yields a fresh notification, not just the first one.
			if (m_event.WaitOne(timeoutInMillisec))
			{
				MakeNotification(ref message);
				return OperationStatus.OK;
			}
			
			return OperationStatus.Timeout;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_notificationTimer.Dispose();
				m_event.Close();
			}
			base.Dispose(disposing);
		}

		private System.Timers.Timer m_notificationTimer;
		private System.Threading.ManualResetEvent m_event;
	}

	// --- MDSClient_LogoutNotificationSimulator ---

	class MDSClient_LogoutNotificationSimulator : MDSClient_BaseNotificationSimulator
	{
		public MDSClient_LogoutNotificationSimulator(int dueTime) : base(dueTime)
		{
		}

		/// <summary>
		/// Replaces message with a new logout notification. It has header type LogoutNotification,
		/// request id 0, and a LogoutNotification folder with a description, a reason, reason code 3
		/// and the ejected and ejector address strings.
		/// </summary>
		override protected void MakeNotification(ref IMessage message)
		{
			message = IMessage.New();
			
			IMessageFolder header = message.CreateFolder(MessageFolderName.Header);
			header.AddItem(IMessageItem.New(FID.MessageType, (int)MessageType.LogoutNotification));
			header.AddItem(IMessageItem.New(FID.RequestID, 0));

			IMessageFolder notification = message.CreateFolder(MessageFolderName.LogoutNotification);

			notification.AddItem(IMessageItem.New(FID.Description, "User logged from another IP"));
			notification.AddItem(IMessageItem.New(FID.Reason, "Ejected by another login"));
			notification.AddItem(IMessageItem.New(FID.ReasonCode, 3));
			notification.AddItem(IMessageItem.New(FID.EjectedAddress, "1.2.3.4:1234"));
			notification.AddItem(IMessageItem.New(FID.EjectorAddress, "4.3.2.1:4321"));
		}
	}

	// --- MDSClient_ReloadItemsNotificationSimulator ---

	class MDSClient_ReloadItemsNotificationSimulator : MDSClient_BaseNotificationSimulator
	{
		public MDSClient_ReloadItemsNotificationSimulator(int dueTime) : base(dueTime)
		{
		}

		/// <summary>
		/// Builds a reload-items notification with header type ReloadItemsNotification and four child
		/// folders. Each child can hold several items under the same field id, such as four
		/// UniqueSymbolName entries, so readers must iterate rather than look up a single item.
		/// </summary>
		override protected void MakeNotification(ref IMessage message)
		{
			message = IMessage.New();
			
			IMessageFolder header = message.CreateFolder(MessageFolderName.Header);
			header.AddItem(IMessageItem.New(FID.MessageType, (int)MessageType.ReloadItemsNotification));
			header.AddItem(IMessageItem.New(FID.RequestID, 0));

			IMessageFolder notification = message.CreateFolder(MessageFolderName.ReloadItemsNotification);

			IMessageFolder rootSymbols = notification.CreateChild(MessageFolderName.RootSymbols);
			rootSymbols.AddItem(IMessageItem.New(FID.UniqueRootSymbolName, "ROOT_SYMBOL_1"));
			rootSymbols.AddItem(IMessageItem.New(FID.UniqueRootSymbolName, "ROOT_SYMBOL_2"));
			
			IMessageFolder symbols = notification.CreateChild(MessageFolderName.Symbols);
			symbols.AddItem(IMessageItem.New(FID.UniqueSymbolName, "SYMBOL_1"));
			symbols.AddItem(IMessageItem.New(FID.UniqueSymbolName, "SYMBOL_2"));
			symbols.AddItem(IMessageItem.New(FID.UniqueSymbolName, "SYMBOL_3"));
			symbols.AddItem(IMessageItem.New(FID.UniqueSymbolName, "SYMBOL_4"));

			IMessageFolder symbolIDs = notification.CreateChild(MessageFolderName.SymbolIDs);
			symbolIDs.AddItem(IMessageItem.New(FID.SymbolID, 1000));
			symbolIDs.AddItem(IMessageItem.New(FID.SymbolID, 2000));
			symbolIDs.AddItem(IMessageItem.New(FID.SymbolID, 3000));

			IMessageFolder rootSymbolIDs = notification.CreateChild(MessageFolderName.RootSymbolIDs);
			rootSymbolIDs.AddItem(IMessageItem.New(FID.RootSymbolID, 5000));
		}
	}
}
