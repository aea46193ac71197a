/*
 * Tests the message tree and its values without any network. Folders and items are added, found,
 * iterated and removed, and messages and items compare by structure and value. Each value type
 * either converts to the others or reports undefined. The date and time structs convert to and
 * from integers and DateTime, and MemoryBuffer keeps separate read and write positions. Count is
 * also used by RequestBuilderTests.
 */
using System;
using MdsApi;
using Xunit;

namespace MdsApi.Tests
{
	public class MessageTests
	{
		/// <summary>
		/// Counts the true results of Fetch up to the first false. An iterator with nothing to give
		/// counts 0.
		/// </summary>
		internal static int Count( IMessageFolderIterator it )
		{
			int n = 0;
			while ( it.Fetch() )
				n++;
			return n;
		}

		/// <summary>
		/// Each call builds the same shape, differing only in RequestID, so two calls with equal
		/// arguments give equal but separate messages.
		/// </summary>
		static IMessage Sample( int requestID )
		{
			IMessage msg = IMessage.New();
			IMessageFolder header = msg.CreateFolder( MessageFolderName.Header );
			header.AddItem( IMessageItem.New( FID.RequestID, requestID ) );
			header.CreateChild( MessageFolderName.Symbol ).AddItem( IMessageItem.New( FID.UniqueSymbolName, "ABC" ) );
			return msg;
		}

		[Fact]
		public void MessageTreeAddsFindsAndRemoves()
		{
			IMessage msg = IMessage.New();
			IMessageFolder header = msg.CreateFolder( MessageFolderName.Header );
			header.AddItem( IMessageItem.New( FID.RequestID, 1 ) );
			header.AddItem( IMessageItem.New( FID.Description, "text" ) );
			// Items and folders may repeat. A second RequestID is kept, and so is a second, empty
			// Symbols folder, giving three top-level folders in all.
			header.AddItem( IMessageItem.New( FID.RequestID, 2 ) );
			IMessageFolder symbols = msg.CreateFolder( MessageFolderName.Symbols );
			IMessageFolder symbol = symbols.CreateChild( MessageFolderName.Symbol );
			msg.CreateFolder( MessageFolderName.Symbols );

			// GetFolder and GetItem hand back the stored objects, and null when nothing matches.
			Assert.Same( header, msg.GetFolder( MessageFolderName.Header ) );
			Assert.Same( symbol, symbols.GetFolder( MessageFolderName.Symbol ) );
			Assert.Null( msg.GetFolder( MessageFolderName.Error ) );
			Assert.Equal( "text", header.GetItem( FID.Description ).AsString() );
			Assert.Null( header.GetItem( FID.LoginID ) );
			Assert.Equal( 3, Count( msg.GetFolders() ) );
			Assert.Equal( 2, Count( msg.GetFolders( MessageFolderName.Symbols ) ) );

			// GetItems with a FID walks the repeated items in the order they were added.
			IMessageItemIterator ids = header.GetItems( FID.RequestID );
			Assert.True( ids.Fetch() );
			Assert.Equal( 1, ids.Value.AsInteger() );
			Assert.True( ids.Fetch() );
			Assert.Equal( 2, ids.Value.AsInteger() );
			Assert.False( ids.Fetch() );

			// RemoveItem drops only the first RequestID, leaving the one holding 2. RemoveFolder
			// takes away exactly the folder passed, so the empty second Symbols remains. A null
			// argument changes nothing.
			header.RemoveItem( FID.RequestID );
			Assert.Equal( 2, header.GetItem( FID.RequestID ).AsInteger() );
			msg.RemoveFolder( symbols );
			msg.RemoveFolder( null );
			Assert.Equal( 1, Count( msg.GetFolders( MessageFolderName.Symbols ) ) );
			Assert.Null( msg.GetFolder( MessageFolderName.Symbols ).GetFolder( MessageFolderName.Symbol ) );
		}

		[Fact]
		public void MessagesCompareByStructureAndValue()
		{
			// Equal messages must give equal hash codes. The test also needs RequestID 1 and 2 to
			// hash differently.
			Assert.Equal( Sample( 1 ), Sample( 1 ) );
			Assert.Equal( Sample( 1 ).GetHashCode(), Sample( 1 ).GetHashCode() );
			Assert.NotEqual( Sample( 1 ), Sample( 2 ) );
			Assert.NotEqual( Sample( 1 ).GetHashCode(), Sample( 2 ).GetHashCode() );

			// An extra folder, an extra item, or an item removed two levels down each make the
			// messages unequal.
			IMessage extraFolder = Sample( 1 );
			extraFolder.CreateFolder( MessageFolderName.Error );
			Assert.NotEqual( Sample( 1 ), extraFolder );

			IMessage extraItem = Sample( 1 );
			extraItem.GetFolder( MessageFolderName.Header ).AddItem( IMessageItem.New( FID.LoginID, 1 ) );
			Assert.NotEqual( Sample( 1 ), extraItem );

			IMessage nested = Sample( 1 );
			nested.GetFolder( MessageFolderName.Header ).GetFolder( MessageFolderName.Symbol ).RemoveItem( FID.UniqueSymbolName );
			Assert.NotEqual( Sample( 1 ), nested );

			// Items are equal only with the same FID, the same field type and the same value, so
			// Int32 1 differs from Double 1.0.
			Assert.NotEqual( IMessageItem.New( FID.RequestID, 1 ), IMessageItem.New( FID.RequestID, 1.0 ) );
			Assert.NotEqual( IMessageItem.New( FID.RequestID, 1 ), IMessageItem.New( FID.LoginID, 1 ) );
			// Blob and decimal values hash by content, so separate instances with the same bytes
			// or digits hash alike.
			Assert.Equal( new ValueBlob( new byte[] { 1, 2 } ).GetHashCode(), new ValueBlob( new byte[] { 1, 2 } ).GetHashCode() );
			Assert.Equal( new ValueDecimal( 1234, (char)2 ).GetHashCode(), new ValueDecimal( 1234, (char)2 ).GetHashCode() );
		}

