/*
 * Declares protobuf-net contracts for tournaments. ST_TournamentBasicInfo_PB holds a state and the
 * time left in it. ST_TournamentDetailInfo_PB adds an id, a type, a player count and a repeated
 * list of ST_TournamentBattleRecordEntry_PB rows. The two S2C messages each wrap one of these
 * structs as required field 1, and MSG_C2S_JoinTournament_PB carries a tournament type. The
 * remaining messages have no members and keep whatever fields arrive in their IExtensible
 * extension object. Every scalar member is required, so each value that is set is written even
 * when it is zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Tournament messages that GamePBSerializer keys but 002 lacked.
// Classes whose Read/Write is in GamePBSerializer match those methods field for field; the others carry
// the members the game uses, numbered in the order written here, and go through protobuf-net's
// runtime model. A class with an empty body is only named by GamePBSerializer.
namespace Protocol
{
    /// <summary>
    /// State and StateLeftTime are fields 1 and 2 here but 2 and 3 in ST_TournamentDetailInfo_PB,
    /// which puts ID first, so the two structs do not share a wire layout.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_TournamentBasicInfo_PB")]
    public class ST_TournamentBasicInfo_PB : IExtensible
    {
        /// <summary>
        /// State is a bare int, not an enum, so any int decodes and this class enforces no set of
        /// states.
        /// </summary>
        private int _State;
        [ProtoMember(1, IsRequired = true, Name=@"State", DataFormat = DataFormat.TwosComplement)]
        public int State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// As a TwosComplement varint, a value like 300 takes two bytes, while any negative value
        /// takes ten.
        /// </summary>
        private int _StateLeftTime;
        [ProtoMember(2, IsRequired = true, Name=@"StateLeftTime", DataFormat = DataFormat.TwosComplement)]
        public int StateLeftTime
        {
            get { return _StateLeftTime; }
            set { _StateLeftTime = value; }
        }

        /// <summary>
        /// Extensible.GetExtensionObject creates the holder only when createIfMissing is true; with
        /// false and no unknown fields it returns the current null and allocates nothing.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"ST_TournamentDetailInfo_PB")]
    public class ST_TournamentDetailInfo_PB : IExtensible
    {
        /// <summary>
        /// ID at field 1 exists only in this struct; ST_TournamentBasicInfo_PB has no matching
        /// field.
        /// </summary>
        private int _ID;
        [ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _State;
        [ProtoMember(2, IsRequired = true, Name=@"State", DataFormat = DataFormat.TwosComplement)]
        public int State
        {
            get { return _State; }
            set { _State = value; }
        }

        private int _StateLeftTime;
        [ProtoMember(3, IsRequired = true, Name=@"StateLeftTime", DataFormat = DataFormat.TwosComplement)]
        public int StateLeftTime
        {
            get { return _StateLeftTime; }
            set { _StateLeftTime = value; }
        }

        /// <summary>
        /// TournamentType is field 4 here and field 1 in MSG_C2S_JoinTournament_PB; nothing in
        /// these classes ties the two values together.
        /// </summary>
        private int _TournamentType;
        [ProtoMember(4, IsRequired = true, Name=@"TournamentType", DataFormat = DataFormat.TwosComplement)]
        public int TournamentType
        {
            get { return _TournamentType; }
            set { _TournamentType = value; }
        }

        /// <summary>
        /// Written as field 5 even when 0; this class does not tie it to the length of RecordList.
        /// </summary>
        private int _CurrentPlayerCount;
        [ProtoMember(5, IsRequired = true, Name=@"CurrentPlayerCount", DataFormat = DataFormat.TwosComplement)]
        public int CurrentPlayerCount
        {
            get { return _CurrentPlayerCount; }
            set { _CurrentPlayerCount = value; }
        }

        /// <summary>
        /// Repeated field 6 of battle rows. The list is getter-only and created up front, so
        /// RecordList is never null, and decoded rows are added in the order they appear on the
        /// wire.
        /// </summary>
        private readonly List<ST_TournamentBattleRecordEntry_PB> _RecordList = new List<ST_TournamentBattleRecordEntry_PB>();
        [ProtoMember(6, Name=@"RecordList", DataFormat = DataFormat.Default)]
        public List<ST_TournamentBattleRecordEntry_PB> RecordList
        {
            get { return _RecordList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One entry of RecordList. It has its own State at field 2, separate from the tournament-level
    /// State in the structs above, and both are plain ints.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_TournamentBattleRecordEntry_PB")]
    public class ST_TournamentBattleRecordEntry_PB : IExtensible
    {
        /// <summary>
        /// Round is a plain int with no range set here; the list is not sorted by it, so row order
        /// is whatever order was written.
        /// </summary>
        private int _Round;
        [ProtoMember(1, IsRequired = true, Name=@"Round", DataFormat = DataFormat.TwosComplement)]
        public int Round
        {
            get { return _Round; }
            set { _Round = value; }
        }

        private int _State;
        [ProtoMember(2, IsRequired = true, Name=@"State", DataFormat = DataFormat.TwosComplement)]
        public int State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// OpponentName has no initializer, unlike AllianceName in ST_HonorRankEntry_PB, so a
        /// freshly built row holds null here until it is assigned.
        /// </summary>
        private string _OpponentName;
        [ProtoMember(3, IsRequired = true, Name=@"OpponentName", DataFormat = DataFormat.Default)]
        public string OpponentName
        {
            get { return _OpponentName; }
            set { _OpponentName = value; }
        }

        private int _CardID;
        [ProtoMember(4, IsRequired = true, Name=@"CardID", DataFormat = DataFormat.TwosComplement)]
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
    /// With no members, fields read for it land in the extension object; the same holds for every
    /// member-less message in this file.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_M2T_TournamentInfo_PB")]
    public class MSG_M2T_TournamentInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_T2M_TournamentBasicInfo_PB")]
    public class MSG_T2M_TournamentBasicInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2S_TournamentBasicInfo_PB")]
    public class MSG_M2S_TournamentBasicInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_T2M_TournamentDetailInfo_PB")]
    public class MSG_T2M_TournamentDetailInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_M2S_TournamentDetailInfo_PB")]
    public class MSG_M2S_TournamentDetailInfo_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_TournamentBasicInfo_PB")]
    public class MSG_S2C_TournamentBasicInfo_PB : IExtensible
    {
        /// <summary>
        /// BasicInfo has no initializer, so a new wrapper starts with null here. This wrapper and
        /// MSG_S2C_TournamentDetailInfo_PB both use field 1, yet they decode into different struct
        /// types.
        /// </summary>
        private ST_TournamentBasicInfo_PB _BasicInfo;
        [ProtoMember(1, IsRequired = true, Name=@"BasicInfo", DataFormat = DataFormat.Default)]
        public ST_TournamentBasicInfo_PB BasicInfo
        {
            get { return _BasicInfo; }
            set { _BasicInfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_TournamentDetailInfo_PB")]
    public class MSG_S2C_TournamentDetailInfo_PB : IExtensible
    {
        /// <summary>
        /// Like BasicInfo, DetailInfo starts null, and when set it is written as a length-prefixed
        /// nested message at field 1.
        /// </summary>
        private ST_TournamentDetailInfo_PB _DetailInfo;
        [ProtoMember(1, IsRequired = true, Name=@"DetailInfo", DataFormat = DataFormat.Default)]
        public ST_TournamentDetailInfo_PB DetailInfo
        {
            get { return _DetailInfo; }
            set { _DetailInfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Apart from the two S2C wrappers above, this is the only message in the file with a member:
    /// TournamentType at field 1, written even when 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_JoinTournament_PB")]
    public class MSG_C2S_JoinTournament_PB : IExtensible
    {
        private int _TournamentType;
        [ProtoMember(1, IsRequired = true, Name=@"TournamentType", DataFormat = DataFormat.TwosComplement)]
        public int TournamentType
        {
            get { return _TournamentType; }
            set { _TournamentType = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// With no extension data, an instance of this or any of the member-less messages below encodes
    /// to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_T2S_RebackTournamentCost_PB")]
    public class MSG_T2S_RebackTournamentCost_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2T_JoinTournament_PB")]
    public class MSG_S2T_JoinTournament_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_T2S_JoinTournament_PB")]
    public class MSG_T2S_JoinTournament_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2T_QuitTournament_PB")]
    public class MSG_S2T_QuitTournament_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2T_ParpareTournamentBattle_PB")]
    public class MSG_S2T_ParpareTournamentBattle_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2T_RewardTournament_PB")]
    public class MSG_S2T_RewardTournament_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_T2S_RewardTournament_PB")]
    public class MSG_T2S_RewardTournament_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
