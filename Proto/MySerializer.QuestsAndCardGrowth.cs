/*
 * Serializes and deserializes quest, card-growth, sign-in, liveness and draw message types in the
 * protocol-buffer wire format through protobuf-net's ProtoWriter and ProtoReader, as one part of
 * the MySerializer type model. Each type has a Write overload that emits its fields in
 * field-number order and a Read overload that loops over field headers and creates the object when
 * the first field arrives. Nested and repeated message fields are written as length-prefixed
 * sub-items by calling the matching Write overload between StartSubItem and EndSubItem. They are
 * read back by calling the matching Read overload inside the same bracketing. Unknown fields are
 * stored as extension data on read and appended again on write.
 */
using System;
using ProtoBuf.Meta;
using myth;
using System.Collections.Generic;
using ProtoBuf;

public sealed partial class MySerializer : TypeModel
{
	/// <summary>
	/// Writes each element of activities as field 1 with wire type String, so every element starts
	/// with header byte 0x0A ((1 &lt;&lt; 3) | 2) followed by a length and the element's own
	/// fields; a null or empty list writes nothing for field 1.
	/// </summary>
	private static void Write(myth.NormalActivitiesProto obj, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact runtime type is accepted; an instance of a subclass makes
		// ThrowUnexpectedSubtype throw before any byte of this message is written.
		if (obj.GetType() != typeof(myth.NormalActivitiesProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.NormalActivitiesProto), obj.GetType());
		List<myth.NormalActivityProto> list0 = obj.activities;
		if (list0 != null)
		{
			List<myth.NormalActivityProto>.Enumerator en0 = list0.GetEnumerator();
			while (en0.MoveNext())
			{
				ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				// StartSubItem returns the token that EndSubItem needs to close the
				// length-prefixed element once Write has produced its body, so these three calls
				// must stay paired and in this order.
				var tok0 = ProtoWriter.StartSubItem(en0.Current, writer);
				Write(en0.Current, writer);
				ProtoWriter.EndSubItem(tok0, writer);
			}
		}
		// Re-emits any unknown fields that Read stored on obj through AppendExtensionData, placing
		// them after all known fields.
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Pass null to get a new object, or an existing instance to merge fields into it; a non-null
	/// object is returned even when the input holds no fields at all.
	/// </summary>
	private static NormalActivitiesProto Read(NormalActivitiesProto obj, ProtoReader reader)
	{
		int num0;
		// ReadFieldHeader yields the next field number and 0 at the end of the current message or
		// sub-item, which ends the loop.
		while ((num0 = reader.ReadFieldHeader()) > 0)
		{
			switch (num0)
			{
				// The object is created lazily on the first field, and NoteObject registers the
				// new instance with the reader's object tracking.
				case 1: if (obj == null) { obj = new myth.NormalActivitiesProto(); ProtoReader.NoteObject(obj, reader); }
					List<myth.NormalActivityProto> list1 = obj.activities;
					if (list1 == null) list1 = new List<myth.NormalActivityProto>();
					// Consecutive field-1 entries are handled in this inner loop:
					// TryReadFieldHeader(1) consumes the next header only when it is field 1 again
					// and otherwise leaves it for the outer loop. For example, three activity
					// entries back to back are all read here before control returns to the switch.
					do
					{
						// Each element is read into a fresh object (default passes null) inside
						// its own length-bounded sub-item, so the element's Read stops at the
						// element's end instead of running into the parent's remaining fields.
						global::System.Collections.Generic.List<myth.NormalActivityProto> list2 = list1; ProtoBuf.SubItemToken subTok0 = ProtoReader.StartSubItem(reader); NormalActivityProto item1 = Read(default(NormalActivityProto), reader); ProtoReader.EndSubItem(subTok0, reader);
						list2.Add(item1);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			// Any field number the switch does not handle lands here and is kept as extension data
			// rather than discarded.
			if (obj == null) { obj = new myth.NormalActivitiesProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		// Covers an empty message: when no field was read the loop never created obj, so an empty
		// instance is made here.
		if (obj == null) { obj = new myth.NormalActivitiesProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// cardInstId is always written, even when zero; foodCardInstIds is written unpacked, with one
	/// field-2 header per value.
	/// </summary>
	private static void Write(myth.CardFoodsProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CardFoodsProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CardFoodsProto), obj.GetType());
		int val1 = obj.cardInstId;
		ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		// Example: cardInstId 150 becomes 0x08 0x96 0x01, where 0x08 is (1 << 3) | 0 for varint
		// field 1. A negative value is written as a sign-extended int32 varint and takes ten
		// bytes.
		ProtoWriter.WriteInt32(val1, writer);
		List<int> list3 = obj.foodCardInstIds;
		if (list3 != null)
		{
			List<int>.Enumerator en1 = list3.GetEnumerator();
			while (en1.MoveNext())
			{
				// Each id gets its own header 0x10 ((2 << 3) | 0); Read accepts this form and the
				// packed form alike.
				ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(en1.Current, writer);
			}
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static CardFoodsProto Read(CardFoodsProto obj, ProtoReader reader)
	{
		int num1;
		while ((num1 = reader.ReadFieldHeader()) > 0)
		{
			switch (num1)
			{
				case 1: if (obj == null) { obj = new myth.CardFoodsProto(); ProtoReader.NoteObject(obj, reader); }
					obj.cardInstId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.CardFoodsProto(); ProtoReader.NoteObject(obj, reader); }
					List<int> list4 = obj.foodCardInstIds;
					if (list4 == null) list4 = new List<int>();
					// Field 2 can arrive unpacked (wire type Variant, one header per value) or
					// packed (wire type String, one length-prefixed block of varints), so the wire
					// type of the header just read selects the decoding path.
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						// The value belonging to the header already read is taken first, then
						// TryReadFieldHeader(2) pulls in further adjacent field-2 entries.
						do
						{
							list4.Add(reader.ReadInt32());
						} while (reader.TryReadFieldHeader(2));
					}
					else
					{
						// packed
						ProtoBuf.SubItemToken pack0 = ProtoReader.StartSubItem(reader);
						while (ProtoReader.HasSubValue(WireType.Variant, reader)) list4.Add(reader.ReadInt32());
						// HasSubValue stays true while varints remain inside the packed block, and
						// EndSubItem returns to the enclosing message. For example, packed ids 3
						// and 7 arrive as 0x12 0x02 0x03 0x07: header (2 << 3) | 2, length 2, then
						// the two values.
						ProtoReader.EndSubItem(pack0, reader);
					}
					continue;
			}
			if (obj == null) { obj = new myth.CardFoodsProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CardFoodsProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// All three int fields are written unconditionally in order 1, 2, 3, so a zero value still
	/// costs two bytes: its header and 0x00.
	/// </summary>
	private static void Write(myth.CardLevelExperienceProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CardLevelExperienceProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CardLevelExperienceProto), obj.GetType());
		int val2 = obj.cardInstId;
		ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val2, writer);
		int val3 = obj.level;
		ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val3, writer);
		int val4 = obj.experience;
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val4, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Fields may arrive in any order; each case overwrites its property, so a field that appears
	/// twice keeps the last value read.
	/// </summary>
	private static CardLevelExperienceProto Read(CardLevelExperienceProto obj, ProtoReader reader)
	{
		int num2;
		while ((num2 = reader.ReadFieldHeader()) > 0)
		{
			switch (num2)
			{
				case 1: if (obj == null) { obj = new myth.CardLevelExperienceProto(); ProtoReader.NoteObject(obj, reader); }
					obj.cardInstId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.CardLevelExperienceProto(); ProtoReader.NoteObject(obj, reader); }
					obj.level = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.CardLevelExperienceProto(); ProtoReader.NoteObject(obj, reader); }
					obj.experience = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.CardLevelExperienceProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CardLevelExperienceProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Same layout as the card-level message: three varint ints in fields 1 to 3, none of them
	/// skipped when zero.
	/// </summary>
	private static void Write(myth.FriendLeaderCardChangeProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.FriendLeaderCardChangeProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.FriendLeaderCardChangeProto), obj.GetType());
		int val5 = obj.friendId;
		ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val5, writer);
		int val6 = obj.leaderCardId;
		ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val6, writer);
		int val7 = obj.leaderCardLevel;
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val7, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// A field absent from the input leaves its property as obj already held it, or at its default
	/// when the object is created here.
	/// </summary>
	private static FriendLeaderCardChangeProto Read(FriendLeaderCardChangeProto obj, ProtoReader reader)
	{
		int num3;
		while ((num3 = reader.ReadFieldHeader()) > 0)
		{
			switch (num3)
			{
				case 1: if (obj == null) { obj = new myth.FriendLeaderCardChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.friendId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.FriendLeaderCardChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.leaderCardId = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.FriendLeaderCardChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.leaderCardLevel = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.FriendLeaderCardChangeProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.FriendLeaderCardChangeProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	private static void Write(myth.QuestProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.QuestProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.QuestProto), obj.GetType());
		int val8 = obj.questId;
		ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val8, writer);
		bool val9 = obj.finished;
		// finished is written only when true, so a false flag produces no bytes and a reader
		// creating a new object leaves it at false. A true flag encodes as 0x10 0x01.
		if (val9)
		{
			ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoWriter.WriteBoolean(val9, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static QuestProto Read(QuestProto obj, ProtoReader reader)
	{
		int num4;
		while ((num4 = reader.ReadFieldHeader()) > 0)
		{
			switch (num4)
			{
				case 1: if (obj == null) { obj = new myth.QuestProto(); ProtoReader.NoteObject(obj, reader); }
					obj.questId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.QuestProto(); ProtoReader.NoteObject(obj, reader); }
					obj.finished = reader.ReadBoolean();
					continue;
			}
			if (obj == null) { obj = new myth.QuestProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.QuestProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Writes each quest as a length-prefixed field-1 sub-item through the QuestProto overload of
	/// Write; a null list contributes no field-1 entries.
	/// </summary>
	private static void Write(myth.QuestsProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.QuestsProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.QuestsProto), obj.GetType());
		List<myth.QuestProto> list5 = obj.quests;
		if (list5 != null)
		{
			List<myth.QuestProto>.Enumerator en2 = list5.GetEnumerator();
			while (en2.MoveNext())
			{
				ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				var tok1 = ProtoWriter.StartSubItem(en2.Current, writer);
				Write(en2.Current, writer);
				ProtoWriter.EndSubItem(tok1, writer);
			}
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static QuestsProto Read(QuestsProto obj, ProtoReader reader)
	{
		int num5;
		while ((num5 = reader.ReadFieldHeader()) > 0)
		{
			switch (num5)
			{
				case 1: if (obj == null) { obj = new myth.QuestsProto(); ProtoReader.NoteObject(obj, reader); }
					// Read elements are added to list6; an existing quests list on a passed-in
					// object is extended rather than cleared.
					List<myth.QuestProto> list6 = obj.quests;
					if (list6 == null) list6 = new List<myth.QuestProto>();
					do
					{
						// Each quest is decoded by the QuestProto overload of Read, starting from
						// null, within the bounds of its own sub-item.
						global::System.Collections.Generic.List<myth.QuestProto> list7 = list6; ProtoBuf.SubItemToken subTok1 = ProtoReader.StartSubItem(reader); QuestProto item2 = Read(default(QuestProto), reader); ProtoReader.EndSubItem(subTok1, reader);
						list7.Add(item2);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			if (obj == null) { obj = new myth.QuestsProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.QuestsProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Six int counters and flags go out as varint fields 1 to 6 in that order, each even when
	/// zero; the nested livenessTarget follows as field 7 only when it is set.
	/// </summary>
	private static void Write(myth.ContSignProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.ContSignProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.ContSignProto), obj.GetType());
		int val10 = obj.cumulativeNum;
		ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val10, writer);
		int val11 = obj.cumulativeRewardNum;
		ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val11, writer);
		int val12 = obj.consecutiveNum;
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val12, writer);
		int val13 = obj.consecutiveReceiveFlag;
		ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val13, writer);
		int val14 = obj.liveness;
		ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val14, writer);
		int val15 = obj.livenessReceiveFlag;
		ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val15, writer);
		myth.LivenessTargetProto val16 = obj.livenessTarget;
		// When present, livenessTarget becomes header 0x3A ((7 << 3) | 2), a length, and the bytes
		// produced by the LivenessTargetProto overload of Write.
		if (val16 != null)
		{
			ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
			var tok2 = ProtoWriter.StartSubItem(val16, writer);
			Write(val16, writer);
			ProtoWriter.EndSubItem(tok2, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static ContSignProto Read(ContSignProto obj, ProtoReader reader)
	{
		int num6;
		while ((num6 = reader.ReadFieldHeader()) > 0)
		{
			switch (num6)
			{
				case 1: if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
					obj.cumulativeNum = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
					obj.cumulativeRewardNum = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
					obj.consecutiveNum = reader.ReadInt32();
					continue;
				case 4: if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
					obj.consecutiveReceiveFlag = reader.ReadInt32();
					continue;
				case 5: if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
					obj.liveness = reader.ReadInt32();
					continue;
				case 6: if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
					obj.livenessReceiveFlag = reader.ReadInt32();
					continue;
				case 7: if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
					// The current livenessTarget is passed to Read so that field-7 data merges
					// into the existing nested object rather than replacing it; the returned
					// object is stored back on obj only when it is non-null.
					ContSignProto newVal0 = obj; myth.LivenessTargetProto oldVal0 = obj.livenessTarget; ProtoBuf.SubItemToken subTok2 = ProtoReader.StartSubItem(reader); myth.LivenessTargetProto item3 = Read(oldVal0, reader); ProtoReader.EndSubItem(subTok2, reader); if (item3 != null) { newVal0.livenessTarget = item3; }
					continue;
			}
			if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.ContSignProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Writes sign, normalStage and heroStage as varint fields 1, 2 and 3, each written even when
	/// zero.
	/// </summary>
	private static void Write(myth.LivenessTargetProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.LivenessTargetProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.LivenessTargetProto), obj.GetType());
		int val17 = obj.sign;
		ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val17, writer);
		int val18 = obj.normalStage;
		ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val18, writer);
		int val19 = obj.heroStage;
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val19, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reached from the ContSignProto field-7 case with the existing nested object, or with null
	/// when none is set yet.
	/// </summary>
	private static LivenessTargetProto Read(LivenessTargetProto obj, ProtoReader reader)
	{
		int num7;
		while ((num7 = reader.ReadFieldHeader()) > 0)
		{
			switch (num7)
			{
				case 1: if (obj == null) { obj = new myth.LivenessTargetProto(); ProtoReader.NoteObject(obj, reader); }
					obj.sign = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.LivenessTargetProto(); ProtoReader.NoteObject(obj, reader); }
					obj.normalStage = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.LivenessTargetProto(); ProtoReader.NoteObject(obj, reader); }
					obj.heroStage = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.LivenessTargetProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.LivenessTargetProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Writes liveness, type and value as varint fields 1, 2 and 3; none is skipped, so an all-zero
	/// change still serializes to six bytes.
	/// </summary>
	private static void Write(myth.LivenessChangeProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.LivenessChangeProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.LivenessChangeProto), obj.GetType());
		int val20 = obj.liveness;
		ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val20, writer);
		int val21 = obj.type;
		ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val21, writer);
		int val22 = obj.value;
		ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
		ProtoWriter.WriteInt32(val22, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Unrecognized fields are kept as extension data, so fields outside 1 to 3 are carried over
	/// into the next Write of the same object.
	/// </summary>
	private static LivenessChangeProto Read(LivenessChangeProto obj, ProtoReader reader)
	{
		int num8;
		while ((num8 = reader.ReadFieldHeader()) > 0)
		{
			switch (num8)
			{
				case 1: if (obj == null) { obj = new myth.LivenessChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.liveness = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.LivenessChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.type = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.LivenessChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.value = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.LivenessChangeProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.LivenessChangeProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Each card entry is written by the VariableValueProto overload of Write as a length-prefixed
	/// field-1 sub-item; null or empty cards write nothing for that field.
	/// </summary>
	private static void Write(myth.CardDrawedProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CardDrawedProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CardDrawedProto), obj.GetType());
		List<myth.VariableValueProto> list8 = obj.cards;
		if (list8 != null)
		{
			List<myth.VariableValueProto>.Enumerator en3 = list8.GetEnumerator();
			while (en3.MoveNext())
			{
				ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				var tok3 = ProtoWriter.StartSubItem(en3.Current, writer);
				Write(en3.Current, writer);
				ProtoWriter.EndSubItem(tok3, writer);
			}
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static CardDrawedProto Read(CardDrawedProto obj, ProtoReader reader)
	{
		int num9;
		while ((num9 = reader.ReadFieldHeader()) > 0)
		{
			switch (num9)
			{
				case 1: if (obj == null) { obj = new myth.CardDrawedProto(); ProtoReader.NoteObject(obj, reader); }
					List<myth.VariableValueProto> list9 = obj.cards;
					if (list9 == null) list9 = new List<myth.VariableValueProto>();
					do
					{
						// Each entry is decoded by the VariableValueProto overload of Read,
						// starting from null, and appended in wire order.
						global::System.Collections.Generic.List<myth.VariableValueProto> list10 = list9; ProtoBuf.SubItemToken subTok3 = ProtoReader.StartSubItem(reader); VariableValueProto item4 = Read(default(VariableValueProto), reader); ProtoReader.EndSubItem(subTok3, reader);
						list10.Add(item4);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			if (obj == null) { obj = new myth.CardDrawedProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CardDrawedProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Writes each draw activity as a length-prefixed field-1 sub-item through the
	/// CardDrawActivityProto overload of Write.
	/// </summary>
	private static void Write(myth.CardDrawActivitiesProto obj, ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CardDrawActivitiesProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CardDrawActivitiesProto), obj.GetType());
		List<myth.CardDrawActivityProto> list11 = obj.cardDrawActivities;
		if (list11 != null)
		{
			List<myth.CardDrawActivityProto>.Enumerator en4 = list11.GetEnumerator();
			while (en4.MoveNext())
			{
				ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				var tok4 = ProtoWriter.StartSubItem(en4.Current, writer);
				Write(en4.Current, writer);
				ProtoWriter.EndSubItem(tok4, writer);
			}
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static CardDrawActivitiesProto Read(CardDrawActivitiesProto obj, ProtoReader reader)
	{
		int num10;
		while ((num10 = reader.ReadFieldHeader()) > 0)
		{
			switch (num10)
			{
				case 1: if (obj == null) { obj = new myth.CardDrawActivitiesProto(); ProtoReader.NoteObject(obj, reader); }
					List<myth.CardDrawActivityProto> list12 = obj.cardDrawActivities;
					if (list12 == null) list12 = new List<myth.CardDrawActivityProto>();
					do
					{
						// Each draw activity is read from its own sub-item into a fresh object and
						// appended, and TryReadFieldHeader(1) keeps the loop going while field-1
						// entries follow one another.
						global::System.Collections.Generic.List<myth.CardDrawActivityProto> list13 = list12; ProtoBuf.SubItemToken subTok4 = ProtoReader.StartSubItem(reader); CardDrawActivityProto item5 = Read(default(CardDrawActivityProto), reader); ProtoReader.EndSubItem(subTok4, reader);
						list13.Add(item5);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			if (obj == null) { obj = new myth.CardDrawActivitiesProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CardDrawActivitiesProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
}
