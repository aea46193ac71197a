/*
 * The libraries' one short example: logs in to a market data server and prints the answer.
 * Arguments: host, port, user name, password.
 */
using System;
using MdsApi;
using MdsApiHelper;

namespace MdsApiExample
{
	static class Program
	{
		static int Main(string[] args)
		{
			IMDSClient client = IMDSClient.New();
			if (client.Connect(args[0], ushort.Parse(args[1]), 5000) != OperationStatus.OK)
			{
				Console.WriteLine(client.GetLastErrorDescription());
				return 1;
			}

			client.Send(RequestFactory.MakeLoginRequest(1, args[2], args[3]));

			IMessage answer = null;
			client.Receive(ref answer, 5000);
			DebuggingHelper.PrintMessage(Console.Out, answer);

			SafeMessageFolder header = new SafeMessage(answer)[MessageFolderName.Header];
			Console.WriteLine("MessageType {0}, RequestID {1}", header[FID.MessageType].AsInteger(), header[FID.RequestID].AsInteger());

			client.Disconnect();
			client.Dispose();
			return 0;
		}
	}
}
