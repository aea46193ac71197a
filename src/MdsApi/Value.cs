/*
 * Models a typed field value: BaseValue answers every accessor with a neutral default (false, 0,
 * an empty string, null or a default struct) and reports itself undefined, and each subclass
 * records its FieldType in its constructor and overrides only the accessors that fit it. Asking
 * for the wrong type therefore returns the default instead of throwing. Every subclass that
 * overrides Equals requires the same concrete class, so ValueInteger(1) and ValueInt64(1) are
 * unequal, and its GetHashCode is built from the same fields Equals compares.
 */
using System;

namespace MdsApi
{
	/// <summary>
	/// These are the data types allowed to transport their values in the messaging system.
	/// </summary>
	[Serializable]
	internal class BaseValue : IValue
	{
		virtual public bool AsBoolean()
		{
			return false;
		}

		virtual public int AsInteger()
		{
			return 0;
		}

		virtual public Int64 AsInt64()
		{
			return 0;
		}

		virtual public String AsString()
		{
			return "";
		}

		virtual public byte[] AsBlob()
		{
			return null;
		}

		virtual public double AsDouble()
		{
			return 0.0;
		}

		virtual public float AsFloat()
		{
			return 0;
		}

		virtual public DateStruct AsDate()
		{
			return new DateStruct();
		}

		virtual public TimeStruct AsTime()
		{
			return new TimeStruct();
		}

		virtual public DateTimeStruct AsDateTime()
		{
			return new DateTimeStruct();
		}

		virtual public DecimalStruct AsDecimal()
		{
			return new DecimalStruct();
		}

		/// <summary>
		/// The base reports undefined, so DummyValue, which doesn't override this, always counts as
		/// undefined.
		/// </summary>
		virtual public bool IsUndefined()
		{
			return true;
		}

		public FieldType Type
		{
			get
			{
				return valueType;
			}
		}

		/// <summary>
		/// Only ValueBlob overrides this, returning its byte count; every other value reports 0.
		/// </summary>
		virtual public int Size
		{
			get
			{
				return 0;
			}
		}
		

		/// <summary>
		/// Each subclass constructor assigns this; Type only reads it back.
		/// </summary>
		protected FieldType valueType;
	}

	/// <summary>
	/// Dummy value to use when a default constructed Value is required in IMessageItem interfaces
	/// </summary>
	[Serializable]
	internal class DummyValue : BaseValue
	{
		public DummyValue()
		{
			// Stands for a missing value: Unknown type, every accessor at its default, and
			// IsUndefined true.
			valueType = FieldType.Unknown;
		}
	}

	/// <summary>
	/// Class for type Type::Boolean value.
	/// </summary>
	[Serializable]
	internal class ValueBoolean : BaseValue
	{
		private bool theValue;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueBoolean( bool val )
		{
			theValue = val;
			valueType = FieldType.Boolean;
		}

		// overridden methods
		public override bool AsBoolean()
		{
			return theValue;
		}
		
		public override string AsString()
		{
			// Lowercase text, unlike bool.ToString, which gives True or False.
			return theValue ? "true" : "false";
		}

		public override bool IsUndefined()
		{
			// Both true and false are real values, so a Boolean is never undefined.
			return false;
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueBoolean ) )
				return false;

			if ( AsBoolean() == ( (ValueBoolean)obj ).AsBoolean() )
				return true;

