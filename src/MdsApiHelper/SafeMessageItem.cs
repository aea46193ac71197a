/*
 * Gives every field two kinds of accessor: the plain ones of IMessageItem and overloads that take
 * a fallback. SafeMessageRealItemAdapter wraps a field that exists and ignores the fallback.
 * SafeMessageItem stands for an absent field: its fallback overloads return the argument, and its
 * plain accessors return whatever was set through its setters. Callers tell the two apart with
 * Exist or by using the fallback overloads; for example, AsInteger(5) gives the field's value when
 * it is present and 5 when it is missing.
 */
using System;
using MdsApi;

namespace MdsApiHelper
{
	abstract public class ISafeMessageItem : IMessageItem
	{
		abstract public bool AsBoolean(bool defaultValue);

		abstract public int AsInteger(int defaultValue);

		abstract public string AsString(string defaultValue);

		abstract public double AsDouble(double defaultValue);

		abstract public float  AsFloat(float defaultValue);

		abstract public long AsInt64(long defaultValue);

		abstract public DateStruct AsDate(DateStruct defaultValue);

		abstract public TimeStruct AsTime(TimeStruct defaultValue);

		abstract public DateTimeStruct AsDateTime(DateTimeStruct defaultValue);

		abstract public DecimalStruct AsDecimal(DecimalStruct defaultValue);

		abstract public bool Exist();
	}

	/// <summary>
	/// Forwards every accessor to the wrapped field, and Exist is always true.
	/// </summary>
	public class SafeMessageRealItemAdapter : ISafeMessageItem
	{
		private IMessageItem m_Item;

		public SafeMessageRealItemAdapter(IMessageItem realItem)
		{
			m_Item = realItem;
		}

		override public FieldType Type { 
			get {
				return m_Item.Type;
			}
			
		}

		override public int Size {
			get {
				return m_Item.Size;
			}
		}

		override public FID Id 
		{ 
			get {
				return m_Item.Id;
			}
		}

		override public bool AsBoolean() 
		{
			return m_Item.AsBoolean();
		}

		/// <summary>
		/// The fallback is ignored because the field exists; the same holds for every overload with
		/// an argument in this class.
		/// </summary>
		override public bool AsBoolean(bool d) 
		{
			return m_Item.AsBoolean();
		}

		override public int AsInteger()
		{
			return m_Item.AsInteger();
		}

		override public int AsInteger(int d)
		{
			return m_Item.AsInteger();
		}

		override public long AsInt64() 
		{
			return m_Item.AsInt64();
		}

		override public long AsInt64(long d) 
		{
			return m_Item.AsInt64();
		}

		override public double AsDouble()
		{
			return m_Item.AsDouble();
		}

		override public double AsDouble(double d)
		{
			return m_Item.AsDouble();
		}

		override public float AsFloat() 
		{
			return m_Item.AsFloat();
		}

		override public float AsFloat(float d) 
		{
			return m_Item.AsFloat();
		}

	 	override public string AsString() 
		{
			return m_Item.AsString();
		}

		override public string AsString(string d) 
		{
			return m_Item.AsString();
		}

		override public byte[] AsBlob() 
		{
			return m_Item.AsBlob();
		}

		override public DateStruct AsDate() 
		{
			return m_Item.AsDate();
		}

		override public DateStruct AsDate(DateStruct d) 
		{
			return m_Item.AsDate();
		}

		override public TimeStruct AsTime() 
		{
			return m_Item.AsTime();
		}

		override public TimeStruct AsTime(TimeStruct d) 
		{
			return m_Item.AsTime();
		}

		override public DateTimeStruct AsDateTime() 
		{
			return m_Item.AsDateTime();
		}

		override public DateTimeStruct AsDateTime(DateTimeStruct d)
		{
			return m_Item.AsDateTime();
		}

		override public DecimalStruct AsDecimal() 
		{
			return m_Item.AsDecimal();
		}

		override public DecimalStruct AsDecimal(DecimalStruct d) 
		{
			return m_Item.AsDecimal();
		}

		override public bool IsUndefined() 
		{
			return m_Item.IsUndefined();
		}

		override public bool Exist()
		{
			return true;
		}
	}

	/// <summary>
	/// Placeholder for a missing field. Its type starts as Unknown and changes only through
	/// SetType. Id is always FID.Unknown, IsUndefined is always true and Exist is always false.
	/// </summary>
	public class SafeMessageItem : ISafeMessageItem
	{
		FieldType m_Type;
		int m_Size;
		bool m_Boolean;
		int m_Integer;
		long m_Int64;
		double m_Double;
		float m_Float;
		string m_String;
		byte[] m_Blob;
		DateStruct m_Date;
		TimeStruct m_Time;
		DateTimeStruct m_DateTime;
		DecimalStruct m_Decimal;
		float m_AuxFloat;

