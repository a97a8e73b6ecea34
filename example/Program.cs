// The start: does the host's part that Unity would do. Usage: SCRIPT [SAVE-FOLDER]
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- SCRIPT [SAVE-FOLDER]");
			Environment.Exit(2);
		}
		Game.Start(args.Length > 1 ? args[1] : "save");
		Game.Play(File.ReadAllLines(args[0]));
	}
}
