public sealed partial class MySerializer : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes a NoteProto as protobuf fields 1 and 2, then any unknown fields kept from an
        /// earlier read. It emits only field headers and values, with no length prefix of its own;
        /// framing comes from the caller, as the sub-item handling in the BeEffectProto writer
        /// shows. Example: type = 5 and data = {0xAA} encode as 08 05 12 01 AA. Header 0x08 is
        /// field 1 with wire type 0, and header 0x12 is field 2 with wire type 2 followed by a
        /// length of 1.
        /// </summary>
        private static void Write(myth.NoteProto instance, ProtoBuf.ProtoWriter dest) {
            // The check compares exact types, so an instance of a subclass goes to
            // ThrowUnexpectedSubtype instead of being written. This writer covers only the
            // NoteProto fields and would silently drop anything a subtype adds.
            if (instance.GetType() != typeof(myth.NoteProto))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(myth.NoteProto), instance.GetType());
            }
            
            // Field 1 is written unconditionally, so type = 0 still costs two bytes (08 00) and a
            // reader always sees the field present.
            int num = instance.type;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            
            // Unlike the int field above, a byte array can be null, and the null case decides
            // below whether field 2 appears at all.
            byte[] data = instance.data;
            
            // A null array writes nothing, so reading it back leaves data as the fresh object
            // holds it. An empty non-null array is still written, as header 0x12 followed by
            // length 0.
            if (data != null)
            {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteBytes(data, dest);
            }
            
            // Fields stored by the default branch of Read are written back last, so a message that
            // is read and rewritten keeps field numbers this model does not handle. The cast
            // requires NoteProto to implement IExtensible; if it does not, the cast throws
            // InvalidCastException.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)instance, dest);
        }
        
        /// <summary>
        /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current message
        /// or sub-item. If instance is null, an object is created on the first field or after the
        /// loop, so the result is never null, even for a message with no fields. A non-null
        /// instance is merged into: fields present in the stream overwrite, and absent ones keep
        /// their values.
        /// </summary>
        private static myth.NoteProto Read(myth.NoteProto instance, ProtoBuf.ProtoReader source) {
            int fieldNumber;
            
            // The header read also records the wire type, so each Read call in the cases below
            // must consume exactly one value of the kind that was announced.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // NoteObject registers the newly created object with the reader before
                            // any field is stored into it. The same guard repeats in every branch
                            // because any field number can arrive first.
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.NoteProto()), source);
                            }
                            // If field 1 appears twice, the second value overwrites the first, so
                            // the last occurrence wins: type 3 followed by type 7 leaves 7.
                            instance.type = source.ReadInt32();
                            break;
                        }
                    
                    case 2:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.NoteProto()), source);
                            }
                            var target = instance;
                            // The current array is passed in so the reader can append the new
                            // bytes to it. The result is assigned only when it is non-null, so an
                            // existing data array is never cleared here.
                            byte[] value = ProtoBuf.ProtoReader.AppendBytes(instance.data, source);
                            if (value != null)
                            {
                                target.data = value;
                            }
                            
                            break;
                        }
                    
                    default:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.NoteProto()), source);
                            }
                            // Unknown field numbers are kept, not skipped: the raw field is stored
                            // on the instance, and Write emits it again through
                            // AppendExtensionData.
                            source.AppendExtensionData((ProtoBuf.IExtensible)instance);
                            break;
                        }
                }
            }
            
            // Reached when the stream held no fields at all. The caller still gets a default
            // NoteProto, registered with the reader like the objects created in the loop.
            if (instance == null)
            {
                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.NoteProto()), source);
            }
            
            // When the caller passed an object, this is the same reference, now updated; either
            // way the caller should use the returned value.
            return instance;
        }
        
        /// <summary>
        /// Writes BeAddFriendNoteProto with id always present, name only when non-null, and
        /// leaderCardID and leaderCardLv only when non-zero. Example: id 12, name "A", leaderCardID
        /// 0, leaderCardLv 3 encode as 08 0C 12 01 41 20 03. Field 3 is absent, and 0x20 is field 4
        /// with wire type 0.
        /// </summary>
        private static void Write(myth.BeAddFriendNoteProto instance, ProtoBuf.ProtoWriter dest) {
            // Same exact-type rule as the NoteProto writer: a subclass instance goes to
            // ThrowUnexpectedSubtype.
            if (instance.GetType() != typeof(myth.BeAddFriendNoteProto))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(myth.BeAddFriendNoteProto), instance.GetType());
            }
            
            // The id is written even when it is 0, so it is the one numeric field a reader always
            // finds in this message.
            int num = instance.id;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            
            // A null name writes nothing, so the reader keeps whatever name the target object
            // already has. An empty string is written as header 0x12 with length 0.
            string value = instance.name;
            
            if (value != null)
            {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value, dest);
            }
            
            // Zero counts as "not set" here and is omitted, so a reader cannot tell leaderCardID =
            // 0 apart from a message that never carried field 3.
            int num2 = instance.leaderCardID;
            
            if (num2 != 0)
            {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
            }
            
            // Same zero-omission rule as field 3; a leaderCardLv of 0 produces no bytes.
            int num3 = instance.leaderCardLv;
            
            if (num3 != 0)
            {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
            }
            
            // Preserved unknown fields go after the known ones, mirroring the default branch of
            // the reader below.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)instance, dest);
        }
        
        /// <summary>
        /// Uses the same loop, lazy creation and merge rules as the NoteProto reader, over four
        /// known fields. Fields 3 and 4 may be absent because the writer skips zeros; in that case
        /// they keep the value already on the instance.
        /// </summary>
        private static myth.BeAddFriendNoteProto Read(myth.BeAddFriendNoteProto instance, ProtoBuf.ProtoReader source) {
            int fieldNumber;
            
            // The loop ends at a field number of 0, which the reader reports at the end of the
            // message or sub-item.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                
                switch (fieldNumber)
                {
                    // Each case follows the same pattern: create and register the object if
                    // needed, then store one value.
                    case 1:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeAddFriendNoteProto()), source);
                            }
                            // A repeated field 1 overwrites the earlier value, so the last
                            // occurrence wins.
                            instance.id = source.ReadInt32();
                            break;
                        }
                    
                    case 2:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeAddFriendNoteProto()), source);
                            }
                            var target = instance;
                            // The string is assigned only when the reader returns non-null, so an
                            // existing name is never replaced with null.
                            string value = source.ReadString();
                            if (value != null)
                            {
                                target.name = value;
                            }
                            
                            break;
                        }
                    
                    case 3:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeAddFriendNoteProto()), source);
                            }
                            // When field 3 is missing, leaderCardID keeps its prior value, which
                            // is the default for a freshly created object.
                            instance.leaderCardID = source.ReadInt32();
                            break;
                        }
                    
                    case 4:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeAddFriendNoteProto()), source);
                            }
                            // leaderCardLv follows the same last-wins, keep-if-absent rule as
                            // leaderCardID.
                            instance.leaderCardLv = source.ReadInt32();
                            break;
                        }
                    
                    default:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeAddFriendNoteProto()), source);
                            }
                            // Field numbers above 4 are stored as extension data so they survive a
                            // later Write.
                            source.AppendExtensionData((ProtoBuf.IExtensible)instance);
                            break;
                        }
                }
            }
            
            // A message with no fields still yields a registered default BeAddFriendNoteProto, not
            // null.
            if (instance == null)
            {
                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeAddFriendNoteProto()), source);
            }
            
            return instance;
        }
        
        /// <summary>
        /// Writes StartSkillProto with both fields always present, even when zero. The smallest
        /// encoding is therefore four bytes: actorId 0 and skillId 0 give 08 00 10 00, where 0x10
        /// is field 2 with wire type 0.
        /// </summary>
        private static void Write(myth.StartSkillProto instance, ProtoBuf.ProtoWriter dest) {
            if (instance.GetType() != typeof(myth.StartSkillProto))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(myth.StartSkillProto), instance.GetType());
            }
            
            int num = instance.actorId;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            // skillId has no zero check, unlike the optional ints in BeAddFriendNoteProto, so a
            // reader always receives field 2.
            int num2 = instance.skillId;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
            
            // Any stored unknown fields follow the two known ones.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)instance, dest);
        }
        
        /// <summary>
        /// Reads StartSkillProto with the same loop and lazy-creation pattern. Both fields are
        /// plain ints, so no null checks are needed when storing them.
        /// </summary>
        private static myth.StartSkillProto Read(myth.StartSkillProto instance, ProtoBuf.ProtoReader source) {
            int fieldNumber;
            
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.StartSkillProto()), source);
                            }
                            // The last occurrence of field 1 wins if it is repeated.
                            instance.actorId = source.ReadInt32();
                            break;
                        }
                    
                    case 2:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.StartSkillProto()), source);
                            }
                            // The last occurrence of field 2 wins as well.
                            instance.skillId = source.ReadInt32();
                            break;
                        }
                    
                    default:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.StartSkillProto()), source);
                            }
                            // Unrecognised field numbers are kept on the instance as extension
                            // data.
                            source.AppendExtensionData((ProtoBuf.IExtensible)instance);
                            break;
                        }
                }
            }
            
            // An empty message still produces a registered default object.
            if (instance == null)
            {
                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.StartSkillProto()), source);
            }
            
            return instance;
        }
        
        /// <summary>
        /// Writes BeEffectProto's eight known fields in field-number order. Fields 1, 3, 4, 5 and 6
        /// are always written. Fields 2 and 7 are written only when non-zero, and field 8 only when
        /// reward is non-null, as a nested length-delimited message.
        /// </summary>
        private static void Write(myth.BeEffectProto instance, ProtoBuf.ProtoWriter dest) {
            if (instance.GetType() != typeof(myth.BeEffectProto))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(myth.BeEffectProto), instance.GetType());
            }
            
            int num = instance.actorId;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            
            int num2 = instance.casterId;
            
            // A casterId of 0 is omitted, so on reading it keeps the target object's existing
            // value.
            if (num2 != 0)
            {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
            }
            
            // type is written even when 0, unlike casterId above.
            int num3 = instance.type;
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
            // changeHp and curHp are 64-bit values written with WriteInt64 on the varint wire
            // type. A negative value such as -50 is sign-extended and takes ten bytes, while small
            // positive values take one or two.
            long num4 = instance.changeHp;
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(num4, dest);
            // curHp is always written, so a reader always gets the current value even when it is
            // 0.
            long num5 = instance.curHp;
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(num5, dest);
            // skillId is always written, matching the StartSkillProto message.
            int num6 = instance.skillId;
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num6, dest);
            
            int num7 = instance.hitPoint;
            
            // A hitPoint of 0 is omitted, following the same rule as casterId.
            if (num7 != 0)
            {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt32(num7, dest);
            }
            
            // reward is a reference, so null is the test that decides whether field 8 appears.
            myth.RewardItemProto reward = instance.reward;
            
            if (reward != null)
            {
				// Field 8 uses wire type String (2), the length-delimited kind used for nested
				// messages; its header byte is (8 << 3) | 2 = 0x42.
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
				
				// StartSubItem opens a length-delimited scope for reward and returns a token. The
				// nested fields are written inside it, and EndSubItem with the same token closes
				// the scope so that the length prefix matches the bytes written. The two calls
				// must stay paired and in this order.
				ProtoBuf.SubItemToken writeScope = ProtoBuf.ProtoWriter.StartSubItem(reward, dest);
				
				// The static type of reward selects the RewardItemProto overload of Write, so the
				// nested message bypasses the Serialize switch.
				Write(reward, dest);
				
				ProtoBuf.ProtoWriter.EndSubItem(writeScope, dest);
            }
            
            // Unknown fields are appended after field 8, at the outer level, not inside the reward
            // sub-item.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)instance, dest);
        }
        
        /// <summary>
        /// Reads BeEffectProto with the same loop, lazy-creation and merge rules as the other
        /// readers. Field 8 is read as a nested message inside its own sub-item scope.
        /// </summary>
        private static myth.BeEffectProto Read(myth.BeEffectProto instance, ProtoBuf.ProtoReader source) {
            int fieldNumber;
            
            // Inside a field 8 sub-item, the nested reader sees 0 at the sub-item boundary. Only
            // the outer message's own end stops this loop.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // The last occurrence of field 1 wins if it is repeated.
                            instance.actorId = source.ReadInt32();
                            break;
                        }
                    
                    case 2:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // casterId may be absent because the writer skips 0; in that case it
                            // keeps its prior value.
                            instance.casterId = source.ReadInt32();
                            break;
                        }
                    
                    case 3:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // type is stored as received, with no range check.
                            instance.type = source.ReadInt32();
                            break;
                        }
                    
                    case 4:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // ReadInt64 matches the 64-bit write, so negative HP changes read back
                            // intact.
                            instance.changeHp = source.ReadInt64();
                            break;
                        }
                    
                    case 5:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // curHp is read the same way as changeHp.
                            instance.curHp = source.ReadInt64();
                            break;
                        }
                    
                    case 6:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // skillId overwrites any earlier value, so the last occurrence wins.
                            instance.skillId = source.ReadInt32();
                            break;
                        }
                    
                    case 7:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // hitPoint keeps its prior value when the field is absent, since the
                            // writer drops 0.
                            instance.hitPoint = source.ReadInt32();
                            break;
                        }
                    
                    case 8:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            
                            // The existing reward, possibly null, is handed to the RewardItemProto
                            // reader, so a second field 8 feeds into the object produced by the
                            // first.
                            var target = instance;
                            myth.RewardItemProto reward = instance.reward;
                            ProtoBuf.SubItemToken readScope;
                            myth.RewardItemProto value;
                            // StartSubItem reads the length prefix and limits the nested read to
                            // that many bytes. The nested loop stops at that boundary, and
                            // EndSubItem with the same token returns the reader to the outer
                            // message.
                            readScope = ProtoBuf.ProtoReader.StartSubItem(source);
                            
                            // Calls the RewardItemProto overload of Read directly, chosen by the
                            // static type of reward.
                            value = Read(reward, source);
                            
                            ProtoBuf.ProtoReader.EndSubItem(readScope, source);
                            
                            // reward is replaced only when the nested read returns an object, so a
                            // null result never clears an existing reward.
                            if (value != null)
                            {
                                target.reward = value;
                            }
                            
                            break;
                        }
                    
                    default:
                        {
                            if (instance == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
                            }
                            // Unknown field numbers at the outer level are stored as extension
                            // data.
                            source.AppendExtensionData((ProtoBuf.IExtensible)instance);
                            break;
                        }
                }
            }
            
            // An empty BeEffectProto message yields a registered default object with reward left
            // as constructed.
            if (instance == null)
            {
                ProtoBuf.ProtoReader.NoteObject((object)(instance = new myth.BeEffectProto()), source);
            }
            
            return instance;
        }
    /// <summary>
    /// Maps a runtime Type to the integer key that Serialize and Deserialize switch on. The key is
    /// the type's position in knownTypes, found with IList.IndexOf, or -1 when the type is not in
    /// the list. The switch cases assume key equals that index, so inserting into or reordering
    /// knownTypes shifts every later key and has to be mirrored in both switches.
    /// </summary>
    protected override int GetKeyImpl(System.Type type) {
        return ((System.Collections.IList)knownTypes).IndexOf((object)type);
    }
    /// <summary>
    /// Dispatches on the key from GetKeyImpl: it casts instance to that key's type and calls the
    /// matching Write overload, chosen at compile time by the cast. An instance of the wrong type
    /// throws InvalidCastException at the cast. A key outside 0 to 82 matches no case and returns
    /// without writing anything.
    /// </summary>
    protected override void Serialize(int key, object instance, ProtoBuf.ProtoWriter dest) {
        switch (key)
        {
            // Key 0 is the first entry; each case number has to equal that type's index in
            // knownTypes.
            case 0:
            {
                Write((myth.IntValueProto)instance, dest);
                break;
            }
            
            case 1:
            {
                Write((myth.LongValueProto)instance, dest);
                break;
            }
            
            case 2:
            {
                Write((myth.BoolValueProto)instance, dest);
                break;
            }
            
            case 3:
            {
                Write((myth.StringValueProto)instance, dest);
                break;
            }
            
            case 4:
            {
                Write((myth.IntStringProto)instance, dest);
                break;
            }
            
            case 5:
            {
                Write((myth.IntValuesProto)instance, dest);
                break;
            }
            
            case 6:
            {
                Write((myth.VariableValueProto)instance, dest);
                break;
            }
            
            case 7:
            {
                Write((myth.VariableValuesProto)instance, dest);
                break;
            }
            
            case 8:
            {
                Write((myth.LoginProto)instance, dest);
                break;
            }
            
            case 9:
            {
                Write((myth.CreateCharProto)instance, dest);
                break;
            }
            
            case 10:
            {
                Write((myth.EnterGameRetProto)instance, dest);
                break;
            }
            
            case 11:
            {
                Write((myth.EnterGameCharProto)instance, dest);
                break;
            }
            
            case 12:
            {
                Write((myth.EnterStageProto)instance, dest);
                break;
            }
            
            case 13:
            {
                Write((myth.FighterProto)instance, dest);
                break;
            }
            
            case 14:
            {
                Write((myth.BattleMessageProto)instance, dest);
                break;
            }
            
            case 15:
            {
                Write((myth.ChangeCardProto)instance, dest);
                break;
            }
            
            case 16:
            {
                Write((myth.BattleActionProto)instance, dest);
                break;
            }
            
            case 17:
            {
                Write((myth.BattleRoundProto)instance, dest);
                break;
            }
            
            case 18:
            {
                Write((myth.BattleResultProto)instance, dest);
                break;
            }
            
            case 19:
            {
                Write((myth.BaseResistanceBattleResultProto)instance, dest);
                break;
            }
            
            case 20:
            {
                Write((myth.HegemonyBattleResultProto)instance, dest);
                break;
            }
            
            case 21:
            {
                Write((myth.HegemonyBattleBoxProto)instance, dest);
                break;
            }
            
            case 22:
            {
                Write((myth.ItemProto)instance, dest);
                break;
            }
            
            case 23:
            {
                Write((myth.ItemsProto)instance, dest);
                break;
            }
            
            // RewardItemProto also appears nested inside BeEffectProto, whose writer calls this
            // same overload directly for field 8 instead of going through this switch.
            case 24:
            {
                Write((myth.RewardItemProto)instance, dest);
                break;
            }
            
            case 25:
            {
                Write((myth.RewardProto)instance, dest);
                break;
            }
            
            case 26:
            {
                Write((myth.CardProto)instance, dest);
                break;
            }
            
            case 27:
            {
                Write((myth.CardsProto)instance, dest);
                break;
            }
            
            case 28:
            {
                Write((myth.StagesProto)instance, dest);
                break;
            }
            
            case 29:
            {
                Write((myth.StageStateProto)instance, dest);
                break;
            }
            
            case 30:
            {
                Write((myth.StageBattleEnemyProto)instance, dest);
                break;
            }
            
            case 31:
            {
                Write((myth.StageLeaveProto)instance, dest);
                break;
            }
            
            case 32:
            {
                Write((myth.C2STalkProto)instance, dest);
                break;
            }
            
            case 33:
            {
                Write((myth.S2CTalkProto)instance, dest);
                break;
            }
            
            case 34:
            {
                Write((myth.BriefPlayersProto)instance, dest);
                break;
            }
            
            case 35:
            {
                Write((myth.BriefPlayerProto)instance, dest);
                break;
            }
            
            case 36:
            {
                Write((myth.SandboxProto)instance, dest);
                break;
            }
            
            case 37:
            {
                Write((myth.BuyOracleCountChangeProto)instance, dest);
                break;
            }
            
            case 38:
            {
                Write((myth.BigStageStatusChangeProto)instance, dest);
                break;
            }
            
            case 39:
            {
                Write((myth.VipProto)instance, dest);
                break;
            }
            
            case 40:
            {
                Write((myth.CountChangeProto)instance, dest);
                break;
            }
            
            case 41:
            {
                Write((myth.MailListProto)instance, dest);
                break;
            }
            
            case 42:
            {
                Write((myth.MailBriefProto)instance, dest);
                break;
            }
            
            case 43:
            {
                Write((myth.MailNumProto)instance, dest);
                break;
            }
            
            case 44:
            {
                Write((myth.MailProto)instance, dest);
                break;
            }
            
            case 45:
            {
                Write((myth.MailContentProto)instance, dest);
                break;
            }
            
            case 46:
            {
                Write((myth.EnterActivityStageProto)instance, dest);
                break;
            }
            
            case 47:
            {
                Write((myth.NormalActivityItemProto)instance, dest);
                break;
            }
            
            case 48:
            {
                Write((myth.NormalActivityItemsProto)instance, dest);
                break;
            }
            
            case 49:
            {
                Write((myth.NormalActivityProto)instance, dest);
                break;
            }
            
            case 50:
            {
                Write((myth.NormalActivitiesProto)instance, dest);
                break;
            }
            
            case 51:
            {
                Write((myth.CardFoodsProto)instance, dest);
                break;
            }
            
            case 52:
            {
                Write((myth.CardLevelExperienceProto)instance, dest);
                break;
            }
            
            case 53:
            {
                Write((myth.FriendLeaderCardChangeProto)instance, dest);
                break;
            }
            
            case 54:
            {
                Write((myth.QuestProto)instance, dest);
                break;
            }
            
            case 55:
            {
                Write((myth.QuestsProto)instance, dest);
                break;
            }
            
            case 56:
            {
                Write((myth.ContSignProto)instance, dest);
                break;
            }
            
            case 57:
            {
                Write((myth.LivenessTargetProto)instance, dest);
                break;
            }
            
            case 58:
            {
                Write((myth.LivenessChangeProto)instance, dest);
                break;
            }
            
            case 59:
            {
                Write((myth.CardDrawedProto)instance, dest);
                break;
            }
            
            case 60:
            {
                Write((myth.CardDrawActivitiesProto)instance, dest);
                break;
            }
            
            case 61:
            {
                Write((myth.CardDrawActivityProto)instance, dest);
                break;
            }
            
            case 62:
            {
                Write((myth.CardDrawDiscountProto)instance, dest);
                break;
            }
            
            case 63:
            {
                Write((myth.CardDrawAddCardProto)instance, dest);
                break;
            }
            
            case 64:
            {
                Write((myth.CardDrawAddCardItemProto)instance, dest);
                break;
            }
            
            case 65:
            {
                Write((myth.StageActivitiesProto)instance, dest);
                break;
            }
            
            case 66:
            {
                Write((myth.StageActivityProto)instance, dest);
                break;
            }
            
            case 67:
            {
                Write((myth.StageCardDropMultipleProto)instance, dest);
                break;
            }
            
            case 68:
            {
                Write((myth.StageHalfEnergyProto)instance, dest);
                break;
            }
            
            case 69:
            {
                Write((myth.TargetSandboxProto)instance, dest);
                break;
            }
            
            case 70:
            {
                Write((myth.TargetSandboxSlotProto)instance, dest);
                break;
            }
            
            case 71:
            {
                Write((myth.HegemonyTargetProto)instance, dest);
                break;
            }
            
            case 72:
            {
                Write((myth.HegemonyTargetsProto)instance, dest);
                break;
            }
            
            case 73:
            {
                Write((myth.HegemonyGetPayProto)instance, dest);
                break;
            }
            
            case 74:
            {
                Write((myth.BaseTargetProto)instance, dest);
                break;
            }
            
            case 75:
            {
                Write((myth.BaseTargetsProto)instance, dest);
                break;
            }
            
            case 76:
            {
                Write((myth.OccupyItemProto)instance, dest);
                break;
            }
            
            case 77:
            {
                Write((myth.OccupyProto)instance, dest);
                break;
            }
            
            case 78:
            {
                Write((myth.MineIncomeProto)instance, dest);
                break;
            }
            
            // Keys 79 to 82 lead to the NoteProto, BeAddFriendNoteProto, StartSkillProto and
            // BeEffectProto writers defined above.
            case 79:
            {
                Write((myth.NoteProto)instance, dest);
                break;
            }
            
            case 80:
            {
                Write((myth.BeAddFriendNoteProto)instance, dest);
                break;
            }
            
            case 81:
            {
                Write((myth.StartSkillProto)instance, dest);
                break;
            }
            
            case 82:
            {
                Write((myth.BeEffectProto)instance, dest);
                break;
            }
        }
    }
    /// <summary>
    /// Mirrors Serialize for reading. The same key picks the Read overload, and whatever that
    /// overload returns is returned here. A null instance passes through the cast unchanged, so the
    /// Read method creates a new object; a non-null instance is merged into.
    /// </summary>
    protected override object Deserialize(int key, object instance, ProtoBuf.ProtoReader source) {
        switch (key)
        {
            // Key 0 has to name the same type here as in Serialize, or data written under one type
            // would be read as another.
            case 0:
            {
                return Read((myth.IntValueProto)instance, source);
            }
            
            case 1:
            {
                return Read((myth.LongValueProto)instance, source);
            }
            
            case 2:
            {
                return Read((myth.BoolValueProto)instance, source);
            }
            
            case 3:
            {
                return Read((myth.StringValueProto)instance, source);
            }
            
            case 4:
            {
                return Read((myth.IntStringProto)instance, source);
            }
            
            case 5:
            {
                return Read((myth.IntValuesProto)instance, source);
            }
            
            case 6:
            {
                return Read((myth.VariableValueProto)instance, source);
            }
            
            case 7:
            {
                return Read((myth.VariableValuesProto)instance, source);
            }
            
            case 8:
            {
                return Read((myth.LoginProto)instance, source);
            }
            
            case 9:
            {
                return Read((myth.CreateCharProto)instance, source);
            }
            
            case 10:
            {
                return Read((myth.EnterGameRetProto)instance, source);
            }
            
            case 11:
            {
                return Read((myth.EnterGameCharProto)instance, source);
            }
            
            case 12:
            {
                return Read((myth.EnterStageProto)instance, source);
            }
            
            case 13:
            {
                return Read((myth.FighterProto)instance, source);
            }
            
            case 14:
            {
                return Read((myth.BattleMessageProto)instance, source);
            }
            
            case 15:
            {
                return Read((myth.ChangeCardProto)instance, source);
            }
            
            case 16:
            {
                return Read((myth.BattleActionProto)instance, source);
            }
            
            case 17:
            {
                return Read((myth.BattleRoundProto)instance, source);
            }
            
            case 18:
            {
                return Read((myth.BattleResultProto)instance, source);
            }
            
            case 19:
            {
                return Read((myth.BaseResistanceBattleResultProto)instance, source);
            }
            
            case 20:
            {
                return Read((myth.HegemonyBattleResultProto)instance, source);
            }
            
            case 21:
            {
                return Read((myth.HegemonyBattleBoxProto)instance, source);
            }
            
            case 22:
            {
                return Read((myth.ItemProto)instance, source);
            }
            
            case 23:
            {
                return Read((myth.ItemsProto)instance, source);
            }
            
            // Key 24 also serves nested rewards; the BeEffectProto reader calls this overload
            // directly inside its field 8 sub-item.
            case 24:
            {
                return Read((myth.RewardItemProto)instance, source);
            }
            
            case 25:
            {
                return Read((myth.RewardProto)instance, source);
            }
            
            case 26:
            {
                return Read((myth.CardProto)instance, source);
            }
            
            case 27:
            {
                return Read((myth.CardsProto)instance, source);
            }
            
            case 28:
            {
                return Read((myth.StagesProto)instance, source);
            }
            
            case 29:
            {
                return Read((myth.StageStateProto)instance, source);
            }
            
            case 30:
            {
                return Read((myth.StageBattleEnemyProto)instance, source);
            }
            
            case 31:
            {
                return Read((myth.StageLeaveProto)instance, source);
            }
            
            case 32:
            {
                return Read((myth.C2STalkProto)instance, source);
            }
            
            case 33:
            {
                return Read((myth.S2CTalkProto)instance, source);
            }
            
            case 34:
            {
                return Read((myth.BriefPlayersProto)instance, source);
            }
            
            case 35:
            {
                return Read((myth.BriefPlayerProto)instance, source);
            }
            
            case 36:
            {
                return Read((myth.SandboxProto)instance, source);
            }
            
            case 37:
            {
                return Read((myth.BuyOracleCountChangeProto)instance, source);
            }
            
            case 38:
            {
                return Read((myth.BigStageStatusChangeProto)instance, source);
            }
            
            case 39:
            {
                return Read((myth.VipProto)instance, source);
            }
            
            case 40:
            {
                return Read((myth.CountChangeProto)instance, source);
            }
            
            case 41:
            {
                return Read((myth.MailListProto)instance, source);
            }
            
            case 42:
            {
                return Read((myth.MailBriefProto)instance, source);
            }
            
            case 43:
            {
                return Read((myth.MailNumProto)instance, source);
            }
            
            case 44:
            {
                return Read((myth.MailProto)instance, source);
            }
            
            case 45:
            {
                return Read((myth.MailContentProto)instance, source);
            }
            
            case 46:
            {
                return Read((myth.EnterActivityStageProto)instance, source);
            }
            
            case 47:
            {
                return Read((myth.NormalActivityItemProto)instance, source);
            }
            
            case 48:
            {
                return Read((myth.NormalActivityItemsProto)instance, source);
            }
            
            case 49:
            {
                return Read((myth.NormalActivityProto)instance, source);
            }
            
            case 50:
            {
                return Read((myth.NormalActivitiesProto)instance, source);
            }
            
            case 51:
            {
                return Read((myth.CardFoodsProto)instance, source);
            }
            
            case 52:
            {
                return Read((myth.CardLevelExperienceProto)instance, source);
            }
            
            case 53:
            {
                return Read((myth.FriendLeaderCardChangeProto)instance, source);
            }
            
            case 54:
            {
                return Read((myth.QuestProto)instance, source);
            }
            
            case 55:
            {
                return Read((myth.QuestsProto)instance, source);
            }
            
            case 56:
            {
                return Read((myth.ContSignProto)instance, source);
            }
            
            case 57:
            {
                return Read((myth.LivenessTargetProto)instance, source);
            }
            
            case 58:
            {
                return Read((myth.LivenessChangeProto)instance, source);
            }
            
            case 59:
            {
                return Read((myth.CardDrawedProto)instance, source);
            }
            
            case 60:
            {
                return Read((myth.CardDrawActivitiesProto)instance, source);
            }
            
            case 61:
            {
                return Read((myth.CardDrawActivityProto)instance, source);
            }
            
            case 62:
            {
                return Read((myth.CardDrawDiscountProto)instance, source);
            }
            
            case 63:
            {
                return Read((myth.CardDrawAddCardProto)instance, source);
            }
            
            case 64:
            {
                return Read((myth.CardDrawAddCardItemProto)instance, source);
            }
            
            case 65:
            {
                return Read((myth.StageActivitiesProto)instance, source);
            }
            
            case 66:
            {
                return Read((myth.StageActivityProto)instance, source);
            }
            
            case 67:
            {
                return Read((myth.StageCardDropMultipleProto)instance, source);
            }
            
            case 68:
            {
                return Read((myth.StageHalfEnergyProto)instance, source);
            }
            
            case 69:
            {
                return Read((myth.TargetSandboxProto)instance, source);
            }
            
            case 70:
            {
                return Read((myth.TargetSandboxSlotProto)instance, source);
            }
            
            case 71:
            {
                return Read((myth.HegemonyTargetProto)instance, source);
            }
            
            case 72:
            {
                return Read((myth.HegemonyTargetsProto)instance, source);
            }
            
            case 73:
            {
                return Read((myth.HegemonyGetPayProto)instance, source);
            }
            
            case 74:
            {
                return Read((myth.BaseTargetProto)instance, source);
            }
            
            case 75:
            {
                return Read((myth.BaseTargetsProto)instance, source);
            }
            
            case 76:
            {
                return Read((myth.OccupyItemProto)instance, source);
            }
            
            case 77:
            {
                return Read((myth.OccupyProto)instance, source);
            }
            
            case 78:
            {
                return Read((myth.MineIncomeProto)instance, source);
            }
            
            // Key 79 reaches the NoteProto reader above, which never returns null.
            case 79:
            {
                return Read((myth.NoteProto)instance, source);
            }
            
            case 80:
            {
                return Read((myth.BeAddFriendNoteProto)instance, source);
            }
            
            case 81:
            {
                return Read((myth.StartSkillProto)instance, source);
            }
            
            // The BeEffectProto reader in turn reads a nested RewardItemProto for field 8 without
            // passing through this switch.
            case 82:
            {
                return Read((myth.BeEffectProto)instance, source);
            }
        }
        // Only a key outside 0 to 82 gets here, and it returns null instead of an object; callers
        // receive no exception for an unknown key.
        return null;
    }
}
