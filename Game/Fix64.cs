global using Pathfinding;

using System;

namespace Pathfinding
{
    /// <summary>
    /// Signed 64-bit fixed-point number with 32 integer and 32 fraction bits (Q31.32), the battle
    /// logic's number type. Everything inside works on integers only, so every client computes the
    /// same bits on any processor; float and double appear only in the casts from and to them.
    /// Integer casts (int)/(long) take the floor, like an arithmetic shift of the raw value.
    /// Products round down and quotients toward zero; both saturate at MinValue/MaxValue, while
    /// + and - wrap. Sin and Cos read SinLut, which ToolkitBaseMathFix64Manager fills from
    /// SinLut.txt (data/SinLut.txt, copied to the persistent data path).
    /// </summary>
    [Serializable]
    public partial struct Fix64 : IEquatable<Fix64>, IComparable<Fix64>, IComparable
    {
        private const int FRACTION_BITS = 32;
        private const long ONE_RAW = 1L << FRACTION_BITS;
        private const long FRACTION_MASK = ONE_RAW - 1;

        /// <summary>
        /// Steps in the quarter wave that SinLut covers: SinLut[i] is sin(i * (PI / 2) / SIN_LUT_STEPS)
        /// as a raw value, so the table holds SIN_LUT_STEPS + 1 entries, the last one being 1.
        /// </summary>
        public const int SIN_LUT_STEPS = 4096;
        public const int SIN_LUT_SIZE = SIN_LUT_STEPS + 1;

        private const long PI_RAW = 13493037705L;
        private const long TWO_PI_RAW = 26986075409L;
        private const long HALF_PI_RAW = 6746518852L;
        private const long DEG_TO_RAD_RAW = 74961321L;
        /// <summary>SIN_LUT_STEPS / (PI / 2), raw: turns an angle in a quarter into a table position.</summary>
        private const long LUT_POSITION_SCALE_RAW = 11199533475044L;

        /// <summary>The sine table, raw values; filled from SinLut.txt at start.</summary>
        public static long[] SinLut = new long[SIN_LUT_SIZE];

        public static readonly Fix64 Zero = new Fix64(0L);
        public static readonly Fix64 One = new Fix64(ONE_RAW);
        public static readonly Fix64 Half = new Fix64(ONE_RAW >> 1);
        public static readonly Fix64 MaxValue = new Fix64(long.MaxValue);
        public static readonly Fix64 MinValue = new Fix64(long.MinValue);
        public static readonly Fix64 Pi = new Fix64(PI_RAW);
        public static readonly Fix64 PiTimes2 = new Fix64(TWO_PI_RAW);
        public static readonly Fix64 PiOver2 = new Fix64(HALF_PI_RAW);
        /// <summary>PI / 180: multiply degrees by this to get radians.</summary>
        public static readonly Fix64 Deg2Rad = new Fix64(DEG_TO_RAD_RAW);

        private readonly long mb_lRaw;

        private Fix64(long lRaw)
        {
            mb_lRaw = lRaw;
        }

        /// <summary>The underlying Q31.32 value.</summary>
        public long RawValue
        {
            get { return mb_lRaw; }
        }

        public static Fix64 FromRaw(long lRaw)
        {
            return new Fix64(lRaw);
        }

        /// <summary>
        /// iNum / iDen, truncated toward zero; config values use it for hundredths: Create(250, 100) is 2.5.
        /// </summary>
        public static Fix64 Create(int iNum, int iDen)
        {
            return (Fix64)iNum / (Fix64)iDen;
        }

