using System;

namespace MdsApi
{
    /// <summary>
    /// ValueType specifies the type of notation, which is used by the string value in BasicData.Value.
    /// </summary>
    public enum ValueType
    {
        Unknown = 0,
        Decimal = 1,
        HalfsInDecimals = 2,
        QuarterInDecimals = 3,
        v8thInDecimals = 4,
        v16thInDecimals = 5,
        v32ndInDecimals = 6,
        v32ndWithHalfsInDecimals = 7,
        v32ndWithQuarterInDecimals = 8,
        v64thInDecimals = 9,
        v64thWithHalfsInDecimals = 10,
        v128thsInDecimals = 11,
        v256thsInDecimals = 12
    }
}
