/*
 * Defines protobuf-net message contracts for account, login and server-list exchanges, each a
 * plain class whose properties are bound to numbered wire fields through ProtoMember attributes.
 * Request and response classes are paired by their C2A and A2C prefixes and share no state; the
 * serializer reads and writes them by reflection, and each class keeps its own unknown-field store
 * through IExtensible. Field numbers and DataFormat values fix the binary layout, so changing
 * either one breaks compatibility with any peer built on the old layout. ST_ServerList_PB nests a
 * repeated list of ST_ServerInfo_PB entries, and both login requests embed ST_DeviceInfo_PB.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Protocol
{
	#region Login
	//--------------------------------------------------------------------

	// 选择大区协议
	[ProtoContract(Name="MSG_C2A_ServerList_PB")]
	[Serializable]
	public class MSG_C2A_ServerList_PB : IExtensible
	{
			 /// <summary>
			 /// Backing field for ChannelMask; it starts at 0, and because the member is required,
			 /// that 0 is still written to the wire.
			 /// </summary>
			 private int _ChannelMask;

			/// <summary>
			/// TwosComplement writes a plain varint, so small positives are short (300 takes 2
			/// bytes) but any negative value such as -1 always takes 10 bytes.
			/// </summary>
			[ProtoMember(1, IsRequired = true, Name=@"ChannelMask", DataFormat = DataFormat.TwosComplement)]
			public int ChannelMask
			{
				get { return _ChannelMask; }
				set { _ChannelMask = value; }
			}
/// <summary>
/// Holds fields read from the wire that match no ProtoMember in this class, so they survive a
/// read-then-write round trip; it stays null until something is stored.
/// </summary>
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				// With createIfMissing false this returns the current store, which may be null;
				// with true it creates a store and assigns it through the ref, so later calls see
				// the same instance.
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	// 帐号修改密码协议
	[ProtoContract(Name="MSG_C2A_Modify_PB")]
	[Serializable]
	public class MSG_C2A_Modify_PB : IExtensible
	{
			 /// <summary>
			 /// Three credentials plus a version and a code; all five members are required, so each
			 /// one is written even when it holds its default.
			 /// </summary>
			 private string _UserName;
			 private string _OldPassword;
			 private string _NewPassword;
			 private uint _Version;
			 private string _SafeCode;

			[ProtoMember(1, IsRequired = true, Name=@"UserName", DataFormat = DataFormat.Default)]
			public string UserName
			{
				get { return _UserName; }
				set { _UserName = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"OldPassword", DataFormat = DataFormat.Default)]
			public string OldPassword
			{
				get { return _OldPassword; }
				set { _OldPassword = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"NewPassword", DataFormat = DataFormat.Default)]
			public string NewPassword
			{
				get { return _NewPassword; }
				set { _NewPassword = value; }
			}
			/// <summary>
			/// FixedSize encodes this uint as a 4-byte little-endian fixed32 whatever its size, so
			/// 5 becomes 05 00 00 00 instead of a 1-byte varint.
			/// </summary>
			[ProtoMember(4, IsRequired = true, Name=@"Version", DataFormat = DataFormat.FixedSize)]
			public uint Version
			{
				get { return _Version; }
				set { _Version = value; }
			}
			[ProtoMember(5, IsRequired = true, Name=@"SafeCode", DataFormat = DataFormat.Default)]
			public string SafeCode
			{
				get { return _SafeCode; }
				set { _SafeCode = value; }
			}
/// <summary>
/// Same unknown-field pattern as in MSG_C2A_ServerList_PB; every class here repeats it unchanged.
/// </summary>
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	/// <summary>
	/// Reply paired with MSG_C2A_Modify_PB; it returns a result code and echoes a NewPassword
	/// string field.
	/// </summary>
	[ProtoContract(Name="MSG_A2C_Modify_PB")]
	[Serializable]
	public class MSG_A2C_Modify_PB : IExtensible
	{
			 /// <summary>
			 /// ResultCode is a fixed32 in this reply and in every other reply that carries one, so
			 /// all of them decode the same way.
			 /// </summary>
			 private uint _ResultCode;
			 private string _NewPassword;

			[ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.FixedSize)]
			public uint ResultCode
			{
				get { return _ResultCode; }
				set { _ResultCode = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"NewPassword", DataFormat = DataFormat.Default)]
			public string NewPassword
			{
				get { return _NewPassword; }
				set { _NewPassword = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	/// <summary>
	/// Carries the account name, password and a SafeCode value in fields 1 to 3; its reply holds
	/// only a result code.
	/// </summary>
	[ProtoContract(Name="MSG_C2A_SetSafeCode_PB")]
	[Serializable]
	public class MSG_C2A_SetSafeCode_PB : IExtensible
	{
			 private string _UserName;
			 private string _Password;
			 private string _SafeCode;

			[ProtoMember(1, IsRequired = true, Name=@"UserName", DataFormat = DataFormat.Default)]
			public string UserName
			{
				get { return _UserName; }
				set { _UserName = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"Password", DataFormat = DataFormat.Default)]
			public string Password
			{
				get { return _Password; }
				set { _Password = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"SafeCode", DataFormat = DataFormat.Default)]
			public string SafeCode
			{
				get { return _SafeCode; }
				set { _SafeCode = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	[ProtoContract(Name="MSG_A2C_SetSafeCode_PB")]
	[Serializable]
	public class MSG_A2C_SetSafeCode_PB : IExtensible
	{
			 /// <summary>
			 /// The only payload of this reply; a zero result is still sent because the field is
			 /// required.
			 /// </summary>
			 private uint _ResultCode;

			[ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.FixedSize)]
			public uint ResultCode
			{
				get { return _ResultCode; }
				set { _ResultCode = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	// 帐号注册协议
	[ProtoContract(Name="MSG_C2A_Register_PB")]
	[Serializable]
	public class MSG_C2A_Register_PB : IExtensible
	{
			 /// <summary>
			 /// Registration sends only a name and a password; the reply adds a UserID.
			 /// </summary>
			 private string _UserName;
			 private string _Password;

			[ProtoMember(1, IsRequired = true, Name=@"UserName", DataFormat = DataFormat.Default)]
			public string UserName
			{
				get { return _UserName; }
				set { _UserName = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"Password", DataFormat = DataFormat.Default)]
			public string Password
			{
				get { return _Password; }
				set { _Password = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	[ProtoContract(Name="MSG_A2C_Register_PB")]
	[Serializable]
	public class MSG_A2C_Register_PB : IExtensible
	{
			 private uint _ResultCode;
			 /// <summary>
			 /// Fixed32 like ResultCode, so it always takes 4 bytes on the wire.
			 /// </summary>
			 private uint _UserID;

			[ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.FixedSize)]
			public uint ResultCode
			{
				get { return _ResultCode; }
				set { _ResultCode = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"UserID", DataFormat = DataFormat.FixedSize)]
			public uint UserID
			{
				get { return _UserID; }
				set { _UserID = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	// 登录登录系统协议
	[ProtoContract(Name="MSG_C2A_Login_PB")]
	[Serializable]
	public class MSG_C2A_Login_PB : IExtensible
	{
			 /// <summary>
			 /// Fields 1 to 3 are required; DeviceInfo and WhiteUser are optional and are left out
			 /// of the output when they still hold their defaults.
			 /// </summary>
			 private string _UserName;
			 private uint _Version;
			 private string _SessionKey;
			 private ST_DeviceInfo_PB _DeviceInfo;
		     /// <summary>
		     /// The initializer matches the DefaultValue attribute below, so a message without
		     /// field 5 reads back as false.
		     /// </summary>
		     private bool _WhiteUser = default(bool);

			[ProtoMember(1, IsRequired = true, Name=@"UserName", DataFormat = DataFormat.Default)]
			public string UserName
			{
				get { return _UserName; }
				set { _UserName = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"Version", DataFormat = DataFormat.FixedSize)]
			public uint Version
			{
				get { return _Version; }
				set { _Version = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"SessionKey", DataFormat = DataFormat.Default)]
			public string SessionKey
			{
				get { return _SessionKey; }
				set { _SessionKey = value; }
			}
			/// <summary>
			/// Encoded as a length-delimited nested message; a null value means field 4 is not
			/// written, and a reader that gets no field 4 leaves the property null.
			/// </summary>
			[ProtoMember(4, IsRequired = false, Name=@"DeviceInfo", DataFormat = DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue(null)]
			public ST_DeviceInfo_PB DeviceInfo
			{
				get { return _DeviceInfo; }
				set { _DeviceInfo = value; }
			}
			/// <summary>
			/// Bool with the Default format is a 0 or 1 varint; false equals the declared default,
			/// so it is omitted on write.
			/// </summary>
			[ProtoMember(5, IsRequired = false, Name=@"WhiteUser", DataFormat = DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue(default(bool))]
			public bool WhiteUser
			{
				get { return _WhiteUser; }
				set { _WhiteUser = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	// 玩家登录系统返回
	[ProtoContract(Name="MSG_A2C_Login_PB")]
	[Serializable]
	public class MSG_A2C_Login_PB : IExtensible
	{
			 /// <summary>
			 /// The first eight fields are required; OtherInfo and OpenTime are optional and have
			 /// initializers that match their DefaultValue attributes.
			 /// </summary>
			 private uint _ResultCode;
			 /// <summary>
			 /// Unlike the string SessionKey in MSG_C2A_Login_PB, this one is raw bytes and is
			 /// written as a length-delimited byte field.
			 /// </summary>
			 private byte[] _SessionKey;
			 private int _AccountType;
			 private int _AccountState;
			 private int _SafecodeState;
			 private string _GameServerIP;
			 private int _GameServerPort;
			 private int _GameServerID;
		     /// <summary>
		     /// Starting at the empty string means a reply without field 9 yields "" and not null,
		     /// and an empty value is omitted on write.
		     /// </summary>
		     private string _OtherInfo = "";
		     private int _OpenTime = default(int);

			[ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.FixedSize)]
			public uint ResultCode
			{
				get { return _ResultCode; }
				set { _ResultCode = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"SessionKey", DataFormat = DataFormat.Default)]
			public byte[] SessionKey
			{
				get { return _SessionKey; }
				set { _SessionKey = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"AccountType", DataFormat = DataFormat.TwosComplement)]
			public int AccountType
			{
				get { return _AccountType; }
				set { _AccountType = value; }
			}
			[ProtoMember(4, IsRequired = true, Name=@"AccountState", DataFormat = DataFormat.TwosComplement)]
			public int AccountState
			{
				get { return _AccountState; }
				set { _AccountState = value; }
			}
			[ProtoMember(5, IsRequired = true, Name=@"SafecodeState", DataFormat = DataFormat.TwosComplement)]
			public int SafecodeState
			{
				get { return _SafecodeState; }
				set { _SafecodeState = value; }
			}
			[ProtoMember(6, IsRequired = true, Name=@"GameServerIP", DataFormat = DataFormat.Default)]
			public string GameServerIP
			{
				get { return _GameServerIP; }
				set { _GameServerIP = value; }
			}
			[ProtoMember(7, IsRequired = true, Name=@"GameServerPort", DataFormat = DataFormat.TwosComplement)]
			public int GameServerPort
			{
				get { return _GameServerPort; }
				set { _GameServerPort = value; }
			}
			[ProtoMember(8, IsRequired = true, Name=@"GameServerID", DataFormat = DataFormat.TwosComplement)]
			public int GameServerID
			{
				get { return _GameServerID; }
				set { _GameServerID = value; }
			}
			/// <summary>
			/// Attribute order is irrelevant; this member is bound exactly like the optional
			/// members that list ProtoMember first.
			/// </summary>
			[global::System.ComponentModel.DefaultValue("")]
			[ProtoMember(9, IsRequired = false, Name=@"OtherInfo", DataFormat = DataFormat.Default)]
			public string OtherInfo
			{
				get { return _OtherInfo; }
				set { _OtherInfo = value; }
			}
			/// <summary>
			/// This OpenTime is a varint int, while field 10 of ST_ServerInfo_PB is a fixed32 uint;
			/// the two are encoded differently, so any copy between them goes through a cast.
			/// </summary>
			[ProtoMember(10, IsRequired = false, Name=@"OpenTime", DataFormat = DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int OpenTime
			{
				get { return _OpenTime; }
				set { _OpenTime = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	// 快速注册
	[ProtoContract(Name="MSG_C2A_QuickRegister_PB")]
	[Serializable]
	public class MSG_C2A_QuickRegister_PB : IExtensible
	{
			 /// <summary>
			 /// Sends a DeviceID string and a fixed32 version, both required.
			 /// </summary>
			 private string _DeviceID;
			 private uint _Version;

			[ProtoMember(1, IsRequired = true, Name=@"DeviceID", DataFormat = DataFormat.Default)]
			public string DeviceID
			{
				get { return _DeviceID; }
				set { _DeviceID = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"Version", DataFormat = DataFormat.FixedSize)]
			public uint Version
			{
				get { return _Version; }
				set { _Version = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	[ProtoContract(Name="MSG_A2C_QuickRegister_PB")]
	[Serializable]
	public class MSG_A2C_QuickRegister_PB : IExtensible
	{
			 /// <summary>
			 /// Its first five fields have the same numbers and formats as the first five of
			 /// MSG_A2C_Login_PB, and fields 6 to 8 return the created UserID, UserName and
			 /// Password.
			 /// </summary>
			 private uint _ResultCode;
			 private byte[] _SessionKey;
			 private int _AccountType;
			 private int _AccountState;
			 private int _SafecodeState;
			 private uint _UserID;
			 private string _UserName;
			 private string _Password;

			[ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.FixedSize)]
			public uint ResultCode
			{
				get { return _ResultCode; }
				set { _ResultCode = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"SessionKey", DataFormat = DataFormat.Default)]
			public byte[] SessionKey
			{
				get { return _SessionKey; }
				set { _SessionKey = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"AccountType", DataFormat = DataFormat.TwosComplement)]
			public int AccountType
			{
				get { return _AccountType; }
				set { _AccountType = value; }
			}
			[ProtoMember(4, IsRequired = true, Name=@"AccountState", DataFormat = DataFormat.TwosComplement)]
			public int AccountState
			{
				get { return _AccountState; }
				set { _AccountState = value; }
			}
			[ProtoMember(5, IsRequired = true, Name=@"SafecodeState", DataFormat = DataFormat.TwosComplement)]
			public int SafecodeState
			{
				get { return _SafecodeState; }
				set { _SafecodeState = value; }
			}
			[ProtoMember(6, IsRequired = true, Name=@"UserID", DataFormat = DataFormat.FixedSize)]
			public uint UserID
			{
				get { return _UserID; }
				set { _UserID = value; }
			}
			[ProtoMember(7, IsRequired = true, Name=@"UserName", DataFormat = DataFormat.Default)]
			public string UserName
			{
				get { return _UserName; }
				set { _UserName = value; }
			}
			[ProtoMember(8, IsRequired = true, Name=@"Password", DataFormat = DataFormat.Default)]
			public string Password
			{
				get { return _Password; }
				set { _Password = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	// 登录帐号平台验证
	[ProtoContract(Name="MSG_C2A_ThirdPartyLogin_PB")]
	[Serializable]
	public class MSG_C2A_ThirdPartyLogin_PB : IExtensible
	{
			 /// <summary>
			 /// TPID and Version are fixed32; Parameter is a single required string, and fields 4
			 /// and 5 are laid out as in MSG_C2A_Login_PB.
			 /// </summary>
			 private uint _TPID;
			 private uint _Version;
			 private string _Parameter;
			 private ST_DeviceInfo_PB _DeviceInfo;
		     private bool _WhiteUser = default(bool);

			[ProtoMember(1, IsRequired = true, Name=@"TPID", DataFormat = DataFormat.FixedSize)]
			public uint TPID
			{
				get { return _TPID; }
				set { _TPID = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"Version", DataFormat = DataFormat.FixedSize)]
			public uint Version
			{
				get { return _Version; }
				set { _Version = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"Parameter", DataFormat = DataFormat.Default)]
			public string Parameter
			{
				get { return _Parameter; }
				set { _Parameter = value; }
			}
			/// <summary>
			/// With a null default, a request with no device data leaves out field 4.
			/// </summary>
			[global::System.ComponentModel.DefaultValue(null)]
			[ProtoMember(4, IsRequired = false, Name=@"DeviceInfo", DataFormat = DataFormat.Default)]
			public ST_DeviceInfo_PB DeviceInfo
			{
				get { return _DeviceInfo; }
				set { _DeviceInfo = value; }
			}
			[global::System.ComponentModel.DefaultValue(default(bool))]
			[ProtoMember(5, IsRequired = false, Name=@"WhiteUser", DataFormat = DataFormat.Default)]
			public bool WhiteUser
			{
				get { return _WhiteUser; }
				set { _WhiteUser = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	// 帐号绑定协议
	[ProtoContract(Name="MSG_C2A_BindAccount_PB")]
	[Serializable]
	public class MSG_C2A_BindAccount_PB : IExtensible
	{
			 /// <summary>
			 /// Sends the current name and password with a new name and password, all required, in
			 /// fields 1 to 4.
			 /// </summary>
			 private string _UserName;
			 private string _Password;
			 private string _NewUserName;
			 private string _NewPassword;

			[ProtoMember(1, IsRequired = true, Name=@"UserName", DataFormat = DataFormat.Default)]
			public string UserName
			{
				get { return _UserName; }
				set { _UserName = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"Password", DataFormat = DataFormat.Default)]
			public string Password
			{
				get { return _Password; }
				set { _Password = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"NewUserName", DataFormat = DataFormat.Default)]
			public string NewUserName
			{
				get { return _NewUserName; }
				set { _NewUserName = value; }
			}
			[ProtoMember(4, IsRequired = true, Name=@"NewPassword", DataFormat = DataFormat.Default)]
			public string NewPassword
			{
				get { return _NewPassword; }
				set { _NewPassword = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	[ProtoContract(Name="MSG_A2C_BindAccount_PB")]
	[Serializable]
	public class MSG_A2C_BindAccount_PB : IExtensible
	{
			 /// <summary>
			 /// Reply with a result code, a raw-byte SessionKey and a varint AccountState; it has
			 /// no AccountType or SafecodeState fields.
			 /// </summary>
			 private uint _ResultCode;
			 private byte[] _SessionKey;
			 private int _AccountState;

			[ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.FixedSize)]
			public uint ResultCode
			{
				get { return _ResultCode; }
				set { _ResultCode = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"SessionKey", DataFormat = DataFormat.Default)]
			public byte[] SessionKey
			{
				get { return _SessionKey; }
				set { _SessionKey = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"AccountState", DataFormat = DataFormat.TwosComplement)]
			public int AccountState
			{
				get { return _AccountState; }
				set { _AccountState = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	[ProtoContract(Name="MSG_SessionType_PB")]
	[Serializable]
	public class MSG_SessionType_PB : IExtensible
	{
			 /// <summary>
			 /// The single required field is a fixed32, so this message always encodes to the same
			 /// number of bytes.
			 /// </summary>
			 private uint _SessionType;

			[ProtoMember(1, IsRequired = true, Name=@"SessionType", DataFormat = DataFormat.FixedSize)]
			public uint SessionType
			{
				get { return _SessionType; }
				set { _SessionType = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}

	#endregion

	#region ServerInfo
	//--------------------------------------------------------------------

	// Server列表
	[ProtoContract(Name="ST_ServerList_PB")]
	[Serializable]
	public class ST_ServerList_PB : IExtensible
	{
		/// <summary>
		/// The list is readonly and its property has no setter, so on deserialization protobuf-net
		/// appends entries to this existing instance instead of replacing it.
		/// </summary>
		private readonly List<ST_ServerInfo_PB> _EntryList = new List<ST_ServerInfo_PB>();
			 /// <summary>
			 /// Sent on its own as field 1; nothing in this class ties it to EntryList.Count, so
			 /// the sender has to set it.
			 /// </summary>
			 private int _ServerSize;
			 private uint _RecommendServerID;

			[ProtoMember(1, IsRequired = true, Name=@"ServerSize", DataFormat = DataFormat.TwosComplement)]
			public int ServerSize
			{
				get { return _ServerSize; }
				set { _ServerSize = value; }
			}
			/// <summary>
			/// Repeated field with no IsRequired: an empty list writes nothing, and each element is
			/// written as a separate length-delimited ST_ServerInfo_PB.
			/// </summary>
			[ProtoMember(2, Name=@"EntryList", DataFormat = DataFormat.Default)]
			public List<ST_ServerInfo_PB> EntryList
			{
				get { return _EntryList; }
			}

			/// <summary>
			/// Although it is declared after EntryList, this is field 3; wire order follows the
			/// numbers, not the declaration order.
			/// </summary>
			[ProtoMember(3, IsRequired = true, Name=@"RecommendServerID", DataFormat = DataFormat.FixedSize)]
			public uint RecommendServerID
			{
				get { return _RecommendServerID; }
				set { _RecommendServerID = value; }
			}
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}
	
	// Server信息
	[ProtoContract(Name="ST_ServerInfo_PB")]
	[Serializable]
	public class ST_ServerInfo_PB : IExtensible
	{
			 /// <summary>
			 /// Fields 1 to 7 are required, and all of its uint members use the 4-byte fixed32
			 /// form.
			 /// </summary>
			 private uint _ServerId;
			 private string _ServerName;
			 /// <summary>
			 /// ServerIp1 and ServerIp2 are separate required strings, so both are written even
			 /// when one of them is empty.
			 /// </summary>
			 private string _ServerIp1;
			 private string _ServerIp2;
			 private uint _ServerState;
			 private uint _ServerPort;
			 private uint _ServerTag;
		     /// <summary>
		     /// The two build-version strings start at "" to match their DefaultValue, so an entry
		     /// without fields 8 or 9 reads back as empty strings.
		     /// </summary>
		     private string _DB3BuildVer = "";
		     private string _GSBuildVer = "";
		     /// <summary>
		     /// OpenTime and BeginUID start at 0, which matches their DefaultValue, so a value of 0
		     /// is left out of the output.
		     /// </summary>
		     private uint _OpenTime = default(uint);
		     private uint _BeginUID = default(uint);
		     /// <summary>
		     /// An unlocked entry (false) is not written, and a reader that gets no field 12 treats
		     /// the entry as unlocked.
		     /// </summary>
		     private bool _Locked = default(bool);

			[ProtoMember(1, IsRequired = true, Name=@"ServerId", DataFormat = DataFormat.FixedSize)]
			public uint ServerId
			{
				get { return _ServerId; }
				set { _ServerId = value; }
			}
			[ProtoMember(2, IsRequired = true, Name=@"ServerName", DataFormat = DataFormat.Default)]
			public string ServerName
			{
				get { return _ServerName; }
				set { _ServerName = value; }
			}
			[ProtoMember(3, IsRequired = true, Name=@"ServerIp1", DataFormat = DataFormat.Default)]
			public string ServerIp1
			{
				get { return _ServerIp1; }
				set { _ServerIp1 = value; }
			}
			[ProtoMember(4, IsRequired = true, Name=@"ServerIp2", DataFormat = DataFormat.Default)]
			public string ServerIp2
			{
				get { return _ServerIp2; }
				set { _ServerIp2 = value; }
			}
			[ProtoMember(5, IsRequired = true, Name=@"ServerState", DataFormat = DataFormat.FixedSize)]
			public uint ServerState
			{
				get { return _ServerState; }
				set { _ServerState = value; }
			}
			[ProtoMember(6, IsRequired = true, Name=@"ServerPort", DataFormat = DataFormat.FixedSize)]
			public uint ServerPort
			{
				get { return _ServerPort; }
				set { _ServerPort = value; }
			}
			[ProtoMember(7, IsRequired = true, Name=@"ServerTag", DataFormat = DataFormat.FixedSize)]
			public uint ServerTag
			{
				get { return _ServerTag; }
				set { _ServerTag = value; }
			}
			[ProtoMember(8, IsRequired = false, Name=@"DB3BuildVer", DataFormat = DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string DB3BuildVer
			{
				get { return _DB3BuildVer; }
				set { _DB3BuildVer = value; }
			}
			[ProtoMember(9, IsRequired = false, Name=@"GSBuildVer", DataFormat = DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string GSBuildVer
			{
				get { return _GSBuildVer; }
				set { _GSBuildVer = value; }
			}
			[global::System.ComponentModel.DefaultValue(default(uint))]
			[ProtoMember(10, IsRequired = false, Name=@"OpenTime", DataFormat = DataFormat.FixedSize)]
			public uint OpenTime
			{
				get { return _OpenTime; }
				set { _OpenTime = value; }
			}
			[global::System.ComponentModel.DefaultValue(default(uint))]
			[ProtoMember(11, IsRequired = false, Name=@"BeginUID", DataFormat = DataFormat.FixedSize)]
			public uint BeginUID
			{
				get { return _BeginUID; }
				set { _BeginUID = value; }
			}
			[ProtoMember(12, IsRequired = false, Name=@"Locked", DataFormat = DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue(default(bool))]
			public bool Locked
			{
				get { return _Locked; }
				set { _Locked = value; }
			}
/// <summary>
/// Same unknown-field store as the other classes, kept separately for each entry in EntryList.
/// </summary>
private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
}
	
	#endregion
}
