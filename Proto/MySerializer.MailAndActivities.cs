/*
 * Converts mail records and activity records to and from the protobuf wire format by hand, with
 * one Write and one Read overload per message type inside a protobuf-net TypeModel. Each Write
 * emits fields in ascending field-number order. Nested messages go through the matching Write
 * overload inside length-prefixed sub-items, and each Write ends by replaying any extension data
 * the object carries. Each Read loops over field headers until the current message or sub-item
 * ends, creates the target object lazily on the first field, and routes unknown field numbers into
 * extension data. It calls the matching Read overload between StartSubItem and EndSubItem for
 * nested messages, and the captured extension data lets Write reproduce fields these methods do
 * not know.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

public sealed partial class MySerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes a MailListProto in which field 1 is a repeated MailBriefProto and any other number
    /// is kept as extension data. An empty message still yields a new instance because of the check
    /// after the loop.
    /// </summary>
    private static global::myth.MailListProto Read(global::myth.MailListProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns zero when the enclosing sub-item or the stream has no more
        // fields, and that ends the loop.
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                // The default branch catches every field number that has no case below, wherever
                // it sits in the switch.
                default:
                    // The instance is created only when a field arrives, and NoteObject registers
                    // it with the reader before any nested read happens.
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailListProto(), source);
                    // Unknown fields are copied into the object's extension data so that the final
                    // AppendExtensionData call in a Write can emit them again.
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailListProto(), source);
                    // Items are added to the list taken from instance.mailBriefs, or to a new list
                    // when that property is null.
                    List<global::myth.MailBriefProto> mailBriefs = instance.mailBriefs;
                    if (mailBriefs == null) mailBriefs = new List<global::myth.MailBriefProto>();
                    // The field number is kept so the loop below can consume consecutive entries
                    // of the same repeated field without going back through the switch.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        List<global::myth.MailBriefProto> obj = mailBriefs;
                        // Each element is a length-delimited sub-message. StartSubItem limits the
                        // reader to its bytes so the nested Read stops at its end, and EndSubItem
                        // must follow to move past it.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Passing null makes the nested Read build a new MailBriefProto for every
                        // element, so elements never merge into each other.
                        global::myth.MailBriefProto item = Read((global::myth.MailBriefProto)null, source);
                        ProtoReader.EndSubItem(token, source);
                        obj.Add(item);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    break;
            }
        // Guarantees a non-null result when the message had no fields at all, such as a
        // zero-length sub-item.
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailListProto(), source);
        return instance;
    }

    /// <summary>
    /// Encodes a MailBriefProto as fields 1 to 4. mailId, status and hasReward are written even
    /// when zero or false. title is omitted only when it is null, so an empty title still goes out
    /// as a zero-length string.
    /// </summary>
    private static void Write(global::myth.MailBriefProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted; an instance of a subclass throws instead of being
        // written without its extra members.
        if(instance.GetType() != typeof(global::myth.MailBriefProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.MailBriefProto), instance.GetType());
        long num = instance.mailId;
        // A varint header for field 1 is the single tag byte 0x08, computed as (1 << 3) | 0.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        // The property is read once inside the condition, and the same value is then written.
        string str = default(string);
        if (null != (str = instance.title))
        {
            // Field 2 uses the length-delimited wire type, giving tag byte 0x12 from (2 << 3) | 2,
            // followed by the UTF-8 byte length and the bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str, dest);
        }
        int num2 = instance.status;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        // Under standard protobuf varint encoding, a negative status is sign-extended to ten
        // bytes, while values 0 to 127 take one byte.
        global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        bool flag = instance.hasReward;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
        // Extension data goes last, after all known fields, and carries the bytes captured by the
        // matching Read.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes a MailBriefProto and fills only the fields present in the input. When an existing
    /// instance is passed in, absent fields keep their current values.
    /// </summary>
    private static global::myth.MailBriefProto Read(global::myth.MailBriefProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailBriefProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailBriefProto(), source);
                    // Read as a 64-bit varint to match the WriteInt64 in Write; a mailId of 5
                    // arrives as the bytes 0x08 0x05.
                    instance.mailId = source.ReadInt64();
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailBriefProto(), source);
                    global::myth.MailBriefProto obj = instance;
                    string str;
                    // A null result leaves title untouched, while an empty string is stored.
                    if (null != (str = source.ReadString()))
                        obj.title = str;
                    break;
                case 3:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailBriefProto(), source);
                    instance.status = source.ReadInt32();
                    break;
                case 4:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailBriefProto(), source);
                    instance.hasReward = source.ReadBoolean();
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailBriefProto(), source);
        return instance;
    }

    /// <summary>
    /// Encodes the two counters as varint fields 1 and 2 and writes both even when zero, so output
    /// from this method always contains both fields.
    /// </summary>
    private static void Write(global::myth.MailNumProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(global::myth.MailNumProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.MailNumProto), instance.GetType());
        int num = instance.totalNum;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        int num1 = instance.unreadNum;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num1, dest);
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes the two counters. A field absent from the input leaves that counter as the instance
    /// already held it.
    /// </summary>
    private static global::myth.MailNumProto Read(global::myth.MailNumProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailNumProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailNumProto(), source);
                    instance.totalNum = source.ReadInt32();
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailNumProto(), source);
                    instance.unreadNum = source.ReadInt32();
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailNumProto(), source);
        return instance;
    }

    /// <summary>
    /// Encodes mailId and status as varints that are always written. The nested content is written
    /// as a length-delimited sub-message in field 2, which is skipped when content is null.
    /// </summary>
    private static void Write(global::myth.MailProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(global::myth.MailProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.MailProto), instance.GetType());
        // The token is only meaningful between the StartSubItem and EndSubItem calls below.
        SubItemToken token = default(SubItemToken);
        long num = instance.mailId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        global::myth.MailContentProto content = default(global::myth.MailContentProto);
        if (null != (content = instance.content))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            // StartSubItem opens the length-prefixed body for field 2, the recursive Write fills
            // it, and EndSubItem closes it with its length. The three calls must stay in this
            // order and in pairs.
            token = ProtoWriter.StartSubItem(content, dest);
            Write(content, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        int num1 = instance.status;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num1, dest);
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes a MailProto. Field 2 is merged into any content the instance already holds, and the
    /// scalar fields overwrite the instance's members only when they are present.
    /// </summary>
    private static global::myth.MailProto Read(global::myth.MailProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailProto(), source);
                    instance.mailId = source.ReadInt64();
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailProto(), source);
                    global::myth.MailProto obj = instance;
                    // Passing the existing content merges the incoming fields into it instead of
                    // replacing it. Two field 2 entries for the same mail therefore combine, and
                    // later scalar values overwrite earlier ones.
                    global::myth.MailContentProto current = instance.content;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    global::myth.MailContentProto contentProto = Read(current, source);
                    ProtoReader.EndSubItem(token, source);
                    // The result is assigned back, so content created inside the nested Read is
                    // attached when the property was null.
                    if (null != contentProto)
                        obj.content = contentProto;
                    break;
                case 3:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailProto(), source);
                    instance.status = source.ReadInt32();
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailProto(), source);
        return instance;
    }

    /// <summary>
    /// Encodes title, description and an optional reward. The strings are checked only for null, so
    /// empty strings are written as zero-length fields, unlike the activity writers below, which
    /// also drop empty strings.
    /// </summary>
    private static void Write(global::myth.MailContentProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(global::myth.MailContentProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.MailContentProto), instance.GetType());
        SubItemToken token = default(SubItemToken);
        string str = default(string);
        if (null != (str = instance.title))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str, dest);
        }
        string str1 = default(string);
        if (null != (str1 = instance.description))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str1, dest);
        }
        global::myth.RewardProto reward = default(global::myth.RewardProto);
        if (null != (reward = instance.reward))
        {
            // The reward body is written by the RewardProto overload of Write and framed like the
            // other nested messages.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            token = ProtoWriter.StartSubItem(reward, dest);
            Write(reward, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes mail content. Strings are stored only when non-null, and field 3 is merged into any
    /// reward already present.
    /// </summary>
    private static global::myth.MailContentProto Read(global::myth.MailContentProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailContentProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailContentProto(), source);
                    global::myth.MailContentProto obj = instance;
                    string str;
                    if (null != (str = source.ReadString()))
                        obj.title = str;
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailContentProto(), source);
                    global::myth.MailContentProto obj1 = instance;
                    string str1;
                    if (null != (str1 = source.ReadString()))
                        obj1.description = str1;
                    break;
                case 3:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailContentProto(), source);
                    global::myth.MailContentProto obj2 = instance;
                    // The existing reward is handed to the RewardProto Read overload, so repeated
                    // field 3 entries accumulate into one object rather than the last one
                    // replacing the others.
                    global::myth.RewardProto current = instance.reward;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    global::myth.RewardProto reward = Read(current, source);
                    ProtoReader.EndSubItem(token, source);
                    if (null != reward)
                        obj2.reward = reward;
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.MailContentProto(), source);
        return instance;
    }

    /// <summary>
    /// activityId and itemId are always written. helperId is written only when nonzero, so a
    /// helperId of 0 produces no field 3 at all.
    /// </summary>
    private static void Write(global::myth.EnterActivityStageProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(global::myth.EnterActivityStageProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.EnterActivityStageProto), instance.GetType());
        int num = instance.activityId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        int num8 = instance.itemId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num8, dest);
        int num1 = instance.helperId;
        if (num1 != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num1, dest);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes the three integers. Because Write omits helperId when it is zero, a missing field 3
    /// here leaves helperId as the instance already had it.
    /// </summary>
    private static global::myth.EnterActivityStageProto Read(global::myth.EnterActivityStageProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.EnterActivityStageProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.EnterActivityStageProto(), source);
                    instance.activityId = source.ReadInt32();
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.EnterActivityStageProto(), source);
                    instance.itemId = source.ReadInt32();
                    break;
                case 3:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.EnterActivityStageProto(), source);
                    instance.helperId = source.ReadInt32();
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.EnterActivityStageProto(), source);
        return instance;
    }

    /// <summary>
    /// Encodes an activity entry in fields 1 to 9. id, type and gotten are always written. title
    /// and icon are dropped when null or empty, value1 and value2 when zero, and reward when null,
    /// and each element of exchangeItems is written as its own field 8 entry.
    /// </summary>
    private static void Write(global::myth.NormalActivityItemProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(global::myth.NormalActivityItemProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.NormalActivityItemProto), instance.GetType());
        SubItemToken token = default(SubItemToken);
        int num = instance.id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        int num6 = instance.type;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num6, dest);
        string str = default(string);
        // An empty title is treated like a missing one, so the reader receives no field 3 for it
        // and keeps its own title.
        if (null != (str = instance.title) && str != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str, dest);
        }
        string str2 = default(string);
        if (null != (str2 = instance.icon) && str2 != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str2, dest);
        }
        global::myth.RewardProto reward = default(global::myth.RewardProto);
        if (null != (reward = instance.reward))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            token = ProtoWriter.StartSubItem(reward, dest);
            Write(reward, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        int num3 = instance.value1;
        if (num3 != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
        int num4 = instance.value2;
        if (num4 != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }
        List<global::myth.VariableValueProto> exchangeItems = default(List<global::myth.VariableValueProto>);
        // A null list writes nothing, and an empty list also writes nothing, so the two cannot be
        // told apart after a round trip.
        if (null != (exchangeItems = instance.exchangeItems))
            foreach (global::myth.VariableValueProto i in exchangeItems)
            {
                // Each element gets its own header, tag byte 0x42 from (8 << 3) | 2, and its own
                // length prefix; elements are not combined into one field.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                token = ProtoWriter.StartSubItem(i, dest);
                Write(i, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        bool flag1 = instance.gotten;
        // gotten is written even when false: tag byte 0x48 followed by 0x00 or 0x01.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag1, dest);
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes an activity entry. Scalars and strings overwrite the instance's members only when
    /// present, field 5 is merged into the existing reward, and field 8 reads a run of
    /// VariableValueProto elements.
    /// </summary>
    private static global::myth.NormalActivityItemProto Read(global::myth.NormalActivityItemProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    instance.id = source.ReadInt32();
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    instance.type = source.ReadInt32();
                    break;
                case 3:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    global::myth.NormalActivityItemProto obj = instance;
                    string str;
                    if (null != (str = source.ReadString()))
                        obj.title = str;
                    break;
                case 4:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    global::myth.NormalActivityItemProto obj1 = instance;
                    string str1;
                    if (null != (str1 = source.ReadString()))
                        obj1.icon = str1;
                    break;
                case 5:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    global::myth.NormalActivityItemProto obj2 = instance;
                    global::myth.RewardProto current = instance.reward;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // The RewardProto overload receives the current reward, so a reward already on
                    // the instance is filled in rather than replaced.
                    global::myth.RewardProto reward = Read(current, source);
                    ProtoReader.EndSubItem(token, source);
                    if (null != reward)
                        obj2.reward = reward;
                    break;
                case 6:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    instance.value1 = source.ReadInt32();
                    break;
                case 7:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    instance.value2 = source.ReadInt32();
                    break;
                case 8:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    // Elements go into the list taken from exchangeItems, or a new list when that
                    // property is null. Each element is read into a fresh VariableValueProto.
                    List<global::myth.VariableValueProto> exchangeItems = instance.exchangeItems;
                    if (exchangeItems == null) exchangeItems = new List<global::myth.VariableValueProto>();
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        List<global::myth.VariableValueProto> list = exchangeItems;
                        SubItemToken itemToken = ProtoReader.StartSubItem(source);
                        global::myth.VariableValueProto item = Read((global::myth.VariableValueProto)null, source);
                        ProtoReader.EndSubItem(itemToken, source);
                        list.Add(item);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    break;
                case 9:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
                    instance.gotten = source.ReadBoolean();
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemProto(), source);
        return instance;
    }

    /// <summary>
    /// Encodes a group id and its entries. Each NormalActivityItemProto becomes a separate
    /// length-delimited field 2 written by the overload above.
    /// </summary>
    private static void Write(global::myth.NormalActivityItemsProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(global::myth.NormalActivityItemsProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.NormalActivityItemsProto), instance.GetType());
        int num = instance.id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        List<global::myth.NormalActivityItemProto> items = default(List<global::myth.NormalActivityItemProto>);
        if (null != (items = instance.items))
            foreach (global::myth.NormalActivityItemProto i in items)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                // Each entry opens and closes its own sub-item, so a token is taken per element.
                SubItemToken token = ProtoWriter.StartSubItem(i, dest);
                Write(i, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes a group. Field 1 sets id, and every run of field 2 headers reads a fresh
    /// NormalActivityItemProto per entry through the Read overload above.
    /// </summary>
    private static global::myth.NormalActivityItemsProto Read(global::myth.NormalActivityItemsProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemsProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemsProto(), source);
                    instance.id = source.ReadInt32();
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemsProto(), source);
                    List<global::myth.NormalActivityItemProto> items = instance.items;
                    if (items == null) items = new List<global::myth.NormalActivityItemProto>();
                    // With headers 2, 2, 2 the do-while below reads three entries in one pass of
                    // the switch.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        List<global::myth.NormalActivityItemProto> obj = items;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        global::myth.NormalActivityItemProto item = Read((global::myth.NormalActivityItemProto)null, source);
                        ProtoReader.EndSubItem(token, source);
                        obj.Add(item);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityItemsProto(), source);
        return instance;
    }

    /// <summary>
    /// Encodes an activity header in which only id is always written. recommend, startTime and
    /// endTime are skipped when zero, and title and icon when null or empty, so an activity with
    /// all of those at their defaults encodes to just its id field.
    /// </summary>
    private static void Write(global::myth.NormalActivityProto instance, global::ProtoBuf.ProtoWriter dest)
    {
        if(instance.GetType() != typeof(global::myth.NormalActivityProto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.NormalActivityProto), instance.GetType());
        int num = instance.id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        int num1 = instance.recommend;
        if (num1 != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num1, dest);
        }
        string str = default(string);
        if (null != (str = instance.title) && str != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str, dest);
        }
        string str1 = default(string);
        if (null != (str1 = instance.icon) && str1 != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str1, dest);
        }
        // The times are written as 64-bit varints, so values beyond the int range are kept whole.
        long num2 = instance.startTime;
        if (num2 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        long num3 = instance.endTime;
        if (num3 != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num3, dest);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Decodes an activity header. Fields 5 and 6 are read with ReadInt64 to match their 64-bit
    /// writes. Every field missing from the input, including those Write skipped for being zero or
    /// empty, leaves the matching member as it was.
    /// </summary>
    private static global::myth.NormalActivityProto Read(global::myth.NormalActivityProto instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch (num)
            {
                default:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
                    source.AppendExtensionData(instance);
                    break;
                case 1:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
                    instance.id = source.ReadInt32();
                    break;
                case 2:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
                    instance.recommend = source.ReadInt32();
                    break;
                case 3:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
                    global::myth.NormalActivityProto obj = instance;
                    string str;
                    // As in the other readers, a null string leaves the title untouched and an
                    // empty string is stored.
                    if (null != (str = source.ReadString()))
                        obj.title = str;
                    break;
                case 4:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
                    global::myth.NormalActivityProto obj1 = instance;
                    string str1;
                    if (null != (str1 = source.ReadString()))
                        obj1.icon = str1;
                    break;
                case 5:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
                    instance.startTime = source.ReadInt64();
                    break;
                case 6:
                    if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
                    instance.endTime = source.ReadInt64();
                    break;
            }
        if (instance == null) ProtoReader.NoteObject(instance = new global::myth.NormalActivityProto(), source);
        return instance;
    }
}