        /// <summary>
        /// Parses decimal text such as "12", "-0.25" or "+3.5" with integer arithmetic only, rounding
        /// the fraction to the nearest raw step. Throws FormatException on anything else and
        /// OverflowException when the integer part does not fit in 31 bits.
        /// </summary>
        public static Fix64 Parse(string sText)
        {
            if (sText == null)
            {
                throw new ArgumentNullException("sText");
            }
            string sTrimmed = sText.Trim();
            int iPos = 0;
            bool bNegative = false;
            if (iPos < sTrimmed.Length && (sTrimmed[iPos] == '-' || sTrimmed[iPos] == '+'))
            {
                bNegative = sTrimmed[iPos] == '-';
                iPos++;
            }
            ulong ulInteger = 0;
            int iIntDigits = 0;
            while (iPos < sTrimmed.Length && sTrimmed[iPos] >= '0' && sTrimmed[iPos] <= '9')
            {
                ulInteger = ulInteger * 10 + (ulong)(sTrimmed[iPos] - '0');
                if (ulInteger > 0x80000000UL)
                {
                    throw new OverflowException("Fix64.Parse: value out of range: " + sText);
                }
                iPos++;
                iIntDigits++;
            }
            // Up to 18 fraction digits are kept; later ones are below the raw step and are dropped.
            ulong ulFraction = 0;
            ulong ulScale = 1;
            int iFracDigits = 0;
            if (iPos < sTrimmed.Length && sTrimmed[iPos] == '.')
            {
                iPos++;
                while (iPos < sTrimmed.Length && sTrimmed[iPos] >= '0' && sTrimmed[iPos] <= '9')
                {
                    if (iFracDigits < 18)
                    {
                        ulFraction = ulFraction * 10 + (ulong)(sTrimmed[iPos] - '0');
                        ulScale *= 10;
                    }
                    iPos++;
                    iFracDigits++;
                }
            }
            if (iPos != sTrimmed.Length || iIntDigits + iFracDigits == 0)
            {
                throw new FormatException("Fix64.Parse: not a decimal number: " + sText);
            }
            // Long division of the fraction by its scale gives 33 bits: 32 fraction bits and one
            // more to round with.
            ulong ulBits = 0;
            for (int i = 0; i < FRACTION_BITS + 1; i++)
            {
                ulFraction <<= 1;
                ulBits <<= 1;
                if (ulFraction >= ulScale)
                {
                    ulFraction -= ulScale;
                    ulBits |= 1;
                }
            }
            ulBits = (ulBits + 1) >> 1;
            ulong ulMagnitude = (ulInteger << FRACTION_BITS) + ulBits;
            if (bNegative)
            {
                if (ulMagnitude > 0x8000000000000000UL)
                {
                    throw new OverflowException("Fix64.Parse: value out of range: " + sText);
                }
                return new Fix64((long)(0UL - ulMagnitude));
            }
            if (ulMagnitude > (ulong)long.MaxValue)
            {
                throw new OverflowException("Fix64.Parse: value out of range: " + sText);
            }
            return new Fix64((long)ulMagnitude);
        }

        public static Fix64 Min(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw < b.mb_lRaw ? a : b;
        }

        public static Fix64 Max(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw > b.mb_lRaw ? a : b;
        }

        public static Fix64 Abs(Fix64 a)
        {
            if (a.mb_lRaw == long.MinValue)
            {
                return MaxValue;
            }
            return new Fix64(a.mb_lRaw < 0 ? -a.mb_lRaw : a.mb_lRaw);
        }

        /// <summary>Largest whole number not above the value.</summary>
        public static Fix64 Floor(Fix64 a)
        {
            return new Fix64(a.mb_lRaw & ~FRACTION_MASK);
        }

        /// <summary>Nearest whole number; halves go to the even neighbour, as Math.Round does.</summary>
        public static Fix64 Round(Fix64 a)
        {
            long lFraction = a.mb_lRaw & FRACTION_MASK;
            Fix64 vFloor = Floor(a);
            if (lFraction < (ONE_RAW >> 1))
            {
                return vFloor;
            }
            if (lFraction > (ONE_RAW >> 1))
            {
                return vFloor + One;
            }
            return (vFloor.mb_lRaw & ONE_RAW) == 0 ? vFloor : vFloor + One;
        }

