/*
 * The rest of the partial classes IMDSClient and MDSClient: sending a message and the timed
 * receive that every other receive ends in. Both hand bytes to and from the native
 * MDSConnection layer, which delivers one whole message per receive.
 */
namespace MdsApi
{
	public abstract partial class IMDSClient
	{
		public abstract OperationStatus Send(IMessage message);
	}

	// --- MDSClient ---

	partial class MDSClient
	{
		public override OperationStatus Send(IMessage message)
		{
			byte[] data = new MessageWriter().StreamMessage(message);
			unsafe
			{
				fixed (byte* pData = data)
				{
					return (OperationStatus) MDSConnection.MDSSend(connection, pData, data.Length);
				}
			}
		}

		/// <summary>
		/// On BufferOverload the native layer keeps the message pending and gives the size it
		/// needs in bytesWritten, so the buffer grows to that size and the message is received again.
		/// </summary>
		public override OperationStatus Receive(ref IMessage message, int timeoutInMillisec)
		{
			int bytesWritten = 0;
			OperationStatus status;
			unsafe
			{
				fixed (byte* pBuffer = buffer)
				{
					status = (OperationStatus) MDSConnection.MDSReceive(connection, pBuffer, buffer.Length, ref bytesWritten, timeoutInMillisec);
				}
			}

			if (status == OperationStatus.BufferOverload)
			{
				buffer = new byte[bytesWritten];
				return Receive(ref message, timeoutInMillisec);
			}

			if (status != OperationStatus.OK)
				return status;

			if (!MessageReader.GetMessage(buffer, bytesWritten, ref message) || message == null)
				return OperationStatus.Error;

			return OperationStatus.OK;
		}
	}
}