			return false;
		}
	}

	/// <summary>
	/// Class for type Type::Int32 value.
	/// </summary>
	[Serializable]
	internal class ValueInteger : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueInteger( Int32 val ) 
		{
			theValue = val;
			valueType = FieldType.Int32;
		}

		// overridden methods
		public override int AsInteger()
		{
			return theValue;
		}

		public override string AsString()
		{
			return theValue.ToString();
		}

		public override bool IsUndefined()
		{
			// Int32.MinValue is the sentinel, so a genuine Int32.MinValue cannot be told apart
			// from a missing value.
			return Undef.APIUndefInt == theValue;
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueInteger ) )
				return false;

			if ( AsInteger() == ( (ValueInteger)obj ).AsInteger() )
				return true;
			
			return false;
		}

		protected int theValue;
	}

	/// <summary>
	/// Class for type Type::Int64 value.
	/// </summary>
	[Serializable]
	internal class ValueInt64 : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueInt64( Int64 val ) 
		{
			theValue = val;
			valueType = FieldType.Int64;
		}

		// overridden methods
		public override Int64 AsInt64()
		{
			return theValue;
		}

		public override string AsString()
		{
			return theValue.ToString();
		}

		public override bool IsUndefined()
		{
			// As with Int32, Int64.MinValue itself reads as undefined.
			return Undef.APIUndefInt64 == theValue;
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueInt64 ) )
				return false;

			if ( AsInt64() == ( (ValueInt64)obj ).AsInt64() )
				return true;
			
			return false;
		}

		protected Int64 theValue;
	}

	/// <summary>
	/// Class for type Type::Double value.
	/// </summary>
	[Serializable]
	internal class ValueDouble : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueDouble( double val ) 
		{
			theValue = val;
			valueType = FieldType.Double;
		}

		// overridden methods
		public override double AsDouble()
		{
			return theValue;
		}

		public override string AsString()
		{
			return theValue.ToString();
		}

		public override bool IsUndefined()
		{
			// Only negative infinity counts as undefined; NaN compares unequal to it, so a NaN
			// value reports as defined.
			return Undef.APIUndefDouble == theValue;
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueDouble ) )
				return false;

			// Uses ==, under which NaN equals nothing, so a ValueDouble holding NaN is not even
			// equal to itself.
			if ( AsDouble() == ( (ValueDouble)obj ).AsDouble() )
				return true;
			
			return false;
		}
		
		protected double theValue;
	}

	/// <summary>
	/// Class for type Type::Float value.
	/// </summary>
	[Serializable]
	internal class ValueFloat : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueFloat( float val ) 
		{
			theValue = val;
			valueType = FieldType.Float;
		}

		// overridden methods
		public override float AsFloat()
		{
			return theValue;
		}

		public override string AsString()
		{
			return theValue.ToString();
		}

		public override bool IsUndefined()
		{
			return Undef.APIUndefFloat == theValue;
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueFloat ) )
				return false;

			// Same == comparison as ValueDouble, with the same NaN behaviour.
			if ( AsFloat() == ( (ValueFloat)obj ).AsFloat() )
				return true;
			
			return false;
		}
		
		protected float theValue;
	}

	/// <summary>
	/// Class for type Type::String value.
	/// </summary>
	[Serializable]
	internal class ValueString : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueString( String val ) 
		{
			this.theValue = val;
			valueType = FieldType.String;
		}

		// overridden methods
		public override String AsString()
		{
			return theValue;
		}

		public override bool IsUndefined()
		{
			// Any string, including an empty one, counts as defined.
			return false;
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueString ) )
				return false;

			// String == compares contents, so two separately built equal strings match.
			if ( AsString() == ( (ValueString)obj ).AsString() )
				return true;
			
			return false;
		}

		protected string theValue;
	}

	/// <summary>
	/// Class for type Type::Blob value.
	/// </summary>
	[Serializable]
	internal class ValueBlob : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueBlob( byte[] val ) 
		{
			theValue = val;
			valueType = FieldType.BLOB;
		}

		// overridden methods
		public override byte[] AsBlob()
		{
			return theValue;
		}

		public override bool IsUndefined()
		{
			return false;
		}

		public override int GetHashCode()
		{
			// Hashes the array's contents rather than its reference, so equal byte arrays in
			// different instances hash alike, in line with the element-wise Equals.
			return System.Collections.StructuralComparisons.StructuralEqualityComparer.GetHashCode( theValue );
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueBlob ) )
				return false;

			return Equals( ( (ValueBlob)obj ).AsBlob() );
		}

		public bool Equals( byte[] blob )
		{
			// Compares lengths first, then byte by byte, returning false at the first difference;
			// two empty arrays are equal.
			if ( theValue.Length != blob.Length )
				return false;

			for ( int i = 0; i < theValue.Length; i++ )
			{
				if ( theValue[i] != blob[i] )
					return false;
			}

			return true;
		}

		public override int Size
		{
			get
			{
				return theValue.Length;
			}
		}

		protected byte[] theValue;
	}

	/// <summary>
	/// Class for type Type::Flag value.
	/// </summary>
	[Serializable]
	internal class ValueFlag : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueFlag() 
		{
			valueType = FieldType.Flag;
		}
		
		// overridden methods
		public override bool AsBoolean()
		{
			// A Flag has no payload and its presence is the value, so AsBoolean is always true,
			// every ValueFlag equals every other, and all share one hash code.
			return true;
		}

		public override string AsString()
		{
			return "true";
		}

		public override bool IsUndefined()
		{
			return false;
		}

		public override int GetHashCode()
		{
			return true.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueFlag ) )
				return false;

			if ( AsBoolean() == ( (ValueFlag)obj ).AsBoolean()	)
				return true;
			
			return false;
		}
	}

	/// <summary>
	/// Class for type Type::Date value.
	/// </summary>
	[Serializable]
	internal class ValueDate : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueDate( DateStruct date )
		{
			theValue = date;
			valueType = FieldType.Date;
		}

		// overridden methods
		public override String AsString()
		{
			return theValue.ToString();
		}

		public override DateStruct AsDate()
		{
			return theValue;
		}

		public override int AsInteger()
		{
			return theValue.AsIntegerDate();
		}

		public override bool IsUndefined()
		{
			// Undefined-ness is decided by the struct itself, not by a sentinel in Undef.
			return theValue.IsUndefined();
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueDate ) )
				return false;

			if ( AsDate().Equals( ( (ValueDate)obj ).AsDate() ) )
				return true;
			
			return false;
		}

		private DateStruct theValue;
	}

	/// <summary>
	/// Class for type Type::Time value.
	/// </summary>
	[Serializable]
	internal class ValueTime : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueTime( TimeStruct time )
		{
			theValue = time;
			valueType = FieldType.Time;
		}

		// overridden methods
		public override String AsString()
		{
			return theValue.ToString();
		}

		public override TimeStruct AsTime()
		{
			return theValue;
		}

		public override int AsInteger()
		{
			return theValue.AsIntegerTime();
		}

		public override bool IsUndefined()
		{
			return theValue.IsUndefined();
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueTime ) )
				return false;

			if ( AsTime().Equals( ( (ValueTime)obj ).AsTime() ) )
				return true;
			
			return false;
		}

		private TimeStruct theValue;
	}

	/// <summary>
	/// Class for type Type::DateTime value.
	/// </summary>
	[Serializable]
	internal class ValueDateTime : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueDateTime( DateTimeStruct dts )
		{
			theValue = dts;
			valueType = FieldType.DateTime;
		}

		// overridden methods
		public override String AsString()
		{
			return theValue.ToString();
		}
		
		public override DateStruct AsDate()
		{
			// AsDate and AsTime split the stored date-time into day and clock parts by copying its
			// components, while AsInteger is not overridden here and stays 0.
			return new DateStruct( theValue.Year, theValue.Month, theValue.Day );
		}

		public override TimeStruct AsTime()
		{
			return new TimeStruct( theValue.Hour, theValue.Minute, theValue.Second );
		}

		public override DateTimeStruct AsDateTime()
		{
			return theValue;
		}

		public override bool IsUndefined()
		{
			return theValue.IsUndefined();
		}

		public override int GetHashCode()
		{
			return theValue.GetHashCode();
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueDateTime ) )
				return false;

			if ( AsDateTime().Equals( ( (ValueDateTime)obj ).AsDateTime() ) )
				return true;
			
			return false;
		}
	
		private DateTimeStruct theValue;
	}

	/// <summary>
	/// Class for type Type::Decimal value.
	/// </summary>
	[Serializable]
	internal class ValueDecimal : BaseValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueDecimal( int mantissa, char exponent ) 
		{
			// Mantissa and exponent are kept as given and never normalized, which is why Equals
			// and the hash work on the raw pair.
			theValue = new DecimalStruct( mantissa, exponent );
			valueType = FieldType.Decimal32;
		}
		
		// overridden methods
		public override double AsDouble()
		{
			// The exponent is the wire's one signed byte, so (char)0xFE stands for -2.
			if ( (sbyte) theValue.Exponent > 0 )
				return theValue.Mantissa * Math.Pow( 10, (sbyte) theValue.Exponent );
			
			// Positive exponents multiply and all others divide by a positive power of ten:
			// mantissa 1500 with exponent -3 gives 1500 / 1000 = 1.5, mantissa 7 with exponent 2
			// gives 700, and exponent 0 divides by 1.
			return theValue.Mantissa / Math.Pow( 10, -(sbyte) theValue.Exponent );
		}

		public override DecimalStruct AsDecimal()
		{
			return theValue;
		}

		public override String AsString()
		{
			// The text comes from the double conversion, so it follows the current culture's
			// number format.
			return AsDouble().ToString();
		}

		public override bool IsUndefined()
		{
			return Undef.APIUndefDecimal == theValue;
		}

		public override int GetHashCode()
		{
			// XORs the mantissa with the exponent's character code, the same two fields Equals
			// compares.
			return theValue.Mantissa ^ theValue.Exponent;
		}

		public override bool Equals( Object obj ) 
		{
			if ( !( obj is ValueDecimal ) )
				return false;

			DecimalStruct other = ( (ValueDecimal)obj ).AsDecimal();
			// Compares the raw fields, so 15 with exponent -1 and 150 with exponent -2 are unequal
			// although AsDouble gives 1.5 for both.
			if ( theValue.Mantissa == other.Mantissa && theValue.Exponent == other.Exponent )
				return true;
			
			return false;
		}

		private DecimalStruct theValue;
	}
}
