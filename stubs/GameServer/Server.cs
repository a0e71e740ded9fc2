// Stand-in for the game's servers: the HTTP login service (form POSTs, JSON replies) and the TCP game service
// (messages framed by ProjectM.Network.Client), both on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using ProjectM;
using ProjectM.Network;

namespace GameServer
{
    public class Server
    {
        TcpListener http, tcp;
        public Game Game;

        public int HttpPort => ((IPEndPoint)http.LocalEndpoint).Port;

        public int TcpPort => ((IPEndPoint)tcp.LocalEndpoint).Port;

        public Server Start(int httpPort = 8083, int tcpPort = 9000)
        {
            http = new TcpListener(IPAddress.Loopback, httpPort);
            tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            http.Start();
            tcp.Start();
            if (Game == null)
                Game = new Game(this); // a restart keeps the accounts and players
            Accept(http, ServeHttp);
            Accept(tcp, ServeGame);
            return this;
        }

        public void Stop()
        {
            http.Stop();
            tcp.Stop();
            lock (Game)
            {
                foreach (Session s in new List<Session>(Game.Sessions))
                    s.Close();
            }
        }

        static void Accept(TcpListener listener, Action<TcpClient> serve)
        {
            Thread t = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        new Thread(() => serve(c)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        // One HTTP/1.1 request per connection: the path, the form fields (body or query), a JSON reply.
        void ServeHttp(TcpClient c)
        {
            using (c)
            {
                try
                {
                    NetworkStream s = c.GetStream();
                    string head = ReadHead(s);
                    string[] line = head.Split("\r\n")[0].Split(' ');
                    int length = 0;
                    foreach (string h in head.Split("\r\n"))
                    {
                        if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(h.Substring(15).Trim());
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length; )
                    {
                        int n = s.Read(body, read, length - read);
                        if (n <= 0) break;
                        read += n;
                    }
                    string target = line.Length > 1 ? line[1] : "/";
                    int q = target.IndexOf('?');
                    Dictionary<string, string> form = Form(Encoding.UTF8.GetString(body));
                    foreach (KeyValuePair<string, string> kv in Form(q >= 0 ? target.Substring(q + 1) : ""))
                        form[kv.Key] = kv.Value;
                    string path = (q >= 0 ? target.Substring(0, q) : target).Trim('/');
                    object reply;
                    lock (Game)
                    {
                        reply = Game.Http(path, form);
                    }
                    byte[] json = Encoding.UTF8.GetBytes(reply == null ? "" : JsonSerializer.Serialize(reply));
                    string status = reply == null ? "404 Not Found" : "200 OK";
                    byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + json.Length + "\r\nConnection: close\r\n\r\n");
                    s.Write(header, 0, header.Length);
                    s.Write(json, 0, json.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        static string ReadHead(Stream s)
        {
            StringBuilder sb = new StringBuilder();
            while (!sb.ToString().EndsWith("\r\n\r\n"))
            {
                int b = s.ReadByte();
                if (b < 0) break;
                sb.Append((char)b);
            }
            return sb.ToString();
        }

        static Dictionary<string, string> Form(string text)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                form[Uri.UnescapeDataString(key.Replace('+', ' '))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return form;
        }

        // All the answers to one request go out together, so that the client gets them in one frame.
        void FlushAll()
        {
            foreach (Session s in Game.Sessions)
                s.Flush();
        }

        // The game connection: each request is handled whole, under the game's lock, and answered on the same connection.
        void ServeGame(TcpClient c)
        {
            Session session = new Session(c);
            lock (Game)
            {
                Game.Sessions.Add(session);
            }
            try
            {
                ProtoMessage msg;
                while ((msg = Client.Read(session.Stream)) != null)
                {
                    lock (Game)
                    {
                        Game.Handle(session, msg);
                        FlushAll();
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is ProtoBuf.ProtoException)
            {
            }
            lock (Game)
            {
                Game.Disconnect(session);
                FlushAll();
            }
            session.Close();
        }
    }

    public class Session
    {
        public readonly TcpClient Tcp;
        public readonly NetworkStream Stream;
        public Account Account;
        readonly MemoryStream pending = new MemoryStream();

        public Session(TcpClient tcp)
        {
            Tcp = tcp;
            Stream = tcp.GetStream();
        }

        public Player Player => Account != null && Account.Player != null && Account.Player.Session == this ? Account.Player : null;

        public void Send(int type, ProtoBuf.IExtensible data)
        {
            Client.Write(pending, new ProtoMessage(type, data));
        }

        public void Flush()
        {
            try
            {
                Stream.Write(pending.GetBuffer(), 0, (int)pending.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            pending.SetLength(0);
        }

        public void Send(MessageType type, ProtoBuf.IExtensible data = null)
        {
            Send((int)type, data);
        }

        public void Close()
        {
            Tcp.Close();
        }
    }
}
