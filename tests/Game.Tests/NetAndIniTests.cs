using System.Collections.Generic;
using System.IO;
using System.Text;
using MiscUtil.Conversion;
using MiscUtil.IO;
using Xunit;

/// <summary>
/// The receive buffer read the way the game and battle sessions read it (12-byte big-endian
/// CS_MG_HEAD whose size counts the head, then the body), and IniFileParser used the way
/// GameSetting and UserInfo use it.
/// </summary>
public class NetAndIniTests
{
    private static byte[] Frame(ushort usMsgType, uint uiSeq, byte[] abyBody)
    {
        MemoryStream vStream = new MemoryStream();
        EndianBinaryWriter vWriter = new EndianBinaryWriter(EndianBitConverter.Big, vStream);
        CS_MG_HEAD vHead = new CS_MG_HEAD();
        vHead.mb_usSize = (ushort)(12 + abyBody.Length);
        vHead.mb_usMsgType = usMsgType;
        vHead.mb_uiUserID = 7;
        vHead.mb_uiSeq = uiSeq;
        vHead.CSEncode(vWriter);
        vWriter.Flush();
        vStream.Write(abyBody, 0, abyBody.Length);
        return vStream.ToArray();
    }

    /// <summary>
    /// The loop of ToolKitNWGameServerSession.ProcessRecvedMessage, collecting (type, body).
    /// </summary>
    private static void Drain(ToolKitNWRecvBuffer vBuffer, List<KeyValuePair<int, string>> vOut)
    {
        byte[] abyHead = new byte[12];
        MemoryStream vHeadStream = new MemoryStream(abyHead);
        EndianBinaryReader vReader = new EndianBinaryReader(EndianBitConverter.Big, vHeadStream);
        CS_MG_HEAD vHead = new CS_MG_HEAD();
        while (vBuffer.GetBuffValidSize() >= 12)
        {
            Assert.Equal(12, vBuffer.GetData(ref abyHead, 12));
            vHeadStream.Position = 0;
            vHead.CSDecode(vReader);
            if (vHead.mb_usSize > vBuffer.GetBuffValidSize())
            {
                break;
            }
            Assert.True(vBuffer.PopData(12));
            byte[] abyBody = new byte[vHead.mb_usSize - 12];
            if (abyBody.Length > 0)
            {
                Assert.True(vBuffer.PopDataArray(ref abyBody, abyBody.Length));
            }
            vOut.Add(new KeyValuePair<int, string>(vHead.mb_usMsgType, Encoding.UTF8.GetString(abyBody)));
        }
        vBuffer.Regroup();
    }

    [Fact]
    public void RecvBufferReassemblesSplitAndJoinedFrames()
    {
        ToolKitNWRecvBuffer vBuffer = new ToolKitNWRecvBuffer();
        vBuffer.Init(64);
        List<KeyValuePair<int, string>> vGot = new List<KeyValuePair<int, string>>();

        // One frame split over two reads, the cut inside the head.
        byte[] abyFirst = Frame(11, 1, Encoding.UTF8.GetBytes("hello body"));
        byte[] abyPart = abyFirst;
        vBuffer.AppendData(ref abyPart, 5);
        Drain(vBuffer, vGot);
        Assert.Empty(vGot);
        abyPart = new byte[abyFirst.Length - 5];
        System.Array.Copy(abyFirst, 5, abyPart, 0, abyPart.Length);
        vBuffer.AppendData(ref abyPart, abyPart.Length);
        Drain(vBuffer, vGot);
        Assert.Single(vGot);
        Assert.Equal(11, vGot[0].Key);
        Assert.Equal("hello body", vGot[0].Value);
        Assert.Equal(0, vBuffer.GetBuffValidSize());

        // Two frames (one without a body) and the start of a third in one read, larger than the
        // buffer was made for.
        byte[] abyA = Frame(20001, 2, Encoding.UTF8.GetBytes(new string('x', 50)));
        byte[] abyB = Frame(3, 3, new byte[0]);
        byte[] abyC = Frame(42, 4, Encoding.UTF8.GetBytes("third"));
        MemoryStream vRead = new MemoryStream();
        vRead.Write(abyA, 0, abyA.Length);
        vRead.Write(abyB, 0, abyB.Length);
        vRead.Write(abyC, 0, 14);
        byte[] abyRead = vRead.ToArray();
        vBuffer.AppendData(ref abyRead, abyRead.Length);
        vGot.Clear();
        Drain(vBuffer, vGot);
        Assert.Equal(2, vGot.Count);
        Assert.Equal(new string('x', 50), vGot[0].Value);
        Assert.Equal(3, vGot[1].Key);
        Assert.Equal("", vGot[1].Value);
        Assert.Equal(14, vBuffer.GetBuffValidSize());

        abyRead = new byte[abyC.Length - 14];
        System.Array.Copy(abyC, 14, abyRead, 0, abyRead.Length);
        vBuffer.AppendData(ref abyRead, abyRead.Length);
        vGot.Clear();
        Drain(vBuffer, vGot);
        Assert.Single(vGot);
        Assert.Equal("third", vGot[0].Value);

        // Popping more than is held fails and leaves the buffer as it was.
        byte[] abyTooMuch = new byte[4];
        Assert.False(vBuffer.PopData(1));
        Assert.False(vBuffer.PopDataArray(ref abyTooMuch, 4));
    }

    [Fact]
    public void IniParserReadsBackWhatItWrote()
    {
        // UserInfo's layout: the user name under [ROOT], the user's own keys in a section named
        // after the user; an encrypted password may end in base64 padding.
        IniFileParser vSetting = new IniFileParser();
        vSetting.AddSetting("ROOT", "USERNAME", "alice");
        vSetting.AddSetting("alice", "PASSWORD", "c2VjcmV0IQ==");
        vSetting.AddSetting("alice", "MailTimeStamp", "1500000000");
        vSetting.AddSetting("ROOT", "WHITEUSER", "True");
        vSetting.AddSetting("alice", "MailTimeStamp", "1500000099");
        vSetting.DeleteSetting("ROOT", "WHITEUSER");
        Assert.Equal("", vSetting.GetSetting("", "PASSWORD"));

        IniFileParser vRead = new IniFileParser();
        vRead.ParseString(vSetting.SettingToString());
        string sUser = vRead.GetSetting("ROOT", "USERNAME");
        Assert.Equal("alice", sUser);
        Assert.Equal("c2VjcmV0IQ==", vRead.GetSetting(sUser, "PASSWORD"));
        Assert.Equal("1500000099", vRead.GetSetting(sUser, "MailTimeStamp"));
        Assert.Equal("", vRead.GetSetting("ROOT", "WHITEUSER"));
        Assert.Equal("", vRead.GetSetting("nobody", "PASSWORD"));
        Assert.Equal(vSetting.SettingToString(), vRead.SettingToString());

        // GameSetting's file: one [CONFIG] section; comments and blank lines are skipped.
        IniFileParser vConfig = new IniFileParser();
        vConfig.ParseString("; local server\r\n[CONFIG]\nAUTH_SERVER = 127.0.0.1\n\nAUTH_PORT=9001\r\nVERSION=1.0.0.1\n");
        Assert.Equal("127.0.0.1", vConfig.GetSetting("CONFIG", "AUTH_SERVER"));
        Assert.Equal(9001, int.Parse(vConfig.GetSetting("CONFIG", "AUTH_PORT")));
        Assert.Equal("", vConfig.GetSetting("CONFIG", "AUTH_SERVER_REVIEW"));
        vConfig.Clear();
        Assert.Equal("", vConfig.GetSetting("CONFIG", "VERSION"));
    }
}
