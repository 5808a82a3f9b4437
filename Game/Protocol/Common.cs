/*
 * Defines protobuf-net message classes for device info, spawn points, currency and card holdings,
 * battle decks, battle participants, chests and battle records. Each class maps private fields to
 * properties whose ProtoMember tag number, not the property name, identifies the field in the
 * binary encoding. Larger messages nest smaller ones: a record holds two player entries, a player
 * entry holds card entries, and a spawn point holds an integer vector. Members marked IsRequired
 * are written even when they hold zero, while optional members matching their default are left
 * out. Every class keeps an extension store so that fields with unrecognised tags survive a read
 * and re-write.
 */
using System;
using global::System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Protocol
{
	/// <summary>
	/// Every member of ST_DeviceInfo_PB is optional and every string starts as "", matching its
	/// DefaultValue, so empty strings are not written and an absent field reads back as "" rather
	/// than null.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_DeviceInfo_PB")]
	public class ST_DeviceInfo_PB : IExtensible
	{
		private string _IPV4 = "";
		[DefaultValue("")]

		[ProtoMember(1, IsRequired = false, Name=@"IPV4", DataFormat = DataFormat.Default)]
		public string IPV4
		{
			get { return _IPV4; }
			set { _IPV4 = value; }
		}
		private string _device_model = "";
		[ProtoMember(2, IsRequired = false, Name=@"device_model", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string device_model
		{
			get { return _device_model; }
			set { _device_model = value; }
		}
		private int _device_height = default(int);
		/// <summary>
		/// TwosComplement writes a plain varint, so zero is skipped as the default, a small
		/// positive size such as 1080 takes two bytes, and any negative value would take ten.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name=@"device_height", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int device_height
		{
			get { return _device_height; }
			set { _device_height = value; }
		}
		private int _device_width = default(int);
		[DefaultValue(0)]
		[ProtoMember(4, IsRequired = false, Name=@"device_width", DataFormat = DataFormat.TwosComplement)]
		public int device_width
		{
			get { return _device_width; }
			set { _device_width = value; }
		}
		private string _os_name = "";
		[ProtoMember(5, IsRequired = false, Name=@"os_name", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string os_name
		{
			get { return _os_name; }
			set { _os_name = value; }
		}
		private string _os_ver = "";
		[DefaultValue("")]
		[ProtoMember(6, IsRequired = false, Name=@"os_ver", DataFormat = DataFormat.Default)]
		public string os_ver
		{
			get { return _os_ver; }
			set { _os_ver = value; }
		}
		private string _mac_addr = "";
		[ProtoMember(7, IsRequired = false, Name=@"mac_addr", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string mac_addr
		{
			get { return _mac_addr; }
			set { _mac_addr = value; }
		}
		private string _udid = "";
		[DefaultValue("")]
		[ProtoMember(8, IsRequired = false, Name=@"udid", DataFormat = DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		private string _isp = "";
		[DefaultValue("")]
		[ProtoMember(9, IsRequired = false, Name=@"isp", DataFormat = DataFormat.Default)]
		public string isp
		{
			get { return _isp; }
			set { _isp = value; }
		}
		private string _network = "";
		[ProtoMember(10, IsRequired = false, Name=@"network", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string network
		{
			get { return _network; }
			set { _network = value; }
		}
		private string _app_channel = "";
		[DefaultValue("")]
		[ProtoMember(11, IsRequired = false, Name=@"app_channel", DataFormat = DataFormat.Default)]
		public string app_channel
		{
			get { return _app_channel; }
			set { _app_channel = value; }
		}
		private string _app_ver = "";
		[DefaultValue("")]
		[ProtoMember(12, IsRequired = false, Name=@"app_ver", DataFormat = DataFormat.Default)]
		public string app_ver
		{
			get { return _app_ver; }
			set { _app_ver = value; }
		}
		private string _channel = "";
		[ProtoMember(13, IsRequired = false, Name=@"channel", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string channel
		{
			get { return _channel; }
			set { _channel = value; }
		}
		/// <summary>
		/// Holds fields with tags this class does not declare, so that re-serializing a received
		/// message writes them back out; it stays null until the serializer or a caller asks for it
		/// to be created.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Forwards to the protobuf-net Extensible helper, which allocates the store into the field
		/// when createIfMissing is true and otherwise returns whatever is already there.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	/// <summary>
	/// Every member of ST_SpawnPoint_PB is IsRequired, so a spawn point with all values zero is
	/// still written with each tag present.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_SpawnPoint_PB")]
	public class ST_SpawnPoint_PB : IExtensible
	{

		/// <summary>
		/// Location is a nested message, so it is encoded as a length-prefixed ST_Vector3Int_PB
		/// under tag 1.
		/// </summary>
		private ST_Vector3Int_PB _Location;
		[ProtoMember(1, IsRequired = true, Name=@"Location", DataFormat = DataFormat.Default)]
		public ST_Vector3Int_PB Location
		{
			get { return _Location; }
			set { _Location = value; }
		}

		private int _ForwardDir;
		[ProtoMember(2, IsRequired = true, Name=@"ForwardDir", DataFormat = DataFormat.TwosComplement)]
		public int ForwardDir
		{
			get { return _ForwardDir; }
			set { _ForwardDir = value; }
		}

		private int _CharType;
		[ProtoMember(3, IsRequired = true, Name=@"CharType", DataFormat = DataFormat.TwosComplement)]
		public int CharType
		{
			get { return _CharType; }
			set { _CharType = value; }
		}

		private int _NPCID;
		[ProtoMember(4, IsRequired = true, Name=@"NPCID", DataFormat = DataFormat.TwosComplement)]
		public int NPCID
		{
			get { return _NPCID; }
			set { _NPCID = value; }
		}

		private int _GroupID;
		[ProtoMember(5, IsRequired = true, Name=@"GroupID", DataFormat = DataFormat.TwosComplement)]
		public int GroupID
		{
			get { return _GroupID; }
			set { _GroupID = value; }
		}

		private int _Level;
		[ProtoMember(6, IsRequired = true, Name=@"Level", DataFormat = DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}

		private int _AttrType;
		[ProtoMember(7, IsRequired = true, Name=@"AttrType", DataFormat = DataFormat.TwosComplement)]
		public int AttrType
		{
			get { return _AttrType; }
			set { _AttrType = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	/// <summary>
	/// ST_CashAssetEntry_PB pairs a currency type with an unsigned amount, and both members are
	/// written even when zero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_CashAssetEntry_PB")]
	public class ST_CashAssetEntry_PB : IExtensible
	{
		private int _CashType;
		[ProtoMember(1, IsRequired = true, Name=@"CashType", DataFormat = DataFormat.TwosComplement)]
		public int CashType
		{
			get { return _CashType; }
			set { _CashType = value; }
		}

		/// <summary>
		/// FixedSize encodes Count as fixed64, always eight bytes: a count of 1 costs eight bytes
		/// instead of one, but a value near ulong.MaxValue costs eight instead of the ten a varint
		/// would need.
		/// </summary>
		private ulong _Count;
		[ProtoMember(2, IsRequired = true, Name=@"Count", DataFormat = DataFormat.FixedSize)]
		public ulong Count
		{
			get { return _Count; }
			set { _Count = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	/// <summary>
	/// ST_BattleDeck_PB carries only a list of card type ids.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_BattleDeck_PB")]
	public class ST_BattleDeck_PB : IExtensible
	{
		/// <summary>
		/// The list is readonly with no setter, so deserialization appends into this instance and
		/// callers change its contents rather than replacing it; without IsPacked each element
		/// carries its own tag, and an empty list writes nothing.
		/// </summary>
		private readonly List<int> _CardTypeList = new List<int>();
		[ProtoMember(1, Name=@"CardTypeList", DataFormat = DataFormat.TwosComplement)]
		public List<int> CardTypeList
		{
			get { return _CardTypeList; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	/// <summary>
	/// Tags 1 to 5 of ST_CardAssetEntry_PB are required and always written, while NewCard at tag 6
	/// is optional.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_CardAssetEntry_PB")]
	public class ST_CardAssetEntry_PB : IExtensible
	{
		private int _CardType;
		[ProtoMember(1, IsRequired = true, Name=@"CardType", DataFormat = DataFormat.TwosComplement)]
		public int CardType
		{
			get { return _CardType; }
			set { _CardType = value; }
		}

		private int _CardLevel;
		[ProtoMember(2, IsRequired = true, Name=@"CardLevel", DataFormat = DataFormat.TwosComplement)]
		public int CardLevel
		{
			get { return _CardLevel; }
			set { _CardLevel = value; }
		}

		private int _CardFragment;
		[ProtoMember(3, IsRequired = true, Name=@"CardFragment", DataFormat = DataFormat.TwosComplement)]
		public int CardFragment
		{
			get { return _CardFragment; }
			set { _CardFragment = value; }
		}

		private int _RecvTime;
		[ProtoMember(4, IsRequired = true, Name=@"RecvTime", DataFormat = DataFormat.TwosComplement)]
		public int RecvTime
		{
			get { return _RecvTime; }
			set { _RecvTime = value; }
		}

		/// <summary>
		/// CardState is an int on the wire, not an ECardState, so comparing it with the nested enum
		/// needs a cast, and a value outside 0 to 2 is accepted as is.
		/// </summary>
		private int _CardState;
		[ProtoMember(5, IsRequired = true, Name=@"CardState", DataFormat = DataFormat.TwosComplement)]
		public int CardState
		{
			get { return _CardState; }
			set { _CardState = value; }
		}

		/// <summary>
		/// NewCard defaults to false, so only a true value is written, and a message without tag 6
		/// reads back as false.
		/// </summary>
		private bool _NewCard;
		[ProtoMember(6, IsRequired = false, Name=@"NewCard", DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool NewCard
		{
			get { return _NewCard; }
			set { _NewCard = value; }
		}

		/// <summary>
		/// Values of CardState: unactivated (unseen), normal (owned) and invisible (seen, locked).
		/// </summary>
		public enum ECardState { ECARDSTATE_UNACTIVATED = 0, ECARDSTATE_NORMAL = 1, ECARDSTATE_INVISIBLE = 2 }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	/// <summary>
	/// ST_BattelePlayerEntry_PB has tags 1 to 12 marked required and tags 13 to 16 optional with
	/// zero or false defaults, so the optional block costs nothing on the wire until it is set.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_BattelePlayerEntry_PB")]
	public class ST_BattelePlayerEntry_PB : IExtensible
	{
		private int _UID;
		[ProtoMember(1, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
		public int UID
		{
			get { return _UID; }
			set { _UID = value; }
		}

		private int _CurHonorCount;
		[ProtoMember(2, IsRequired = true, Name=@"CurHonorCount", DataFormat = DataFormat.TwosComplement)]
		public int CurHonorCount
		{
			get { return _CurHonorCount; }
			set { _CurHonorCount = value; }
		}

		private int _PlayerLevel;
		[ProtoMember(3, IsRequired = true, Name=@"PlayerLevel", DataFormat = DataFormat.TwosComplement)]
		public int PlayerLevel
		{
			get { return _PlayerLevel; }
			set { _PlayerLevel = value; }
		}

		/// <summary>
		/// PlayerName and AllianceName have no initializer, unlike the strings in ST_DeviceInfo_PB,
		/// so they are null until assigned or read from a message.
		/// </summary>
		private string _PlayerName;
		[ProtoMember(4, IsRequired = true, Name=@"PlayerName", DataFormat = DataFormat.Default)]
		public string PlayerName
		{
			get { return _PlayerName; }
			set { _PlayerName = value; }
		}

		private string _AllianceName;
		[ProtoMember(5, IsRequired = true, Name=@"AllianceName", DataFormat = DataFormat.Default)]
		public string AllianceName
		{
			get { return _AllianceName; }
			set { _AllianceName = value; }
		}

		/// <summary>
		/// CardList is a repeated nested message under tag 6; it is readonly, so received entries
		/// are appended to this instance's list, each as its own length-prefixed
		/// ST_CardAssetEntry_PB.
		/// </summary>
		private readonly List<ST_CardAssetEntry_PB> _CardList = new List<ST_CardAssetEntry_PB>();
		[ProtoMember(6, Name=@"CardList", DataFormat = DataFormat.Default)]
		public List<ST_CardAssetEntry_PB> CardList
		{
			get { return _CardList; }
		}

		private int _ClientDelay;
		[ProtoMember(7, IsRequired = true, Name=@"ClientDelay", DataFormat = DataFormat.TwosComplement)]
		public int ClientDelay
		{
			get { return _ClientDelay; }
			set { _ClientDelay = value; }
		}

		private int _CanGetBattleGold;
		[ProtoMember(8, IsRequired = true, Name=@"CanGetBattleGold", DataFormat = DataFormat.TwosComplement)]
		public int CanGetBattleGold
		{
			get { return _CanGetBattleGold; }
			set { _CanGetBattleGold = value; }
		}

		private int _LogicSide;
		[ProtoMember(9, IsRequired = true, Name=@"LogicSide", DataFormat = DataFormat.TwosComplement)]
		public int LogicSide
		{
			get { return _LogicSide; }
			set { _LogicSide = value; }
		}

		private int _WinHonor;
		[ProtoMember(10, IsRequired = true, Name=@"WinHonor", DataFormat = DataFormat.TwosComplement)]
		public int WinHonor
		{
			get { return _WinHonor; }
			set { _WinHonor = value; }
		}

		private int _LoseHonor;
		[ProtoMember(11, IsRequired = true, Name=@"LoseHonor", DataFormat = DataFormat.TwosComplement)]
		public int LoseHonor
		{
			get { return _LoseHonor; }
			set { _LoseHonor = value; }
		}

		private int _AllianceID;
		[ProtoMember(12, IsRequired = true, Name=@"AllianceID", DataFormat = DataFormat.TwosComplement)]
		public int AllianceID
		{
			get { return _AllianceID; }
			set { _AllianceID = value; }
		}

		/// <summary>
		/// WinChestType, MatchScore and Rank are optional with DefaultValue(0), so zero is not
		/// written, and a missing tag leaves the field at zero.
		/// </summary>
		private int _WinChestType;
		[ProtoMember(13, IsRequired = false, Name=@"WinChestType", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int WinChestType
		{
			get { return _WinChestType; }
			set { _WinChestType = value; }
		}

		private int _MatchScore;
		[DefaultValue(0)]
		[ProtoMember(14, IsRequired = false, Name=@"MatchScore", DataFormat = DataFormat.TwosComplement)]
		public int MatchScore
		{
			get { return _MatchScore; }
			set { _MatchScore = value; }
		}

		private int _Rank;
		[DefaultValue(0)]
		[ProtoMember(15, IsRequired = false, Name=@"Rank", DataFormat = DataFormat.TwosComplement)]
		public int Rank
		{
			get { return _Rank; }
			set { _Rank = value; }
		}

		/// <summary>
		/// Robot is written only when true, and reads as false when tag 16 is absent.
		/// </summary>
		private bool _Robot;
		[DefaultValue(false)]
		[ProtoMember(16, IsRequired = false, Name=@"Robot", DataFormat = DataFormat.Default)]
		public bool Robot
		{
			get { return _Robot; }
			set { _Robot = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	/// <summary>
	/// All three integers of ST_ChestEntry_PB are required and written as varints even when zero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_ChestEntry_PB")]
	public class ST_ChestEntry_PB : IExtensible
	{
		private int _ChestType;
		[ProtoMember(1, IsRequired = true, Name=@"ChestType", DataFormat = DataFormat.TwosComplement)]
		public int ChestType
		{
			get { return _ChestType; }
			set { _ChestType = value; }
		}

		private int _RecvTime;
		[ProtoMember(2, IsRequired = true, Name=@"RecvTime", DataFormat = DataFormat.TwosComplement)]
		public int RecvTime
		{
			get { return _RecvTime; }
			set { _RecvTime = value; }
		}

		private int _Level;
		[ProtoMember(3, IsRequired = true, Name=@"Level", DataFormat = DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	/// <summary>
	/// ST_Record_PB holds one battle: two nested player entries, then integer results and counters,
	/// all required.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_Record_PB")]
	public class ST_Record_PB : IExtensible
	{
		/// <summary>
		/// MyInfo and OppInfo share the same type ST_BattelePlayerEntry_PB and differ only in their
		/// tags, 1 and 2, so swapping the tags swaps the sides.
		/// </summary>
		private ST_BattelePlayerEntry_PB _MyInfo;
		[ProtoMember(1, IsRequired = true, Name=@"MyInfo", DataFormat = DataFormat.Default)]
		public ST_BattelePlayerEntry_PB MyInfo
		{
			get { return _MyInfo; }
			set { _MyInfo = value; }
		}

		private ST_BattelePlayerEntry_PB _OppInfo;
		[ProtoMember(2, IsRequired = true, Name=@"OppInfo", DataFormat = DataFormat.Default)]
		public ST_BattelePlayerEntry_PB OppInfo
		{
			get { return _OppInfo; }
			set { _OppInfo = value; }
		}

		/// <summary>
		/// Result and the other integers here are written as plain values; this class does not
		/// restrict their range or meaning.
		/// </summary>
		private int _Result;
		[ProtoMember(3, IsRequired = true, Name=@"Result", DataFormat = DataFormat.TwosComplement)]
		public int Result
		{
			get { return _Result; }
			set { _Result = value; }
		}

		private int _MyCrown;
		[ProtoMember(4, IsRequired = true, Name=@"MyCrown", DataFormat = DataFormat.TwosComplement)]
		public int MyCrown
		{
			get { return _MyCrown; }
			set { _MyCrown = value; }
		}

		private int _OppCrown;
		[ProtoMember(5, IsRequired = true, Name=@"OppCrown", DataFormat = DataFormat.TwosComplement)]
		public int OppCrown
		{
			get { return _OppCrown; }
			set { _OppCrown = value; }
		}

		private int _HonorChange;
		[ProtoMember(6, IsRequired = true, Name=@"HonorChange", DataFormat = DataFormat.TwosComplement)]
		public int HonorChange
		{
			get { return _HonorChange; }
			set { _HonorChange = value; }
		}

		private int _FightTime;
		[ProtoMember(7, IsRequired = true, Name=@"FightTime", DataFormat = DataFormat.TwosComplement)]
		public int FightTime
		{
			get { return _FightTime; }
			set { _FightTime = value; }
		}

		private int _ArenaLevel;
		[ProtoMember(8, IsRequired = true, Name=@"ArenaLevel", DataFormat = DataFormat.TwosComplement)]
		public int ArenaLevel
		{
			get { return _ArenaLevel; }
			set { _ArenaLevel = value; }
		}

		private int _RecordID;
		[ProtoMember(9, IsRequired = true, Name=@"RecordID", DataFormat = DataFormat.TwosComplement)]
		public int RecordID
		{
			get { return _RecordID; }
			set { _RecordID = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
