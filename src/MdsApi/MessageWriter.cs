/*
 * Serializes a message to binary in two passes: the Measure methods first compute every byte
 * count, then StreamMessage writes a header with the total length. Each folder is written as a
 * field header, a bit-packed count of its content bytes, its items, then its subfolders. Each item
 * is a field header followed by data specific to its type. Measure and StreamItem must match byte
 * for byte, because the length prefixes come from Measure while the bytes come from StreamItem.
 */
using System;
using System.Net;
using System.IO;
using System.Text;

using System.Diagnostics;

namespace MdsApi
{
	public class MessageWriter
	{
		static public byte MAGIC_PATTERN
		{
			get { return 0xA8; }
		}

		/// <summary>
		/// The stream is created with exactly the measured capacity. The returned buffer is
		/// therefore the message alone only while measured and written sizes agree; writing more
		/// would grow the buffer and leave unused trailing bytes.
		/// </summary>
		public byte[] StreamMessage(IMessage message)
		{
			// count all fields, folders
			int protocolSize = GetMessageChildsSize(message);

			// create stream
			MemoryStream ms = MakeMessageWithHeader(protocolSize);

			// write all fields, folders
			IMessageFolderIterator folderEnum = message.GetFolders();
			while( folderEnum.Fetch() )
				StreamFolder(ms, folderEnum.Value);			

			return ms.GetBuffer();
		}

		private MemoryStream MakeMessageWithHeader(
			int length)
		{
			// Size is one header byte, the bit-packed length and the content. Example: 300 content
			// bytes need a 2-byte length, so the capacity is 303 and the bytes start 0xA8 | 2 =
			// 0xAA, 0x82, 0x2C.
			int size = BitPackedNumber.GetNumberSize(length) + length + 1;

			MemoryStream ms = new MemoryStream(size);
			
			// write header
			byte header = (byte) (MAGIC_PATTERN | BitPackedNumber.GetNumberSize(length));
			ms.WriteByte(header);
			BitPackedNumber.WriteToStream( ms, length );

			return ms;
		}
		
		internal void StreamFolder(MemoryStream ms, IMessageFolder folder)
		{
			WriteFolderHeader(ms, folder);
			
			// write item
			IMessageItemIterator itemEnum = folder.GetItems();
			while( itemEnum.Fetch() )
				StreamItem(ms, itemEnum.Value);

			// write folder
			IMessageFolderIterator folderEnum = folder.GetFolders();
			while( folderEnum.Fetch() )
				StreamFolder(ms, folderEnum.Value);
		}
	
		private void WriteFolderHeader(MemoryStream ms, IMessageFolder folder)
		{
			// write name
			WriteFieldHeader(ms,(byte)FieldType.Folder, (int) folder.Name);

			// Each folder's subtree is measured again here, separately from the measurement done
			// for its parent.
			int lengthOfChilds = GetAllFolderChildsSize(folder);

			// write length
			BitPackedNumber.WriteToStream(ms, lengthOfChilds);		
		}
		
