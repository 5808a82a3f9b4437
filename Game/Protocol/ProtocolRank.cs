/*
 * Declares protobuf-net contracts for honor ranks. ST_HonorRankEntry_PB and ST_HonorInfoEntry_PB
 * are row records, and the local and world rank-data messages each carry a repeated list of
 * ST_HonorRankEntry_PB rows as field 1. Every class implements IExtensible, so any wire field
 * without a matching member is kept in its extension object and written back out on
 * reserialization; for the classes with no members, that is all they hold. Only the ProtoMember
 * numbers reach the wire, so renaming a property leaves the bytes unchanged, while renumbering or
 * reusing a number breaks exchange with the other side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Honor and clan rank messages that GamePBSerializer keys but 002 lacked.
// Classes whose Read/Write is in GamePBSerializer match those methods field for field; the others carry
// the members the game uses, numbered in the order written here, and go through protobuf-net's
// runtime model. A class with an empty body is only named by GamePBSerializer.
namespace Protocol
{
    /// <summary>
    /// A row of a rank list. Fields 1, 2 and 4 to 7 are IsRequired and are written even when zero;
    /// fields 3, 8, 9 and 10 are optional and are left off the wire whenever they equal their
    /// DefaultValue.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_HonorRankEntry_PB")]
    public class ST_HonorRankEntry_PB : IExtensible
    {
        private int _UID;
        [ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        private string _Name;
        [ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// The initializer matches [DefaultValue(0)], so when field 3 is absent on read ClanID
        /// stays 0, and a ClanID of 0 is never written.
        /// </summary>
        private int _ClanID = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"ClanID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ClanID
        {
            get { return _ClanID; }
            set { _ClanID = value; }
        }

        private int _Honor;
        [ProtoMember(4, IsRequired = true, Name=@"Honor", DataFormat = DataFormat.TwosComplement)]
        public int Honor
        {
            get { return _Honor; }
            set { _Honor = value; }
        }

        private int _Level;
        [ProtoMember(5, IsRequired = true, Name=@"Level", DataFormat = DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private int _Rank;
        [ProtoMember(6, IsRequired = true, Name=@"Rank", DataFormat = DataFormat.TwosComplement)]
        public int Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        /// <summary>
        /// This is a plain varint under TwosComplement: a DiffRank of 3 takes one byte, but -3
        /// takes ten, because negative int32 values are sign-extended to 64 bits before encoding.
        /// </summary>
        private int _DiffRank;
        [ProtoMember(7, IsRequired = true, Name=@"DiffRank", DataFormat = DataFormat.TwosComplement)]
        public int DiffRank
        {
            get { return _DiffRank; }
            set { _DiffRank = value; }
        }

        /// <summary>
        /// The initializer matches [DefaultValue("")], so an absent field 8 leaves the property at
        /// its initializer rather than null, and a value equal to the default is not written.
        /// </summary>
        private string _AllianceName = "";
        [ProtoMember(8, IsRequired = false, Name=@"AllianceName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string AllianceName
        {
            get { return _AllianceName; }
            set { _AllianceName = value; }
        }

        /// <summary>
        /// A value of 0 equals the DefaultValue and is skipped on write, so a reader cannot tell an
        /// Exp of 0 from an absent field 9.
        /// </summary>
        private int _Exp = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"Exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Exp
        {
            get { return _Exp; }
            set { _Exp = value; }
        }

        private int _AllianceIcon = default(int);
        [ProtoMember(10, IsRequired = false, Name=@"AllianceIcon", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int AllianceIcon
        {
            get { return _AllianceIcon; }
            set { _AllianceIcon = value; }
        }

        /// <summary>
        /// Holds wire fields that have no member here. Extensible.GetExtensionObject creates the
        /// holder only when createIfMissing is true, and protobuf-net writes what it holds back out
        /// on serialization, so unknown data round-trips.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Every member here is required, including AllianceName. The numbering also differs from
    /// ST_HonorRankEntry_PB: AllianceName is field 3 here instead of 8, while Honor and Level keep
    /// 4 and 5.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_HonorInfoEntry_PB")]
    public class ST_HonorInfoEntry_PB : IExtensible
    {
        private int _UID;
        [ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
        public int UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        private string _Name;
        [ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// AllianceName has no initializer, unlike the one in ST_HonorRankEntry_PB, so a freshly
        /// built entry holds null here until it is assigned.
        /// </summary>
        private string _AllianceName;
        [ProtoMember(3, IsRequired = true, Name=@"AllianceName", DataFormat = DataFormat.Default)]
        public string AllianceName
        {
            get { return _AllianceName; }
            set { _AllianceName = value; }
        }

        private int _Honor;
        [ProtoMember(4, IsRequired = true, Name=@"Honor", DataFormat = DataFormat.TwosComplement)]
        public int Honor
        {
            get { return _Honor; }
            set { _Honor = value; }
        }

        private int _Level;
        [ProtoMember(5, IsRequired = true, Name=@"Level", DataFormat = DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_LocalHonorRankData_PB")]
    public class MSG_S2C_LocalHonorRankData_PB : IExtensible
    {
        /// <summary>
        /// This is a getter-only list created up front, so it is never null. protobuf-net decodes
        /// by calling Add on it, which means merging into an existing instance adds rows after
        /// those already present. Each row is written as its own length-prefixed field 1, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly List<ST_HonorRankEntry_PB> _LocalRankList = new List<ST_HonorRankEntry_PB>();
        [ProtoMember(1, Name=@"LocalRankList", DataFormat = DataFormat.Default)]
        public List<ST_HonorRankEntry_PB> LocalRankList
        {
            get { return _LocalRankList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// With no members, every field read for this message lands in its extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2M_HonorInfo_PB")]
    public class MSG_S2M_HonorInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2R_RankInfo_PB")]
    public class MSG_M2R_RankInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_R2S_HonorRankData_PB")]
    public class MSG_R2S_HonorRankData_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_WorldHonorRankData_PB")]
    public class MSG_S2C_WorldHonorRankData_PB : IExtensible
    {
        /// <summary>
        /// Same shape and field number as LocalRankList, so identical rows give identical bytes in
        /// both rank-data messages, and nothing in the payload itself tells them apart.
        /// </summary>
        private readonly List<ST_HonorRankEntry_PB> _WorldRankList = new List<ST_HonorRankEntry_PB>();
        [ProtoMember(1, Name=@"WorldRankList", DataFormat = DataFormat.Default)]
        public List<ST_HonorRankEntry_PB> WorldRankList
        {
            get { return _WorldRankList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
