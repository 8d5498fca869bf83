// Stand-in for an Android device's console: starts the app, prints the screen, runs the typed touches.
using System;

namespace AndroidHost
{
	static class Program
	{
		// AndroidHost [--data DIR] [--wear]; commands from standard input, the screen after each; quit or end of input exits.
		static int Main(string[] args)
		{
			string data = ".device";
			var wear = false;
			for (var i = 0; i < args.Length; i++)
				if (args[i] == "--wear")
					wear = true;
				else if (args[i] == "--data" && i + 1 < args.Length)
					data = args[++i];
			Host host;
			try
			{
				host = Host.Start(data, wear);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: the app did not start: " + e);
				return 1;
			}
			Console.Write(host.Screen());
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
					continue;
				Console.WriteLine("> " + line.Trim());
				try
				{
					host.Run(line);
				}
				catch (CommandException e)
				{
					Console.WriteLine("error: " + e.Message);
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + e);
				}
				try
				{
					Console.Write(host.Screen());
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + e);
				}
			}
			host.Dispose();
			return 0;
		}
	}
}
