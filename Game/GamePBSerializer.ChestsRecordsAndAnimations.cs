/*
 * Converts a set of chest, level, arena, reward-animation and battle-record messages to and from
 * the protobuf wire format through static Write and Read overloads on this TypeModel subclass.
 * Each Write rejects derived types. It then emits the known fields as a header followed by a
 * value, in field-number order, and finishes by re-emitting any unknown fields stored on the
 * instance. Each Read loops over field headers until the reader reports the end of the current
 * message, creates the instance on first use, assigns recognised fields and stores the rest as
 * extension data. Repeated message fields go through the Write and Read overloads of their element
 * types, wrapped in sub-item calls that bound each element by a length prefix.
 */
using System;
using ProtoBuf.Meta;

public sealed partial class GamePBSerializer : TypeModel
{
	/// <summary>
	/// Fills instance, or a new object when instance is null, from field 1 (ChestType) and field 2
	/// (ChestLevel), both read as 32-bit varints. When a field appears twice, the later value
	/// overwrites the earlier, so ChestType 3 followed by ChestType 7 leaves 7.
	/// </summary>
	private static global::Protocol.MSG_C2S_Open_Chest_PB Read(global::Protocol.MSG_C2S_Open_Chest_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns the next field number, or zero once the current message or
		// length-bounded sub-item is used up, and zero ends the loop. A header byte of 0x08 yields
		// field 1 and 0x10 yields field 2.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					// The object is created only when the first field arrives, so a caller can
					// pass an existing instance to merge into. NoteObject registers the new object
					// with the reader so its reference tracking knows about it.
					if (instance == null)
					{
						instance = new global::Protocol.MSG_C2S_Open_Chest_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					// Field numbers this reader does not recognise are kept as extension data on
					// the instance, so a later Write of the same object can emit them again
					// through AppendExtensionData.
					source.AppendExtensionData(instance);
				}
				else
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_C2S_Open_Chest_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					// ReadInt32 decodes the varint that follows the header, so a ChestLevel of 5
					// arrives as the bytes 10 05.
					instance.ChestLevel = source.ReadInt32();
				}
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_C2S_Open_Chest_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ChestType = source.ReadInt32();
			}
		}
		// A message with no fields at all still yields a fresh object with its initial values
		// rather than null.
		if (instance == null)
		{
			instance = new global::Protocol.MSG_C2S_Open_Chest_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes Index as field 1 even when it is zero, because no default check guards it. An Index
	/// of 4 comes out as the two bytes 08 04.
	/// </summary>
	private static void Write(global::Protocol.MSG_C2S_Active_Chest_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		// Only the exact type is accepted, because this method knows only that type's fields. A
		// derived instance makes ThrowUnexpectedSubtype throw.
		if (instance.GetType() != typeof(global::Protocol.MSG_C2S_Active_Chest_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_C2S_Active_Chest_PB), instance.GetType());
		}
		int index = instance.Index;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(index, dest);
		// Extension data goes last, so unknown fields captured by an earlier Read follow the known
		// fields in the output.
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Has the same loop shape as the other readers here, with one known field: field 1 goes to
	/// Index and every other number goes to extension data.
	/// </summary>
	private static global::Protocol.MSG_C2S_Active_Chest_PB Read(global::Protocol.MSG_C2S_Active_Chest_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_C2S_Active_Chest_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_C2S_Active_Chest_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.Index = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_C2S_Active_Chest_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes all three fields unconditionally: OldLevel and NewLevel as varints in fields 1 and 2,
	/// and LevelUpTime in field 3 with a fixed eight-byte encoding. An OldLevel of 2 and a NewLevel
	/// of 3 with any LevelUpTime take 2 + 2 + 9 = 13 bytes before extension data.
	/// </summary>
	private static void Write(global::Protocol.MSG_S2C_PlayerLevelUp_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_S2C_PlayerLevelUp_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_PlayerLevelUp_PB), instance.GetType());
		}
		// WriteInt32 encodes a negative level as a ten-byte varint, which is how protobuf
		// sign-extends int32 values.
		int oldLevel = instance.OldLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(oldLevel, dest);
		int newLevel = instance.NewLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(newLevel, dest);
		ulong levelUpTime = instance.LevelUpTime;
		// The Fixed64 header byte is 0x19, that is (3 << 3) | 1. The matching Read pulls the value
		// back with ReadUInt64, so the wire type and the read call have to change together.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, dest);
		global::ProtoBuf.ProtoWriter.WriteUInt64(levelUpTime, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Nested field-number checks send 1, 2 and 3 to OldLevel, NewLevel and LevelUpTime. Any other
	/// number, such as a field 4, is stored as extension data.
	/// </summary>
	private static global::Protocol.MSG_S2C_PlayerLevelUp_PB Read(global::Protocol.MSG_S2C_PlayerLevelUp_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (instance == null)
						{
							instance = new global::Protocol.MSG_S2C_PlayerLevelUp_PB();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						source.AppendExtensionData(instance);
					}
					else
					{
						if (instance == null)
						{
							instance = new global::Protocol.MSG_S2C_PlayerLevelUp_PB();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						// LevelUpTime is an unsigned 64-bit value, so values above long.MaxValue
						// come through unchanged.
						instance.LevelUpTime = source.ReadUInt64();
					}
				}
				else
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_S2C_PlayerLevelUp_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					instance.NewLevel = source.ReadInt32();
				}
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_PlayerLevelUp_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.OldLevel = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_S2C_PlayerLevelUp_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes OldLevel and NewLevel as fields 1 and 2 with no default check. A change from 0 to 0
	/// therefore still costs four bytes: 08 00 10 00.
	/// </summary>
	private static void Write(global::Protocol.MSG_S2C_ArenaChange_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_S2C_ArenaChange_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_ArenaChange_PB), instance.GetType());
		}
		int oldLevel = instance.OldLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(oldLevel, dest);
		int newLevel = instance.NewLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(newLevel, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Accepts fields in any order, because each header is dispatched on its own. A stream that
	/// carries field 2 before field 1 fills NewLevel first.
	/// </summary>
	private static global::Protocol.MSG_S2C_ArenaChange_PB Read(global::Protocol.MSG_S2C_ArenaChange_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_S2C_ArenaChange_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					source.AppendExtensionData(instance);
				}
				else
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_S2C_ArenaChange_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					instance.NewLevel = source.ReadInt32();
				}
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_ArenaChange_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.OldLevel = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_S2C_ArenaChange_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// AddCount is always written as field 1. An AddCount of 300 becomes 08 AC 02, because a varint
	/// carries seven bits per byte and sets the high bit on every byte except the last.
	/// </summary>
	private static void Write(global::Protocol.MSG_S2C_AddGoldAnimation_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_S2C_AddGoldAnimation_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_AddGoldAnimation_PB), instance.GetType());
		}
		int addCount = instance.AddCount;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(addCount, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads AddCount from field 1. When the field is absent, the property keeps whatever value the
	/// new or passed-in instance already holds.
	/// </summary>
	private static global::Protocol.MSG_S2C_AddGoldAnimation_PB Read(global::Protocol.MSG_S2C_AddGoldAnimation_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_AddGoldAnimation_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_AddGoldAnimation_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.AddCount = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_S2C_AddGoldAnimation_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Uses the same layout as the gold-animation writer: one varint field 1 carrying AddCount,
	/// followed by extension data. The bytes alone therefore do not tell the two messages apart.
	/// </summary>
	private static void Write(global::Protocol.MSG_S2C_AddExpAnimation_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_S2C_AddExpAnimation_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_AddExpAnimation_PB), instance.GetType());
		}
		int addCount = instance.AddCount;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(addCount, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Mirrors the gold-animation reader: field 1 goes to AddCount and other numbers go to
	/// extension data.
	/// </summary>
	private static global::Protocol.MSG_S2C_AddExpAnimation_PB Read(global::Protocol.MSG_S2C_AddExpAnimation_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_AddExpAnimation_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_AddExpAnimation_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.AddCount = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_S2C_AddExpAnimation_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Unlike the level-up writer, this one leaves out LevelUpTime when it is zero. OldLevel 1 and
	/// NewLevel 2 with a time of 0 come out as just 08 01 10 02.
	/// </summary>
	private static void Write(global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB), instance.GetType());
		}
		int oldLevel = instance.OldLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(oldLevel, dest);
		int newLevel = instance.NewLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(newLevel, dest);
		ulong levelUpTime = instance.LevelUpTime;
		// After a zero is skipped, the reader reproduces zero only if its instance already holds
		// zero for LevelUpTime, because field 3 is absent and the property is never assigned.
		if (levelUpTime != 0L)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, dest);
			global::ProtoBuf.ProtoWriter.WriteUInt64(levelUpTime, dest);
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads the same three fields as the level-up reader. Field 3 may be missing here, because the
	/// writer omits it when its value is zero.
	/// </summary>
	private static global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB Read(global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (instance == null)
						{
							instance = new global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						source.AppendExtensionData(instance);
					}
					else
					{
						if (instance == null)
						{
							instance = new global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						instance.LevelUpTime = source.ReadUInt64();
					}
				}
				else
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					instance.NewLevel = source.ReadInt32();
				}
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.OldLevel = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_S2C_PlayerUpgradeAnimation_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes ChestType as field 1, then each entry of Items as its own field-2 record. A null
	/// Items and an empty Items both produce no field 2, so the reader cannot tell the two apart.
	/// </summary>
	private static void Write(global::Protocol.MSG_S2C_OpenChest_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_S2C_OpenChest_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_OpenChest_PB), instance.GetType());
		}
		int chestType = instance.ChestType;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(chestType, dest);
		if (instance.Items != null)
		{
			global::System.Collections.Generic.List<global::Protocol.ST_OpenChestEntry_PB> items = instance.Items;
			foreach (global::Protocol.ST_OpenChestEntry_PB item in items)
			{
				// Each entry gets its own length-delimited header (0x12 for field 2) rather than
				// one packed block, which is the standard form for repeated messages.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				// StartSubItem and EndSubItem bracket the nested Write so that the entry's byte
				// length is written as its prefix. Each token has to be ended before the next
				// entry starts.
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	private static global::Protocol.MSG_S2C_OpenChest_PB Read(global::Protocol.MSG_S2C_OpenChest_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_S2C_OpenChest_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					source.AppendExtensionData(instance);
				}
				else
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_S2C_OpenChest_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					// When the instance already has an Items list, entries are appended to it.
					// Reading into a populated instance therefore adds to its entries instead of
					// replacing them.
					global::System.Collections.Generic.List<global::Protocol.ST_OpenChestEntry_PB> items = instance.Items;
					if (items == null)
					{
						items = new global::System.Collections.Generic.List<global::Protocol.ST_OpenChestEntry_PB>();
					}
					// The field number just read is kept so the do-while can consume consecutive
					// field-2 records without returning to the outer loop. TryReadFieldHeader
					// advances only when the next header has that same number.
					int fieldNumber = source.FieldNumber;
					do
					{
						// StartSubItem reads the length prefix and limits the reader to that many
						// bytes, so the nested Read stops at the end of the entry. EndSubItem then
						// checks that the limit was reached and restores the outer bounds.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// Passing default instead of an existing entry makes each record decode
						// into a new entry rather than merge into an earlier one.
						global::Protocol.ST_OpenChestEntry_PB entry = Read(default(global::Protocol.ST_OpenChestEntry_PB), source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						items.Add(entry);
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_OpenChest_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ChestType = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_S2C_OpenChest_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Carries only ServerID, always written as field 1, so a ServerID of 0 still produces 08 00.
	/// </summary>
	private static void Write(global::Protocol.MSG_M2R_BattleRecord_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_M2R_BattleRecord_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_M2R_BattleRecord_PB), instance.GetType());
		}
		int serverID = instance.ServerID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(serverID, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	private static global::Protocol.MSG_M2R_BattleRecord_PB Read(global::Protocol.MSG_M2R_BattleRecord_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_M2R_BattleRecord_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_M2R_BattleRecord_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				// If field 1 appears more than once, the last ServerID read is the one kept.
				instance.ServerID = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_M2R_BattleRecord_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes ServerID as field 1, then each ST_Record_PB in List as a separate length-delimited
	/// field 2, in list order.
	/// </summary>
	private static void Write(global::Protocol.MSG_R2M_BattleRecord_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_R2M_BattleRecord_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_R2M_BattleRecord_PB), instance.GetType());
		}
		int serverID = instance.ServerID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(serverID, dest);
		if (instance.List != null)
		{
			global::System.Collections.Generic.List<global::Protocol.ST_Record_PB> list = instance.List;
			foreach (global::Protocol.ST_Record_PB current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
				Write(current, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	private static global::Protocol.MSG_R2M_BattleRecord_PB Read(global::Protocol.MSG_R2M_BattleRecord_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_R2M_BattleRecord_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					source.AppendExtensionData(instance);
				}
				else
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_R2M_BattleRecord_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					global::System.Collections.Generic.List<global::Protocol.ST_Record_PB> list = instance.List;
					if (list == null)
					{
						list = new global::System.Collections.Generic.List<global::Protocol.ST_Record_PB>();
					}
					// The inner loop stops at the first header with a different number and hands
					// that field back to the outer loop. For fields 2, 2, 1, two records are
					// decoded before ServerID is read.
					int fieldNumber = source.FieldNumber;
					do
					{
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::Protocol.ST_Record_PB record = Read(default(global::Protocol.ST_Record_PB), source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						list.Add(record);
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_R2M_BattleRecord_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ServerID = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_R2M_BattleRecord_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Here the record list itself is field 1 and there is no ServerID. Each record is written as a
	/// length-delimited field-1 entry with the header byte 0x0A.
	/// </summary>
	private static void Write(global::Protocol.MSG_S2C_BattleRecord_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_S2C_BattleRecord_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_BattleRecord_PB), instance.GetType());
		}
		if (instance.List != null)
		{
			global::System.Collections.Generic.List<global::Protocol.ST_Record_PB> list = instance.List;
			foreach (global::Protocol.ST_Record_PB current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
				Write(current, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Field 1 here holds a repeated message, not a varint, so the num == 1 branch runs the
	/// sub-item loop that the other record readers use for field 2.
	/// </summary>
	private static global::Protocol.MSG_S2C_BattleRecord_PB Read(global::Protocol.MSG_S2C_BattleRecord_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_BattleRecord_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.AppendExtensionData(instance);
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_S2C_BattleRecord_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				global::System.Collections.Generic.List<global::Protocol.ST_Record_PB> list = instance.List;
				if (list == null)
				{
					list = new global::System.Collections.Generic.List<global::Protocol.ST_Record_PB>();
				}
				// Consecutive field-1 records are consumed inside the do-while. A header with any
				// other number ends it and goes back to the outer dispatch.
				int fieldNumber = source.FieldNumber;
				do
				{
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					global::Protocol.ST_Record_PB record = Read(default(global::Protocol.ST_Record_PB), source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					list.Add(record);
				}
				while (source.TryReadFieldHeader(fieldNumber));
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_S2C_BattleRecord_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}

	/// <summary>
	/// Writes RecordID as field 1 and UID as field 2, both always present. RecordID 12 with UID 5
	/// gives 08 0C 10 05.
	/// </summary>
	private static void Write(global::Protocol.MSG_C2S_PlayRecord_PB instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::Protocol.MSG_C2S_PlayRecord_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_C2S_PlayRecord_PB), instance.GetType());
		}
		int recordID = instance.RecordID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(recordID, dest);
		int uID = instance.UID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(uID, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads RecordID from field 1 and UID from field 2, and stores other numbers as extension
	/// data. An empty stream returns an instance with both properties left at their initial values.
	/// </summary>
	private static global::Protocol.MSG_C2S_PlayRecord_PB Read(global::Protocol.MSG_C2S_PlayRecord_PB instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_C2S_PlayRecord_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					source.AppendExtensionData(instance);
				}
				else
				{
					if (instance == null)
					{
						instance = new global::Protocol.MSG_C2S_PlayRecord_PB();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
					}
					instance.UID = source.ReadInt32();
				}
			}
			else
			{
				if (instance == null)
				{
					instance = new global::Protocol.MSG_C2S_PlayRecord_PB();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.RecordID = source.ReadInt32();
			}
		}
		if (instance == null)
		{
			instance = new global::Protocol.MSG_C2S_PlayRecord_PB();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}
}
