using MiscUtil.Conversion;
using MiscUtil.IO;

/// <summary>
/// Represents session server msg head
/// used for exchange message between server and its agents
/// such as GateAgentServer and MapAgentServer
/// </summary>
public class SS_MG_HEAD
{
    public ushort mb_usSize;
    public ushort mb_usFlag;
    public ushort mb_usMsgType;
    /// <summary>
    /// These two are ushort despite the ui prefix and travel as two bytes each; widening them
    /// changes the header size.
    /// </summary>
    public ushort mb_uiUserID;
    public ushort mb_uiCharID;
    public byte mb_cSrcType;
    public byte mb_cDstType;
    public uint mb_iSrcID;
    public uint mb_iDstID;
    public uint mb_iSequence;
    public uint mb_iReserved;

    /// <summary>
    /// Clears this instance.
    /// </summary>
    public void Clear()
    {
        mb_usSize = 0;
        mb_usFlag = 0;
        mb_usMsgType = 0;
        mb_uiUserID = 0;
        mb_uiCharID = 0;
        mb_cSrcType = 0;
        mb_cDstType = 0;
        mb_iSrcID = 0;
        mb_iDstID = 0;
        mb_iSequence = 0;
        mb_iReserved = 0;
    }

    /// <summary>
    /// Ss the encode.
    /// </summary>
    /// <param name="outputStream">Output stream.</param>
    public void SSEncode(EndianBinaryWriter outputStream)
    {
        // Order must mirror SSDecode exactly. The header totals 28 bytes: five ushorts (10), two
        // bytes (2), four uints (16).
        outputStream.Write(mb_usSize);
        outputStream.Write(mb_usFlag);
        outputStream.Write(mb_usMsgType);
        outputStream.Write(mb_uiUserID);
        outputStream.Write(mb_uiCharID);
        outputStream.Write(mb_cSrcType);
        outputStream.Write(mb_cDstType);
        outputStream.Write(mb_iSrcID);
        outputStream.Write(mb_iDstID);
        outputStream.Write(mb_iSequence);
        outputStream.Write(mb_iReserved);
    }

    /// <summary>
    /// Ss the decode.
    /// </summary>
    /// <param name="inputStream">Input stream.</param>
    public void SSDecode(EndianBinaryReader inputStream)
    {
        mb_usSize = inputStream.ReadUInt16();
        mb_usFlag = inputStream.ReadUInt16();
        mb_usMsgType = inputStream.ReadUInt16();
        mb_uiUserID = inputStream.ReadUInt16();
        mb_uiCharID = inputStream.ReadUInt16();
        mb_cSrcType = inputStream.ReadByte();
        mb_cDstType = inputStream.ReadByte();
        mb_iSrcID = inputStream.ReadUInt32();
        mb_iDstID = inputStream.ReadUInt32();
        mb_iSequence = inputStream.ReadUInt32();
        mb_iReserved = inputStream.ReadUInt32();
    }

}
