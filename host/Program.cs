// The game's start: level 0, then one command a line from standard input until quit or end of input.
using System;
using System.IO;

public static class Program
{
	public static void Main()
	{
		Host host = new Host(Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string output;
			try
			{
				output = host.Do(line);
			}
			catch (Exception e)
			{
				output = "error: " + e.Message;
			}
			if (output != "") Console.WriteLine(output);
		}
	}
}
