/*
 * Defines the lockstep frame messages: an ST_KeyFrameEvent_PB tags a frame number onto a list of
 * ST_KeyFrameAction_PB entries, and each action carries integer fields plus a nested
 * ST_Vector3Int_PB position.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Protocol
{
	/// <summary>
	/// All five members of ST_KeyFrameAction_PB are required and written even when zero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ST_KeyFrameAction_PB")]
	public class ST_KeyFrameAction_PB : IExtensible
	{
		private int _OpType;
		[ProtoMember(1, IsRequired = true, Name=@"OpType", DataFormat = DataFormat.TwosComplement)]
		public int OpType
		{
			get { return _OpType; }
			set { _OpType = value; }
		}

		private int _UID;
		[ProtoMember(2, IsRequired = true, Name=@"UID", DataFormat = DataFormat.TwosComplement)]
		public int UID
		{
			get { return _UID; }
			set { _UID = value; }
		}

		private int _CardType;
		[ProtoMember(3, IsRequired = true, Name=@"CardType", DataFormat = DataFormat.TwosComplement)]
		public int CardType
		{
			get { return _CardType; }
			set { _CardType = value; }
		}

		/// <summary>
		/// Position is encoded as a length-prefixed nested ST_Vector3Int_PB message under tag 4.
		/// </summary>
		private ST_Vector3Int_PB _Position;
		[ProtoMember(4, IsRequired = true, Name=@"Position", DataFormat = DataFormat.Default)]
		public ST_Vector3Int_PB Position
		{
			get { return _Position; }
			set { _Position = value; }
		}

		private int _CardLevel;
		[ProtoMember(5, IsRequired = true, Name=@"CardLevel", DataFormat = DataFormat.TwosComplement)]
		public int CardLevel
		{
			get { return _CardLevel; }
			set { _CardLevel = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	[Serializable, ProtoContract(Name=@"ST_KeyFrameEvent_PB")]
	public class ST_KeyFrameEvent_PB : IExtensible
	{
		/// <summary>
		/// FrameID is a 64-bit varint, so frame 100 costs one byte plus its tag and only grows as
		/// the number grows.
		/// </summary>
		private long _FrameID;
		[ProtoMember(1, IsRequired = true, Name=@"FrameID", DataFormat = DataFormat.TwosComplement)]
		public long FrameID
		{
			get { return _FrameID; }
			set { _FrameID = value; }
		}

		/// <summary>
		/// ActionList is readonly: deserialization appends into it, and an event with no actions
		/// writes only its FrameID.
		/// </summary>
		private readonly List<ST_KeyFrameAction_PB> _ActionList = new List<ST_KeyFrameAction_PB>();
		[ProtoMember(2, Name=@"ActionList", DataFormat = DataFormat.Default)]
		public List<ST_KeyFrameAction_PB> ActionList
		{
			get { return _ActionList; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
