/*
 * Turns a received byte buffer into an IMessage tree made of folders that hold items and nested
 * folders. GetMessage first checks the message header and whether enough bytes have arrived, then
 * GetMessageFromBuffer reads top-level folders, GetFolderFromBuffer recurses into child folders
 * and items, and GetItemFromBuffer decodes one typed value. Each field starts with a header byte,
 * read by GetFieldIDAndTypeFromHeader, whose upper five bits give the field type. Every reader
 * works on a local copy of the position and writes it back only on success, so a failed parse
 * leaves the caller's position where it was.
 */
using System;
using System.Text;
using System.Net;
using System.Diagnostics;

namespace MdsApi
{
	/// <summary>
	/// Decodes messages from a received byte buffer.
	/// </summary>
	internal static class MessageReader
	{
		/// <summary>
		/// Registers the code-page provider so that Encoding.GetEncoding(1252), used as the string
		/// fallback below, is available on .NET Core.
		/// </summary>
		static MessageReader()
		{
			Encoding.RegisterProvider( CodePagesEncodingProvider.Instance );
		}

		/// <summary>
		/// Returns true when no verdict is possible yet because too few bytes have arrived, with
		/// message null or, under two bytes, untouched. Returns false when the header is invalid or
		/// parsing fails, and true with a message once a whole message decodes.
		/// </summary>
		public static bool GetMessage( byte[] buff, int count, ref IMessage message )
		{
			if ( count < 2 )
				return true;

			message = null;

			byte byte1 = buff[0];
			// The top five bits of the first byte must match the magic pattern, and the low two
			// bits give the byte count of the length field that follows.
			byte fieldMagic = (byte)( byte1 & 0xF8 );
			byte lengthSize = (byte)( byte1 & 0x03 );
			
			// check message magic pattern
			if ( fieldMagic != MessageWriter.MAGIC_PATTERN || lengthSize == 0 )
				return false;

			int offset = 1;
			// The length is rejected unless its encoded size equals the size announced in the
			// header.
			int length = BitPackedNumber.ReadFromBuffer( buff, ref offset );

			// check message length
			if ( BitPackedNumber.GetNumberSize( length ) != lengthSize )
				return false;

			// Total size is the payload length plus the length field plus the header byte; for
			// example, a length of 10 in a one-byte field needs 12 bytes.
			int messageSize = length + BitPackedNumber.GetNumberSize( length ) + 1;
			if ( count < messageSize )
				return true;

			// get the actual message
			int pos = 0;
			message = GetMessageFromBuffer( buff, ref pos );

			return ( message != null );
		}

		#region private methods
		private static IMessage GetMessageFromBuffer( byte[] buffer, ref int pos )
		{
			int position = pos;

			byte msgByte1 = buffer[position];
			byte fieldMagic = (byte)( msgByte1 & 0xF8 );
			byte lengthSize = (byte)( msgByte1 & 0x03 );
			
			Debug.Assert( fieldMagic == MessageWriter.MAGIC_PATTERN );
			++position;

			int length = BitPackedNumber.ReadFromBuffer( buffer, ref position );
			Debug.Assert( BitPackedNumber.GetNumberSize( length ) == lengthSize );

			// Folders are read until position reaches end; if any folder fails, the whole message
			// becomes null.
			int end = position + length - 1;
			
			IMessage msg = IMessage.New();
			IMessageFolder folder;
			
			while ( position < end )
			{
				folder = GetFolderFromBuffer( buffer, ref position );

				if ( folder == null )
				{
					msg = null;
					break;
				}

				msg.AddFolder( folder );
			}

			// pos advances only on success, so a caller's position survives a failed parse.
			if ( msg != null )
				pos = position;

			return msg;
		}

