/*
 * Holds a decimal as an int mantissa and a char exponent; IsUndefined uses ==, a reference test,
 * so only the Undef.APIUndefDecimal instance itself counts.
 */
using System;

namespace MdsApi
{
	[System.Serializable]
    public class DecimalStruct
	{
        public int Mantissa;
        public char Exponent;

        public DecimalStruct()
		{
            Mantissa = 0;
            Exponent = '\0';
		}

        public DecimalStruct(int mantissa, char exponent)
		{
			Mantissa = mantissa;
			Exponent = exponent;
		}

        public bool IsUndefined()
        {
          return this == Undef.APIUndefDecimal;
        }

	}
}
