/*
 * Converts several game message types to and from the protobuf wire format through protobuf-net's
 * low-level ProtoReader and ProtoWriter, as static overloads on a partial TypeModel. Each Write
 * emits its fields in ascending field number. It nests child messages and list elements as
 * length-delimited sub-items by calling the matching Write overload between StartSubItem and
 * EndSubItem, then appends any retained extension data. Each Read loops over field headers until
 * the reader reports the end, creates its target lazily on the first field and registers it with
 * NoteObject. It merges nested messages into values already present and stores unrecognised fields
 * as extension data so a later Write can send them again. Child messages recurse through these
 * same overloads, and every StartSubItem is paired with its EndSubItem on the same reader or
 * writer.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using Protocol;

public sealed partial class GamePBSerializer : TypeModel
{
    /// <summary>
    /// Decodes one ST_Record_PB message, merging into instance when the caller passes one and
    /// otherwise building a new object. Nine field numbers are recognised: two nested player
    /// entries and seven Int32 values.
    /// </summary>
    private static Protocol.ST_Record_PB Read(Protocol.ST_Record_PB instance, ProtoBuf.ProtoReader source)
    {
      int index;
      // ReadFieldHeader returns the next field number, or 0 once the current sub-item or stream
      // has no more data. Fields may arrive in any order, and a scalar field that appears twice
      // simply keeps its last value.
      while ((index = source.ReadFieldHeader()) > 0)
      {
        switch (index)
        {
          case 1:
            // Every case repeats this lazy creation, so an object is allocated only once some
            // field is actually seen. NoteObject registers the new object with the reader before
            // any of its fields are filled in.
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb1 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb1, source);
              instance = stRecordPb1;
            }
            Protocol.ST_Record_PB stRecordPb2 = instance;
            // The current MyInfo, possibly null, is handed to the nested Read. A second occurrence
            // of field 1 therefore merges into the object already held instead of replacing it,
            // following protobuf merge rules for message fields.
            Protocol.ST_BattelePlayerEntry_PB myInfo = instance.MyInfo;
            // StartSubItem reads the length prefix and limits the reader to that many bytes, so
            // the nested Read's loop ends at the child's boundary. EndSubItem checks the position
            // and restores the outer limit; without the pair, the child would consume the parent's
            // remaining fields.
            ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(source);
            Protocol.ST_BattelePlayerEntry_PB battelePlayerEntryPb = GamePBSerializer.Read(myInfo, source);
            ProtoBuf.ProtoReader.EndSubItem(token1, source);
            // A null result leaves the existing MyInfo untouched rather than clearing it.
            if (battelePlayerEntryPb != null)
            {
              stRecordPb2.MyInfo = battelePlayerEntryPb;
              continue;
            }
            continue;
          case 2:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb3 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb3, source);
              instance = stRecordPb3;
            }
            Protocol.ST_Record_PB stRecordPb4 = instance;
            // Same merge pattern as field 1, applied to OppInfo; StartSubItem and EndSubItem must
            // stay around the nested call in this order.
            Protocol.ST_BattelePlayerEntry_PB oppInfo = instance.OppInfo;
            ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
            Protocol.ST_BattelePlayerEntry_PB battelePlayerEntryPb1 = GamePBSerializer.Read(oppInfo, source);
            ProtoBuf.ProtoReader.EndSubItem(token2, source);
            if (battelePlayerEntryPb1 != null)
            {
              stRecordPb4.OppInfo = battelePlayerEntryPb1;
              continue;
            }
            continue;
          case 3:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb5 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb5, source);
              instance = stRecordPb5;
            }
            // Fields 3 to 9 are plain Int32 values, each overwriting whatever the instance held
            // before.
            instance.Result = source.ReadInt32();
            continue;
          case 4:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb6 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb6, source);
              instance = stRecordPb6;
            }
            instance.MyCrown = source.ReadInt32();
            continue;
          case 5:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb7 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb7, source);
              instance = stRecordPb7;
            }
            instance.OppCrown = source.ReadInt32();
            continue;
          case 6:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb8 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb8, source);
              instance = stRecordPb8;
            }
            instance.HonorChange = source.ReadInt32();
            continue;
          case 7:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb9 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb9, source);
              instance = stRecordPb9;
            }
            instance.FightTime = source.ReadInt32();
            continue;
          case 8:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb10 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb10, source);
              instance = stRecordPb10;
            }
            instance.ArenaLevel = source.ReadInt32();
            continue;
          case 9:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb11 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb11, source);
              instance = stRecordPb11;
            }
            instance.RecordID = source.ReadInt32();
            continue;
          // A field number without a case, such as one added to the schema later, is copied raw
          // into the instance's extension data through IExtensible. It is then kept instead of
          // being dropped or raising an error.
          default:
            if (instance == null)
            {
              Protocol.ST_Record_PB stRecordPb12 = new Protocol.ST_Record_PB();
              ProtoBuf.ProtoReader.NoteObject((object) stRecordPb12, source);
              instance = stRecordPb12;
            }
            source.AppendExtensionData((IExtensible) instance);
            continue;
        }
      }
      // An empty payload, such as a zero-length sub-item, never enters the loop. This still yields
      // a default ST_Record_PB, so a caller that passed null gets an object back.
      if (instance == null)
      {
        Protocol.ST_Record_PB stRecordPb13 = new Protocol.ST_Record_PB();
        ProtoBuf.ProtoReader.NoteObject((object) stRecordPb13, source);
        instance = stRecordPb13;
      }
      return instance;
    }

    /// <summary>
    /// Encodes ST_BattleFinishEntry_PB with fields 1 to 19 in ascending order. instance must be
    /// non-null, because the type check dereferences it before anything is written.
    /// </summary>
    private static void Write(Protocol.ST_BattleFinishEntry_PB instance, ProtoBuf.ProtoWriter dest)
    {
      // Only the exact type is accepted: ThrowUnexpectedSubtype raises an exception for any
      // subclass instead of encoding it as the base type.
      if (instance.GetType() != typeof (Protocol.ST_BattleFinishEntry_PB))
        TypeModel.ThrowUnexpectedSubtype(typeof (Protocol.ST_BattleFinishEntry_PB), instance.GetType());
      int playerId = instance.PlayerID;
      // Int32 fields here are written even when zero. For field 1 the header byte is (1 << 3) | 0
      // = 8, followed by the varint, so PlayerID 300 becomes the bytes 08 AC 02. A negative Int32
      // is sign-extended and takes ten varint bytes.
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(playerId, dest);
      int resultHonor = instance.ResultHonor;
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(resultHonor, dest);
      int crown = instance.Crown;
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(crown, dest);
      int winGold = instance.WinGold;
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(winGold, dest);
      string charName = instance.CharName;
      // Strings are omitted only when null, so the receiver keeps its own default. An empty string
      // is still written as a header plus a zero length.
      if (charName != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(charName, dest);
      }
      string allianceName = instance.AllianceName;
      if (allianceName != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(allianceName, dest);
      }
      int curHonor = instance.CurHonor;
      ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(curHonor, dest);
      // Each card is written as its own field-8 entry, with header (8 << 3) | 2 = 66 and then a
      // length-prefixed sub-message. An empty list writes nothing, exactly like a null one.
      List<Protocol.ST_CardAssetEntry_PB> battleCardList = instance.BattleCardList;
      if (battleCardList != null)
      {
        List<Protocol.ST_CardAssetEntry_PB>.Enumerator enumerator = battleCardList.GetEnumerator();
        while (enumerator.MoveNext())
        {
          Protocol.ST_CardAssetEntry_PB current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
          // StartSubItem opens a length-prefixed region that EndSubItem closes, once the nested
          // Write has finished and the child's size is known.
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
          GamePBSerializer.Write(current, dest);
          ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      // Key-frame events use the same repeated-message pattern under field 9, one header and
      // sub-item per element.
      List<Protocol.ST_KeyFrameEvent_PB> eventList = instance.EventList;
      if (eventList != null)
      {
        List<Protocol.ST_KeyFrameEvent_PB>.Enumerator enumerator = eventList.GetEnumerator();
        while (enumerator.MoveNext())
        {
          Protocol.ST_KeyFrameEvent_PB current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
          GamePBSerializer.Write(current, dest);
          ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      int arenaLevel = instance.ArenaLevel;
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(arenaLevel, dest);
      int battleResult = instance.BattleResult;
      ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(battleResult, dest);
      int playerLevel = instance.PlayerLevel;
      ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(playerLevel, dest);
      int logicSide = instance.LogicSide;
      ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(logicSide, dest);
      int winHonor = instance.WinHonor;
      ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(winHonor, dest);
      int loseHonor = instance.LoseHonor;
      ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(loseHonor, dest);
      int allianceId = instance.AllianceID;
      ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(allianceId, dest);
      int matchScore = instance.MatchScore;
      ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(matchScore, dest);
      int rank = instance.Rank;
      // Unlike the other Int32 fields, Rank and FunRewardChest are skipped when zero. A zero value
      // produces no bytes, and the reader then keeps whatever default its object starts with.
      if (rank != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(rank, dest);
      }
      int funRewardChest = instance.FunRewardChest;
      if (funRewardChest != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(funRewardChest, dest);
      }
      // Unknown fields captured by an earlier Read are appended after the known ones. This lets a
      // message pass through and be sent on without losing data these overloads do not understand.
      ProtoBuf.ProtoWriter.AppendExtensionData((IExtensible) instance, dest);
    }

    /// <summary>
    /// Decodes ST_BattleFinishEntry_PB with the same lazy-create loop as the record reader. Fields
    /// 5 and 6 are strings, fields 8 and 9 are repeated messages, and the rest are Int32 values.
    /// </summary>
    private static Protocol.ST_BattleFinishEntry_PB Read(Protocol.ST_BattleFinishEntry_PB instance, ProtoBuf.ProtoReader source)
    {
      int index;
      while ((index = source.ReadFieldHeader()) > 0)
      {
        switch (index)
        {
          case 1:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.PlayerID = source.ReadInt32();
            continue;
          case 2:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.ResultHonor = source.ReadInt32();
            continue;
          case 3:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.Crown = source.ReadInt32();
            continue;
          case 4:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.WinGold = source.ReadInt32();
            continue;
          case 5:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb1 = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb1, source);
              instance = finishEntryPb1;
            }
            Protocol.ST_BattleFinishEntry_PB finishEntryPb2 = instance;
            // ReadString consumes the length-delimited payload; the null check only guards the
            // assignment, so a later occurrence of field 5 replaces an earlier one.
            string str1 = source.ReadString();
            if (str1 != null)
            {
              finishEntryPb2.CharName = str1;
              continue;
            }
            continue;
          case 6:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb1 = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb1, source);
              instance = finishEntryPb1;
            }
            Protocol.ST_BattleFinishEntry_PB finishEntryPb3 = instance;
            string str2 = source.ReadString();
            if (str2 != null)
            {
              finishEntryPb3.AllianceName = str2;
              continue;
            }
            continue;
          case 7:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb1 = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb1, source);
              instance = finishEntryPb1;
            }
            instance.CurHonor = source.ReadInt32();
            continue;
          case 8:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb1 = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb1, source);
              instance = finishEntryPb1;
            }
            // When BattleCardList already holds a list, decoded cards are appended after its
            // current contents rather than replacing them.
            List<Protocol.ST_CardAssetEntry_PB> cardAssetEntryPbList1 = instance.BattleCardList ?? new List<Protocol.ST_CardAssetEntry_PB>();
            // FieldNumber holds the number of the header just read, 8 here. TryReadFieldHeader
            // below consumes the next header only when it carries that same number. A run of
            // consecutive field-8 entries is therefore read in one pass, and a non-matching header
            // is left for the outer loop.
            int fieldNumber1 = source.FieldNumber;
            do
            {
              List<Protocol.ST_CardAssetEntry_PB> cardAssetEntryPbList2 = cardAssetEntryPbList1;
              ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
              // Each element starts from null, so the nested Read builds a separate card entry for
              // every occurrence instead of merging into the previous one.
              Protocol.ST_CardAssetEntry_PB cardAssetEntryPb = GamePBSerializer.Read((Protocol.ST_CardAssetEntry_PB) null, source);
              ProtoBuf.ProtoReader.EndSubItem(token, source);
              cardAssetEntryPbList2.Add(cardAssetEntryPb);
            }
            while (source.TryReadFieldHeader(fieldNumber1));
            continue;
          case 9:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb1 = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb1, source);
              instance = finishEntryPb1;
            }
            // Field 9 repeats the run-reading pattern for key-frame events. Elements interleaved
            // with other fields are still collected, because the outer switch re-enters this case
            // for each new run.
            List<Protocol.ST_KeyFrameEvent_PB> keyFrameEventPbList1 = instance.EventList ?? new List<Protocol.ST_KeyFrameEvent_PB>();
            int fieldNumber2 = source.FieldNumber;
            do
            {
              List<Protocol.ST_KeyFrameEvent_PB> keyFrameEventPbList2 = keyFrameEventPbList1;
              ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
              // Null is passed so every event gets its own fresh object; the result is added in
              // wire order.
              Protocol.ST_KeyFrameEvent_PB keyFrameEventPb = GamePBSerializer.Read((Protocol.ST_KeyFrameEvent_PB) null, source);
              ProtoBuf.ProtoReader.EndSubItem(token, source);
              keyFrameEventPbList2.Add(keyFrameEventPb);
            }
            while (source.TryReadFieldHeader(fieldNumber2));
            continue;
          case 10:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.ArenaLevel = source.ReadInt32();
            continue;
          case 11:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.BattleResult = source.ReadInt32();
            continue;
          case 12:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.PlayerLevel = source.ReadInt32();
            continue;
          case 13:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.LogicSide = source.ReadInt32();
            continue;
          case 14:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.WinHonor = source.ReadInt32();
            continue;
          case 15:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.LoseHonor = source.ReadInt32();
            continue;
          case 16:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.AllianceID = source.ReadInt32();
            continue;
          case 17:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.MatchScore = source.ReadInt32();
            continue;
          case 18:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.Rank = source.ReadInt32();
            continue;
          case 19:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            instance.FunRewardChest = source.ReadInt32();
            continue;
          // Unrecognised field numbers go into extension data, so this reader tolerates messages
          // written with fields beyond 19.
          default:
            if (instance == null)
            {
              Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
              instance = finishEntryPb;
            }
            source.AppendExtensionData((IExtensible) instance);
            continue;
        }
      }
      // An empty message still produces a default entry, so the caller never receives null from
      // this method.
      if (instance == null)
      {
        Protocol.ST_BattleFinishEntry_PB finishEntryPb = new Protocol.ST_BattleFinishEntry_PB();
        ProtoBuf.ProtoReader.NoteObject((object) finishEntryPb, source);
        instance = finishEntryPb;
      }
      return instance;
    }

    /// <summary>
    /// Encodes ST_CardSellEntry_PB: CardID and LeftCount are always written, with the nested Price
    /// message between them only when it is non-null.
    /// </summary>
    private static void Write(Protocol.ST_CardSellEntry_PB instance, ProtoBuf.ProtoWriter dest)
    {
      if (instance.GetType() != typeof (Protocol.ST_CardSellEntry_PB))
        TypeModel.ThrowUnexpectedSubtype(typeof (Protocol.ST_CardSellEntry_PB), instance.GetType());
      int cardId = instance.CardID;
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(cardId, dest);
      Protocol.ST_Vector3Int_PB price = instance.Price;
      // Price goes out as length-delimited field 2, written by the ST_Vector3Int_PB overload. When
      // Price is null the field is omitted, and a reader keeps whatever Price it already had.
      if (price != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) price, dest);
        GamePBSerializer.Write(price, dest);
        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      int leftCount = instance.LeftCount;
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(leftCount, dest);
      ProtoBuf.ProtoWriter.AppendExtensionData((IExtensible) instance, dest);
    }

    /// <summary>
    /// Decodes ST_CardSellEntry_PB with three known fields; anything else lands in extension data.
    /// </summary>
    private static Protocol.ST_CardSellEntry_PB Read(Protocol.ST_CardSellEntry_PB instance, ProtoBuf.ProtoReader source)
    {
      int index;
      while ((index = source.ReadFieldHeader()) > 0)
      {
        switch (index)
        {
          case 1:
            if (instance == null)
            {
              Protocol.ST_CardSellEntry_PB cardSellEntryPb = new Protocol.ST_CardSellEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) cardSellEntryPb, source);
              instance = cardSellEntryPb;
            }
            instance.CardID = source.ReadInt32();
            continue;
          case 2:
            if (instance == null)
            {
              Protocol.ST_CardSellEntry_PB cardSellEntryPb = new Protocol.ST_CardSellEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) cardSellEntryPb, source);
              instance = cardSellEntryPb;
            }
            Protocol.ST_CardSellEntry_PB cardSellEntryPb1 = instance;
            // Passing the current Price lets a repeated field 2 merge into the existing vector
            // instead of replacing it, as the record reader does for player entries.
            Protocol.ST_Vector3Int_PB price = instance.Price;
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            Protocol.ST_Vector3Int_PB vector3IntPb = GamePBSerializer.Read(price, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            // Only a non-null result is stored, so a null from the nested Read leaves the previous
            // Price in place.
            if (vector3IntPb != null)
            {
              cardSellEntryPb1.Price = vector3IntPb;
              continue;
            }
            continue;
          case 3:
            if (instance == null)
            {
              Protocol.ST_CardSellEntry_PB cardSellEntryPb = new Protocol.ST_CardSellEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) cardSellEntryPb, source);
              instance = cardSellEntryPb;
            }
            instance.LeftCount = source.ReadInt32();
            continue;
          default:
            if (instance == null)
            {
              Protocol.ST_CardSellEntry_PB cardSellEntryPb = new Protocol.ST_CardSellEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) cardSellEntryPb, source);
              instance = cardSellEntryPb;
            }
            source.AppendExtensionData((IExtensible) instance);
            continue;
        }
      }
      if (instance == null)
      {
        Protocol.ST_CardSellEntry_PB cardSellEntryPb = new Protocol.ST_CardSellEntry_PB();
        ProtoBuf.ProtoReader.NoteObject((object) cardSellEntryPb, source);
        instance = cardSellEntryPb;
      }
      return instance;
    }

    /// <summary>
    /// Encodes ST_OpenChestEntry_PB: a 64-bit Current value and an optional Items vector, then
    /// extension data.
    /// </summary>
    private static void Write(Protocol.ST_OpenChestEntry_PB instance, ProtoBuf.ProtoWriter dest)
    {
      if (instance.GetType() != typeof (Protocol.ST_OpenChestEntry_PB))
        TypeModel.ThrowUnexpectedSubtype(typeof (Protocol.ST_OpenChestEntry_PB), instance.GetType());
      ulong current = instance.Current;
      // Field 1 uses Fixed64, so the header byte is (1 << 3) | 1 = 9 and the value always takes
      // exactly eight little-endian bytes, whatever its size. Zero is still written.
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed64, dest);
      ProtoBuf.ProtoWriter.WriteUInt64(current, dest);
      Protocol.ST_Vector3Int_PB items = instance.Items;
      if (items != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) items, dest);
        GamePBSerializer.Write(items, dest);
        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      ProtoBuf.ProtoWriter.AppendExtensionData((IExtensible) instance, dest);
    }

    /// <summary>
    /// Decodes ST_OpenChestEntry_PB, merging a nested Items vector into any existing one.
    /// </summary>
    private static Protocol.ST_OpenChestEntry_PB Read(Protocol.ST_OpenChestEntry_PB instance, ProtoBuf.ProtoReader source)
    {
      int index;
      while ((index = source.ReadFieldHeader()) > 0)
      {
        switch (index)
        {
          case 1:
            if (instance == null)
            {
              Protocol.ST_OpenChestEntry_PB chestEntryPb = new Protocol.ST_OpenChestEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) chestEntryPb, source);
              instance = chestEntryPb;
            }
            // ReadUInt64 decodes according to the wire type found in the header, so the eight-byte
            // form written above comes back as the same ulong.
            instance.Current = source.ReadUInt64();
            continue;
          case 2:
            if (instance == null)
            {
              Protocol.ST_OpenChestEntry_PB chestEntryPb1 = new Protocol.ST_OpenChestEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) chestEntryPb1, source);
              instance = chestEntryPb1;
            }
            Protocol.ST_OpenChestEntry_PB chestEntryPb2 = instance;
            // The existing Items value, possibly null, is the merge target for the nested read, so
            // repeated field 2 data accumulates into one vector.
            Protocol.ST_Vector3Int_PB items = instance.Items;
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            Protocol.ST_Vector3Int_PB vector3IntPb = GamePBSerializer.Read(items, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (vector3IntPb != null)
            {
              chestEntryPb2.Items = vector3IntPb;
              continue;
            }
            continue;
          default:
            if (instance == null)
            {
              Protocol.ST_OpenChestEntry_PB chestEntryPb = new Protocol.ST_OpenChestEntry_PB();
              ProtoBuf.ProtoReader.NoteObject((object) chestEntryPb, source);
              instance = chestEntryPb;
            }
            source.AppendExtensionData((IExtensible) instance);
            continue;
        }
      }
      if (instance == null)
      {
        Protocol.ST_OpenChestEntry_PB chestEntryPb = new Protocol.ST_OpenChestEntry_PB();
        ProtoBuf.ProtoReader.NoteObject((object) chestEntryPb, source);
        instance = chestEntryPb;
      }
      return instance;
    }

    /// <summary>
    /// Encodes ST_CardSell_PB: LeftTime as field 1, then each sell entry as a separate field-2
    /// sub-message in list order. A null or empty list contributes no bytes.
    /// </summary>
    private static void Write(Protocol.ST_CardSell_PB instance, ProtoBuf.ProtoWriter dest)
    {
      if (instance.GetType() != typeof (Protocol.ST_CardSell_PB))
        TypeModel.ThrowUnexpectedSubtype(typeof (Protocol.ST_CardSell_PB), instance.GetType());
      int leftTime = instance.LeftTime;
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(leftTime, dest);
      List<Protocol.ST_CardSellEntry_PB> list = instance.List;
      if (list != null)
      {
        // Each entry's bytes come from the ST_CardSellEntry_PB Write overload, nested inside its
        // own length-prefixed region.
        List<Protocol.ST_CardSellEntry_PB>.Enumerator enumerator = list.GetEnumerator();
        while (enumerator.MoveNext())
        {
          Protocol.ST_CardSellEntry_PB current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) current, dest);
          GamePBSerializer.Write(current, dest);
          ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      ProtoBuf.ProtoWriter.AppendExtensionData((IExtensible) instance, dest);
    }

    /// <summary>
    /// Decodes ST_CardSell_PB; field-2 entries are appended through the same run-reading loop used
    /// for battle cards.
    /// </summary>
    private static Protocol.ST_CardSell_PB Read(Protocol.ST_CardSell_PB instance, ProtoBuf.ProtoReader source)
    {
      int index;
      while ((index = source.ReadFieldHeader()) > 0)
      {
        switch (index)
        {
          case 1:
            if (instance == null)
            {
              Protocol.ST_CardSell_PB cardSellPb = new Protocol.ST_CardSell_PB();
              ProtoBuf.ProtoReader.NoteObject((object) cardSellPb, source);
              instance = cardSellPb;
            }
            instance.LeftTime = source.ReadInt32();
            continue;
          case 2:
            if (instance == null)
            {
              Protocol.ST_CardSell_PB cardSellPb = new Protocol.ST_CardSell_PB();
              ProtoBuf.ProtoReader.NoteObject((object) cardSellPb, source);
              instance = cardSellPb;
            }
            // When List already holds entries, newly decoded ones go after them, so reading into a
            // populated instance extends the list rather than resetting it.
            List<Protocol.ST_CardSellEntry_PB> cardSellEntryPbList1 = instance.List ?? new List<Protocol.ST_CardSellEntry_PB>();
            // For example, three consecutive field-2 entries are consumed in one visit to this
            // case. The outer loop reads the first header, TryReadFieldHeader matches the next
            // two, and it returns false at the following header, leaving that header for the
            // switch.
            int fieldNumber = source.FieldNumber;
            do
            {
              List<Protocol.ST_CardSellEntry_PB> cardSellEntryPbList2 = cardSellEntryPbList1;
              ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
              // Null is passed so every sell entry is a fresh object; that Read never returns
              // null, so each iteration adds exactly one element.
              Protocol.ST_CardSellEntry_PB cardSellEntryPb = GamePBSerializer.Read((Protocol.ST_CardSellEntry_PB) null, source);
              ProtoBuf.ProtoReader.EndSubItem(token, source);
              cardSellEntryPbList2.Add(cardSellEntryPb);
            }
            while (source.TryReadFieldHeader(fieldNumber));
            continue;
          default:
            if (instance == null)
            {
              Protocol.ST_CardSell_PB cardSellPb = new Protocol.ST_CardSell_PB();
              ProtoBuf.ProtoReader.NoteObject((object) cardSellPb, source);
              instance = cardSellPb;
            }
            source.AppendExtensionData((IExtensible) instance);
            continue;
        }
      }
      // An empty ST_CardSell_PB payload still yields a default object here rather than null.
      if (instance == null)
      {
        Protocol.ST_CardSell_PB cardSellPb = new Protocol.ST_CardSell_PB();
        ProtoBuf.ProtoReader.NoteObject((object) cardSellPb, source);
        instance = cardSellPb;
      }
      return instance;
    }

    /// <summary>
    /// Encodes ST_ChestSellEntry_PB: ChestType and ChestLevel are always written as varint fields 1
    /// and 2. Price follows as nested field 3 only when non-null, and then any extension data.
    /// </summary>
    private static void Write(Protocol.ST_ChestSellEntry_PB instance, ProtoBuf.ProtoWriter dest)
    {
      if (instance.GetType() != typeof (Protocol.ST_ChestSellEntry_PB))
        TypeModel.ThrowUnexpectedSubtype(typeof (Protocol.ST_ChestSellEntry_PB), instance.GetType());
      int chestType = instance.ChestType;
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(chestType, dest);
      int chestLevel = instance.ChestLevel;
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(chestLevel, dest);
      Protocol.ST_Vector3Int_PB price = instance.Price;
      if (price != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) price, dest);
        GamePBSerializer.Write(price, dest);
        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      ProtoBuf.ProtoWriter.AppendExtensionData((IExtensible) instance, dest);
    }
}
