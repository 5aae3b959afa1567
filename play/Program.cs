// Starts the game and reads the tester's commands from standard input, or from the file named as
// the first argument.
using System;
using System.IO;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            Host host = new Host();
            host.Start();
            string line;
            while (!host.Finished && (line = input.ReadLine()) != null)
                Console.Write(host.Execute(line));
            return 0;
        }
    }
}
