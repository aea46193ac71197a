using System;
using System.Diagnostics;
using System.IO;

namespace MdsApi
{
	/// <summary>
	/// This class provids a simple interface around a memory stream
	/// that can be used to seek for reading and writing.
	/// </summary>
	public class MemoryBuffer
	{
		private MemoryStream memoryStream;
		
		private Int64 readPosition;
		private Int64 storedReadPosition;
		private Int64 writePosition;

		public MemoryBuffer()
		{
			this.memoryStream = new MemoryStream();
			this.readPosition = 0;
			this.writePosition = 0;
			this.storedReadPosition = 0;
		}

		public void WriteBytes(byte[] buffer)
		{
			Debug.Assert(this.writePosition == this.memoryStream.Length);
			this.memoryStream.Seek(this.writePosition, SeekOrigin.Begin);
			this.memoryStream.Write(buffer, 0, buffer.Length);
			this.writePosition = this.memoryStream.Position;
		}

		public MemoryStream ReadStream
		{
			get 
			{
				this.memoryStream.Position = this.readPosition;
				return this.memoryStream; 
			}
		}

		public MemoryStream WriteStream
		{
			get 
			{
				this.memoryStream.Position = this.writePosition;
				return this.memoryStream; 
			}
		}

		public Int64 Length
		{
			get
			{
				return memoryStream.Length;
			}
		}

		public void StoreReadPosition()
		{
			this.storedReadPosition = this.readPosition;
		}

		public void RestoreReadPostion()
		{
			this.readPosition = this.storedReadPosition;
		}

		/// <summary>
		/// Updates the internal read position to the actual position of the memory stream
		/// </summary>
		public void UpdateReadPosition()
		{
			this.readPosition = this.memoryStream.Position;
		}

		/// <summary>
		/// Updates the internal write position to the actual position of the memory stream
		/// </summary>
		public void UpdateWritePosition()
		{
			this.writePosition = this.memoryStream.Position;
		}

		/// <summary>
		/// Read one byte from the internal memory stream
		/// </summary>
		public byte ReadByte()
		{
			this.memoryStream.Position = this.readPosition;
			byte retVal = (byte) this.memoryStream.ReadByte();
			this.readPosition = this.memoryStream.Position;
			return retVal;
		}
	}
}
