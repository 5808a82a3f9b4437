/*
 * These tests check that GamePBSerializer encodes protocol messages and decodes them back with
 * every field intact. Send and Receive wrap each direction in a MemoryStream, and RuntimeBytes
 * gives the encoding that protobuf-net's default RuntimeTypeModel builds from the class
 * attributes. Several tests require the serializer's bytes to equal that reference byte for byte.
 * Each test creates its own serializer and shares no state with the others. Further tests sweep
 * every IExtensible class in the Protocol namespace and check that a length-limited Deserialize
 * ignores bytes after the body.
 */
using System;
using System.IO;
using ProtoBuf.Meta;
using Protocol;
using Xunit;

/// <summary>
/// Round trips through GamePBSerializer the way ToolKitNWConnector and ToolKitNWHelper use it:
/// one `new GamePBSerializer()`, Serialize(Stream, object) to send and
/// Deserialize(Stream, null, typeof(T)) to receive.
/// </summary>
public class ProtocolTests
{
    /// <summary>
    /// Serializes into a fresh stream and returns ToArray, which copies only the bytes written, so
    /// the result is exactly the message body.
    /// </summary>
    private static byte[] Send(GamePBSerializer vSerializer, object vMessage)
    {
        using (MemoryStream vStream = new MemoryStream())
        {
            vSerializer.Serialize(vStream, vMessage);
            return vStream.ToArray();
        }
    }

    /// <summary>
    /// Decodes the whole body as type T. The `as T` cast turns a result of any other type into
    /// null, which the callers' NotNull or member accesses then catch.
    /// </summary>
    private static T Receive<T>(GamePBSerializer vSerializer, byte[] vBody) where T : class
    {
        using (MemoryStream vStream = new MemoryStream(vBody))
        {
            return vSerializer.Deserialize(vStream, null, typeof(T)) as T;
        }
    }

    /// <summary>
    /// Reference encoding from the attribute-driven default model, used to catch any layout
    /// difference between GamePBSerializer's output and what the class attributes describe.
    /// </summary>
    private static byte[] RuntimeBytes(object vMessage)
    {
        using (MemoryStream vStream = new MemoryStream())
        {
            RuntimeTypeModel.Default.Serialize(vStream, vMessage);
            return vStream.ToArray();
        }
    }

    private static ST_OpenChestEntry_PB ChestItem(ulong ulCurrent, int iX, int iY, int iZ)
    {
        ST_OpenChestEntry_PB vEntry = new ST_OpenChestEntry_PB();
        vEntry.Current = ulCurrent;
        vEntry.Items = new ST_Vector3Int_PB();
        vEntry.Items.X = iX;
        vEntry.Items.Y = iY;
        vEntry.Items.Z = iZ;
        return vEntry;
    }

    [Fact]
    public void OpenChest_WithGeneratedReadWrite_RoundTripsEveryField()
    {
        GamePBSerializer vSerializer = new GamePBSerializer();
        MSG_S2C_OpenChest_PB vSent = new MSG_S2C_OpenChest_PB();
        vSent.ChestType = 3;
        vSent.Items.Add(ChestItem(1UL, 1, 2, 3));
        // Uses a 64-bit value with its high bits set, a negative coordinate and a coordinate in
        // the hundreds of thousands, so wide and signed values are covered as well as small ones.
        vSent.Items.Add(ChestItem(0xFFFFFFFF00000001UL, -4, 0, 700000));
        // A Current of zero checks that the zero value decodes back as zero.
        vSent.Items.Add(ChestItem(0UL, 2, 1001, 5));

        byte[] vBody = Send(vSerializer, vSent);
        MSG_S2C_OpenChest_PB vGot = Receive<MSG_S2C_OpenChest_PB>(vSerializer, vBody);

        Assert.NotNull(vGot);
        Assert.Equal(3, vGot.ChestType);
        Assert.Equal(3, vGot.Items.Count);
        // The count is asserted first, so indexing vGot.Items by the sent list's index stays in
        // range.
        for (int i = 0; i < vSent.Items.Count; i++)
        {
            Assert.Equal(vSent.Items[i].Current, vGot.Items[i].Current);
            Assert.Equal(vSent.Items[i].Items.X, vGot.Items[i].Items.X);
            Assert.Equal(vSent.Items[i].Items.Y, vGot.Items[i].Items.Y);
            Assert.Equal(vSent.Items[i].Items.Z, vGot.Items[i].Items.Z);
        }
        // The generated Write agrees with the class attributes byte for byte.
        Assert.Equal(RuntimeBytes(vSent), vBody);
    }

