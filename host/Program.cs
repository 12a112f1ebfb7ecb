// The start: plays Unity's part for the game's scripts. It registers the scenes in build order, loads
// the first one and carries out the commands read from standard input, one a line.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = "Data", log = "log.txt";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--offline") UnityEngine.EngineHost.Online = false;
                else if (i + 1 < args.Length && args[i] == "--data") data = args[++i];
                else if (i + 1 < args.Length && args[i] == "--log") log = args[++i];
            }
            var session = new Session(Path.GetFullPath(data), Path.GetFullPath(log));
            Console.Write(session.Start());
            string line;
            while (!session.Quit && (line = Console.ReadLine()) != null)
                Console.Write(session.Run(line));
        }
    }
}
