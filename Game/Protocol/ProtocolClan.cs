/*
 * Declares protobuf-net contracts: plain data classes whose ProtoMember numbers, not their
 * property names, fix the bytes on the wire, and whose contract names equal their class names.
 * Every class keeps an IExtension, so fields a reader does not declare are held and written back
 * on the next serialize. Some types nest others: ST_ClanRankData_PB holds ST_ClanRankEntry_PB
 * items, and several messages embed ST_ClanDetailInfo_PB, ST_ClanCommonInfo_PB or ST_Record_PB.
 * Nearly every scalar member is required, so it is written even when it holds its default. The
 * classes with no members carry only a contract name and any extension data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Clan messages that GamePBSerializer keys but 002 lacked.
// Classes whose Read/Write is in GamePBSerializer match those methods field for field; the others carry
// the members the game uses, numbered in the order written here, and go through protobuf-net's
// runtime model. A class with an empty body is only named by GamePBSerializer.
namespace Protocol
{
    /// <summary>
    /// Holds a server number and an ordered list of rank entries. The entries go out as repeated
    /// field 2, one length-prefixed nested message per item, in list order, so the order a sender
    /// fills RankList in is the order a reader sees.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_ClanRankData_PB")]
    public class ST_ClanRankData_PB : IExtensible
    {
        /// <summary>
        /// The initializer's 0 must match DefaultValue(0) on the property. A value equal to the
        /// attribute is skipped on write, and on read an absent field leaves the initializer's
        /// value in place. If the two differed, a skipped value would come back as a different
        /// number.
        /// </summary>
        private int _ServerID = default(int);
        /// <summary>
        /// This field is optional. ServerID 0 writes nothing at all, while 150 goes out as tag byte
        /// 0x08 followed by the varint 0x96 0x01. TwosComplement sign-extends a negative id, so it
        /// takes ten varint bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"ServerID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ServerID
        {
            get { return _ServerID; }
            set { _ServerID = value; }
        }

        /// <summary>
        /// The list is readonly and created with the object, so it is never null and callers can
        /// Add to it directly. With no setter, protobuf-net reads by adding to this same list.
        /// Reading two messages into one instance therefore appends the second message's entries
        /// after the first's.
        /// </summary>
        private readonly List<ST_ClanRankEntry_PB> _RankList = new List<ST_ClanRankEntry_PB>();
        /// <summary>
        /// An empty list writes nothing, and a reader that finds no field 2 leaves the list empty.
        /// A nested message type under DataFormat.Default is length-delimited, so tag byte 0x12
        /// precedes every entry.
        /// </summary>
        [ProtoMember(2, Name=@"RankList", DataFormat = DataFormat.Default)]
        public List<ST_ClanRankEntry_PB> RankList
        {
            // The getter returns the same list object every time, so changes made through one
            // reference are visible through every other.
            get { return _RankList; }
        }

        /// <summary>
        /// Holds fields found on the wire whose numbers this class does not declare, so a message
        /// that is read and then rewritten keeps them. It stays null until GetExtensionObject is
        /// asked to create it.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// The interface is implemented explicitly, so this method is reachable only through an
        /// IExtensible reference. protobuf-net calls it with createIfMissing true when it meets an
        /// unknown field during a read. It calls it again when writing the stored fields back out.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Extensible.GetExtensionObject creates the extension object lazily through the ref
            // and returns null when none exists and createIfMissing is false. Every class in this
            // namespace repeats this same pattern.
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Four required ints, written in field-number order even when zero, because IsRequired
    /// disables the default-value skip. Worked example: ClanID 7, Honor 0, Rank 3, DiffRank -1
    /// writes 08 07 10 00 18 03, then tag 0x20 and ten bytes for -1.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_ClanRankEntry_PB")]
    public class ST_ClanRankEntry_PB : IExtensible
    {
        /// <summary>
        /// This field has no initializer, so a stream that lacks field 1 leaves ClanID at 0. That
        /// result looks the same as a sent 0.
        /// </summary>
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        /// <summary>
        /// Honor is a plain int, so values past int.MaxValue cannot be carried. The wire form is a
        /// varint of at most five bytes for any non-negative value.
        /// </summary>
        private int _Honor;
        [ProtoMember(2, IsRequired = true, Name=@"Honor", DataFormat = DataFormat.TwosComplement)]
        public int Honor
        {
            get { return _Honor; }
            set { _Honor = value; }
        }

        private int _Rank;
        [ProtoMember(3, IsRequired = true, Name=@"Rank", DataFormat = DataFormat.TwosComplement)]
        public int Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        /// <summary>
        /// DiffRank is signed, and under TwosComplement every negative value costs ten bytes.
        /// Switching the field to ZigZag would change these bytes for any reader built against the
        /// current layout.
        /// </summary>
        private int _DiffRank;
        [ProtoMember(4, IsRequired = true, Name=@"DiffRank", DataFormat = DataFormat.TwosComplement)]
        public int DiffRank
        {
            get { return _DiffRank; }
            set { _DiffRank = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No members are declared here. A fresh instance serializes to zero bytes, and any bytes read
    /// into it are held whole in extensionObject. The content passes through unexamined and is
    /// written out again on serialize.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_R2S_WorldClanRankData_PB")]
    public class MSG_R2S_WorldClanRankData_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This class has the same empty shape as the world rank message above. The wire bytes carry no
    /// type name, so only the type the receiving code chooses tells the two apart.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_R2S_LocalClanRankData_PB")]
    public class MSG_R2S_LocalClanRankData_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Six required fields, numbered 1 to 6 in the order declared. Slogan is field 3 here but field
    /// 5 in MSG_C2S_UpdateClan_PB, so code that moves data between the two must map members by
    /// property, never by field number.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_CreateClan_PB")]
    public class MSG_C2S_CreateClan_PB : IExtensible
    {
        /// <summary>
        /// Strings go out as a UTF-8 byte count followed by the bytes. Worked example: Name "ab" at
        /// field 1 writes 0A 02 61 62.
        /// </summary>
        private string _Name;
        [ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Flag is written even when it is 0, because the field is required. The value 0 takes two
        /// bytes: 10 00.
        /// </summary>
        private int _Flag;
        [ProtoMember(2, IsRequired = true, Name=@"Flag", DataFormat = DataFormat.TwosComplement)]
        public int Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        private string _Slogan;
        [ProtoMember(3, IsRequired = true, Name=@"Slogan", DataFormat = DataFormat.Default)]
        public string Slogan
        {
            get { return _Slogan; }
            set { _Slogan = value; }
        }

        /// <summary>
        /// TypeCondition and HonorCondition are plain ints at fields 4 and 5. This class puts no
        /// range on them.
        /// </summary>
        private int _TypeCondition;
        [ProtoMember(4, IsRequired = true, Name=@"TypeCondition", DataFormat = DataFormat.TwosComplement)]
        public int TypeCondition
        {
            get { return _TypeCondition; }
            set { _TypeCondition = value; }
        }

        private int _HonorCondition;
        [ProtoMember(5, IsRequired = true, Name=@"HonorCondition", DataFormat = DataFormat.TwosComplement)]
        public int HonorCondition
        {
            get { return _HonorCondition; }
            set { _HonorCondition = value; }
        }

        /// <summary>
        /// Location closes the field list at 6, tag byte 0x30. A new member must take an unused
        /// number so that existing readers skip it, or keep it as extension data.
        /// </summary>
        private int _Location;
        [ProtoMember(6, IsRequired = true, Name=@"Location", DataFormat = DataFormat.TwosComplement)]
        public int Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// An empty contract, like MSG_CL2S_CreateClan_PB below. Any payload sent under either name is
    /// kept in extensionObject and written out again unchanged in content when the instance is
    /// reserialized.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_CreateClan_PB")]
    public class MSG_S2CL_CreateClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_CreateClan_PB")]
    public class MSG_CL2S_CreateClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// ClanID is field 1. The other five fields are CreateClan's members without Name, renumbered 2
    /// to 6. Slogan moves from 3 to 5, and TypeCondition moves from 4 to 6.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_UpdateClan_PB")]
    public class MSG_C2S_UpdateClan_PB : IExtensible
    {
        /// <summary>
        /// ClanID comes first here, so its tag byte is 0x08, the same byte that opens a CreateClan
        /// message with its Name. There, though, field 1 is a string and uses wire type 2.
        /// </summary>
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private int _Flag;
        [ProtoMember(2, IsRequired = true, Name=@"Flag", DataFormat = DataFormat.TwosComplement)]
        public int Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        private int _HonorCondition;
        [ProtoMember(3, IsRequired = true, Name=@"HonorCondition", DataFormat = DataFormat.TwosComplement)]
        public int HonorCondition
        {
            get { return _HonorCondition; }
            set { _HonorCondition = value; }
        }

        private int _Location;
        [ProtoMember(4, IsRequired = true, Name=@"Location", DataFormat = DataFormat.TwosComplement)]
        public int Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        /// <summary>
        /// Slogan sits at field 5 here, so a string value is preceded by tag byte 0x2A.
        /// </summary>
        private string _Slogan;
        [ProtoMember(5, IsRequired = true, Name=@"Slogan", DataFormat = DataFormat.Default)]
        public string Slogan
        {
            get { return _Slogan; }
            set { _Slogan = value; }
        }

        private int _TypeCondition;
        [ProtoMember(6, IsRequired = true, Name=@"TypeCondition", DataFormat = DataFormat.TwosComplement)]
        public int TypeCondition
        {
            get { return _TypeCondition; }
            set { _TypeCondition = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The update relay has no members, like the other S2CL and CL2S classes in this namespace.
    /// Only its extension data travels.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_UpdateClan_PB")]
    public class MSG_S2CL_UpdateClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The first of three ClanInfo contracts with no fields, whose names differ only in the prefix.
    /// All three serialize to the same bytes, so the receiving code alone decides which one a
    /// message is.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_M2CL_ClanInfo_PB")]
    public class MSG_M2CL_ClanInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2M_ClanInfo_PB")]
    public class MSG_CL2M_ClanInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2S_ClanInfo_PB")]
    public class MSG_M2S_ClanInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries detail records as repeated field 1. As with RankList above, the list is created with
    /// the object, and reads append to it.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ClanRankList_PB")]
    public class MSG_S2C_ClanRankList_PB : IExtensible
    {
        /// <summary>
        /// A ranked list of ST_ClanDetailInfo_PB. Each item is serialized through that type's own
        /// contract and written behind tag byte 0x0A.
        /// </summary>
        private readonly List<ST_ClanDetailInfo_PB> _ClanList = new List<ST_ClanDetailInfo_PB>();
        [ProtoMember(1, Name=@"ClanList", DataFormat = DataFormat.Default)]
        public List<ST_ClanDetailInfo_PB> ClanList
        {
            get { return _ClanList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The join relay pair and the refusal message below declare no fields. Their instances carry
    /// only the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_JoinClan_PB")]
    public class MSG_S2CL_JoinClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_JoinClan_PB")]
    public class MSG_CL2S_JoinClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_RefuseJoinClan_PB")]
    public class MSG_CL2S_RefuseJoinClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// ClanInfo is optional with a null default. A null reference writes no field 1, and a stream
    /// without field 1 leaves it null, so a reader must check for null before use. In
    /// MSG_S2C_ClanDetailInfo_PB below, the same type is required.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ClanAsset_PB")]
    public class MSG_S2C_ClanAsset_PB : IExtensible
    {
        /// <summary>
        /// The null initializer matches DefaultValue(null), so a message that omits the field reads
        /// back to the same null.
        /// </summary>
        private ST_ClanDetailInfo_PB _ClanInfo = null;
        [ProtoMember(1, IsRequired = false, Name=@"ClanInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ST_ClanDetailInfo_PB ClanInfo
        {
            get { return _ClanInfo; }
            set { _ClanInfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Uses ST_ClanCommonInfo_PB rather than the detail type of the rank list. An empty list with
    /// no extension data produces a zero-byte message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ClanList_PB")]
    public class MSG_S2C_ClanList_PB : IExtensible
    {
        private readonly List<ST_ClanCommonInfo_PB> _ClanList = new List<ST_ClanCommonInfo_PB>();
        [ProtoMember(1, Name=@"ClanList", DataFormat = DataFormat.Default)]
        public List<ST_ClanCommonInfo_PB> ClanList
        {
            get { return _ClanList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One required int. ClanID 0 is still written, as 08 00, because the field is required.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanDetailInfo_PB")]
    public class MSG_C2S_ClanDetailInfo_PB : IExtensible
    {
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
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
    /// The required nested message goes out as field 1 with tag 0x0A. A length prefix comes first,
    /// then the nested message's own bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ClanDetailInfo_PB")]
    public class MSG_S2C_ClanDetailInfo_PB : IExtensible
    {
        private ST_ClanDetailInfo_PB _ClanInfo;
        [ProtoMember(1, IsRequired = true, Name=@"ClanInfo", DataFormat = DataFormat.Default)]
        public ST_ClanDetailInfo_PB ClanInfo
        {
            get { return _ClanInfo; }
            set { _ClanInfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A target ClanID followed by free text. Worked example: ClanID 5 and Tip "hi" write 08 05 12
    /// 02 68 69.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_JoinClan_PB")]
    public class MSG_C2S_JoinClan_PB : IExtensible
    {
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private string _Tip;
        [ProtoMember(2, IsRequired = true, Name=@"Tip", DataFormat = DataFormat.Default)]
        public string Tip
        {
            get { return _Tip; }
            set { _Tip = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The quit relay and its CL2S counterpart below carry no fields of their own.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_QuitClan_PB")]
    public class MSG_S2CL_QuitClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_QuitClan_PB")]
    public class MSG_CL2S_QuitClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Names a clan and an event, then gives a yes or no answer. Allowed is a bool varint at field
    /// 3: true writes 18 01, and false writes 18 00, which is still present because the field is
    /// required.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_OpJoinClan_PB")]
    public class MSG_C2S_OpJoinClan_PB : IExtensible
    {
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        /// <summary>
        /// EventID is field 2 here. In the battle and card-contribute requests below, EventID is
        /// field 1.
        /// </summary>
        private int _EventID;
        [ProtoMember(2, IsRequired = true, Name=@"EventID", DataFormat = DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }

        private bool _Allowed;
        [ProtoMember(3, IsRequired = true, Name=@"Allowed", DataFormat = DataFormat.Default)]
        public bool Allowed
        {
            get { return _Allowed; }
            set { _Allowed = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_OpJoinClan_PB")]
    public class MSG_S2CL_OpJoinClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Six required search filters. PlayerMin and PlayerMax are two separate fields that this class
    /// does not relate to each other; any range rule is applied by the code that fills or reads
    /// them.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_SearchClan_PB")]
    public class MSG_C2S_SearchClan_PB : IExtensible
    {
        /// <summary>
        /// The search Name is required. An empty string is still written as tag 0x0A with length
        /// 00.
        /// </summary>
        private string _Name;
        [ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private int _LocationType;
        [ProtoMember(2, IsRequired = true, Name=@"LocationType", DataFormat = DataFormat.TwosComplement)]
        public int LocationType
        {
            get { return _LocationType; }
            set { _LocationType = value; }
        }

        private int _PlayerMin;
        [ProtoMember(3, IsRequired = true, Name=@"PlayerMin", DataFormat = DataFormat.TwosComplement)]
        public int PlayerMin
        {
            get { return _PlayerMin; }
            set { _PlayerMin = value; }
        }

        private int _PlayerMax;
        [ProtoMember(4, IsRequired = true, Name=@"PlayerMax", DataFormat = DataFormat.TwosComplement)]
        public int PlayerMax
        {
            get { return _PlayerMax; }
            set { _PlayerMax = value; }
        }

        private int _EnterHonor;
        [ProtoMember(5, IsRequired = true, Name=@"EnterHonor", DataFormat = DataFormat.TwosComplement)]
        public int EnterHonor
        {
            get { return _EnterHonor; }
            set { _EnterHonor = value; }
        }

        /// <summary>
        /// A bool at field 6, tag byte 0x30, written as 30 00 or 30 01.
        /// </summary>
        private bool _OnlyAllowed;
        [ProtoMember(6, IsRequired = true, Name=@"OnlyAllowed", DataFormat = DataFormat.Default)]
        public bool OnlyAllowed
        {
            get { return _OnlyAllowed; }
            set { _OnlyAllowed = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Content is the only field. An empty string is still written, as 0A 00, because the field is
    /// required.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanTalk_PB")]
    public class MSG_C2S_ClanTalk_PB : IExtensible
    {
        private string _Content;
        [ProtoMember(1, IsRequired = true, Name=@"Content", DataFormat = DataFormat.Default)]
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanTalk_PB")]
    public class MSG_S2CL_ClanTalk_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The battle request holds only a text Tip at field 1. The Begin and Cancel requests that
    /// follow identify their target by an EventID int instead.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanBattle_PB")]
    public class MSG_C2S_ClanBattle_PB : IExtensible
    {
        private string _Tip;
        [ProtoMember(1, IsRequired = true, Name=@"Tip", DataFormat = DataFormat.Default)]
        public string Tip
        {
            get { return _Tip; }
            set { _Tip = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanBattle_PB")]
    public class MSG_S2CL_ClanBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// EventID is field 1, encoded exactly as in MSG_C2S_CancelClanBattle_PB below. Bytes from one
    /// message deserialize into the other without error, so the message kind has to be tracked
    /// outside these bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_BeginClanBattle_PB")]
    public class MSG_C2S_BeginClanBattle_PB : IExtensible
    {
        private int _EventID;
        [ProtoMember(1, IsRequired = true, Name=@"EventID", DataFormat = DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_BeginClanBattle_PB")]
    public class MSG_S2CL_BeginClanBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_C2S_CancelClanBattle_PB")]
    public class MSG_C2S_CancelClanBattle_PB : IExtensible
    {
        private int _EventID;
        [ProtoMember(1, IsRequired = true, Name=@"EventID", DataFormat = DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_CancelClanBattle_PB")]
    public class MSG_S2CL_CancelClanBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The card request carries its card id as CardTypeID at field 1. In the contribute request
    /// below, the card id is CardType at field 2, behind EventID.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanCard_PB")]
    public class MSG_C2S_ClanCard_PB : IExtensible
    {
        private int _CardTypeID;
        [ProtoMember(1, IsRequired = true, Name=@"CardTypeID", DataFormat = DataFormat.TwosComplement)]
        public int CardTypeID
        {
            get { return _CardTypeID; }
            set { _CardTypeID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanCard_PB")]
    public class MSG_S2CL_ClanCard_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// EventID at 1 and CardType at 2. Worked example: event 9 and card 4 write 08 09 10 04.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanCardContribute_PB")]
    public class MSG_C2S_ClanCardContribute_PB : IExtensible
    {
        private int _EventID;
        [ProtoMember(1, IsRequired = true, Name=@"EventID", DataFormat = DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }

        private int _CardType;
        [ProtoMember(2, IsRequired = true, Name=@"CardType", DataFormat = DataFormat.TwosComplement)]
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

    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanCardContribute_PB")]
    public class MSG_S2CL_ClanCardContribute_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The contribute relay, remove and invalid-clan contracts that follow declare no fields.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_CL2S_ClanCardContribute_PB")]
    public class MSG_CL2S_ClanCardContribute_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_RemoveClan_PB")]
    public class MSG_CL2S_RemoveClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_InvalidClan_PB")]
    public class MSG_CL2S_InvalidClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2S_InvalidClan_PB")]
    public class MSG_M2S_InvalidClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Online is a required int at field 1. It has the same byte layout as the single-field ClanID
    /// messages, so only the receiving code distinguishes them.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ClanOnline_PB")]
    public class MSG_S2C_ClanOnline_PB : IExtensible
    {
        private int _Online;
        [ProtoMember(1, IsRequired = true, Name=@"Online", DataFormat = DataFormat.TwosComplement)]
        public int Online
        {
            get { return _Online; }
            set { _Online = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanOnline_PB")]
    public class MSG_S2CL_ClanOnline_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_CL2S_ClanOnline_PB")]
    public class MSG_CL2S_ClanOnline_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The refresh contracts here and below are empty. Any data they carry lives in the extension
    /// object alone.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2M_RefreshClanList_PB")]
    public class MSG_S2M_RefreshClanList_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2CL_RefreshClan_PB")]
    public class MSG_M2CL_RefreshClan_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Four required ints. The contract name is the class name exactly as written, without the _PB
    /// ending the others use. Three of the fields are named as timestamps but are held in a 32-bit
    /// int, so any value past int.MaxValue cannot be represented.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ClanLogAsset")]
    public class MSG_S2C_ClanLogAsset : IExtensible
    {
        private int _ClanMessageTimeStamp;
        [ProtoMember(1, IsRequired = true, Name=@"ClanMessageTimeStamp", DataFormat = DataFormat.TwosComplement)]
        public int ClanMessageTimeStamp
        {
            get { return _ClanMessageTimeStamp; }
            set { _ClanMessageTimeStamp = value; }
        }

        private int _CardRequestTimeStamp;
        [ProtoMember(2, IsRequired = true, Name=@"CardRequestTimeStamp", DataFormat = DataFormat.TwosComplement)]
        public int CardRequestTimeStamp
        {
            get { return _CardRequestTimeStamp; }
            set { _CardRequestTimeStamp = value; }
        }

        private int _ContributeCardTimeStamp;
        [ProtoMember(3, IsRequired = true, Name=@"ContributeCardTimeStamp", DataFormat = DataFormat.TwosComplement)]
        public int ContributeCardTimeStamp
        {
            get { return _ContributeCardTimeStamp; }
            set { _ContributeCardTimeStamp = value; }
        }

        /// <summary>
        /// ContributeCardCount is field 4, tag byte 0x20. It is written even when it is 0.
        /// </summary>
        private int _ContributeCardCount;
        [ProtoMember(4, IsRequired = true, Name=@"ContributeCardCount", DataFormat = DataFormat.TwosComplement)]
        public int ContributeCardCount
        {
            get { return _ContributeCardCount; }
            set { _ContributeCardCount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Record is an int at field 1 here, but a nested ST_Record_PB in the S2C variant below. Field
    /// 1 therefore has wire type 0 here and wire type 2 there, so bytes from one message cannot be
    /// read correctly as the other.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanFriendBattleRecord_PB")]
    public class MSG_C2S_ClanFriendBattleRecord_PB : IExtensible
    {
        private int _Record;
        [ProtoMember(1, IsRequired = true, Name=@"Record", DataFormat = DataFormat.TwosComplement)]
        public int Record
        {
            get { return _Record; }
            set { _Record = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Record, ClanID and UID are ints at fields 1 to 3. This relay carries an int Record, not the
    /// nested record type.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanFriendBattleRecord_PB")]
    public class MSG_S2CL_ClanFriendBattleRecord_PB : IExtensible
    {
        private int _Record;
        [ProtoMember(1, IsRequired = true, Name=@"Record", DataFormat = DataFormat.TwosComplement)]
        public int Record
        {
            get { return _Record; }
            set { _Record = value; }
        }

        private int _ClanID;
        [ProtoMember(2, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private int _UID;
        [ProtoMember(3, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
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

    /// <summary>
    /// UID comes first here, and the nested ST_Record_PB is field 2 with tag 0x12. This order is
    /// the reverse of the S2C variant, where Record is field 1.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_CL2S_ClanFriendBattleRecord_PB")]
    public class MSG_CL2S_ClanFriendBattleRecord_PB : IExtensible
    {
        private int _UID;
        [ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        /// <summary>
        /// A required reference with no initializer, so it starts null. A reader that finds no
        /// field 2 leaves it null.
        /// </summary>
        private ST_Record_PB _Record;
        [ProtoMember(2, IsRequired = true, Name=@"Record", DataFormat = DataFormat.Default)]
        public ST_Record_PB Record
        {
            get { return _Record; }
            set { _Record = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds only the nested record, at field 1 with tag 0x0A.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_ClanFriendBattleRecord_PB")]
    public class MSG_S2C_ClanFriendBattleRecord_PB : IExtensible
    {
        private ST_Record_PB _Record;
        [ProtoMember(1, IsRequired = true, Name=@"Record", DataFormat = DataFormat.Default)]
        public ST_Record_PB Record
        {
            get { return _Record; }
            set { _Record = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A target player and a new title, both ints, at fields 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanChangeTitle_PB")]
    public class MSG_C2S_ClanChangeTitle_PB : IExtensible
    {
        private int _UID;
        [ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        private int _Title;
        [ProtoMember(2, IsRequired = true, Name=@"Title", DataFormat = DataFormat.TwosComplement)]
        public int Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Adds ClanID and splits the player into SrcUID and TargetUID. The target and Title sit at
    /// fields 3 and 4 here, not at the 1 and 2 they hold in the request.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanChangeTitle_PB")]
    public class MSG_S2CL_ClanChangeTitle_PB : IExtensible
    {
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private int _SrcUID;
        [ProtoMember(2, IsRequired = true, Name=@"SrcUID", DataFormat = DataFormat.TwosComplement)]
        public int SrcUID
        {
            get { return _SrcUID; }
            set { _SrcUID = value; }
        }

        private int _TargetUID;
        [ProtoMember(3, IsRequired = true, Name=@"TargetUID", DataFormat = DataFormat.TwosComplement)]
        public int TargetUID
        {
            get { return _TargetUID; }
            set { _TargetUID = value; }
        }

        private int _Title;
        [ProtoMember(4, IsRequired = true, Name=@"Title", DataFormat = DataFormat.TwosComplement)]
        public int Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Title is a string here, unlike the int Title of the title-change messages. Both fields are
    /// required strings, written as 0A and 12 length-prefixed fields.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_ClanMessage_PB")]
    public class MSG_C2S_ClanMessage_PB : IExtensible
    {
        private string _Title;
        [ProtoMember(1, IsRequired = true, Name=@"Title", DataFormat = DataFormat.Default)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Content;
        [ProtoMember(2, IsRequired = true, Name=@"Content", DataFormat = DataFormat.Default)]
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This class has the same five members, types and numbers as MSG_CL2S_ClanMessage_PB below.
    /// Bytes written by one deserialize into the other field for field.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2CL_ClanMessage_PB")]
    public class MSG_S2CL_ClanMessage_PB : IExtensible
    {
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private int _UID;
        [ProtoMember(2, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        /// <summary>
        /// Name is field 3, a string behind tag byte 0x1A. This class does not tie it to UID.
        /// </summary>
        private string _Name;
        [ProtoMember(3, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Title;
        [ProtoMember(4, IsRequired = true, Name=@"Title", DataFormat = DataFormat.Default)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Content;
        [ProtoMember(5, IsRequired = true, Name=@"Content", DataFormat = DataFormat.Default)]
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The mirror of the S2CL message above: ClanID, UID, Name, Title and Content at fields 1 to 5.
    /// Changing a field number in one class without the other breaks that byte-for-byte match.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_CL2S_ClanMessage_PB")]
    public class MSG_CL2S_ClanMessage_PB : IExtensible
    {
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private int _UID;
        [ProtoMember(2, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        private string _Name;
        [ProtoMember(3, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Title;
        [ProtoMember(4, IsRequired = true, Name=@"Title", DataFormat = DataFormat.Default)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Content;
        [ProtoMember(5, IsRequired = true, Name=@"Content", DataFormat = DataFormat.Default)]
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single required ClanID at field 1. This is the same layout as MSG_C2S_ClanDetailInfo_PB
    /// and MSG_C2S_JoinClan_PB's first field; ClanID 12, for example, writes 08 0C.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_InvalidClan_PB")]
    public class MSG_S2C_InvalidClan_PB : IExtensible
    {
        private int _ClanID;
        [ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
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
}
