/*
 * Sentinels that ValueInteger, ValueInt64, ValueFloat, ValueDouble and ValueDecimal compare
 * against in IsUndefined; minimum integers and negative infinity mark missing numbers, and the
 * date, time and decimal entries are default-constructed structs.
 */
using System;

namespace MdsApi
{
	public static class Undef
	{
		public static readonly float			APIUndefFloat		= float.NegativeInfinity;
		public static readonly double			APIUndefDouble		= double.NegativeInfinity;
		
		public static readonly Int32			APIUndefInt			= Int32.MinValue;
		public static readonly Int64			APIUndefInt64		= Int64.MinValue;
		
		public static readonly DateStruct		APIUndefDate		= new DateStruct();
		
		public static readonly DateTimeStruct	APIUndefDateTime	= new DateTimeStruct();
		
		public static readonly TimeStruct		APIUndefTime		= new TimeStruct();
		
		public static readonly DecimalStruct	APIUndefDecimal		= new DecimalStruct();		
	}
}
