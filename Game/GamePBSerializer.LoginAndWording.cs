public sealed partial class GamePBSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes one wording parameter. The ST_Wording_PB writer calls it for each list element
    /// between StartSubItem and EndSubItem, so its bytes end up inside a length-prefixed block.
    /// </summary>
    private static void Write(Protocol.ST_WordingParam_PB obj, ProtoBuf.ProtoWriter dest)
    {
        // The runtime type must match exactly. A subclass instance raises an error here instead of
        // being written with only this type's fields.
        if(obj.GetType() != typeof(Protocol.ST_WordingParam_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_WordingParam_PB), obj.GetType());
        uint Type = obj.Type;
        // Type is written even when it is zero. Field 1 with wire type Variant gives the header
        // byte 0x08, so a Type of 3 goes out as the two bytes 08 03.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteUInt32(Type, dest);
        string ParamStr = obj.ParamStr;
        // ParamStr is written only when it is neither null nor empty. Both of those cases leave
        // field 2 out, so the wire cannot distinguish null from "", and a reader keeps whatever
        // value its instance already held.
        if(ParamStr == null)
        {
        }
        else if(ParamStr != "")
        {
            // Field 2 with the length-delimited wire type has header 0x12, followed by the UTF-8
            // byte count and the bytes. For example, "ab" becomes 12 02 61 62.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(ParamStr, dest);
        }
        else
        {
        }
        // Writes back any unrecognised fields that the reader stored on this object earlier. This
        // means a message that is read and then written again keeps fields this code does not
        // handle.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Fills obj when one is passed in; otherwise it creates an instance lazily when the first
    /// field arrives. The list reader in ST_Wording_PB passes null to get a fresh element.
    /// </summary>
    private static Protocol.ST_WordingParam_PB Read(Protocol.ST_WordingParam_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        // ReadFieldHeader returns a positive field number while data remains. It returns 0 at the
        // end of the input or, inside a sub-item, at the end of the nested length, and that ends
        // the loop.
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                // The instance is created only once a field actually arrives. It is then
                // registered with NoteObject so the reader can track it. Every branch below
                // repeats this guard because any field may come first.
                if(obj == null)
                {
                    Protocol.ST_WordingParam_PB obj1 = new Protocol.ST_WordingParam_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                // ReadUInt32 decodes according to the wire type carried by the header it just
                // read, so field 1 is accepted as either a varint or a fixed-size value.
                obj.Type = source.ReadUInt32();
                // The continue skips the extension fallback at the bottom, so only fields that
                // match no branch are stored as extension data.
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.ST_WordingParam_PB obj2 = new Protocol.ST_WordingParam_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                    obj = obj2;
                }
                Protocol.ST_WordingParam_PB obj3 = obj;
                string str = source.ReadString();
                if(str != null)
                    obj3.ParamStr = str;
                else
                {
                }
                continue;
            }
            // A field other than 1 or 2 ends up here. For example, a field 7 from a sender with a
            // larger schema is kept as extension data rather than being dropped or causing an
            // error.
            if(obj == null)
            {
                Protocol.ST_WordingParam_PB obj4 = new Protocol.ST_WordingParam_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
                obj = obj4;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        // An empty message never enters the loop, yet this block still returns a new, registered
        // instance. As a result the method never returns null.
        if(obj == null)
        {
            Protocol.ST_WordingParam_PB obj5 = new Protocol.ST_WordingParam_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj5, source);
            obj = obj5;
        }
        return obj;
    }

    /// <summary>
    /// Writes a wording entry as three fields: a numeric template id (field 1), a template string
    /// (field 2) and a repeated list of nested parameter messages (field 3).
    /// </summary>
    private static void Write(Protocol.ST_Wording_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.ST_Wording_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_Wording_PB), obj.GetType());
        uint WordTempID = obj.WordTempID;
        // A WordTempID of 0 is treated as not set and nothing is written. ST_WordingParam_PB.Type,
        // by contrast, is written even when it is 0.
        if(WordTempID != 0U)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteUInt32(WordTempID, dest);
        }
        else
        {
        }
        string WordTemp = obj.WordTemp;
        // Uses the same rule as ParamStr: null and empty both omit field 2.
        if(WordTemp == null)
        {
        }
        else if(WordTemp != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(WordTemp, dest);
        }
        else
        {
        }
        System.Collections.Generic.List<Protocol.ST_WordingParam_PB> Params = obj.Params;
        // A null list writes nothing. An empty list also writes nothing because the loop has no
        // items, so on the wire the two cases look identical.
        if(Params == null)
        {
        }
        else
        {
            using(System.Collections.Generic.List<Protocol.ST_WordingParam_PB>.Enumerator enumerator = Params.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    Protocol.ST_WordingParam_PB obj1 = enumerator.Current;
                    // Each element repeats field 3 as its own length-delimited record with header
                    // 0x1A. The list is not packed, so three parameters produce three separate
                    // 0x1A blocks.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves space for the length prefix, and EndSubItem fills it
                    // in after the nested writer finishes. The three calls must stay paired and in
                    // this order, or the prefix will not match the nested bytes.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)obj1, dest);
                    Write(obj1, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads a wording entry. Fields 1 and 2 overwrite the current values, while each field-3
    /// record adds one more element to the parameter list.
    /// </summary>
    private static Protocol.ST_Wording_PB Read(Protocol.ST_Wording_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.ST_Wording_PB obj1 = new Protocol.ST_Wording_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                obj.WordTempID = source.ReadUInt32();
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.ST_Wording_PB obj2 = new Protocol.ST_Wording_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                    obj = obj2;
                }
                Protocol.ST_Wording_PB obj3 = obj;
                string str = source.ReadString();
                if(str != null)
                    obj3.WordTemp = str;
                else
                {
                }
                continue;
            }
            if(num1 != 3)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.ST_Wording_PB obj4 = new Protocol.ST_Wording_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
                    obj = obj4;
                }
                // Elements are added to the list obtained from obj.Params.
                System.Collections.Generic.List<Protocol.ST_WordingParam_PB> Params = obj.Params;
                if(Params == null)
                    Params = new System.Collections.Generic.List<Protocol.ST_WordingParam_PB>();
                // Saves the current field number (3) so the inner loop can keep consuming
                // back-to-back repeats of that same field.
                int field = source.FieldNumber;
                do
                {
                    System.Collections.Generic.List<Protocol.ST_WordingParam_PB> obj1 = Params;
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes. This is what makes the nested Read stop at the end of the element
                    // instead of running on into the parent's remaining fields.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Passing null forces a new ST_WordingParam_PB for every element rather than
                    // merging into an existing one.
                    Protocol.ST_WordingParam_PB obj2 = Read((Protocol.ST_WordingParam_PB)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    obj1.Add(obj2);
                }
                while(source.TryReadFieldHeader(field));
                continue;
            }
            if(obj == null)
            {
                Protocol.ST_Wording_PB obj5 = new Protocol.ST_Wording_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj5, source);
                obj = obj5;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.ST_Wording_PB obj6 = new Protocol.ST_Wording_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj6, source);
            obj = obj6;
        }
        return obj;
    }

    /// <summary>
    /// Writes the system config message, whose only field is CreateClanCost. It is written as a
    /// signed int32 in field 1 even when the value is 0.
    /// </summary>
    private static void Write(Protocol.MSG_S2C_SystemConfig_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_S2C_SystemConfig_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_S2C_SystemConfig_PB), obj.GetType());
        int CreateClanCost = obj.CreateClanCost;
        // Signed int32 values are written as varints. A non-negative value stays compact (100
        // becomes the single byte 64), but a negative value such as -1 is sign-extended to 64 bits
        // and takes ten bytes.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(CreateClanCost, dest);
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Uses the same lazy-create loop. The only recognised field is 1; anything else is kept as
    /// extension data on the returned instance.
    /// </summary>
    private static Protocol.MSG_S2C_SystemConfig_PB Read(Protocol.MSG_S2C_SystemConfig_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_SystemConfig_PB obj1 = new Protocol.MSG_S2C_SystemConfig_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                obj.CreateClanCost = source.ReadInt32();
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_S2C_SystemConfig_PB obj2 = new Protocol.MSG_S2C_SystemConfig_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                obj = obj2;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_S2C_SystemConfig_PB obj3 = new Protocol.MSG_S2C_SystemConfig_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
            obj = obj3;
        }
        return obj;
    }

    /// <summary>
    /// Writes the account-creation request: AccountName in field 1 and AccountPass in field 2, both
    /// as length-delimited strings.
    /// </summary>
    private static void Write(Protocol.MSG_C2S_CreateAccount_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_C2S_CreateAccount_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_C2S_CreateAccount_PB), obj.GetType());
        string AccountName = obj.AccountName;
        // Only null is skipped here. Unlike the wording writers, an empty string is still written,
        // as a header plus a zero length (0A 00 for field 1).
        if(AccountName == null)
        {
        }
        else
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(AccountName, dest);
        }
        // Field 2 follows the same null-only rule, so an empty password still appears on the wire
        // as 12 00.
        string AccountPass = obj.AccountPass;
        if(AccountPass == null)
        {
        }
        else
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(AccountPass, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the account-creation request. If obj is passed in, a string field that is absent from
    /// the input keeps obj's current value.
    /// </summary>
    private static Protocol.MSG_C2S_CreateAccount_PB Read(Protocol.MSG_C2S_CreateAccount_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_CreateAccount_PB obj1 = new Protocol.MSG_C2S_CreateAccount_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                Protocol.MSG_C2S_CreateAccount_PB obj2 = obj;
                string str = source.ReadString();
                if(str != null)
                    obj2.AccountName = str;
                else
                {
                }
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_CreateAccount_PB obj3 = new Protocol.MSG_C2S_CreateAccount_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
                    obj = obj3;
                }
                Protocol.MSG_C2S_CreateAccount_PB obj4 = obj;
                string str = source.ReadString();
                if(str != null)
                    obj4.AccountPass = str;
                else
                {
                }
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_C2S_CreateAccount_PB obj5 = new Protocol.MSG_C2S_CreateAccount_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj5, source);
                obj = obj5;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_C2S_CreateAccount_PB obj6 = new Protocol.MSG_C2S_CreateAccount_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj6, source);
            obj = obj6;
        }
        return obj;
    }

    private static void Write(Protocol.MSG_S2C_CreateAccount_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_S2C_CreateAccount_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_S2C_CreateAccount_PB), obj.GetType());
        // ResultCode is written as a varint int32 even when it is 0, so a reader always sees field
        // 1.
        int ResultCode = obj.ResultCode;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(ResultCode, dest);
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the account-creation reply. Only field 1 is recognised, and all other fields go to
    /// extension data.
    /// </summary>
    private static Protocol.MSG_S2C_CreateAccount_PB Read(Protocol.MSG_S2C_CreateAccount_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_CreateAccount_PB obj1 = new Protocol.MSG_S2C_CreateAccount_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                obj.ResultCode = source.ReadInt32();
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_S2C_CreateAccount_PB obj2 = new Protocol.MSG_S2C_CreateAccount_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                obj = obj2;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_S2C_CreateAccount_PB obj3 = new Protocol.MSG_S2C_CreateAccount_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
            obj = obj3;
        }
        return obj;
    }

    /// <summary>
    /// Writes the debug command message: one string in field 1, skipped only when it is null. An
    /// empty string is still written.
    /// </summary>
    private static void Write(Protocol.MSG_C2S_DebugCommand obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_C2S_DebugCommand))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_C2S_DebugCommand), obj.GetType());
        string debugCommandList = obj.debugCommandList;
        if(debugCommandList == null)
        {
        }
        else
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(debugCommandList, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the debug command. If field 1 repeats, the last occurrence wins because each read
    /// overwrites debugCommandList.
    /// </summary>
    private static Protocol.MSG_C2S_DebugCommand Read(Protocol.MSG_C2S_DebugCommand obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_DebugCommand obj1 = new Protocol.MSG_C2S_DebugCommand();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                Protocol.MSG_C2S_DebugCommand obj2 = obj;
                string str = source.ReadString();
                if(str != null)
                    obj2.debugCommandList = str;
                else
                {
                }
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_C2S_DebugCommand obj3 = new Protocol.MSG_C2S_DebugCommand();
                ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
                obj = obj3;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_C2S_DebugCommand obj4 = new Protocol.MSG_C2S_DebugCommand();
            ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes the character creation request. CharTypeID is written as a varint in field 1 even
    /// when it is zero, and CharName goes in field 2 only when it is not null.
    /// </summary>
    private static void Write(Protocol.MSG_C2S_CreateChar_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_C2S_CreateChar_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_C2S_CreateChar_PB), obj.GetType());
        int CharTypeID = obj.CharTypeID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(CharTypeID, dest);
        string CharName = obj.CharName;
        if(CharName == null)
        {
        }
        else
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(CharName, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the character creation request. Fields 1 and 2 may arrive in either order, because
    /// each branch matches on the field number rather than on position.
    /// </summary>
    private static Protocol.MSG_C2S_CreateChar_PB Read(Protocol.MSG_C2S_CreateChar_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_CreateChar_PB obj1 = new Protocol.MSG_C2S_CreateChar_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                obj.CharTypeID = source.ReadInt32();
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_CreateChar_PB obj2 = new Protocol.MSG_C2S_CreateChar_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                    obj = obj2;
                }
                Protocol.MSG_C2S_CreateChar_PB obj3 = obj;
                string str = source.ReadString();
                if(str != null)
                    obj3.CharName = str;
                else
                {
                }
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_C2S_CreateChar_PB obj4 = new Protocol.MSG_C2S_CreateChar_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
                obj = obj4;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_C2S_CreateChar_PB obj5 = new Protocol.MSG_C2S_CreateChar_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj5, source);
            obj = obj5;
        }
        return obj;
    }

    /// <summary>
    /// Writes the character creation reply. ResultCode is a varint in field 1, and CharID is a
    /// fixed32 in field 2; both are written even when 0.
    /// </summary>
    private static void Write(Protocol.MSG_S2C_CreateChar_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_S2C_CreateChar_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_S2C_CreateChar_PB), obj.GetType());
        int ResultCode = obj.ResultCode;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(ResultCode, dest);
        uint CharID = obj.CharID;
        // Fixed32 always uses four little-endian bytes after the header 0x15. For example, CharID
        // 5 becomes 15 05 00 00 00, which is five bytes regardless of the value.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, dest);
        ProtoBuf.ProtoWriter.WriteUInt32(CharID, dest);
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the character creation reply. Unknown fields are kept as extension data so that
    /// writing the object again reproduces them.
    /// </summary>
    private static Protocol.MSG_S2C_CreateChar_PB Read(Protocol.MSG_S2C_CreateChar_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_CreateChar_PB obj1 = new Protocol.MSG_S2C_CreateChar_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                obj.ResultCode = source.ReadInt32();
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_CreateChar_PB obj2 = new Protocol.MSG_S2C_CreateChar_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                    obj = obj2;
                }
                // ReadUInt32 follows the wire type that came with field 2, so both fixed32 and
                // varint encodings decode into CharID.
                obj.CharID = source.ReadUInt32();
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_S2C_CreateChar_PB obj3 = new Protocol.MSG_S2C_CreateChar_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
                obj = obj3;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_S2C_CreateChar_PB obj4 = new Protocol.MSG_S2C_CreateChar_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes the login request: session key bytes (field 1), a recover scene id (field 2), a
    /// nested device-info message (field 3) and a flag (field 4).
    /// </summary>
    private static void Write(Protocol.MSG_C2S_Login_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_C2S_Login_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_C2S_Login_PB), obj.GetType());
        // Bytes use the same length-delimited wire type as strings. A null key omits field 1, but
        // an empty array is still written as 0A 00.
        byte[] SessionKey = obj.SessionKey;
        if(SessionKey == null)
        {
        }
        else
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteBytes(SessionKey, dest);
        }
        int RecoverSceneLogicID = obj.RecoverSceneLogicID;
        // RecoverSceneLogicID is written even when it is zero; header 0x10 is followed by the
        // varint.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(RecoverSceneLogicID, dest);
        Protocol.ST_DeviceInfo_PB DeviceInfo = obj.DeviceInfo;
        if(DeviceInfo == null)
        {
        }
        else
        {
            // DeviceInfo is nested the same way as the wording parameters: header 0x1A, then a
            // length-prefixed block produced by the ST_DeviceInfo_PB overload between StartSubItem
            // and EndSubItem.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken DeviceInfoToken = ProtoBuf.ProtoWriter.StartSubItem((object)DeviceInfo, dest);
            Write(DeviceInfo, dest);
            ProtoBuf.ProtoWriter.EndSubItem(DeviceInfoToken, dest);
        }
        bool WhiteUser = obj.WhiteUser;
        // Only true is written, as field 4 with the bytes 20 01. False leaves the field out, and
        // the reader then leaves WhiteUser unchanged.
        if(WhiteUser)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(WhiteUser, dest);
        }
        else
        {
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the login request. Field 1 appends bytes and field 3 merges into the existing device
    /// info; the scalar fields simply overwrite.
    /// </summary>
    private static Protocol.MSG_C2S_Login_PB Read(Protocol.MSG_C2S_Login_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_Login_PB obj1 = new Protocol.MSG_C2S_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                Protocol.MSG_C2S_Login_PB obj2 = obj;
                // AppendBytes adds the incoming bytes to any existing SessionKey. If field 1
                // arrives twice, or obj already held a key, the result is the old bytes followed
                // by the new ones; for example, 3 existing bytes plus 2 incoming bytes give a
                // 5-byte key.
                byte[] numArray = ProtoBuf.ProtoReader.AppendBytes(obj.SessionKey, source);
                if(numArray != null)
                    obj2.SessionKey = numArray;
                else
                {
                }
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_Login_PB obj3 = new Protocol.MSG_C2S_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
                    obj = obj3;
                }
                obj.RecoverSceneLogicID = source.ReadInt32();
                continue;
            }
            if(num1 != 3)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_Login_PB obj4 = new Protocol.MSG_C2S_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
                    obj = obj4;
                }
                Protocol.MSG_C2S_Login_PB obj5 = obj;
                // The current DeviceInfo is passed in so that a repeated field 3 merges into it
                // rather than replacing it.
                Protocol.ST_DeviceInfo_PB obj1 = obj.DeviceInfo;
                // The sub-item bounds keep the nested Read from consuming the login message's
                // fields 4 and later.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                Protocol.ST_DeviceInfo_PB obj2 = Read(obj1, source);
                ProtoBuf.ProtoReader.EndSubItem(token, source);
                if(obj2 != null)
                    obj5.DeviceInfo = obj2;
                else
                {
                }
                continue;
            }
            if(num1 != 4)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2S_Login_PB obj3 = new Protocol.MSG_C2S_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
                    obj = obj3;
                }
                obj.WhiteUser = source.ReadBoolean();
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_C2S_Login_PB obj5 = new Protocol.MSG_C2S_Login_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj5, source);
                obj = obj5;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_C2S_Login_PB obj6 = new Protocol.MSG_C2S_Login_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj6, source);
            obj = obj6;
        }
        return obj;
    }

    /// <summary>
    /// Writes the login reply with all four fields. ResultCode and UserID use fixed32 (headers 0x0D
    /// and 0x15); RecoverOffLine and PlayerState use varints. False is still written, as 18 00.
    /// </summary>
    private static void Write(Protocol.MSG_S2C_Login_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_S2C_Login_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_S2C_Login_PB), obj.GetType());
        uint ResultCode = obj.ResultCode;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed32, dest);
        ProtoBuf.ProtoWriter.WriteUInt32(ResultCode, dest);
        uint UserID = obj.UserID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, dest);
        ProtoBuf.ProtoWriter.WriteUInt32(UserID, dest);
        bool RecoverOffLine = obj.RecoverOffLine;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(RecoverOffLine, dest);
        int PlayerState = obj.PlayerState;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(PlayerState, dest);
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the four login reply fields by number. When an existing obj is passed in, fields
    /// absent from the input keep its current values.
    /// </summary>
    private static Protocol.MSG_S2C_Login_PB Read(Protocol.MSG_S2C_Login_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_Login_PB obj1 = new Protocol.MSG_S2C_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                // ReadUInt32 accepts the fixed32 encoding the writer produces, as well as a
                // varint.
                obj.ResultCode = source.ReadUInt32();
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_Login_PB obj2 = new Protocol.MSG_S2C_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                    obj = obj2;
                }
                obj.UserID = source.ReadUInt32();
                continue;
            }
            if(num1 != 3)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_Login_PB obj3 = new Protocol.MSG_S2C_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
                    obj = obj3;
                }
                obj.RecoverOffLine = source.ReadBoolean();
                continue;
            }
            if(num1 != 4)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_S2C_Login_PB obj4 = new Protocol.MSG_S2C_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
                    obj = obj4;
                }
                obj.PlayerState = source.ReadInt32();
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_S2C_Login_PB obj5 = new Protocol.MSG_S2C_Login_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj5, source);
                obj = obj5;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_S2C_Login_PB obj6 = new Protocol.MSG_S2C_Login_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj6, source);
            obj = obj6;
        }
        return obj;
    }

    /// <summary>
    /// Writes the C2B login message. Uid is written in field 1 even when it is zero, and Recovery
    /// is written in field 2 only when it is true.
    /// </summary>
    private static void Write(Protocol.MSG_C2B_Login_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_C2B_Login_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_C2B_Login_PB), obj.GetType());
        int Uid = obj.Uid;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(Uid, dest);
        bool Recovery = obj.Recovery;
        if(Recovery)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(Recovery, dest);
        }
        else
        {
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the C2B login message. A missing field 2 leaves Recovery as it was on the instance,
    /// which for a freshly created one is the type's initial value.
    /// </summary>
    private static Protocol.MSG_C2B_Login_PB Read(Protocol.MSG_C2B_Login_PB obj, ProtoBuf.ProtoReader source)
    {
        int num1;
        while((num1 = source.ReadFieldHeader()) > 0)
        {
            if(num1 != 1)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2B_Login_PB obj1 = new Protocol.MSG_C2B_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj1, source);
                    obj = obj1;
                }
                obj.Uid = source.ReadInt32();
                continue;
            }
            if(num1 != 2)
            {
            }
            else
            {
                if(obj == null)
                {
                    Protocol.MSG_C2B_Login_PB obj2 = new Protocol.MSG_C2B_Login_PB();
                    ProtoBuf.ProtoReader.NoteObject((object)obj2, source);
                    obj = obj2;
                }
                obj.Recovery = source.ReadBoolean();
                continue;
            }
            if(obj == null)
            {
                Protocol.MSG_C2B_Login_PB obj3 = new Protocol.MSG_C2B_Login_PB();
                ProtoBuf.ProtoReader.NoteObject((object)obj3, source);
                obj = obj3;
            }
            source.AppendExtensionData((ProtoBuf.IExtensible)obj);
        }
        if(obj == null)
        {
            Protocol.MSG_C2B_Login_PB obj4 = new Protocol.MSG_C2B_Login_PB();
            ProtoBuf.ProtoReader.NoteObject((object)obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes the B2C login message. Result is emitted under field number 2 (header 0x10), not 1,
    /// so a matching reader must look for field 2.
    /// </summary>
    private static void Write(Protocol.MSG_B2C_Login_PB obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Protocol.MSG_B2C_Login_PB))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.MSG_B2C_Login_PB), obj.GetType());
        int Result = obj.Result;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(Result, dest);
        // Any unknown fields stored on obj are written after Result.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
    }
}
