using System;
using UnityEngine;

/// <summary>
/// Starts at the main menu, then takes one command a line and prints the screen after each.
/// </summary>
public static class Program {
	public static void Main () {
		Console.WriteLine(Scenes.Start());
		string line;
		while(!Host.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Scenes.Do(line));
		}
	}
}
