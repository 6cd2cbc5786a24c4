using System;
using Servers;

namespace Example
{
    // dotnet run --project example -- <Scene>, then one command a line on standard input until its end (README.md).
    public static class Program
    {
        public static void Main(string[] args)
        {
            Game.Start(args.Length > 0 ? args[0] : "Loader");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output = Game.Command(line);
                if (output.Length > 0)
                    Console.WriteLine(output);
            }
            StandInServer.Stop();
        }
    }
}
