/*
 * Static factories that each fill one protocol-buffer payload from plain arguments and wrap it
 * with a command id in a ProtoMessage. Login and character creation use fixed C2S message types;
 * every other builder takes the command id from the caller, so one payload shape can serve many
 * commands. All builders except the first two log their own name and the command through
 * Utility.DebugLog.
 */
using System.Collections.Generic;
using myth;
using ProjectM;
using ProtoBuf;

namespace ProjectM
{
    public class ProtoMessageBuilder
    {
        /// <summary>
        /// Only static members are used; an instance holds no state.
        /// </summary>
        public ProtoMessageBuilder()
        {
        }

        public static ProtoMessage buildLogin(string sessionID)
        {
            // The session id is the only login content, and the command is always C2S_LOGIN.
            LoginProto login = new LoginProto { loginsession = sessionID };
            ProtoMessage pb1 = new ProtoMessage((int)MessageType.C2S_LOGIN, login);
            return pb1;
        }

        public static ProtoMessage buildC2SCreateChar(string name, int cardID)
        {
            CreateCharProto data = new CreateCharProto();
            data.name = name;
            // The card id is stored in the payload's job field.
            data.job = cardID;
            ProtoMessage pb1 = new ProtoMessage((int)MessageType.C2S_NEW_CHARACTER, data);
            return pb1;
        }

        public static ProtoMessage buildC2SBlankProto(int cmd)
        {
            Utility.DebugLog("buildC2SBlankProto:" + cmd);
            // The cast gives null a type so the IExtensible constructor overload is chosen; the
            // message carries a command and no payload.
            ProtoMessage pb1 = new ProtoMessage(cmd, (IExtensible)null);
            return pb1;
        }

        public static ProtoMessage buildC2SIntProto(int cmd, int v)
        {
            Utility.DebugLog("buildC2SIntProto:" + cmd);
            // The int, bool, long and string builders differ only in which single-value payload
            // type they wrap.
            IntValueProto protov = new IntValueProto { value = v };
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildC2SBoolProto(int cmd, bool v)
        {
            Utility.DebugLog("buildC2SBoolProto:" + cmd);
            BoolValueProto protov = new BoolValueProto { value = v };
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildC2SLongProto(int cmd, long v)
        {
            Utility.DebugLog("buildC2SLongProto:" + cmd);
            LongValueProto protov = new LongValueProto { value = v };
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildC2SStringProto(int cmd, string v)
        {
            Utility.DebugLog("buildC2SStringProto:" + cmd);
            StringValueProto protov = new StringValueProto { value = v };
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildC2SIntStringProto(int cmd, int v1, string v2)
        {
            Utility.DebugLog("buildC2SIntStringProto:" + cmd);
            // v1 goes to intValue and v2 to stringValue.
            IntStringProto protov = new IntStringProto { intValue = v1, stringValue = v2 };
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildC2SIntIntProto(int cmd, int v1, int v2)
        {
            Utility.DebugLog("buildC2SIntIntProto:" + cmd);
            // Same payload shape and content as buildC2SVariableValue: v1 goes to id and v2 to
            // value.
            VariableValueProto protov = new VariableValueProto { id = v1, value = v2 };
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildC2SIntValuesProto(int cmd, List<int> values)
        {
            Utility.DebugLog("buildC2SIntValuesProto:" + cmd);
            IntValuesProto protov = new IntValuesProto();
            // A null list adds nothing, so the payload goes out with no values.
            if (values != null)
            {
                foreach (int v in values)
                {
                    protov.values.Add(v);
                }
            }
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildC2SVariableValue(int cmd, int id, int value)
        {
            Utility.DebugLog("buildC2SVariableValue:" + cmd);
            VariableValueProto protov = new VariableValueProto();
            protov.id = id;
            protov.value = value;
            ProtoMessage pb1 = new ProtoMessage(cmd, protov);
            return pb1;
        }

        public static ProtoMessage buildSandboxChange(int cmd, Dictionary<int, long> sandbox, int leader, int friend)
        {
            Utility.DebugLog("buildSandboxChange:" + cmd);
            SandboxProto sandboxProto = new SandboxProto();
            // friend is sent in the helper field.
            sandboxProto.leader = leader;
            sandboxProto.helper = friend;
            sandboxProto.slots = new VariableValuesProto();
            // sandbox must not be null; each pair becomes one slot with the key as id and the long
            // as value, in the dictionary's enumeration order.
            foreach (KeyValuePair<int, long> pair in sandbox)
            {
                VariableValueProto data = new VariableValueProto();
                data.id = pair.Key;
                data.value = pair.Value;
                sandboxProto.slots.values.Add(data);
            }
            ProtoMessage pbs = new ProtoMessage(cmd, sandboxProto);
            return pbs;
        }

        public static ProtoMessage buildEnterStage(int cmd, int stageid, bool isBigStage, int helpid)
        {
            Utility.DebugLog("buildEnterStage:" + cmd);

            // The stage id, the big-stage flag and the helper id are copied as given.
            EnterStageProto builder = new EnterStageProto();
            builder.stageId = stageid;
            builder.isBigStage = isBigStage;
            builder.helper = helpid;
            ProtoMessage pms = new ProtoMessage(cmd, builder);
            return pms;
        }

        public static ProtoMessage buildCardStrength(int cmd, int id, List<int> items)
        {
            Utility.DebugLog("buildCardStrength:" + cmd);

            // The command is logged a second time through Unity's console.
            UnityEngine.Debug.Log(cmd);
            CardFoodsProto builder = new CardFoodsProto();
            builder.cardInstId = id;
            // items must not be null; ids are copied in list order, and an empty list sends none.
            int len = items.Count;
            for (int i = 0; i < len; i++)
            {
                builder.foodCardInstIds.Add(items[i]);
            }

            ProtoMessage pms = new ProtoMessage(cmd, builder);
            return pms;
        }

        public static ProtoMessage buildNormalActEnterStage(int cmd, int id, int itemID, int helperid)
        {
            Utility.DebugLog("buildNormalActEnterStage:" + cmd);

            // The activity id, item id and helper id are copied into their own fields without
            // checks.
            EnterActivityStageProto builder = new EnterActivityStageProto();
            builder.activityId = id;
            builder.itemId = itemID;
            builder.helperId = helperid;

            ProtoMessage pms = new ProtoMessage(cmd, builder);
            return pms;
        }


    }
}
