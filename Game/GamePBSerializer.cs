/*
 * Protobuf-net read and write routines for game protocol messages, kept in a partial TypeModel
 * subclass. Each Write method checks the exact runtime type, writes fields in ascending
 * field-number order with their wire types, nests ST_Vector3Int_PB values as length-prefixed
 * sub-items, and ends by appending any stored extension data. Each Read method loops over field
 * headers until the reader reports the end of the current message or sub-item. It creates the
 * target object when the first field arrives, assigns each known field and routes unknown numbers
 * to extension data. Read merges into a passed-in instance and never returns null, and the
 * Vector3Int pair is reused by the key-frame and spawn-point routines for their nested position
 * fields.
 */
using System;

using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GamePBSerializer : TypeModel
{

    /// <summary>
    /// Decodes one ST_ServerInfo_PB from the current message or sub-item of source, merging into
    /// value when it is non-null and creating an instance otherwise. Scalar fields overwrite on
    /// each occurrence, so if field 1 arrives twice, first as 5 and then as 9, ServerId ends as 9.
    /// Fields that are absent from the stream keep whatever the merged or newly constructed object
    /// already holds.
    /// </summary>
    private static @Protocol.ST_ServerInfo_PB Read(@Protocol.ST_ServerInfo_PB value, ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns the next field number, or 0 at the end of the message or of the
        // enclosing sub-item, which ends the loop. The reader keeps the wire type from the header,
        // and the typed Read call in the matching case uses it.
        while (((num = source.ReadFieldHeader()) > 0))
        {
            switch (num)
            {
                case 1:
                {
                    // The object is created only once a field is seen. NoteObject registers the
                    // new instance with the reader for protobuf-net's object tracking. Every case
                    // repeats this step, so the assignment that follows always has a target
                    // whichever field number happens to arrive first.
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    // Field 1 is an unsigned varint; for example the bytes 0x08 0x96 0x01 carry
                    // tag 0x08 (field 1, varint) and the value 0x16 + (0x01 << 7) = 150.
                    value.ServerId = source.ReadUInt32();
                    continue;
                }
                case 2:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_ServerInfo_PB obj2 = value;
                    string ServerName;
                    // The string is assigned only when ReadString returns non-null, so a null
                    // result leaves any ServerName already on a merged instance untouched, while
                    // an empty string is still assigned.
                    if ((ServerName = source.ReadString()) != null)
                    {
                        obj2.ServerName = ServerName;
                    }
                    continue;
                }
                case 3:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_ServerInfo_PB obj3 = value;
                    string ServerIp1;
                    if ((ServerIp1 = source.ReadString()) != null)
                    {
                        obj3.ServerIp1 = ServerIp1;
                    }
                    continue;
                }
                case 4:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_ServerInfo_PB obj4 = value;
                    string ServerIp;
                    if ((ServerIp = source.ReadString()) != null)
                    {
                        // Field 4 fills ServerIp2, just as field 3 fills ServerIp1; the local's
                        // name does not change which property receives the value.
                        obj4.ServerIp2 = ServerIp;
                    }
                    continue;
                }
                case 5:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.ServerState = source.ReadUInt32();
                    continue;
                }
                case 6:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.ServerPort = source.ReadUInt32();
                    continue;
                }
                case 7:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.ServerTag = source.ReadUInt32();
                    continue;
                }
                case 8:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_ServerInfo_PB obj8 = value;
                    string DB3BuildVer;
                    if ((DB3BuildVer = source.ReadString()) != null)
                    {
                        obj8.DB3BuildVer = DB3BuildVer;
                    }
                    continue;
                }
                case 9:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_ServerInfo_PB obj9 = value;
                    string GSBuildVer;
                    if ((GSBuildVer = source.ReadString()) != null)
                    {
                        obj9.GSBuildVer = GSBuildVer;
                    }
                    continue;
                }
                case 10:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.OpenTime = source.ReadUInt32();
                    continue;
                }
                case 11:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.BeginUID = source.ReadUInt32();
                    continue;
                }
                case 12:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    // Field 12 is a varint boolean: an encoded 1 sets Locked to true and an
                    // encoded 0 sets it to false.
                    value.Locked = source.ReadBoolean();
                    continue;
                }
                default:
                {
                    if ((value == null))
                    {
                        Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    // Unknown field numbers are not dropped. AppendExtensionData keeps the raw
                    // field with the object (protobuf-net does this for IExtensible types), so a
                    // later write that appends extension data can emit it again, and newer senders
                    // can add fields without breaking this reader.
                    source.AppendExtensionData(value);
                    continue;
                }
            }
        }
        // This is reached when the stream held no fields and no instance was passed in. Creating
        // one here means callers never receive null, even for a zero-length message.
        if ((value == null))
        {
            Protocol.ST_ServerInfo_PB __ = new Protocol.ST_ServerInfo_PB();
            ProtoReader.NoteObject(__, source);
            value = __;
        }
        return value;
    }

    /// <summary>
    /// Encodes an ST_Vector3Int_PB with all three coordinates written unconditionally, zeros
    /// included, so the output always carries fields 1, 2 and 3. value must be non-null, because
    /// GetType is called on it first.
    /// </summary>
    private static void Write(@Protocol.ST_Vector3Int_PB value, ProtoWriter dest)
    {
        // Only the exact type is accepted. ThrowUnexpectedSubtype raises an exception for any
        // derived instance, because this routine emits only the fixed field list of the base type.
        if ((value.GetType() != typeof(Protocol.ST_Vector3Int_PB)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_Vector3Int_PB), value.GetType());
        }
        int X = value.X;
        // The tag for field 1 as a varint is (1 << 3) | 0 = 0x08. WriteInt32 encodes negatives as
        // 64-bit varints, so X = -1 costs ten bytes while X = 5 costs one.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(X, dest);
        int Y = value.Y;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(Y, dest);
        int Z = value.Z;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(Z, dest);
        // Unknown fields captured by an earlier Read are emitted after the known ones, so they
        // survive a read/write round trip.
        ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Decodes a Vector3Int, both on its own and as the nested reader for Position and Location.
    /// When a parent passes its existing vector, the coordinates present in the stream overwrite it
    /// and the absent ones keep their old values. For example, an existing (1, 2, 3) merged with a
    /// sub-item holding only field 2 = 7 becomes (1, 7, 3).
    /// </summary>
    private static @Protocol.ST_Vector3Int_PB Read(@Protocol.ST_Vector3Int_PB value, ProtoReader source)
    {
        int num;
        // A zero-length sub-item makes the first ReadFieldHeader return 0, so the loop is skipped
        // and the check after it supplies a vector.
        while (((num = source.ReadFieldHeader()) > 0))
        {
            switch (num)
            {
                case 1:
                {
                    if ((value == null))
                    {
                        Protocol.ST_Vector3Int_PB __ = new Protocol.ST_Vector3Int_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    // ReadInt32 reverses WriteInt32's encoding, so the ten-byte varint written for
                    // -1 decodes back to -1.
                    value.X = source.ReadInt32();
                    continue;
                }
                case 2:
                {
                    if ((value == null))
                    {
                        Protocol.ST_Vector3Int_PB __ = new Protocol.ST_Vector3Int_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.Y = source.ReadInt32();
                    continue;
                }
                case 3:
                {
                    if ((value == null))
                    {
                        Protocol.ST_Vector3Int_PB __ = new Protocol.ST_Vector3Int_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.Z = source.ReadInt32();
                    continue;
                }
                default:
                {
                    if ((value == null))
                    {
                        Protocol.ST_Vector3Int_PB __ = new Protocol.ST_Vector3Int_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    // Unexpected numbers inside a vector sub-item, such as a field 4, are kept as
                    // extension data instead of ending the read.
                    source.AppendExtensionData(value);
                    continue;
                }
            }
        }
        if ((value == null))
        {
            Protocol.ST_Vector3Int_PB __ = new Protocol.ST_Vector3Int_PB();
            ProtoReader.NoteObject(__, source);
            value = __;
        }
        return value;
    }

    /// <summary>
    /// Encodes a 2D float vector with both components written even when zero. Each component is a
    /// four-byte little-endian IEEE single, so without extension data the output is always 10
    /// bytes: tags 0x0D and 0x15 plus two four-byte values.
    /// </summary>
    private static void Write(@Protocol.ST_Vector2Float_PB value, ProtoWriter dest)
    {
        if ((value.GetType() != typeof(Protocol.ST_Vector2Float_PB)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_Vector2Float_PB), value.GetType());
        }
        float X = value.X;
        // Fixed32 gives the tag (1 << 3) | 5 = 0x0D, and it is the wire type that the ReadSingle
        // calls in the matching reader consume.
        ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(X, dest);
        float Y = value.Y;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(Y, dest);
        ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Reads the two float components with the same lazy creation and merge rules as the other
    /// readers. A stream carrying only field 2 sets Y and leaves X at its existing or constructed
    /// value.
    /// </summary>
    private static @Protocol.ST_Vector2Float_PB Read(@Protocol.ST_Vector2Float_PB value, ProtoReader source)
    {
        int num;
        while (((num = source.ReadFieldHeader()) > 0))
        {
            switch (num)
            {
                case 1:
                {
                    if ((value == null))
                    {
                        Protocol.ST_Vector2Float_PB __ = new Protocol.ST_Vector2Float_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.X = source.ReadSingle();
                    continue;
                }
                case 2:
                {
                    if ((value == null))
                    {
                        Protocol.ST_Vector2Float_PB __ = new Protocol.ST_Vector2Float_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.Y = source.ReadSingle();
                    continue;
                }
                default:
                {
                    if ((value == null))
                    {
                        Protocol.ST_Vector2Float_PB __ = new Protocol.ST_Vector2Float_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    source.AppendExtensionData(value);
                    continue;
                }
            }
        }
        if ((value == null))
        {
            Protocol.ST_Vector2Float_PB __ = new Protocol.ST_Vector2Float_PB();
            ProtoReader.NoteObject(__, source);
            value = __;
        }
        return value;
    }

    /// <summary>
    /// Encodes a key-frame action. OpType, UID, CardType and CardLevel are always written, zeros
    /// included. Position is written as a nested Vector3Int sub-item only when it is non-null, so a
    /// null Position produces no field 4 at all.
    /// </summary>
    private static void Write(@Protocol.ST_KeyFrameAction_PB value, ProtoWriter dest)
    {
        if ((value.GetType() != typeof(Protocol.ST_KeyFrameAction_PB)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_KeyFrameAction_PB), value.GetType());
        }
        int OpType = value.OpType;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(OpType, dest);
        int UID = value.UID;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(UID, dest);
        int CardType = value.CardType;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(CardType, dest);
        @Protocol.ST_Vector3Int_PB Position = value.Position;
        // A null Position writes nothing. A reader then leaves Position as whatever the new or
        // merged object already holds.
        if ((Position == null))
        {
        }
        else
        {
            // Field 4 uses WireType.String, which is protobuf's length-delimited type, so the tag
            // is (4 << 3) | 2 = 0x22.
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            // StartSubItem opens a length-prefixed block, the nested Write fills it, and
            // EndSubItem completes the length, so these three calls must stay paired and in this
            // order. For example, Position (1, 2, 3) with no extension data becomes 0x22, then
            // length 6, then 08 01 10 02 18 03.
            SubItemToken token = ProtoWriter.StartSubItem(Position, dest);
            Write(Position, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        // CardLevel is field 5 and is written after the nested Position, which keeps the fields in
        // ascending number order.
        int CardLevel = value.CardLevel;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(CardLevel, dest);
        ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Decodes a key-frame action. Field 4 is read as a nested message bounded by StartSubItem, so
    /// the inner Vector3Int reader stops at the end of the position bytes instead of consuming the
    /// rest of this action.
    /// </summary>
    private static @Protocol.ST_KeyFrameAction_PB Read(@Protocol.ST_KeyFrameAction_PB value, ProtoReader source)
    {
        int num;
        while (((num = source.ReadFieldHeader()) > 0))
        {
            switch (num)
            {
                case 1:
                {
                    if ((value == null))
                    {
                        Protocol.ST_KeyFrameAction_PB __ = new Protocol.ST_KeyFrameAction_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.OpType = source.ReadInt32();
                    continue;
                }
                case 2:
                {
                    if ((value == null))
                    {
                        Protocol.ST_KeyFrameAction_PB __ = new Protocol.ST_KeyFrameAction_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.UID = source.ReadInt32();
                    continue;
                }
                case 3:
                {
                    if ((value == null))
                    {
                        Protocol.ST_KeyFrameAction_PB __ = new Protocol.ST_KeyFrameAction_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.CardType = source.ReadInt32();
                    continue;
                }
                case 4:
                {
                    if ((value == null))
                    {
                        Protocol.ST_KeyFrameAction_PB __ = new Protocol.ST_KeyFrameAction_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_KeyFrameAction_PB obj4 = value;
                    // The existing Position is passed in so that repeated or partial field-4
                    // blocks merge into one vector, and when it is null the nested Read creates
                    // one. value was created just above, so reading value.Position cannot throw on
                    // a null parent.
                    @Protocol.ST_Vector3Int_PB Position = value.Position;
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes. EndSubItem restores the outer message's limit, so it must come after
                    // the nested Read and before the next field header is read.
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    @Protocol.ST_Vector3Int_PB PositionR = Read(Position, source);
                    ProtoReader.EndSubItem(token, source);
                    // Assigning the result attaches a newly created vector when Position was null,
                    // and stores the same merged instance back when it was not.
                    if ((PositionR != null))
                    {
                        obj4.Position = PositionR;
                    }
                    continue;
                }
                case 5:
                {
                    if ((value == null))
                    {
                        Protocol.ST_KeyFrameAction_PB __ = new Protocol.ST_KeyFrameAction_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.CardLevel = source.ReadInt32();
                    continue;
                }
                default:
                {
                    if ((value == null))
                    {
                        Protocol.ST_KeyFrameAction_PB __ = new Protocol.ST_KeyFrameAction_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    source.AppendExtensionData(value);
                    continue;
                }
            }
        }
        if ((value == null))
        {
            Protocol.ST_KeyFrameAction_PB __ = new Protocol.ST_KeyFrameAction_PB();
            ProtoReader.NoteObject(__, source);
            value = __;
        }
        return value;
    }

    /// <summary>
    /// Encodes device information and, unlike the other writers here, skips default values. A
    /// string field is written only when it is non-null and non-empty, and the two int fields only
    /// when they are non-zero. A device with device_height 0 and os_name "" therefore sends neither
    /// field 3 nor field 5.
    /// </summary>
    private static void Write(@Protocol.ST_DeviceInfo_PB value, ProtoWriter dest)
    {
        if ((value.GetType() != typeof(Protocol.ST_DeviceInfo_PB)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_DeviceInfo_PB), value.GetType());
        }
        string IPV4 = value.IPV4;
        // Null and empty strings both land in empty branches. Only the middle branch writes field
        // 1 as length-delimited UTF-8 with tag (1 << 3) | 2 = 0x0A.
        if ((IPV4 == null))
        {
        }
        else if ((IPV4 != ""))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(IPV4, dest);
        }
        else
        {
        }
        string device_model = value.device_model;
        if ((device_model == null))
        {
        }
        else if ((device_model != ""))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(device_model, dest);
        }
        else
        {
        }
        int device_height = value.device_height;
        // Zero counts as absent. A negative height is non-zero, so it is written, and as a
        // ten-byte varint.
        if ((device_height != 0))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(device_height, dest);
        }
        else
        {
        }
        int device_width = value.device_width;
        if ((device_width != 0))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(device_width, dest);
        }
        else
        {
        }
        string os_name = value.os_name;
        if ((os_name == null))
        {
        }
        else if ((os_name != ""))
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(os_name, dest);
        }
        else
        {
        }
        string os_ver = value.os_ver;
        if ((os_ver == null))
        {
        }
        else if ((os_ver != ""))
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            ProtoWriter.WriteString(os_ver, dest);
        }
        else
        {
        }
        string mac_addr = value.mac_addr;
        if ((mac_addr == null))
        {
        }
        else if ((mac_addr != ""))
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(mac_addr, dest);
        }
        else
        {
        }
        string udid = value.udid;
        if ((udid == null))
        {
        }
        else if ((udid != ""))
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
            ProtoWriter.WriteString(udid, dest);
        }
        else
        {
        }
        string isp = value.isp;
        if ((isp == null))
        {
        }
        else if ((isp != ""))
        {
            ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
            ProtoWriter.WriteString(isp, dest);
        }
        else
        {
        }
        string network = value.network;
        if ((network == null))
        {
        }
        else if ((network != ""))
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
            ProtoWriter.WriteString(network, dest);
        }
        else
        {
        }
        string app_channel = value.app_channel;
        if ((app_channel == null))
        {
        }
        else if ((app_channel != ""))
        {
            ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
            ProtoWriter.WriteString(app_channel, dest);
        }
        else
        {
        }
        string app_ver = value.app_ver;
        if ((app_ver == null))
        {
        }
        else if ((app_ver != ""))
        {
            ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
            ProtoWriter.WriteString(app_ver, dest);
        }
        else
        {
        }
        string channel = value.channel;
        if ((channel == null))
        {
        }
        else if ((channel != ""))
        {
            ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
            ProtoWriter.WriteString(channel, dest);
        }
        else
        {
        }
        // Extension data still comes last, after the thirteen known fields.
        ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Decodes device info. Each string property is replaced only when ReadString returns non-null.
    /// When a sender omits empty strings and zero sizes as the writer above does, a merge into an
    /// existing object keeps its old values for those fields, and a fresh object keeps its
    /// constructed ones.
    /// </summary>
    private static @Protocol.ST_DeviceInfo_PB Read(@Protocol.ST_DeviceInfo_PB value, ProtoReader source)
    {
        int num;
        while (((num = source.ReadFieldHeader()) > 0))
        {
            switch (num)
            {
                case 1:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj = value;
                    string IPV4;
                    if ((IPV4 = source.ReadString()) != null)
                    {
                        obj.IPV4 = IPV4;
                    }
                    continue;
                }
                case 2:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj2 = value;
                    string device_model;
                    if ((device_model = source.ReadString()) != null)
                    {
                        obj2.device_model = device_model;
                    }
                    continue;
                }
                case 3:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    // Height and width are plain int32 varints and come back as sent, negatives
                    // included.
                    value.device_height = source.ReadInt32();
                    continue;
                }
                case 4:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.device_width = source.ReadInt32();
                    continue;
                }
                case 5:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj5 = value;
                    string os_name;
                    if ((os_name = source.ReadString()) != null)
                    {
                        obj5.os_name = os_name;
                    }
                    continue;
                }
                case 6:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj6 = value;
                    string os_ver;
                    if ((os_ver = source.ReadString()) != null)
                    {
                        obj6.os_ver = os_ver;
                    }
                    continue;
                }
                case 7:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj7 = value;
                    string mac_addr;
                    if ((mac_addr = source.ReadString()) != null)
                    {
                        obj7.mac_addr = mac_addr;
                    }
                    continue;
                }
                case 8:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj8 = value;
                    string udid;
                    if ((udid = source.ReadString()) != null)
                    {
                        obj8.udid = udid;
                    }
                    continue;
                }
                case 9:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj9 = value;
                    string isp;
                    if ((isp = source.ReadString()) != null)
                    {
                        obj9.isp = isp;
                    }
                    continue;
                }
                case 10:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj10 = value;
                    string network;
                    if ((network = source.ReadString()) != null)
                    {
                        obj10.network = network;
                    }
                    continue;
                }
                case 11:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj11 = value;
                    string app_channel;
                    if ((app_channel = source.ReadString()) != null)
                    {
                        obj11.app_channel = app_channel;
                    }
                    continue;
                }
                case 12:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj12 = value;
                    string app_ver;
                    if ((app_ver = source.ReadString()) != null)
                    {
                        obj12.app_ver = app_ver;
                    }
                    continue;
                }
                case 13:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_DeviceInfo_PB obj13 = value;
                    string channel;
                    if ((channel = source.ReadString()) != null)
                    {
                        obj13.channel = channel;
                    }
                    continue;
                }
                default:
                {
                    if ((value == null))
                    {
                        Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    source.AppendExtensionData(value);
                    continue;
                }
            }
        }
        if ((value == null))
        {
            Protocol.ST_DeviceInfo_PB __ = new Protocol.ST_DeviceInfo_PB();
            ProtoReader.NoteObject(__, source);
            value = __;
        }
        return value;
    }

    /// <summary>
    /// Encodes a spawn point. Location is written first as a field-1 sub-item, only when it is
    /// non-null. The six int fields after it are always written, zeros included.
    /// </summary>
    private static void Write(@Protocol.ST_SpawnPoint_PB value, ProtoWriter dest)
    {
        if ((value.GetType() != typeof(Protocol.ST_SpawnPoint_PB)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_SpawnPoint_PB), value.GetType());
        }
        @Protocol.ST_Vector3Int_PB Location = value.Location;
        if ((Location == null))
        {
        }
        else
        {
            // This follows the same pairing as Position in the key-frame writer: the header, then
            // StartSubItem, the nested Vector3Int Write, and EndSubItem.
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(Location, dest);
            Write(Location, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        // Because fields 2 to 7 are unconditional, they always take at least twelve bytes, one tag
        // byte plus at least one value byte for each of the six.
        int ForwardDir = value.ForwardDir;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(ForwardDir, dest);
        int CharType = value.CharType;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(CharType, dest);
        int NPCID = value.NPCID;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(NPCID, dest);
        int GroupID = value.GroupID;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(GroupID, dest);
        int Level = value.Level;
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
        ProtoWriter.WriteInt32(Level, dest);
        int AttrType = value.AttrType;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoWriter.WriteInt32(AttrType, dest);
        ProtoWriter.AppendExtensionData(value, dest);
    }

    /// <summary>
    /// Decodes a spawn point. Field 1 merges into the existing Location through the shared
    /// Vector3Int reader, and the rest are int32 varints. A stream holding only field 4 = 12 sets
    /// NPCID to 12 and leaves every other property as it was.
    /// </summary>
    private static @Protocol.ST_SpawnPoint_PB Read(@Protocol.ST_SpawnPoint_PB value, ProtoReader source)
    {
        int num;
        while (((num = source.ReadFieldHeader()) > 0))
        {
            switch (num)
            {
                case 1:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    @Protocol.ST_SpawnPoint_PB obj = value;
                    // value is created above, so reading value.Location cannot throw on a null
                    // parent, and a non-null Location is merged rather than replaced.
                    @Protocol.ST_Vector3Int_PB Location = value.Location;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    @Protocol.ST_Vector3Int_PB LocationR = Read(Location, source);
                    ProtoReader.EndSubItem(token, source);
                    if ((LocationR != null))
                    {
                        obj.Location = LocationR;
                    }
                    continue;
                }
                case 2:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.ForwardDir = source.ReadInt32();
                    continue;
                }
                case 3:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.CharType = source.ReadInt32();
                    continue;
                }
                case 4:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.NPCID = source.ReadInt32();
                    continue;
                }
                case 5:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.GroupID = source.ReadInt32();
                    continue;
                }
                case 6:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.Level = source.ReadInt32();
                    continue;
                }
                case 7:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    value.AttrType = source.ReadInt32();
                    continue;
                }
                default:
                {
                    if ((value == null))
                    {
                        Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
                        ProtoReader.NoteObject(__, source);
                        value = __;
                    }
                    source.AppendExtensionData(value);
                    continue;
                }
            }
        }
        if ((value == null))
        {
            Protocol.ST_SpawnPoint_PB __ = new Protocol.ST_SpawnPoint_PB();
            ProtoReader.NoteObject(__, source);
            value = __;
        }
        return value;
    }


    /// <summary>
    /// Encodes a cash asset entry. CashType is written as an int32 varint and Count as a fixed
    /// eight-byte unsigned value, and both are written even when zero.
    /// </summary>
    private static void Write(@Protocol.ST_CashAssetEntry_PB value, ProtoWriter dest)
    {
        if ((value.GetType() != typeof(Protocol.ST_CashAssetEntry_PB)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_CashAssetEntry_PB), value.GetType());
        }
        // CashType is a varint, so small non-negative codes take one byte and negative ones take
        // ten.
        int CashType = value.CashType;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(CashType, dest);
        ulong Count = value.Count;
        // Fixed64 gives the tag (2 << 3) | 1 = 0x11 and always eight little-endian bytes, so Count
        // = 3 and Count = ulong.MaxValue take the same space. A reader of field 2 must use the
        // matching fixed-64 read.
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed64, dest);
        ProtoWriter.WriteUInt64(Count, dest);
        ProtoWriter.AppendExtensionData(value, dest);
    }
}
