// Stand-in for the engine's host loop: the part of the engine that starts the game, runs its
// frames and hands it the player's input. It reads typed commands, one a line.
using System;
using System.IO;
using kairo.unity.ui;
using main;

public static class Host
{
	public static int Main(string[] args)
	{
		Run(args.Length > 0 ? args[0] : "save", Console.In);
		return 0;
	}

	/// <summary>Starts the game with the save folder, then runs the commands until quit or the end of the input.</summary>
	public static void Run(string saveFolder, TextReader input)
	{
		AppData.GetInstance().saveFolder_ = saveFolder;
		AppData.GetInstance().Start();
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words.Length > 0 ? words[0] : "")
			{
				case "frame":
					for (int i = int.Parse(arg); i > 0; i--)
					{
						Frame();
					}
					break;
				case "screen":
					foreach (string drawn in Graphics.Screen)
					{
						Console.WriteLine(drawn);
					}
					break;
				case "quit":
					FormManager.GetInstance().FinishAll();
					return;
			}
		}
	}

	private static void Frame()
	{
		Graphics.Screen.Clear();
		Canvas.GetInstance().DecideKeyState();
		FormManager.GetInstance().Update();
		FormManager.GetInstance().DrawAllForms();
	}
}