		private static IMessageFolder GetFolderFromBuffer( byte[] buffer, ref int pos )
		{
			int position = pos;
			byte fieldType = 0;
			int fieldId = 0;

			GetFieldIDAndTypeFromHeader( ref fieldType, ref fieldId, buffer, ref position );
			// Anything other than a folder at this point counts as a parse failure.
			if ( fieldType != (byte)FieldType.Folder )
				return null;

			int length = BitPackedNumber.ReadFromBuffer( buffer, ref position );
			int end = position + length - 1;

			IMessageFolder folder = IMessageFolder.New( (MessageFolderName)fieldId );

			while ( position < end )
			{
				// Peeks at the next header's type without advancing, to choose between a nested
				// folder and an item.
				byte nextFieldType = (byte)( buffer[position] >> 3 );

				if ( nextFieldType == (byte)FieldType.Folder )
				{
					IMessageFolder child = GetFolderFromBuffer( buffer, ref position );
					if ( child == null )
					{
						folder = null;
						break;
					}

					folder.AddChild( child );
				}
				else
				{
					IMessageItem item = GetItemFromBuffer( buffer, ref position );
					if ( item == null )
					{
						folder = null;
						break;
					}

					folder.AddItem( item );
				}
			}
			
			if ( folder != null )
				pos = position;

			return folder;
		}