		internal void StreamItem(MemoryStream ms, IMessageItem item)
		{
			switch ( item.Type ) 
			{
				case FieldType.Boolean:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					byte buffValue = ( item.AsBoolean() ? (byte)1 : (byte)0 );
					ms.WriteByte( buffValue );
					break;
				}
				case FieldType.Int32:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					// Integers are written big-endian after HostToNetworkOrder. Doubles in the
					// next case are written in the machine's own byte order, without swapping.
					byte[] buff = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( item.AsInteger() ) );
					ms.Write( buff, 0, buff.Length);
					break;
				}
				case FieldType.Double:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					byte[] buff = BitConverter.GetBytes( item.AsDouble() );
					ms.Write( buff, 0, buff.Length);
					break;
				}
				case FieldType.Flag:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					break;
				}
				case FieldType.String:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					UTF8Encoding codec = new UTF8Encoding();
					// The length prefix counts UTF-8 bytes, not characters, so a one-character
					// string like "é" gets a prefix of 2.
					byte[] buff = codec.GetBytes( item.AsString() );
					BitPackedNumber.WriteToStream(ms, buff.Length);
					ms.Write( buff, 0, buff.Length);
					break;
				}
				case FieldType.BLOB:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					// The length comes from the array here but from item.Size in Measure, so the
					// two must match for folder lengths to be right.
					int length = item.AsBlob().Length;
					BitPackedNumber.WriteToStream(ms, length);
					ms.Write( item.AsBlob(), 0, length);
					break;
				}
				case FieldType.Date:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					// Date and Time fields write the item's integer form as 4 big-endian bytes.
					// DateTime below writes the date and then the time, 8 bytes in all.
					byte[] buff = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( item.AsInteger() ) );
					ms.Write( buff, 0, buff.Length );
					break;
				}
				case FieldType.Time:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					byte[] buff = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( item.AsInteger() ) );
					ms.Write( buff, 0, buff.Length );
					break;
				}
				case FieldType.DateTime:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);
					byte[] buffDate = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( item.AsDate().AsIntegerDate() ) );
					byte[] buffTime = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( item.AsTime().AsIntegerTime() ) );
					ms.Write( buffDate, 0, buffDate.Length );
					ms.Write( buffTime, 0, buffTime.Length );
					break;
				}
				case FieldType.Decimal32:
				{
					WriteFieldHeader( ms, (byte) item.Type, (int) item.Id);

					// The mantissa is 4 big-endian bytes, followed by the exponent as one byte, 5
					// bytes in total as Measure counts.
					byte[] buffMantissa = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( item.AsDecimal().Mantissa ) );
					ms.Write( buffMantissa, 0, buffMantissa.Length );
					ms.WriteByte( (byte) item.AsDecimal().Exponent );

					break;
				}
				default: 
				{
					Debug.Assert(false, "Unknown item type");
					break;
				}
			}
		}
		
		// --- helpers ---

		private void WriteFieldHeader(
			MemoryStream ms,
			byte fieldType,
			int fieldID)
		{
			// Ids may use at most 18 bits. A larger id asserts in debug builds and writes no
			// header at all.
			if (fieldID > 0x3FFFF)
			{
				Debug.Assert(false, "Invalid FID");
				return;
			}

			// In the first byte, bits 3 to 7 hold the type, bit 2 marks a 3-byte header and bits 0
			// to 1 hold the id's top bits; the remaining bytes hold the lower id bytes. Example:
			// id 300 writes (type << 3) | 1, then 44. Id 70000 writes (type << 3) | 0x04 | 1, then
			// 17, then 112.
			int[] bitSizes = { 16, 8, 0};

			int start = 1;
			byte buff = (byte) (fieldType << 3);

			if ( fieldID > 1023 )
			{
				start = 0;
				buff |= 0x04;
			}

			for( int i = start; i < 3; ++i )
			{
				byte ubFieldID = (byte) (fieldID / ( 1 << bitSizes[i] ));
				buff |= ubFieldID;
				ms.WriteByte(buff);
				fieldID = fieldID % ( 1 << bitSizes[i] );
				buff = 0;
			}
		}

		// messages
        
		internal int GetMessageChildsSize(IMessage message)
		{
			int msgSize = 0;
			IMessageFolderIterator folderIt = message.GetFolders();
			while (folderIt.Fetch())
				msgSize += Measure(folderIt.Value);

			return msgSize;
		}
		
		/// <summary>
		/// Gives the same total as the capacity computed in MakeMessageWithHeader.
		/// </summary>
		internal int Measure(IMessage message)
		{
			int msg_size = GetMessageChildsSize(message);
			return BitPackedNumber.GetNumberSize(msg_size) + msg_size + 1;
		}

		// folders
        
		internal int Measure(IMessageFolder folder)
		{
			// Example: a folder holding one Int32 item with id 10 measures 6 for the item, plus 1
			// length byte and 2 header bytes, giving 9. A folder id above 1023 adds a third header
			// byte.
			int folder_size = GetAllFolderChildsSize(folder); // data
			folder_size += BitPackedNumber.GetNumberSize(folder_size); // length
			folder_size += 2; // element + FID
			if ((int)folder.Name > 1023)
				folder_size += 1;   // extended id

			return folder_size;
		}

		// items
		
		internal int Measure(IMessageItem item)
		{
			// The header is 2 bytes, or 3 for ids above 1023, matching WriteFieldHeader.
			int itemSize = 2;		// element + FID

			int iFid = (int)item.Id;

			if ( iFid > 1023 )
				itemSize += 1;   // extended id

			// data
			switch ( item.Type ) 
			{
				case FieldType.Boolean:		itemSize += sizeof(bool);		break;	// 1
				case FieldType.Int32:		itemSize += sizeof(int);		break;	// 4
				case FieldType.Double:		itemSize += sizeof(double);		break;	// 8
				case FieldType.String: 
				{
					UTF8Encoding codec = new UTF8Encoding();
					byte[] buff = codec.GetBytes( item.AsString() );
					itemSize += BitPackedNumber.GetNumberSize( buff.Length ); // length
					itemSize += buff.Length; 
					break;
				}
				case FieldType.Flag:		break;
				case FieldType.Date:		itemSize += sizeof(int);		break;	// 4
				case FieldType.Time:		itemSize += sizeof(int);		break;	// 4
				case FieldType.DateTime:	itemSize += 2*sizeof(int);		break;	// 8
				case FieldType.BLOB:
				{
					itemSize += BitPackedNumber.GetNumberSize( item.Size ); // length
					itemSize += item.Size;
					break;
				}
				case FieldType.Decimal32: 
				{
					itemSize += (sizeof(int) + 1);	// mantissa + exponent
					break;
				}
				default: 
				{
					Debug.Assert(false, "Unknown item type");
					break;
				}
			}
			
			return itemSize;
		}

		private int GetAllFolderChildsSize(IMessageFolder folder)
		{
			int folderSize = 0;
			IMessageItemIterator itemIt = folder.GetItems();
			while( itemIt.Fetch() )
				folderSize += Measure(itemIt.Value);
			
			IMessageFolderIterator folderIt = folder.GetFolders();
			while( folderIt.Fetch() ) 
				folderSize += Measure(folderIt.Value);

			return folderSize;
		}
	}
}
