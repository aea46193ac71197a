namespace MdsApi
{
    /// <summary>
    /// The IValue interface defines a variant value.
    /// </summary>
    internal interface IValue
    {
        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        FieldType Type
        {
            get;
        }

        /// <summary>
        /// Gets the size of the value.
        /// </summary>
        int Size
        {
            get;
        }

        /// <summary>
        /// Gets the boolean value.
        /// </summary>
        /// <returns>The value as boolean.</returns>
        bool AsBoolean();

        /// <summary>
        /// Gets the integer value.
        /// </summary>
        /// <returns>The value as integer.</returns>
        int AsInteger();

        /// <summary>
        /// Gets the 64-bit integer value.
        /// </summary>
        /// <returns>The value as 64-bit integer.</returns>
        long AsInt64();

        /// <summary>
        /// Gets the string value.
        /// </summary>
        /// <returns>The value as string.</returns>
        string AsString();

        /// <summary>
        /// Gets the BLOB value.
        /// </summary>
        /// <returns>The value as BLOB.</returns>
        byte[] AsBlob();

        /// <summary>
        /// Gets the double value.
        /// </summary>
        /// <returns>The value as double.</returns>
        double AsDouble();

        /// <summary>
        /// Gets the float value.
        /// </summary>
        /// <returns>The value as float.</returns>
        float AsFloat();

        /// <summary>
        /// Gets the date part of the value.
        /// </summary>
        /// <returns>The value as DateStruct.</returns>
        DateStruct AsDate();

        /// <summary>
        /// Gets the time part of the value.
        /// </summary>
        /// <returns>The value as TimeStruct.</returns>
        TimeStruct AsTime();

        /// <summary>
        /// Gets the datetime value.
        /// </summary>
        /// <returns>The value as DateTimeStruct.</returns>
        DateTimeStruct AsDateTime();

        /// <summary>
        /// Gets the decimal value.
        /// </summary>
        /// <returns>The value as DecimalStruct.</returns>
        DecimalStruct AsDecimal();

        /// <summary>
        /// Determines whether the given IValue is undefined.
        /// </summary>
        /// <returns>true if the given IValue is undefined; otherwise false.</returns>
        bool IsUndefined();
    }
}
