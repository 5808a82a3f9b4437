/*
 * Converts tournament, task-progress and player-profile protocol objects to and from the protobuf
 * wire format through protobuf-net's ProtoWriter and ProtoReader. Each Write overload checks the
 * object's exact runtime type, emits its fields in ascending field number and ends by appending
 * any extension data kept from an earlier read. Each Read overload loops over field headers until
 * the reader reports none left and assigns each known field by its number. Nested lists are
 * written as one length-delimited sub-item per element, and the element type's own Read or Write
 * overload is called between StartSubItem and EndSubItem. Unknown field numbers are stored as
 * extension data instead of being dropped, so a read followed by a write carries them through.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GamePBSerializer : TypeModel
{
	/// <summary>
	/// Builds a ST_TournamentBasicInfo_PB from the reader, filling the given instance or creating
	/// one when the first field arrives. Field 1 sets State and field 2 sets StateLeftTime. A
	/// missing field leaves its property untouched, so a reused instance keeps its old value for
	/// that field.
	/// </summary>
	private static global::Protocol.ST_TournamentBasicInfo_PB Read(global::Protocol.ST_TournamentBasicInfo_PB instance, ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns 0 when the current message or sub-item ends, which stops the
		// loop. For example, the bytes 0x08 0x05 0x10 0x3C give State 5 and StateLeftTime 60, and
		// then the loop exits.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				// The object is created lazily inside each case and registered with NoteObject at
				// once, so the reader knows about it before any of its fields are set. Every case
				// repeats this because any field may arrive first.
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBasicInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.State = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBasicInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.StateLeftTime = source.ReadInt32();
				break;
			// Any other field number is kept as extension data on the instance instead of being
			// skipped, which lets the matching Write put it back out unchanged.
			default:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBasicInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
				break;
			}
		}
		// An empty message still yields a new, registered object rather than null, so this method
		// never returns null.
		if (instance == null)
		{
			instance = new global::Protocol.ST_TournamentBasicInfo_PB();
			ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes a ST_TournamentDetailInfo_PB as fields 1 to 6 in order, followed by any extension
	/// data read earlier.
	/// </summary>
	private static void Write(global::Protocol.ST_TournamentDetailInfo_PB instance, ProtoWriter dest)
	{
		// Only the exact type is accepted, because the fields written below are only those of this
		// type. A subclass instance goes to ThrowUnexpectedSubtype instead.
		if (instance.GetType() != typeof(global::Protocol.ST_TournamentDetailInfo_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_TournamentDetailInfo_PB), instance.GetType());
		}
		else
		{
			// The five int fields are written every time, even when zero, each as a varint. For
			// example, State 3 becomes the header byte 0x10 ((2 << 3) | 0) followed by 0x03. A
			// negative value takes ten bytes because an int32 varint is sign-extended to 64 bits.
			int iD = instance.ID;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(iD, dest);
			int state = instance.State;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(state, dest);
			int stateLeftTime = instance.StateLeftTime;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(stateLeftTime, dest);
			int tournamentType = instance.TournamentType;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tournamentType, dest);
			int currentPlayerCount = instance.CurrentPlayerCount;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(currentPlayerCount, dest);
			// A null list writes nothing, and so does an empty list, so a reader cannot tell the
			// two apart.
			List<global::Protocol.ST_TournamentBattleRecordEntry_PB> recordList = instance.RecordList;
			if (recordList != null)
			{
				List<global::Protocol.ST_TournamentBattleRecordEntry_PB>.Enumerator enumerator = recordList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::Protocol.ST_TournamentBattleRecordEntry_PB current = enumerator.Current;
						// Each record is its own field 6 entry with the header byte 0x32 ((6 << 3)
						// | 2). StartSubItem and EndSubItem frame its body with a length prefix,
						// and the record overload below does the inner writing. The explicit
						// enumerator does what foreach over a List does, so changing the list
						// while it is being written makes MoveNext throw.
						ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
						SubItemToken token = ProtoWriter.StartSubItem(current, dest);
						Write(current, dest);
						ProtoWriter.EndSubItem(token, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			// Appends the unknown fields that the Read overload stored on this object, so they
			// round-trip.
			ProtoWriter.AppendExtensionData(instance, dest);
		}
	}

	/// <summary>
	/// Reads a ST_TournamentDetailInfo_PB with the same lazy-create loop as the basic info reader.
	/// Field 6 is handled as a repeated nested record.
	/// </summary>
	private static global::Protocol.ST_TournamentDetailInfo_PB Read(global::Protocol.ST_TournamentDetailInfo_PB instance, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentDetailInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.ID = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentDetailInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.State = source.ReadInt32();
				break;
			case 3:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentDetailInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.StateLeftTime = source.ReadInt32();
				break;
			case 4:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentDetailInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.TournamentType = source.ReadInt32();
				break;
			case 5:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentDetailInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.CurrentPlayerCount = source.ReadInt32();
				break;
			case 6:
			{
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentDetailInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				List<global::Protocol.ST_TournamentBattleRecordEntry_PB> list = instance.RecordList;
				if (list == null)
				{
					list = new List<global::Protocol.ST_TournamentBattleRecordEntry_PB>();
				}
				// FieldNumber is saved so the do-while can keep reading for as long as the next
				// header is field 6 again.
				int fieldNumber = source.FieldNumber;
				// Each pass reads one length-delimited record. StartSubItem limits the reader to
				// that record's length, so the inner Read loop stops at the record's end, and
				// EndSubItem moves past it. TryReadFieldHeader consumes the next header only if it
				// matches, so three back-to-back records are read in one go and any other header
				// is left for the outer loop.
				do
				{
					List<global::Protocol.ST_TournamentBattleRecordEntry_PB> list2 = list;
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Passing null makes the record reader build a fresh record for each element
					// instead of reusing one.
					global::Protocol.ST_TournamentBattleRecordEntry_PB item = Read((global::Protocol.ST_TournamentBattleRecordEntry_PB)null, source);
					ProtoReader.EndSubItem(token, source);
					list2.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				break;
			}
			default:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentDetailInfo_PB();
					ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
				break;
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.ST_TournamentDetailInfo_PB();
			ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes a battle record entry as fields 1 to 4 plus its extension data. The detail writer
	/// calls it for each list element.
	/// </summary>
	private static void Write(global::Protocol.ST_TournamentBattleRecordEntry_PB instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.ST_TournamentBattleRecordEntry_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_TournamentBattleRecordEntry_PB), instance.GetType());
		}
		else
		{
			int round = instance.Round;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(round, dest);
			int state = instance.State;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(state, dest);
			// OpponentName is written only when it is non-null. A null name produces no field 3 at
			// all, while an empty string still writes a header and a zero length.
			string opponentName = instance.OpponentName;
			if (opponentName != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				ProtoWriter.WriteString(opponentName, dest);
			}
			int cardID = instance.CardID;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(cardID, dest);
			ProtoWriter.AppendExtensionData(instance, dest);
		}
	}

	/// <summary>
	/// Rebuilds a battle record entry. Fields may come in any order because the switch matches each
	/// one by number.
	/// </summary>
	private static global::Protocol.ST_TournamentBattleRecordEntry_PB Read(global::Protocol.ST_TournamentBattleRecordEntry_PB instance, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBattleRecordEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.Round = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBattleRecordEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.State = source.ReadInt32();
				break;
			case 3:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBattleRecordEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				// A field 3 value replaces OpponentName only when ReadString gives a non-null
				// string; otherwise the existing value stays.
				string opponentName = source.ReadString();
				if (opponentName != null)
				{
					instance.OpponentName = opponentName;
				}
				break;
			case 4:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBattleRecordEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.CardID = source.ReadInt32();
				break;
			default:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TournamentBattleRecordEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
				break;
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.ST_TournamentBattleRecordEntry_PB();
			ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes a task progress entry. Fields 1 to 3 are always written, but field 4 depends on its
	/// value.
	/// </summary>
	private static void Write(global::Protocol.ST_TaskAssetEntry_PB instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.ST_TaskAssetEntry_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_TaskAssetEntry_PB), instance.GetType());
		}
		else
		{
			int taskID = instance.TaskID;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(taskID, dest);
			int taskState = instance.TaskState;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(taskState, dest);
			int curConditionCount = instance.CurConditionCount;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(curConditionCount, dest);
			// Parameter is left out when it is 0. The reader then sees no field 4 and keeps
			// whatever Parameter the instance already had.
			int parameter = instance.Parameter;
			if (parameter != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteInt32(parameter, dest);
			}
			ProtoWriter.AppendExtensionData(instance, dest);
		}
	}

	/// <summary>
	/// Reads a task progress entry with the same loop, mapping fields 1 to 4 onto TaskID,
	/// TaskState, CurConditionCount and Parameter.
	/// </summary>
	private static global::Protocol.ST_TaskAssetEntry_PB Read(global::Protocol.ST_TaskAssetEntry_PB instance, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TaskAssetEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.TaskID = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TaskAssetEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.TaskState = source.ReadInt32();
				break;
			case 3:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TaskAssetEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.CurConditionCount = source.ReadInt32();
				break;
			case 4:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TaskAssetEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.Parameter = source.ReadInt32();
				break;
			default:
				if (instance == null)
				{
					instance = new global::Protocol.ST_TaskAssetEntry_PB();
					ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
				break;
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.ST_TaskAssetEntry_PB();
			ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes a player profile as fields 1 to 16 in ascending order, then its extension data. The
	/// ints are always written, the two strings only when non-null, and the card list as repeated
	/// sub-items.
	/// </summary>
	private static void Write(global::Protocol.ST_PlayerProfile_PB instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.ST_PlayerProfile_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_PlayerProfile_PB), instance.GetType());
		}
		else
		{
			int uID = instance.UID;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(uID, dest);
			string name = instance.Name;
			if (name != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(name, dest);
			}
			int arenaLevel = instance.ArenaLevel;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(arenaLevel, dest);
			int honor = instance.Honor;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(honor, dest);
			int level = instance.Level;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(level, dest);
			int winCount = instance.WinCount;
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(winCount, dest);
			int favCard = instance.FavCard;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(favCard, dest);
			int threeCrownWin = instance.ThreeCrownWin;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(threeCrownWin, dest);
			int ownCard = instance.OwnCard;
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(ownCard, dest);
			int historyMaxHonor = instance.HistoryMaxHonor;
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteInt32(historyMaxHonor, dest);
			int donateCount = instance.DonateCount;
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
			ProtoWriter.WriteInt32(donateCount, dest);
			// Each card in BattleCardList becomes one field 12 entry (header byte 0x62, from (12
			// << 3) | 2), framed as a sub-item and written by the card-entry overload. A null or
			// empty list writes nothing.
			List<global::Protocol.ST_CardAssetEntry_PB> battleCardList = instance.BattleCardList;
			if (battleCardList != null)
			{
				List<global::Protocol.ST_CardAssetEntry_PB>.Enumerator enumerator = battleCardList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::Protocol.ST_CardAssetEntry_PB current = enumerator.Current;
						ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
						SubItemToken token = ProtoWriter.StartSubItem(current, dest);
						Write(current, dest);
						ProtoWriter.EndSubItem(token, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			string allianceName = instance.AllianceName;
			if (allianceName != null)
			{
				ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
				ProtoWriter.WriteString(allianceName, dest);
			}
			int alliancePosition = instance.AlliancePosition;
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
			ProtoWriter.WriteInt32(alliancePosition, dest);
			int allianceIcon = instance.AllianceIcon;
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
			ProtoWriter.WriteInt32(allianceIcon, dest);
			// Field 16 is the first field whose header needs two bytes: (16 << 3) | 0 = 128, which
			// is written as the varint 0x80 0x01.
			int allianceID = instance.AllianceID;
			ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
			ProtoWriter.WriteInt32(allianceID, dest);
			ProtoWriter.AppendExtensionData(instance, dest);
		}
	}

	/// <summary>
	/// Reads a player profile. The sixteen known field numbers each set one property, and the
	/// repeated field 12 is read with the same back-to-back loop as the tournament record list.
	/// </summary>
	private static global::Protocol.ST_PlayerProfile_PB Read(global::Protocol.ST_PlayerProfile_PB instance, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.UID = source.ReadInt32();
				break;
			case 2:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				string name = source.ReadString();
				if (name != null)
				{
					instance.Name = name;
				}
				break;
			case 3:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.ArenaLevel = source.ReadInt32();
				break;
			case 4:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.Honor = source.ReadInt32();
				break;
			case 5:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.Level = source.ReadInt32();
				break;
			case 6:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.WinCount = source.ReadInt32();
				break;
			case 7:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.FavCard = source.ReadInt32();
				break;
			case 8:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.ThreeCrownWin = source.ReadInt32();
				break;
			case 9:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.OwnCard = source.ReadInt32();
				break;
			case 10:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.HistoryMaxHonor = source.ReadInt32();
				break;
			case 11:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.DonateCount = source.ReadInt32();
				break;
			case 12:
			{
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				List<global::Protocol.ST_CardAssetEntry_PB> list = instance.BattleCardList;
				if (list == null)
				{
					list = new List<global::Protocol.ST_CardAssetEntry_PB>();
				}
				int fieldNumber = source.FieldNumber;
				do
				{
					List<global::Protocol.ST_CardAssetEntry_PB> list2 = list;
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Each card element gets a fresh card entry from its own reader overload,
					// confined to its sub-item length by StartSubItem.
					global::Protocol.ST_CardAssetEntry_PB item = Read((global::Protocol.ST_CardAssetEntry_PB)null, source);
					ProtoReader.EndSubItem(token, source);
					list2.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				break;
			}
			case 13:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				string allianceName = source.ReadString();
				if (allianceName != null)
				{
					instance.AllianceName = allianceName;
				}
				break;
			case 14:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.AlliancePosition = source.ReadInt32();
				break;
			case 15:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.AllianceIcon = source.ReadInt32();
				break;
			case 16:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				instance.AllianceID = source.ReadInt32();
				break;
			default:
				if (instance == null)
				{
					instance = new global::Protocol.ST_PlayerProfile_PB();
					ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
				break;
			}
		}
		// As in the other readers, a profile with no fields still comes back as a new, registered
		// object.
		if (instance == null)
		{
			instance = new global::Protocol.ST_PlayerProfile_PB();
			ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes a tournament player as fields 1 to 9. PlayerName and AllianceName are written only
	/// when non-null, and CardList is written as repeated field 7 sub-items.
	/// </summary>
	private static void Write(global::Protocol.ST_TournamentPlayer_PB instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.ST_TournamentPlayer_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_TournamentPlayer_PB), instance.GetType());
		}
		else
		{
			int uID = instance.UID;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(uID, dest);
			int curHonorCount = instance.CurHonorCount;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(curHonorCount, dest);
			int playerLevel = instance.PlayerLevel;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(playerLevel, dest);
			string playerName = instance.PlayerName;
			if (playerName != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				ProtoWriter.WriteString(playerName, dest);
			}
			int allianceID = instance.AllianceID;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(allianceID, dest);
			string allianceName = instance.AllianceName;
			if (allianceName != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
				ProtoWriter.WriteString(allianceName, dest);
			}
			// Each card becomes one field 7 entry with the header byte 0x3A ((7 << 3) | 2),
			// written through the card-entry overload inside a sub-item. A null or empty list
			// writes nothing.
			List<global::Protocol.ST_CardAssetEntry_PB> cardList = instance.CardList;
			if (cardList != null)
			{
				List<global::Protocol.ST_CardAssetEntry_PB>.Enumerator enumerator = cardList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::Protocol.ST_CardAssetEntry_PB current = enumerator.Current;
						ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
						SubItemToken token = ProtoWriter.StartSubItem(current, dest);
						Write(current, dest);
						ProtoWriter.EndSubItem(token, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			// ClientDelay and FavCard follow the list as fields 8 and 9, and both are written even
			// when zero.
			int clientDelay = instance.ClientDelay;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(clientDelay, dest);
			int favCard = instance.FavCard;
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(favCard, dest);
			// Ends with whatever extension data the instance holds, so unknown fields from an
			// earlier read are written back.
			ProtoWriter.AppendExtensionData(instance, dest);
		}
	}
}
