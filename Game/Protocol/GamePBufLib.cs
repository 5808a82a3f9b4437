/*
 * Declares the protobuf-net contracts for a game's network messages. Each class is a plain data
 * holder whose properties are bound to numbered protobuf fields, and the serializer reads and
 * writes an instance only through those properties, so nothing here runs logic of its own. The
 * wire bytes depend on the field numbers and the DataFormat of each member, not on property or
 * contract names. Repeated fields are readonly lists that the serializer appends to. Nested
 * members hold other contract types, encoded as length-delimited sub-messages, as ST_Wording_PB
 * does with ST_WordingParam_PB. Every class implements IExtensible through a private, lazily
 * created extension object.
 */
namespace Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_WordingParam_PB")]
    public partial class ST_WordingParam_PB : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The public parameterless constructor lets the serializer create an empty instance and
        /// then assign each field it reads through the setters. Because each class is partial, any
        /// extra setup must live in another part, since this constructor does nothing.
        /// </summary>
        public ST_WordingParam_PB() {}
        
        /// <summary>
        /// Field 1 is required and varint-encoded, so it is written even when it is 0. The key byte
        /// is (1 &lt;&lt; 3) | 0 = 0x08, so Type 0 costs two bytes (0x08 0x00), while Type 150
        /// costs three (0x08 0x96 0x01).
        /// </summary>
        private uint _Type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// The "" initializer matches DefaultValue(""), so an empty ParamStr is omitted on write,
        /// and an absent field reads back as "" rather than null. If the initializer and the
        /// attribute ever differ, a value equal to the attribute is dropped on write and comes back
        /// as the initializer on read.
        /// </summary>
        private string _ParamStr = "";
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ParamStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ParamStr
        {
            get { return _ParamStr; }
            set { _ParamStr = value; }
        }

        /// <summary>
        /// Holds protobuf fields whose numbers this contract does not declare, so a message read
        /// from a peer with more fields and written again keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to Extensible.GetExtensionObject, which creates the backing store on first use
        /// only when createIfMissing is true. Otherwise it may return null when nothing has been
        /// stored yet.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_Wording_PB")]
    public partial class ST_Wording_PB : global::ProtoBuf.IExtensible
    {

        public ST_Wording_PB() {}
        
        /// <summary>
        /// WordTempID is optional with default 0, so 0 is never written. A receiver cannot tell an
        /// explicit 0 from a missing field, and both read back as 0.
        /// </summary>
        private uint _WordTempID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"WordTempID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint WordTempID
        {
            get { return _WordTempID; }
            set { _WordTempID = value; }
        }
        private string _WordTemp = "";
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"WordTemp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string WordTemp
        {
            get { return _WordTemp; }
            set { _WordTemp = value; }
        }
        /// <summary>
        /// Repeated field 3 writes each ST_WordingParam_PB as its own length-delimited entry in
        /// list order. On read, each entry is appended with Add, so merging data into an instance
        /// that already has entries extends the list instead of replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_WordingParam_PB> _Params = new global::System.Collections.Generic.List<ST_WordingParam_PB>();
        [global::ProtoBuf.ProtoMember(3, Name=@"Params", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_WordingParam_PB> Params
        {
            // The property has no setter, so Params is never null. Callers fill it with Add or
            // Clear rather than assigning a new list.
            get { return _Params; }
        }

        /// <summary>
        /// The extension slot belongs to each instance, so unknown fields captured while reading
        /// one ST_Wording_PB do not appear on any other instance.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_SystemConfig_PB")]
    public partial class MSG_S2C_SystemConfig_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_SystemConfig_PB() {}
        
        /// <summary>
        /// The value is a signed int encoded as a plain varint, not zigzag. A cost of 100 takes one
        /// byte after the key, but any negative value such as -1 is sign-extended and takes ten
        /// bytes.
        /// </summary>
        private int _CreateClanCost;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CreateClanCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CreateClanCost
        {
            get { return _CreateClanCost; }
            set { _CreateClanCost = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2S_CreateAccount_PB")]
    public partial class MSG_C2S_CreateAccount_PB : global::ProtoBuf.IExtensible
    {

        public MSG_C2S_CreateAccount_PB() {}
        
        /// <summary>
        /// There is no initializer here, unlike the "" defaults in the wording classes, so
        /// AccountName stays null until assigned. The field is marked required, so the contract
        /// expects it on every message.
        /// </summary>
        private string _AccountName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AccountName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AccountName
        {
            get { return _AccountName; }
            set { _AccountName = value; }
        }
        /// <summary>
        /// The class stores whatever string is assigned and encodes it on the wire as UTF-8 bytes
        /// with a length prefix. It applies no other transformation.
        /// </summary>
        private string _AccountPass;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"AccountPass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AccountPass
        {
            get { return _AccountPass; }
            set { _AccountPass = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_CreateAccount_PB")]
    public partial class MSG_S2C_CreateAccount_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_CreateAccount_PB() {}
        
        /// <summary>
        /// The meaning of each ResultCode value is not defined in this class. It is a signed varint
        /// like the other int fields, so negative codes cost ten bytes on the wire.
        /// </summary>
        private int _ResultCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2S_DebugCommand")]
    public partial class MSG_C2S_DebugCommand : global::ProtoBuf.IExtensible
    {

        public MSG_C2S_DebugCommand() {}
        
        /// <summary>
        /// The property name starts lowercase, and the Name in the attribute matches it. Only tag 1
        /// reaches the wire, so renaming the property leaves the bytes unchanged, but changing the
        /// tag number breaks existing peers.
        /// </summary>
        private string _debugCommandList;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"debugCommandList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string debugCommandList
        {
            get { return _debugCommandList; }
            set { _debugCommandList = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2S_CreateChar_PB")]
    public partial class MSG_C2S_CreateChar_PB : global::ProtoBuf.IExtensible
    {

        public MSG_C2S_CreateChar_PB() {}
        
        /// <summary>
        /// Both members of this request are required. CharTypeID is a signed varint and CharName a
        /// UTF-8 string that starts null until set.
        /// </summary>
        private int _CharTypeID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CharTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CharTypeID
        {
            get { return _CharTypeID; }
            set { _CharTypeID = value; }
        }
        private string _CharName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CharName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string CharName
        {
            get { return _CharName; }
            set { _CharName = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_CreateChar_PB")]
    public partial class MSG_S2C_CreateChar_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_CreateChar_PB() {}
        
        /// <summary>
        /// ResultCode here is an int varint, while CharID next to it uses a fixed-width encoding.
        /// The two fields are therefore carried with different wire types even though both are
        /// small integers.
        /// </summary>
        private int _ResultCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }
        private uint _CharID;
        /// <summary>
        /// FixedSize makes this a fixed32 field that always takes 4 bytes after the key. For
        /// example, CharID 7 uses 4 bytes where a varint would use 1. Varints reach 5 bytes at
        /// 2^28, so from 268,435,456 upward fixed32 is smaller. The peer must decode it as fixed32,
        /// because switching to a varint changes the wire type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CharID", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint CharID
        {
            get { return _CharID; }
            set { _CharID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2S_Login_PB")]
    public partial class MSG_C2S_Login_PB : global::ProtoBuf.IExtensible
    {

        public MSG_C2S_Login_PB() {}
        
        /// <summary>
        /// Bytes are written length-delimited and kept exactly as given. The array starts null, and
        /// the class keeps a reference to the array it was given rather than copying it.
        /// </summary>
        private byte[] _SessionKey;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SessionKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] SessionKey
        {
            get { return _SessionKey; }
            set { _SessionKey = value; }
        }
        /// <summary>
        /// The second required field is a signed varint, so the same ten-byte cost applies to
        /// negative IDs as to other int fields.
        /// </summary>
        private int _RecoverSceneLogicID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RecoverSceneLogicID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RecoverSceneLogicID
        {
            get { return _RecoverSceneLogicID; }
            set { _RecoverSceneLogicID = value; }
        }
        /// <summary>
        /// The null initializer matches DefaultValue(default(ST_DeviceInfo_PB)), which is null, so
        /// an unset DeviceInfo is simply omitted. When set, the nested message is written
        /// length-delimited under tag 3.
        /// </summary>
        private ST_DeviceInfo_PB _DeviceInfo = null;
        [global::System.ComponentModel.DefaultValue(default(ST_DeviceInfo_PB))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"DeviceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ST_DeviceInfo_PB DeviceInfo
        {
            get { return _DeviceInfo; }
            set { _DeviceInfo = value; }
        }
        /// <summary>
        /// bool.Parse("False") evaluates to false, which equals DefaultValue(false). As a result,
        /// false is never written and true goes out as the varint 1 under tag 4.
        /// </summary>
        private bool _WhiteUser = bool.Parse("False");
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"WhiteUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool WhiteUser
        {
            get { return _WhiteUser; }
            set { _WhiteUser = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_Login_PB")]
    public partial class MSG_S2C_Login_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_Login_PB() {}
        
        /// <summary>
        /// Unlike the int ResultCode fields in the other replies, this one is an unsigned fixed32.
        /// Code that handles result codes from several messages therefore deals with two different
        /// integer types and encodings.
        /// </summary>
        private uint _ResultCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }
        /// <summary>
        /// UserID is also a fixed32, so it always takes 4 bytes regardless of magnitude.
        /// </summary>
        private uint _UserID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserID", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        /// <summary>
        /// This bool is required, so it is written even when false, unlike the optional WhiteUser
        /// in the request, which is omitted when false.
        /// </summary>
        private bool _RecoverOffLine;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"RecoverOffLine", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool RecoverOffLine
        {
            get { return _RecoverOffLine; }
            set { _RecoverOffLine = value; }
        }
        private int _PlayerState;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PlayerState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerState
        {
            get { return _PlayerState; }
            set { _PlayerState = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2B_Login_PB")]
    public partial class MSG_C2B_Login_PB : global::ProtoBuf.IExtensible
    {

        public MSG_C2B_Login_PB() {}
        
        /// <summary>
        /// Uid is a signed int varint, while UserID in MSG_S2C_Login_PB is an unsigned fixed32. If
        /// a value passes between them, anything above int.MaxValue wraps around. For example,
        /// 3,000,000,000 cast to int becomes -1,294,967,296.
        /// </summary>
        private int _Uid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Uid
        {
            get { return _Uid; }
            set { _Uid = value; }
        }
        /// <summary>
        /// This field is optional with default false, so only true appears on the wire.
        /// </summary>
        private bool _Recovery = bool.Parse("False");
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Recovery", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Recovery
        {
            get { return _Recovery; }
            set { _Recovery = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_B2C_Login_PB")]
    public partial class MSG_B2C_Login_PB : global::ProtoBuf.IExtensible
    {

        public MSG_B2C_Login_PB() {}
        
        private int _Result;
        /// <summary>
        /// The only field uses tag 2, and no member here uses tag 1. A peer must read Result from
        /// tag 2, and renumbering it would silently leave Result at 0 on the receiving side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2B_EnterScene_PB")]
    public partial class MSG_C2B_EnterScene_PB : global::ProtoBuf.IExtensible
    {

        public MSG_C2B_EnterScene_PB() {}
        
        /// <summary>
        /// The single required field is a signed varint holding the scene ID.
        /// </summary>
        private int _SceneLogicID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SceneLogicID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SceneLogicID
        {
            get { return _SceneLogicID; }
            set { _SceneLogicID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_B2C_EnterScene_PB")]
    public partial class MSG_B2C_EnterScene_PB : global::ProtoBuf.IExtensible
    {

        public MSG_B2C_EnterScene_PB() {}
        
        /// <summary>
        /// Result is a required bool, so false is still written explicitly. A receiver can
        /// therefore distinguish it from an empty message body.
        /// </summary>
        private bool _Result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
        /// <summary>
        /// The name is spelled Arenalevel here and ArenaLevel in MSG_S2C_BattleAsset_PB. Only the
        /// tag and format reach the wire, so the casing difference has no effect on the bytes.
        /// </summary>
        private int _Arenalevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Arenalevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Arenalevel
        {
            get { return _Arenalevel; }
            set { _Arenalevel = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2B_PlayerAction_PB")]
    public partial class MSG_C2B_PlayerAction_PB : global::ProtoBuf.IExtensible
    {

        public MSG_C2B_PlayerAction_PB() {}
        
        /// <summary>
        /// OpType and CardType are both required signed varints. Their allowed values are not
        /// constrained anywhere in this class.
        /// </summary>
        private int _OpType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"OpType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int OpType
        {
            get { return _OpType; }
            set { _OpType = value; }
        }
        private int _CardType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CardType
        {
            get { return _CardType; }
            set { _CardType = value; }
        }
        /// <summary>
        /// Position is a required nested message that starts null, because no instance is created
        /// here. A sender assigns it explicitly before the message is filled in.
        /// </summary>
        private ST_Vector3Int_PB _Position;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ST_Vector3Int_PB Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_B2C_KeyFrameEvent_PB")]
    public partial class MSG_B2C_KeyFrameEvent_PB : global::ProtoBuf.IExtensible
    {

        public MSG_B2C_KeyFrameEvent_PB() {}
        
        /// <summary>
        /// Event is the only payload: one required nested ST_KeyFrameEvent_PB, written
        /// length-delimited under tag 1 and null until assigned.
        /// </summary>
        private ST_KeyFrameEvent_PB _Event;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ST_KeyFrameEvent_PB Event
        {
            get { return _Event; }
            set { _Event = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_B2C_BeginBattle_PB")]
    public partial class MSG_B2C_BeginBattle_PB : global::ProtoBuf.IExtensible
    {

        public MSG_B2C_BeginBattle_PB() {}
        
        /// <summary>
        /// The three timing fields are required signed varints. Their range is limited to int, at
        /// most 2,147,483,647, and their units are not defined in this class.
        /// </summary>
        private int _KeyFrameStep;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"KeyFrameStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int KeyFrameStep
        {
            get { return _KeyFrameStep; }
            set { _KeyFrameStep = value; }
        }
        private int _DelayBeginTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DelayBeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int DelayBeginTime
        {
            get { return _DelayBeginTime; }
            set { _DelayBeginTime = value; }
        }
        private int _BeginTimeStamp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"BeginTimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BeginTimeStamp
        {
            get { return _BeginTimeStamp; }
            set { _BeginTimeStamp = value; }
        }
        /// <summary>
        /// Each player entry is a separate length-delimited element under tag 4, kept in list
        /// order. On read, entries are appended to this readonly list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_BattelePlayerEntry_PB> _PlayerList = new global::System.Collections.Generic.List<ST_BattelePlayerEntry_PB>();
        [global::ProtoBuf.ProtoMember(4, Name=@"PlayerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_BattelePlayerEntry_PB> PlayerList
        {
            get { return _PlayerList; }
        }
  
        /// <summary>
        /// The name is spelled RecoverOffline here and RecoverOffLine in MSG_S2C_Login_PB. The two
        /// are separate fields in separate messages, and the spelling has no effect on the wire.
        /// </summary>
        private bool _RecoverOffline;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"RecoverOffline", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool RecoverOffline
        {
            get { return _RecoverOffline; }
            set { _RecoverOffline = value; }
        }
        /// <summary>
        /// The property is named List while its type is a generic List. Because every type
        /// reference in this file is written with the global:: prefix, the property name does not
        /// hide the collection type inside this class.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_KeyFrameEvent_PB> _List = new global::System.Collections.Generic.List<ST_KeyFrameEvent_PB>();
        [global::ProtoBuf.ProtoMember(6, Name=@"List", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_KeyFrameEvent_PB> List
        {
            get { return _List; }
        }

        /// <summary>
        /// Repeated ints with no IsPacked setting are written one key per element. For example, the
        /// values 1, 2 and 3 take 3 key bytes plus 3 value bytes, 6 bytes in all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _BattleCardList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(7, Name=@"BattleCardList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> BattleCardList
        {
            get { return _BattleCardList; }
        }

        /// <summary>
        /// ResultMode is required and written even when 0. It is encoded like the other int fields.
        /// </summary>
        private int _ResultMode;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ResultMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ResultMode
        {
            get { return _ResultMode; }
            set { _ResultMode = value; }
        }
        /// <summary>
        /// This optional fixed64 field takes 8 bytes whenever it is written. Because its default is
        /// 0, a value of 0 is omitted and is indistinguishable from a missing timestamp.
        /// </summary>
        private ulong _RealBattleBeginTime = default(ulong);
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"RealBattleBeginTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong RealBattleBeginTime
        {
            get { return _RealBattleBeginTime; }
            set { _RealBattleBeginTime = value; }
        }
        /// <summary>
        /// LatestKeyFrame defaults to 0 and is omitted when 0. Readers that receive no field see 0,
        /// the same as an explicit zero.
        /// </summary>
        private int _LatestKeyFrame = default(int);
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"LatestKeyFrame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LatestKeyFrame
        {
            get { return _LatestKeyFrame; }
            set { _LatestKeyFrame = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_CashAssetInfo_PB")]
    public partial class MSG_S2C_CashAssetInfo_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_CashAssetInfo_PB() {}
        
        /// <summary>
        /// The message carries only this repeated field. An empty CashList therefore serializes to
        /// no bytes at all, and reading that back yields an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_CashAssetEntry_PB> _CashList = new global::System.Collections.Generic.List<ST_CashAssetEntry_PB>();
        [global::ProtoBuf.ProtoMember(1, Name=@"CashList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_CashAssetEntry_PB> CashList
        {
            get { return _CashList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_BattleAsset_PB")]
    public partial class MSG_S2C_BattleAsset_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_BattleAsset_PB() {}
        
        /// <summary>
        /// All six counters in this message are required signed varints. Each is written even at 0,
        /// so a receiver always gets an explicit value for every counter.
        /// </summary>
        private int _WinCount;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"WinCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WinCount
        {
            get { return _WinCount; }
            set { _WinCount = value; }
        }
        private int _ThreeCrownWinCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ThreeCrownWinCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ThreeCrownWinCount
        {
            get { return _ThreeCrownWinCount; }
            set { _ThreeCrownWinCount = value; }
        }
        private int _HighestHonorCount;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"HighestHonorCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int HighestHonorCount
        {
            get { return _HighestHonorCount; }
            set { _HighestHonorCount = value; }
        }
        private int _CurHonorCount;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"CurHonorCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurHonorCount
        {
            get { return _CurHonorCount; }
            set { _CurHonorCount = value; }
        }
        private int _CurFavoriteCard;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"CurFavoriteCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurFavoriteCard
        {
            get { return _CurFavoriteCard; }
            set { _CurFavoriteCard = value; }
        }
        private int _ArenaLevel;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"ArenaLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ArenaLevel
        {
            get { return _ArenaLevel; }
            set { _ArenaLevel = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_CardAsset_PB")]
    public partial class MSG_S2C_CardAsset_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_CardAsset_PB() {}
        
        /// <summary>
        /// CardList and BattleDeckList are independent repeated nested fields. Each element is
        /// appended on read in the order received.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_CardAssetEntry_PB> _CardList = new global::System.Collections.Generic.List<ST_CardAssetEntry_PB>();
        [global::ProtoBuf.ProtoMember(1, Name=@"CardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_CardAssetEntry_PB> CardList
        {
            get { return _CardList; }
        }

        private readonly global::System.Collections.Generic.List<ST_BattleDeck_PB> _BattleDeckList = new global::System.Collections.Generic.List<ST_BattleDeck_PB>();
        [global::ProtoBuf.ProtoMember(2, Name=@"BattleDeckList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_BattleDeck_PB> BattleDeckList
        {
            get { return _BattleDeckList; }
        }

        /// <summary>
        /// CurBattleDeck is a plain int. Nothing in this class checks it against the length or
        /// contents of BattleDeckList.
        /// </summary>
        private int _CurBattleDeck;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"CurBattleDeck", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurBattleDeck
        {
            get { return _CurBattleDeck; }
            set { _CurBattleDeck = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_Player_Property_PB")]
    public partial class MSG_S2C_Player_Property_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_Player_Property_PB() {}
        
        /// <summary>
        /// PlayerLevel and Exp are required signed varints, written even when 0.
        /// </summary>
        private int _PlayerLevel;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerLevel
        {
            get { return _PlayerLevel; }
            set { _PlayerLevel = value; }
        }
        private int _Exp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Exp
        {
            get { return _Exp; }
            set { _Exp = value; }
        }
        /// <summary>
        /// CharName has no initializer, so it starts null. That differs from the string fields
        /// initialized to "" at the top of the file.
        /// </summary>
        private string _CharName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"CharName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string CharName
        {
            get { return _CharName; }
            set { _CharName = value; }
        }
        /// <summary>
        /// CreateTime is a fixed64 that always takes 8 bytes after the key. Its time unit and epoch
        /// are not defined in this class.
        /// </summary>
        private ulong _CreateTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"CreateTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_C2S_SyncAllInfo_PB")]
    public partial class MSG_C2S_SyncAllInfo_PB : global::ProtoBuf.IExtensible
    {

        public MSG_C2S_SyncAllInfo_PB() {}
        
        /// <summary>
        /// The request and its reply both declare a single required int Step under tag 1 as a
        /// varint. Their encoded bytes therefore have the same layout, and either class can parse
        /// the other's payload.
        /// </summary>
        private int _Step;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Step
        {
            get { return _Step; }
            set { _Step = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_S2C_SyncAllInfo_PB")]
    public partial class MSG_S2C_SyncAllInfo_PB : global::ProtoBuf.IExtensible
    {

        public MSG_S2C_SyncAllInfo_PB() {}
        
        /// <summary>
        /// Step mirrors the request's field exactly. Any change to its tag or format here must be
        /// matched in MSG_C2S_SyncAllInfo_PB to keep that shared layout.
        /// </summary>
        private int _Step;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Step
        {
            get { return _Step; }
            set { _Step = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
