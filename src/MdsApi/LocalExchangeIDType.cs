namespace MdsApi
{
    /// <summary>
    /// Types of the local exchange ID.
    /// </summary>
    public enum LocalExchangeIDType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// WKNAT (Kursliste)
        /// </summary>
        WKNAT = 1,

        /// <summary>
        /// WKN (Valoren)
        /// </summary>
        WKN = 2,

        /// <summary>
        /// CUSIP
        /// </summary>
        CUSIP = 3,

        /// <summary>
        /// SEDOL
        /// </summary>
        SEDOL = 4,

        /// <summary>
        /// VALOR (Warrant.Info)
        /// </summary>
        VALOR = 5,

        /// <summary>
        /// French Short Name Coding System
        /// </summary>
        SICOVAM = 6,
    }
}