        /// <summary>
        /// Product without the overflow check of operator *; the result wraps when it does not fit.
        /// </summary>
        public static Fix64 FastMul(Fix64 a, Fix64 b)
        {
            long lAHi = a.mb_lRaw >> FRACTION_BITS;
            long lBHi = b.mb_lRaw >> FRACTION_BITS;
            ulong ulALo = (ulong)(a.mb_lRaw & FRACTION_MASK);
            ulong ulBLo = (ulong)(b.mb_lRaw & FRACTION_MASK);
            long lResult = unchecked((lAHi * lBHi << FRACTION_BITS) + lAHi * (long)ulBLo + (long)ulALo * lBHi
                + (long)((ulALo * ulBLo) >> FRACTION_BITS));
            return new Fix64(lResult);
        }

        /// <summary>Square root, truncated; negative input throws ArgumentOutOfRangeException.</summary>
        public static Fix64 Sqrt(Fix64 a)
        {
            if (a.mb_lRaw < 0)
            {
                throw new ArgumentOutOfRangeException("a", "Fix64.Sqrt of a negative number");
            }
            // Digit-by-digit root of raw * 2^32 (96 bits), two bits per step: 32 steps over the raw
            // value, then 16 over the zero bits appended below it.
            ulong ulValue = (ulong)a.mb_lRaw;
            ulong ulRoot = 0;
            ulong ulRemainder = 0;
            for (int i = 0; i < 48; i++)
            {
                ulong ulPair = i < 32 ? (ulValue >> (62 - 2 * i)) & 3UL : 0UL;
                ulRemainder = (ulRemainder << 2) | ulPair;
                ulong ulTrial = (ulRoot << 2) | 1UL;
                if (ulRemainder >= ulTrial)
                {
                    ulRemainder -= ulTrial;
                    ulRoot = (ulRoot << 1) | 1UL;
                }
                else
                {
                    ulRoot <<= 1;
                }
            }
            return new Fix64((long)ulRoot);
        }

        /// <summary>Sine of an angle in radians, interpolated linearly between SinLut entries.</summary>
        public static Fix64 Sin(Fix64 fRadians)
        {
            long lAngle = fRadians.mb_lRaw % TWO_PI_RAW;
            if (lAngle < 0)
            {
                lAngle += TWO_PI_RAW;
            }
            bool bNegative = false;
            if (lAngle >= PI_RAW)
            {
                lAngle -= PI_RAW;
                bNegative = true;
            }
            if (lAngle > HALF_PI_RAW)
            {
                lAngle = PI_RAW - lAngle;
            }
            long lPosition = FastMul(new Fix64(lAngle), new Fix64(LUT_POSITION_SCALE_RAW)).mb_lRaw;
            int iIndex = (int)(lPosition >> FRACTION_BITS);
            long lValue;
            if (iIndex >= SIN_LUT_STEPS)
            {
                lValue = SinLut[SIN_LUT_STEPS];
            }
            else
            {
                long lLow = SinLut[iIndex];
                long lHigh = SinLut[iIndex + 1];
                Fix64 fStep = FastMul(new Fix64(lHigh - lLow), new Fix64(lPosition & FRACTION_MASK));
                lValue = lLow + fStep.mb_lRaw;
            }
            return new Fix64(bNegative ? -lValue : lValue);
        }

        /// <summary>Cosine of an angle in radians.</summary>
        public static Fix64 Cos(Fix64 fRadians)
        {
            long lAngle = fRadians.mb_lRaw % TWO_PI_RAW;
            return Sin(new Fix64(lAngle + HALF_PI_RAW));
        }

        // ---- operators ----

        public static Fix64 operator +(Fix64 a, Fix64 b)
        {
            return new Fix64(unchecked(a.mb_lRaw + b.mb_lRaw));
        }

        public static Fix64 operator -(Fix64 a, Fix64 b)
        {
            return new Fix64(unchecked(a.mb_lRaw - b.mb_lRaw));
        }

        public static Fix64 operator -(Fix64 a)
        {
            return a.mb_lRaw == long.MinValue ? MaxValue : new Fix64(-a.mb_lRaw);
        }

