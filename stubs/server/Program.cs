// Stand-in game server, run on its own: dotnet run --project stubs/server [port]
// (the port may also come from the GAME_SERVER_PORT environment variable).
using System;
using System.Threading;

namespace StandInServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            using GameServer server = new GameServer(string.IsNullOrEmpty(portText) ? 0 : int.Parse(portText));
            Console.WriteLine("stand-in game server on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
