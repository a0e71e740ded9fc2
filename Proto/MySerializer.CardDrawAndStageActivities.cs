/*
 * Converts card-draw, stage-activity and sandbox message objects to and from the protocol buffers
 * wire format, using overloaded static Write and Read methods on a protobuf-net TypeModel. Write
 * methods emit numbered field headers and values in ascending field order, recurse into nested
 * messages through length-delimited sub-items, and finish by appending any unknown fields kept on
 * the object. Read methods loop over field headers until the current message or sub-item ends,
 * create the target lazily, and route nested messages to the matching Read overload. Read passes
 * the existing sub-object down, so repeated occurrences merge rather than replace. All position
 * and length state lives in the ProtoWriter or ProtoReader passed in, so calls for one message
 * must run in order on the same reader or writer.
 */
using System.Collections.Generic;

public sealed partial class MySerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes fields 1 to 4 in ascending order. The two int fields are emitted even when zero,
    /// while the two nested messages are emitted only when non-null. A null sub-message therefore
    /// produces no bytes at all, which the reader treats the same as a field that was never sent.
    /// </summary>
    private static void Write(global::myth.CardDrawActivityProto value, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact declared type is accepted. This writer knows only this type's fields, so
        // anything a derived class added would otherwise be dropped from the output without
        // notice.
        if (((object) value).GetType() != typeof(global::myth.CardDrawActivityProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.CardDrawActivityProto), ((object) value).GetType());
        int cardDrawId = value.cardDrawId;
        // A header is the field number shifted left three bits, OR'd with the wire type. For field
        // 1 with Variant that is byte 0x08, so cardDrawId = 150 encodes as 08 96 01. A negative
        // int32 is sign-extended and takes ten varint bytes.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(cardDrawId, writer);
        // Written unconditionally, so priority = 0 still produces the two bytes 10 00 and the
        // field is present on the wire even at its default.
        int priority = value.priority;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(priority, writer);
        global::myth.CardDrawDiscountProto discountInfo = value.discountInfo;
        if (discountInfo != null)
        {
            // Wire type String means length-delimited, so field 3 gets header byte (3 << 3) | 2 =
            // 0x1A. StartSubItem reserves room for the length prefix and EndSubItem fills it in
            // once the nested Write has finished. The two calls must stay paired around exactly
            // one nested Write.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) discountInfo, writer);
            // Overload resolution picks the CardDrawDiscountProto writer, which performs its own
            // exact-type check before writing.
            global::MySerializer.Write(discountInfo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
        }
        global::myth.CardDrawAddCardProto addCardInfo = value.addCardInfo;
        if (addCardInfo != null)
        {
            // Same length-delimited pattern as field 3, with header byte (4 << 3) | 2 = 0x22.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) addCardInfo, writer);
            global::MySerializer.Write(addCardInfo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
        }
        // Re-emits the unknown fields that Read captured on the object through IExtensible, placed
        // after all known fields. This lets field numbers this code does not recognise survive a
        // read-then-write round trip.
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Reads until ReadFieldHeader returns 0, which happens at the end of the stream or at the end
    /// of the enclosing sub-item's length. A non-null value has the incoming fields merged into it.
    /// Otherwise an instance is created on the first field, or after the loop if no fields arrived,
    /// so the result is never null.
    /// </summary>
    private static global::myth.CardDrawActivityProto Read(global::myth.CardDrawActivityProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                // Creates the instance only once a field actually arrives. NoteObject registers it
                // with the reader immediately after construction, before any of its fields or
                // children are read.
                if (value == null)
                {
                    value = new global::myth.CardDrawActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // Scalars are overwritten, so if field 1 appears twice in the input the last value
                // wins.
                value.cardDrawId = reader.ReadInt32();
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.priority = reader.ReadInt32();
            }
            else if (field == 3)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // Keeps a reference to the parent so the possibly new sub-object can be assigned
                // back after the nested read completes.
                global::myth.CardDrawActivityProto activityProto = value;
                global::myth.CardDrawDiscountProto drawDiscountProto1 = value.discountInfo;
                // StartSubItem reads the length prefix and limits the reader to that span, so the
                // nested loop stops at the sub-message's end. EndSubItem restores the outer limit
                // and must follow the nested Read.
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // The current discountInfo is passed in, so a repeated field 3 or a pre-populated
                // value merges field by field. For example, a first occurrence setting discountId
                // = 5 followed by one carrying only endTime leaves discountId at 5.
                global::myth.CardDrawDiscountProto drawDiscountProto2 = global::MySerializer.Read(drawDiscountProto1, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                // Assigning the result back covers the case where discountInfo was null and the
                // nested Read had to create the instance.
                if (drawDiscountProto2 != null)
                    activityProto.discountInfo = drawDiscountProto2;
                else
                    continue;
            }
            else if (field == 4)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                global::myth.CardDrawActivityProto activityProto = value;
                global::myth.CardDrawAddCardProto drawAddCardProto1 = value.addCardInfo;
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // Same merge pattern as field 3, applied to addCardInfo; a second field 4 updates
                // the existing add-card object rather than replacing it.
                global::myth.CardDrawAddCardProto drawAddCardProto2 = global::MySerializer.Read(drawAddCardProto1, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                if (drawAddCardProto2 != null)
                    activityProto.addCardInfo = drawAddCardProto2;
                else
                    continue;
            }
            else
            {
                // The instance must exist before unknown data can be attached to it, hence the
                // same lazy creation as the known fields.
                if (value == null)
                {
                    value = new global::myth.CardDrawActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // An unrecognised field number is copied raw into the object's extension data
                // rather than skipped. The matching Write later re-emits it through
                // AppendExtensionData.
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        // Reached when the message had no fields at all, for example a sub-item of length 0. An
        // empty instance is still returned, so the caller can assign it without a null check.
        if (value == null)
        {
            value = new global::myth.CardDrawActivityProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes discountId as an int32 varint and both times as int64 varints in fields 1 to 3, all
    /// unconditionally, then any retained unknown fields.
    /// </summary>
    private static void Write(global::myth.CardDrawDiscountProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.CardDrawDiscountProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.CardDrawDiscountProto), ((object) value).GetType());
        int discountId = value.discountId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(discountId, writer);
        long startTime = value.startTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        // Int64 varints carry seven payload bits per byte, so a value below 128 takes one byte and
        // larger values grow a byte per seven bits, up to ten bytes for negatives.
        global::ProtoBuf.ProtoWriter.WriteInt64(startTime, writer);
        long endTime = value.endTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt64(endTime, writer);
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Uses the same lazy-create, merge-into-existing loop as the activity reader. Fields may
    /// arrive in any order, and a repeated scalar keeps its last value.
    /// </summary>
    private static global::myth.CardDrawDiscountProto Read(global::myth.CardDrawDiscountProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawDiscountProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.discountId = reader.ReadInt32();
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawDiscountProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // startTime and endTime are read independently. A message carrying only one of
                // them leaves the other at whatever the instance already held.
                value.startTime = reader.ReadInt64();
            }
            else if (field == 3)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawDiscountProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.endTime = reader.ReadInt64();
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawDiscountProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // Unknown field numbers on a discount message are preserved the same way as on its
                // parent, so both levels round-trip independently.
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.CardDrawDiscountProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// Emits each element of cardItems as its own field-1 sub-message, then the two time fields. A
    /// null list and an empty list both produce no field-1 bytes, so the two cases cannot be told
    /// apart after a round trip.
    /// </summary>
    private static void Write(global::myth.CardDrawAddCardProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.CardDrawAddCardProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.CardDrawAddCardProto), ((object) value).GetType());
        List<global::myth.CardDrawAddCardItemProto> cardItems = value.cardItems;
        if (cardItems != null)
        {
            // The List<T> enumerator throws InvalidOperationException if the list is modified
            // while this loop is running.
            List<global::myth.CardDrawAddCardItemProto>.Enumerator enumerator = cardItems.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::myth.CardDrawAddCardItemProto current = enumerator.Current;
                // The header is repeated for every element, so a list of three items yields three
                // separate entries, each starting with byte 0x0A.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, writer);
                global::MySerializer.Write(current, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
        }
        long startTime = value.startTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt64(startTime, writer);
        long endTime = value.endTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt64(endTime, writer);
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Field 1 is a repeated message and is handled by the inner do-while; fields 2 and 3 follow
    /// the scalar pattern.
    /// </summary>
    private static global::myth.CardDrawAddCardProto Read(global::myth.CardDrawAddCardProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawAddCardProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                List<global::myth.CardDrawAddCardItemProto> drawAddCardItemProtoList = value.cardItems;
                if (drawAddCardItemProtoList == null)
                    drawAddCardItemProtoList = new List<global::myth.CardDrawAddCardItemProto>();
                // Records the field number of the header just read, so the do-while can keep
                // consuming elements while the next header carries the same number.
                int fieldNumber = reader.FieldNumber;
                // TryReadFieldHeader consumes the next header only when it matches fieldNumber;
                // otherwise it leaves it for the outer loop. With headers 1, 1, 2, 1, two elements
                // are read here, then field 2, then one more element on a second entry into this
                // branch.
                do
                {
                    List<global::myth.CardDrawAddCardItemProto> drawAddCardItemProtoList1 = drawAddCardItemProtoList;
                    global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each element is read starting from null, so every entry is a new instance
                    // rather than a merge into the previous one.
                    global::myth.CardDrawAddCardItemProto addCardItemProto = global::MySerializer.Read((global::myth.CardDrawAddCardItemProto) null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    drawAddCardItemProtoList1.Add(addCardItemProto);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawAddCardProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // The time fields use numbers 2 and 3 here, matching the order
                // CardDrawAddCardProto's Write uses.
                value.startTime = reader.ReadInt64();
            }
            else if (field == 3)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawAddCardProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.endTime = reader.ReadInt64();
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawAddCardProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.CardDrawAddCardProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes cardId and type as int32 varint fields 1 and 2, both unconditionally, followed by
    /// retained unknown fields.
    /// </summary>
    private static void Write(global::myth.CardDrawAddCardItemProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.CardDrawAddCardItemProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.CardDrawAddCardItemProto), ((object) value).GetType());
        int cardId = value.cardId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(cardId, writer);
        int type = value.type;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(type, writer);
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// The list reader calls this with null, so normally a fresh item is built. An item with no
    /// fields still yields an empty instance rather than null.
    /// </summary>
    private static global::myth.CardDrawAddCardItemProto Read(global::myth.CardDrawAddCardItemProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawAddCardItemProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.cardId = reader.ReadInt32();
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawAddCardItemProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // A repeated field 2 overwrites type; only the last occurrence is kept.
                value.type = reader.ReadInt32();
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.CardDrawAddCardItemProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.CardDrawAddCardItemProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes the repeated stageActivities as field 1, then optional field 2 and field 3
    /// sub-messages. Those use the same types as the per-stage message, so the same writer
    /// overloads serve both levels.
    /// </summary>
    private static void Write(global::myth.StageActivitiesProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.StageActivitiesProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.StageActivitiesProto), ((object) value).GetType());
        List<global::myth.StageActivityProto> stageActivities = value.stageActivities;
        if (stageActivities != null)
        {
            List<global::myth.StageActivityProto>.Enumerator enumerator = stageActivities.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::myth.StageActivityProto current = enumerator.Current;
                // One 0x0A-prefixed length-delimited entry per stage activity; an empty list
                // writes nothing for field 1.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, writer);
                global::MySerializer.Write(current, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
        }
        global::myth.StageCardDropMultipleProto multipleInfo = value.cardDropMultipleInfo;
        if (multipleInfo != null)
        {
            // Header byte (2 << 3) | 2 = 0x12 marks a length-delimited field 2; nothing is written
            // when the info is null.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) multipleInfo, writer);
            global::MySerializer.Write(multipleInfo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
        }
        global::myth.StageHalfEnergyProto halfEnergyInfo = value.halfEnergyInfo;
        if (halfEnergyInfo != null)
        {
            // Header byte 0x1A for field 3; omitted entirely when halfEnergyInfo is null.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) halfEnergyInfo, writer);
            global::MySerializer.Write(halfEnergyInfo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Field 1 collects stage entries with the repeated-message loop, while fields 2 and 3 merge
    /// into any existing sub-objects.
    /// </summary>
    private static global::myth.StageActivitiesProto Read(global::myth.StageActivitiesProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.StageActivitiesProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                List<global::myth.StageActivityProto> stageActivityProtoList = value.stageActivities;
                if (stageActivityProtoList == null)
                    stageActivityProtoList = new List<global::myth.StageActivityProto>();
                // Records the field number for the do-while, which consumes consecutive field-1
                // headers without returning to the outer loop.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    List<global::myth.StageActivityProto> stageActivityProtoList1 = stageActivityProtoList;
                    global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each StageActivityProto element is read from scratch by the overload below,
                    // which itself recurses into the drop-multiple and half-energy readers.
                    global::myth.StageActivityProto stageActivityProto = global::MySerializer.Read((global::myth.StageActivityProto) null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    stageActivityProtoList1.Add(stageActivityProto);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.StageActivitiesProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                global::myth.StageActivitiesProto activitiesProto = value;
                // The existing cardDropMultipleInfo is passed down, so a repeated field 2 updates
                // it field by field; for example, a later occurrence with only endTime keeps the
                // earlier multiple.
                global::myth.StageCardDropMultipleProto multipleProto1 = value.cardDropMultipleInfo;
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                global::myth.StageCardDropMultipleProto multipleProto2 = global::MySerializer.Read(multipleProto1, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                if (multipleProto2 != null)
                    activitiesProto.cardDropMultipleInfo = multipleProto2;
                else
                    continue;
            }
            else if (field == 3)
            {
                if (value == null)
                {
                    value = new global::myth.StageActivitiesProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                global::myth.StageActivitiesProto activitiesProto = value;
                // Same merge-and-assign-back pattern for halfEnergyInfo under field 3.
                global::myth.StageHalfEnergyProto halfEnergyProto1 = value.halfEnergyInfo;
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                global::myth.StageHalfEnergyProto halfEnergyProto2 = global::MySerializer.Read(halfEnergyProto1, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                if (halfEnergyProto2 != null)
                    activitiesProto.halfEnergyInfo = halfEnergyProto2;
                else
                    continue;
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.StageActivitiesProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // Unknown fields at the container level are kept on the container object, separate
                // from those kept on each stage entry.
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.StageActivitiesProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes stageId unconditionally, then the two optional nested messages under the same field
    /// numbers 2 and 3 that the container message uses.
    /// </summary>
    private static void Write(global::myth.StageActivityProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.StageActivityProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.StageActivityProto), ((object) value).GetType());
        int stageId = value.stageId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(stageId, writer);
        global::myth.StageCardDropMultipleProto multipleInfo = value.cardDropMultipleInfo;
        if (multipleInfo != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) multipleInfo, writer);
            global::MySerializer.Write(multipleInfo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
        }
        global::myth.StageHalfEnergyProto halfEnergyInfo = value.halfEnergyInfo;
        if (halfEnergyInfo != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) halfEnergyInfo, writer);
            global::MySerializer.Write(halfEnergyInfo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Mirrors the container reader, except that field 1 here is the scalar stageId rather than a
    /// repeated list.
    /// </summary>
    private static global::myth.StageActivityProto Read(global::myth.StageActivityProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.StageActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                // If stageId repeats, the last occurrence wins.
                value.stageId = reader.ReadInt32();
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.StageActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                global::myth.StageActivityProto stageActivityProto1 = value;
                global::myth.StageCardDropMultipleProto multipleProto1 = value.cardDropMultipleInfo;
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // The existing sub-object is handed to the nested reader, so pre-populated
                // instances keep fields the input does not mention.
                global::myth.StageCardDropMultipleProto multipleProto2 = global::MySerializer.Read(multipleProto1, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                if (multipleProto2 != null)
                    stageActivityProto1.cardDropMultipleInfo = multipleProto2;
                else
                    continue;
            }
            else if (field == 3)
            {
                if (value == null)
                {
                    value = new global::myth.StageActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                global::myth.StageActivityProto stageActivityProto1 = value;
                global::myth.StageHalfEnergyProto halfEnergyProto1 = value.halfEnergyInfo;
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // Passing halfEnergyInfo down lets a second field 3 adjust only the times it
                // carries.
                global::myth.StageHalfEnergyProto halfEnergyProto2 = global::MySerializer.Read(halfEnergyProto1, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                if (halfEnergyProto2 != null)
                    stageActivityProto1.halfEnergyInfo = halfEnergyProto2;
                else
                    continue;
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.StageActivityProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.StageActivityProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// multiple is an int32 in field 1 and the two times are int64 in fields 2 and 3, all written
    /// even when zero. For example, multiple = 2 yields the bytes 08 02.
    /// </summary>
    private static void Write(global::myth.StageCardDropMultipleProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.StageCardDropMultipleProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.StageCardDropMultipleProto), ((object) value).GetType());
        int multiple = value.multiple;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(multiple, writer);
        long startTime = value.startTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt64(startTime, writer);
        long endTime = value.endTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt64(endTime, writer);
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Same lazy-create loop. Because every field is optional on input, a sub-message carrying only
    /// multiple leaves both times at the instance's existing values.
    /// </summary>
    private static global::myth.StageCardDropMultipleProto Read(global::myth.StageCardDropMultipleProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.StageCardDropMultipleProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.multiple = reader.ReadInt32();
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.StageCardDropMultipleProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.startTime = reader.ReadInt64();
            }
            else if (field == 3)
            {
                if (value == null)
                {
                    value = new global::myth.StageCardDropMultipleProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.endTime = reader.ReadInt64();
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.StageCardDropMultipleProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.StageCardDropMultipleProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// With only two fields, the times sit at numbers 1 and 2 here, unlike the three-field messages
    /// where they are 2 and 3. The reader and writer for each type must agree on these numbers.
    /// Headers are 0x08 and 0x10.
    /// </summary>
    private static void Write(global::myth.StageHalfEnergyProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.StageHalfEnergyProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.StageHalfEnergyProto), ((object) value).GetType());
        long startTime = value.startTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt64(startTime, writer);
        long endTime = value.endTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt64(endTime, writer);
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Field 1 is startTime and field 2 is endTime. Any other number, including 3, goes to
    /// extension data instead of being read as a time.
    /// </summary>
    private static global::myth.StageHalfEnergyProto Read(global::myth.StageHalfEnergyProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.StageHalfEnergyProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.startTime = reader.ReadInt64();
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.StageHalfEnergyProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.endTime = reader.ReadInt64();
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.StageHalfEnergyProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.StageHalfEnergyProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes each slot as a field-1 sub-message through the TargetSandboxSlotProto overload, then
    /// leader as a field-2 varint, then retained unknown fields.
    /// </summary>
    private static void Write(global::myth.TargetSandboxProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.TargetSandboxProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.TargetSandboxProto), ((object) value).GetType());
        List<global::myth.TargetSandboxSlotProto> slots = value.slots;
        if (slots != null)
        {
            List<global::myth.TargetSandboxSlotProto>.Enumerator enumerator = slots.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::myth.TargetSandboxSlotProto current = enumerator.Current;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object) current, writer);
                global::MySerializer.Write(current, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
        }
        // leader is always written, so leader = 0 still produces the bytes 10 00.
        int leader = value.leader;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(leader, writer);
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }

    /// <summary>
    /// Slots are read one sub-message at a time through the repeated-field loop; leader is a plain
    /// int32 where the last occurrence wins.
    /// </summary>
    private static global::myth.TargetSandboxProto Read(global::myth.TargetSandboxProto value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    value = new global::myth.TargetSandboxProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                List<global::myth.TargetSandboxSlotProto> sandboxSlotProtoList = value.slots;
                if (sandboxSlotProtoList == null)
                    sandboxSlotProtoList = new List<global::myth.TargetSandboxSlotProto>();
                // Records the slot field number so that consecutive slot headers are consumed
                // inside the do-while.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    List<global::myth.TargetSandboxSlotProto> sandboxSlotProtoList1 = sandboxSlotProtoList;
                    global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each slot is read from null, so even two identical consecutive slots become
                    // two distinct instances.
                    global::myth.TargetSandboxSlotProto sandboxSlotProto = global::MySerializer.Read((global::myth.TargetSandboxSlotProto) null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    sandboxSlotProtoList1.Add(sandboxSlotProto);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
            }
            else if (field == 2)
            {
                if (value == null)
                {
                    value = new global::myth.TargetSandboxProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                value.leader = reader.ReadInt32();
            }
            else
            {
                if (value == null)
                {
                    value = new global::myth.TargetSandboxProto();
                    global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
                }
                reader.AppendExtensionData((global::ProtoBuf.IExtensible) value);
            }
        }
        if (value == null)
        {
            value = new global::myth.TargetSandboxProto();
            global::ProtoBuf.ProtoReader.NoteObject((object) value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes slotId, cardId and cardlevel as int32 varint fields 1 to 3 in that order, each
    /// unconditionally, followed by retained unknown fields.
    /// </summary>
    private static void Write(global::myth.TargetSandboxSlotProto value, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object) value).GetType() != typeof(global::myth.TargetSandboxSlotProto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.TargetSandboxSlotProto), ((object) value).GetType());
        int slotId = value.slotId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(slotId, writer);
        int cardId = value.cardId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(cardId, writer);
        int cardlevel = value.cardlevel;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(cardlevel, writer);
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible) value, writer);
    }
}
