/*
 * Declares protobuf-net contracts for battle setup and results, card use and level-up, chest
 * opening, player and arena level changes, match cancelling, battle chat and battle records, so
 * these messages can be turned to and from protobuf bytes. Each class is a plain holder: private
 * fields behind properties tagged with a field number and a wire format, plus an extension slot
 * for fields the class does not map. Entry types such as card, key-frame event, chest and record
 * entries are reached through list members, and decoded items are added to the list each getter
 * returns. Nothing here sends, receives or validates a message; callers fill an instance, hand it
 * to a serializer, and read the properties of what comes back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Battle, chest, card and record messages that GamePBSerializer keys but 002 lacked.
// Classes whose Read/Write is in GamePBSerializer match those methods field for field; the others carry
// the members the game uses, numbered in the order written here, and go through protobuf-net's
// runtime model. A class with an empty body is only named by GamePBSerializer.
namespace Protocol
{
    /// <summary>
    /// One player's line of a finished battle. Fields 1 to 17 are marked required, so protobuf-net
    /// writes each of them even when its value is zero or false. Only Rank and FunRewardChest are
    /// optional and drop out of the bytes when zero. The ProtoContract and ProtoMember names never
    /// reach the wire, which carries only field numbers and wire types. Renaming a property
    /// therefore leaves the bytes unchanged, but renumbering a member or changing its DataFormat
    /// does not, and the peer would then read the value into the wrong field or fail to read it.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_BattleFinishEntry_PB")]
    public class ST_BattleFinishEntry_PB : IExtensible
    {
        /// <summary>
        /// Backing field for PlayerID. Like every field in these classes it starts at the type's
        /// default until a setter or the deserializer assigns it.
        /// </summary>
        private int _PlayerID;
        /// <summary>
        /// Field 1 in varint form has the key byte (1 &lt;&lt; 3) | 0 = 0x08. A PlayerID of 300 is
        /// then written as 08 AC 02: the low seven bits 0x2C with the continue bit set give AC, and
        /// the remaining 300 &gt;&gt; 7 = 2 gives 02.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"PlayerID", DataFormat = DataFormat.TwosComplement)]
        public int PlayerID
        {
            get { return _PlayerID; }
            set { _PlayerID = value; }
        }

        private int _ResultHonor;
        [ProtoMember(2, IsRequired = true, Name=@"ResultHonor", DataFormat = DataFormat.TwosComplement)]
        public int ResultHonor
        {
            get { return _ResultHonor; }
            set { _ResultHonor = value; }
        }

        private int _Crown;
        [ProtoMember(3, IsRequired = true, Name=@"Crown", DataFormat = DataFormat.TwosComplement)]
        public int Crown
        {
            get { return _Crown; }
            set { _Crown = value; }
        }

        private int _WinGold;
        [ProtoMember(4, IsRequired = true, Name=@"WinGold", DataFormat = DataFormat.TwosComplement)]
        public int WinGold
        {
            get { return _WinGold; }
            set { _WinGold = value; }
        }

        private string _CharName;
        /// <summary>
        /// A string member is written as a length-delimited field. For field 5 the key is (5
        /// &lt;&lt; 3) | 2 = 0x2A, followed by the UTF-8 byte count as a varint and then the bytes
        /// themselves. "Ann" therefore encodes as 2A 03 41 6E 6E, and a name of 200 bytes needs a
        /// two-byte length.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name=@"CharName", DataFormat = DataFormat.Default)]
        public string CharName
        {
            get { return _CharName; }
            set { _CharName = value; }
        }

        private string _AllianceName;
        [ProtoMember(6, IsRequired = true, Name=@"AllianceName", DataFormat = DataFormat.Default)]
        public string AllianceName
        {
            get { return _AllianceName; }
            set { _AllianceName = value; }
        }

        private int _CurHonor;
        [ProtoMember(7, IsRequired = true, Name=@"CurHonor", DataFormat = DataFormat.TwosComplement)]
        public int CurHonor
        {
            get { return _CurHonor; }
            set { _CurHonor = value; }
        }

        /// <summary>
        /// The list is created once, is readonly and has no setter. protobuf-net therefore fills it
        /// through the getter, adding each decoded card entry to it. Each entry goes out as its own
        /// field-8 record with key 0x42, so an empty list writes nothing at all. Reading bytes into
        /// an instance that already holds entries appends to them rather than replacing them, so
        /// clear the list before reusing an object.
        /// </summary>
        private readonly List<ST_CardAssetEntry_PB> _BattleCardList = new List<ST_CardAssetEntry_PB>();
        [ProtoMember(8, Name=@"BattleCardList", DataFormat = DataFormat.Default)]
        public List<ST_CardAssetEntry_PB> BattleCardList
        {
            get { return _BattleCardList; }
        }

        private readonly List<ST_KeyFrameEvent_PB> _EventList = new List<ST_KeyFrameEvent_PB>();
        /// <summary>
        /// Field 9 holds the same ST_KeyFrameEvent_PB element type that MSG_S2C_PlayRecord_PB
        /// carries in its field 4. Each event is written as a separate record with key 0x4A, and
        /// events keep the order they had in the list.
        /// </summary>
        [ProtoMember(9, Name=@"EventList", DataFormat = DataFormat.Default)]
        public List<ST_KeyFrameEvent_PB> EventList
        {
            get { return _EventList; }
        }

        private int _ArenaLevel;
        [ProtoMember(10, IsRequired = true, Name=@"ArenaLevel", DataFormat = DataFormat.TwosComplement)]
        public int ArenaLevel
        {
            get { return _ArenaLevel; }
            set { _ArenaLevel = value; }
        }

        private int _BattleResult;
        /// <summary>
        /// Every int member in these classes tagged TwosComplement is a plain varint. Small
        /// non-negative values take one or two bytes, but any negative value is sign-extended to 64
        /// bits and always takes ten bytes. For example, -1 becomes FF FF FF FF FF FF FF FF FF 01.
        /// </summary>
        [ProtoMember(11, IsRequired = true, Name=@"BattleResult", DataFormat = DataFormat.TwosComplement)]
        public int BattleResult
        {
            get { return _BattleResult; }
            set { _BattleResult = value; }
        }

        private int _PlayerLevel;
        [ProtoMember(12, IsRequired = true, Name=@"PlayerLevel", DataFormat = DataFormat.TwosComplement)]
        public int PlayerLevel
        {
            get { return _PlayerLevel; }
            set { _PlayerLevel = value; }
        }

        private int _LogicSide;
        [ProtoMember(13, IsRequired = true, Name=@"LogicSide", DataFormat = DataFormat.TwosComplement)]
        public int LogicSide
        {
            get { return _LogicSide; }
            set { _LogicSide = value; }
        }

        private int _WinHonor;
        [ProtoMember(14, IsRequired = true, Name=@"WinHonor", DataFormat = DataFormat.TwosComplement)]
        public int WinHonor
        {
            get { return _WinHonor; }
            set { _WinHonor = value; }
        }

        private int _LoseHonor;
        [ProtoMember(15, IsRequired = true, Name=@"LoseHonor", DataFormat = DataFormat.TwosComplement)]
        public int LoseHonor
        {
            get { return _LoseHonor; }
            set { _LoseHonor = value; }
        }

        private int _AllianceID;
        [ProtoMember(16, IsRequired = true, Name=@"AllianceID", DataFormat = DataFormat.TwosComplement)]
        public int AllianceID
        {
            get { return _AllianceID; }
            set { _AllianceID = value; }
        }

        private int _MatchScore;
        [ProtoMember(17, IsRequired = true, Name=@"MatchScore", DataFormat = DataFormat.TwosComplement)]
        public int MatchScore
        {
            get { return _MatchScore; }
            set { _MatchScore = value; }
        }

        private int _Rank = default(int);
        /// <summary>
        /// Optional with a default of 0, so protobuf-net leaves the field out when Rank is 0. An
        /// absent field leaves the initializer's 0 in place on read. Numbers from 16 upward no
        /// longer fit a one-byte key: (18 &lt;&lt; 3) | 0 = 144 is written as the varint 90 01.
        /// </summary>
        [ProtoMember(18, IsRequired = false, Name=@"Rank", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private int _FunRewardChest = default(int);
        /// <summary>
        /// Same optional rule as Rank: a zero is not sent and reads back as 0. The key for field 19
        /// is (19 &lt;&lt; 3) = 152, written as 98 01.
        /// </summary>
        [ProtoMember(19, IsRequired = false, Name=@"FunRewardChest", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int FunRewardChest
        {
            get { return _FunRewardChest; }
            set { _FunRewardChest = value; }
        }

        /// <summary>
        /// Holds whatever protobuf-net reads that has no matching ProtoMember. It stays null until
        /// protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// The explicit implementation hides the method from normal callers of the class.
        /// Extensible.GetExtensionObject creates the storage on the first call with createIfMissing
        /// true and saves it through the ref, so later calls return that same object. Unknown
        /// fields kept there are written back out when the instance is serialized again, which lets
        /// a message pass through with fields this class does not declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One entry of a chest-opening reply, kept in the Items list of MSG_S2C_OpenChest_PB. It pairs
    /// a 64-bit value with a nested ST_Vector3Int_PB message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_OpenChestEntry_PB")]
    public class ST_OpenChestEntry_PB : IExtensible
    {
        private ulong _Current;
        /// <summary>
        /// FixedSize makes this a fixed64 field: key 0x09 followed by eight little-endian bytes,
        /// whatever the value. A Current of 5 costs nine bytes here, where a varint would cost two.
        /// Fixed encoding only becomes the shorter one for values of 2^56 and above.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"Current", DataFormat = DataFormat.FixedSize)]
        public ulong Current
        {
            get { return _Current; }
            set { _Current = value; }
        }

        private ST_Vector3Int_PB _Items;
        /// <summary>
        /// The nested message is written length-delimited with key (2 &lt;&lt; 3) | 2 = 0x12. Its
        /// own encoded bytes follow after a varint byte count, and those bytes are decoded by the
        /// ST_Vector3Int_PB contract.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"Items", DataFormat = DataFormat.Default)]
        public ST_Vector3Int_PB Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A class with no members serializes to zero bytes. Any field a sender includes is stored in
    /// the extension object on read rather than rejected.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_BN2B_CreateBattle_PB")]
    public class MSG_BN2B_CreateBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_B2BN_CreateBattle_PB")]
    public class MSG_B2BN_CreateBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_BN2S_CreateBattle_PB")]
    public class MSG_BN2S_CreateBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries a battle server's address as a string plus a port, a scene id and a flag. All four
    /// are required, so each one is written even when it is empty, zero or false.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_Transfer2BattleServer_PB")]
    public class MSG_S2C_Transfer2BattleServer_PB : IExtensible
    {
        private string _BattleServerIP;
        [ProtoMember(1, IsRequired = true, Name=@"BattleServerIP", DataFormat = DataFormat.Default)]
        public string BattleServerIP
        {
            get { return _BattleServerIP; }
            set { _BattleServerIP = value; }
        }

        private int _BattleServerPort;
        /// <summary>
        /// The port is a varint. Values up to 127 take one byte after the key 0x10, and values up
        /// to 16383 take two; 9000, for example, is written as 10 A8 46.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"BattleServerPort", DataFormat = DataFormat.TwosComplement)]
        public int BattleServerPort
        {
            get { return _BattleServerPort; }
            set { _BattleServerPort = value; }
        }

        private int _SceneLogicID;
        [ProtoMember(3, IsRequired = true, Name=@"SceneLogicID", DataFormat = DataFormat.TwosComplement)]
        public int SceneLogicID
        {
            get { return _SceneLogicID; }
            set { _SceneLogicID = value; }
        }

        private bool _Recovery;
        /// <summary>
        /// A required bool is written even when false, as 20 00, where an optional one would be
        /// left out. Its value travels as a one-byte varint: 00 for false and 01 for true.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name=@"Recovery", DataFormat = DataFormat.Default)]
        public bool Recovery
        {
            get { return _Recovery; }
            set { _Recovery = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required fields, an int mode in field 1 and a bool in field 2. A message with both left
    /// at their defaults still encodes as four bytes: 08 00 10 00.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_BeginBattle_PB")]
    public class MSG_C2S_BeginBattle_PB : IExtensible
    {
        private int _Mode;
        [ProtoMember(1, IsRequired = true, Name=@"Mode", DataFormat = DataFormat.TwosComplement)]
        public int Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        private bool _Robot;
        [ProtoMember(2, IsRequired = true, Name=@"Robot", DataFormat = DataFormat.Default)]
        public bool Robot
        {
            get { return _Robot; }
            set { _Robot = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2P_BeginBattle_PB")]
    public class MSG_S2P_BeginBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Only a single required string, so the encoded message is 0A, then the UTF-8 length of
    /// TipContent, then its bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_Tip_PB")]
    public class MSG_S2C_Tip_PB : IExtensible
    {
        private string _TipContent;
        [ProtoMember(1, IsRequired = true, Name=@"TipContent", DataFormat = DataFormat.Default)]
        public string TipContent
        {
            get { return _TipContent; }
            set { _TipContent = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The request and MSG_S2C_CardLevelUp_PB both put CardType in field 1 as a varint. The reply
    /// only adds FromLevel in field 2, so the request's bytes also decode as a reply whose
    /// FromLevel is left at 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_CardLevelUp_PB")]
    public class MSG_C2S_CardLevelUp_PB : IExtensible
    {
        private int _CardType;
        [ProtoMember(1, IsRequired = true, Name=@"CardType", DataFormat = DataFormat.TwosComplement)]
        public int CardType
        {
            get { return _CardType; }
            set { _CardType = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_CardLevelUp_PB")]
    public class MSG_S2C_CardLevelUp_PB : IExtensible
    {
        private int _CardType;
        [ProtoMember(1, IsRequired = true, Name=@"CardType", DataFormat = DataFormat.TwosComplement)]
        public int CardType
        {
            get { return _CardType; }
            set { _CardType = value; }
        }

        private int _FromLevel;
        [ProtoMember(2, IsRequired = true, Name=@"FromLevel", DataFormat = DataFormat.TwosComplement)]
        public int FromLevel
        {
            get { return _FromLevel; }
            set { _FromLevel = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three required ints in fields 1 to 3. The reply class MSG_S2C_CardUse_PB repeats the first
    /// two with the same numbers and formats but does not carry BattleDeckIndex.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_CardUse_PB")]
    public class MSG_C2S_CardUse_PB : IExtensible
    {
        private int _OwnCardType;
        [ProtoMember(1, IsRequired = true, Name=@"OwnCardType", DataFormat = DataFormat.TwosComplement)]
        public int OwnCardType
        {
            get { return _OwnCardType; }
            set { _OwnCardType = value; }
        }

        private int _BattleCardType;
        [ProtoMember(2, IsRequired = true, Name=@"BattleCardType", DataFormat = DataFormat.TwosComplement)]
        public int BattleCardType
        {
            get { return _BattleCardType; }
            set { _BattleCardType = value; }
        }

        private int _BattleDeckIndex;
        [ProtoMember(3, IsRequired = true, Name=@"BattleDeckIndex", DataFormat = DataFormat.TwosComplement)]
        public int BattleDeckIndex
        {
            get { return _BattleDeckIndex; }
            set { _BattleDeckIndex = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The reply keeps the request's field numbers for OwnCardType and BattleCardType. Decoding a
    /// request with this class therefore puts BattleDeckIndex in the extension object instead of
    /// dropping it.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_CardUse_PB")]
    public class MSG_S2C_CardUse_PB : IExtensible
    {
        private int _OwnCardType;
        [ProtoMember(1, IsRequired = true, Name=@"OwnCardType", DataFormat = DataFormat.TwosComplement)]
        public int OwnCardType
        {
            get { return _OwnCardType; }
            set { _OwnCardType = value; }
        }

        private int _BattleCardType;
        [ProtoMember(2, IsRequired = true, Name=@"BattleCardType", DataFormat = DataFormat.TwosComplement)]
        public int BattleCardType
        {
            get { return _BattleCardType; }
            set { _BattleCardType = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required ints, TowerOwner in field 1 and TowerType in field 2, each written as a varint
    /// with keys 0x08 and 0x10.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2B_BattleTowerDown_PB")]
    public class MSG_C2B_BattleTowerDown_PB : IExtensible
    {
        private int _TowerOwner;
        [ProtoMember(1, IsRequired = true, Name=@"TowerOwner", DataFormat = DataFormat.TwosComplement)]
        public int TowerOwner
        {
            get { return _TowerOwner; }
            set { _TowerOwner = value; }
        }

        private int _TowerType;
        [ProtoMember(2, IsRequired = true, Name=@"TowerType", DataFormat = DataFormat.TwosComplement)]
        public int TowerType
        {
            get { return _TowerType; }
            set { _TowerType = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The chest list comes first in field 1 as repeated records with key 0x0A. NewChest follows in
    /// field 2 and, being required, is written even when false. An empty ChestList still yields the
    /// two bytes 10 00.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ChestAsset_PB")]
    public class MSG_S2C_ChestAsset_PB : IExtensible
    {
        private readonly List<ST_ChestEntry_PB> _ChestList = new List<ST_ChestEntry_PB>();
        [ProtoMember(1, Name=@"ChestList", DataFormat = DataFormat.Default)]
        public List<ST_ChestEntry_PB> ChestList
        {
            get { return _ChestList; }
        }

        private bool _NewChest;
        [ProtoMember(2, IsRequired = true, Name=@"NewChest", DataFormat = DataFormat.Default)]
        public bool NewChest
        {
            get { return _NewChest; }
            set { _NewChest = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Like the other empty classes here, it serializes to zero bytes and keeps any incoming fields
    /// in its extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_B2BN_BattleResult_PB")]
    public class MSG_B2BN_BattleResult_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2S_BattleResult_PB")]
    public class MSG_M2S_BattleResult_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both cancel-match contracts are memberless. Their encoded bytes are identical, so either
    /// class can decode the other's output.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2P_CancelMatch_PB")]
    public class MSG_S2P_CancelMatch_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_P2S_CancelMatch_PB")]
    public class MSG_P2S_CancelMatch_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_P2S_StartMatching_PB")]
    public class MSG_P2S_StartMatching_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2B_BeginBattle_PB")]
    public class MSG_C2B_BeginBattle_PB : IExtensible
    {
        /// <summary>
        /// TwosComplement on a ulong gives a plain unsigned varint. Its size grows with the value,
        /// at seven bits per byte: 2^40 takes six bytes, and only values of 2^63 and above need the
        /// full ten. MSG_S2C_PlayerLevelUp_PB's LevelUpTime instead uses FixedSize, which always
        /// takes eight bytes.
        /// </summary>
        private ulong _BeginBattleTimeStamp;
        [ProtoMember(1, IsRequired = true, Name=@"BeginBattleTimeStamp", DataFormat = DataFormat.TwosComplement)]
        public ulong BeginBattleTimeStamp
        {
            get { return _BeginBattleTimeStamp; }
            set { _BeginBattleTimeStamp = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_Open_Chest_PB")]
    public class MSG_C2S_Open_Chest_PB : IExtensible
    {
        /// <summary>
        /// ChestType and ChestLevel are required varints in fields 1 and 2. The message is
        /// therefore at least four bytes even when both are zero.
        /// </summary>
        private int _ChestType;
        [ProtoMember(1, IsRequired = true, Name=@"ChestType", DataFormat = DataFormat.TwosComplement)]
        public int ChestType
        {
            get { return _ChestType; }
            set { _ChestType = value; }
        }

        private int _ChestLevel;
        [ProtoMember(2, IsRequired = true, Name=@"ChestLevel", DataFormat = DataFormat.TwosComplement)]
        public int ChestLevel
        {
            get { return _ChestLevel; }
            set { _ChestLevel = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_Active_Chest_PB")]
    public class MSG_C2S_Active_Chest_PB : IExtensible
    {
        /// <summary>
        /// This Index is a message field, unrelated to the HasIndex interface. It is a required
        /// varint in field 1 and is sent even when it is 0.
        /// </summary>
        private int _Index;
        [ProtoMember(1, IsRequired = true, Name=@"Index", DataFormat = DataFormat.TwosComplement)]
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required levels plus a required fixed64 LevelUpTime. Every instance encodes to at least
    /// 2 + 2 + 9 = 13 bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_PlayerLevelUp_PB")]
    public class MSG_S2C_PlayerLevelUp_PB : IExtensible
    {
        private int _OldLevel;
        [ProtoMember(1, IsRequired = true, Name=@"OldLevel", DataFormat = DataFormat.TwosComplement)]
        public int OldLevel
        {
            get { return _OldLevel; }
            set { _OldLevel = value; }
        }

        private int _NewLevel;
        [ProtoMember(2, IsRequired = true, Name=@"NewLevel", DataFormat = DataFormat.TwosComplement)]
        public int NewLevel
        {
            get { return _NewLevel; }
            set { _NewLevel = value; }
        }

        /// <summary>
        /// Required and FixedSize, so a LevelUpTime of 0 is still written as key 0x19 followed by
        /// eight zero bytes.
        /// </summary>
        private ulong _LevelUpTime;
        [ProtoMember(3, IsRequired = true, Name=@"LevelUpTime", DataFormat = DataFormat.FixedSize)]
        public ulong LevelUpTime
        {
            get { return _LevelUpTime; }
            set { _LevelUpTime = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same two required level fields as the first two of MSG_S2C_PlayerLevelUp_PB, with the same
    /// numbers and formats. A PlayerLevelUp message decodes as this class, with LevelUpTime going
    /// to the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ArenaChange_PB")]
    public class MSG_S2C_ArenaChange_PB : IExtensible
    {
        private int _OldLevel;
        [ProtoMember(1, IsRequired = true, Name=@"OldLevel", DataFormat = DataFormat.TwosComplement)]
        public int OldLevel
        {
            get { return _OldLevel; }
            set { _OldLevel = value; }
        }

        private int _NewLevel;
        [ProtoMember(2, IsRequired = true, Name=@"NewLevel", DataFormat = DataFormat.TwosComplement)]
        public int NewLevel
        {
            get { return _NewLevel; }
            set { _NewLevel = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// MSG_S2C_AddGoldAnimation_PB and MSG_S2C_AddExpAnimation_PB share one layout: AddCount as a
    /// required varint in field 1. The bytes alone do not show which of the two was sent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_AddGoldAnimation_PB")]
    public class MSG_S2C_AddGoldAnimation_PB : IExtensible
    {
        private int _AddCount;
        [ProtoMember(1, IsRequired = true, Name=@"AddCount", DataFormat = DataFormat.TwosComplement)]
        public int AddCount
        {
            get { return _AddCount; }
            set { _AddCount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_AddExpAnimation_PB")]
    public class MSG_S2C_AddExpAnimation_PB : IExtensible
    {
        private int _AddCount;
        [ProtoMember(1, IsRequired = true, Name=@"AddCount", DataFormat = DataFormat.TwosComplement)]
        public int AddCount
        {
            get { return _AddCount; }
            set { _AddCount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same three field numbers as MSG_S2C_PlayerLevelUp_PB, but here LevelUpTime is optional. The
    /// two classes encode a zero time differently.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_PlayerUpgradeAnimation_PB")]
    public class MSG_S2C_PlayerUpgradeAnimation_PB : IExtensible
    {
        private int _OldLevel;
        [ProtoMember(1, IsRequired = true, Name=@"OldLevel", DataFormat = DataFormat.TwosComplement)]
        public int OldLevel
        {
            get { return _OldLevel; }
            set { _OldLevel = value; }
        }

        private int _NewLevel;
        [ProtoMember(2, IsRequired = true, Name=@"NewLevel", DataFormat = DataFormat.TwosComplement)]
        public int NewLevel
        {
            get { return _NewLevel; }
            set { _NewLevel = value; }
        }

        /// <summary>
        /// Optional with default 0, so a zero LevelUpTime is left out entirely, and an absent field
        /// reads back as 0 through the initializer. Any other value costs key 0x19 plus eight
        /// bytes.
        /// </summary>
        private ulong _LevelUpTime = default(ulong);
        [ProtoMember(3, IsRequired = false, Name=@"LevelUpTime", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0)]
        public ulong LevelUpTime
        {
            get { return _LevelUpTime; }
            set { _LevelUpTime = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A chest type followed by a repeated list of ST_OpenChestEntry_PB records with key 0x12. Each
    /// record carries its own fixed64 Current and nested Items message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_OpenChest_PB")]
    public class MSG_S2C_OpenChest_PB : IExtensible
    {
        private int _ChestType;
        [ProtoMember(1, IsRequired = true, Name=@"ChestType", DataFormat = DataFormat.TwosComplement)]
        public int ChestType
        {
            get { return _ChestType; }
            set { _ChestType = value; }
        }

        private readonly List<ST_OpenChestEntry_PB> _Items = new List<ST_OpenChestEntry_PB>();
        [ProtoMember(2, Name=@"Items", DataFormat = DataFormat.Default)]
        public List<ST_OpenChestEntry_PB> Items
        {
            get { return _Items; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The request carries only a ServerID. The matching reply, MSG_R2M_BattleRecord_PB, repeats
    /// ServerID in field 1 and adds the record list in field 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_M2R_BattleRecord_PB")]
    public class MSG_M2R_BattleRecord_PB : IExtensible
    {
        private int _ServerID;
        [ProtoMember(1, IsRequired = true, Name=@"ServerID", DataFormat = DataFormat.TwosComplement)]
        public int ServerID
        {
            get { return _ServerID; }
            set { _ServerID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_R2M_BattleRecord_PB")]
    public class MSG_R2M_BattleRecord_PB : IExtensible
    {
        private int _ServerID;
        [ProtoMember(1, IsRequired = true, Name=@"ServerID", DataFormat = DataFormat.TwosComplement)]
        public int ServerID
        {
            get { return _ServerID; }
            set { _ServerID = value; }
        }

        /// <summary>
        /// Records decoded from field 2 are added through the getter. This is the same element type
        /// that MSG_S2C_BattleRecord_PB holds in its field 1.
        /// </summary>
        private readonly List<ST_Record_PB> _List = new List<ST_Record_PB>();
        [ProtoMember(2, Name=@"List", DataFormat = DataFormat.Default)]
        public List<ST_Record_PB> List
        {
            get { return _List; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The same records as the reply above, but here the list sits in field 1 with no ServerID, so
    /// each record's key is 0x0A rather than 0x12.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_BattleRecord_PB")]
    public class MSG_S2C_BattleRecord_PB : IExtensible
    {
        private readonly List<ST_Record_PB> _List = new List<ST_Record_PB>();
        [ProtoMember(1, Name=@"List", DataFormat = DataFormat.Default)]
        public List<ST_Record_PB> List
        {
            get { return _List; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required varints, RecordID in field 1 and UID in field 2. The reply
    /// MSG_S2C_PlayRecord_PB repeats RecordID in its field 1.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_PlayRecord_PB")]
    public class MSG_C2S_PlayRecord_PB : IExtensible
    {
        private int _RecordID;
        [ProtoMember(1, IsRequired = true, Name=@"RecordID", DataFormat = DataFormat.TwosComplement)]
        public int RecordID
        {
            get { return _RecordID; }
            set { _RecordID = value; }
        }

        private int _UID;
        [ProtoMember(2, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_PlayFriendBattleRecord_PB")]
    public class MSG_S2CL_PlayFriendBattleRecord_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// RecordID, RandomSeed and KeyFrameStep are required varints in fields 1 to 3. The events
    /// follow as repeated records in field 4 with key 0x22, listed in the order they were added.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_PlayRecord_PB")]
    public class MSG_S2C_PlayRecord_PB : IExtensible
    {
        private int _RecordID;
        [ProtoMember(1, IsRequired = true, Name=@"RecordID", DataFormat = DataFormat.TwosComplement)]
        public int RecordID
        {
            get { return _RecordID; }
            set { _RecordID = value; }
        }

        private int _RandomSeed;
        /// <summary>
        /// A negative RandomSeed still encodes, but, like any negative TwosComplement int, it takes
        /// ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"RandomSeed", DataFormat = DataFormat.TwosComplement)]
        public int RandomSeed
        {
            get { return _RandomSeed; }
            set { _RandomSeed = value; }
        }

        private int _KeyFrameStep;
        [ProtoMember(3, IsRequired = true, Name=@"KeyFrameStep", DataFormat = DataFormat.TwosComplement)]
        public int KeyFrameStep
        {
            get { return _KeyFrameStep; }
            set { _KeyFrameStep = value; }
        }

        private readonly List<ST_KeyFrameEvent_PB> _EventList = new List<ST_KeyFrameEvent_PB>();
        [ProtoMember(4, Name=@"EventList", DataFormat = DataFormat.Default)]
        public List<ST_KeyFrameEvent_PB> EventList
        {
            get { return _EventList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single required int in field 1, sent even when it is 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ChangeBattleDeck_PB")]
    public class MSG_C2S_ChangeBattleDeck_PB : IExtensible
    {
        private int _CurBattleDeck;
        [ProtoMember(1, IsRequired = true, Name=@"CurBattleDeck", DataFormat = DataFormat.TwosComplement)]
        public int CurBattleDeck
        {
            get { return _CurBattleDeck; }
            set { _CurBattleDeck = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The client-to-battle and battle-to-client chat contracts have the same single field, ChatID,
    /// as a varint in field 1. The bytes from one can be decoded as the other.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2B_BattleChat_PB")]
    public class MSG_C2B_BattleChat_PB : IExtensible
    {
        private int _ChatID;
        [ProtoMember(1, IsRequired = true, Name=@"ChatID", DataFormat = DataFormat.TwosComplement)]
        public int ChatID
        {
            get { return _ChatID; }
            set { _ChatID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_B2C_BattleChat_PB")]
    public class MSG_B2C_BattleChat_PB : IExtensible
    {
        private int _ChatID;
        [ProtoMember(1, IsRequired = true, Name=@"ChatID", DataFormat = DataFormat.TwosComplement)]
        public int ChatID
        {
            get { return _ChatID; }
            set { _ChatID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// CardID is a required varint in field 1. A card id of 0 is still written, as 08 00.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ViewNewCard_PB")]
    public class MSG_C2S_ViewNewCard_PB : IExtensible
    {
        private int _CardID;
        [ProtoMember(1, IsRequired = true, Name=@"CardID", DataFormat = DataFormat.TwosComplement)]
        public int CardID
        {
            get { return _CardID; }
            set { _CardID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both prepare-friend-battle contracts are memberless, like MSG_S2CL_PlayFriendBattleRecord_PB
    /// above. Each encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_CL2S_PrepareFriendBattle_PB")]
    public class MSG_CL2S_PrepareFriendBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_PrepareFriendBattle_PB")]
    public class MSG_S2CL_PrepareFriendBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Only the activity record list, in field 1 with key 0x0A per entry. An instance with an empty
    /// list serializes to zero bytes, the same as the memberless classes in this file.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ActivityRecordAssetInfo_PB")]
    public class MSG_S2C_ActivityRecordAssetInfo_PB : IExtensible
    {
        private readonly List<ST_ActivityRecordEntry_PB> _ActivityRecordList = new List<ST_ActivityRecordEntry_PB>();
        [ProtoMember(1, Name=@"ActivityRecordList", DataFormat = DataFormat.Default)]
        public List<ST_ActivityRecordEntry_PB> ActivityRecordList
        {
            get { return _ActivityRecordList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
