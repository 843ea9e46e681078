/*
 * Start of the game without Unity: builds the scene, prints the table, then reads one command a line
 * from standard input until `quit` or the end of input.
 */
using System;

public static class Program
{
	public static void Main()
	{
		Scene scene = new Scene();
		scene.Start();
		Console.WriteLine(scene.Table());
		string sLine;
		while ((sLine = Console.ReadLine()) != null && sLine.Trim() != "quit")
		{
			Console.WriteLine("> " + sLine.Trim());
			Console.WriteLine(scene.Run(sLine) ?? scene.Table());
		}
		scene.Quit();
	}
}
