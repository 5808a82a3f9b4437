/*
 * Declares protobuf-net contracts for task, profile, mail, activity, sign-in, lamp and
 * server-to-server messages, so the runtime model can turn each class into bytes by its
 * ProtoMember numbers and back. Each class keeps its payload in private backing fields behind
 * plain properties. Repeated fields are read-only lists created with the object, so decoding
 * appends to them and they are never null. Every class also implements IExtensible, and
 * protobuf-net puts any wire field whose number the class does not declare into its extension
 * store. Nested contracts tie the classes together: MSG_S2C_TaskAssetInfo_PB holds
 * ST_TaskAssetEntry_PB, MSG_S2C_ShowLamp_PB holds ST_Lamp_PB, and MSG_S2C_StuffList_PB is tagged
 * with StuffSourceFrom.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Task, profile, activity, sign-in, lamp and server-to-server messages that GamePBSerializer keys but 002 lacked.
// Classes whose Read/Write is in GamePBSerializer match those methods field for field; the others carry
// the members the game uses, numbered in the order written here, and go through protobuf-net's
// runtime model. A class with an empty body is only named by GamePBSerializer.
namespace Protocol
{
    /// <summary>
    /// One task's progress, used as an element of MSG_S2C_TaskAssetInfo_PB.TaskList. The first
    /// three members are required, so protobuf-net writes them even when they are zero. TaskID 5,
    /// TaskState 0 and CurConditionCount 2 encode as 08 05 10 00 18 02, each key being the field
    /// number shifted left by three.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_TaskAssetEntry_PB")]
    public class ST_TaskAssetEntry_PB : IExtensible
    {
        private int _TaskID;
        [ProtoMember(1, IsRequired = true, Name=@"TaskID", DataFormat = DataFormat.TwosComplement)]
        public int TaskID
        {
            get { return _TaskID; }
            set { _TaskID = value; }
        }

        /// <summary>
        /// Declared as int rather than ETaskState, so protobuf-net copies whatever number the peer
        /// sends without checking it against the enum below. Comparing it with TS_ONGOING needs a
        /// cast.
        /// </summary>
        private int _TaskState;
        [ProtoMember(2, IsRequired = true, Name=@"TaskState", DataFormat = DataFormat.TwosComplement)]
        public int TaskState
        {
            get { return _TaskState; }
            set { _TaskState = value; }
        }

        private int _CurConditionCount;
        [ProtoMember(3, IsRequired = true, Name=@"CurConditionCount", DataFormat = DataFormat.TwosComplement)]
        public int CurConditionCount
        {
            get { return _CurConditionCount; }
            set { _CurConditionCount = value; }
        }

        /// <summary>
        /// Optional with DefaultValue(0), so protobuf-net leaves the field off the wire while it is
        /// 0. The initializer gives that same 0 when a decoded message lacks the field, so an
        /// absent field and a zero read back alike. If one of the two values changed without the
        /// other, a written value could come back different after a round trip.
        /// </summary>
        private int _Parameter = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"Parameter", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Parameter
        {
            get { return _Parameter; }
            set { _Parameter = value; }
        }

        /// <summary>
        /// Values of TaskState. A task stays TS_ONGOING until its reward is taken.
        /// </summary>
        [ProtoContract(Name=@"ETaskState")]
        public enum ETaskState
        {
            /// <summary>
            /// The ProtoEnum Value is the wire number, and it equals the C# value, so a cast and a
            /// decode give the same member.
            /// </summary>
            [ProtoEnum(Name=@"TS_ONGOING", Value=0)]
            TS_ONGOING = 0
        }

        /// <summary>
        /// Holds fields whose numbers this class does not declare, so they survive a decode and
        /// re-encode. Extensible.GetExtensionObject creates the store on the first call with
        /// createIfMissing true; until then it returns null. Every class below repeats this
        /// pattern.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Has no ProtoMember, so every field of an incoming payload goes only to the extension store.
    /// An instance that was only constructed serializes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2S_Msg2Client_PB")]
    public class MSG_S2S_Msg2Client_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_TrainingAsset_PB")]
    public class MSG_S2C_TrainingAsset_PB : IExtensible
    {
        /// <summary>
        /// Required, so 0 is still written as 08 00. With TwosComplement, a negative value takes
        /// ten bytes as a varint.
        /// </summary>
        private int _TrainingProgress;
        [ProtoMember(1, IsRequired = true, Name=@"TrainingProgress", DataFormat = DataFormat.TwosComplement)]
        public int TrainingProgress
        {
            get { return _TrainingProgress; }
            set { _TrainingProgress = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_PlayerProfile_PB")]
    public class MSG_C2S_PlayerProfile_PB : IExtensible
    {
        /// <summary>
        /// Required UID. It is written under key 0x08 even when it is 0, so a peer cannot tell an
        /// unset UID from UID 0.
        /// </summary>
        private int _UID;
        [ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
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

    [Serializable, ProtoContract(Name=@"MSG_S2C_PlayerProfile_PB")]
    public class MSG_S2C_PlayerProfile_PB : IExtensible
    {
        /// <summary>
        /// Written as key 0x0A, the byte length of the nested message, then ST_PlayerProfile_PB's
        /// own encoding.
        /// </summary>
        private ST_PlayerProfile_PB _Profile;
        [ProtoMember(1, IsRequired = true, Name=@"Profile", DataFormat = DataFormat.Default)]
        public ST_PlayerProfile_PB Profile
        {
            get { return _Profile; }
            set { _Profile = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_PlayerRename_PB")]
    public class MSG_C2S_PlayerRename_PB : IExtensible
    {
        /// <summary>
        /// A length-delimited UTF-8 string: "abc" encodes as 0A 03 61 62 63. The length counts
        /// bytes, not characters.
        /// </summary>
        private string _Name;
        [ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_PlayerRename_PB")]
    public class MSG_S2C_PlayerRename_PB : IExtensible
    {
        /// <summary>
        /// A bare int. Any meaning of its values is left to the code that reads it.
        /// </summary>
        private int _Result;
        [ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = DataFormat.TwosComplement)]
        public int Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This class and the next three have empty bodies, like MSG_S2S_Msg2Client_PB. They differ
    /// only in the contract name given to protobuf-net.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2M_ReqPlayerProfile_PB")]
    public class MSG_S2M_ReqPlayerProfile_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2S_ReqPlayerProfile_PB")]
    public class MSG_M2S_ReqPlayerProfile_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2M_RltPlayerProfile_PB")]
    public class MSG_S2M_RltPlayerProfile_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2S_RltPlayerProfile_PB")]
    public class MSG_M2S_RltPlayerProfile_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_TaskAssetInfo_PB")]
    public class MSG_S2C_TaskAssetInfo_PB : IExtensible
    {
        /// <summary>
        /// There is no setter, so protobuf-net adds each decoded entry to the list made by the
        /// initializer. Decoding into an instance that already holds entries appends rather than
        /// replaces. Without IsPacked, each entry goes out as its own 0A record, so two tasks make
        /// two length-prefixed records, read back in the same order.
        /// </summary>
        private readonly List<ST_TaskAssetEntry_PB> _TaskList = new List<ST_TaskAssetEntry_PB>();
        [ProtoMember(1, Name=@"TaskList", DataFormat = DataFormat.Default)]
        public List<ST_TaskAssetEntry_PB> TaskList
        {
            get { return _TaskList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_TaskReward_PB")]
    public class MSG_C2S_TaskReward_PB : IExtensible
    {
        /// <summary>
        /// The same field number and format as ST_TaskAssetEntry_PB.TaskID, so a TaskID taken from
        /// an entry travels unchanged.
        /// </summary>
        private int _TaskID;
        [ProtoMember(1, IsRequired = true, Name=@"TaskID", DataFormat = DataFormat.TwosComplement)]
        public int TaskID
        {
            get { return _TaskID; }
            set { _TaskID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Empty like the server-to-server profile messages above: add and remove carry nothing
    /// protobuf-net can bind, and anything received stays in the extension store.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2M_AddNewPlayer_PB")]
    public class MSG_S2M_AddNewPlayer_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2M_RemovePlayer_PB")]
    public class MSG_S2M_RemovePlayer_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2CL_AddNewPlayer_PB")]
    public class MSG_M2CL_AddNewPlayer_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2CL_RemovePlayer_PB")]
    public class MSG_M2CL_RemovePlayer_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_KickMember_PB")]
    public class MSG_C2S_KickMember_PB : IExtensible
    {
        /// <summary>
        /// UID and ClanID use field numbers 1 and 2. UID 300 in clan 2 encodes as 08 AC 02 10 02:
        /// 300 splits into the seven-bit groups 0x2C and 0x02, and the first has its continuation
        /// bit set. Swapping the numbers would make a peer read each value into the other field.
        /// </summary>
        private int _UID;
        [ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        private int _ClanID;
        [ProtoMember(2, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both kick contracts below have empty bodies, so only MSG_C2S_KickMember_PB carries bound
    /// fields.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_KickMember_PB")]
    public class MSG_S2CL_KickMember_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_KickMember_PB")]
    public class MSG_CL2S_KickMember_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_MailAsset_PB")]
    public class MSG_S2C_MailAsset_PB : IExtensible
    {
        /// <summary>
        /// Like TaskList, this list is created empty with the object. It is empty rather than null
        /// when the message carried no entries.
        /// </summary>
        private readonly List<ST_MailAssetEntry_PB> _EntryList = new List<ST_MailAssetEntry_PB>();
        [ProtoMember(1, Name=@"EntryList", DataFormat = DataFormat.Default)]
        public List<ST_MailAssetEntry_PB> EntryList
        {
            get { return _EntryList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_MailEntryInfo_PB")]
    public class MSG_C2S_MailEntryInfo_PB : IExtensible
    {
        /// <summary>
        /// Required, so even MailID 0 is sent, as 08 00.
        /// </summary>
        private int _MailID;
        [ProtoMember(1, IsRequired = true, Name=@"MailID", DataFormat = DataFormat.TwosComplement)]
        public int MailID
        {
            get { return _MailID; }
            set { _MailID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_ActivityConfigInfo_PB")]
    public class MSG_S2C_ActivityConfigInfo_PB : IExtensible
    {
        /// <summary>
        /// The same read-only, unpacked list pattern as TaskList. Each ST_ActivityConfigInfo_PB is
        /// its own length-prefixed record under key 0x0A.
        /// </summary>
        private readonly List<ST_ActivityConfigInfo_PB> _ActivityConfigInfoList = new List<ST_ActivityConfigInfo_PB>();
        [ProtoMember(1, Name=@"ActivityConfigInfoList", DataFormat = DataFormat.Default)]
        public List<ST_ActivityConfigInfo_PB> ActivityConfigInfoList
        {
            get { return _ActivityConfigInfoList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_GetActivityReward_PB")]
    public class MSG_C2S_GetActivityReward_PB : IExtensible
    {
        /// <summary>
        /// Both members are required. ActivityDBID 7 with ActivityRewardIndex 0 encodes as 08 07 10
        /// 00; the zero index is written rather than dropped.
        /// </summary>
        private int _ActivityDBID;
        [ProtoMember(1, IsRequired = true, Name=@"ActivityDBID", DataFormat = DataFormat.TwosComplement)]
        public int ActivityDBID
        {
            get { return _ActivityDBID; }
            set { _ActivityDBID = value; }
        }

        private int _ActivityRewardIndex;
        [ProtoMember(2, IsRequired = true, Name=@"ActivityRewardIndex", DataFormat = DataFormat.TwosComplement)]
        public int ActivityRewardIndex
        {
            get { return _ActivityRewardIndex; }
            set { _ActivityRewardIndex = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_FacebookTask_PB")]
    public class MSG_C2S_FacebookTask_PB : IExtensible
    {
        /// <summary>
        /// Two required ints, TaskTypeID under key 0x08 and Count under 0x10. Count is sent as
        /// given, with no bound checked here.
        /// </summary>
        private int _TaskTypeID;
        [ProtoMember(1, IsRequired = true, Name=@"TaskTypeID", DataFormat = DataFormat.TwosComplement)]
        public int TaskTypeID
        {
            get { return _TaskTypeID; }
            set { _TaskTypeID = value; }
        }

        private int _Count;
        [ProtoMember(2, IsRequired = true, Name=@"Count", DataFormat = DataFormat.TwosComplement)]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_ExchangeGift_PB")]
    public class MSG_C2S_ExchangeGift_PB : IExtensible
    {
        /// <summary>
        /// A required string sent length-delimited under key 0x0A, so its wire length is its UTF-8
        /// byte count.
        /// </summary>
        private string _Token;
        [ProtoMember(1, IsRequired = true, Name=@"Token", DataFormat = DataFormat.Default)]
        public string Token
        {
            get { return _Token; }
            set { _Token = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required ints followed by a nested ST_Wording_PB. Field 3 is length-delimited, so its
    /// key is 0x1A: three shifted left by three, plus wire type 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_OperationResult_PB")]
    public class MSG_OperationResult_PB : IExtensible
    {
        private int _ReqMsgType;
        [ProtoMember(1, IsRequired = true, Name=@"ReqMsgType", DataFormat = DataFormat.TwosComplement)]
        public int ReqMsgType
        {
            get { return _ReqMsgType; }
            set { _ReqMsgType = value; }
        }

        private int _RetCode;
        [ProtoMember(2, IsRequired = true, Name=@"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        private ST_Wording_PB _RetWoring;
        [ProtoMember(3, IsRequired = true, Name=@"RetWoring", DataFormat = DataFormat.Default)]
        public ST_Wording_PB RetWoring
        {
            get { return _RetWoring; }
            set { _RetWoring = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_StuffList_PB")]
    public class MSG_S2C_StuffList_PB : IExtensible
    {
        /// <summary>
        /// StuffSourceFrom has no member with value 0, so the default value of the enum type would
        /// name nothing. The initializer means a message built without setting Source still carries
        /// SSF_ACTIVITY, sent as 08 01.
        /// </summary>
        private StuffSourceFrom _Source = StuffSourceFrom.SSF_ACTIVITY;
        [ProtoMember(1, IsRequired = true, Name=@"Source", DataFormat = DataFormat.TwosComplement)]
        public StuffSourceFrom Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        private readonly List<ST_Vector3Int_PB> _StuffList = new List<ST_Vector3Int_PB>();
        /// <summary>
        /// Field 2 is repeated and unpacked, so each ST_Vector3Int_PB goes out as its own 12-keyed,
        /// length-prefixed record after Source.
        /// </summary>
        [ProtoMember(2, Name=@"StuffList", DataFormat = DataFormat.Default)]
        public List<ST_Vector3Int_PB> StuffList
        {
            get { return _StuffList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_SignAssetInfo_PB")]
    public class MSG_S2C_SignAssetInfo_PB : IExtensible
    {
        /// <summary>
        /// The times travel as 32-bit two's-complement varints. Each of the four required ints is
        /// written even when it is 0.
        /// </summary>
        private int _FirstSignTime;
        [ProtoMember(1, IsRequired = true, Name=@"FirstSignTime", DataFormat = DataFormat.TwosComplement)]
        public int FirstSignTime
        {
            get { return _FirstSignTime; }
            set { _FirstSignTime = value; }
        }

        private int _CurMonthStartTime;
        [ProtoMember(2, IsRequired = true, Name=@"CurMonthStartTime", DataFormat = DataFormat.TwosComplement)]
        public int CurMonthStartTime
        {
            get { return _CurMonthStartTime; }
            set { _CurMonthStartTime = value; }
        }

        private int _SignCount;
        [ProtoMember(3, IsRequired = true, Name=@"SignCount", DataFormat = DataFormat.TwosComplement)]
        public int SignCount
        {
            get { return _SignCount; }
            set { _SignCount = value; }
        }

        private int _CurDay;
        [ProtoMember(4, IsRequired = true, Name=@"CurDay", DataFormat = DataFormat.TwosComplement)]
        public int CurDay
        {
            get { return _CurDay; }
            set { _CurDay = value; }
        }

        /// <summary>
        /// An unpacked repeated int, so every day carries its own key: days 3 and 7 encode as 28 03
        /// 28 07. Decoding appends to the existing list.
        /// </summary>
        private readonly List<int> _HistorySignDay = new List<int>();
        [ProtoMember(5, Name=@"HistorySignDay", DataFormat = DataFormat.TwosComplement)]
        public List<int> HistorySignDay
        {
            get { return _HistorySignDay; }
        }

        /// <summary>
        /// The same layout under field 6, so each value is preceded by key 0x30.
        /// </summary>
        private readonly List<int> _AccRewardGetDay = new List<int>();
        [ProtoMember(6, Name=@"AccRewardGetDay", DataFormat = DataFormat.TwosComplement)]
        public List<int> AccRewardGetDay
        {
            get { return _AccRewardGetDay; }
        }

        private bool _CanSignToday;
        /// <summary>
        /// A bool goes out as varint 0 or 1 under key 0x38, so true is 38 01. It is written even
        /// when false because it is required.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name=@"CanSignToday", DataFormat = DataFormat.Default)]
        public bool CanSignToday
        {
            get { return _CanSignToday; }
            set { _CanSignToday = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_SignAccReward_PB")]
    public class MSG_C2S_SignAccReward_PB : IExtensible
    {
        /// <summary>
        /// Only the number 1 reaches the wire. Renaming the property or the contract Name would
        /// leave the bytes unchanged, but changing the number would not.
        /// </summary>
        private int _day;
        [ProtoMember(1, IsRequired = true, Name=@"day", DataFormat = DataFormat.TwosComplement)]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Another empty body; its payload, if any, lives only in the extension store.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2S_BroadcastToClient_PB")]
    public class MSG_S2S_BroadcastToClient_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"ST_Lamp_PB")]
    public class ST_Lamp_PB : IExtensible
    {
        /// <summary>
        /// Here RetWoring is field 2, while in MSG_OperationResult_PB it is field 3. The same
        /// ST_Wording_PB type therefore goes out under key 0x12 in a lamp and 0x1A in an operation
        /// result.
        /// </summary>
        private int _Priority;
        [ProtoMember(1, IsRequired = true, Name=@"Priority", DataFormat = DataFormat.TwosComplement)]
        public int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        private ST_Wording_PB _RetWoring;
        [ProtoMember(2, IsRequired = true, Name=@"RetWoring", DataFormat = DataFormat.Default)]
        public ST_Wording_PB RetWoring
        {
            get { return _RetWoring; }
            set { _RetWoring = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_ShowLamp_PB")]
    public class MSG_S2C_ShowLamp_PB : IExtensible
    {
        /// <summary>
        /// Each ST_Lamp_PB is written as its own record, in list order. This class does not sort or
        /// dedupe lamps by Priority.
        /// </summary>
        private readonly List<ST_Lamp_PB> _Lamps = new List<ST_Lamp_PB>();
        [ProtoMember(1, Name=@"Lamps", DataFormat = DataFormat.Default)]
        public List<ST_Lamp_PB> Lamps
        {
            get { return _Lamps; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Where the stuff of a MSG_S2C_StuffList_PB comes from; the client shows a different reward screen for each.
    /// </summary>
    [ProtoContract(Name=@"StuffSourceFrom")]
    public enum StuffSourceFrom
    {
        /// <summary>
        /// Each ProtoEnum Value equals its C# value, so SSF_ACCSIGN is sent as varint 4. Adding a
        /// member needs both the C# value and a matching ProtoEnum entry.
        /// </summary>
        [ProtoEnum(Name=@"SSF_ACTIVITY", Value=1)]
        SSF_ACTIVITY = 1,
        [ProtoEnum(Name=@"SSF_GIFTCODE", Value=2)]
        SSF_GIFTCODE = 2,
        [ProtoEnum(Name=@"SSF_SIGN", Value=3)]
        SSF_SIGN = 3,
        [ProtoEnum(Name=@"SSF_ACCSIGN", Value=4)]
        SSF_ACCSIGN = 4
    }
}
