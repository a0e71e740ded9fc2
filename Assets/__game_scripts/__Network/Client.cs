/*
 * The single Client owns one TCP connection. Connect opens it and starts a background reader
 * thread; Send frames and writes messages from the caller's thread under a lock; Receive lets the
 * game poll decoded messages one at a time from a shared queue. The reader decodes frames with
 * Read, gathers messages that arrived back to back, and enqueues each group at once, so the queue
 * never holds only part of a group. On end of stream or a read failure the reader closes the
 * connection and queues a ServerDisconnect message, but only if that connection is still the
 * current one. Write and Read are static and work on any Stream, so the same framing serves any
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using myth;
using ProtoBuf;

namespace ProjectM.Network
{
    // The game's TCP connection. Each message on the wire: a 4-byte big-endian length of what follows,
    // a 4-byte big-endian message type, then the body serialized by MySerializer (nothing for a blank request).
    public class Client
    {
        // The proto each message type carries, for both directions (the server stand-in uses it too).
        public static readonly Dictionary<int, Type> ProtoTypes = new Dictionary<int, Type>
        {
            { (int)MessageType.C2S_LOGIN, typeof(LoginProto) },
            { (int)MessageType.C2S_NEW_CHARACTER, typeof(CreateCharProto) },
            { (int)ProtoIndexes.C2S_PVE_BATTLE_ENTER, typeof(EnterStageProto) },
            { (int)ProtoIndexes.C2S_SANDBOX_CHANGE, typeof(SandboxProto) },
            { (int)ProtoIndexes.C2S_ADD_CONCERN, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_SEND_NOTE, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_REMOVE_CONCERN, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_OTHER_PLAYER_INFO, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_STRENGTH_DO, typeof(CardFoodsProto) },
            { (int)ProtoIndexes.C2S_TRANSFORM_DO, typeof(CardFoodsProto) },
            { (int)ProtoIndexes.C2S_QUEST_FINISH, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_SIGN_RWA_CONT, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_VIP_GIFT_RECEIVE, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_NORMAL_ACT_GET_ITEM, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_NORMAL_ACT_ENTER, typeof(EnterActivityStageProto) },
            { (int)ProtoIndexes.C2S_NORMAL_ACT_REWARD, typeof(VariableValueProto) },
            { (int)ProtoIndexes.C2S_ITEM_COMPOSE, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_CARD_DRAW_DO, typeof(VariableValueProto) },
            { (int)ProtoIndexes.C2S_CARD_SELL, typeof(IntValuesProto) },
            { (int)ProtoIndexes.C2S_CARD_EXPLODE, typeof(IntValuesProto) },
            { (int)ProtoIndexes.C2S_MAIL_GETINFO, typeof(LongValueProto) },
            { (int)ProtoIndexes.C2S_MAIL_GETREWARD, typeof(LongValueProto) },
            { (int)ProtoIndexes.C2S_MAIL_REMOVE, typeof(LongValueProto) },
            { (int)ProtoIndexes.C2S_HEGEMONY_ONE_TOKEN_FIGHT, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_HEGEMONY_THREE_TOKEN_FIGHT, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_HEGEMONY_REFRESH, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_BUY_TOKEN, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_GUIDE_NEXT, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_BARRACK_DEPLOY, typeof(IntValuesProto) },
            { (int)ProtoIndexes.C2S_ORDNANCE_DEPLOY, typeof(IntValuesProto) },
            { (int)ProtoIndexes.C2S_COUNCIL_DEPLOY, typeof(IntValuesProto) },
            { (int)ProtoIndexes.C2S_WALL_DEPLOY, typeof(IntValuesProto) },
            { (int)ProtoIndexes.C2S_MINE_DEPLOY, typeof(IntValuesProto) },
            { (int)ProtoIndexes.C2S_HARVEST_CAPEMINE_INCOME, typeof(IntValueProto) },
            { (int)ProtoIndexes.C2S_BEACH_HEAD_ATTACK, typeof(VariableValueProto) },
            { (int)MessageType.S2C_ENTER_GAME, typeof(EnterGameRetProto) },
            { (int)MessageType.S2C_ADD_CARD, typeof(CardProto) },
            { (int)MessageType.S2C_REMOVE_CARD, typeof(IntValueProto) },
            { (int)MessageType.S2C_CARD_LEVEL_EXPERIENCE_CHANGE, typeof(CardLevelExperienceProto) },
            { (int)MessageType.S2C_CARD_TRANSFORM, typeof(VariableValueProto) },
            { (int)MessageType.S2C_ENTER_STAGE, typeof(StageStateProto) },
            { (int)MessageType.S2C_LEAVE_STAGE, typeof(StageLeaveProto) },
            { (int)MessageType.S2C_NORMAL_STAGE_ID_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_ENERGY_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_TOKEN_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_EXPERIENCE_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_SILVER_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_GOLD1_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_GOLD2_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_LEVELUP, typeof(IntValueProto) },
            { (int)MessageType.S2C_STAGE_RESULT, typeof(BattleResultProto) },
            { (int)MessageType.S2C_SANDBOX_CHANGE, typeof(SandboxProto) },
            { (int)MessageType.S2C_FRIEND_INIT, typeof(BriefPlayersProto) },
            { (int)MessageType.S2C_CONCERN_INIT, typeof(BriefPlayersProto) },
            { (int)MessageType.S2C_CONCERN_REMOVE, typeof(IntValueProto) },
            { (int)MessageType.S2C_CONCERN_TO_FRIEND, typeof(BriefPlayerProto) },
            { (int)MessageType.S2C_FRIEND_ON, typeof(IntValueProto) },
            { (int)MessageType.S2C_FRIEND_OFF, typeof(IntValueProto) },
            { (int)MessageType.S2C_FRIEND_TO_CONCERN, typeof(IntValueProto) },
            { (int)MessageType.S2C_STRANGERS_INIT, typeof(BriefPlayersProto) },
            { (int)MessageType.BS2C_FRIEND_COOLDOWN_CHANGE, typeof(VariableValueProto) },
            { (int)MessageType.S2C_FRIEND_LEADER_CHANGE, typeof(FriendLeaderCardChangeProto) },
            { (int)MessageType.S2C_FRIEND_LEVEL_CHANGE, typeof(VariableValueProto) },
            { (int)MessageType.S2C_COMMON_NOTE_MSG, typeof(NoteProto) },
            { (int)MessageType.S2C_CONCERN_SUCCESS, typeof(IntValueProto) },
            { (int)MessageType.S2C_CONCERN_FAIL, typeof(IntValueProto) },
            { (int)MessageType.S2C_BIG_STAGE_STATUS_CHANGE, typeof(BigStageStatusChangeProto) },
            { (int)MessageType.S2C_CURRENT_BIG_STAGE_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_QUEST_FINISH, typeof(IntValueProto) },
            { (int)MessageType.S2C_QUEST_SUBMIT, typeof(IntValueProto) },
            { (int)MessageType.S2C_QUEST, typeof(QuestsProto) },
            { (int)MessageType.S2C_CONT_SIGN_REWARD, typeof(IntValueProto) },
            { (int)MessageType.S2C_CONT_SIGN_DATA, typeof(ContSignProto) },
            { (int)MessageType.S2C_SYNC_SERVER_TIME_2_CLIENT, typeof(LongValueProto) },
            { (int)MessageType.S2C_VIPGIFT_RECEIVE, typeof(IntValueProto) },
            { (int)MessageType.S2C_NORMAL_ACTIVITY_LIST, typeof(NormalActivitiesProto) },
            { (int)MessageType.S2C_NORMAL_ACTIVITY_ITEM_LIST, typeof(NormalActivityItemsProto) },
            { (int)MessageType.S2C_NORMAL_ACTIVITY_GOTTEN, typeof(VariableValueProto) },
            { (int)MessageType.S2C_NORMAL_ACTIVITY_OPERATE_TIME, typeof(LongValueProto) },
            { (int)MessageType.S2C_ITEM_NUM_CHANGE, typeof(VariableValueProto) },
            { (int)MessageType.S2C_BUY_ENERGY_NUM, typeof(CountChangeProto) },
            { (int)MessageType.S2C_BUY_BAG_SLOT, typeof(IntValueProto) },
            { (int)MessageType.S2C_CARD_DRAWED, typeof(CardDrawedProto) },
            { (int)MessageType.S2C_CARD_DRAW_ACTIVITIES, typeof(CardDrawActivitiesProto) },
            { (int)MessageType.S2C_MAIL_NUM, typeof(MailNumProto) },
            { (int)MessageType.S2C_MAIL_LIST, typeof(MailListProto) },
            { (int)MessageType.S2C_MAIL, typeof(MailProto) },
            { (int)MessageType.S2C_MAIL_GOTTEN, typeof(LongValueProto) },
            { (int)MessageType.S2C_MAIL_REMOVE, typeof(LongValueProto) },
            { (int)MessageType.S2C_PVP_RESULT, typeof(HegemonyBattleResultProto) },
            { (int)MessageType.S2C_PVP_TARGET_STATUS_CHANGE, typeof(VariableValueProto) },
            { (int)MessageType.S2C_PVP_REFRESH_COUNT_CHANGE, typeof(CountChangeProto) },
            { (int)MessageType.S2C_PVP_GET_TARGETS, typeof(HegemonyTargetsProto) },
            { (int)MessageType.S2C_PVP_GET_RANKING, typeof(BriefPlayersProto) },
            { (int)MessageType.S2C_PVP_PAY, typeof(HegemonyGetPayProto) },
            { (int)MessageType.S2C_RANK_EXP_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_RANK_LEVEL_CHANGE, typeof(IntValueProto) },
            { (int)MessageType.S2C_NEW_GUIDE_STEP, typeof(IntValueProto) },
            { (int)MessageType.S2C_BASE_WALL_INFO, typeof(IntValuesProto) },
            { (int)MessageType.S2C_BASE_MINE_INFO, typeof(IntValuesProto) },
            { (int)MessageType.S2C_BASE_BARRACK_INFO, typeof(IntValuesProto) },
            { (int)MessageType.S2C_BASE_ORDNANCE_INFO, typeof(IntValuesProto) },
            { (int)MessageType.S2C_BASE_COUNCIL_INFO, typeof(IntValuesProto) },
            { (int)MessageType.S2C_BASE_MINE_INCOME_INFO, typeof(MineIncomeProto) },
            { (int)MessageType.S2C_BASE_OCCUPY_INFO, typeof(OccupyProto) },
            { (int)MessageType.S2C_BASE_TARGET_INFO, typeof(BaseTargetsProto) },
            { (int)MessageType.S2C_BASE_FREE_CAPECOLLINSON, typeof(IntValueProto) },
            { (int)MessageType.S2C_BASE_ADD_CAPECOLLINSON, typeof(OccupyItemProto) },
            { (int)MessageType.S2C_BASE_RESIATANCE_RESULT, typeof(BattleResultProto) },
            { (int)MessageType.S2C_BASE_RESIATANCE_START, typeof(BaseResistanceBattleResultProto) },
            { (int)MessageType.S2C_VIP_DATA, typeof(VipProto) },        };

        /// <summary>
        /// Created once by the type initializer; Instance always returns this same object.
        /// </summary>
        private static readonly Client instance = new Client();
        private static readonly MySerializer serializer = new MySerializer();

        /// <summary>
        /// Filled by the reader thread and drained by Receive; both lock on the queue object
        /// itself.
        /// </summary>
        private readonly Queue<ProtoMessage> received = new Queue<ProtoMessage>();
        /// <summary>
        /// Keeps whole frames together: without it, two threads calling Send at once could
        /// interleave the bytes of their frames on the stream.
        /// </summary>
        private readonly object sendLock = new object();
        private TcpClient tcp;
        private NetworkStream stream;

        public static Client Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Returns true once connected and reading; on false the client has no connection, since
        /// Close ran first.
        /// </summary>
        public bool Connect(string host, int port)
        {
            // Drops any earlier connection first; its reader then finds tcp changed and ends
            // without queuing a ServerDisconnect.
            Close();
            TcpClient client = new TcpClient();
            try
            {
                // Blocks the calling thread until connected or refused; a SocketException becomes
                // a logged warning and a false result.
                client.Connect(host, port);
            }
            catch (SocketException e)
            {
                Utility.DebugLogWarning("connect " + host + ":" + port + " failed: " + e.Message);
                client.Dispose();
                return false;
            }
            // The fields are set before the reader starts, so ReadLoop's tcp == client check
            // treats this connection as current.
            tcp = client;
            NetworkStream s = client.GetStream();
            stream = s;
            // The reader gets its own client and stream, not the fields, so a later Close or
            // Connect cannot change what it reads from.
            Thread reader = new Thread(() => ReadLoop(client, s));
            // A background thread, so an open connection does not keep the process alive at exit.
            reader.IsBackground = true;
            reader.Start();
            return true;
        }

        public void Send(ProtoMessage msg)
        {
            // The field is read once into a local, so a Close on another thread cannot null it
            // between the check and the write.
            NetworkStream s = stream;
            if (s == null)
            {
                Utility.DebugLogWarning("send " + msg.Type + " without a connection");
                return;
            }
            try
            {
                lock (sendLock)
                {
                    // Write blocks until the whole frame is handed to the socket, and every other
                    // sender waits on the lock meanwhile.
                    Write(s, msg);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // A failed send is only logged; the game learns of the lost connection through the
                // reader's ServerDisconnect message.
                Utility.DebugLogWarning("send " + msg.Type + " failed: " + e.Message);
            }
        }

        // The next whole message from the server, or null when nothing is waiting.
        public ProtoMessage Receive()
        {
            lock (received)
            {
                // Never waits; messages come out in the order the reader queued them.
                return received.Count > 0 ? received.Dequeue() : null;
            }
        }

        public void Close()
        {
            TcpClient client = tcp;
            // The fields are cleared before closing, so when the close ends ReadLoop's read, it
            // finds tcp no longer its client and exits quietly.
            tcp = null;
            stream = null;
            if (client != null)
            {
                client.Close();
            }
        }

        /// <summary>
        /// Runs on the background thread for the life of one connection, turning frames into
        /// messages until the stream ends or fails.
        /// </summary>
        private void ReadLoop(TcpClient client, NetworkStream s)
        {
            // What the server sent together (the answers to one request) is handed out together.
            List<ProtoMessage> batch = new List<ProtoMessage>();
            try
            {
                ProtoMessage msg;
                // Read blocks on the socket; null means the server closed the stream cleanly
                // between frames.
                while ((msg = Read(s)) != null)
                {
                    batch.Add(msg);
                    // DataAvailable false means no more bytes are buffered right now, so the group
                    // ends here; three replies arriving together are queued as one group, and a
                    // reply arriving later starts a new one.
                    if (!s.DataAvailable)
                    {
                        Hand(batch);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is ProtoException)
            {
                // ProtoException covers a body that does not parse as its type; like an I/O error,
                // it ends the connection.
                Utility.DebugLogWarning("connection lost: " + e.Message);
            }
            // Only the current connection reports; one replaced by Connect or ended by Close exits
            // quietly.
            if (tcp == client)
            {
                Close();
                // Appended after any messages already read but not yet handed out, so the game
                // sees those before the disconnect.
                batch.Add(new ProtoMessage((int)MessageType.ServerDisconnect, null));
                Hand(batch);
            }
        }

        private void Hand(List<ProtoMessage> batch)
        {
            lock (received)
            {
                // Every message of the group is enqueued under one lock, so Receive sees the whole
                // group or none of it.
                batch.ForEach(received.Enqueue);
            }
            // The same list is reused for the next group.
            batch.Clear();
        }

        public static void Write(Stream s, ProtoMessage msg)
        {
            // The body is serialized into a buffer first because the length prefix needs its size
            // before anything is written.
            MemoryStream body = new MemoryStream();
            if (msg.Data != null)
            {
                serializer.Serialize(body, msg.Data);
            }
            // The frame is 8 header bytes plus the body; a 10-byte body gives an 18-byte frame
            // whose length field says 14, counting the type and the body.
            byte[] frame = new byte[8 + body.Length];
            WriteInt(frame, 0, 4 + (int)body.Length);
            WriteInt(frame, 4, msg.Type);
            body.ToArray().CopyTo(frame, 8);
            // One Write call per frame, so under Send's lock the frame goes out in one piece.
            s.Write(frame, 0, frame.Length);
            s.Flush();
        }

        // Reads one message; null at the end of the stream.
        public static ProtoMessage Read(Stream s)
        {
            // The header is read in two 4-byte steps into the same buffer: first the length, then
            // the type.
            byte[] head = new byte[4];
            if (!ReadFully(s, head, 4))
            {
                return null;
            }
            int length = ReadInt(head, 0);
            // The length counts the 4-byte type field too, so anything under 4 is malformed.
            if (length < 4 || !ReadFully(s, head, 4))
            {
                throw new IOException("bad frame length " + length);
            }
            int type = ReadInt(head, 0);
            // Length 14 leaves a 10-byte body; length 4 means an empty body, a blank request.
            byte[] body = new byte[length - 4];
            if (!ReadFully(s, body, body.Length))
            {
                throw new IOException("frame cut short");
            }
            Type protoType;
            IExtensible data = null;
            // An unknown type still yields a message, with null Data, and the caller decides what
            // to do with it.
            if (ProtoTypes.TryGetValue(type, out protoType))
            {
                // An empty body may deserialize to null; a new default instance of the proto type
                // is then used, so a known type never has null Data.
                data = (IExtensible)(serializer.Deserialize(new MemoryStream(body, false), null, protoType) ?? Activator.CreateInstance(protoType));
            }
            return new ProtoMessage(type, data);
        }

        private static bool ReadFully(Stream s, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                // Stream.Read may return fewer bytes than asked, so this loops until count bytes
                // are in.
                int n = s.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    // Zero bytes before any data is a clean end of stream; running out partway
                    // through means the frame was cut.
                    if (read == 0)
                    {
                        return false;
                    }
                    throw new IOException("frame cut short");
                }
                read += n;
            }
            return true;
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            // Big-endian, most significant byte first: 14 becomes 00 00 00 0E.
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static int ReadInt(byte[] buffer, int offset)
        {
            // The reverse of WriteInt; the first byte shifted by 24 sets the sign, so a length
            // field of 0x80000000 or more reads as negative and Read rejects it as under 4.
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }
}