        /// <summary>Exact product, floored to the raw step; saturates when it does not fit.</summary>
        public static Fix64 operator *(Fix64 a, Fix64 b)
        {
            bool bNegative = (a.mb_lRaw < 0) != (b.mb_lRaw < 0);
            ulong ulA = a.mb_lRaw < 0 ? 0UL - (ulong)a.mb_lRaw : (ulong)a.mb_lRaw;
            ulong ulB = b.mb_lRaw < 0 ? 0UL - (ulong)b.mb_lRaw : (ulong)b.mb_lRaw;
            // 128-bit product of the magnitudes from 32-bit halves.
            ulong ulA1 = ulA >> FRACTION_BITS, ulA0 = ulA & (ulong)FRACTION_MASK;
            ulong ulB1 = ulB >> FRACTION_BITS, ulB0 = ulB & (ulong)FRACTION_MASK;
            ulong ulP00 = ulA0 * ulB0;
            ulong ulP01 = ulA0 * ulB1;
            ulong ulP10 = ulA1 * ulB0;
            ulong ulMid = (ulP00 >> FRACTION_BITS) + (ulP01 & (ulong)FRACTION_MASK) + (ulP10 & (ulong)FRACTION_MASK);
            ulong ulHigh = ulA1 * ulB1 + (ulP01 >> FRACTION_BITS) + (ulP10 >> FRACTION_BITS) + (ulMid >> FRACTION_BITS);
            if ((ulHigh >> FRACTION_BITS) != 0)
            {
                return bNegative ? MinValue : MaxValue;
            }
            // The product shifted down by the fraction bits; a negative result rounds down, so
            // away from zero when bits were dropped.
            ulong ulResult = (ulHigh << FRACTION_BITS) | (ulMid & (ulong)FRACTION_MASK);
            if (bNegative)
            {
                if ((ulP00 & (ulong)FRACTION_MASK) != 0)
                {
                    ulResult++;
                }
                return ulResult > 0x8000000000000000UL ? MinValue : new Fix64((long)(0UL - ulResult));
            }
            return ulResult > (ulong)long.MaxValue ? MaxValue : new Fix64((long)ulResult);
        }

        public static Fix64 operator /(Fix64 a, Fix64 b)
        {
            if (b.mb_lRaw == 0)
            {
                throw new DivideByZeroException("Fix64 division by zero");
            }
            bool bNegative = (a.mb_lRaw < 0) != (b.mb_lRaw < 0);
            ulong ulA = a.mb_lRaw < 0 ? 0UL - (ulong)a.mb_lRaw : (ulong)a.mb_lRaw;
            ulong ulB = b.mb_lRaw < 0 ? 0UL - (ulong)b.mb_lRaw : (ulong)b.mb_lRaw;
            ulong ulQuotient = ulA / ulB;
            ulong ulRemainder = ulA % ulB;
            // The integer quotient must fit the integer part before the fraction bits are added.
            if (ulQuotient > 0x80000000UL)
            {
                return bNegative ? MinValue : MaxValue;
            }
            // Binary long division for the 32 fraction bits; the remainder is below ulB <= 2^63,
            // so doubling it never overflows.
            for (int i = 0; i < FRACTION_BITS; i++)
            {
                ulRemainder <<= 1;
                ulQuotient <<= 1;
                if (ulRemainder >= ulB)
                {
                    ulRemainder -= ulB;
                    ulQuotient |= 1UL;
                }
            }
            if (bNegative)
            {
                return ulQuotient > 0x8000000000000000UL ? MinValue : new Fix64((long)(0UL - ulQuotient));
            }
            return ulQuotient > (ulong)long.MaxValue ? MaxValue : new Fix64((long)ulQuotient);
        }

        public static Fix64 operator %(Fix64 a, Fix64 b)
        {
            return new Fix64(a.mb_lRaw == long.MinValue && b.mb_lRaw == -1 ? 0 : a.mb_lRaw % b.mb_lRaw);
        }

        public static bool operator ==(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw == b.mb_lRaw;
        }

        public static bool operator !=(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw != b.mb_lRaw;
        }

        public static bool operator <(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw < b.mb_lRaw;
        }

        public static bool operator >(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw > b.mb_lRaw;
        }

        public static bool operator <=(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw <= b.mb_lRaw;
        }

