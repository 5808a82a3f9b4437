// Stand-in for MiscUtil's MiscUtil.Conversion.EndianBitConverter, not the library itself:
// only what the game's message heads use (the Big and Little converters and the byte order they apply).
namespace MiscUtil.Conversion
{
    /// <summary>
    /// Turns values into bytes and back in a fixed byte order, whatever the machine's own order.
    /// </summary>
    public abstract class EndianBitConverter
    {
        private static readonly BigEndianBitConverter mb_vBig = new BigEndianBitConverter();
        private static readonly LittleEndianBitConverter mb_vLittle = new LittleEndianBitConverter();

        /// <summary>Most significant byte first (network order).</summary>
        public static BigEndianBitConverter Big
        {
            get { return mb_vBig; }
        }

        /// <summary>Least significant byte first.</summary>
        public static LittleEndianBitConverter Little
        {
            get { return mb_vLittle; }
        }

        /// <summary>True when the most significant byte is first.</summary>
        public abstract bool IsBigEndian();

        /// <summary>
        /// Writes the lowest <paramref name="iBytes"/> bytes of <paramref name="uValue"/> into
        /// <paramref name="vBuffer"/> at <paramref name="iIndex"/> in this converter's order.
        /// </summary>
        public void CopyBytes(ulong uValue, int iBytes, byte[] vBuffer, int iIndex)
        {
            for (int i = 0; i < iBytes; i++)
            {
                int iShift = IsBigEndian() ? (iBytes - 1 - i) * 8 : i * 8;
                vBuffer[iIndex + i] = (byte)(uValue >> iShift);
            }
        }

        /// <summary>
        /// Reads <paramref name="iBytes"/> bytes from <paramref name="vBuffer"/> at <paramref name="iIndex"/>
        /// in this converter's order.
        /// </summary>
        public ulong ToUInt64(byte[] vBuffer, int iIndex, int iBytes)
        {
            ulong uValue = 0;
            for (int i = 0; i < iBytes; i++)
            {
                int iShift = IsBigEndian() ? (iBytes - 1 - i) * 8 : i * 8;
                uValue |= (ulong)vBuffer[iIndex + i] << iShift;
            }
            return uValue;
        }

        public ushort ToUInt16(byte[] vBuffer, int iIndex)
        {
            return (ushort)ToUInt64(vBuffer, iIndex, 2);
        }

        public uint ToUInt32(byte[] vBuffer, int iIndex)
        {
            return (uint)ToUInt64(vBuffer, iIndex, 4);
        }

        public byte[] GetBytes(ushort uValue)
        {
            byte[] vBytes = new byte[2];
            CopyBytes(uValue, 2, vBytes, 0);
            return vBytes;
        }

        public byte[] GetBytes(uint uValue)
        {
            byte[] vBytes = new byte[4];
            CopyBytes(uValue, 4, vBytes, 0);
            return vBytes;
        }
    }

    /// <summary>Most significant byte first.</summary>
    public sealed class BigEndianBitConverter : EndianBitConverter
    {
        public override bool IsBigEndian()
        {
            return true;
        }
    }

    /// <summary>Least significant byte first.</summary>
    public sealed class LittleEndianBitConverter : EndianBitConverter
    {
        public override bool IsBigEndian()
        {
            return false;
        }
    }
}
