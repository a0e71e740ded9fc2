/*
 * Turns a BattleMessageProto into a typed protobuf message through one shared instance. The
 * message's type field picks the target class, and its data bytes are read through a read-only
 * MemoryStream. All calls share a single MySerializer that the instance keeps for its whole life.
 */
using myth;

namespace ProjectM
{
    public class BattleMessageDeserializer
    {
        private static readonly BattleMessageDeserializer instance;
        private readonly global::MySerializer mySerializer = new global::MySerializer();

        private BattleMessageDeserializer()
        {

        }

        /// <summary>
        /// Runs once, on first use of the class, so Instance never returns null and the private
        /// constructor blocks any other instance.
        /// </summary>
        static BattleMessageDeserializer()
        {
            instance = new BattleMessageDeserializer();
        }

        public static BattleMessageDeserializer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public ProtoBuf.IExtensible Deserialize(BattleMessageProto battleMessage)
        {
            // HitEffect and AccumEffect both decode as BeEffectProto. Any other type value returns
            // null, so callers must check for null.
            switch (battleMessage.type)
            {
                case (int)BattleMessageType.HitEffect:
                case (int)BattleMessageType.AccumEffect:
                    {
                        return mySerializer.Deserialize(new System.IO.MemoryStream(battleMessage.data, false), null, typeof(BeEffectProto)) as BeEffectProto;
                    }
                case (int)BattleMessageType.StartSkill:
                    {
                        return mySerializer.Deserialize(new System.IO.MemoryStream(battleMessage.data, false), null, typeof(StartSkillProto)) as StartSkillProto;
                    }
                default:
                    return null;
            }
        }
    }

}
