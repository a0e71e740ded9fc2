/*
 * Reads and writes each hegemony and occupation message type in protobuf wire format, with one
 * Write and one Read overload per type; a nested message is handled by calling the matching
 * overload between StartSubItem and EndSubItem. Each Write first rejects any runtime type other
 * than the exact declared one. It then emits the known fields in ascending field-number order and
 * ends by replaying any stored unknown fields. Each Read loops over field headers until the reader
 * reports the end of the current message or sub-item. It creates and registers the instance on the
 * first field it sees, and still creates one when no field arrives, so it never returns null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
public sealed partial class MySerializer : TypeModel {
    /// <summary>
    /// Fills a TargetSandboxSlotProto from the reader. When object_instance is passed in, the
    /// fields are merged into it; otherwise a new instance is built. Fields 1 to 3 are plain varint
    /// ints. A field that is absent from the stream leaves the instance's current value untouched,
    /// so a merge keeps old values for any field the stream omits.
    /// </summary>
    private static myth.TargetSandboxSlotProto Read(myth.TargetSandboxSlotProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    // ReadFieldHeader returns zero at the end of the data, or at the end of the current sub-item
    // when this call is nested, and that ends the loop. A loop inside a sub-item therefore stops
    // at the slot's own boundary and does not run into the parent's fields.
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*slotId*/ 1:
    {
    // The instance is created lazily, so a caller that passes an existing object has it filled in
    // place. The same guard is repeated in every case because any field number may be the first
    // one on the wire.
    if(object_instance == null)
    {
    global::myth.TargetSandboxSlotProto object_instance_ = new myth.TargetSandboxSlotProto();
    // NoteObject registers the new object with the reader as soon as it exists, before any of its
    // fields are set, and only then is it stored in object_instance.
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // ReadInt32 decodes a varint, so the two wire bytes 0x96 0x01 yield 150. A later duplicate
    // field 1 overwrites an earlier one, so the last value in the stream wins.
    object_instance.slotId = source.ReadInt32();
    break;
    }
    case /*cardId*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.TargetSandboxSlotProto object_instance_ = new myth.TargetSandboxSlotProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.cardId = source.ReadInt32();
    break;
    }
    case /*cardlevel*/ 3:
    {
    if(object_instance == null)
    {
    global::myth.TargetSandboxSlotProto object_instance_ = new myth.TargetSandboxSlotProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.cardlevel = source.ReadInt32();
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.TargetSandboxSlotProto object_instance_ = new myth.TargetSandboxSlotProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // Unknown field numbers are not dropped. AppendExtensionData copies the raw field onto the
    // instance so that a later Write of the same object can emit it again.
    source.AppendExtensionData(object_instance);
    break;
    }
    // This step is reached with a null instance only when the message carried no fields at all,
    // for example a zero-length sub-item. Creating the object here means callers never receive
    // null.
    if(object_instance == null)
    {
    global::myth.TargetSandboxSlotProto object_instance_ = new myth.TargetSandboxSlotProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes a HegemonyTargetProto as fields 1 to 7. It throws through ThrowUnexpectedSubtype for
    /// a derived type, because the layout below covers only the fields of this exact class and
    /// would silently lose anything a subclass adds.
    /// </summary>
    private static void Write(myth.HegemonyTargetProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.HegemonyTargetProto)) ThrowUnexpectedSubtype(typeof(myth.HegemonyTargetProto), obj.GetType());
    {
        global::System.String __name = obj.name;
        // A null name is left out entirely, and the matching Read then keeps whatever name the
        // target instance already holds.
        if((__name != null)) {
            // Field 1 with wire type String produces the tag byte (1 << 3) | 2 = 0x0A, followed by
            // the byte length and then the UTF-8 bytes of the name.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(__name, dest);
        }

    }
    {
        // id, level, rank and status are written even when they are zero, so every encoded target
        // carries them explicitly. Field 2 as a varint has the tag byte (2 << 3) | 0 = 0x10.
        global::System.Int32 __id = obj.id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        // A negative int32 is sign-extended and takes ten varint bytes, while a value such as 5
        // takes one. Keep this in mind when estimating message sizes.
        ProtoBuf.ProtoWriter.WriteInt32(__id, dest);
    }
    {
        global::System.Int32 __level = obj.level;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__level, dest);
    }
    {
        global::System.Int32 __rank = obj.rank;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__rank, dest);
    }
    {
        global::System.Int32 __status = obj.status;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__status, dest);
    }
    {
        global::myth.TargetSandboxProto __sandbox = obj.sandbox;
        // The sandbox is nested as a length-delimited sub-item. StartSubItem opens it, the
        // TargetSandboxProto overload writes its body, and EndSubItem closes it with the same
        // token so the length prefix matches the bytes written. These three calls must stay paired
        // and in this order.
        if(__sandbox != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(__sandbox, dest);
            Write(__sandbox, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }

    }
    {
        global::System.Int32 __power = obj.power;
        // power is written only when it is nonzero. A reader that finds no field 7 therefore keeps
        // the power the instance already had; a fresh instance keeps the value its constructor
        // gives it.
        if(__power != (global::System.Int32)0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(__power, dest);
        }

    }
    // Unknown fields captured by an earlier Read are appended after all the known fields, so a
    // read-then-write round trip carries them through.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes a HegemonyTargetProto from the reader, merging into object_instance when one is
    /// given. Field numbers map one-to-one onto the Write above, including field 6, which is a
    /// nested sub-item and not a scalar.
    /// </summary>
    private static myth.HegemonyTargetProto Read(myth.HegemonyTargetProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*name*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    global::myth.HegemonyTargetProto object_instance0 = object_instance;
    {
        // ReadString returns the decoded text. It is assigned only when non-null, so the current
        // name is never replaced by null.
        global::System.String read_name = source.ReadString();
        if((read_name != null))
        object_instance0.name = read_name;
    }
    break;
    }
    case /*id*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.id = source.ReadInt32();
    break;
    }
    case /*level*/ 3:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.level = source.ReadInt32();
    break;
    }
    case /*rank*/ 4:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.rank = source.ReadInt32();
    break;
    }
    case /*status*/ 5:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.status = source.ReadInt32();
    break;
    }
    case /*sandbox*/ 6:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // The existing sandbox is passed into the nested Read. A second field 6 in the stream
    // therefore merges into the same object instead of replacing it, which follows the protobuf
    // rule for singular embedded messages.
    global::myth.HegemonyTargetProto object_instance0 = object_instance;
    global::myth.TargetSandboxProto read_sandbox = object_instance.sandbox;
    // StartSubItem reads the length prefix and limits the nested Read to those bytes. EndSubItem
    // must follow with the same token so that reading resumes at the next field of this target.
    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
    read_sandbox = Read(read_sandbox, source);
    ProtoBuf.ProtoReader.EndSubItem(token, source);
    // The sandbox is assigned only when the nested Read returns a value, so an existing sandbox is
    // kept whenever nothing new comes back.
    if(read_sandbox != null)
    object_instance0.sandbox = read_sandbox;
    break;
    }
    case /*power*/ 7:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // Because Write skips a zero power, a target that was written with power 0 arrives with no
    // field 7, and this line is never reached for it.
    object_instance.power = source.ReadInt32();
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // Any field number other than 1 to 7 ends up here and is kept as extension data on the target.
    source.AppendExtensionData(object_instance);
    break;
    }
    // With no fields at all, an empty HegemonyTargetProto is still created and registered, so the
    // caller receives an object.
    if(object_instance == null)
    {
    global::myth.HegemonyTargetProto object_instance_ = new myth.HegemonyTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes the targets list as repeated field 1. Each element gets its own header and
    /// length-prefixed sub-item rather than one packed block. A null list writes nothing, and a
    /// reader then sees no targets.
    /// </summary>
    private static void Write(myth.HegemonyTargetsProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.HegemonyTargetsProto)) ThrowUnexpectedSubtype(typeof(myth.HegemonyTargetsProto), obj.GetType());
    {
        global::System.Collections.Generic.List<myth.HegemonyTargetProto> __targets = obj.targets;
        if(__targets != null)
        {
            // A list of three targets produces three consecutive records, each starting with the
            // tag byte 0x0A, in list order. The matching Read restores that same order.
            foreach(myth.HegemonyTargetProto _item0 in __targets)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(_item0, dest);
                Write(_item0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }

        }
    }

    // Unknown fields of the container are written after all the target records.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes a HegemonyTargetsProto. Consecutive field-1 records are collected in a single pass
    /// of the inner loop instead of one pass of the outer loop per element.
    /// </summary>
    private static myth.HegemonyTargetsProto Read(myth.HegemonyTargetsProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*targets*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyTargetsProto object_instance_ = new myth.HegemonyTargetsProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    global::System.Collections.Generic.List<global::myth.HegemonyTargetProto> read_targets = object_instance.targets;
    // When targets already holds a list, new elements are appended after its current items, so
    // reading into an existing instance extends the list rather than replacing it.
    if(read_targets == null) read_targets = new System.Collections.Generic.List<myth.HegemonyTargetProto>();
    // The number of the header that was just read is kept, so that the inner loop can keep
    // consuming headers with that same number.
    int read_targets_key = source.FieldNumber;
    // A do-while is used because the header for the first element has already been consumed by the
    // outer loop.
    do {
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
        // Passing default means each element is read into a fresh HegemonyTargetProto, never
        // merged into an existing list item.
        global::myth.HegemonyTargetProto read_target = Read(default(global::myth.HegemonyTargetProto), source);
        ProtoBuf.ProtoReader.EndSubItem(token, source);
        read_targets.Add(read_target);
    } while(source.TryReadFieldHeader(read_targets_key));
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.HegemonyTargetsProto object_instance_ = new myth.HegemonyTargetsProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    source.AppendExtensionData(object_instance);
    break;
    }
    if(object_instance == null)
    {
    global::myth.HegemonyTargetsProto object_instance_ = new myth.HegemonyTargetsProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes a HegemonyGetPayProto. Field 1 is always emitted, while silver and gold are emitted
    /// only when nonzero. For example, silver 0 and gold 20 produce only field 1 and field 3 on the
    /// wire.
    /// </summary>
    private static void Write(myth.HegemonyGetPayProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.HegemonyGetPayProto)) ThrowUnexpectedSubtype(typeof(myth.HegemonyGetPayProto), obj.GetType());
    {
        global::System.Int32 __lastHegemonyPayDay = obj.lastHegemonyPayDay;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__lastHegemonyPayDay, dest);
    }
    {
        global::System.Int32 __silver = obj.silver;
        // Skipping zero matters when merging: the matching Read leaves silver unchanged when field
        // 2 is missing.
        if(__silver != (global::System.Int32)0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(__silver, dest);
        }

    }
    {
        global::System.Int32 __gold = obj.gold;
        if(__gold != (global::System.Int32)0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(__gold, dest);
        }

    }
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes a HegemonyGetPayProto. When it reads into an existing object whose silver is 5, a
    /// stream written with silver 0 contains no field 2, so silver stays 5. Pass a fresh instance
    /// or null when the stream's zeros must win.
    /// </summary>
    private static myth.HegemonyGetPayProto Read(myth.HegemonyGetPayProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*lastHegemonyPayDay*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyGetPayProto object_instance_ = new myth.HegemonyGetPayProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // lastHegemonyPayDay is always present in streams produced by the Write above, so for those
    // streams this assignment always runs.
    object_instance.lastHegemonyPayDay = source.ReadInt32();
    break;
    }
    case /*silver*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyGetPayProto object_instance_ = new myth.HegemonyGetPayProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.silver = source.ReadInt32();
    break;
    }
    case /*gold*/ 3:
    {
    if(object_instance == null)
    {
    global::myth.HegemonyGetPayProto object_instance_ = new myth.HegemonyGetPayProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.gold = source.ReadInt32();
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.HegemonyGetPayProto object_instance_ = new myth.HegemonyGetPayProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    source.AppendExtensionData(object_instance);
    break;
    }
    if(object_instance == null)
    {
    global::myth.HegemonyGetPayProto object_instance_ = new myth.HegemonyGetPayProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes a BaseTargetProto as fields 1 to 7, all emitted unconditionally except a null name.
    /// Fields 1 to 4 use the same numbers as HegemonyTargetProto, but field 5 here is a boolean
    /// rather than an int.
    /// </summary>
    private static void Write(myth.BaseTargetProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.BaseTargetProto)) ThrowUnexpectedSubtype(typeof(myth.BaseTargetProto), obj.GetType());
    {
        global::System.String __name = obj.name;
        if((__name != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(__name, dest);
        }

    }
    {
        global::System.Int32 __id = obj.id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__id, dest);
    }
    {
        global::System.Int32 __level = obj.level;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__level, dest);
    }
    {
        global::System.Int32 __rank = obj.rank;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__rank, dest);
    }
    {
        // The boolean is written as a one-byte varint, 0 or 1, after the tag (5 << 3) | 0 = 0x28.
        global::System.Boolean __hasKing = obj.hasKing;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(__hasKing, dest);
    }
    {
        global::System.Int32 __leaderCardId = obj.leaderCardId;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__leaderCardId, dest);
    }
    {
        global::System.Int32 __leaderCardLevel = obj.leaderCardLevel;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__leaderCardLevel, dest);
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes a BaseTargetProto, merging into object_instance when given. Every known field
    /// overwrites the current value as it arrives.
    /// </summary>
    private static myth.BaseTargetProto Read(myth.BaseTargetProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*name*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    global::myth.BaseTargetProto object_instance2 = object_instance;
    {
        // A null result from ReadString is ignored, so an existing name survives.
        global::System.String read_name = source.ReadString();
        if((read_name != null))
        object_instance2.name = read_name;
    }
    break;
    }
    case /*id*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.id = source.ReadInt32();
    break;
    }
    case /*level*/ 3:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.level = source.ReadInt32();
    break;
    }
    case /*rank*/ 4:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.rank = source.ReadInt32();
    break;
    }
    case /*hasKing*/ 5:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // ReadBoolean maps the varint to true or false, and the value 1 written by WriteBoolean reads
    // back as true.
    object_instance.hasKing = source.ReadBoolean();
    break;
    }
    case /*leaderCardId*/ 6:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.leaderCardId = source.ReadInt32();
    break;
    }
    case /*leaderCardLevel*/ 7:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.leaderCardLevel = source.ReadInt32();
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    source.AppendExtensionData(object_instance);
    break;
    }
    if(object_instance == null)
    {
    global::myth.BaseTargetProto object_instance_ = new myth.BaseTargetProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes a BaseTargetsProto. Every target becomes its own field-1 sub-item, and then
    /// targetsCreateTime follows as field 2.
    /// </summary>
    private static void Write(myth.BaseTargetsProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.BaseTargetsProto)) ThrowUnexpectedSubtype(typeof(myth.BaseTargetsProto), obj.GetType());
    {
        global::System.Collections.Generic.List<myth.BaseTargetProto> __targets = obj.targets;
        if(__targets != null)
        {
            foreach(myth.BaseTargetProto _item0 in __targets)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(_item0, dest);
                Write(_item0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }

        }
    }
    {
        // The int64 is written even when it is zero, so a reader always receives field 2 from this
        // writer.
        global::System.Int64 __targetsCreateTime = obj.targetsCreateTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(__targetsCreateTime, dest);
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes a BaseTargetsProto. The field-1 records are gathered by the inner do-while, and
    /// field 2 is a single int64.
    /// </summary>
    private static myth.BaseTargetsProto Read(myth.BaseTargetsProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*targets*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetsProto object_instance_ = new myth.BaseTargetsProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    global::System.Collections.Generic.List<global::myth.BaseTargetProto> read_targets = object_instance.targets;
    // When a list already exists, new elements are appended after its current items rather than
    // replacing them.
    if(read_targets == null) read_targets = new System.Collections.Generic.List<myth.BaseTargetProto>();
    int read_targets_key = source.FieldNumber;
    do {
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
        // Each element starts as a new BaseTargetProto because default is passed instead of an
        // existing item.
        global::myth.BaseTargetProto read_target = Read(default(global::myth.BaseTargetProto), source);
        ProtoBuf.ProtoReader.EndSubItem(token, source);
        read_targets.Add(read_target);
    } while(source.TryReadFieldHeader(read_targets_key));
    break;
    }
    case /*targetsCreateTime*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.BaseTargetsProto object_instance_ = new myth.BaseTargetsProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // ReadInt64 decodes the full 64-bit varint written by WriteInt64 above.
    object_instance.targetsCreateTime = source.ReadInt64();
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.BaseTargetsProto object_instance_ = new myth.BaseTargetsProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    source.AppendExtensionData(object_instance);
    break;
    }
    if(object_instance == null)
    {
    global::myth.BaseTargetsProto object_instance_ = new myth.BaseTargetsProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes an OccupyItemProto as fields 1 to 9. Here id is field 1 and name is field 2, the
    /// reverse of BaseTargetProto, so the numbers in this method and in its Read must be changed
    /// together.
    /// </summary>
    private static void Write(myth.OccupyItemProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.OccupyItemProto)) ThrowUnexpectedSubtype(typeof(myth.OccupyItemProto), obj.GetType());
    {
        global::System.Int32 __id = obj.id;
        // id is written even when zero, with tag byte 0x08 for field 1 as a varint.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__id, dest);
    }
    {
        global::System.String __name = obj.name;
        if((__name != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(__name, dest);
        }

    }
    {
        global::System.Int32 __level = obj.level;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__level, dest);
    }
    {
        global::System.Int32 __rank = obj.rank;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__rank, dest);
    }
    {
        global::System.Int32 __leaderCardId = obj.leaderCardId;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__leaderCardId, dest);
    }
    {
        global::System.Int32 __leaderCardLevel = obj.leaderCardLevel;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__leaderCardLevel, dest);
    }
    {
        global::System.Int32 __production = obj.production;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__production, dest);
    }
    {
        // startTime is always written, as an int64 varint under field 8, even when it is zero.
        global::System.Int64 __startTime = obj.startTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(__startTime, dest);
    }
    {
        global::System.Int64 __freeTime = obj.freeTime;
        // freeTime is the only field of this type that is omitted when zero, so a reader finding
        // no field 9 keeps its current freeTime.
        if(__freeTime != (global::System.Int64)0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(__freeTime, dest);
        }

    }
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes an OccupyItemProto. It is called both for the single field-1 item and for each
    /// field-2 element of an OccupyProto.
    /// </summary>
    private static myth.OccupyItemProto Read(myth.OccupyItemProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*id*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.id = source.ReadInt32();
    break;
    }
    case /*name*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    global::myth.OccupyItemProto object_instance2 = object_instance;
    {
        // The name is assigned only when ReadString returns non-null, and the object_instance2
        // alias refers to the same object as object_instance.
        global::System.String read_name = source.ReadString();
        if((read_name != null))
        object_instance2.name = read_name;
    }
    break;
    }
    case /*level*/ 3:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.level = source.ReadInt32();
    break;
    }
    case /*rank*/ 4:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.rank = source.ReadInt32();
    break;
    }
    case /*leaderCardId*/ 5:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.leaderCardId = source.ReadInt32();
    break;
    }
    case /*leaderCardLevel*/ 6:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.leaderCardLevel = source.ReadInt32();
    break;
    }
    case /*production*/ 7:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.production = source.ReadInt32();
    break;
    }
    case /*startTime*/ 8:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.startTime = source.ReadInt64();
    break;
    }
    case /*freeTime*/ 9:
    {
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // Reached only when the writer found a nonzero freeTime.
    object_instance.freeTime = source.ReadInt64();
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // Field numbers above 9, or any number not listed above, are kept as extension data on the
    // item.
    source.AppendExtensionData(object_instance);
    break;
    }
    if(object_instance == null)
    {
    global::myth.OccupyItemProto object_instance_ = new myth.OccupyItemProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes an OccupyProto: at most one field-1 sub-item from the king field, then one field-2
    /// sub-item for each entry of capes.
    /// </summary>
    private static void Write(myth.OccupyProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.OccupyProto)) ThrowUnexpectedSubtype(typeof(myth.OccupyProto), obj.GetType());
    {
        global::myth.OccupyItemProto __king = obj.king;
        // A null king writes no field 1, and the reader then keeps the king it already has.
        if(__king != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(__king, dest);
            Write(__king, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }

    }
    {
        global::System.Collections.Generic.List<myth.OccupyItemProto> __capes = obj.capes;
        if(__capes != null)
        {
            foreach(myth.OccupyItemProto _item0 in __capes)
            {
                // Each entry of capes gets its own header with tag byte (2 << 3) | 2 = 0x12 and
                // its own length prefix.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(_item0, dest);
                Write(_item0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }

        }
    }

    // Unknown fields are appended last, after both the king record and the capes records.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes an OccupyProto. The king is merged into any existing king, while capes are always
    /// read as new items.
    /// </summary>
    private static myth.OccupyProto Read(myth.OccupyProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*king*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.OccupyProto object_instance_ = new myth.OccupyProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    global::myth.OccupyProto object_instance2 = object_instance;
    global::myth.OccupyItemProto read_king = object_instance.king;
    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
    // Passing the current king lets repeated field-1 records merge into one OccupyItemProto. Each
    // later scalar field overwrites the earlier value.
    read_king = Read(read_king, source);
    ProtoBuf.ProtoReader.EndSubItem(token, source);
    if(read_king != null)
    object_instance2.king = read_king;
    break;
    }
    case /*capes*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.OccupyProto object_instance_ = new myth.OccupyProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    global::System.Collections.Generic.List<global::myth.OccupyItemProto> read_capes = object_instance.capes;
    // When capes already holds a list, the new items go after its current entries.
    if(read_capes == null) read_capes = new System.Collections.Generic.List<myth.OccupyItemProto>();
    int read_capes_key = source.FieldNumber;
    do {
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
        // Each item starts fresh because default is passed, so earlier capes are never merged
        // into.
        global::myth.OccupyItemProto read_cape = Read(default(global::myth.OccupyItemProto), source);
        ProtoBuf.ProtoReader.EndSubItem(token, source);
        read_capes.Add(read_cape);
    } while(source.TryReadFieldHeader(read_capes_key));
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.OccupyProto object_instance_ = new myth.OccupyProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    source.AppendExtensionData(object_instance);
    break;
    }
    if(object_instance == null)
    {
    global::myth.OccupyProto object_instance_ = new myth.OccupyProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
    /// <summary>
    /// Writes a MineIncomeProto: silver as an int32 under field 1 and startTime as an int64 under
    /// field 2, both emitted even when zero.
    /// </summary>
    private static void Write(myth.MineIncomeProto obj, ProtoBuf.ProtoWriter dest) {    if(obj.GetType() != typeof(myth.MineIncomeProto)) ThrowUnexpectedSubtype(typeof(myth.MineIncomeProto), obj.GetType());
    {
        global::System.Int32 __silver = obj.silver;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(__silver, dest);
    }
    {
        global::System.Int64 __startTime = obj.startTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(__startTime, dest);
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Decodes a MineIncomeProto. Since the writer always emits both fields, a stream from it
    /// overwrites both values, even when merging into an existing object.
    /// </summary>
    private static myth.MineIncomeProto Read(myth.MineIncomeProto object_instance, ProtoBuf.ProtoReader source) {    int read_field_number;
    while (( read_field_number = source.ReadFieldHeader() ) > 0)
    switch(read_field_number)
    {
    case /*silver*/ 1:
    {
    if(object_instance == null)
    {
    global::myth.MineIncomeProto object_instance_ = new myth.MineIncomeProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.silver = source.ReadInt32();
    break;
    }
    case /*startTime*/ 2:
    {
    if(object_instance == null)
    {
    global::myth.MineIncomeProto object_instance_ = new myth.MineIncomeProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    object_instance.startTime = source.ReadInt64();
    break;
    }
    default:
    if(object_instance == null)
    {
    global::myth.MineIncomeProto object_instance_ = new myth.MineIncomeProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    // Any other field number is preserved as extension data for the next Write.
    source.AppendExtensionData(object_instance);
    break;
    }
    // An empty message still yields a new, registered MineIncomeProto.
    if(object_instance == null)
    {
    global::myth.MineIncomeProto object_instance_ = new myth.MineIncomeProto();
    ProtoBuf.ProtoReader.NoteObject(object_instance_, source); object_instance = object_instance_;
    }
    return object_instance;
    }
}
