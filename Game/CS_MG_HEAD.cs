using MiscUtil.Conversion;
using MiscUtil.IO;

/// <summary>
/// Represents client session server msg head
/// used for exchange message between server and its clients.
/// </summary>
public class CS_MG_HEAD
{
    public ushort mb_usSize;
    public ushort mb_usMsgType;
    public uint mb_uiUserID;
    public uint mb_uiSeq;

    /// <summary>
    /// Cs the encode.
    /// </summary>
    /// <param name="outputStream">Output stream.</param>
    public void CSEncode(EndianBinaryWriter outputStream)
    {
        // Order and widths must stay in step with CSDecode: 2 + 2 + 4 + 4 = 12 bytes, so retyping
        // a field shifts every later read.
        outputStream.Write(mb_usSize);
        outputStream.Write(mb_usMsgType);
        outputStream.Write(mb_uiUserID);
        outputStream.Write(mb_uiSeq);
    }

    /// <summary>
    /// Cs the decode.
    /// </summary>
    /// <param name="inputStream">Input stream.</param>
    public void CSDecode(EndianBinaryReader inputStream)
    {
        mb_usSize = inputStream.ReadUInt16();
        mb_usMsgType = inputStream.ReadUInt16();
        mb_uiUserID = inputStream.ReadUInt32();
        mb_uiSeq = inputStream.ReadUInt32();
    }

}
