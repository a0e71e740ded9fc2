/*
 * Checks the client's TCP framing against a raw loopback socket. The constructor listens on a free
 * port, connects the shared Client and accepts the connection, and Dispose closes the client
 * before the socket and listener. A frame is a 4-byte big-endian length counting type plus body,
 * then a 4-byte big-endian type, then the serialized body. ReadExactly and BigEndian read frames
 * on the server side, and Next polls the client for what it received.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using myth;
using ProjectM;
using ProjectM.Network;
using Xunit;

[Collection("Client")]
public class NetworkTests : IDisposable
{
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private Socket server;

    public NetworkTests()
    {
        listener.Start();
        Assert.True(Client.Instance.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
        server = listener.AcceptSocket();
        // A five-second receive timeout makes a missing frame throw instead of hanging.
        server.ReceiveTimeout = 5000;
    }

    public void Dispose()
    {
        Client.Instance.Close();
        server.Dispose();
        listener.Stop();
    }

    private byte[] ReadExactly(int count)
    {
        byte[] buffer = new byte[count];
        for (int read = 0; read < count; )
        {
            // Receive can return fewer bytes than asked for, so reading repeats until count bytes
            // are in.
            read += server.Receive(buffer, read, count - read, SocketFlags.None);
        }
        return buffer;
    }

    private static int BigEndian(byte[] b, int offset)
    {
        // For example, bytes 00 00 00 0C give 12.
        return (b[offset] << 24) | (b[offset + 1] << 16) | (b[offset + 2] << 8) | b[offset + 3];
    }

    private static ProtoMessage Next()
    {
        Stopwatch clock = Stopwatch.StartNew();
        ProtoMessage msg;
        // Polls every 5 ms for up to 5 s and returns null if nothing came.
        while ((msg = Client.Instance.Receive()) == null && clock.ElapsedMilliseconds < 5000)
        {
            System.Threading.Thread.Sleep(5);
        }
        return msg;
    }

    [Fact]
    public void BuiltRequestsGoOutInTheWireFormat()
    {
        Client.Instance.Send(ProtoMessageBuilder.buildC2SCreateChar("Guan", 3));
        Client.Instance.Send(ProtoMessageBuilder.buildC2SBlankProto((int)ProtoIndexes.C2S_BUY_ENERGY));

        byte[] head = ReadExactly(8);
        Assert.Equal((int)MessageType.C2S_NEW_CHARACTER, BigEndian(head, 4));
        // The length includes the 4 type bytes, so the body is the length minus 4.
        byte[] body = ReadExactly(BigEndian(head, 0) - 4);
        CreateCharProto sent = (CreateCharProto)new MySerializer().Deserialize(new MemoryStream(body), null, typeof(CreateCharProto));
        Assert.Equal("Guan", sent.name);
        Assert.Equal(3, sent.job);

        head = ReadExactly(8);
        // A blank proto sends a length of 4: the type and no body.
        Assert.Equal(4, BigEndian(head, 0));
        Assert.Equal((int)ProtoIndexes.C2S_BUY_ENERGY, BigEndian(head, 4));
    }

    [Fact]
    public void FramedReplyIsReceivedAsItsProtoThenDropYieldsDisconnect()
    {
        MemoryStream body = new MemoryStream();
        new MySerializer().Serialize(body, new IntValueProto { value = 500 });
        int type = (int)MessageType.S2C_SILVER_CHANGE;
        int length = 4 + (int)body.Length;
        byte[] frame = { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length,
                         (byte)(type >> 24), (byte)(type >> 16), (byte)(type >> 8), (byte)type };
        server.Send(frame);
        server.Send(body.ToArray());

        ProtoMessage msg = Next();
        Assert.Equal(type, msg.Type);
        Assert.Equal(500, Assert.IsType<IntValueProto>(msg.Data).value);
        // Only one frame was sent, so nothing else is queued.
        Assert.Null(Client.Instance.Receive());

        server.Shutdown(SocketShutdown.Both);
        server.Close();
        // Closing the socket shows up as a ServerDisconnect message in the client's queue.
        Assert.Equal((int)MessageType.ServerDisconnect, Next().Type);
    }
}
