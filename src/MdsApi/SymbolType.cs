using System;

namespace MdsApi
{
    /// <summary>
    /// SymbolType specifies the type of asset class of the symbol.
    /// </summary>
    public enum SymbolType
    {
        Unknown = -1,
        Other = 100,
        Bond = 101,
        MutualFund = 102,
        Stock = 103,
        Future = 104,
        Index = 105,
        InterestRate = 106,
        Right = 107,
        Warrant = 108,
        Currency = 109,
        Option = 110,
        PutOption = 111,
        CallOption = 112,
        Certificate = 113,
        FutureSpread = 114,
        CallOptionSpread = 115,
        PutOptionSpread = 116,
    }
}