		private static IMessageItem GetItemFromBuffer( byte[] buffer, ref int pos )
		{
			int position = pos;
			byte fieldType = 0;
			int fieldId = 0;

			GetFieldIDAndTypeFromHeader( ref fieldType, ref fieldId, buffer, ref position );

			IMessageItem item = null;

			// A payload left unread, through an out-of-range length or an unknown type, leaves
			// item null and pos untouched, and the enclosing folder then fails.
			switch ( (FieldType)fieldType )
			{
				// A flag carries only its ID and has no payload bytes.
				case FieldType.Flag:
				{
					item = IMessageItem.New( (FID)fieldId );
				}
				break;

				case FieldType.Boolean:
				{
					bool msgBoolean = BitConverter.ToBoolean( buffer, position );
					++position;

					item = IMessageItem.New( (FID)fieldId, msgBoolean );
				}
				break;

				case FieldType.Int16:
				{
					Int16 msgInt16 = BitConverter.ToInt16( buffer, position );
					// Integer, date and time values are stored big-endian and converted to host
					// order.
					msgInt16 = IPAddress.NetworkToHostOrder( msgInt16 );
					position += 2;

					item = IMessageItem.New( (FID)fieldId, msgInt16 );
				}
				break;

				case FieldType.Int32:
				{
					int msgInt = IPAddress.NetworkToHostOrder( BitConverter.ToInt32( buffer, position ) );
					position +=4;

					item = IMessageItem.New( (FID)fieldId, msgInt );
				}
				break;

				case FieldType.Int64:
				{
					Int64 msgInt64 = IPAddress.NetworkToHostOrder( BitConverter.ToInt64( buffer, position ) );
					position +=8;

					item = IMessageItem.New( (FID)fieldId, msgInt64 );
				}
				break;

				case FieldType.Float:
				{
					// Float and Double are read in machine byte order, with no network-order
					// conversion.
					float msgFloat = BitConverter.ToSingle( buffer, position );
					position +=4;

					item = IMessageItem.New( (FID)fieldId, msgFloat );
				}
				break;

				case FieldType.Double:
				{
					double msgDouble = BitConverter.ToDouble( buffer, position );
					position +=8;

					item = IMessageItem.New( (FID)fieldId, msgDouble );
				}
				break;

				case FieldType.String:
				{
					int msgStringLength = BitPackedNumber.ReadFromBuffer( buffer, ref position );
					// Rejects a negative length or one that runs past the end of the buffer.
					if ( msgStringLength < 0 || position > buffer.Length || msgStringLength > buffer.Length - position )
						break;

					char[] charBuff;

					try
					{
						// Strict UTF-8 throws on invalid bytes, so such strings are decoded again
						// as code page 1252 instead.
						charBuff = new UTF8Encoding( false, true ).GetChars( buffer, position, msgStringLength );
					}
					catch ( Exception )
					{
						Encoding enc = Encoding.GetEncoding( 1252 );
						charBuff = enc.GetChars( buffer, position, msgStringLength );
					}

					item = IMessageItem.New( (FID)fieldId, new String( charBuff ) );
					position += msgStringLength;
				}
				break;


				case FieldType.BLOB:
				{
					int msgBlobSize = BitPackedNumber.ReadFromBuffer( buffer, ref position );
					if ( msgBlobSize < 0 || position > buffer.Length || msgBlobSize > buffer.Length - position )
						break;

					byte[] blobBytes = new byte[msgBlobSize];

					Array.Copy( buffer, position, blobBytes, 0, msgBlobSize );
					item = IMessageItem.New( (FID)fieldId, blobBytes );
					position += msgBlobSize;
				}
				break;
			
				case FieldType.Date:
				{
					Int32 msgInt = BitConverter.ToInt32( buffer, position );
					msgInt = IPAddress.NetworkToHostOrder( msgInt );
					position +=4;

					item = IMessageItem.New( (FID)fieldId, new DateStruct( msgInt ) );
				}
				break;

				case FieldType.Time:
				{
					Int32 msgInt = BitConverter.ToInt32( buffer, position );
					msgInt = IPAddress.NetworkToHostOrder( msgInt );
					position +=4;

					item = IMessageItem.New( (FID)fieldId, new TimeStruct( msgInt ) );
				}
				break;

				case FieldType.DateTime:
				{
					Int32 msgInt1 = BitConverter.ToInt32( buffer, position );
					msgInt1 = IPAddress.NetworkToHostOrder( msgInt1 );
					position +=4;
			
					Int32 msgInt2 = BitConverter.ToInt32( buffer, position );
					msgInt2 = IPAddress.NetworkToHostOrder( msgInt2 );
					position +=4;

					item = IMessageItem.New( (FID)fieldId, new DateTimeStruct( msgInt1, msgInt2 ) );
				}
				break;

				case FieldType.Decimal32:
				{
					// Decimal32 takes five bytes: a big-endian 32-bit mantissa followed by a
					// one-byte exponent.
					int msgMantissa = BitConverter.ToInt32( buffer, position );
					msgMantissa = IPAddress.NetworkToHostOrder( msgMantissa );
					position += 4;

					char msgExponent = (char)buffer[position];
					++position;

					item = IMessageItem.New( (FID)fieldId, msgMantissa, msgExponent );
				}
				break;

				// Folders are handled by GetFolderFromBuffer and never reach this method, so here
				// they count as unknown.
				case FieldType.Folder:
				default:
				{
					Debug.Assert( false, "Unknown field type" );
				}
				break;
			}

			if ( item != null )
				pos = position;

			return item;
		}

		/// <summary>
		/// Extracts fieldID and fieldType from the current header of the buffer.
		/// Increments the position.
		/// </summary>
		private static void GetFieldIDAndTypeFromHeader( ref byte fieldType, ref int fieldID, byte[] buffer, ref int position )
		{
			byte header = buffer[position++];

			fieldType = (byte)( header >> 3 );

			// Each header byte carries the ID's top two bits in its low bits. If bit 2 is set, two
			// more ID bytes follow, giving top*65536 + b1*256 + b2; for example, top 1 with bytes
			// 2 and 3 gives 66051. Otherwise one byte follows, giving top*256 + b1; for example,
			// top 2 with byte 5 gives 517.
			int[] shift = { 65536, 256, 1 };

			int i = ( ( header & 4 ) != 0 ) ? 0 : 1;

			int idTopBits = ( header & 0x03 );
			fieldID = idTopBits * shift[i++];

			while( i < 3 )
				fieldID += ( buffer[position++] * shift[i++] );
		}
		#endregion
	}
}