		[Fact]
		public void EachValueTypeConvertsAndKnowsUndefined()
		{
			// An item made with only a FID is a Flag, which reads as true.
			IMessageItem flag = IMessageItem.New( FID.Close );
			Assert.Equal( FieldType.Flag, flag.Type );
			Assert.True( flag.AsBoolean() );
			Assert.False( flag.IsUndefined() );

			IMessageItem boolean = IMessageItem.New( FID.Close, false );
			Assert.Equal( FieldType.Boolean, boolean.Type );
			Assert.Equal( "false", boolean.AsString() );

			IMessageItem integer = IMessageItem.New( FID.Size, 42 );
			Assert.Equal( FieldType.Int32, integer.Type );
			Assert.Equal( "42", integer.AsString() );
			// Int32 does not convert to double here: AsDouble gives 0.0, while AsString gives the
			// digits.
			Assert.Equal( 0.0, integer.AsDouble() );
			Assert.False( integer.IsUndefined() );
			// Each Undef constant stored in an item of its own type makes that item undefined.
			Assert.True( IMessageItem.New( FID.Size, Undef.APIUndefInt ).IsUndefined() );

			// 5000000000 lies above the Int32 range, so the long overload gives an Int64 item.
			IMessageItem int64 = IMessageItem.New( FID.Size, 5000000000L );
			Assert.Equal( FieldType.Int64, int64.Type );
			Assert.Equal( 5000000000L, int64.AsInt64() );
			Assert.True( IMessageItem.New( FID.Size, Undef.APIUndefInt64 ).IsUndefined() );

			IMessageItem dbl = IMessageItem.New( FID.Price, 1.25 );
			Assert.Equal( 1.25, dbl.AsDouble() );
			Assert.True( IMessageItem.New( FID.Price, Undef.APIUndefDouble ).IsUndefined() );

			IMessageItem str = IMessageItem.New( FID.Description, "abc" );
			Assert.Equal( "abc", str.AsString() );
			// A string item gives null from AsBlob rather than its bytes.
			Assert.Null( str.AsBlob() );
			Assert.False( str.IsUndefined() );

			IMessageItem blob = IMessageItem.New( FID.Description, new byte[] { 1, 2, 3 } );
			Assert.Equal( 3, blob.Size );
			Assert.Equal( new byte[] { 1, 2, 3 }, blob.AsBlob() );

			IMessageItem date = IMessageItem.New( FID.Date, new DateStruct( 2026, 12, 18 ) );
			// Dates read as an integer of year, month and day digits (yyyymmdd) and as a string
			// with dashes.
			Assert.Equal( 20261218, date.AsInteger() );
			Assert.Equal( "2026-12-18", date.AsString() );
			Assert.Equal( 18, date.AsDate().Day );
			Assert.True( IMessageItem.New( FID.Date, Undef.APIUndefDate ).IsUndefined() );
			// A default-constructed struct counts as undefined, like the Undef constant.
			Assert.True( IMessageItem.New( FID.Date, new DateStruct() ).IsUndefined() );

			IMessageItem time = IMessageItem.New( FID.Date, new TimeStruct( 9, 5, 7 ) );
			// Times read as hhmmss, so 9:05:07 becomes 90507, and the string pads each part to two
			// digits.
			Assert.Equal( 90507, time.AsInteger() );
			Assert.Equal( "09:05:07", time.AsString() );
			Assert.True( IMessageItem.New( FID.Date, Undef.APIUndefTime ).IsUndefined() );
			Assert.True( IMessageItem.New( FID.Date, new TimeStruct() ).IsUndefined() );

			IMessageItem dateTime = IMessageItem.New( FID.DateTime, new DateTimeStruct( 2026, 12, 18, 9, 5, 7 ) );
			Assert.Equal( "2026-12-18T09:05:07", dateTime.AsString() );
			Assert.Equal( new DateStruct( 2026, 12, 18 ), dateTime.AsDate() );
			Assert.Equal( new TimeStruct( 9, 5, 7 ), dateTime.AsTime() );
			Assert.True( IMessageItem.New( FID.DateTime, Undef.APIUndefDateTime ).IsUndefined() );
			Assert.True( IMessageItem.New( FID.DateTime, new DateTimeStruct() ).IsUndefined() );

			// An exponent of (char)0 keeps 1234 as it is. 0xFE read as a signed byte is −2, so
			// 1234 × 10^−2 gives 12.34. Decimal items that differ only in exponent are unequal.
			IMessageItem dec = IMessageItem.New( FID.Price, 1234, (char)0 );
			Assert.Equal( FieldType.Decimal32, dec.Type );
			Assert.Equal( 1234, dec.AsDecimal().Mantissa );
			Assert.Equal( 1234.0, dec.AsDouble() );
			Assert.Equal( 12.34, IMessageItem.New( FID.Price, 1234, (char)0xFE ).AsDouble() );
			Assert.Equal( IMessageItem.New( FID.Price, 1234, (char)2 ), IMessageItem.New( FID.Price, 1234, (char)2 ) );
			Assert.NotEqual( IMessageItem.New( FID.Price, 1234, (char)2 ), IMessageItem.New( FID.Price, 1234, (char)3 ) );
		}