		/// <summary>
		/// These starting values make the plain accessors return false, zero, an empty string,
		/// default-constructed structures and a null blob, with Size 0.
		/// </summary>
		public SafeMessageItem()
		{
			m_Boolean = false;
			m_Type = FieldType.Unknown;
			m_Double = 0;
			m_Float = 0;
			m_Integer = 0;
			m_Int64 = 0;
			m_String = "";
			m_Blob = null;
			m_Date = new DateStruct();
			m_Time = new TimeStruct();
			m_DateTime = new DateTimeStruct();
			m_Decimal = new DecimalStruct();
			m_Size = 0;
		}

		override public FieldType Type {
			get {
				return m_Type;
			}
		}

		override public int Size {
			get {
				return m_Size;
			}
		}
		
		override public FID Id { 
			get {
				return FID.Unknown;
			}
		}

		/// <summary>
		/// Stored and returned as given; no accessor of this class reads it.
		/// </summary>
		public float AuxFloat {
			get {
				return m_AuxFloat;
			}
			set {
				m_AuxFloat = value;
			}
		}

		public void SetType(FieldType newType)
		{
			m_Type = newType;
		}
		
		override public bool AsBoolean() 
		{
			return m_Boolean;
		}
		
		override public int AsInteger()
		{
			return m_Integer;
		}

		override public long AsInt64() 
		{
			return m_Int64;
		}
		
		override public double AsDouble()
		{
			return m_Double;
		}
		
		override public float AsFloat() 
		{
			return m_Float;
		}

		override public string AsString() 
		{
			return m_String;
		}

		override public byte[] AsBlob() 
		{
			return m_Blob;
		}

		override public DateStruct AsDate() 
		{
			return m_Date;
		}

		override public TimeStruct AsTime() 
		{
			return m_Time;
		}

		override public DateTimeStruct AsDateTime() 
		{
			return m_DateTime;
		}

		override public DecimalStruct AsDecimal() 
		{
			return m_Decimal;
		}

		/// <summary>
		/// Every fallback overload returns its argument and ignores any value stored through the
		/// setters.
		/// </summary>
		override public bool AsBoolean(bool defaultValue) 
		{
			return defaultValue;
		}

		override public int AsInteger(int defaultValue)
		{
			return defaultValue;
		}

		override public long AsInt64(long defaultValue) 
		{
			return defaultValue;
		}

		override public string AsString(string defaultValue) 
		{
			return defaultValue;
		}

		override public double AsDouble(double defaultValue)
		{
			return defaultValue;
		}
		
		override public float AsFloat(float defaultValue) 
		{
			return defaultValue;
		}

		override public DateStruct AsDate(DateStruct defaultValue) 
		{
			return defaultValue;
		}

		override public TimeStruct AsTime(TimeStruct defaultValue) 
		{
			return defaultValue;
		}

		override public DateTimeStruct AsDateTime(DateTimeStruct defaultValue) 
		{
			return defaultValue;
		}

		override public DecimalStruct AsDecimal(DecimalStruct defaultValue) 
		{
			return defaultValue;
		}

		public void SetBoolean(bool v)
		{
			m_Boolean = v;
		}

		public void SetInteger(int v)
		{
			m_Integer = v;
		}

		public void SetInt64(long v)
		{
			m_Int64 = v;
		}

		public void SetDouble(double v)
		{
			m_Double = v;
		}

		/// <summary>
		/// Size becomes the string length in characters. v must not be null, because its Length is
		/// read.
		/// </summary>
		public void SetString(string v)
		{
			m_String = v;
			m_Size = v.Length;
		}

		public void SetDate(DateStruct v)
		{
			m_Date = v;
		}

		public void SetTime(TimeStruct v)
		{
			m_Time = v;
		}

		public void SetDateTime(DateTimeStruct v)
		{
			m_DateTime = v;
		}

		public void SetDecimal(DecimalStruct v)
		{
			m_Decimal = v;
		}

		/// <summary>
		/// Size becomes the array length. v must not be null, because its Length is read.
		/// </summary>
		public void SetBlob(byte[] v)
		{
			m_Blob = v;
			m_Size = v.Length;
		}

		override public bool Exist() {
			return false;
		}

		override public bool IsUndefined() {
			return true;
		}
	}
}
