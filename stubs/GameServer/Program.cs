// Stand-in for the game's server: it computes no game rules; it answers each command with the reply it holds.
// Console entry: dotnet run --project stubs/GameServer -- [--data DIR] [--replies FILE] [--http PORT] [--socket PORT]
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServerStub
{
    internal static class Program
    {
        static int Main(string[] args)
        {
            string data = "data", replies = "stubs/GameServer/replies.json";
            int http = 8080, socket = 8081;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (i + 1 >= args.Length) return Usage("missing value after " + a);
                string v = args[++i];
                switch (a)
                {
                    case "--data": data = v; break;
                    case "--replies": replies = v; break;
                    case "--http": if (!int.TryParse(v, out http)) return Usage("bad port " + v); break;
                    case "--socket": if (!int.TryParse(v, out socket)) return Usage("bad port " + v); break;
                    default: return Usage("unknown option " + a);
                }
            }

            using var stop = new ManualResetEventSlim(false);
            using var server = new GameServer(data, replies, http, socket);
            server.Start();
            using var onInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); });
            using var onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
            Console.WriteLine("GameServer stand-in (answers with held replies only; no game rules)");
            Console.WriteLine("HTTP:   " + server.HttpUrl);
            Console.WriteLine("Socket: 127.0.0.1:" + server.SocketPort);
            Console.WriteLine("Data:   " + System.IO.Path.GetFullPath(data));
            Console.WriteLine("Replies: " + (System.IO.File.Exists(replies) ? System.IO.Path.GetFullPath(replies) : replies + " (missing: no held replies)"));
            Console.WriteLine("Press Ctrl+C to stop.");
            stop.Wait();
            Console.WriteLine("Stopping.");
            return 0;
        }

        static int Usage(string error)
        {
            Console.Error.WriteLine(error);
            Console.Error.WriteLine("usage: GameServer [--data DIR] [--replies FILE] [--http PORT] [--socket PORT]");
            return 2;
        }
    }
}
