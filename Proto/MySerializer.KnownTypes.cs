// Read/Write methods and knownTypes that the six precompiled MySerializer parts lack, in their generated style.
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MySerializer : TypeModel
{
	/// <summary>
	/// Serializes the myth message types through protobuf-net: each Write emits a message's fields
	/// by number, and each Read rebuilds one from a field stream. Writers first reject derived
	/// types. They then write each scalar field after a field header, wrap nested messages between
	/// StartSubItem and EndSubItem, and end with any extension data the object holds. Readers loop
	/// over field headers until the message ends, fill the matching member, and keep fields they do
	/// not handle as extension data. The object is created on the first field, so an empty message
	/// still yields an instance. knownTypes is a fixed array of the myth proto types.
	/// </summary>
	private static readonly Type[] knownTypes = new Type[]
	{
		typeof(myth.IntValueProto), typeof(myth.LongValueProto), typeof(myth.BoolValueProto),
		typeof(myth.StringValueProto), typeof(myth.IntStringProto), typeof(myth.IntValuesProto),
		typeof(myth.VariableValueProto), typeof(myth.VariableValuesProto), typeof(myth.LoginProto),
		typeof(myth.CreateCharProto), typeof(myth.EnterGameRetProto), typeof(myth.EnterGameCharProto),
		typeof(myth.EnterStageProto), typeof(myth.FighterProto), typeof(myth.BattleMessageProto),
		typeof(myth.ChangeCardProto), typeof(myth.BattleActionProto), typeof(myth.BattleRoundProto),
		typeof(myth.BattleResultProto), typeof(myth.BaseResistanceBattleResultProto), typeof(myth.HegemonyBattleResultProto),
		typeof(myth.HegemonyBattleBoxProto), typeof(myth.ItemProto), typeof(myth.ItemsProto),
		typeof(myth.RewardItemProto), typeof(myth.RewardProto), typeof(myth.CardProto),
		typeof(myth.CardsProto), typeof(myth.StagesProto), typeof(myth.StageStateProto),
		typeof(myth.StageBattleEnemyProto), typeof(myth.StageLeaveProto), typeof(myth.C2STalkProto),
		typeof(myth.S2CTalkProto), typeof(myth.BriefPlayersProto), typeof(myth.BriefPlayerProto),
		typeof(myth.SandboxProto), typeof(myth.BuyOracleCountChangeProto), typeof(myth.BigStageStatusChangeProto),
		typeof(myth.VipProto), typeof(myth.CountChangeProto), typeof(myth.MailListProto),
		typeof(myth.MailBriefProto), typeof(myth.MailNumProto), typeof(myth.MailProto),
		typeof(myth.MailContentProto), typeof(myth.EnterActivityStageProto), typeof(myth.NormalActivityItemProto),
		typeof(myth.NormalActivityItemsProto), typeof(myth.NormalActivityProto), typeof(myth.NormalActivitiesProto),
		typeof(myth.CardFoodsProto), typeof(myth.CardLevelExperienceProto), typeof(myth.FriendLeaderCardChangeProto),
		typeof(myth.QuestProto), typeof(myth.QuestsProto), typeof(myth.ContSignProto),
		typeof(myth.LivenessTargetProto), typeof(myth.LivenessChangeProto), typeof(myth.CardDrawedProto),
		typeof(myth.CardDrawActivitiesProto), typeof(myth.CardDrawActivityProto), typeof(myth.CardDrawDiscountProto),
		typeof(myth.CardDrawAddCardProto), typeof(myth.CardDrawAddCardItemProto), typeof(myth.StageActivitiesProto),
		typeof(myth.StageActivityProto), typeof(myth.StageCardDropMultipleProto), typeof(myth.StageHalfEnergyProto),
		typeof(myth.TargetSandboxProto), typeof(myth.TargetSandboxSlotProto), typeof(myth.HegemonyTargetProto),
		typeof(myth.HegemonyTargetsProto), typeof(myth.HegemonyGetPayProto), typeof(myth.BaseTargetProto),
		typeof(myth.BaseTargetsProto), typeof(myth.OccupyItemProto), typeof(myth.OccupyProto),
		typeof(myth.MineIncomeProto), typeof(myth.NoteProto), typeof(myth.BeAddFriendNoteProto),
		typeof(myth.StartSkillProto), typeof(myth.BeEffectProto)
	};
	/// <summary>
	/// Field 1 is written even when the value is 0, so a reader always sees it. obj must not be
	/// null, because GetType is called on it first.
	/// </summary>
	private static void Write(myth.IntValueProto obj, ProtoWriter writer)
	{
		// An instance of a derived type is rejected through ThrowUnexpectedSubtype, since this
		// writer knows only the base fields.
		if (obj.GetType() != typeof(myth.IntValueProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.IntValueProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.value, writer);
		// Writes back whatever unknown fields a Read stored in obj, so they survive a
		// read-then-write pass.
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads until ReadFieldHeader returns 0 at the end of the current message or sub-item. obj may
	/// be null or an existing instance to merge into. A second field 1 overwrites the first.
	/// </summary>
	private static myth.IntValueProto Read(myth.IntValueProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				// The object is made only when the first field arrives and is registered with the
				// reader through NoteObject at once. Every branch repeats this because any field
				// may come first.
				case 1: if (obj == null) { obj = new myth.IntValueProto(); ProtoReader.NoteObject(obj, reader); }
					obj.value = reader.ReadInt32();
					// continue skips the extension-data step below, which only unhandled field
					// numbers reach.
					continue;
			}
			// Any field number other than those handled (here anything but 1) is stored in obj's
			// extension data instead of failing the read.
			if (obj == null) { obj = new myth.IntValueProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		// A message with no fields at all still returns a fresh instance, never null.
		if (obj == null) { obj = new myth.IntValueProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Same layout as the int form, but as a 64-bit varint. A value such as 5,000,000,000 fits here
	/// and not in int32, whose maximum is 2,147,483,647.
	/// </summary>
	private static void Write(myth.LongValueProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.LongValueProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.LongValueProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt64(obj.value, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Same loop as the int reader; only the value type differs.
	/// </summary>
	private static myth.LongValueProto Read(myth.LongValueProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.LongValueProto(); ProtoReader.NoteObject(obj, reader); }
					obj.value = reader.ReadInt64();
					continue;
			}
			if (obj == null) { obj = new myth.LongValueProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.LongValueProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// The bool goes out as a varint 1 or 0 and is written even when false.
	/// </summary>
	private static void Write(myth.BoolValueProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.BoolValueProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.BoolValueProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(obj.value, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.BoolValueProto Read(myth.BoolValueProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.BoolValueProto(); ProtoReader.NoteObject(obj, reader); }
					obj.value = reader.ReadBoolean();
					continue;
			}
			if (obj == null) { obj = new myth.BoolValueProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.BoolValueProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Field 1 is left out only when the value is null. An empty string is still written, as a
	/// zero-length field.
	/// </summary>
	private static void Write(myth.StringValueProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.StringValueProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.StringValueProto), obj.GetType());
		if (obj.value != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(obj.value, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// A missing field 1 leaves value at whatever the object already held.
	/// </summary>
	private static myth.StringValueProto Read(myth.StringValueProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.StringValueProto(); ProtoReader.NoteObject(obj, reader); }
					obj.value = reader.ReadString();
					continue;
			}
			if (obj == null) { obj = new myth.StringValueProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.StringValueProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// intValue is always written and stringValue only when not null. The two fields can be read in
	/// either order.
	/// </summary>
	private static void Write(myth.IntStringProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.IntStringProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.IntStringProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.intValue, writer);
		if (obj.stringValue != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(obj.stringValue, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Each field has its own case, so a message carrying only field 2 still reads.
	/// </summary>
	private static myth.IntStringProto Read(myth.IntStringProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.IntStringProto(); ProtoReader.NoteObject(obj, reader); }
					obj.intValue = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.IntStringProto(); ProtoReader.NoteObject(obj, reader); }
					obj.stringValue = reader.ReadString();
					continue;
			}
			if (obj == null) { obj = new myth.IntStringProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.IntStringProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Each value gets its own field-1 header (unpacked), and a null list writes nothing. For
	/// example, [4, 7] becomes two field-1 varints.
	/// </summary>
	private static void Write(myth.IntValuesProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.IntValuesProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.IntValuesProto), obj.GetType());
		if (obj.values != null)
			foreach (int item in obj.values)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(item, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Accepts values in either encoding, and even a mix of both within one message.
	/// </summary>
	private static myth.IntValuesProto Read(myth.IntValuesProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.IntValuesProto(); ProtoReader.NoteObject(obj, reader); }
					// Unpacked values arrive as varints, each with its own header. A packed block
					// arrives as one length-delimited field, which is WireType.String on the wire.
					if (reader.WireType != WireType.String)
					{
						// do/while reads the value for the header already taken, then goes on
						// while the next header is field 1 again. TryReadFieldHeader leaves any
						// other header for the outer loop.
						do obj.values.Add(reader.ReadInt32()); while (reader.TryReadFieldHeader(1));
					}
					else
					{
						// Inside a packed block, values are read while the sub-item still holds
						// varint data; EndSubItem then returns the reader to the enclosing
						// message.
						SubItemToken pack = ProtoReader.StartSubItem(reader);
						while (ProtoReader.HasSubValue(WireType.Variant, reader)) obj.values.Add(reader.ReadInt32());
						ProtoReader.EndSubItem(pack, reader);
					}
					// Values are appended, so reading into an existing object adds to its list
					// rather than replacing it.
					continue;
			}
			if (obj == null) { obj = new myth.IntValuesProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.IntValuesProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// id is written as int32 field 1 and value as int64 field 2, both even when 0.
	/// </summary>
	private static void Write(myth.VariableValueProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.VariableValueProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.VariableValueProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.id, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt64(obj.value, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// value is read as 64 bits, so large values such as millisecond times or card instance ids
	/// pass through whole.
	/// </summary>
	private static myth.VariableValueProto Read(myth.VariableValueProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.VariableValueProto(); ProtoReader.NoteObject(obj, reader); }
					obj.id = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.VariableValueProto(); ProtoReader.NoteObject(obj, reader); }
					obj.value = reader.ReadInt64();
					continue;
			}
			if (obj == null) { obj = new myth.VariableValueProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.VariableValueProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Each entry is its own length-delimited field 1. The nested writer runs between StartSubItem
	/// and EndSubItem, which produce the length prefix around it.
	/// </summary>
	private static void Write(myth.VariableValuesProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.VariableValuesProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.VariableValuesProto), obj.GetType());
		if (obj.values != null)
			foreach (myth.VariableValueProto item in obj.values)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				// Calls the VariableValueProto writer, so a null entry in the list would fail
				// there on GetType.
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.VariableValuesProto Read(myth.VariableValuesProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.VariableValuesProto(); ProtoReader.NoteObject(obj, reader); }
					do
					{
						SubItemToken tok = ProtoReader.StartSubItem(reader);
						// default passes null, so every entry is read into a new object and
						// appended. The loop runs while the next header is field 1 again.
						obj.values.Add(Read(default(myth.VariableValueProto), reader));
						ProtoReader.EndSubItem(tok, reader);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			if (obj == null) { obj = new myth.VariableValuesProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.VariableValuesProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// The session string is written only when not null.
	/// </summary>
	private static void Write(myth.LoginProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.LoginProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.LoginProto), obj.GetType());
		if (obj.loginsession != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(obj.loginsession, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.LoginProto Read(myth.LoginProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				// A later field 1 replaces an earlier one.
				case 1: if (obj == null) { obj = new myth.LoginProto(); ProtoReader.NoteObject(obj, reader); }
					obj.loginsession = reader.ReadString();
					continue;
			}
			if (obj == null) { obj = new myth.LoginProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.LoginProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// name is skipped when null or empty, and job when 0. Either field may then be absent, and the
	/// reader keeps the object's own default.
	/// </summary>
	private static void Write(myth.CreateCharProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CreateCharProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CreateCharProto), obj.GetType());
		if (obj.name != null && obj.name != "")
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(obj.name, writer);
		}
		if (obj.job != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.job, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Fields may come in any order; unknown ones go to extension data.
	/// </summary>
	private static myth.CreateCharProto Read(myth.CreateCharProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.CreateCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.name = reader.ReadString();
					continue;
				case 2: if (obj == null) { obj = new myth.CreateCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.job = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.CreateCharProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CreateCharProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// result is always sent. errmsg is skipped when null or empty, and the nested character goes
	/// out as field 3 only when set.
	/// </summary>
	private static void Write(myth.EnterGameRetProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.EnterGameRetProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.EnterGameRetProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.result, writer);
		if (obj.errmsg != null && obj.errmsg != "")
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(obj.errmsg, writer);
		}
		if (obj.enterGameChar != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken tok3 = ProtoWriter.StartSubItem(obj.enterGameChar, writer);
			Write(obj.enterGameChar, writer);
			ProtoWriter.EndSubItem(tok3, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads the result code, the error text and the nested character data.
	/// </summary>
	private static myth.EnterGameRetProto Read(myth.EnterGameRetProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.EnterGameRetProto(); ProtoReader.NoteObject(obj, reader); }
					obj.result = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.EnterGameRetProto(); ProtoReader.NoteObject(obj, reader); }
					obj.errmsg = reader.ReadString();
					continue;
				case 3: if (obj == null) { obj = new myth.EnterGameRetProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok3 = ProtoReader.StartSubItem(reader);
					// Read is given the current enterGameChar, so a second field 3 in one stream
					// merges into the first object rather than replacing it.
					obj.enterGameChar = Read(obj.enterGameChar, reader);
					ProtoReader.EndSubItem(tok3, reader);
					continue;
			}
			if (obj == null) { obj = new myth.EnterGameRetProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.EnterGameRetProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Fields 1 and 3 to 12 (id, gold, silver, energy, token, level and rank values, max power) are
	/// always written. name and each nested part go out only when not null, and the remaining
	/// scalars only when not 0. Numbers jump, for example from 12 to 15 and from 21 to 23.
	/// </summary>
	private static void Write(myth.EnterGameCharProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.EnterGameCharProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.EnterGameCharProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.cid, writer);
		if (obj.name != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(obj.name, writer);
		}
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.gold1, writer);
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.gold2, writer);
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		// silver goes out as int64, unlike the two int32 gold fields.
		ProtoWriter.WriteInt64(obj.silver, writer);
		ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.energy, writer);
		ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.token, writer);
		ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.lv, writer);
		ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.exp, writer);
		ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.rankLv, writer);
		ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.rankExp, writer);
		ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.maxPower, writer);
		if (obj.cards != null)
		{
			// Nested parts each go out as their own length-delimited field, written by the part's
			// own writer.
			ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
			SubItemToken tok15 = ProtoWriter.StartSubItem(obj.cards, writer);
			Write(obj.cards, writer);
			ProtoWriter.EndSubItem(tok15, writer);
		}
		if (obj.items != null)
		{
			ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
			SubItemToken tok16 = ProtoWriter.StartSubItem(obj.items, writer);
			Write(obj.items, writer);
			ProtoWriter.EndSubItem(tok16, writer);
		}
		if (obj.stages != null)
		{
			ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
			SubItemToken tok17 = ProtoWriter.StartSubItem(obj.stages, writer);
			Write(obj.stages, writer);
			ProtoWriter.EndSubItem(tok17, writer);
		}
		if (obj.stageState != null)
		{
			ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
			SubItemToken tok18 = ProtoWriter.StartSubItem(obj.stageState, writer);
			Write(obj.stageState, writer);
			ProtoWriter.EndSubItem(tok18, writer);
		}
		if (obj.sandbox != null)
		{
			ProtoWriter.WriteFieldHeader(19, WireType.String, writer);
			SubItemToken tok19 = ProtoWriter.StartSubItem(obj.sandbox, writer);
			Write(obj.sandbox, writer);
			ProtoWriter.EndSubItem(tok19, writer);
		}
		if (obj.quests != null)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
			SubItemToken tok20 = ProtoWriter.StartSubItem(obj.quests, writer);
			Write(obj.quests, writer);
			ProtoWriter.EndSubItem(tok20, writer);
		}
		if (obj.contSign != null)
		{
			ProtoWriter.WriteFieldHeader(21, WireType.String, writer);
			SubItemToken tok21 = ProtoWriter.StartSubItem(obj.contSign, writer);
			Write(obj.contSign, writer);
			ProtoWriter.EndSubItem(tok21, writer);
		}
		if (obj.guideStep != 0)
		{
			ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.guideStep, writer);
		}
		if (obj.vip != null)
		{
			ProtoWriter.WriteFieldHeader(25, WireType.String, writer);
			SubItemToken tok25 = ProtoWriter.StartSubItem(obj.vip, writer);
			Write(obj.vip, writer);
			ProtoWriter.EndSubItem(tok25, writer);
		}
		if (obj.vipGift != 0)
		{
			ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.vipGift, writer);
		}
		if (obj.buyEnergyCount != 0)
		{
			ProtoWriter.WriteFieldHeader(30, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.buyEnergyCount, writer);
		}
		if (obj.lastBuyEnergyDay != 0)
		{
			ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.lastBuyEnergyDay, writer);
		}
		// The 64-bit currentTime is skipped when 0, so a reader sees no field and keeps its
		// default.
		if (obj.currentTime != 0L)
		{
			ProtoWriter.WriteFieldHeader(35, WireType.Variant, writer);
			ProtoWriter.WriteInt64(obj.currentTime, writer);
		}
		if (obj.endForbidTalkTime != 0L)
		{
			ProtoWriter.WriteFieldHeader(36, WireType.Variant, writer);
			ProtoWriter.WriteInt64(obj.endForbidTalkTime, writer);
		}
		if (obj.refreshHegemonyCount != 0)
		{
			ProtoWriter.WriteFieldHeader(40, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.refreshHegemonyCount, writer);
		}
		if (obj.lastRefreshHegemonyDay != 0)
		{
			ProtoWriter.WriteFieldHeader(41, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.lastRefreshHegemonyDay, writer);
		}
		if (obj.lastHegemonyPayDay != 0)
		{
			ProtoWriter.WriteFieldHeader(42, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.lastHegemonyPayDay, writer);
		}
		if (obj.hegemonyTargets != null)
		{
			ProtoWriter.WriteFieldHeader(43, WireType.String, writer);
			SubItemToken tok43 = ProtoWriter.StartSubItem(obj.hegemonyTargets, writer);
			Write(obj.hegemonyTargets, writer);
			ProtoWriter.EndSubItem(tok43, writer);
		}
		if (obj.training != null)
		{
			ProtoWriter.WriteFieldHeader(45, WireType.String, writer);
			SubItemToken tok45 = ProtoWriter.StartSubItem(obj.training, writer);
			Write(obj.training, writer);
			ProtoWriter.EndSubItem(tok45, writer);
		}
		if (obj.mine != null)
		{
			ProtoWriter.WriteFieldHeader(46, WireType.String, writer);
			SubItemToken tok46 = ProtoWriter.StartSubItem(obj.mine, writer);
			Write(obj.mine, writer);
			ProtoWriter.EndSubItem(tok46, writer);
		}
		if (obj.barrack != null)
		{
			ProtoWriter.WriteFieldHeader(47, WireType.String, writer);
			SubItemToken tok47 = ProtoWriter.StartSubItem(obj.barrack, writer);
			Write(obj.barrack, writer);
			ProtoWriter.EndSubItem(tok47, writer);
		}
		if (obj.ordnance != null)
		{
			ProtoWriter.WriteFieldHeader(48, WireType.String, writer);
			SubItemToken tok48 = ProtoWriter.StartSubItem(obj.ordnance, writer);
			Write(obj.ordnance, writer);
			ProtoWriter.EndSubItem(tok48, writer);
		}
		if (obj.council != null)
		{
			ProtoWriter.WriteFieldHeader(49, WireType.String, writer);
			SubItemToken tok49 = ProtoWriter.StartSubItem(obj.council, writer);
			Write(obj.council, writer);
			ProtoWriter.EndSubItem(tok49, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Handles the same field numbers the writer uses. Numbers outside those cases, such as 13, 14
	/// or 22, are kept as extension data rather than failing the read.
	/// </summary>
	private static myth.EnterGameCharProto Read(myth.EnterGameCharProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.cid = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.name = reader.ReadString();
					continue;
				case 3: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.gold1 = reader.ReadInt32();
					continue;
				case 4: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.gold2 = reader.ReadInt32();
					continue;
				case 5: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.silver = reader.ReadInt64();
					continue;
				case 6: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.energy = reader.ReadInt32();
					continue;
				case 7: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.token = reader.ReadInt32();
					continue;
				case 8: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.lv = reader.ReadInt32();
					continue;
				case 9: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.exp = reader.ReadInt32();
					continue;
				case 10: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.rankLv = reader.ReadInt32();
					continue;
				case 11: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.rankExp = reader.ReadInt32();
					continue;
				case 12: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.maxPower = reader.ReadInt32();
					continue;
				case 15: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok15 = ProtoReader.StartSubItem(reader);
					// Each nested part is read into the existing member. Reading into an object
					// that already has cards therefore appends to that CardsProto instead of
					// starting afresh.
					obj.cards = Read(obj.cards, reader);
					ProtoReader.EndSubItem(tok15, reader);
					continue;
				case 16: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok16 = ProtoReader.StartSubItem(reader);
					obj.items = Read(obj.items, reader);
					ProtoReader.EndSubItem(tok16, reader);
					continue;
				case 17: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok17 = ProtoReader.StartSubItem(reader);
					obj.stages = Read(obj.stages, reader);
					ProtoReader.EndSubItem(tok17, reader);
					continue;
				case 18: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok18 = ProtoReader.StartSubItem(reader);
					obj.stageState = Read(obj.stageState, reader);
					ProtoReader.EndSubItem(tok18, reader);
					continue;
				case 19: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok19 = ProtoReader.StartSubItem(reader);
					obj.sandbox = Read(obj.sandbox, reader);
					ProtoReader.EndSubItem(tok19, reader);
					continue;
				case 20: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok20 = ProtoReader.StartSubItem(reader);
					obj.quests = Read(obj.quests, reader);
					ProtoReader.EndSubItem(tok20, reader);
					continue;
				case 21: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok21 = ProtoReader.StartSubItem(reader);
					obj.contSign = Read(obj.contSign, reader);
					ProtoReader.EndSubItem(tok21, reader);
					continue;
				case 23: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.guideStep = reader.ReadInt32();
					continue;
				case 25: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok25 = ProtoReader.StartSubItem(reader);
					obj.vip = Read(obj.vip, reader);
					ProtoReader.EndSubItem(tok25, reader);
					continue;
				case 26: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.vipGift = reader.ReadInt32();
					continue;
				case 30: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.buyEnergyCount = reader.ReadInt32();
					continue;
				case 31: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.lastBuyEnergyDay = reader.ReadInt32();
					continue;
				case 35: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					// currentTime is read as 64 bits, matching the writer.
					obj.currentTime = reader.ReadInt64();
					continue;
				case 36: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.endForbidTalkTime = reader.ReadInt64();
					continue;
				case 40: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.refreshHegemonyCount = reader.ReadInt32();
					continue;
				case 41: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.lastRefreshHegemonyDay = reader.ReadInt32();
					continue;
				case 42: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					obj.lastHegemonyPayDay = reader.ReadInt32();
					continue;
				case 43: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok43 = ProtoReader.StartSubItem(reader);
					obj.hegemonyTargets = Read(obj.hegemonyTargets, reader);
					ProtoReader.EndSubItem(tok43, reader);
					continue;
				case 45: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok45 = ProtoReader.StartSubItem(reader);
					obj.training = Read(obj.training, reader);
					ProtoReader.EndSubItem(tok45, reader);
					continue;
				case 46: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok46 = ProtoReader.StartSubItem(reader);
					obj.mine = Read(obj.mine, reader);
					ProtoReader.EndSubItem(tok46, reader);
					continue;
				case 47: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok47 = ProtoReader.StartSubItem(reader);
					obj.barrack = Read(obj.barrack, reader);
					ProtoReader.EndSubItem(tok47, reader);
					continue;
				case 48: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok48 = ProtoReader.StartSubItem(reader);
					obj.ordnance = Read(obj.ordnance, reader);
					ProtoReader.EndSubItem(tok48, reader);
					continue;
				case 49: if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok49 = ProtoReader.StartSubItem(reader);
					obj.council = Read(obj.council, reader);
					ProtoReader.EndSubItem(tok49, reader);
					continue;
			}
			// Only field numbers that match no case reach here.
			if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.EnterGameCharProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// stageId and isBigStage are always written, and helper only when not 0, so a helper of 0 is
	/// never on the wire.
	/// </summary>
	private static void Write(myth.EnterStageProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.EnterStageProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.EnterStageProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.stageId, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(obj.isBigStage, writer);
		if (obj.helper != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.helper, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// A missing helper field leaves the object's default.
	/// </summary>
	private static myth.EnterStageProto Read(myth.EnterStageProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.EnterStageProto(); ProtoReader.NoteObject(obj, reader); }
					obj.stageId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.EnterStageProto(); ProtoReader.NoteObject(obj, reader); }
					obj.isBigStage = reader.ReadBoolean();
					continue;
				case 3: if (obj == null) { obj = new myth.EnterStageProto(); ProtoReader.NoteObject(obj, reader); }
					obj.helper = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.EnterStageProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.EnterStageProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Each item is its own length-delimited field 1, and a null list writes nothing.
	/// </summary>
	private static void Write(myth.ItemsProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.ItemsProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.ItemsProto), obj.GetType());
		if (obj.items != null)
			foreach (myth.ItemProto item in obj.items)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.ItemsProto Read(myth.ItemsProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.ItemsProto(); ProtoReader.NoteObject(obj, reader); }
					do
					{
						SubItemToken tok = ProtoReader.StartSubItem(reader);
						// Each item is read into a new object and appended while field 1 repeats.
						obj.items.Add(Read(default(myth.ItemProto), reader));
						ProtoReader.EndSubItem(tok, reader);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			if (obj == null) { obj = new myth.ItemsProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.ItemsProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// type, id and num are all written even when 0.
	/// </summary>
	private static void Write(myth.RewardItemProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.RewardItemProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.RewardItemProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.type, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.id, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.num, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.RewardItemProto Read(myth.RewardItemProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.RewardItemProto(); ProtoReader.NoteObject(obj, reader); }
					obj.type = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.RewardItemProto(); ProtoReader.NoteObject(obj, reader); }
					obj.id = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.RewardItemProto(); ProtoReader.NoteObject(obj, reader); }
					obj.num = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.RewardItemProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.RewardItemProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// The four amounts go out only when not 0, and items as repeated field 5. For example, 0
	/// silver and 100 gold sends field 2 alone, plus any items.
	/// </summary>
	private static void Write(myth.RewardProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.RewardProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.RewardProto), obj.GetType());
		if (obj.silver != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.silver, writer);
		}
		if (obj.gold != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.gold, writer);
		}
		if (obj.experience != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.experience, writer);
		}
		if (obj.energy != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.energy, writer);
		}
		if (obj.items != null)
			foreach (myth.RewardItemProto item in obj.items)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.RewardProto Read(myth.RewardProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.RewardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.silver = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.RewardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.gold = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.RewardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.experience = reader.ReadInt32();
					continue;
				case 4: if (obj == null) { obj = new myth.RewardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.energy = reader.ReadInt32();
					continue;
				case 5: if (obj == null) { obj = new myth.RewardProto(); ProtoReader.NoteObject(obj, reader); }
					do
					{
						SubItemToken tok = ProtoReader.StartSubItem(reader);
						obj.items.Add(Read(default(myth.RewardItemProto), reader));
						ProtoReader.EndSubItem(tok, reader);
					} while (reader.TryReadFieldHeader(5));
					continue;
			}
			if (obj == null) { obj = new myth.RewardProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.RewardProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// All four card fields are written even when 0, so level 0 or exp 0 still reaches the reader.
	/// </summary>
	private static void Write(myth.CardProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CardProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CardProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.instId, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.id, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.level, writer);
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.exp, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.CardProto Read(myth.CardProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.CardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.instId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.CardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.id = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.CardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.level = reader.ReadInt32();
					continue;
				case 4: if (obj == null) { obj = new myth.CardProto(); ProtoReader.NoteObject(obj, reader); }
					obj.exp = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.CardProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CardProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Each card is its own length-delimited field 1.
	/// </summary>
	private static void Write(myth.CardsProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CardsProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CardsProto), obj.GetType());
		if (obj.cards != null)
			foreach (myth.CardProto item in obj.cards)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.CardsProto Read(myth.CardsProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.CardsProto(); ProtoReader.NoteObject(obj, reader); }
					do
					{
						SubItemToken tok = ProtoReader.StartSubItem(reader);
						// Cards are appended, so merging into an existing list keeps the cards
						// already there.
						obj.cards.Add(Read(default(myth.CardProto), reader));
						ProtoReader.EndSubItem(tok, reader);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			if (obj == null) { obj = new myth.CardsProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CardsProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Both current stage ids are always written, and big stage statuses as repeated field 3.
	/// </summary>
	private static void Write(myth.StagesProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.StagesProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.StagesProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.currentNormalStageID, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.currentBigStageID, writer);
		if (obj.bigStages != null)
			foreach (myth.BigStageStatusChangeProto item in obj.bigStages)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.StagesProto Read(myth.StagesProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.StagesProto(); ProtoReader.NoteObject(obj, reader); }
					obj.currentNormalStageID = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.StagesProto(); ProtoReader.NoteObject(obj, reader); }
					obj.currentBigStageID = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.StagesProto(); ProtoReader.NoteObject(obj, reader); }
					do
					{
						SubItemToken tok = ProtoReader.StartSubItem(reader);
						// Statuses are appended in stream order; this reader keeps duplicates of
						// one stage id.
						obj.bigStages.Add(Read(default(myth.BigStageStatusChangeProto), reader));
						ProtoReader.EndSubItem(tok, reader);
					} while (reader.TryReadFieldHeader(3));
					continue;
			}
			if (obj == null) { obj = new myth.StagesProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.StagesProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// needRevive is written only when true. Enemies go out as repeated field 5, and helper (6) and
	/// box (7) as nested messages only when set.
	/// </summary>
	private static void Write(myth.StageStateProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.StageStateProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.StageStateProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.stageId, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.stageType, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.currentBattleId, writer);
		if (obj.needRevive)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.needRevive, writer);
		}
		if (obj.currentBattleEnemies != null)
			foreach (myth.StageBattleEnemyProto item in obj.currentBattleEnemies)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		if (obj.helper != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			SubItemToken tok6 = ProtoWriter.StartSubItem(obj.helper, writer);
			Write(obj.helper, writer);
			ProtoWriter.EndSubItem(tok6, writer);
		}
		if (obj.box != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
			SubItemToken tok7 = ProtoWriter.StartSubItem(obj.box, writer);
			Write(obj.box, writer);
			ProtoWriter.EndSubItem(tok7, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads the scalars, then the enemy list by appending and the nested helper and box by merging
	/// into the existing members.
	/// </summary>
	private static myth.StageStateProto Read(myth.StageStateProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
					obj.stageId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
					obj.stageType = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
					obj.currentBattleId = reader.ReadInt32();
					continue;
				case 4: if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
					obj.needRevive = reader.ReadBoolean();
					continue;
				case 5: if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
					do
					{
						SubItemToken tok = ProtoReader.StartSubItem(reader);
						// Each enemy is read fresh and appended while field 5 repeats.
						obj.currentBattleEnemies.Add(Read(default(myth.StageBattleEnemyProto), reader));
						ProtoReader.EndSubItem(tok, reader);
					} while (reader.TryReadFieldHeader(5));
					continue;
				case 6: if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok6 = ProtoReader.StartSubItem(reader);
					obj.helper = Read(obj.helper, reader);
					ProtoReader.EndSubItem(tok6, reader);
					continue;
				case 7: if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok7 = ProtoReader.StartSubItem(reader);
					obj.box = Read(obj.box, reader);
					ProtoReader.EndSubItem(tok7, reader);
					continue;
			}
			if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.StageStateProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// slotId, cardId and level are always written; isBoss only when true.
	/// </summary>
	private static void Write(myth.StageBattleEnemyProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.StageBattleEnemyProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.StageBattleEnemyProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.slotId, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.cardId, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.level, writer);
		if (obj.isBoss)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.isBoss, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.StageBattleEnemyProto Read(myth.StageBattleEnemyProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.StageBattleEnemyProto(); ProtoReader.NoteObject(obj, reader); }
					obj.slotId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.StageBattleEnemyProto(); ProtoReader.NoteObject(obj, reader); }
					obj.cardId = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.StageBattleEnemyProto(); ProtoReader.NoteObject(obj, reader); }
					obj.level = reader.ReadInt32();
					continue;
				case 4: if (obj == null) { obj = new myth.StageBattleEnemyProto(); ProtoReader.NoteObject(obj, reader); }
					obj.isBoss = reader.ReadBoolean();
					continue;
			}
			if (obj == null) { obj = new myth.StageBattleEnemyProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.StageBattleEnemyProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Both fields are always written.
	/// </summary>
	private static void Write(myth.StageLeaveProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.StageLeaveProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.StageLeaveProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.stageId, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.stageType, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.StageLeaveProto Read(myth.StageLeaveProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.StageLeaveProto(); ProtoReader.NoteObject(obj, reader); }
					obj.stageId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.StageLeaveProto(); ProtoReader.NoteObject(obj, reader); }
					obj.stageType = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.StageLeaveProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.StageLeaveProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Writes no fields of its own, only stored extension data, so an instance sends back just what
	/// was read into it.
	/// </summary>
	private static void Write(myth.C2STalkProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.C2STalkProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.C2STalkProto), obj.GetType());
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// With no switch, every field that arrives goes to extension data.
	/// </summary>
	private static myth.C2STalkProto Read(myth.C2STalkProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null) { obj = new myth.C2STalkProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.C2STalkProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Like the client-to-server form: only extension data is written.
	/// </summary>
	private static void Write(myth.S2CTalkProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.S2CTalkProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.S2CTalkProto), obj.GetType());
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Every field goes to extension data; the object is still made for an empty message.
	/// </summary>
	private static myth.S2CTalkProto Read(myth.S2CTalkProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null) { obj = new myth.S2CTalkProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.S2CTalkProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Each player is its own length-delimited field 1, and a null list writes nothing.
	/// </summary>
	private static void Write(myth.BriefPlayersProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.BriefPlayersProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.BriefPlayersProto), obj.GetType());
		if (obj.concerns != null)
			foreach (myth.BriefPlayerProto item in obj.concerns)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.BriefPlayersProto Read(myth.BriefPlayersProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.BriefPlayersProto(); ProtoReader.NoteObject(obj, reader); }
					do
					{
						SubItemToken tok = ProtoReader.StartSubItem(reader);
						// Players are appended while field 1 repeats.
						obj.concerns.Add(Read(default(myth.BriefPlayerProto), reader));
						ProtoReader.EndSubItem(tok, reader);
					} while (reader.TryReadFieldHeader(1));
					continue;
			}
			if (obj == null) { obj = new myth.BriefPlayersProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.BriefPlayersProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// name is written when not null and isFriend only when true; id, level and the leader card
	/// fields are always written.
	/// </summary>
	private static void Write(myth.BriefPlayerProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.BriefPlayerProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.BriefPlayerProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.id, writer);
		if (obj.name != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(obj.name, writer);
		}
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.level, writer);
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.leaderCardId, writer);
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.leaderCardLevel, writer);
		if (obj.isFriend)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.isFriend, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.BriefPlayerProto Read(myth.BriefPlayerProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
					obj.id = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
					obj.name = reader.ReadString();
					continue;
				case 3: if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
					obj.level = reader.ReadInt32();
					continue;
				case 4: if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
					obj.leaderCardId = reader.ReadInt32();
					continue;
				case 5: if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
					obj.leaderCardLevel = reader.ReadInt32();
					continue;
				case 6: if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
					obj.isFriend = reader.ReadBoolean();
					continue;
			}
			if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.BriefPlayerProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// leader is always written, helper only when not 0, and the slots as a nested field 3 when not
	/// null.
	/// </summary>
	private static void Write(myth.SandboxProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.SandboxProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.SandboxProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.leader, writer);
		if (obj.helper != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.helper, writer);
		}
		if (obj.slots != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken tok3 = ProtoWriter.StartSubItem(obj.slots, writer);
			Write(obj.slots, writer);
			ProtoWriter.EndSubItem(tok3, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.SandboxProto Read(myth.SandboxProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.SandboxProto(); ProtoReader.NoteObject(obj, reader); }
					obj.leader = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.SandboxProto(); ProtoReader.NoteObject(obj, reader); }
					obj.helper = reader.ReadInt32();
					continue;
				case 3: if (obj == null) { obj = new myth.SandboxProto(); ProtoReader.NoteObject(obj, reader); }
					SubItemToken tok3 = ProtoReader.StartSubItem(reader);
					// The slots message is read into the existing member, so a repeated field 3
					// appends more pairs.
					obj.slots = Read(obj.slots, reader);
					ProtoReader.EndSubItem(tok3, reader);
					continue;
			}
			if (obj == null) { obj = new myth.SandboxProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.SandboxProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Writes no fields of its own; only stored extension data goes out.
	/// </summary>
	private static void Write(myth.BuyOracleCountChangeProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.BuyOracleCountChangeProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.BuyOracleCountChangeProto), obj.GetType());
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Every field goes to extension data.
	/// </summary>
	private static myth.BuyOracleCountChangeProto Read(myth.BuyOracleCountChangeProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null) { obj = new myth.BuyOracleCountChangeProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.BuyOracleCountChangeProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// Both the stage id and the tries left are always written, so 0 tries left is sent explicitly.
	/// </summary>
	private static void Write(myth.BigStageStatusChangeProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.BigStageStatusChangeProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.BigStageStatusChangeProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.stageId, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.leftTimes, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.BigStageStatusChangeProto Read(myth.BigStageStatusChangeProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.BigStageStatusChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.stageId = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.BigStageStatusChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.leftTimes = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.BigStageStatusChangeProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.BigStageStatusChangeProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// level and exp are always written, even at 0.
	/// </summary>
	private static void Write(myth.VipProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.VipProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.VipProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.level, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.exp, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.VipProto Read(myth.VipProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.VipProto(); ProtoReader.NoteObject(obj, reader); }
					obj.level = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.VipProto(); ProtoReader.NoteObject(obj, reader); }
					obj.exp = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.VipProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.VipProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// count and lastday are always written.
	/// </summary>
	private static void Write(myth.CountChangeProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.CountChangeProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.CountChangeProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.count, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.lastday, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	private static myth.CountChangeProto Read(myth.CountChangeProto obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1: if (obj == null) { obj = new myth.CountChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.count = reader.ReadInt32();
					continue;
				case 2: if (obj == null) { obj = new myth.CountChangeProto(); ProtoReader.NoteObject(obj, reader); }
					obj.lastday = reader.ReadInt32();
					continue;
			}
			if (obj == null) { obj = new myth.CountChangeProto(); ProtoReader.NoteObject(obj, reader); }
			reader.AppendExtensionData(obj);
		}
		if (obj == null) { obj = new myth.CountChangeProto(); ProtoReader.NoteObject(obj, reader); }
		return obj;
	}
	/// <summary>
	/// id and cardId are always written. maxHp and hp are 64-bit and skipped when 0, and isBoss
	/// only when true, so a fighter at 0 hp sends no hp field.
	/// </summary>
	private static void Write(myth.FighterProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.FighterProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.FighterProto), obj.GetType());
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.id, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(obj.cardId, writer);
		if (obj.maxHp != 0L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt64(obj.maxHp, writer);
		}
		if (obj.hp != 0L)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt64(obj.hp, writer);
		}
		if (obj.isBoss)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.isBoss, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Each brief is its own length-delimited field 1, and a null list writes only extension data.
	/// </summary>
	private static void Write(myth.MailListProto obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(myth.MailListProto)) TypeModel.ThrowUnexpectedSubtype(typeof(myth.MailListProto), obj.GetType());
		if (obj.mailBriefs != null)
			foreach (myth.MailBriefProto item in obj.mailBriefs)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken tok = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(tok, writer);
			}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
}