		[Fact]
		public void DateAndTimeStructsConvert()
		{
			// The int constructor splits a yyyymmdd number. FromDateTime keeps the date and drops
			// the time of day.
			DateStruct date = new DateStruct( 20261218 );
			Assert.Equal( new DateStruct( 2026, 12, 18 ), date );
			Assert.Equal( new DateTime( 2026, 12, 18 ), date.ToDateTime() );
			Assert.Equal( date, DateStruct.FromDateTime( new DateTime( 2026, 12, 18, 10, 0, 0 ) ) );
			Assert.True( date.IsValid() );
			// IsValid checks the calendar, so a 30th of February fails.
			Assert.False( new DateStruct( 2026, 2, 30 ).IsValid() );
			Assert.True( Undef.APIUndefDate.IsUndefined() );
			Assert.True( new DateStruct().IsUndefined() );
			Assert.True( new TimeStruct().IsUndefined() );
			Assert.True( new DateTimeStruct().IsUndefined() );
			Assert.False( date.IsUndefined() );

			// 235959 splits into 23:59:59 and joins back to the same number. A round trip through
			// DateTime keeps it unchanged.
			TimeStruct time = new TimeStruct( 235959 );
			Assert.Equal( "23:59:59", time.ToString() );
			Assert.Equal( 235959, time.AsIntegerTime() );
			Assert.Equal( time, TimeStruct.FromDateTime( time.ToDateTime() ) );
			Assert.True( time.IsValid() );
			// Hours run from 0 to 23, so 24:00:00 is invalid.
			Assert.False( new TimeStruct( 24, 0, 0 ).IsValid() );

			// Date and time are given as yyyymmdd and hhmmss integers. GetTime returns the time
			// part on its own.
			DateTimeStruct dateTime = new DateTimeStruct( 20261218, 90507 );
			Assert.Equal( "2026-12-18T09:05:07", dateTime.ToString() );
			Assert.Equal( 20261218, dateTime.AsIntegerDate() );
			Assert.Equal( 90507, dateTime.AsIntegerTime() );
			Assert.Equal( new DateTime( 2026, 12, 18, 9, 5, 7 ), dateTime.ToDateTime() );
			Assert.Equal( dateTime, DateTimeStruct.FromDateTime( dateTime.ToDateTime() ) );
			Assert.Equal( new TimeStruct( 9, 5, 7 ), dateTime.GetTime() );
			Assert.True( dateTime.IsValid() );
			// Minute 60 and month 13 each make the value invalid.
			Assert.False( new DateTimeStruct( 20261218, 96000 ).IsValid() );
			Assert.False( new DateTimeStruct( 20261318, 90000 ).IsValid() );
		}

		[Fact]
		public void MemoryBufferReadsBackAndRewinds()
		{
			// Writes append, so the length counts all three bytes.
			MemoryBuffer buffer = new MemoryBuffer();
			buffer.WriteBytes( new byte[] { 1, 2 } );
			buffer.WriteBytes( new byte[] { 3 } );
			Assert.Equal( 3, buffer.Length );

			Assert.Equal( 1, buffer.ReadByte() );
			// The mark falls at position 1, after the first byte. RestoreReadPostion returns
			// there, so 2 is read again and the read position ends at 2, while the write position
			// stays at 3.
			buffer.StoreReadPosition();
			Assert.Equal( 2, buffer.ReadByte() );
			Assert.Equal( 3, buffer.ReadByte() );
			buffer.RestoreReadPostion();
			Assert.Equal( 2, buffer.ReadByte() );
			Assert.Equal( 2, buffer.ReadStream.Position );
			Assert.Equal( 3, buffer.WriteStream.Position );
		}
	}
}
