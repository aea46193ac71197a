/*
 * Three mutable classes hold a calendar date, a time of day, and both together as plain int
 * fields. The parameterless constructor sets every field to -1. Each class converts to and from
 * DateTime, and to and from packed decimal integers, with dates as YYYYMMDD and times as HHMMSS;
 * the same digit arithmetic runs in both directions. Equality compares the fields one by one,
 * hashes come from the same fields, and IsUndefined compares against the matching value held in
 * Undef. DateTimeStruct validates by splitting itself into a DateStruct and a TimeStruct.
 */
using System;
using System.Text;

namespace MdsApi
{
    /// <summary>
    /// This date struct handles only a date
    /// </summary>
    [Serializable]
    public class DateStruct
    {
        /// <summary>
        /// Year
        /// </summary>
        public int Year;

        /// <summary>
        ///  Month
        /// </summary>
        public int Month;

        /// <summary>
        /// Day
        /// </summary>
        public int Day;

        public DateStruct()
        {
            // With -1 in each field, AsIntegerDate yields -10101, ToString gives "-0001--01--01"
            // and ToDateTime throws.
            Year = -1;
            Month = -1;
            Day = -1;
        }

        public DateStruct(int year, int month, int day)
        {
            Year = year;
            Month = month;
            Day = day;
        }

        public DateStruct(int iDate)
        {
            // Unpacks a YYYYMMDD integer by division with no range check. For example, 10203 gives
            // Year 1, Month (10203 - 10000) / 100 = 2 and Day 203 - 200 = 3, while 12345678 gives
            // Month 56 and Day 78.
            Year = iDate / 10000;
            Month = (iDate - Year * 10000) / 100;
            Day = iDate - Year * 10000 - Month * 100;
        }

        public static DateStruct FromDateTime(DateTime dt)
        {
            // Only the calendar fields are copied, so the time of day and the DateTimeKind of dt
            // are dropped.
            return new DateStruct(dt.Year, dt.Month, dt.Day);
        }

        public DateTime ToDateTime()
        {
            // Throws ArgumentOutOfRangeException when the fields do not form a real date, the -1
            // defaults included, so call IsValid first when unsure.
            return new DateTime(Year, Month, Day);
        }

        public int AsIntegerDate()
        {
            // This is the inverse of the int constructor: Year 1, Month 2, Day 3 packs to 10000 +
            // 200 + 3 = 10203.
            return Year * 10000 + Month * 100 + Day;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Fields are zero-padded, not range-checked, so Year 1, Month 2, Day 3 prints as
            // 0001-02-03.
            sb.AppendFormat("{0:0000}-{1:00}-{2:00}", Year, Month, Day);
            return sb.ToString();
        }

        /// <summary>
        /// Validates a date
        /// </summary>
        /// <returns>true, if a date is valid, false otherwise</returns>
        public bool IsValid()
        {
            try
            {
                // DateTime decides validity here, so month lengths and leap years are respected
                // and years outside 1 to 9999 fail; the object built is thrown away.
                new DateTime(Year, Month, Day);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check for undefined
        /// </summary>
        /// <returns>true, if a date is undefined, false otherwise</returns>
        public bool IsUndefined()
        {
            return Equals(Undef.APIUndefDate);
        }

        public override int GetHashCode()
        {
            // Hashing the packed integer means objects that Equals treats as equal always hash
            // alike.
            return AsIntegerDate().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The type test makes a null or non-DateStruct argument return false before the cast
            // runs.
            if (!(obj is DateStruct)) return false;
            return Equals((DateStruct)obj);
        }

        public bool Equals(DateStruct ds)
        {
            return Year == ds.Year && Month == ds.Month && Day == ds.Day;
        }
    }

    /// <summary>
    /// This time struct handles only a time
    /// </summary>
    [Serializable]
    public class TimeStruct
    {
        /// <summary>
        /// Hour
        /// </summary>
        public int Hour;

        /// <summary>
        ///  Minute
        /// </summary>
        public int Minute;

        /// <summary>
        /// Second.
        /// </summary>
        public int Second;

        public TimeStruct()
        {
            Hour = -1;
            Minute = -1;
            Second = -1;
        }

        public TimeStruct(int hour, int minute, int second)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        public TimeStruct(int iTime)
        {
            // This is the same unpacking as for dates: 93005 gives Hour 9, Minute (93005 - 90000)
            // / 100 = 30 and Second 5.
            Hour = iTime / 10000;
            Minute = (iTime - Hour * 10000) / 100;
            Second = iTime - Hour * 10000 - Minute * 100;
        }

        /// <summary>
        /// Factory method to convert from a .NET Framework DateTime
        /// </summary>
        public static TimeStruct FromDateTime(DateTime dt)
        {
            // Milliseconds and smaller parts of dt are lost.
            return new TimeStruct(dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Creates a timestamp out a C# object
        /// </summary>
        public DateTime ToDateTime()
        {
            // The date part is fixed at 1 January of year 1, so only the time of day carries
            // meaning, and out-of-range fields throw.
            return new DateTime(1, 1, 1, Hour, Minute, Second);
        }

        public int AsIntegerTime()
        {
            return Hour * 10000 + Minute * 100 + Second;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0:00}:{1:00}:{2:00}", Hour, Minute, Second);
            return sb.ToString();
        }

        /// <summary>
        /// Validates a time
        /// </summary>
        /// <returns>true, if a time is valid, false otherwise</returns>
        public bool IsValid()
        {
            // Ranges are checked directly rather than through DateTime, so a Second of 60 counts
            // as invalid.
            return Hour >= 0 && Hour <= 23 && Minute >= 0 && Minute <= 59 && Second >= 0 && Second <= 59;
        }

        /// <summary>
        /// Check for undefined
        /// </summary>
        /// <returns>true, if a time is undefined, false otherwise</returns>
        public bool IsUndefined()
        {
            return Equals(Undef.APIUndefTime);
        }

        public override int GetHashCode()
        {
            return AsIntegerTime().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is TimeStruct)) return false;
            return Equals((TimeStruct)obj);
        }

        public bool Equals(TimeStruct ts)
        {
            return Hour == ts.Hour && Minute == ts.Minute && Second == ts.Second;
        }
    }

