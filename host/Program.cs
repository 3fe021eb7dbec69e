// The console host: it does the Unity player's part for the game. It registers the scenes, loads
// the launcher and runs one command per line from standard input (see README).
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var session = new Session(Console.Out);
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--save") session.SaveDir = args[i + 1];
				else if (args[i] == "--highscore-url") session.HighscoreUrl = args[i + 1];
				else if (args[i] == "--seed") session.Seed = int.Parse(args[i + 1]);
				else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
			}
			session.Start();
			string line;
			while (!session.Ended && (line = Console.In.ReadLine()) != null) session.Execute(line);
			return 0;
		}
	}
}
