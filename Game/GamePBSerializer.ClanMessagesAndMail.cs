#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using System.Collections.Generic;

public sealed partial class GamePBSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads a C2S battle-record request whose only known field is 1, an int32 Record. The caller
    /// passes either an existing instance to merge into or null to have one created. A non-null
    /// instance is returned even when the stream holds no fields.
    /// </summary>
    private static global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB Read(global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns the next field number, or 0 at the end of the message or current
        // sub-item, and that 0 ends the loop.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        // The object is only created when the first field arrives. NoteObject
                        // registers the new instance with the reader, so the reader's object
                        // tracking sees it before its fields are filled.
                        if (value == null)
                        {
                            object obj7;
                            ProtoBuf.ProtoReader.NoteObject(obj7 = new global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB)obj7;
                        }
                        // A repeated field 1 overwrites the earlier value, so the last Record in
                        // the stream wins, as protobuf merge rules require for scalars.
                        value.Record = source.ReadInt32();
                        break;
                    }
                // Any field number other than 1 is kept, not dropped. AppendExtensionData stores
                // its raw bytes on the instance, so a later Write can emit them again unchanged.
                default:
                    {
                        if (value == null)
                        {
                            object obj8;
                            ProtoBuf.ProtoReader.NoteObject(obj8 = new global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB)obj8;
                        }
                        source.AppendExtensionData(value);
                        break;
                    }
            }
        }
        // Handles an empty message: the loop never created an object, so a default instance is
        // made here. A non-null value passed in is returned as is.
        if (value == null)
        {
            object obj9;
            ProtoBuf.ProtoReader.NoteObject(obj9 = new global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB(), source);
            value = (global::Protocol.MSG_C2S_ClanFriendBattleRecord_PB)obj9;
        }
        return value;
    }

    /// <summary>
    /// Writes the S2CL battle-record notice as three int32 varints: Record as field 1, ClanID as 2
    /// and UID as 3. Record is a plain int here, unlike the CL2S and S2C variants, where it is a
    /// nested ST_Record_PB.
    /// </summary>
    private static void Write(global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB value, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. A subclass could carry fields this method does not
        // know, so ThrowUnexpectedSubtype raises an error instead of writing a partial message.
        if (value.GetType() != typeof(global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB), value.GetType());
        int num;
        // Integers are written unconditionally, zero included, so all three fields always appear.
        // Example: Record = 5 becomes header byte 0x08 (field 1 shifted left three, wire type 0)
        // followed by 0x05. A negative int32 is sign-extended to a ten-byte varint.
        num = value.Record;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.ClanID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.UID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        // Emits, after the known fields, the unknown fields that a previous Read stored, so a
        // relayed message keeps data this code does not understand.
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Mirrors the Write above: fields 1 to 3 fill Record, ClanID and UID. Fields may arrive in any
    /// order, and missing ones keep whatever the instance already holds.
    /// </summary>
    private static global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB Read(global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj7;
                            ProtoBuf.ProtoReader.NoteObject(obj7 = new global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB)obj7;
                        }
                        value.Record = source.ReadInt32();
                        // This break only leaves the switch, so control goes back to the while
                        // condition, exactly as continue does in other readers here.
                        break;
                    }
                case 2:
                    {
                        if (value == null)
                        {
                            object obj8;
                            ProtoBuf.ProtoReader.NoteObject(obj8 = new global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB)obj8;
                        }
                        value.ClanID = source.ReadInt32();
                        break;
                    }
                case 3:
                    {
                        if (value == null)
                        {
                            object obj11;
                            ProtoBuf.ProtoReader.NoteObject(obj11 = new global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB)obj11;
                        }
                        value.UID = source.ReadInt32();
                        break;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj12;
                            ProtoBuf.ProtoReader.NoteObject(obj12 = new global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB)obj12;
                        }
                        source.AppendExtensionData(value);
                        break;
                    }
            }
        }
        // This is the same empty-message fallback, so callers never receive null from this reader.
        if (value == null)
        {
            object obj13;
            ProtoBuf.ProtoReader.NoteObject(obj13 = new global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB(), source);
            value = (global::Protocol.MSG_S2CL_ClanFriendBattleRecord_PB)obj13;
        }
        return value;
    }

    /// <summary>
    /// Writes the CL2S battle-record message: UID as varint field 1, then Record, a nested
    /// ST_Record_PB, as length-delimited field 2. The field numbers differ from the S2CL variant,
    /// so the two types do not share a wire layout.
    /// </summary>
    private static void Write(global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB), value.GetType());
        int num;
        num = value.UID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        Protocol.ST_Record_PB record = value.Record;
        // A null Record is left out entirely rather than written as an empty sub-message, so a
        // reader sees field 2 as absent.
        if (record != null)
        {
            // WireType.String marks a length-delimited payload, here header byte 0x12 for field 2.
            // StartSubItem reserves the length prefix, and EndSubItem fills it in once the nested
            // bytes are known. The token must therefore go back to the same writer, and each Start
            // must be matched by an End.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(record, dest);
            // This call resolves to the ST_Record_PB overload by static type, not back to this
            // method.
            Write(record, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the CL2S message. Field 2 is parsed as a nested record and merged into any Record
    /// already on the instance.
    /// </summary>
    private static global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB Read(global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        // One token variable serves every field-2 occurrence, because each StartSubItem is closed
        // by its EndSubItem before the next pass of the loop.
        ProtoBuf.SubItemToken token416;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj6;
                            ProtoBuf.ProtoReader.NoteObject(obj6 = new global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB)obj6;
                        }
                        value.UID = source.ReadInt32();
                        // Here continue and break both return to the while condition, so the two
                        // styles in this file behave the same.
                        continue;
                    }
                case 2:
                    {
                        if (value == null)
                        {
                            object obj7;
                            ProtoBuf.ProtoReader.NoteObject(obj7 = new global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB)obj7;
                        }
                        // The existing Record is handed to the nested Read, so repeated field-2
                        // occurrences merge into one object, as protobuf does for singular
                        // embedded messages.
                        global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB owner = value;
                        global::Protocol.ST_Record_PB instance1 = value.Record;
                        // StartSubItem reads the length prefix and limits the reader to the nested
                        // bytes, so inside the nested Read, ReadFieldHeader returns 0 at that
                        // limit. EndSubItem then checks that reading stopped exactly there and
                        // restores the outer limit.
                        token416 = ProtoBuf.ProtoReader.StartSubItem(source);
                        Protocol.ST_Record_PB st_recordpb2 = Read(instance1, source);
                        ProtoBuf.ProtoReader.EndSubItem(token416, source);
                        // Record is replaced only when the nested Read yields an object, so a null
                        // result leaves the current value in place.
                        if (st_recordpb2 != null)
                        {
                            owner.Record = st_recordpb2;
                        }
                        continue;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj8;
                            ProtoBuf.ProtoReader.NoteObject(obj8 = new global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB)obj8;
                        }
                        source.AppendExtensionData(value);
                        continue;
                    }
            }
        }
        // An empty CL2S payload yields a default instance, and Record stays as the constructor
        // leaves it.
        if (value == null)
        {
            object obj9;
            ProtoBuf.ProtoReader.NoteObject(obj9 = new global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB(), source);
            value = (global::Protocol.MSG_CL2S_ClanFriendBattleRecord_PB)obj9;
        }
        return value;
    }

    /// <summary>
    /// Writes the S2C battle-record reply, whose single field is the nested Record at field 1. A
    /// null Record produces a message holding only extension data, which may be zero bytes.
    /// </summary>
    private static void Write(global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB), value.GetType());
        Protocol.ST_Record_PB record = value.Record;
        if (record != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(record, dest);
            Write(record, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the S2C reply, merging into the existing Record as the CL2S reader does, but at field
    /// 1.
    /// </summary>
    private static global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB Read(global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        ProtoBuf.SubItemToken token431;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj7;
                            ProtoBuf.ProtoReader.NoteObject(obj7 = new global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB)obj7;
                        }
                        global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB owner = value;
                        global::Protocol.ST_Record_PB instance1 = value.Record;
                        // The token has to be ended against the same reader before the next header
                        // is read; otherwise the nested record's length limit would stay in force
                        // for the outer fields.
                        token431 = ProtoBuf.ProtoReader.StartSubItem(source);
                        Protocol.ST_Record_PB st_recordpb2 = Read(instance1, source);
                        ProtoBuf.ProtoReader.EndSubItem(token431, source);
                        if (st_recordpb2 != null)
                        {
                            owner.Record = st_recordpb2;
                        }
                        continue;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj8;
                            ProtoBuf.ProtoReader.NoteObject(obj8 = new global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB(), source);
                            value = (global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB)obj8;
                        }
                        source.AppendExtensionData(value);
                        continue;
                    }
            }
        }
        if (value == null)
        {
            object obj9;
            ProtoBuf.ProtoReader.NoteObject(obj9 = new global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB(), source);
            value = (global::Protocol.MSG_S2C_ClanFriendBattleRecord_PB)obj9;
        }
        return value;
    }

    /// <summary>
    /// Writes the title-change request: UID as field 1 and Title as field 2, both int32 varints
    /// written even when zero. Example: UID = 300 and Title = 3 give bytes 08 AC 02 10 03, because
    /// 300 splits into the 7-bit groups 0x2C (with the continuation bit, 0xAC) and 0x02.
    /// </summary>
    private static void Write(global::Protocol.MSG_C2S_ClanChangeTitle_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_C2S_ClanChangeTitle_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_C2S_ClanChangeTitle_PB), value.GetType());
        int num;
        num = value.UID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.Title;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the title-change request. No range check is applied to UID or Title, so whatever int32
    /// the stream holds is stored.
    /// </summary>
    private static global::Protocol.MSG_C2S_ClanChangeTitle_PB Read(global::Protocol.MSG_C2S_ClanChangeTitle_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj9;
                            ProtoBuf.ProtoReader.NoteObject(obj9 = new global::Protocol.MSG_C2S_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanChangeTitle_PB)obj9;
                        }
                        value.UID = source.ReadInt32();
                        break;
                    }
                case 2:
                    {
                        if (value == null)
                        {
                            object obj10;
                            ProtoBuf.ProtoReader.NoteObject(obj10 = new global::Protocol.MSG_C2S_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanChangeTitle_PB)obj10;
                        }
                        value.Title = source.ReadInt32();
                        break;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj11;
                            ProtoBuf.ProtoReader.NoteObject(obj11 = new global::Protocol.MSG_C2S_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanChangeTitle_PB)obj11;
                        }
                        source.AppendExtensionData(value);
                        break;
                    }
            }
        }
        if (value == null)
        {
            object obj12;
            ProtoBuf.ProtoReader.NoteObject(obj12 = new global::Protocol.MSG_C2S_ClanChangeTitle_PB(), source);
            value = (global::Protocol.MSG_C2S_ClanChangeTitle_PB)obj12;
        }
        return value;
    }

    /// <summary>
    /// Writes the S2CL title-change notice with four int32 fields in order: ClanID at 1, SrcUID at
    /// 2, TargetUID at 3 and Title at 4. Title sits at field 4 here but at field 2 in the C2S
    /// request.
    /// </summary>
    private static void Write(global::Protocol.MSG_S2CL_ClanChangeTitle_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_S2CL_ClanChangeTitle_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2CL_ClanChangeTitle_PB), value.GetType());
        int num;
        num = value.ClanID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.SrcUID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.TargetUID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.Title;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the four-field title-change notice. If field 4 is absent, Title keeps whatever the
    /// passed-in or newly built instance holds.
    /// </summary>
    private static global::Protocol.MSG_S2CL_ClanChangeTitle_PB Read(global::Protocol.MSG_S2CL_ClanChangeTitle_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj7;
                            ProtoBuf.ProtoReader.NoteObject(obj7 = new global::Protocol.MSG_S2CL_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanChangeTitle_PB)obj7;
                        }
                        value.ClanID = source.ReadInt32();
                        break;
                    }
                case 2:
                    {
                        if (value == null)
                        {
                            object obj8;
                            ProtoBuf.ProtoReader.NoteObject(obj8 = new global::Protocol.MSG_S2CL_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanChangeTitle_PB)obj8;
                        }
                        value.SrcUID = source.ReadInt32();
                        break;
                    }
                case 3:
                    {
                        if (value == null)
                        {
                            object obj11;
                            ProtoBuf.ProtoReader.NoteObject(obj11 = new global::Protocol.MSG_S2CL_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanChangeTitle_PB)obj11;
                        }
                        value.TargetUID = source.ReadInt32();
                        break;
                    }
                case 4:
                    {
                        if (value == null)
                        {
                            object obj12;
                            ProtoBuf.ProtoReader.NoteObject(obj12 = new global::Protocol.MSG_S2CL_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanChangeTitle_PB)obj12;
                        }
                        value.Title = source.ReadInt32();
                        break;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj13;
                            ProtoBuf.ProtoReader.NoteObject(obj13 = new global::Protocol.MSG_S2CL_ClanChangeTitle_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanChangeTitle_PB)obj13;
                        }
                        source.AppendExtensionData(value);
                        break;
                    }
            }
        }
        if (value == null)
        {
            object obj14;
            ProtoBuf.ProtoReader.NoteObject(obj14 = new global::Protocol.MSG_S2CL_ClanChangeTitle_PB(), source);
            value = (global::Protocol.MSG_S2CL_ClanChangeTitle_PB)obj14;
        }
        return value;
    }

    /// <summary>
    /// Writes the mail asset list as repeated field 1, with one length-delimited
    /// ST_MailAssetEntry_PB per list element in list order. Packed encoding is not used, because
    /// the elements are messages.
    /// </summary>
    private static void Write(global::Protocol.MSG_S2C_MailAsset_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_S2C_MailAsset_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2C_MailAsset_PB), value.GetType());
        IEnumerator<Protocol.ST_MailAssetEntry_PB> enumerator;
        Protocol.ST_MailAssetEntry_PB current;
        List<Protocol.ST_MailAssetEntry_PB> entryList = value.EntryList;

        // A null EntryList and an empty one produce the same output, with no field 1 at all, so a
        // reader cannot tell them apart.
        if (entryList != null)
        {
            // The explicit enumerator with Dispose in finally is the expanded form of foreach. It
            // releases the enumerator even if a nested Write throws.
            enumerator = entryList.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                        current = enumerator.Current;
                        // Each element gets its own header and length prefix, so three entries
                        // produce three separate field-1 records.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                        ProtoBuf.SubItemToken token48 = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                        Write(current, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token48, dest);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                        enumerator.Dispose();
                }
            }
        }

        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the mail asset list, where each field-1 occurrence adds one freshly read entry to the
    /// working list.
    /// </summary>
    private static global::Protocol.MSG_S2C_MailAsset_PB Read(global::Protocol.MSG_S2C_MailAsset_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        List<Protocol.ST_MailAssetEntry_PB> eList;
        List<Protocol.ST_MailAssetEntry_PB> n_eList;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj7;
                            ProtoBuf.ProtoReader.NoteObject(obj7 = new global::Protocol.MSG_S2C_MailAsset_PB(), source);
                            value = (global::Protocol.MSG_S2C_MailAsset_PB)obj7;
                        }
                        // An EntryList already on the instance is appended to, not replaced, so
                        // reading into a populated object accumulates entries.
                        eList = value.EntryList;

                        if (eList == null)
                        {
                                eList = new List<Protocol.ST_MailAssetEntry_PB>();
                        }

                        // FieldNumber holds the current field, 1, so the inner loop can keep
                        // taking entries while the next header repeats it, without going back to
                        // the outer switch.
                        int fieldNumber = source.FieldNumber;

                        // TryReadFieldHeader consumes the next header only if it matches
                        // fieldNumber. Otherwise it leaves the header for the outer loop, so
                        // interleaved fields still reach the switch.
                        do
                        {
                            n_eList = eList;
                            ProtoBuf.SubItemToken token35 = ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null makes the nested Read build a new entry each time, so
                            // consecutive entries are never merged into one another.
                            Protocol.ST_MailAssetEntry_PB st_mailassetentry_pb2 = Read((Protocol.ST_MailAssetEntry_PB)null, source);
                            ProtoBuf.ProtoReader.EndSubItem(token35, source);

                            // Entries are added in stream order, and identical entries are kept as
                            // separate elements.
                            n_eList.Add(st_mailassetentry_pb2);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));

                        continue;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj8;
                            ProtoBuf.ProtoReader.NoteObject(obj8 = new global::Protocol.MSG_S2C_MailAsset_PB(), source);
                            value = (global::Protocol.MSG_S2C_MailAsset_PB)obj8;
                        }
                        source.AppendExtensionData(value);
                        continue;
                    }
            }
        }
        // An empty payload still yields a message object, whose EntryList is whatever the
        // constructor sets.
        if (value == null)
        {
            object obj9;
            ProtoBuf.ProtoReader.NoteObject(obj9 = new global::Protocol.MSG_S2C_MailAsset_PB(), source);
            value = (global::Protocol.MSG_S2C_MailAsset_PB)obj9;
        }
        return value;
    }

    /// <summary>
    /// Writes the mail entry request, with MailID as varint field 1; the field is present even when
    /// MailID is zero.
    /// </summary>
    private static void Write(global::Protocol.MSG_C2S_MailEntryInfo_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_C2S_MailEntryInfo_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_C2S_MailEntryInfo_PB), value.GetType());
        int num;
        num = value.MailID;
        ProtoBuf.ProtoWriter.WriteFieldHeader( 1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Reads the mail entry request. If field 1 repeats, the last MailID in the stream is kept.
    /// </summary>
    private static global::Protocol.MSG_C2S_MailEntryInfo_PB Read(global::Protocol.MSG_C2S_MailEntryInfo_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj7;
                            ProtoBuf.ProtoReader.NoteObject(obj7 = new global::Protocol.MSG_C2S_MailEntryInfo_PB(), source);
                            value = (global::Protocol.MSG_C2S_MailEntryInfo_PB)obj7;
                        }
                        value.MailID = source.ReadInt32();
                        break;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj8;
                            ProtoBuf.ProtoReader.NoteObject(obj8 = new global::Protocol.MSG_C2S_MailEntryInfo_PB(), source);
                            value = (global::Protocol.MSG_C2S_MailEntryInfo_PB)obj8;
                        }
                        source.AppendExtensionData(value);
                        break;
                    }
            }
        }
        if (value == null)
        {
            object obj9;
            ProtoBuf.ProtoReader.NoteObject(obj9 = new global::Protocol.MSG_C2S_MailEntryInfo_PB(), source);
            value = (global::Protocol.MSG_C2S_MailEntryInfo_PB)obj9;
        }
        return value;
    }

    /// <summary>
    /// Writes a C2S clan message with Title as field 1 and Content as field 2, both as UTF-8
    /// length-delimited strings. A null string is left out, while an empty string is written as a
    /// header followed by length 0.
    /// </summary>
    private static void Write(global::Protocol.MSG_C2S_ClanMessage_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_C2S_ClanMessage_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_C2S_ClanMessage_PB), value.GetType());
        string text6;
        string text14;
        // The assignment inside the condition reads each property once and reuses the local for
        // the write.
        if ((text6 = value.Title) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text6, dest);
        }
        if ((text14 = value.Content) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text14, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the C2S clan message. Title and Content are set only from non-null strings.
    /// </summary>
    private static global::Protocol.MSG_C2S_ClanMessage_PB Read(global::Protocol.MSG_C2S_ClanMessage_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj19;
                            ProtoBuf.ProtoReader.NoteObject(obj19 = new global::Protocol.MSG_C2S_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanMessage_PB)obj19;
                        }
                        string text3;
                        // A null from ReadString leaves the current Title untouched instead of
                        // clearing it, while an empty string in the stream is still assigned.
                        if ((text3 = source.ReadString()) != null)
                        {
                            value.Title = text3;
                        }
                        continue;
                    }
                case 2:
                    {
                        if (value == null)
                        {
                            object obj20;
                            ProtoBuf.ProtoReader.NoteObject(obj20 = new global::Protocol.MSG_C2S_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanMessage_PB)obj20;
                        }
                        string text7;
                        if ((text7 = source.ReadString()) != null)
                        {
                            value.Content = text7;
                        }
                        continue;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj21;
                            ProtoBuf.ProtoReader.NoteObject(obj21 = new global::Protocol.MSG_C2S_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_C2S_ClanMessage_PB)obj21;
                        }
                        source.AppendExtensionData(value);
                        continue;
                    }
            }
        }
        if (value == null)
        {
            object obj22;
            ProtoBuf.ProtoReader.NoteObject(obj22 = new global::Protocol.MSG_C2S_ClanMessage_PB(), source);
            value = (global::Protocol.MSG_C2S_ClanMessage_PB)obj22;
        }
        return value;
    }

    /// <summary>
    /// Writes the S2CL clan message: ClanID and UID as always-present varints at fields 1 and 2,
    /// then Name, Title and Content as optional strings at 3, 4 and 5.
    /// </summary>
    private static void Write(global::Protocol.MSG_S2CL_ClanMessage_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_S2CL_ClanMessage_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_S2CL_ClanMessage_PB), value.GetType());
        int num;
        num = value.ClanID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.UID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        string text58;
        // Example: Title = "Hi" becomes header 0x22 (field 4, wire type 2), length 0x02, then the
        // two UTF-8 bytes.
        if ((text58 = value.Name) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text58, dest);
        }
        string text59;
        if ((text59 = value.Title) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text59, dest);
        }
        string text60;
        if ((text60 = value.Content) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text60, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the S2CL clan message. Cases 1 and 2 end with break and cases 3 to 5 with continue,
    /// and both return to the loop test.
    /// </summary>
    private static global::Protocol.MSG_S2CL_ClanMessage_PB Read(global::Protocol.MSG_S2CL_ClanMessage_PB value, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (value == null)
                        {
                            object obj19;
                            ProtoBuf.ProtoReader.NoteObject(obj19 = new global::Protocol.MSG_S2CL_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanMessage_PB)obj19;
                        }
                        value.ClanID = source.ReadInt32();
                        break;
                    }
                case 2:
                    {
                        if (value == null)
                        {
                            object obj20;
                            ProtoBuf.ProtoReader.NoteObject(obj20 = new global::Protocol.MSG_S2CL_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanMessage_PB)obj20;
                        }
                        value.UID = source.ReadInt32();
                        break;
                    }
                case 3:
                    {
                        if (value == null)
                        {
                            object obj21;
                            ProtoBuf.ProtoReader.NoteObject(obj21 = new global::Protocol.MSG_S2CL_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanMessage_PB)obj21;
                        }
                        string text3;
                        if ((text3 = source.ReadString()) != null)
                        {
                            // Name keeps its existing value when ReadString returns null, the same
                            // rule that applies to Title and Content.
                            value.Name = text3;
                        }
                        continue;
                    }
                case 4:
                    {
                        if (value == null)
                        {
                            object obj22;
                            ProtoBuf.ProtoReader.NoteObject(obj22 = new global::Protocol.MSG_S2CL_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanMessage_PB)obj22;
                        }
                        string text7;
                        if ((text7 = source.ReadString()) != null)
                        {
                            value.Title = text7;
                        }
                        continue;
                    }
                case 5:
                    {
                        if (value == null)
                        {
                            object obj23;
                            ProtoBuf.ProtoReader.NoteObject(obj23 = new global::Protocol.MSG_S2CL_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanMessage_PB)obj23;
                        }
                        string text11;
                        if ((text11 = source.ReadString()) != null)
                        {
                            value.Content = text11;
                        }
                        continue;
                    }
                default:
                    {
                        if (value == null)
                        {
                            object obj24;
                            ProtoBuf.ProtoReader.NoteObject(obj24 = new global::Protocol.MSG_S2CL_ClanMessage_PB(), source);
                            value = (global::Protocol.MSG_S2CL_ClanMessage_PB)obj24;
                        }
                        source.AppendExtensionData(value);
                        continue;
                    }
            }
        }
        if (value == null)
        {
            object obj25;
            ProtoBuf.ProtoReader.NoteObject(obj25 = new global::Protocol.MSG_S2CL_ClanMessage_PB(), source);
            value = (global::Protocol.MSG_S2CL_ClanMessage_PB)obj25;
        }
        return value;
    }

    /// <summary>
    /// Writes the CL2S clan message with the same field numbers and null-skipping rules as the S2CL
    /// writer, so equal field values give identical bytes from either type.
    /// </summary>
    private static void Write(global::Protocol.MSG_CL2S_ClanMessage_PB value, ProtoBuf.ProtoWriter dest)
    {
        if (value.GetType() != typeof(global::Protocol.MSG_CL2S_ClanMessage_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.MSG_CL2S_ClanMessage_PB), value.GetType());
        int num;
        num = value.ClanID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        num = value.UID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        string text58;
        // Strings follow the integers in field order 3, 4, 5. Readers accept any order, but
        // ascending order matches what protobuf encoders conventionally emit.
        if ((text58 = value.Name) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text58, dest);
        }
        string text59;
        if ((text59 = value.Title) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text59, dest);
        }
        string text60;
        if ((text60 = value.Content) != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(text60, dest);
        }
        // Appends any stored extension data after Content, the last known field.
        ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
}
