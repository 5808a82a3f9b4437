/*
 * Writes and reads a four-byte message head, the size and then the session type as 16-bit values,
 * in matching order.
 */
using MiscUtil.Conversion;
using MiscUtil.IO;

public class TMP_MG_HEAD
{
    public ushort mb_usSize;
    public ushort mb_usSesstionType;

    public void TmpEncode(EndianBinaryWriter outputStream)
    {
        outputStream.Write(mb_usSize);
        outputStream.Write(mb_usSesstionType);
    }

    public void TmpDecode(EndianBinaryReader inputStream)
    {
        mb_usSize = inputStream.ReadUInt16();
        mb_usSesstionType = inputStream.ReadUInt16();
    }
}
