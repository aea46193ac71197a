/*
 * Base type for one typed message field. The abstract members give its type, size, id and a
 * conversion for each value type, and the static New overloads create a MessageItem for each
 * supported value type. GetHashCode hashes a text form built by CollectForHash, so two items with
 * the same id and the same string value hash alike, whatever else differs.
 */
using System;

namespace MdsApi
{
	[Serializable()]
	public abstract class IMessageItem
	{
		// --- 
		abstract public FieldType Type { get; }
		abstract public int Size { get; }
		abstract public FID Id { get; }

		// ---
		
		abstract public bool AsBoolean();
		abstract public int AsInteger();
		abstract public Int64 AsInt64();
		abstract public float AsFloat();
		abstract public string AsString();
		abstract public byte[] AsBlob();
		abstract public Double AsDouble();
		abstract public DateStruct AsDate();
		abstract public TimeStruct AsTime();
		abstract public DateTimeStruct AsDateTime();
		abstract public DecimalStruct AsDecimal();
		abstract public bool IsUndefined();

		// ---

		public override int GetHashCode()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			CollectForHash(ref sb, 0);
			
			string data = sb.ToString();

			return data.GetHashCode();
		}
				
		/// <summary>
		/// Appends the level, "I", the id's enum name, "=", the string value and ".", so at level 0
		/// the text starts with "0I" and ends with the value followed by a dot.
		/// </summary>
		public void CollectForHash(ref System.Text.StringBuilder sb, int level)
		{
			// print this
			sb.Append(level).Append("I").Append(Id).Append("=").Append(this.AsString()).Append(".");
		}

		public static IMessageItem New(FID fid)
		{
			return new MessageItem(fid);
		}

		public static IMessageItem New(FID fid, bool val)
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, int val)
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, Int64 val)
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, Double val)
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, string val)
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, byte[] val) 
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, DateStruct val) 
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, TimeStruct val) 
		{
			return new MessageItem(fid, val);
		}

		public static IMessageItem New(FID fid, DateTimeStruct val) 
		{
			return new MessageItem(fid, val);
		}

		/// <summary>
		/// Builds a decimal field from a mantissa and an exponent passed as a char.
		/// </summary>
		public static IMessageItem New(FID fid, int mantissa, char exponent) 
		{
			return new MessageItem(fid, mantissa, exponent);
		}
	}

}
