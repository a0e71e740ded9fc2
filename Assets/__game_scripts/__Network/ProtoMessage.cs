using ProtoBuf;

namespace ProjectM
{
    // One message to or from the game server: its type and its proto (null for a blank message).
    public class ProtoMessage
    {
        /// <summary>
        /// ToServer compares this with (int)MessageType values; -1 never triggers
        /// Globals.Instance.MsgFromServer.
        /// </summary>
        public int Type;
        public IExtensible Data;

        public ProtoMessage(int type, IExtensible data)
        {
            Type = type;
            Data = data;
        }
    }
}