    [Fact]
    public void Transfer2BattleServer_WithoutGeneratedMethods_RoundTripsThroughRuntimeModel()
    {
        GamePBSerializer vSerializer = new GamePBSerializer();
        MSG_S2C_Transfer2BattleServer_PB vSent = new MSG_S2C_Transfer2BattleServer_PB();
        vSent.BattleServerIP = "127.0.0.1";
        vSent.BattleServerPort = 9003;
        // The test uses distinct values for each field, so a swapped field number would show up as
        // a wrong value.
        vSent.SceneLogicID = 42;
        vSent.Recovery = true;

        byte[] vBody = Send(vSerializer, vSent);
        MSG_S2C_Transfer2BattleServer_PB vGot = Receive<MSG_S2C_Transfer2BattleServer_PB>(vSerializer, vBody);

        Assert.NotNull(vGot);
        Assert.Equal("127.0.0.1", vGot.BattleServerIP);
        Assert.Equal(9003, vGot.BattleServerPort);
        Assert.Equal(42, vGot.SceneLogicID);
        Assert.True(vGot.Recovery);
        // The hand-over writes what RuntimeTypeModel writes.
        Assert.Equal(RuntimeBytes(vSent), vBody);
    }

    [Fact]
    public void HandOver_NestedGeneratedTypesAndEnums_RoundTrip()
    {
        GamePBSerializer vSerializer = new GamePBSerializer();
        MSG_S2C_ShopAsset_PB vShop = new MSG_S2C_ShopAsset_PB();
        vShop.CardList = new ST_CardSell_PB();
        vShop.CardList.LeftTime = 3600;
        ST_CardSellEntry_PB vEntry = new ST_CardSellEntry_PB();
        vEntry.CardID = 101;
        vEntry.LeftCount = 2;
        vEntry.Price = new ST_Vector3Int_PB();
        vEntry.Price.X = 1;
        vEntry.Price.Y = 2;
        vEntry.Price.Z = 150;
        vShop.CardList.List.Add(vEntry);

        // There is no NotNull check here, so a null result fails as a NullReferenceException on
        // the next line rather than as an assertion.
        MSG_S2C_ShopAsset_PB vShopGot = Receive<MSG_S2C_ShopAsset_PB>(vSerializer, Send(vSerializer, vShop));
        Assert.Equal(3600, vShopGot.CardList.LeftTime);
        Assert.Single(vShopGot.CardList.List);
        Assert.Equal(101, vShopGot.CardList.List[0].CardID);
        Assert.Equal(2, vShopGot.CardList.List[0].LeftCount);
        Assert.Equal(150, vShopGot.CardList.List[0].Price.Z);

        MSG_S2C_EnergyBuyResualt_PB vBuy = new MSG_S2C_EnergyBuyResualt_PB();
        // Sends a named non-default enum member, so a result that only matched the enum's default
        // would fail.
        vBuy.RetCode = MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_MAXENERGY;
        MSG_S2C_EnergyBuyResualt_PB vBuyGot = Receive<MSG_S2C_EnergyBuyResualt_PB>(vSerializer, Send(vSerializer, vBuy));
        Assert.Equal(MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_MAXENERGY, vBuyGot.RetCode);

        // An empty body, as the session passes for a message without fields, still gives an object.
        Assert.Empty(Send(vSerializer, new MSG_C2S_EnergyBuy_PB()));
        Assert.NotNull(Receive<MSG_C2S_EnergyBuy_PB>(vSerializer, new byte[0]));
    }

