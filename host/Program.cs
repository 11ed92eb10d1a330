// The start: dotnet run --project host [--web URL] [--prefs FILE] [--seed N], then typed commands.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string web = null;
		string prefs = "game.prefs";
		int seed = Environment.TickCount;
		// Arguments are read as flag and value pairs, so a last flag with no value, such as a lone
		// --seed, is skipped without printing the usage message.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--web") web = args[i + 1];
			else if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			else { Console.Error.WriteLine("usage: Host [--web URL] [--prefs FILE] [--seed N]"); return 2; }
		}
		Engine.LogWriter = line => Console.WriteLine("log: " + line);
		HostGame.Start(web, prefs, seed);
		Console.Write(HostGame.Screen());
		string line;
		// The loop ends at the end of input, or when Command returns false.
		while ((line = Console.ReadLine()) != null)
		{
			if (!HostGame.Command(line, text => Console.Write(text.EndsWith("\n") ? text : text + "\n"))) break;
		}
		return 0;
	}
}
