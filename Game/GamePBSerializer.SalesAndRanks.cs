public sealed partial class GamePBSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads one chest sale entry from the current message and returns it. Fields are read in a
    /// loop keyed by field number, so they may arrive in any order. Field 1 goes to ChestType, 2 to
    /// ChestLevel, 3 to Price, and any other number is kept as extension data. If the caller passes
    /// an existing instance, the fields read overwrite or merge into it; if it passes null, a new
    /// one is made.
    /// </summary>
    private static global::Protocol.ST_ChestSellEntry_PB Read(global::Protocol.ST_ChestSellEntry_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or length-limited sub-item.
        // A positive value is the field number of the next field to decode.
        while((num = source.ReadFieldHeader()) > 0){
            if(num != 1){
                if(num == 2){
                    // The instance is created the first time any field arrives. Every branch
                    // repeats this guard because any field number can come first. NoteObject
                    // registers the new object with the reader right after construction, before
                    // its fields are filled.
                    if(instance == null){
                        instance = new global::Protocol.ST_ChestSellEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // If field 2 appears twice, the second value overwrites the first, as protobuf
                    // requires for a non-repeated scalar.
                    instance.ChestLevel = source.ReadInt32();
                }
                else if(num == 3){
                    if(instance == null){
                        instance = new global::Protocol.ST_ChestSellEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The existing Price is passed in, so a second occurrence of field 3 merges
                    // into the same ST_Vector3Int_PB rather than replacing it.
                    global::Protocol.ST_ChestSellEntry_PB newInstance = instance;
                    global::Protocol.ST_Vector3Int_PB field = instance.Price;
                    // StartSubItem limits the reader to the length prefix of the nested message.
                    // EndSubItem then checks that exactly that many bytes were consumed before the
                    // outer loop resumes.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    field = Read(field, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // Price is only assigned when the nested read produced a value, so a value
                    // already on the instance is not replaced by null.
                    if(field != null){
                        newInstance.Price = field;
                    }
                }
                else{
                    if(instance == null){
                        instance = new global::Protocol.ST_ChestSellEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Unknown field numbers are not dropped. AppendExtensionData stores the raw
                    // field on the instance, so a later Write can emit it again.
                    source.AppendExtensionData(instance);
                }
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_ChestSellEntry_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 1 is a varint, for example the bytes 08 03 give ChestType = 3.
                instance.ChestType = source.ReadInt32();
            }
        }
        // An empty sub-message, where the loop runs zero times, still yields a default-constructed
        // instance, so callers never get null back.
        if(instance == null){
            instance = new global::Protocol.ST_ChestSellEntry_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a chest sale list as repeated field 1. Each entry is a length-delimited nested
    /// message. Entries are written in list order, and a null list writes no entries at all.
    /// </summary>
    private static void Write(global::Protocol.ST_ChestSell_PB instance, global::ProtoBuf.ProtoWriter dest){
        // Only the exact type is accepted. A subclass instance makes ThrowUnexpectedSubtype throw,
        // because this serializer knows no subtype fields.
        if(instance.GetType() != typeof(global::Protocol.ST_ChestSell_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_ChestSell_PB), instance.GetType());
        }
        global::System.Collections.Generic.List<global::Protocol.ST_ChestSellEntry_PB> List = instance.List;
        if(List != null){
            // The explicit enumerator with Dispose in finally has the same effect as foreach over
            // the struct enumerator. Changing the list while it is being written makes MoveNext
            // throw.
            global::System.Collections.Generic.List<global::Protocol.ST_ChestSellEntry_PB>.Enumerator enumerator = List.GetEnumerator();
            try{
                while(enumerator.MoveNext()){
                    global::Protocol.ST_ChestSellEntry_PB item2 = enumerator.Current;
                    // Header byte is (1 << 3) | 2 = 0x0A, meaning field 1 with length-delimited
                    // wire type, written once per entry.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves room for the length prefix. EndSubItem fills it in
                    // after the recursive Write has emitted the entry's bytes.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item2, dest);
                    Write(item2, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally{
                ((global::System.IDisposable)enumerator).Dispose();
            }
        }
        // Unknown fields kept from an earlier Read are written after the known ones.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a chest sale list. Field 1 is a repeated entry message, and every other field number
    /// goes to extension data. The same create-on-first-field and never-return-null pattern as the
    /// entry reader applies.
    /// </summary>
    private static global::Protocol.ST_ChestSell_PB Read(global::Protocol.ST_ChestSell_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        while((num = source.ReadFieldHeader()) > 0){
            if(num == 1){
                if(instance == null){
                    instance = new global::Protocol.ST_ChestSell_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::System.Collections.Generic.List<global::Protocol.ST_ChestSellEntry_PB> list;
                list = instance.List;
                if(list == null){
                    list = new global::System.Collections.Generic.List<global::Protocol.ST_ChestSellEntry_PB>();
                }
                // source.FieldNumber is the number of the header just read. TryReadFieldHeader
                // below only consumes the next header if it carries that same number.
                int fieldNumber = source.FieldNumber;
                // The do-while reads one entry per iteration while consecutive headers repeat
                // field 1. A header with a different number, or the end of the message, ends the
                // inner loop. The outer loop then dispatches that header normally.
                do{
                    global::System.Collections.Generic.List<global::Protocol.ST_ChestSellEntry_PB> obj3 = list;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // A null instance is passed, so every element is a fresh entry object. Two
                    // entries never merge into one.
                    obj3.Add(Read((global::Protocol.ST_ChestSellEntry_PB)null, source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                while(source.TryReadFieldHeader(fieldNumber));
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_ChestSell_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Unknown field numbers are kept as extension data on the list object.
                source.AppendExtensionData(instance);
            }
        }
        // A message with no fields still produces a new, empty list object.
        if(instance == null){
            instance = new global::Protocol.ST_ChestSell_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes one gold sale entry. GoldCount is always written as field 1. Price is written as
    /// nested field 2 only when set. For example, GoldCount 5 with no Price encodes as 08 05.
    /// </summary>
    private static void Write(global::Protocol.ST_GoldSellEntry_PB instance, global::ProtoBuf.ProtoWriter dest){
        if(instance.GetType() != typeof(global::Protocol.ST_GoldSellEntry_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_GoldSellEntry_PB), instance.GetType());
        }
        int gOLD;
        gOLD = instance.GoldCount;
        // GoldCount is written even when it is 0, so readers always see field 1.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(gOLD, dest);
        // Leaving out a null Price means a reader keeps whatever Price its instance already has,
        // or its default.
        if(instance.Price != null){
            global::Protocol.ST_Vector3Int_PB item2;
            item2 = instance.Price;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item2, dest);
            Write(item2, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // Extension data from an earlier Read is appended after the known fields.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a gold sale entry. Field 1 goes to GoldCount and field 2 is merged into Price. The
    /// loop, lazy creation and extension-data handling match the chest entry reader.
    /// </summary>
    private static global::Protocol.ST_GoldSellEntry_PB Read(global::Protocol.ST_GoldSellEntry_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        while((num = source.ReadFieldHeader()) > 0){
            if(num != 1){
                if(num == 2){
                    if(instance == null){
                        instance = new global::Protocol.ST_GoldSellEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Protocol.ST_GoldSellEntry_PB newInstance = instance;
                    // The current Price is passed to the nested Read, so a repeated field 2 merges
                    // into the same object.
                    global::Protocol.ST_Vector3Int_PB field = instance.Price;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    field = Read(field, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if(field != null){
                        newInstance.Price = field;
                    }
                }
                else{
                    if(instance == null){
                        instance = new global::Protocol.ST_GoldSellEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.AppendExtensionData(instance);
                }
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_GoldSellEntry_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // A later field 1 overwrites an earlier one.
                instance.GoldCount = source.ReadInt32();
            }
        }
        // An empty message gives a default entry instead of null.
        if(instance == null){
            instance = new global::Protocol.ST_GoldSellEntry_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes the gold sale list as repeated field 1. It has the same encoding as the chest list:
    /// one header, length prefix and nested entry for each element.
    /// </summary>
    private static void Write(global::Protocol.ST_GoldSell_PB instance, global::ProtoBuf.ProtoWriter dest){
        if(instance.GetType() != typeof(global::Protocol.ST_GoldSell_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_GoldSell_PB), instance.GetType());
        }
        // A null List writes nothing, and a reader then sees a list message with no entries.
        global::System.Collections.Generic.List<global::Protocol.ST_GoldSellEntry_PB> List = instance.List;
        if(List != null){
            global::System.Collections.Generic.List<global::Protocol.ST_GoldSellEntry_PB>.Enumerator enumerator = List.GetEnumerator();
            try{
                while(enumerator.MoveNext()){
                    global::Protocol.ST_GoldSellEntry_PB item2 = enumerator.Current;
                    // Header byte 0x0A again, field 1 length-delimited, once per element.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item2, dest);
                    Write(item2, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally{
                ((global::System.IDisposable)enumerator).Dispose();
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads the gold sale list. Consecutive field-1 headers are consumed in the inner do-while,
    /// and other numbers become extension data.
    /// </summary>
    private static global::Protocol.ST_GoldSell_PB Read(global::Protocol.ST_GoldSell_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        while((num = source.ReadFieldHeader()) > 0){
            if(num == 1){
                if(instance == null){
                    instance = new global::Protocol.ST_GoldSell_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::System.Collections.Generic.List<global::Protocol.ST_GoldSellEntry_PB> list;
                list = instance.List;
                if(list == null){
                    list = new global::System.Collections.Generic.List<global::Protocol.ST_GoldSellEntry_PB>();
                }
                // Remembers field 1 so TryReadFieldHeader only continues while the next header
                // repeats it.
                int fieldNumber = source.FieldNumber;
                do{
                    global::System.Collections.Generic.List<global::Protocol.ST_GoldSellEntry_PB> obj3 = list;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Each element gets its own new entry object from the entry reader.
                    obj3.Add(Read((global::Protocol.ST_GoldSellEntry_PB)null, source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                while(source.TryReadFieldHeader(fieldNumber));
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_GoldSell_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Non-list fields are kept as extension data on the list object.
                source.AppendExtensionData(instance);
            }
        }
        if(instance == null){
            instance = new global::Protocol.ST_GoldSell_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a player honor ranking row as fields 1 to 10 in ascending order. UID, Honor, Level,
    /// Rank and DiffRank are always written. Name is written only when non-null, and AllianceName
    /// only when non-null and non-empty. ClanID, Exp and AllianceIcon are written only when
    /// non-zero.
    /// </summary>
    private static void Write(global::Protocol.ST_HonorRankEntry_PB instance, global::ProtoBuf.ProtoWriter dest){
        if(instance.GetType() != typeof(global::Protocol.ST_HonorRankEntry_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_HonorRankEntry_PB), instance.GetType());
        }
        int uID;
        uID = instance.UID;
        // UID is written even when 0. A reader therefore always gets field 1 for a row from this
        // writer.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(uID, dest);
        // A null Name is left out entirely, while an empty Name is still written as a zero-length
        // string.
        if(instance.Name != null){
            string name;
            name = instance.Name;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(name, dest);
        }
        // ClanID 0 is skipped. The reader then leaves ClanID at whatever its new instance starts
        // with.
        if(instance.ClanID != 0){
            int clanID;
            clanID = instance.ClanID;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(clanID, dest);
        }
        int honor;
        honor = instance.Honor;
        // Honor is always written. Values 0 to 127 take one byte after the header byte 0x20.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(honor, dest);
        int level;
        level = instance.Level;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(level, dest);
        int rank;
        rank = instance.Rank;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(rank, dest);
        int diffRank;
        diffRank = instance.DiffRank;
        // DiffRank can be negative. A negative int32 is written as a sign-extended varint, so for
        // example -3 takes ten bytes after the header byte 0x38.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(diffRank, dest);
        // Unlike Name, both null and empty AllianceName are skipped, so "" never reaches the wire
        // for field 8.
        if(instance.AllianceName != null && instance.AllianceName != ""){
            string allianceName;
            allianceName = instance.AllianceName;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(allianceName, dest);
        }
        // Exp 0 is omitted, saving two bytes per row.
        if(instance.Exp != 0){
            int exp;
            exp = instance.Exp;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(exp, dest);
        }
        // AllianceIcon 0 is omitted. A reader that sees no field 10 keeps its instance's starting
        // value.
        if(instance.AllianceIcon != 0){
            int allianceIcon;
            allianceIcon = instance.AllianceIcon;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(allianceIcon, dest);
        }
        // Extension data kept from an earlier Read is written last.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a player honor ranking row. The nested if chain maps field numbers 1 to 10 onto UID,
    /// Name, ClanID, Honor, Level, Rank, DiffRank, AllianceName, Exp and AllianceIcon. Any other
    /// number becomes extension data.
    /// </summary>
    private static global::Protocol.ST_HonorRankEntry_PB Read(global::Protocol.ST_HonorRankEntry_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        // Fields may come in any order. The nested ifs test the number from 1 upward, so field 10
        // passes nine comparisons before it is handled.
        while((num = source.ReadFieldHeader()) > 0){
            if(num != 1){
                if(num != 2){
                    if(num != 3){
                        if(num != 4){
                            if(num != 5){
                                if(num != 6){
                                    if(num != 7){
                                        if(num != 8){
                                            if(num != 9){
                                                // Field 10 is the last known number. Anything past
                                                // it falls to the extension-data branch below.
                                                if(num == 10){
                                                    if(instance == null){
                                                        instance = new global::Protocol.ST_HonorRankEntry_PB();
                                                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                                    }
                                                    instance.AllianceIcon = source.ReadInt32();
                                                }
                                                else{
                                                    if(instance == null){
                                                        instance = new global::Protocol.ST_HonorRankEntry_PB();
                                                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                                    }
                                                    // Unknown fields, for example 11 or higher, are kept
                                                    // so a later Write can emit them again.
                                                    source.AppendExtensionData(instance);
                                                }
                                            }
                                            else{
                                                if(instance == null){
                                                    instance = new global::Protocol.ST_HonorRankEntry_PB();
                                                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                                }
                                                // Exp is only present on the wire when the writer
                                                // had a non-zero value.
                                                instance.Exp = source.ReadInt32();
                                            }
                                        }
                                        else{
                                            if(instance == null){
                                                instance = new global::Protocol.ST_HonorRankEntry_PB();
                                                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                            }
                                            global::Protocol.ST_HonorRankEntry_PB newInstance = instance;
                                            // AllianceName is read as a length-delimited UTF-8
                                            // string. It is assigned only when non-null, so an
                                            // existing value is not cleared.
                                            string field = source.ReadString();
                                            if(field != null){
                                                newInstance.AllianceName = field;
                                            }
                                        }
                                    }
                                    else{
                                        if(instance == null){
                                            instance = new global::Protocol.ST_HonorRankEntry_PB();
                                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                        }
                                        // DiffRank is read as a varint int32, so the ten-byte form
                                        // of a negative value comes back as the original negative
                                        // number.
                                        instance.DiffRank = source.ReadInt32();
                                    }
                                }
                                else{
                                    if(instance == null){
                                        instance = new global::Protocol.ST_HonorRankEntry_PB();
                                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                    }
                                    instance.Rank = source.ReadInt32();
                                }
                            }
                            else{
                                if(instance == null){
                                    instance = new global::Protocol.ST_HonorRankEntry_PB();
                                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                }
                                instance.Level = source.ReadInt32();
                            }
                        }
                        else{
                            if(instance == null){
                                instance = new global::Protocol.ST_HonorRankEntry_PB();
                                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            instance.Honor = source.ReadInt32();
                        }
                    }
                    else{
                        if(instance == null){
                            instance = new global::Protocol.ST_HonorRankEntry_PB();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 3 is only present when the writer's ClanID was non-zero.
                        instance.ClanID = source.ReadInt32();
                    }
                }
                else{
                    if(instance == null){
                        instance = new global::Protocol.ST_HonorRankEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Protocol.ST_HonorRankEntry_PB newInstance2 = instance;
                    // Name follows the same rule as AllianceName: it is assigned only when a
                    // non-null string comes back.
                    string field2 = source.ReadString();
                    if(field2 != null){
                        newInstance2.Name = field2;
                    }
                }
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_HonorRankEntry_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // A repeated field 1 overwrites UID with the later value.
                instance.UID = source.ReadInt32();
            }
        }
        // A row with no fields still returns a new default instance.
        if(instance == null){
            instance = new global::Protocol.ST_HonorRankEntry_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes clan ranking data. ServerID is field 1 when non-zero, and each RankList entry is
    /// written as repeated nested field 2.
    /// </summary>
    private static void Write(global::Protocol.ST_ClanRankData_PB instance, global::ProtoBuf.ProtoWriter dest){
        if(instance.GetType() != typeof(global::Protocol.ST_ClanRankData_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_ClanRankData_PB), instance.GetType());
        }
        // ServerID 0 is omitted, so a reader keeps its starting value for it.
        if(instance.ServerID != 0){
            int serverID;
            serverID = instance.ServerID;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(serverID, dest);
        }
        // A null RankList writes no field-2 entries.
        global::System.Collections.Generic.List<global::Protocol.ST_ClanRankEntry_PB> RankList = instance.RankList;
        if(RankList != null){
            global::System.Collections.Generic.List<global::Protocol.ST_ClanRankEntry_PB>.Enumerator enumerator = RankList.GetEnumerator();
            try{
                while(enumerator.MoveNext()){
                    global::Protocol.ST_ClanRankEntry_PB item2 = enumerator.Current;
                    // Header byte (2 << 3) | 2 = 0x12, once per clan entry.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item2, dest);
                    Write(item2, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally{
                ((global::System.IDisposable)enumerator).Dispose();
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads clan ranking data. Field 1 goes to ServerID, field 2 holds repeated clan entries, and
    /// other numbers become extension data.
    /// </summary>
    private static global::Protocol.ST_ClanRankData_PB Read(global::Protocol.ST_ClanRankData_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        while((num = source.ReadFieldHeader()) > 0){
            if(num != 1){
                if(num == 2){
                    if(instance == null){
                        instance = new global::Protocol.ST_ClanRankData_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::System.Collections.Generic.List<global::Protocol.ST_ClanRankEntry_PB> list;
                    list = instance.RankList;
                    if(list == null){
                        list = new global::System.Collections.Generic.List<global::Protocol.ST_ClanRankEntry_PB>();
                    }
                    // Keeps field 2 so the inner loop only continues while consecutive headers
                    // repeat it.
                    int fieldNumber = source.FieldNumber;
                    do{
                        global::System.Collections.Generic.List<global::Protocol.ST_ClanRankEntry_PB> obj3 = list;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each clan entry is read into a fresh object by the clan entry reader
                        // below.
                        obj3.Add(Read((global::Protocol.ST_ClanRankEntry_PB)null, source));
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    while(source.TryReadFieldHeader(fieldNumber));
                }
                else{
                    if(instance == null){
                        instance = new global::Protocol.ST_ClanRankData_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Unknown fields are kept on the ranking data object.
                    source.AppendExtensionData(instance);
                }
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_ClanRankData_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 1 comes from the optional ServerID the writer emits when non-zero.
                instance.ServerID = source.ReadInt32();
            }
        }
        // An empty message gives a default object instead of null.
        if(instance == null){
            instance = new global::Protocol.ST_ClanRankData_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes one clan ranking row. ClanID, Honor, Rank and DiffRank go in fields 1 to 4, each
    /// written even when 0, followed by extension data.
    /// </summary>
    private static void Write(global::Protocol.ST_ClanRankEntry_PB instance, global::ProtoBuf.ProtoWriter dest){
        if(instance.GetType() != typeof(global::Protocol.ST_ClanRankEntry_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_ClanRankEntry_PB), instance.GetType());
        }
        int clanID;
        clanID = instance.ClanID;
        // ClanID is written unconditionally here, unlike in the player row writer where 0 is
        // skipped.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(clanID, dest);
        int honor;
        honor = instance.Honor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(honor, dest);
        int rank;
        rank = instance.Rank;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(rank, dest);
        int diffRank;
        diffRank = instance.DiffRank;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        // A negative DiffRank again costs ten varint bytes.
        global::ProtoBuf.ProtoWriter.WriteInt32(diffRank, dest);
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads one clan ranking row, mapping fields 1 to 4 onto ClanID, Honor, Rank and DiffRank. Any
    /// other field number becomes extension data.
    /// </summary>
    private static global::Protocol.ST_ClanRankEntry_PB Read(global::Protocol.ST_ClanRankEntry_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        // The loop ends when the reader reaches the end of the sub-item that the list reader
        // opened for this row.
        while((num = source.ReadFieldHeader()) > 0){
            if(num != 1){
                if(num != 2){
                    if(num != 3){
                        if(num == 4){
                            if(instance == null){
                                instance = new global::Protocol.ST_ClanRankEntry_PB();
                                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            instance.DiffRank = source.ReadInt32();
                        }
                        else{
                            if(instance == null){
                                instance = new global::Protocol.ST_ClanRankEntry_PB();
                                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            // Field numbers above 4 are kept as extension data.
                            source.AppendExtensionData(instance);
                        }
                    }
                    else{
                        if(instance == null){
                            instance = new global::Protocol.ST_ClanRankEntry_PB();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.Rank = source.ReadInt32();
                    }
                }
                else{
                    if(instance == null){
                        instance = new global::Protocol.ST_ClanRankEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.Honor = source.ReadInt32();
                }
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_ClanRankEntry_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 1 is checked first, so ClanID needs the fewest comparisons.
                instance.ClanID = source.ReadInt32();
            }
        }
        // A zero-length row still yields a default clan entry.
        if(instance == null){
            instance = new global::Protocol.ST_ClanRankEntry_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes player honor info. UID, Honor and Level are always written, as fields 1, 4 and 5.
    /// Name and AllianceName are written as fields 2 and 3 only when non-null.
    /// </summary>
    private static void Write(global::Protocol.ST_HonorInfoEntry_PB instance, global::ProtoBuf.ProtoWriter dest){
        if(instance.GetType() != typeof(global::Protocol.ST_HonorInfoEntry_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_HonorInfoEntry_PB), instance.GetType());
        }
        int uID;
        uID = instance.UID;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(uID, dest);
        // A null Name is skipped, but an empty string is written.
        if(instance.Name != null){
            string name;
            name = instance.Name;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(name, dest);
        }
        // Only null is checked here, so an empty AllianceName is written as a zero-length field 3.
        // The honor rank row writer skips the empty string instead.
        if(instance.AllianceName != null){
            string allianceName;
            allianceName = instance.AllianceName;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(allianceName, dest);
        }
        // Honor and Level follow the strings, so fields go out in ascending order 1 to 5.
        int honor;
        honor = instance.Honor;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(honor, dest);
        int level;
        level = instance.Level;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(level, dest);
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads player honor info. Fields 1 to 5 go to UID, Name, AllianceName, Honor and Level, and
    /// any other number becomes extension data.
    /// </summary>
    private static global::Protocol.ST_HonorInfoEntry_PB Read(global::Protocol.ST_HonorInfoEntry_PB instance, global::ProtoBuf.ProtoReader source){
        int num;
        while((num = source.ReadFieldHeader()) > 0){
            if(num != 1){
                if(num != 2){
                    if(num != 3){
                        if(num != 4){
                            if(num == 5){
                                if(instance == null){
                                    instance = new global::Protocol.ST_HonorInfoEntry_PB();
                                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                }
                                instance.Level = source.ReadInt32();
                            }
                            else{
                                if(instance == null){
                                    instance = new global::Protocol.ST_HonorInfoEntry_PB();
                                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                                }
                                // Numbers other than 1 to 5 land in extension data.
                                source.AppendExtensionData(instance);
                            }
                        }
                        else{
                            if(instance == null){
                                instance = new global::Protocol.ST_HonorInfoEntry_PB();
                                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            instance.Honor = source.ReadInt32();
                        }
                    }
                    else{
                        if(instance == null){
                            instance = new global::Protocol.ST_HonorInfoEntry_PB();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        global::Protocol.ST_HonorInfoEntry_PB newInstance = instance;
                        // An empty AllianceName written as a zero-length field comes back as an
                        // empty string and is assigned, because it is not null.
                        string field = source.ReadString();
                        if(field != null){
                            newInstance.AllianceName = field;
                        }
                    }
                }
                else{
                    if(instance == null){
                        instance = new global::Protocol.ST_HonorInfoEntry_PB();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Protocol.ST_HonorInfoEntry_PB newInstance2 = instance;
                    string field2 = source.ReadString();
                    if(field2 != null){
                        newInstance2.Name = field2;
                    }
                }
            }
            else{
                if(instance == null){
                    instance = new global::Protocol.ST_HonorInfoEntry_PB();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.UID = source.ReadInt32();
            }
        }
        // If no fields were present, a new default instance is returned.
        if(instance == null){
            instance = new global::Protocol.ST_HonorInfoEntry_PB();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes tournament basic info. State is always written as field 1 and StateLeftTime as field
    /// 2, followed by extension data.
    /// </summary>
    private static void Write(global::Protocol.ST_TournamentBasicInfo_PB instance, global::ProtoBuf.ProtoWriter dest){
        if(instance.GetType() != typeof(global::Protocol.ST_TournamentBasicInfo_PB)){
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_TournamentBasicInfo_PB), instance.GetType());
        }
        int state;
        // State is written even when 0. State 2, for example, encodes as 08 02.
        state = instance.State;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(state, dest);
        int stateLeftTime;
        stateLeftTime = instance.StateLeftTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(stateLeftTime, dest);
        // Unknown fields kept on the instance from an earlier Read are written after
        // StateLeftTime.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }
}
