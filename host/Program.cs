// The start: builds the scenes, loads GameScene, then runs typed commands until quit.
using System;
using System.Linq;
using Stubs;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Commands.Start(args.Contains("--debug"));
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line))
            {
            }
        }
    }
}
