// Stand-in for the game's servers: starts the HTTP login service and the TCP game service on 127.0.0.1.
// dotnet run --project stubs/GameServer -- [--http 8083] [--tcp 9000] [--guide] (new characters begin the new-player guide); typing stop / start closes and reopens its ports, keeping its players.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int http = 8083, tcp = 9000;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--http")
                    http = int.Parse(args[i + 1]);
                else if (args[i] == "--tcp")
                    tcp = int.Parse(args[i + 1]);
            }
            Server server = new Server().Start(http, tcp);
            if (Array.IndexOf(args, "--guide") >= 0)
                server.Game.GuideStart = 1;
            Console.WriteLine("game server stand-in: http://127.0.0.1:" + server.HttpPort + "/ and tcp 127.0.0.1:" + server.TcpPort + " (type stop / start)");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "stop")
                    server.Stop();
                else if (line.Trim() == "start")
                    server.Start(http, tcp);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
