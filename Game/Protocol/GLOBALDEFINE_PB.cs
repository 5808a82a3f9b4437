/*
 * Declares the protobuf-net message contracts that a player profile, a tournament player, clan
 * summaries and details, clan members and events, mail entries and activity records and configs
 * are serialized to and read from. Each class is a plain data holder: protobuf-net reads the
 * ProtoMember attributes to map each property to a numeric field tag and a wire encoding. Nested
 * messages and repeated fields link the types, for example clan details hold a common-info message
 * plus member and event lists, and each event holds target lists. Every class also keeps an
 * extension object so that unknown fields survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Protocol
{
    /// <summary>
    /// Profile message built from scalar fields plus a repeated list of card entries; the
    /// ProtoContract Name sets the message name used for schema generation and does not appear in
    /// the encoded bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_PlayerProfile_PB")]
    public class ST_PlayerProfile_PB : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The public parameterless constructor lets protobuf-net create an empty instance before
        /// it fills properties from the stream; every class in this file has one.
        /// </summary>
        public ST_PlayerProfile_PB() {}
        /// <summary>
        /// IsRequired = true makes protobuf-net write this field even when it holds its default, so
        /// a UID of 0 is still encoded rather than left out. TwosComplement is the standard int32
        /// varint, so small non-negative values take one or two bytes, while a negative value takes
        /// ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UID { get; set; }
        
        /// <summary>
        /// DataFormat.Default for a string means a length-prefixed UTF-8 field; the Name argument
        /// only affects generated schema text, while the tag number 2 is what identifies the field
        /// on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name { get; set; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ArenaLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ArenaLevel { get; set; }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Honor { get; set; }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Level { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"WinCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WinCount { get; set; }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"FavCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FavCard { get; set; }
        
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ThreeCrownWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ThreeCrownWin { get; set; }
        
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"OwnCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int OwnCard { get; set; }
        
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"HistoryMaxHonor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int HistoryMaxHonor { get; set; }
        
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"DonateCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int DonateCount { get; set; }
        
        /// <summary>
        /// The list is readonly and created with the object, so it is never null; deserialization
        /// appends decoded entries to this same instance, and callers fill it with Add rather than
        /// by assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_CardAssetEntry_PB> _BattleCardList = new global::System.Collections.Generic.List<ST_CardAssetEntry_PB>();
        /// <summary>
        /// A repeated field with no setter: each entry is encoded as its own length-delimited
        /// sub-message under tag 12, and entries keep their order. Because it is not marked
        /// IsRequired, an empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name=@"BattleCardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_CardAssetEntry_PB> BattleCardList
        {
            get { return _BattleCardList; }
        }
            
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"AllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AllianceName { get; set; }
        
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"AlliancePosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AlliancePosition { get; set; }
        
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"AllianceIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceIcon { get; set; }
        
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceID { get; set; }
        
        /// <summary>
        /// Holds fields read from the stream whose tags this class does not declare; it stays null
        /// until protobuf-net first asks for it with createIfMissing set.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible implementation that delegates to protobuf-net, which creates the
        /// extension store on demand through the ref argument; this is what lets data carrying
        /// fields from a newer schema be written back out without losing them.
        /// </summary>
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Tournament participant message: identity, honor and level, alliance fields, a repeated card
    /// list, and two further integers, all tagged 1 to 9 in declaration order.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_TournamentPlayer_PB")]
    public class ST_TournamentPlayer_PB : global::ProtoBuf.IExtensible
    {
        public ST_TournamentPlayer_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UID { get; set; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CurHonorCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurHonorCount { get; set; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PlayerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerLevel { get; set; }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerName { get; set; }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceID { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"AllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AllianceName { get; set; }
        
        /// <summary>
        /// Same pattern as the profile's battle card list: one never-null list that deserialization
        /// appends to, so reading into an object that already has entries adds to them instead of
        /// replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_CardAssetEntry_PB> _CardList = new global::System.Collections.Generic.List<ST_CardAssetEntry_PB>();
        [global::ProtoBuf.ProtoMember(7, Name=@"CardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_CardAssetEntry_PB> CardList
        {
            get { return _CardList; }
        }
            
        /// <summary>
        /// Encoded as a plain varint like the other int fields; a negative delay would cost ten
        /// bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ClientDelay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ClientDelay { get; set; }
        
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"FavCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FavCard { get; set; }
        
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Compact clan summary with six required scalar fields; it is used on its own and also nested
    /// as the first field of the clan detail message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_ClanCommonInfo_PB")]
    public class ST_ClanCommonInfo_PB : global::ProtoBuf.IExtensible
    {
        public ST_ClanCommonInfo_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ClanID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ClanID { get; set; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name { get; set; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Honor { get; set; }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Current", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Current { get; set; }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Max { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Tag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Tag { get; set; }
        
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Clan detail message: tag numbers are not in declaration order here (the lists use 8 and 9,
    /// the timestamp 10), and only the numbers matter for compatibility, so reordering the
    /// properties is harmless while renumbering any of them breaks existing encoded data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_ClanDetailInfo_PB")]
    public class ST_ClanDetailInfo_PB : global::ProtoBuf.IExtensible
    {
        public ST_ClanDetailInfo_PB() {}
        /// <summary>
        /// Unlike the lists, this nested message has no initializer and stays null until assigned
        /// or read from the stream.
        /// </summary>
        private ST_ClanCommonInfo_PB _CommonInfo;
        /// <summary>
        /// Encoded as a length-delimited sub-message; under the standard protobuf merge rule, if
        /// tag 1 appears more than once while reading, the later occurrence is merged into the
        /// earlier object instead of replacing it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CommonInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ST_ClanCommonInfo_PB CommonInfo
        {
            get { return _CommonInfo; }
            set { _CommonInfo = value; }
        }
        /// <summary>
        /// Required string, so it is written even when it equals the empty string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Slogan", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Slogan { get; set; }
        
        private readonly global::System.Collections.Generic.List<ST_ClanMemberEntry_PB> _MemberList = new global::System.Collections.Generic.List<ST_ClanMemberEntry_PB>();
        /// <summary>
        /// Tag 8 although declared second among the payload fields; each member entry becomes its
        /// own sub-message and the list keeps arrival order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name=@"MemberList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_ClanMemberEntry_PB> MemberList
        {
            get { return _MemberList; }
        }
            
        /// <summary>
        /// Tag 3, encoded as a varint like the other int fields of this message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"WeeklyContribute", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WeeklyContribute { get; set; }
        
        private readonly global::System.Collections.Generic.List<ST_ClanEventEntry_PB> _EventList = new global::System.Collections.Generic.List<ST_ClanEventEntry_PB>();
        /// <summary>
        /// Repeated clan events under tag 9; each event may carry its own nested target lists, so
        /// this one field can hold several levels of messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name=@"EventList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_ClanEventEntry_PB> EventList
        {
            get { return _EventList; }
        }
            
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LocationType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LocationType { get; set; }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"EnterType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EnterType { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"EnterHonor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EnterHonor { get; set; }
        
        /// <summary>
        /// FixedSize on a ulong selects fixed64 encoding: always exactly eight bytes regardless of
        /// magnitude, unlike the varint ints around it, and the full unsigned 64-bit range is kept.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"RefreshTimeStamp", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong RefreshTimeStamp { get; set; }
        
        /// <summary>
        /// Tag 7, declared after tag 10, written as a required varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ServerID { get; set; }
        
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// One clan member row: six required fields, one of them a string, carried inside the detail
    /// message's member list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_ClanMemberEntry_PB")]
    public class ST_ClanMemberEntry_PB : global::ProtoBuf.IExtensible
    {
        public ST_ClanMemberEntry_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UID { get; set; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Title { get; set; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name { get; set; }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Honor { get; set; }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Contribute", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Contribute { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Level { get; set; }
        
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Pairs an integer id with a free-form string; instances appear in an event's TargetParaList.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_ClanEventTargetPara_PB")]
    public class ST_ClanEventTargetPara_PB : global::ProtoBuf.IExtensible
    {
        public ST_ClanEventTargetPara_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UID { get; set; }
        
        /// <summary>
        /// Required string tag 2; its content is opaque to this class and is stored exactly as
        /// received.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Para", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Para { get; set; }
        
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Clan event message mixing required scalars, one optional string with a default, and two
    /// repeated fields (plain ints and nested id/string pairs).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_ClanEventEntry_PB")]
    public class ST_ClanEventEntry_PB : global::ProtoBuf.IExtensible
    {
        public ST_ClanEventEntry_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID { get; set; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type { get; set; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SourceUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SourceUID { get; set; }
        
        /// <summary>
        /// The backing field starts as the empty string, so when tag 4 is absent from the stream
        /// the property reads back "" instead of null.
        /// </summary>
        private string _Para = "";
        /// <summary>
        /// IsRequired = false together with DefaultValue("") tells protobuf-net to skip writing the
        /// field when it equals "", so an empty Para costs no bytes and is restored as "" through
        /// the initializer above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Para", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Para
        {
            get { return _Para; }
            set { _Para = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _TargetUIDList = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Repeated int32 without IsPacked, so protobuf-net writes one tag-plus-varint per element;
        /// for example three ids cost three separate field headers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"TargetUIDList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> TargetUIDList
        {
            get { return _TargetUIDList; }
        }
            
        /// <summary>
        /// An int-typed stamp, encoded as a varint; it is independent of the ulong stamp in the
        /// clan detail message and uses a different type and encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"TimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeStamp { get; set; }
        
        private readonly global::System.Collections.Generic.List<ST_ClanEventTargetPara_PB> _TargetParaList = new global::System.Collections.Generic.List<ST_ClanEventTargetPara_PB>();
        /// <summary>
        /// Repeated nested pairs under tag 7; a sender can fill both this and TargetUIDList, and
        /// the two lists are stored separately with nothing linking their positions.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name=@"TargetParaList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_ClanEventTargetPara_PB> TargetParaList
        {
            get { return _TargetParaList; }
        }
            
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Mail message with required header and body fields, a repeated attachment list of three-int
    /// vectors, and an optional string with an empty default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_MailAssetEntry_PB")]
    public class ST_MailAssetEntry_PB : global::ProtoBuf.IExtensible
    {
        public ST_MailAssetEntry_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MailID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MailID { get; set; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SenderID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SenderID { get; set; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SenderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SenderName { get; set; }
        
        /// <summary>
        /// Int-typed time value encoded as a varint; no unit is set by this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SendTime { get; set; }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Title { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Content { get; set; }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"MailType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MailType { get; set; }
        
        /// <summary>
        /// Each attachment is one nested vector message; the list is readonly and appended to
        /// during reads like every other list here.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ST_Vector3Int_PB> _Accessory = new global::System.Collections.Generic.List<ST_Vector3Int_PB>();
        [global::ProtoBuf.ProtoMember(8, Name=@"Accessory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_Vector3Int_PB> Accessory
        {
            get { return _Accessory; }
        }
            
        /// <summary>
        /// Starts as "" so a mail read without tag 9 reports an empty string instead of null.
        /// </summary>
        private string _ExtraData = "";
        /// <summary>
        /// With DefaultValue("") and IsRequired = false, an empty ExtraData is omitted when
        /// writing; the attribute order here differs from Para above but has no effect.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ExtraData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ExtraData
        {
            get { return _ExtraData; }
            set { _ExtraData = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Activity progress record: an id, a list of integer parameters, a 64-bit time and a list of
    /// vector entries describing finish state.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_ActivityRecordEntry_PB")]
    public class ST_ActivityRecordEntry_PB : global::ProtoBuf.IExtensible
    {
        public ST_ActivityRecordEntry_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ActivityDBID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ActivityDBID { get; set; }
        
        private readonly global::System.Collections.Generic.List<int> _ParameterList = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Repeated ints written unpacked, one field header per value, in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"ParameterList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ParameterList
        {
            get { return _ParameterList; }
        }
            
        /// <summary>
        /// A long with TwosComplement is an int64 varint: up to ten bytes for large or negative
        /// values, and its type differs from the int-based time fields elsewhere in this file.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SystemTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long SystemTime { get; set; }
        
        private readonly global::System.Collections.Generic.List<ST_Vector3Int_PB> _FinishState = new global::System.Collections.Generic.List<ST_Vector3Int_PB>();
        /// <summary>
        /// Repeated nested vectors under tag 4; the list is never null and starts empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name=@"FinishState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ST_Vector3Int_PB> FinishState
        {
            get { return _FinishState; }
        }
            
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Activity configuration message: required scalar and string fields plus three repeated lists
    /// (ints and strings), with tags out of declaration order.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ST_ActivityConfigInfo_PB")]
    public class ST_ActivityConfigInfo_PB : global::ProtoBuf.IExtensible
    {
        public ST_ActivityConfigInfo_PB() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ActivityDBID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ActivityDBID { get; set; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ActivityType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ActivityType { get; set; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Order { get; set; }
        
        /// <summary>
        /// A bool with DataFormat.Default is a varint 0 or 1; because it is required, false is
        /// still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"IsOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsOpen { get; set; }
        
        /// <summary>
        /// Required string carrying an icon value as opaque text; nothing here checks or parses it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Icon { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name { get; set; }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Abstract", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Abstract { get; set; }
        
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Descript", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Descript { get; set; }
        
        /// <summary>
        /// BeginTime, EndTime and LeftTime are separate required varints; this class derives none
        /// from the others, so the sender must keep them consistent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"BeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BeginTime { get; set; }
        
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"EndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EndTime { get; set; }
        
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"LeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LeftTime { get; set; }
        
        private readonly global::System.Collections.Generic.List<int> _Total = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Tag 14 although it sits before tags 12 and 13 in the class; repeated ints written
        /// unpacked, one element per field header.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, Name=@"Total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> Total
        {
            get { return _Total; }
        }
            
        /// <summary>
        /// Tags 12 and 13 are plain required varints; they are filled in stream order no matter
        /// where they sit in the class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"TempID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TempID { get; set; }
        
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"SkipID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SkipID { get; set; }
        
        private readonly global::System.Collections.Generic.List<string> _SubTitleList = new global::System.Collections.Generic.List<string>();
        /// <summary>
        /// Repeated strings: each entry is its own length-prefixed field under tag 15, and empty
        /// strings in the list are still written as entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, Name=@"SubTitleList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> SubTitleList
        {
            get { return _SubTitleList; }
        }
            
        private readonly global::System.Collections.Generic.List<string> _RewardList = new global::System.Collections.Generic.List<string>();
        /// <summary>
        /// Repeated strings under tag 16, handled the same way as SubTitleList, with entries kept
        /// in order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, Name=@"RewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> RewardList
        {
            get { return _RewardList; }
        }
            
        /// <summary>
        /// Unknown-field store for this message, the same as in every other class in this file; it
        /// is the last piece each contract needs for fields to survive a read-then-write round
        /// trip.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
