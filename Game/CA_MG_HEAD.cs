using MiscUtil.IO;


/// <summary>
/// Represents cache server msg head used
/// for exchange between server and cache server
/// </summary>
public class CA_MG_HEAD
{
    public ushort mb_usSize;
    public ushort mb_usMsgType;
    public uint mb_uiCharID;

    /// <summary>
    /// Cas the encode.
    /// </summary>
    /// <param name="outputStream">Output stream.</param>
    public void CAEncode(EndianBinaryWriter outputStream)
    {
        // Write order must match CADecode field for field; the header is 8 bytes on the wire (2 +
        // 2 + 4).
        outputStream.Write(mb_usSize);
        outputStream.Write(mb_usMsgType);
        outputStream.Write(mb_uiCharID);
    }

    /// <summary>
    /// Cas the decode.
    /// </summary>
    /// <param name="inputStream">Input stream.</param>
    public void CADecode(EndianBinaryReader inputStream)
    {
        mb_usSize = inputStream.ReadUInt16();
        mb_usMsgType = inputStream.ReadUInt16();
        mb_uiCharID = inputStream.ReadUInt32();
    }
}