    [Fact]
    public void BattleRecord_NestedMethodsWrittenInGeneratedStyle_RoundTrip()
    {
        GamePBSerializer vSerializer = new GamePBSerializer();
        ST_Record_PB vRecord = new ST_Record_PB();
        vRecord.MyInfo = new ST_BattelePlayerEntry_PB();
        vRecord.MyInfo.UID = 7;
        vRecord.MyInfo.PlayerName = "me";
        // MyInfo has an empty AllianceName and OppInfo a non-empty one, so both kinds of string go
        // through the nested type.
        vRecord.MyInfo.AllianceName = "";
        vRecord.MyInfo.Robot = true;
        ST_CardAssetEntry_PB vCard = new ST_CardAssetEntry_PB();
        vCard.CardType = 11;
        vCard.CardLevel = 3;
        vCard.NewCard = true;
        vRecord.MyInfo.CardList.Add(vCard);
        vRecord.OppInfo = new ST_BattelePlayerEntry_PB();
        vRecord.OppInfo.UID = 8;
        vRecord.OppInfo.PlayerName = "you";
        vRecord.OppInfo.AllianceName = "clan";
        vRecord.OppInfo.Rank = 5;
        vRecord.RecordID = 99;
        vRecord.FightTime = 120;
        MSG_S2C_BattleRecord_PB vSent = new MSG_S2C_BattleRecord_PB();
        vSent.List.Add(vRecord);

        byte[] vBody = Send(vSerializer, vSent);
        // The bytes are compared before decoding, so a layout mismatch is reported even when the
        // round trip alone would pass.
        Assert.Equal(RuntimeBytes(vSent), vBody);
        MSG_S2C_BattleRecord_PB vGot = Receive<MSG_S2C_BattleRecord_PB>(vSerializer, vBody);
        ST_Record_PB vRecordGot = vGot.List[0];
        Assert.Equal(99, vRecordGot.RecordID);
        Assert.Equal(120, vRecordGot.FightTime);
        Assert.Equal("me", vRecordGot.MyInfo.PlayerName);
        Assert.True(vRecordGot.MyInfo.Robot);
        Assert.Equal(11, vRecordGot.MyInfo.CardList[0].CardType);
        Assert.Equal(3, vRecordGot.MyInfo.CardList[0].CardLevel);
        Assert.True(vRecordGot.MyInfo.CardList[0].NewCard);
        Assert.Equal("clan", vRecordGot.OppInfo.AllianceName);
        Assert.Equal(5, vRecordGot.OppInfo.Rank);
    }
    [Fact]
    public void EveryProtocolClass_HasAKey_AndRoundTripsWhenEmpty()
    {
        GamePBSerializer vSerializer = new GamePBSerializer();
        int iCount = 0;
        // Scans every type in the serializer's assembly and keeps only classes in the Protocol
        // namespace that implement ProtoBuf.IExtensible.
        foreach (Type vType in typeof(GamePBSerializer).Assembly.GetTypes())
        {
            if (vType.Namespace != "Protocol" || !vType.IsClass || !typeof(ProtoBuf.IExtensible).IsAssignableFrom(vType))
            {
                continue;
            }
            // The type name is the failure message, so the failing class is named when the
            // serializer does not know it.
            Assert.True(vSerializer.IsDefined(vType), vType.Name);
            object vSent = Activator.CreateInstance(vType);
            byte[] vBody = Send(vSerializer, vSent);
            using (MemoryStream vStream = new MemoryStream(vBody))
            {
                // IsType demands the exact type, so a derived or substitute object fails.
                Assert.IsType(vType, vSerializer.Deserialize(vStream, null, vType));
            }
            iCount++;
        }
        // Pins the number of matching classes. Adding or removing a protocol class fails here
        // until the count is updated.
        Assert.Equal(239, iCount);
    }
    [Fact]
    public void AuthReply_LengthLimitedDeserialize_StopsAtTheBodyEnd()
    {
        GamePBSerializer vSerializer = new GamePBSerializer();
        MSG_A2C_Login_PB vSent = new MSG_A2C_Login_PB();
        vSent.ResultCode = 0;
        // A byte-array field; the assertion at the end compares it by content.
        vSent.SessionKey = new byte[] { 1, 2, 3 };
        vSent.GameServerIP = "127.0.0.1";
        vSent.GameServerPort = 9002;
        vSent.GameServerID = 1;
        byte[] vBody = Send(vSerializer, vSent);
        // The buffer is four bytes longer than the body. It holds one 0xFF after the body and then
        // zeros, so a reader that ran past the body would take these bytes in as more input.
        byte[] vBuffer = new byte[vBody.Length + 4];
        Array.Copy(vBody, vBuffer, vBody.Length);
        vBuffer[vBody.Length] = 0xFF;

        using (MemoryStream vStream = new MemoryStream(vBuffer))
        {
            // The fourth argument caps reading at vBody.Length bytes, so the trailing bytes in the
            // buffer must be left unread for the fields to decode as sent.
            MSG_A2C_Login_PB vGot = vSerializer.Deserialize(vStream, null, typeof(MSG_A2C_Login_PB), vBody.Length) as MSG_A2C_Login_PB;
            Assert.Equal("127.0.0.1", vGot.GameServerIP);
            Assert.Equal(9002, vGot.GameServerPort);
            Assert.Equal(new byte[] { 1, 2, 3 }, vGot.SessionKey);
        }
    }
}
