namespace MdsApi
{
    /// <summary>
    /// Defines the type of data stored in an IValue.
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Defines a flag.
        /// </summary>
        Flag = 0,

        /// <summary>
        /// Defines a character.
        /// </summary>
        Char = 1,

        /// <summary>
        /// Defines a boolean.
        /// </summary>
        Boolean = 2,

        /// <summary>
        /// Defines a 16 Bit Integer.
        /// </summary>
        Int16 = 3,

        /// <summary>
        /// Defines a 32 Bit Integer.
        /// </summary>
        Int32 = 4,

        /// <summary>
        /// Defines a 64 Bit Integer.
        /// </summary>
        Int64 = 5,

        /// <summary>
        /// Defines a float.
        /// </summary>
        Float = 6,

        /// <summary>
        /// Defines a double.
        /// </summary>
        Double = 7,

        /// <summary>
        /// Defines a date/time.
        /// </summary>
        DateTime = 8,

        /// <summary>
        /// Defines a date.
        /// </summary>
        Date = 9,

        /// <summary>
        /// Defines a time.
        /// </summary>
        Time = 10,

        /// <summary>
        /// Defines a decimal 16.
        /// </summary>
        Decimal16 = 11,

        /// <summary>
        /// Defines a decimal 32.
        /// </summary>
        Decimal32 = 12,

        /// <summary>
        /// Defines a decimal 64.
        /// </summary>
        Decimal64 = 13,

        /// <summary>
        /// Defines a string.
        /// </summary>
        String = 16,

        /// <summary>
        /// Defines an unspecified binary large object.
        /// </summary>
        BLOB = 17,

        /// <summary>
        /// Defines this IValue as a folder.
        /// </summary>
        Folder = 21,

        /// <summary>
        /// Defines that the type of value is unknown.
        /// </summary>
        Unknown = 32,
    }
}
