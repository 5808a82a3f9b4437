/*
 * Encodes and decodes battle-server protocol messages by calling protobuf-net's ProtoWriter and
 * ProtoReader directly, with one static Write and one static Read overload per message type,
 * chosen by parameter type. Each Write first rejects derived runtime types, then emits fields in
 * ascending field-number order, and ends by appending any stored extension data. A nested message
 * is written between StartSubItem and EndSubItem, which produce its length prefix, and its body
 * comes from the overload for its type. Each Read loops until ReadFieldHeader returns 0. It
 * creates the target the first time it is needed and registers it with NoteObject, and it keeps
 * unrecognised fields as extension data so that a later Write re-emits them.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GamePBSerializer : TypeModel
{
	/// <summary>
	/// Decodes the login reply: field 2 is read as an int32 into Result, and every other field
	/// number, including 1, is kept as extension data. A non-null obj is filled in place; a null
	/// obj is replaced by a new instance.
	/// </summary>
	private static Protocol.MSG_B2C_Login_PB Read(Protocol.MSG_B2C_Login_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 2)
			{
				if (obj == null)
				{
					Protocol.MSG_B2C_Login_PB obj2 = new Protocol.MSG_B2C_Login_PB();
					// The new instance is registered with the reader through NoteObject before any
					// member is assigned, so the reader can associate it with the message being
					// decoded.
					ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				// AppendExtensionData stores the raw bytes of the unknown field on obj, which is
				// why obj has to exist first; a later ProtoWriter.AppendExtensionData call writes
				// them back out.
				reader.AppendExtensionData(obj);
				continue;
			}
			if (obj == null)
			{
				Protocol.MSG_B2C_Login_PB obj3 = new Protocol.MSG_B2C_Login_PB();
				ProtoReader.NoteObject(obj3, reader);
				obj = obj3;
			}
			// If field 2 appears more than once, each value overwrites the previous one, so the
			// last one on the wire wins.
			obj.Result = reader.ReadInt32();
		}
		// An empty payload never enters the loop, so a null obj ends up here and the caller still
		// receives an empty instance rather than null.
		if (obj == null)
		{
			Protocol.MSG_B2C_Login_PB obj4 = new Protocol.MSG_B2C_Login_PB();
			ProtoReader.NoteObject(obj4, reader);
			obj = obj4;
		}
		return obj;
	}

	/// <summary>
	/// Writes SceneLogicID as field 1 unconditionally, zero included. For example, SceneLogicID 5
	/// encodes as header byte 0x08 ((1&lt;&lt;3)|0) followed by varint 0x05.
	/// </summary>
	private static void Write(Protocol.MSG_C2B_EnterScene_PB obj, ProtoWriter writer)
	{
		// A derived runtime type would have only its base members written here, so any instance
		// that is not exactly this type is rejected before a byte is emitted.
		if (obj.GetType() != typeof(Protocol.MSG_C2B_EnterScene_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_C2B_EnterScene_PB), obj.GetType());
		}
		int sceneLogicID = obj.SceneLogicID;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(sceneLogicID, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Same decode pattern as the login reply, but field 1 carries SceneLogicID and every other
	/// field becomes extension data.
	/// </summary>
	private static Protocol.MSG_C2B_EnterScene_PB Read(Protocol.MSG_C2B_EnterScene_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 1)
			{
				if (obj == null)
				{
					Protocol.MSG_C2B_EnterScene_PB obj2 = new Protocol.MSG_C2B_EnterScene_PB();
					ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				reader.AppendExtensionData(obj);
				continue;
			}
			if (obj == null)
			{
				Protocol.MSG_C2B_EnterScene_PB obj3 = new Protocol.MSG_C2B_EnterScene_PB();
				ProtoReader.NoteObject(obj3, reader);
				obj = obj3;
			}
			obj.SceneLogicID = reader.ReadInt32();
		}
		if (obj == null)
		{
			Protocol.MSG_C2B_EnterScene_PB obj4 = new Protocol.MSG_C2B_EnterScene_PB();
			ProtoReader.NoteObject(obj4, reader);
			obj = obj4;
		}
		return obj;
	}

	/// <summary>
	/// Both fields are always written. With Result true and Arenalevel 3 the output is 08 01 10 03:
	/// field 1 as a varint boolean, then field 2's header (2&lt;&lt;3)|0 = 0x10 and the value 3.
	/// </summary>
	private static void Write(Protocol.MSG_B2C_EnterScene_PB obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Protocol.MSG_B2C_EnterScene_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_B2C_EnterScene_PB), obj.GetType());
		}
		bool result = obj.Result;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(result, writer);
		int arenalevel = obj.Arenalevel;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(arenalevel, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// The nested ifs dispatch on field number, so fields may arrive in any order. Each one assigns
	/// its own member, and a field that is absent leaves whatever value obj already held.
	/// </summary>
	private static Protocol.MSG_B2C_EnterScene_PB Read(Protocol.MSG_B2C_EnterScene_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (obj == null)
					{
						Protocol.MSG_B2C_EnterScene_PB obj2 = new Protocol.MSG_B2C_EnterScene_PB();
						ProtoReader.NoteObject(obj2, reader);
						obj = obj2;
					}
					reader.AppendExtensionData(obj);
				}
				else
				{
					if (obj == null)
					{
						Protocol.MSG_B2C_EnterScene_PB obj3 = new Protocol.MSG_B2C_EnterScene_PB();
						ProtoReader.NoteObject(obj3, reader);
						obj = obj3;
					}
					obj.Arenalevel = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					Protocol.MSG_B2C_EnterScene_PB obj4 = new Protocol.MSG_B2C_EnterScene_PB();
					ProtoReader.NoteObject(obj4, reader);
					obj = obj4;
				}
				obj.Result = reader.ReadBoolean();
			}
		}
		if (obj == null)
		{
			Protocol.MSG_B2C_EnterScene_PB obj5 = new Protocol.MSG_B2C_EnterScene_PB();
			ProtoReader.NoteObject(obj5, reader);
			obj = obj5;
		}
		return obj;
	}

	/// <summary>
	/// OpType and CardType are always written. Position is written only when non-null, so a null
	/// Position is simply absent on the wire and a reader keeps its existing value.
	/// </summary>
	private static void Write(Protocol.MSG_C2B_PlayerAction_PB obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Protocol.MSG_C2B_PlayerAction_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_C2B_PlayerAction_PB), obj.GetType());
		}
		int opType = obj.OpType;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(opType, writer);
		int cardType = obj.CardType;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(cardType, writer);
		Protocol.ST_Vector3Int_PB position = obj.Position;
		if (position != null)
		{
			// A nested message uses the length-delimited wire type, giving header (3<<3)|2 = 0x1A.
			// StartSubItem and EndSubItem wrap the nested Write so that the byte length of the
			// Position body is recorded as its prefix.
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(position, writer);
			Write(position, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Decodes fields 1 and 2 as int32 values and field 3 as a nested Position; any other field
	/// becomes extension data.
	/// </summary>
	private static Protocol.MSG_C2B_PlayerAction_PB Read(Protocol.MSG_C2B_PlayerAction_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (obj == null)
						{
							Protocol.MSG_C2B_PlayerAction_PB obj2 = new Protocol.MSG_C2B_PlayerAction_PB();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						reader.AppendExtensionData(obj);
					}
					else
					{
						if (obj == null)
						{
							Protocol.MSG_C2B_PlayerAction_PB obj3 = new Protocol.MSG_C2B_PlayerAction_PB();
							ProtoReader.NoteObject(obj3, reader);
							obj = obj3;
						}
						Protocol.MSG_C2B_PlayerAction_PB playerAction = obj;
						// The current Position is handed to the nested Read along with the reader.
						// Only a non-null result replaces it, so a null result never clears an
						// existing Position.
						Protocol.ST_Vector3Int_PB position = obj.Position;
						// StartSubItem bounds the nested Read to the length-prefixed block. It
						// must be paired with EndSubItem before the outer loop reads its next
						// header.
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Protocol.ST_Vector3Int_PB readPosition = Read(position, reader);
						ProtoReader.EndSubItem(token, reader);
						if (readPosition != null)
						{
							playerAction.Position = readPosition;
						}
					}
				}
				else
				{
					if (obj == null)
					{
						Protocol.MSG_C2B_PlayerAction_PB obj4 = new Protocol.MSG_C2B_PlayerAction_PB();
						ProtoReader.NoteObject(obj4, reader);
						obj = obj4;
					}
					obj.CardType = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					Protocol.MSG_C2B_PlayerAction_PB obj5 = new Protocol.MSG_C2B_PlayerAction_PB();
					ProtoReader.NoteObject(obj5, reader);
					obj = obj5;
				}
				obj.OpType = reader.ReadInt32();
			}
		}
		if (obj == null)
		{
			Protocol.MSG_C2B_PlayerAction_PB obj6 = new Protocol.MSG_C2B_PlayerAction_PB();
			ProtoReader.NoteObject(obj6, reader);
			obj = obj6;
		}
		return obj;
	}

	/// <summary>
	/// Carries one optional nested event at field 1. When Event is null only extension data is
	/// written, which can produce an empty body.
	/// </summary>
	private static void Write(Protocol.MSG_B2C_KeyFrameEvent_PB obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Protocol.MSG_B2C_KeyFrameEvent_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_B2C_KeyFrameEvent_PB), obj.GetType());
		}
		Protocol.ST_KeyFrameEvent_PB @event = obj.Event;
		if (@event != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(@event, writer);
			Write(@event, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	private static Protocol.MSG_B2C_KeyFrameEvent_PB Read(Protocol.MSG_B2C_KeyFrameEvent_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 1)
			{
				if (obj == null)
				{
					Protocol.MSG_B2C_KeyFrameEvent_PB obj2 = new Protocol.MSG_B2C_KeyFrameEvent_PB();
					ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				reader.AppendExtensionData(obj);
				continue;
			}
			if (obj == null)
			{
				Protocol.MSG_B2C_KeyFrameEvent_PB obj3 = new Protocol.MSG_B2C_KeyFrameEvent_PB();
				ProtoReader.NoteObject(obj3, reader);
				obj = obj3;
			}
			// The alias keeps a reference to the message for the assignment below. Only a non-null
			// decoded event replaces the existing Event.
			Protocol.MSG_B2C_KeyFrameEvent_PB keyFrameEventMessage = obj;
			Protocol.ST_KeyFrameEvent_PB @event = obj.Event;
			SubItemToken token = ProtoReader.StartSubItem(reader);
			Protocol.ST_KeyFrameEvent_PB readEvent = Read(@event, reader);
			ProtoReader.EndSubItem(token, reader);
			if (readEvent != null)
			{
				keyFrameEventMessage.Event = readEvent;
			}
		}
		if (obj == null)
		{
			Protocol.MSG_B2C_KeyFrameEvent_PB obj4 = new Protocol.MSG_B2C_KeyFrameEvent_PB();
			ProtoReader.NoteObject(obj4, reader);
			obj = obj4;
		}
		return obj;
	}

	/// <summary>
	/// Fields 1, 2, 3, 5 and 8 are always written. Fields 4, 6 and 7 are repeated, and fields 9 and
	/// 10 are written only when they are non-zero. The order is ascending by field number, matching
	/// the Read dispatch.
	/// </summary>
	private static void Write(Protocol.MSG_B2C_BeginBattle_PB obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Protocol.MSG_B2C_BeginBattle_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_B2C_BeginBattle_PB), obj.GetType());
		}
		int keyFrameStep = obj.KeyFrameStep;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(keyFrameStep, writer);
		int delayBeginTime = obj.DelayBeginTime;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(delayBeginTime, writer);
		int beginTimeStamp = obj.BeginTimeStamp;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(beginTimeStamp, writer);
		System.Collections.Generic.List<Protocol.ST_BattelePlayerEntry_PB> playerList = obj.PlayerList;
		if (playerList != null)
		{
			// Each player entry becomes its own field-4 length-prefixed record: three entries give
			// three records, and an empty or null list writes nothing.
			using (System.Collections.Generic.List<Protocol.ST_BattelePlayerEntry_PB>.Enumerator enumerator = playerList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Protocol.ST_BattelePlayerEntry_PB current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(current, writer);
					Write(current, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		bool recoverOffline = obj.RecoverOffline;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(recoverOffline, writer);
		System.Collections.Generic.List<Protocol.ST_KeyFrameEvent_PB> list = obj.List;
		if (list != null)
		{
			using (System.Collections.Generic.List<Protocol.ST_KeyFrameEvent_PB>.Enumerator enumerator2 = list.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					Protocol.ST_KeyFrameEvent_PB current2 = enumerator2.Current;
					ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(current2, writer);
					Write(current2, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		System.Collections.Generic.List<int> battleCardList = obj.BattleCardList;
		if (battleCardList != null)
		{
			using (System.Collections.Generic.List<int>.Enumerator enumerator3 = battleCardList.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					int current3 = enumerator3.Current;
					// Values are written unpacked, each with its own header. For example, the list
					// [4, 9] encodes as 38 04 38 09, where 0x38 = (7<<3)|0.
					ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
					ProtoWriter.WriteInt32(current3, writer);
				}
			}
		}
		int resultMode = obj.ResultMode;
		ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
		ProtoWriter.WriteInt32(resultMode, writer);
		ulong realBattleBeginTime = obj.RealBattleBeginTime;
		// A zero value is skipped entirely. When present, Fixed64 always takes 8 bytes after
		// header (9<<3)|1 = 0x49, whatever the magnitude of the value.
		if (realBattleBeginTime != 0L)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Fixed64, writer);
			ProtoWriter.WriteUInt64(realBattleBeginTime, writer);
		}
		int latestKeyFrame = obj.LatestKeyFrame;
		// Like field 9, zero is not emitted, so a reader that sees no field 10 keeps its default
		// LatestKeyFrame.
		if (latestKeyFrame != 0)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteInt32(latestKeyFrame, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Decodes fields 1 to 10 in any order, and repeated fields append one element per record or
	/// value. Unknown field numbers become extension data.
	/// </summary>
	private static Protocol.MSG_B2C_BeginBattle_PB Read(Protocol.MSG_B2C_BeginBattle_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (fieldNumber != 4)
						{
							if (fieldNumber != 5)
							{
								if (fieldNumber != 6)
								{
									if (fieldNumber != 7)
									{
										if (fieldNumber != 8)
										{
											if (fieldNumber != 9)
											{
												if (fieldNumber != 10)
												{
													if (obj == null)
													{
														Protocol.MSG_B2C_BeginBattle_PB obj2 = new Protocol.MSG_B2C_BeginBattle_PB();
														ProtoReader.NoteObject(obj2, reader);
														obj = obj2;
													}
													reader.AppendExtensionData(obj);
												}
												else
												{
													if (obj == null)
													{
														Protocol.MSG_B2C_BeginBattle_PB obj3 = new Protocol.MSG_B2C_BeginBattle_PB();
														ProtoReader.NoteObject(obj3, reader);
														obj = obj3;
													}
													obj.LatestKeyFrame = reader.ReadInt32();
												}
											}
											else
											{
												if (obj == null)
												{
													Protocol.MSG_B2C_BeginBattle_PB obj4 = new Protocol.MSG_B2C_BeginBattle_PB();
													ProtoReader.NoteObject(obj4, reader);
													obj = obj4;
												}
												obj.RealBattleBeginTime = reader.ReadUInt64();
											}
										}
										else
										{
											if (obj == null)
											{
												Protocol.MSG_B2C_BeginBattle_PB obj5 = new Protocol.MSG_B2C_BeginBattle_PB();
												ProtoReader.NoteObject(obj5, reader);
												obj = obj5;
											}
											obj.ResultMode = reader.ReadInt32();
										}
									}
									else
									{
										if (obj == null)
										{
											Protocol.MSG_B2C_BeginBattle_PB obj6 = new Protocol.MSG_B2C_BeginBattle_PB();
											ProtoReader.NoteObject(obj6, reader);
											obj = obj6;
										}
										System.Collections.Generic.List<int> battleCardList = obj.BattleCardList;
										if (battleCardList == null)
										{
											battleCardList = new System.Collections.Generic.List<int>();
										}
										// Field 7 is accepted in both encodings. Unpacked input
										// (38 04 38 09) takes the do-while branch: 4 is added,
										// TryReadFieldHeader consumes the next 0x38 header because
										// it matches fieldNumber2, and then 9 is added. Packed
										// input (3A 02 04 09) has header (7<<3)|2 and length 2,
										// and takes the sub-item branch, which adds 4 and 9.
										if (reader.WireType != WireType.String)
										{
											int fieldNumber2 = reader.FieldNumber;
											do
											{
												battleCardList.Add(reader.ReadInt32());
											}
											while (reader.TryReadFieldHeader(fieldNumber2));
										}
										else
										{
											SubItemToken token5 = ProtoReader.StartSubItem(reader);
											// HasSubValue stays true while unread bytes remain
											// inside the packed block, so every varint in it is
											// added before EndSubItem closes the block.
											while (ProtoReader.HasSubValue(WireType.Variant, reader))
											{
												battleCardList.Add(reader.ReadInt32());
											}
											ProtoReader.EndSubItem(token5, reader);
										}
									}
								}
								else
								{
									if (obj == null)
									{
										Protocol.MSG_B2C_BeginBattle_PB obj7 = new Protocol.MSG_B2C_BeginBattle_PB();
										ProtoReader.NoteObject(obj7, reader);
										obj = obj7;
									}
									System.Collections.Generic.List<Protocol.ST_KeyFrameEvent_PB> list = obj.List;
									if (list == null)
									{
										list = new System.Collections.Generic.List<Protocol.ST_KeyFrameEvent_PB>();
									}
									// The captured field number lets TryReadFieldHeader keep
									// consuming adjacent field-6 records in one pass. Records
									// separated by other fields come back through the outer loop
									// and are handled here again.
									int fieldNumber3 = reader.FieldNumber;
									do
									{
										SubItemToken token3 = ProtoReader.StartSubItem(reader);
										// Each record is decoded from null, so every element is a
										// fresh instance and elements are never merged with one
										// another.
										Protocol.ST_KeyFrameEvent_PB keyFrameEvent = Read((Protocol.ST_KeyFrameEvent_PB)null, reader);
										ProtoReader.EndSubItem(token3, reader);
										list.Add(keyFrameEvent);
									}
									while (reader.TryReadFieldHeader(fieldNumber3));
								}
							}
							else
							{
								if (obj == null)
								{
									Protocol.MSG_B2C_BeginBattle_PB obj8 = new Protocol.MSG_B2C_BeginBattle_PB();
									ProtoReader.NoteObject(obj8, reader);
									obj = obj8;
								}
								obj.RecoverOffline = reader.ReadBoolean();
							}
						}
						else
						{
							if (obj == null)
							{
								Protocol.MSG_B2C_BeginBattle_PB obj9 = new Protocol.MSG_B2C_BeginBattle_PB();
								ProtoReader.NoteObject(obj9, reader);
								obj = obj9;
							}
							System.Collections.Generic.List<Protocol.ST_BattelePlayerEntry_PB> playerList = obj.PlayerList;
							if (playerList == null)
							{
								playerList = new System.Collections.Generic.List<Protocol.ST_BattelePlayerEntry_PB>();
							}
							// Adjacent field-4 records are read in one pass in the same way as
							// field 6, each into a new player entry.
							int fieldNumber4 = reader.FieldNumber;
							do
							{
								SubItemToken token2 = ProtoReader.StartSubItem(reader);
								Protocol.ST_BattelePlayerEntry_PB item = Read((Protocol.ST_BattelePlayerEntry_PB)null, reader);
								ProtoReader.EndSubItem(token2, reader);
								playerList.Add(item);
							}
							while (reader.TryReadFieldHeader(fieldNumber4));
						}
					}
					else
					{
						if (obj == null)
						{
							Protocol.MSG_B2C_BeginBattle_PB obj10 = new Protocol.MSG_B2C_BeginBattle_PB();
							ProtoReader.NoteObject(obj10, reader);
							obj = obj10;
						}
						obj.BeginTimeStamp = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						Protocol.MSG_B2C_BeginBattle_PB obj11 = new Protocol.MSG_B2C_BeginBattle_PB();
						ProtoReader.NoteObject(obj11, reader);
						obj = obj11;
					}
					obj.DelayBeginTime = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					Protocol.MSG_B2C_BeginBattle_PB obj12 = new Protocol.MSG_B2C_BeginBattle_PB();
					ProtoReader.NoteObject(obj12, reader);
					obj = obj12;
				}
				obj.KeyFrameStep = reader.ReadInt32();
			}
		}
		if (obj == null)
		{
			Protocol.MSG_B2C_BeginBattle_PB obj13 = new Protocol.MSG_B2C_BeginBattle_PB();
			ProtoReader.NoteObject(obj13, reader);
			obj = obj13;
		}
		return obj;
	}

	/// <summary>
	/// Contains only the repeated nested field 1, written as one length-prefixed record per entry
	/// in list order, followed by extension data.
	/// </summary>
	private static void Write(Protocol.MSG_S2C_CashAssetInfo_PB obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Protocol.MSG_S2C_CashAssetInfo_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_S2C_CashAssetInfo_PB), obj.GetType());
		}
		System.Collections.Generic.List<Protocol.ST_CashAssetEntry_PB> cashList = obj.CashList;
		if (cashList != null)
		{
			using (System.Collections.Generic.List<Protocol.ST_CashAssetEntry_PB>.Enumerator enumerator = cashList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Protocol.ST_CashAssetEntry_PB current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(current, writer);
					Write(current, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Field 1 records are decoded one entry at a time. Adjacent records are consumed by the inner
	/// do-while loop, and any other field number is stored as extension data.
	/// </summary>
	private static Protocol.MSG_S2C_CashAssetInfo_PB Read(Protocol.MSG_S2C_CashAssetInfo_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 1)
			{
				if (obj == null)
				{
					Protocol.MSG_S2C_CashAssetInfo_PB obj2 = new Protocol.MSG_S2C_CashAssetInfo_PB();
					ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				reader.AppendExtensionData(obj);
				continue;
			}
			if (obj == null)
			{
				Protocol.MSG_S2C_CashAssetInfo_PB obj3 = new Protocol.MSG_S2C_CashAssetInfo_PB();
				ProtoReader.NoteObject(obj3, reader);
				obj = obj3;
			}
			System.Collections.Generic.List<Protocol.ST_CashAssetEntry_PB> list = obj.CashList;
			if (list == null)
			{
				list = new System.Collections.Generic.List<Protocol.ST_CashAssetEntry_PB>();
			}
			int fieldNumber2 = reader.FieldNumber;
			do
			{
				SubItemToken token = ProtoReader.StartSubItem(reader);
				// Passing null makes the nested Read create a new entry for each record, so
				// decoding never reuses an earlier element.
				Protocol.ST_CashAssetEntry_PB item = Read((Protocol.ST_CashAssetEntry_PB)null, reader);
				ProtoReader.EndSubItem(token, reader);
				list.Add(item);
			}
			while (reader.TryReadFieldHeader(fieldNumber2));
		}
		if (obj == null)
		{
			Protocol.MSG_S2C_CashAssetInfo_PB obj4 = new Protocol.MSG_S2C_CashAssetInfo_PB();
			ProtoReader.NoteObject(obj4, reader);
			obj = obj4;
		}
		return obj;
	}

	/// <summary>
	/// All six int32 fields are written unconditionally, zero included. For example, WinCount 0
	/// still emits 08 00, so the reader sees every field on each message.
	/// </summary>
	private static void Write(Protocol.MSG_S2C_BattleAsset_PB obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Protocol.MSG_S2C_BattleAsset_PB))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_S2C_BattleAsset_PB), obj.GetType());
		}
		int winCount = obj.WinCount;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(winCount, writer);
		int threeCrownWinCount = obj.ThreeCrownWinCount;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(threeCrownWinCount, writer);
		int highestHonorCount = obj.HighestHonorCount;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(highestHonorCount, writer);
		int curHonorCount = obj.CurHonorCount;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(curHonorCount, writer);
		int curFavoriteCard = obj.CurFavoriteCard;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteInt32(curFavoriteCard, writer);
		int arenaLevel = obj.ArenaLevel;
		ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
		ProtoWriter.WriteInt32(arenaLevel, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Six int32 fields are decoded in any order, and fields 7 and above are stored as extension
	/// data. When a field number repeats, the last value read stays in its member.
	/// </summary>
	private static Protocol.MSG_S2C_BattleAsset_PB Read(Protocol.MSG_S2C_BattleAsset_PB obj, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			int fieldNumber = reader.FieldNumber;
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (fieldNumber != 4)
						{
							if (fieldNumber != 5)
							{
								if (fieldNumber != 6)
								{
									if (obj == null)
									{
										Protocol.MSG_S2C_BattleAsset_PB obj2 = new Protocol.MSG_S2C_BattleAsset_PB();
										ProtoReader.NoteObject(obj2, reader);
										obj = obj2;
									}
									reader.AppendExtensionData(obj);
								}
								else
								{
									if (obj == null)
									{
										Protocol.MSG_S2C_BattleAsset_PB obj3 = new Protocol.MSG_S2C_BattleAsset_PB();
										ProtoReader.NoteObject(obj3, reader);
										obj = obj3;
									}
									obj.ArenaLevel = reader.ReadInt32();
								}
							}
							else
							{
								if (obj == null)
								{
									Protocol.MSG_S2C_BattleAsset_PB obj4 = new Protocol.MSG_S2C_BattleAsset_PB();
									ProtoReader.NoteObject(obj4, reader);
									obj = obj4;
								}
								obj.CurFavoriteCard = reader.ReadInt32();
							}
						}
						else
						{
							if (obj == null)
							{
								Protocol.MSG_S2C_BattleAsset_PB obj5 = new Protocol.MSG_S2C_BattleAsset_PB();
								ProtoReader.NoteObject(obj5, reader);
								obj = obj5;
							}
							obj.CurHonorCount = reader.ReadInt32();
						}
					}
					else
					{
						if (obj == null)
						{
							Protocol.MSG_S2C_BattleAsset_PB obj6 = new Protocol.MSG_S2C_BattleAsset_PB();
							ProtoReader.NoteObject(obj6, reader);
							obj = obj6;
						}
						obj.HighestHonorCount = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						Protocol.MSG_S2C_BattleAsset_PB obj7 = new Protocol.MSG_S2C_BattleAsset_PB();
						ProtoReader.NoteObject(obj7, reader);
						obj = obj7;
					}
					obj.ThreeCrownWinCount = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					Protocol.MSG_S2C_BattleAsset_PB obj8 = new Protocol.MSG_S2C_BattleAsset_PB();
					ProtoReader.NoteObject(obj8, reader);
					obj = obj8;
				}
				obj.WinCount = reader.ReadInt32();
			}
		}
		if (obj == null)
		{
			Protocol.MSG_S2C_BattleAsset_PB obj9 = new Protocol.MSG_S2C_BattleAsset_PB();
			ProtoReader.NoteObject(obj9, reader);
			obj = obj9;
		}
		return obj;
	}
}
