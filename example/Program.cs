using System;
using UnityEngine;

// Loads the main menu, then reads one command a line until quit or the end of input.
static class Program
{
	static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
		PlayerPrefs.Save();
	}
}
