/*
 * Declares the native entry points of MDSConnection.dll through platform invoke, so managed code
 * can create a connection, connect to a server by name and port with a timeout, send and receive
 * raw bytes, and query errors and Unicode mode. Every function except MDSCreateConnection takes an
 * Int32 handle as its first argument.
 */
using System;
using System.Net.Sockets;

namespace MdsApi
{
	/// <summary>
	/// Utility class to communicate with the MDS
	/// </summary>
	internal class MDSConnection
	{
		// Network functions
		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern Int32 MDSCreateConnection();

		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern Int32 MDSDestroyConnection(Int32 handle);

		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern Int32 MDSConnect(Int32 handle, String serverName, UInt16 serverPort, Int32 timeOutInMillisec);

		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern void MDSDisconnect(Int32 handle);
	
		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern Int32 MDSGetLastNetworkError(Int32 handle);

		/// <summary>
		/// Returns a pointer to native memory rather than a String, so the caller has to marshal it
		/// into managed text.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern IntPtr MDSGetLastErrorDescription(Int32 handle);

		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern Boolean MDSIsConnected(Int32 handle);

		/// <summary>
		/// Takes a raw pointer, so the caller needs an unsafe context and must pin its managed
		/// buffer, for example with fixed, for the whole call.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		unsafe public static extern Int32 MDSSend(Int32 handle, void* buffer, Int32 bufferSize);
		
		/// <summary>
		/// bytesWritten is passed by reference so the native side can report how many bytes it
		/// placed in the buffer.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		unsafe public static extern Int32 MDSReceive(Int32 handle, void* buffer, Int32 bufferSize, ref Int32 bytesWritten, Int32 timeoutInMillisec);

		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern Boolean MDSIsUnicode(Int32 handle);

		[System.Runtime.InteropServices.DllImport("MDSConnection.dll")]
		public static extern void MDSSetUnicode(Int32 handle, Boolean unicode);
	}
}
