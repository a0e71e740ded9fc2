/*
 * Converts a family of battle-result message types to and from the protobuf wire format, using
 * protobuf-net's ProtoReader and ProtoWriter primitives directly. Each type has a Read that walks
 * field headers until the reader reports the end of the current message, and a Write that emits
 * known fields in ascending field-number order, followed by any unknown fields kept from an
 * earlier read. The types nest. A result holds lists of fighters, card changes and rounds; a round
 * holds actions; an action holds messages; and two wrapper results each embed a whole result, one
 * of them also an optional box. Every nested message is bracketed by a StartSubItem and EndSubItem
 * pair around the recursive Read or Write, and each pair must close in the order it was opened.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;
public sealed partial class MySerializer : TypeModel
{
	/// <summary>
	/// Fills the given instance, or a new one made on the first field, from the current message.
	/// Passing an existing instance merges into it, and a scalar seen more than once keeps its last
	/// value.
	/// </summary>
	private static global::myth.FighterProto Read(global::myth.FighterProto instance, ProtoReader source)
	{
		int field;
		// ReadFieldHeader returns zero at the end of the current sub-item or stream, which ends
		// the loop.
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					// The object is created only when a field arrives and is registered through
					// NoteObject as the object for this message; every case below repeats this
					// step.
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.FighterProto(), source);
					}
					// Field numbers with no case are stored on the instance as extension data
					// rather than dropped, so a later Write can emit them again.
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.FighterProto(), source);
					}
					instance.id = source.ReadInt32();
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.FighterProto(), source);
					}
					instance.cardId = source.ReadInt32();
					break;
				}
				case 3:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.FighterProto(), source);
					}
					// maxHp and hp are read as 64-bit values, unlike the 32-bit id and cardId.
					instance.maxHp = source.ReadInt64();
					break;
				}
				case 4:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.FighterProto(), source);
					}
					instance.hp = source.ReadInt64();
					break;
				}
				case 5:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.FighterProto(), source);
					}
					instance.isBoss = source.ReadBoolean();
					break;
				}
			}
		}
		// A message with no fields still produces an object, so this method never returns null.
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.FighterProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes type as field 1, then data as field 2 when it is not null, then any preserved unknown
	/// fields.
	/// </summary>
	private static void Write(global::myth.BattleMessageProto instance, ProtoWriter dest)
	{
		// Only the exact type is accepted, because this method knows only this type's fields and
		// would silently drop a subclass's extra data.
		if ((object)instance.GetType() != typeof(global::myth.BattleMessageProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.BattleMessageProto), instance.GetType());
		{
			int num = instance.type;
			// The header is (field << 3) | wire type, so field 1 as a varint is 0x08. A type of 3
			// then follows as the single byte 0x03. The field is written even when it is zero.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			byte[] diagnosticsBytes = instance.data;
			// A null array emits nothing. An empty array still writes the header plus a zero
			// length.
			if (diagnosticsBytes != null)
			{
				// The header is (2 << 3) | 2 = 0x12, followed by a length prefix and the raw
				// bytes.
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteBytes(diagnosticsBytes, dest);
			}
		}
		// Unknown fields captured by an earlier Read go after the known ones.
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads type and data into the given or a new instance. The default case and the null check at
	/// the end follow the same rules as the fighter reader.
	/// </summary>
	private static global::myth.BattleMessageProto Read(global::myth.BattleMessageProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleMessageProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleMessageProto(), source);
					}
					instance.type = source.ReadInt32();
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleMessageProto(), source);
					}
					var __val__ = instance;
					// AppendBytes concatenates onto any bytes already in data. Repeated field-2
					// records, or reading into an instance that already has data, therefore join
					// the payloads instead of replacing them.
					var __tmp__ = ProtoReader.AppendBytes(instance.data, source);
					// The field is assigned only when a non-null array comes back.
					if (__tmp__ != null) __val__.data = __tmp__;
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.BattleMessageProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// All three card fields are written even when zero. For example, slotId 0, fromCardId 5 and
	/// toCardId 7 encode as 08 00 10 05 18 07.
	/// </summary>
	private static void Write(global::myth.ChangeCardProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.ChangeCardProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.ChangeCardProto), instance.GetType());
		{
			int num = instance.slotId;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			int num = instance.fromCardId;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			int num = instance.toCardId;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads slot and card ids as 32-bit varints; fields repeated in the stream overwrite earlier
	/// values.
	/// </summary>
	private static global::myth.ChangeCardProto Read(global::myth.ChangeCardProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.ChangeCardProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.ChangeCardProto(), source);
					}
					instance.slotId = source.ReadInt32();
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.ChangeCardProto(), source);
					}
					instance.fromCardId = source.ReadInt32();
					break;
				}
				case 3:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.ChangeCardProto(), source);
					}
					instance.toCardId = source.ReadInt32();
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.ChangeCardProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes each message in battleMessages as its own field-1 record, not as one packed block. A
	/// null list produces no bytes, just as an empty list does.
	/// </summary>
	private static void Write(global::myth.BattleActionProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.BattleActionProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.BattleActionProto), instance.GetType());
		{
			List<global::myth.BattleMessageProto> diagnostics = instance.battleMessages;
			if (diagnostics != null)
			{
				List<global::myth.BattleMessageProto> list = diagnostics;
				foreach(global::myth.BattleMessageProto obj in list)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					// StartSubItem reserves room for the length prefix and EndSubItem fills it in
					// after the nested Write finishes, so each token must be ended exactly once
					// and before its parent's.
					SubItemToken token = ProtoWriter.StartSubItem(obj, dest);
					Write(obj, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads repeated field-1 records as nested messages. Other fields become extension data.
	/// </summary>
	private static global::myth.BattleActionProto Read(global::myth.BattleActionProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleActionProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleActionProto(), source);
					}
					List<global::myth.BattleMessageProto> diagnostics1 = instance.battleMessages;
					if (diagnostics1 == null)
					{
						diagnostics1 = new List<global::myth.BattleMessageProto>();
					}
					// The inner loop reads back-to-back records with the same field number.
					// TryReadFieldHeader advances only when the next header matches, so a
					// different field falls through to the outer loop. Records for this field that
					// are separated by other fields come back to this case on a later pass.
					int fieldNumber = source.FieldNumber;
					do
					{
						SubItemToken token3 = ProtoReader.StartSubItem(source);
						// Passing default (null) makes each element a fresh object rather than a
						// merge into an earlier element.
						global::myth.BattleMessageProto item = Read(default(global::myth.BattleMessageProto), source);
						// EndSubItem restores the outer message's limits, so it must follow the
						// nested Read before the next header is tried.
						ProtoReader.EndSubItem(token3, source);
						diagnostics1.Add(item);
					}while(source.TryReadFieldHeader(fieldNumber));
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.BattleActionProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes round as field 1, then each action as a length-delimited field-2 record. Each action
	/// in turn nests its own messages.
	/// </summary>
	private static void Write(global::myth.BattleRoundProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.BattleRoundProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.BattleRoundProto), instance.GetType());
		{
			// The round number is always written; round 4 encodes as 08 04.
			int num = instance.round;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			List<global::myth.BattleActionProto> diagnostics = instance.battleActions;
			if (diagnostics != null)
			{
				List<global::myth.BattleActionProto> list = diagnostics;
				foreach(global::myth.BattleActionProto obj in list)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(obj, dest);
					Write(obj, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads the round number and repeated field-2 actions. The inner loop uses the same
	/// back-to-back reading as the action reader.
	/// </summary>
	private static global::myth.BattleRoundProto Read(global::myth.BattleRoundProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleRoundProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleRoundProto(), source);
					}
					instance.round = source.ReadInt32();
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleRoundProto(), source);
					}
					List<global::myth.BattleActionProto> diagnostics1 = instance.battleActions;
					if (diagnostics1 == null)
					{
						diagnostics1 = new List<global::myth.BattleActionProto>();
					}
					// The number saved here is the one TryReadFieldHeader must match to keep
					// reading elements of this list.
					int fieldNumber = source.FieldNumber;
					do
					{
						SubItemToken token3 = ProtoReader.StartSubItem(source);
						global::myth.BattleActionProto item = Read(default(global::myth.BattleActionProto), source);
						ProtoReader.EndSubItem(token3, source);
						diagnostics1.Add(item);
					}while(source.TryReadFieldHeader(fieldNumber));
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.BattleRoundProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes fighters, changeCards and battleRounds as repeated fields 1, 2 and 3, then winner as
	/// field 4. Each list is skipped when null.
	/// </summary>
	private static void Write(global::myth.BattleResultProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.BattleResultProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.BattleResultProto), instance.GetType());
		{
			List<global::myth.FighterProto> diagnostics = instance.fighters;
			if (diagnostics != null)
			{
				List<global::myth.FighterProto> list = diagnostics;
				foreach(global::myth.FighterProto obj in list)
				{
					// Each fighter is written as a separate length-delimited record with header (1
					// << 3) | 2 = 0x0A.
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(obj, dest);
					Write(obj, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		{
			List<global::myth.ChangeCardProto> diagnostics = instance.changeCards;
			if (diagnostics != null)
			{
				List<global::myth.ChangeCardProto> list = diagnostics;
				foreach(global::myth.ChangeCardProto obj in list)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(obj, dest);
					Write(obj, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		{
			List<global::myth.BattleRoundProto> diagnostics = instance.battleRounds;
			if (diagnostics != null)
			{
				List<global::myth.BattleRoundProto> list = diagnostics;
				foreach(global::myth.BattleRoundProto obj in list)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(obj, dest);
					Write(obj, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		{
			// winner is written even when zero; a winner of 2 encodes as 0x20 0x02, since (4 << 3)
			// | 0 = 0x20.
			int num = instance.winner;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads the three repeated nested lists and the winner. Records of different list fields may
	/// arrive in any order, and each run of one field is handled by that field's case.
	/// </summary>
	private static global::myth.BattleResultProto Read(global::myth.BattleResultProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleResultProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleResultProto(), source);
					}
					List<global::myth.FighterProto> diagnostics1 = instance.fighters;
					if (diagnostics1 == null)
					{
						diagnostics1 = new List<global::myth.FighterProto>();
					}
					// The field number is kept so the do-while loop stops at the first header that
					// belongs to another field.
					int fieldNumber = source.FieldNumber;
					do
					{
						SubItemToken token3 = ProtoReader.StartSubItem(source);
						global::myth.FighterProto item = Read(default(global::myth.FighterProto), source);
						ProtoReader.EndSubItem(token3, source);
						diagnostics1.Add(item);
					}while(source.TryReadFieldHeader(fieldNumber));
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleResultProto(), source);
					}
					List<global::myth.ChangeCardProto> diagnostics1 = instance.changeCards;
					if (diagnostics1 == null)
					{
						diagnostics1 = new List<global::myth.ChangeCardProto>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						SubItemToken token3 = ProtoReader.StartSubItem(source);
						global::myth.ChangeCardProto item = Read(default(global::myth.ChangeCardProto), source);
						ProtoReader.EndSubItem(token3, source);
						diagnostics1.Add(item);
					}while(source.TryReadFieldHeader(fieldNumber));
					break;
				}
				case 3:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleResultProto(), source);
					}
					List<global::myth.BattleRoundProto> diagnostics1 = instance.battleRounds;
					if (diagnostics1 == null)
					{
						diagnostics1 = new List<global::myth.BattleRoundProto>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						SubItemToken token3 = ProtoReader.StartSubItem(source);
						// Each round is read with a null starting instance, so rounds never merge
						// into one another.
						global::myth.BattleRoundProto item = Read(default(global::myth.BattleRoundProto), source);
						ProtoReader.EndSubItem(token3, source);
						diagnostics1.Add(item);
					}while(source.TryReadFieldHeader(fieldNumber));
					break;
				}
				case 4:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BattleResultProto(), source);
					}
					instance.winner = source.ReadInt32();
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.BattleResultProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes the embedded result as field 1 only when present, then stimulated as field 2. A bool
	/// is sent as the varint 0 or 1 and is always written.
	/// </summary>
	private static void Write(global::myth.BaseResistanceBattleResultProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.BaseResistanceBattleResultProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.BaseResistanceBattleResultProto), instance.GetType());
		{
			global::myth.BattleResultProto diagnostics = instance.battleResult;
			if (diagnostics != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(diagnostics, dest);
				Write(diagnostics, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		{
			bool num = instance.stimulated;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(num, dest);
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads the embedded result and the stimulated flag; unknown fields go to extension data.
	/// </summary>
	private static global::myth.BaseResistanceBattleResultProto Read(global::myth.BaseResistanceBattleResultProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BaseResistanceBattleResultProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BaseResistanceBattleResultProto(), source);
					}
					// The embedded result is read into the existing battleResult when there is
					// one, so a repeated field 1 merges its fields and lists into the same object.
					// The value first placed in __tmp__ is replaced by the Read call.
					var __val__ = instance;
					var __tmp__ = instance.battleResult;
					SubItemToken token = ProtoReader.StartSubItem(source);
					__tmp__ = Read(instance.battleResult, source);
					ProtoReader.EndSubItem(token, source);
					// The result Read shown in this class never returns null, so this assignment
					// always happens for a field-1 record.
					if (__tmp__ != null) __val__.battleResult = __tmp__;
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.BaseResistanceBattleResultProto(), source);
					}
					instance.stimulated = source.ReadBoolean();
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.BaseResistanceBattleResultProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes fields 1 to 5 in order. The embedded result and box are written only when non-null,
	/// while stimulated, silver and rankExp are always written, including zeros.
	/// </summary>
	private static void Write(global::myth.HegemonyBattleResultProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.HegemonyBattleResultProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.HegemonyBattleResultProto), instance.GetType());
		{
			global::myth.BattleResultProto diagnostics = instance.battleResult;
			if (diagnostics != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(diagnostics, dest);
				Write(diagnostics, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		{
			bool num = instance.stimulated;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(num, dest);
		}
		{
			// silver as a 32-bit varint: 150 encodes as 0x18 then 0x96 0x01, which is seven bits
			// per byte, low group first.
			int num = instance.silver;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			int num = instance.rankExp;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			global::myth.HegemonyBattleBoxProto diagnostics = instance.box;
			if (diagnostics != null)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				// The box is nested like the result, with its own length prefix.
				SubItemToken token = ProtoWriter.StartSubItem(diagnostics, dest);
				Write(diagnostics, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads the wrapped result, flags, counters and an optional box. Both nested fields merge into
	/// any object already present.
	/// </summary>
	private static global::myth.HegemonyBattleResultProto Read(global::myth.HegemonyBattleResultProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleResultProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleResultProto(), source);
					}
					var __val__ = instance;
					var __tmp__ = instance.battleResult;
					SubItemToken token = ProtoReader.StartSubItem(source);
					__tmp__ = Read(instance.battleResult, source);
					ProtoReader.EndSubItem(token, source);
					if (__tmp__ != null) __val__.battleResult = __tmp__;
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleResultProto(), source);
					}
					instance.stimulated = source.ReadBoolean();
					break;
				}
				case 3:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleResultProto(), source);
					}
					instance.silver = source.ReadInt32();
					break;
				}
				case 4:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleResultProto(), source);
					}
					instance.rankExp = source.ReadInt32();
					break;
				}
				case 5:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleResultProto(), source);
					}
					// Same merge rule as field 1: Read fills the existing box or makes a new one,
					// and the field is set only when the result is non-null.
					var __val__ = instance;
					var __tmp__ = instance.box;
					SubItemToken token = ProtoReader.StartSubItem(source);
					__tmp__ = Read(instance.box, source);
					ProtoReader.EndSubItem(token, source);
					if (__tmp__ != null) __val__.box = __tmp__;
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleResultProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes cardId, cardLevel and isBig as fields 1 to 3, each always written, even when zero or
	/// false.
	/// </summary>
	private static void Write(global::myth.HegemonyBattleBoxProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.HegemonyBattleBoxProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.HegemonyBattleBoxProto), instance.GetType());
		{
			int num = instance.cardId;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			int num = instance.cardLevel;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			bool num = instance.isBig;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(num, dest);
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads the box's card id, level and size flag; unknown fields become extension data.
	/// </summary>
	private static global::myth.HegemonyBattleBoxProto Read(global::myth.HegemonyBattleBoxProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleBoxProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleBoxProto(), source);
					}
					instance.cardId = source.ReadInt32();
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleBoxProto(), source);
					}
					instance.cardLevel = source.ReadInt32();
					break;
				}
				case 3:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleBoxProto(), source);
					}
					instance.isBig = source.ReadBoolean();
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.HegemonyBattleBoxProto(), source);
		}
		return instance;
	}
	/// <summary>
	/// Writes id always, but num only when it is non-zero. For example, id 7 with num 0 encodes as
	/// 08 07, and with num 3 as 08 07 10 03.
	/// </summary>
	private static void Write(global::myth.ItemProto instance, ProtoWriter dest)
	{
		if ((object)instance.GetType() != typeof(global::myth.ItemProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::myth.ItemProto), instance.GetType());
		{
			int num = instance.id;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		{
			int num = instance.num;
			// A zero num is left off the wire, so a reader sees no field 2 and keeps whatever num
			// the instance already holds.
			if(num != default(int))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(num, dest);
			}
		}
		ProtoWriter.AppendExtensionData(instance, dest);
	}
	/// <summary>
	/// Reads id and num as 32-bit varints into the given or a new instance; an absent field leaves
	/// that member untouched.
	/// </summary>
	private static global::myth.ItemProto Read(global::myth.ItemProto instance, ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				default:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.ItemProto(), source);
					}
					source.AppendExtensionData(instance);
					break;
				}
				case 1:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.ItemProto(), source);
					}
					instance.id = source.ReadInt32();
					break;
				}
				case 2:
				{
					if(instance == null)
					{
						ProtoReader.NoteObject(instance = new global::myth.ItemProto(), source);
					}
					instance.num = source.ReadInt32();
					break;
				}
			}
		}
		if(instance == null)
		{
			ProtoReader.NoteObject(instance = new global::myth.ItemProto(), source);
		}
		return instance;
	}
}
