/*
 * Tests for the binary message format. One test pins the exact bytes the writer produces for a
 * small header folder. Another round-trips a message through the reader, using each item type and
 * nested folders, and checks that the result is equal and hashes equal. Two more probe reader edge
 * cases. The reader takes a buffer and a count of valid bytes and passes its result back through a
 * ref argument: true with a null message means the frame is incomplete, and false means the frame
 * is rejected.
 */
using System;
using System.Linq;
using MdsApi;
using Xunit;

namespace MdsApi.Tests
{
	public class WireFormatTests
	{
		[Fact]
		public void StreamMessageWritesHeadersLengthsAndFields()
		{
			// 279 bytes: the byte cast wraps values 256..278 to 0..22, and the length is large
			// enough to need a two-byte length field.
			byte[] blob = Enumerable.Range( 0, 279 ).Select( i => (byte)i ).ToArray();
			IMessage msg = IMessage.New();
			IMessageFolder header = msg.CreateFolder( MessageFolderName.Header );
			header.AddItem( IMessageItem.New( FID.RequestID, 5 ) );
			header.AddItem( IMessageItem.New( FID.UserID, 7 ) );
			header.AddItem( IMessageItem.New( FID.Description, blob ) );

			byte[] expected = new byte[] {
				0xAA, 0x82, 0x2C,					// message: 0xA8 | 2 length bytes, 300
				0xA8, 0x02, 0x82, 0x28,				// folder Header (2), 296
				0x20, 0x02, 0, 0, 0, 5,				// Int32 RequestID (2)
				0x27, 0xFF, 0xD7, 0, 0, 0, 7,		// Int32 UserID (262103), 3-byte header
				0x88, 0x29, 0x82, 0x17				// BLOB Description (41), 279
			}.Concat( blob ).ToArray();

			// The comparison is byte-exact, so any change to header or length encoding fails here.
			Assert.Equal( expected, new MessageWriter().StreamMessage( msg ) );
		}

		[Fact]
		public void EveryWrittenTypeReadsBackEqual()
		{
			IMessage msg = IMessage.New();
			IMessageFolder header = msg.CreateFolder( MessageFolderName.Header );
			header.AddItem( IMessageItem.New( FID.MessageType, 2 ) );
			header.AddItem( IMessageItem.New( FID.Close ) );
			header.AddItem( IMessageItem.New( FID.LoginSucceed, true ) );
			header.AddItem( IMessageItem.New( FID.Price, -12.5 ) );
			header.AddItem( IMessageItem.New( FID.Description, "prix é €" ) );
			header.AddItem( IMessageItem.New( FID.ArticleText, new byte[] { 0, 255, 7 } ) );
			IMessageFolder bar = header.CreateChild( MessageFolderName.Bar );
			bar.AddItem( IMessageItem.New( FID.Date, new DateStruct( 2026, 12, 18 ) ) );
			bar.AddItem( IMessageItem.New( FID.DateTime, new TimeStruct( 23, 59, 1 ) ) );
			bar.AddItem( IMessageItem.New( FID.From, new DateTimeStruct( 2026, 1, 2, 3, 4, 5 ) ) );
			bar.AddItem( IMessageItem.New( FID.Bid, 12345, (char)2 ) );
			// Adds an empty child folder so the round trip also covers folders with no items.
			bar.CreateChild( MessageFolderName.Tick );
			msg.CreateFolder( MessageFolderName.Error ).AddItem( IMessageItem.New( FID.UserID, -1 ) );

			byte[] bytes = new MessageWriter().StreamMessage( msg );
			IMessage read = null;

			Assert.True( MessageReader.GetMessage( bytes, bytes.Length, ref read ) );
			Assert.Equal( msg, read );
			// Equal messages must also hash equal, which keeps Equals and GetHashCode consistent.
			Assert.Equal( msg.GetHashCode(), read.GetHashCode() );
		}

		[Fact]
		public void ReaderWaitsForWholeFrameAndRejectsWrongMagic()
		{
			IMessage msg = IMessage.New();
			msg.CreateFolder( MessageFolderName.Header ).AddItem( IMessageItem.New( FID.RequestID, 5 ) );
			byte[] bytes = new MessageWriter().StreamMessage( msg );

			// Starts non-null so the Null assert proves the reader cleared it rather than leaving
			// it untouched.
			IMessage read = msg;
			// One byte short of the frame returns true with no message, meaning more data is
			// needed rather than an error.
			Assert.True( MessageReader.GetMessage( bytes, bytes.Length - 1, ref read ) );
			Assert.Null( read );

			bytes[0] = 0x29;
			Assert.False( MessageReader.GetMessage( bytes, bytes.Length, ref read ) );

			bytes[0] = 0xAA;
			// Even 0xAA, which the first test shows as a valid message header, is refused on this
			// frame.
			Assert.False( MessageReader.GetMessage( bytes, bytes.Length, ref read ) );
		}

		[Fact]
		public void ReaderFallsBackToWindows1252()
		{
			// Hand-built frame whose string payload is a lone byte that is not valid UTF-8, so the
			// reader must fall back to Windows-1252.
			byte[] bytes = { 0xA9, 0x07, 0xA8, 0x02, 0x04, 0x80, 0x29, 0x01, 0xE9 };
			IMessage read = null;

			Assert.True( MessageReader.GetMessage( bytes, bytes.Length, ref read ) );
			Assert.Equal( "é", read.GetFolder( MessageFolderName.Header ).GetItem( FID.Description ).AsString() );
		}
	}
}
