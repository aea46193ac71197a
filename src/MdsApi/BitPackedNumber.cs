/*
 * Encodes non-negative integers as 1 to 3 bytes, highest 7-bit group first, with 0x80 set on every
 * byte except the last; the largest value that fits is 2,097,151. WriteToStream, ReadFromBuffer
 * and GetNumberSize must agree on this layout, because message and folder lengths are stored with
 * it.
 */
using System.Diagnostics;
using System.IO;

namespace MdsApi
{
	static class BitPackedNumber
	{
		public static int ReadFromStream(MemoryStream ms)
		{
			int offset = (int) ms.Position;

			int value = ReadFromBuffer(ms.GetBuffer(), ref offset);

			ms.Seek(offset, SeekOrigin.Begin);

			return value;
		}
	
		/// <summary>
		/// Example: bytes 0x82 0x2C give b = {2, 44} and i = 1, so the value is 44 * 1 + 2 * 128 =
		/// 300. Reading always stops after three bytes, even if the third byte has its high bit
		/// set.
		/// </summary>
		public static int ReadFromBuffer(byte[] buffer, ref int offset)
		{
			// allocate buffer for all possible bytes
			byte[] b = new byte[3];

			// read all bytes and release MSBit

			byte ub;
			int i = -1; 
			
			for(int k=0; k<3; ++k)
			{
				ub = buffer[offset++];

				b[k] = (byte)(ub &  0x7F);
				i++;
				if ( (ub & 0x80) == 0 ) // 0x1000 0000
				{
					break;
				}
			}

			if ((b[i] & 0x80) > 0)
				Debug.Assert( false, "Error in BitPackedNumber.ReadFromBuffer");

			int[] mult = {1, 128, 16384};

			int value = 0;
			for(int k = 0; k <= i; ++k)
				value += b[i-k] * mult[k];

			return value;
		}

		public static int GetNumberSize(int num)
		{
			int size = 1;
			
			if ( num > 127 )
				++size;

			if ( num > 16383 )
				++size;

			return size;
		}

		/// <summary>
		/// Example: 300 is below 16384, so that group is skipped. It writes 300 / 128 = 2 as 0x82,
		/// then the remainder 44 as 0x2C. Zero still writes one byte, because the last group is
		/// always written.
		/// </summary>
		public static void WriteToStream(MemoryStream ms, int value)
		{
			// calc 
			int[] mult = {16384, 128, 1};

			int value_left = value;
			
			bool start_value = false;

			for(int k = 0; k < 3; ++k)
			{
				if ((value_left >= mult[k]) || start_value || (k==2))
				{
					byte to_write = (byte)( value_left / mult[k] );

					if ( mult[k] != 1 )
						to_write |= 0x80;

					ms.WriteByte(to_write);
					value_left = value_left % mult[k];
					start_value = true;
				}
			}
		}
	}
}
