namespace MdsApi
{
    /// <summary>
    /// Specifies a field-name that can be searched.
    /// </summary>
    public enum FieldNamesToSearch
    {
        /// <summary>
        /// Defines that the search should be performed on the property <b>Name</b>.
        /// </summary>
        Name = 1,

        /// <summary>
        /// Defines that the search should be performed on the property <b>Ticker</b>.
        /// </summary>
        Ticker = 2,

        /// <summary>
        /// Defines that the search should be performed on property <b>LocalExchangeID</b>.
        /// </summary>
        LocalExchangeID = 3,

        /// <summary>
        /// Defines that the search should be performed on property <b>ISIN</b>.
        /// </summary>
        ISIN = 4,

        /// <summary>
        /// Defines that the search should be performed on property <b>UniqueSymbolName</b>.
        /// </summary>
        UniqueSymbolName = 5,
    }
}
