public sealed partial class GamePBSerializer : ProtoBuf.Meta.TypeModel {
    
    /// <summary>
    /// Fills a ST_ClanEventEntry_PB from the reader one field at a time until ReadFieldHeader
    /// returns 0, which marks the end of the message or of the enclosing sub-item. The caller may
    /// pass a null instance. In that case an object is created when the first field arrives, and
    /// NoteObject registers it with the reader straight after construction. A scalar field that
    /// appears twice is simply assigned twice, so the last value on the wire wins.
    /// </summary>
    private static global::Protocol.ST_ClanEventEntry_PB Read(global::Protocol.ST_ClanEventEntry_PB instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            // Field 1 is a plain varint. Its header byte is (1 << 3) | 0 = 8, so an EventID of 300
            // arrives as 08 AC 02.
            if ((num == 1)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ClanEventEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // ReadInt32 takes the varint and keeps its low 32 bits. A negative value therefore
                // comes back intact even though the sender sign-extended it to ten bytes.
                instance.EventID = source.ReadInt32();
                continue;
            }
            if ((num == 2)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ClanEventEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.Type = source.ReadInt32();
                continue;
            }
            if ((num == 3)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ClanEventEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.SourceUID = source.ReadInt32();
                continue;
            }
            if ((num == 4)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ClanEventEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_ClanEventEntry_PB local = instance;
                // The string is assigned only when ReadString gives a non-null value. Otherwise
                // Para keeps whatever it held before this field was read.
                string value = source.ReadString();
                if ((value != null)) {
                    local.Para = value;
                }
                continue;
            }
            if ((num == 5)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ClanEventEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 5 is a repeated int. The branch below accepts both the packed encoding and
                // the one-header-per-value encoding.
                System.Collections.Generic.List<int> list = instance.TargetUIDList;
                if ((list == null)) {
                    list = new System.Collections.Generic.List<int>();
                }
                // Unpacked form: every value has its own header. TryReadFieldHeader consumes the
                // next header only if it repeats fieldNum, so a run of consecutive field-5 values
                // is read here in one pass. Any other field number is left for the outer loop.
                if ((source.WireType != ProtoBuf.WireType.String)) {
                    int fieldNum = source.FieldNumber;
                    do {
                        list.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(fieldNum));
                }
                else {
                    // Packed form: one length-delimited block of varints under header 42 ((5 << 3)
                    // | 2). For example, the values 1 and 2 arrive as 2A 02 01 02. HasSubValue
                    // stays true until the block's length is used up, and EndSubItem closes the
                    // block before the outer loop continues.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    for (; ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source); ) {
                        list.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                continue;
            }
            if ((num == 6)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ClanEventEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.TimeStamp = source.ReadInt32();
                continue;
            }
            if ((num == 7)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ClanEventEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 7 is a repeated nested message. Each element is length-prefixed on its
                // own, so the loop reads one complete element per pass.
                System.Collections.Generic.List<global::Protocol.ST_ClanEventTargetPara_PB> list = instance.TargetParaList;
                if ((list == null)) {
                    list = new System.Collections.Generic.List<global::Protocol.ST_ClanEventTargetPara_PB>();
                }
                int fieldNum = source.FieldNumber;
                do {
                    // StartSubItem limits the reader to this element's bytes. That lets the
                    // ST_ClanEventTargetPara_PB overload see its own end as ReadFieldHeader
                    // returning 0.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Passing default instead of an existing object makes the nested reader start
                    // from nothing for every element, so elements never share state.
                    global::Protocol.ST_ClanEventTargetPara_PB val = Read(default(global::Protocol.ST_ClanEventTargetPara_PB), source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    list.Add(val);
                }
                while (source.TryReadFieldHeader(fieldNum));
                continue;
            }
            // Any field number not listed above is stored as extension data on the instance
            // instead of being dropped. It can then be written back out later.
            if ((instance == null)) {
                instance = new global::Protocol.ST_ClanEventEntry_PB();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.AppendExtensionData(instance);
        }
        // Reached when the message had no fields at all. Creating the object here means the method
        // never returns null.
        if ((instance == null)) {
            instance = new global::Protocol.ST_ClanEventEntry_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    
    /// <summary>
    /// Writes a ST_MailAssetEntry_PB in field-number order, 1 through 9. Only the exact type is
    /// accepted: a subclass makes ThrowUnexpectedSubtype throw before any bytes are written.
    /// Integer fields are always emitted, even when zero. String fields are emitted only when
    /// non-null.
    /// </summary>
    private static void Write(global::Protocol.ST_MailAssetEntry_PB instance, ProtoBuf.ProtoWriter dest) {
        if ((instance.GetType() != typeof(global::Protocol.ST_MailAssetEntry_PB))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_MailAssetEntry_PB), instance.GetType());
        }
        // Int32 values are written as varints. A MailID of 300 becomes header 08 followed by AC
        // 02, and any negative value takes ten bytes because it is sign-extended to 64 bits.
        int num = instance.MailID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        int num2 = instance.SenderID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        string s = instance.SenderName;
        if ((s != null)) {
            // The header for string field 3 is (3 << 3) | 2 = 26. It is followed by the UTF-8 byte
            // length and then the bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        int num3 = instance.SendTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        s = instance.Title;
        if ((s != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        s = instance.Content;
        if ((s != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        // MailType is written unconditionally. A zero is therefore still present on the wire,
        // costing the two bytes 38 00.
        int num4 = instance.MailType;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        // Field 8 is written unpacked, with one header per ST_Vector3Int_PB element. A null list
        // and an empty list both produce nothing.
        System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB> list = instance.Accessory;
        if ((list != null)) {
            System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB>.Enumerator enumerator = list.GetEnumerator();
            try {
                for (; enumerator.MoveNext(); ) {
                    global::Protocol.ST_Vector3Int_PB val = enumerator.Current;
                    // The header uses WireType.String, which makes the nested element
                    // length-delimited. (8 << 3) | 2 = 66, that is 0x42.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
                    // StartSubItem and EndSubItem bracket the nested Write so the writer can emit
                    // the element's length prefix around its fields. They must stay paired in this
                    // order.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally {
                ((System.IDisposable)(enumerator)).Dispose();
            }
        }
        // ExtraData is the only string here that is skipped when empty as well as when null. On
        // the wire, an empty value and a missing value look identical, so Read will not assign it.
        s = instance.ExtraData;
        if (((s != null) 
                    && (s != ""))) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        // Fields kept as extension data by an earlier Read are appended after the known fields.
        // This lets unrecognised data survive a read-then-write round trip.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }
    
    /// <summary>
    /// Mirrors the Write above member for member for field numbers 1 to 9. It follows the same
    /// rules as the clan event reader: lazy creation with NoteObject, null strings ignored, unknown
    /// fields kept as extension data, and a non-null result.
    /// </summary>
    private static global::Protocol.ST_MailAssetEntry_PB Read(global::Protocol.ST_MailAssetEntry_PB instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            if ((num == 1)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Each occurrence of field 1 overwrites MailID. If a message carries it twice, the
                // second value wins.
                instance.MailID = source.ReadInt32();
                continue;
            }
            if ((num == 2)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.SenderID = source.ReadInt32();
                continue;
            }
            if ((num == 3)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_MailAssetEntry_PB local = instance;
                // A null result leaves SenderName untouched. A missing field 3 likewise keeps
                // whatever value the instance already had.
                string value = source.ReadString();
                if ((value != null)) {
                    local.SenderName = value;
                }
                continue;
            }
            if ((num == 4)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.SendTime = source.ReadInt32();
                continue;
            }
            if ((num == 5)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_MailAssetEntry_PB local2 = instance;
                string value2 = source.ReadString();
                if ((value2 != null)) {
                    local2.Title = value2;
                }
                continue;
            }
            if ((num == 6)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_MailAssetEntry_PB local3 = instance;
                string value3 = source.ReadString();
                if ((value3 != null)) {
                    local3.Content = value3;
                }
                continue;
            }
            if ((num == 7)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.MailType = source.ReadInt32();
                continue;
            }
            if ((num == 8)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 8 holds nested ST_Vector3Int_PB elements. The do-while reads the element
                // already announced by the outer header, then continues while the following header
                // is field 8 again.
                System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB> list = instance.Accessory;
                if ((list == null)) {
                    list = new System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB>();
                }
                // fieldNum is captured before the loop because TryReadFieldHeader compares each
                // subsequent header against it. Reading source.FieldNumber afterwards would see a
                // later field.
                int fieldNum = source.FieldNumber;
                do {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Each element is read through the ST_Vector3Int_PB overload inside its own
                    // sub-item. Passing default gives that overload no prior object to reuse.
                    global::Protocol.ST_Vector3Int_PB val = Read(default(global::Protocol.ST_Vector3Int_PB), source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    list.Add(val);
                }
                while (source.TryReadFieldHeader(fieldNum));
                continue;
            }
            if ((num == 9)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_MailAssetEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_MailAssetEntry_PB local4 = instance;
                // ExtraData is only written when non-empty. When it is absent here, the member
                // keeps the value it had on the instance that was passed in or freshly created.
                string value4 = source.ReadString();
                if ((value4 != null)) {
                    local4.ExtraData = value4;
                }
                continue;
            }
            // Unrecognised field numbers, including those added by a newer sender, are stored on
            // the instance and written back by AppendExtensionData in Write.
            if ((instance == null)) {
                instance = new global::Protocol.ST_MailAssetEntry_PB();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.AppendExtensionData(instance);
        }
        // An empty sub-item, such as a mail entry with no fields, still returns a fresh object
        // rather than null.
        if ((instance == null)) {
            instance = new global::Protocol.ST_MailAssetEntry_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a ST_ActivityRecordEntry_PB as fields 1 to 4, after the same exact-type check used
    /// for the mail entry. ActivityDBID and SystemTime are always written. The two lists contribute
    /// nothing when null or empty.
    /// </summary>
    private static void Write(global::Protocol.ST_ActivityRecordEntry_PB instance, ProtoBuf.ProtoWriter dest) {
        if ((instance.GetType() != typeof(global::Protocol.ST_ActivityRecordEntry_PB))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_ActivityRecordEntry_PB), instance.GetType());
        }
        int num = instance.ActivityDBID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        // ParameterList is written unpacked, one varint per element, each with header 16 ((2 << 3)
        // | 0). The list [5, 7] therefore becomes 10 05 10 07.
        System.Collections.Generic.List<int> list = instance.ParameterList;
        if ((list != null)) {
            System.Collections.Generic.List<int>.Enumerator enumerator = list.GetEnumerator();
            try {
                for (; enumerator.MoveNext(); ) {
                    int num2 = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
                }
            }
            finally {
                ((System.IDisposable)(enumerator)).Dispose();
            }
        }
        // SystemTime is the only 64-bit field in this file. It is written with WriteInt64, so
        // values beyond the int32 range round-trip through ReadInt64.
        long num3 = instance.SystemTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num3, dest);
        // FinishState elements are nested messages under header 34 ((4 << 3) | 2). Each is wrapped
        // in its own sub-item so it carries its own length prefix.
        System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB> list2 = instance.FinishState;
        if ((list2 != null)) {
            System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB>.Enumerator enumerator2 = list2.GetEnumerator();
            try {
                for (; enumerator2.MoveNext(); ) {
                    global::Protocol.ST_Vector3Int_PB val = enumerator2.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally {
                ((System.IDisposable)(enumerator2)).Dispose();
            }
        }
        // Extension data captured on read is emitted last, after field 4.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a ST_ActivityRecordEntry_PB following the same loop as the other readers.
    /// ParameterList is accepted in packed form as well as in the unpacked form that Write above
    /// produces, so a sender that packs repeated ints is still understood.
    /// </summary>
    private static global::Protocol.ST_ActivityRecordEntry_PB Read(global::Protocol.ST_ActivityRecordEntry_PB instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            if ((num == 1)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityRecordEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.ActivityDBID = source.ReadInt32();
                continue;
            }
            if ((num == 2)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityRecordEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 2 may arrive several times, unpacked, or once as a packed block. Both
                // paths below append values in wire order.
                System.Collections.Generic.List<int> list = instance.ParameterList;
                if ((list == null)) {
                    list = new System.Collections.Generic.List<int>();
                }
                // A wire type other than String means one header per value. The do-while then
                // gathers every consecutive field-2 value.
                if ((source.WireType != ProtoBuf.WireType.String)) {
                    int fieldNum = source.FieldNumber;
                    do {
                        list.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(fieldNum));
                }
                else {
                    // Packed block: header 18 ((2 << 3) | 2), then a length, then varints. [5, 7]
                    // packed arrives as 12 02 05 07.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    for (; ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source); ) {
                        list.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                continue;
            }
            if ((num == 3)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityRecordEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // ReadInt64 matches the WriteInt64 used for field 3. If the value were read with
                // ReadInt32, its high bits would be lost.
                instance.SystemTime = source.ReadInt64();
                continue;
            }
            if ((num == 4)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityRecordEntry_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 4 is read one nested element per header, continuing while the next header
                // is field 4 again.
                System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB> list2 = instance.FinishState;
                if ((list2 == null)) {
                    list2 = new System.Collections.Generic.List<global::Protocol.ST_Vector3Int_PB>();
                }
                int fieldNum = source.FieldNumber;
                do {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Each FinishState element is decoded by the ST_Vector3Int_PB overload inside
                    // its own length-limited sub-item.
                    global::Protocol.ST_Vector3Int_PB val = Read(default(global::Protocol.ST_Vector3Int_PB), source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    list2.Add(val);
                }
                while (source.TryReadFieldHeader(fieldNum));
                continue;
            }
            // Unknown fields are kept on the instance instead of causing an error.
            if ((instance == null)) {
                instance = new global::Protocol.ST_ActivityRecordEntry_PB();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.AppendExtensionData(instance);
        }
        // Guarantees a non-null result for an empty message.
        if ((instance == null)) {
            instance = new global::Protocol.ST_ActivityRecordEntry_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a ST_ActivityConfigInfo_PB as fields 1 to 16 in order. The nine int and bool scalars
    /// are always present, the four strings appear only when non-null, and the three lists are
    /// written unpacked with one header per element. The exact-type check again rejects subclasses
    /// before any output.
    /// </summary>
    private static void Write(global::Protocol.ST_ActivityConfigInfo_PB instance, ProtoBuf.ProtoWriter dest) {
        if ((instance.GetType() != typeof(global::Protocol.ST_ActivityConfigInfo_PB))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Protocol.ST_ActivityConfigInfo_PB), instance.GetType());
        }
        int num = instance.ActivityDBID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        int num2 = instance.ActivityType;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        int num3 = instance.Order;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        // IsOpen goes out as a varint 0 or 1 under header 32 ((4 << 3) | 0). A false value is
        // still written, as 20 00.
        bool flag = instance.IsOpen;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
        string s = instance.Icon;
        if ((s != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        s = instance.Name;
        if ((s != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        s = instance.Abstract;
        if ((s != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        s = instance.Descript;
        if ((s != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(s, dest);
        }
        // BeginTime, EndTime and LeftTime are written in this order as int32 varints. Header bytes
        // here run from (9 << 3) = 72 up to (11 << 3) = 88.
        int num4 = instance.BeginTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        int num5 = instance.EndTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num5, dest);
        int num6 = instance.LeftTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num6, dest);
        int num7 = instance.TempID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num7, dest);
        // Field 13 is the last scalar. Its header, 104 ((13 << 3) | 0), still fits in one byte.
        int num8 = instance.SkipID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num8, dest);
        // Total is written unpacked under header 112 ((14 << 3) | 0), so [1, 2] becomes 70 01 70
        // 02. Read also accepts the packed form.
        System.Collections.Generic.List<int> list = instance.Total;
        if ((list != null)) {
            System.Collections.Generic.List<int>.Enumerator enumerator = list.GetEnumerator();
            try {
                for (; enumerator.MoveNext(); ) {
                    int num9 = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(num9, dest);
                }
            }
            finally {
                ((System.IDisposable)(enumerator)).Dispose();
            }
        }
        // Each SubTitleList entry gets its own field-15 header, 122 ((15 << 3) | 2). Order in the
        // list is preserved on the wire.
        System.Collections.Generic.List<string> list2 = instance.SubTitleList;
        if ((list2 != null)) {
            System.Collections.Generic.List<string>.Enumerator enumerator2 = list2.GetEnumerator();
            try {
                for (; enumerator2.MoveNext(); ) {
                    string value = enumerator2.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(value, dest);
                }
            }
            finally {
                ((System.IDisposable)(enumerator2)).Dispose();
            }
        }
        // RewardList uses field 16. Its header value, 130 ((16 << 3) | 2), exceeds 127, so the
        // header takes two varint bytes, 82 01.
        System.Collections.Generic.List<string> list3 = instance.RewardList;
        if ((list3 != null)) {
            System.Collections.Generic.List<string>.Enumerator enumerator3 = list3.GetEnumerator();
            try {
                for (; enumerator3.MoveNext(); ) {
                    string value2 = enumerator3.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(value2, dest);
                }
            }
            finally {
                ((System.IDisposable)(enumerator3)).Dispose();
            }
        }
        // Fields held as extension data are written after field 16.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }
    
    /// <summary>
    /// Reads a ST_ActivityConfigInfo_PB. It uses the same lazy creation, null-string and
    /// extension-data rules as the readers above, and field numbers 1 to 16 match the Write before
    /// it.
    /// </summary>
    private static global::Protocol.ST_ActivityConfigInfo_PB Read(global::Protocol.ST_ActivityConfigInfo_PB instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            if ((num == 1)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.ActivityDBID = source.ReadInt32();
                continue;
            }
            if ((num == 2)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.ActivityType = source.ReadInt32();
                continue;
            }
            if ((num == 3)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.Order = source.ReadInt32();
                continue;
            }
            if ((num == 4)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // ReadBoolean decodes the varint written by WriteBoolean for field 4.
                instance.IsOpen = source.ReadBoolean();
                continue;
            }
            if ((num == 5)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_ActivityConfigInfo_PB local = instance;
                // Each of the four string fields, 5 to 8, is assigned only when ReadString returns
                // non-null. Absent or null strings keep the member's existing value.
                string value = source.ReadString();
                if ((value != null)) {
                    local.Icon = value;
                }
                continue;
            }
            if ((num == 6)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_ActivityConfigInfo_PB local2 = instance;
                string value2 = source.ReadString();
                if ((value2 != null)) {
                    local2.Name = value2;
                }
                continue;
            }
            if ((num == 7)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_ActivityConfigInfo_PB local3 = instance;
                string value3 = source.ReadString();
                if ((value3 != null)) {
                    local3.Abstract = value3;
                }
                continue;
            }
            if ((num == 8)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                global::Protocol.ST_ActivityConfigInfo_PB local4 = instance;
                string value4 = source.ReadString();
                if ((value4 != null)) {
                    local4.Descript = value4;
                }
                continue;
            }
            if ((num == 9)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // The time fields 9 to 11 are plain int32 varints. As with every scalar here, a
                // repeated occurrence overwrites the earlier one.
                instance.BeginTime = source.ReadInt32();
                continue;
            }
            if ((num == 10)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.EndTime = source.ReadInt32();
                continue;
            }
            if ((num == 11)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.LeftTime = source.ReadInt32();
                continue;
            }
            if ((num == 12)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.TempID = source.ReadInt32();
                continue;
            }
            if ((num == 13)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                instance.SkipID = source.ReadInt32();
                continue;
            }
            if ((num == 14)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Field 14 may be packed, with header 114 ((14 << 3) | 2) and one length for the
                // whole block, or it may repeat header 112 once per value. Both forms are handled
                // below.
                System.Collections.Generic.List<int> list = instance.Total;
                if ((list == null)) {
                    list = new System.Collections.Generic.List<int>();
                }
                if ((source.WireType != ProtoBuf.WireType.String)) {
                    int fieldNum = source.FieldNumber;
                    do {
                        list.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(fieldNum));
                }
                else {
                    // In the packed form, HasSubValue reads varints until the block length is
                    // exhausted, and EndSubItem then returns to the enclosing message.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    for (; ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source); ) {
                        list.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                continue;
            }
            if ((num == 15)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Strings cannot be packed, so fields 15 and 16 only need the
                // one-header-per-element loop.
                System.Collections.Generic.List<string> list2 = instance.SubTitleList;
                if ((list2 == null)) {
                    list2 = new System.Collections.Generic.List<string>();
                }
                // The loop takes the string announced by the outer header first, then keeps
                // reading while the next header is field 15 again.
                int fieldNum = source.FieldNumber;
                do {
                    list2.Add(source.ReadString());
                }
                while (source.TryReadFieldHeader(fieldNum));
                continue;
            }
            if ((num == 16)) {
                if ((instance == null)) {
                    instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                    ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                System.Collections.Generic.List<string> list3 = instance.RewardList;
                if ((list3 == null)) {
                    list3 = new System.Collections.Generic.List<string>();
                }
                // Same run-reading for field 16. A different field number ends the run and returns
                // to the outer loop.
                int fieldNum = source.FieldNumber;
                do {
                    list3.Add(source.ReadString());
                }
                while (source.TryReadFieldHeader(fieldNum));
                continue;
            }
            // Field numbers above 16, or any not matched above, are kept as extension data on the
            // instance.
            if ((instance == null)) {
                instance = new global::Protocol.ST_ActivityConfigInfo_PB();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.AppendExtensionData(instance);
        }
        // Returns a new empty object when the message carried no fields, so callers never receive
        // null.
        if ((instance == null)) {
            instance = new global::Protocol.ST_ActivityConfigInfo_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
}