    /// <summary>
    /// This time struct handles time and date
    /// </summary>
    [Serializable]
    public class DateTimeStruct
    {
        /// <summary>
        /// Year
        /// </summary>
        public int Year;

        /// <summary>
        ///  Month
        /// </summary>
        public int Month;

        /// <summary>
        /// Day
        /// </summary>
        public int Day;

        /// <summary>
        /// Hour
        /// </summary>
        public int Hour;

        /// <summary>
        ///  Minute
        /// </summary>
        public int Minute;

        /// <summary>
        /// Second.
        /// </summary>
        public int Second;

        public DateTimeStruct()
        {
            Year = -1;
            Month = -1;
            Day = -1;
            Hour = -1;
            Minute = -1;
            Second = -1;
        }

        public DateTimeStruct(int year, int month, int day, int hour, int minute, int second)
        {
            Year = year;
            Month = month;
            Day = day;
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        public DateTimeStruct(int iDate, int iTime)
        {
            // The two packed arguments are unpacked independently, using the same date and time
            // arithmetic as the single-value constructors.
            Year = iDate / 10000;
            Month = (iDate - Year * 10000) / 100;
            Day = iDate - Year * 10000 - Month * 100;
            Hour = iTime / 10000;
            Minute = (iTime - Hour * 10000) / 100;
            Second = iTime - Hour * 10000 - Minute * 100;
        }

        public static DateTimeStruct FromDateTime(DateTime dt)
        {
            return new DateTimeStruct(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        public DateTime ToDateTime()
        {
            return new DateTime(Year, Month, Day, Hour, Minute, Second);
        }

        public int AsIntegerDate()
        {
            return Year * 10000 + Month * 100 + Day;
        }

        public int AsIntegerTime()
        {
            return Hour * 10000 + Minute * 100 + Second;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0:0000}-{1:00}-{2:00}T{3:00}:{4:00}:{5:00}", Year, Month, Day, Hour, Minute, Second);
            return sb.ToString();
        }

        public DateStruct GetDate()
        {
            return new DateStruct(Year, Month, Day);
        }

        public TimeStruct GetTime()
        {
            return new TimeStruct(Hour, Minute, Second);
        }

        /// <summary>
        /// Validates the date and time
        /// </summary>
        public bool IsValid()
        {
            // Temporary DateStruct and TimeStruct copies are built so that both validation rules
            // apply unchanged.
            return GetDate().IsValid() && GetTime().IsValid();
        }

        /// <summary>
        /// Check for undefined
        /// </summary>
        /// <returns>true, if a datetime is undefined, false otherwise</returns>
        public bool IsUndefined()
        {
            return Equals(Undef.APIUndefDateTime);
        }

        public override int GetHashCode()
        {
            StringBuilder sb = new StringBuilder();
            // The fields are joined as decimal text with no separator. Equal objects therefore
            // always hash alike, but different field sets can give the same string: Month 1 with
            // Day 11 and Month 11 with Day 1 both yield "111" in the middle.
            sb.Append(Year).Append(Month).Append(Day).Append(Hour).Append(Minute).Append(Second);
            string str = sb.ToString();
            return str.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is DateTimeStruct)) return false;
            return Equals((DateTimeStruct)obj);
        }

        public bool Equals(DateTimeStruct ds)
        {
            return Year == ds.Year && Month == ds.Month && Day == ds.Day && Hour == ds.Hour && Minute == ds.Minute && Second == ds.Second;
        }
    }
}