        public static bool operator >=(Fix64 a, Fix64 b)
        {
            return a.mb_lRaw >= b.mb_lRaw;
        }

        // ---- conversions ----

        /// <summary>Whole numbers convert exactly, so the code writes "Fix64 f = 90;".</summary>
        public static implicit operator Fix64(int iValue)
        {
            return new Fix64((long)iValue << FRACTION_BITS);
        }

        /// <summary>Keeps the low 32 bits of the integer part when the value is out of range.</summary>
        public static explicit operator Fix64(long lValue)
        {
            return new Fix64(unchecked(lValue << FRACTION_BITS));
        }

        public static explicit operator Fix64(ulong ulValue)
        {
            return new Fix64(unchecked((long)(ulValue << FRACTION_BITS)));
        }

        /// <summary>Nearest raw step; the float is widened to double exactly first.</summary>
        public static explicit operator Fix64(float fValue)
        {
            return (Fix64)(double)fValue;
        }

        /// <summary>Nearest raw step (halves away from zero), saturating outside the range.</summary>
        public static explicit operator Fix64(double dValue)
        {
            double dScaled = Math.Round(dValue * ONE_RAW, MidpointRounding.AwayFromZero);
            if (double.IsNaN(dScaled))
            {
                return Zero;
            }
            if (dScaled >= 9223372036854775807.0)
            {
                return MaxValue;
            }
            if (dScaled <= -9223372036854775808.0)
            {
                return MinValue;
            }
            return new Fix64((long)dScaled);
        }

        public static explicit operator int(Fix64 a)
        {
            return (int)(a.mb_lRaw >> FRACTION_BITS);
        }

        public static explicit operator long(Fix64 a)
        {
            return a.mb_lRaw >> FRACTION_BITS;
        }

        /// <summary>
        /// Implicit, as display code hands logic values straight to float parameters; logic must
        /// never go through float.
        /// </summary>
        public static implicit operator float(Fix64 a)
        {
            return (float)((double)a.mb_lRaw / ONE_RAW);
        }

        public static explicit operator double(Fix64 a)
        {
            return (double)a.mb_lRaw / ONE_RAW;
        }

        // ---- object members ----

        public bool Equals(Fix64 other)
        {
            return mb_lRaw == other.mb_lRaw;
        }

        public override bool Equals(object obj)
        {
            return obj is Fix64 && ((Fix64)obj).mb_lRaw == mb_lRaw;
        }

        public override int GetHashCode()
        {
            return mb_lRaw.GetHashCode();
        }

        public int CompareTo(Fix64 other)
        {
            return mb_lRaw.CompareTo(other.mb_lRaw);
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            if (!(obj is Fix64))
            {
                throw new ArgumentException("Object is not a Fix64");
            }
            return CompareTo((Fix64)obj);
        }

        /// <summary>
        /// Decimal text rounded to 9 fraction digits with trailing zeros dropped, e.g. "2.5" or
        /// "-0.333333333"; made with integer arithmetic and the invariant '.' separator.
        /// </summary>
        public override string ToString()
        {
            bool bNegative = mb_lRaw < 0;
            ulong ulMagnitude = bNegative ? 0UL - (ulong)mb_lRaw : (ulong)mb_lRaw;
            ulong ulInteger = ulMagnitude >> FRACTION_BITS;
            ulong ulFraction = ulMagnitude & (ulong)FRACTION_MASK;
            // fraction * 10^9 / 2^32, rounded half up; fraction < 2^32 keeps the product below 2^62.
            ulong ulDigits = (ulFraction * 1000000000UL + (1UL << (FRACTION_BITS - 1))) >> FRACTION_BITS;
            if (ulDigits >= 1000000000UL)
            {
                ulInteger++;
                ulDigits -= 1000000000UL;
            }
            string sText = ulInteger.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (ulDigits != 0)
            {
                sText += "." + ulDigits.ToString("D9", System.Globalization.CultureInfo.InvariantCulture).TrimEnd('0');
            }
            return (bNegative && (ulInteger != 0 || ulDigits != 0)) ? "-" + sText : sText;
        }
    }
}
