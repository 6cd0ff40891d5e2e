// Stand-in for the engine's host loop: the part of the engine that starts the game, runs its
// frames and hands it the player's input. It reads typed commands, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using kairo.unity.ui;
using kairo.unity.platform;
using main;
using surface;

public static class Host
{
	private static readonly string[] keys_ = { "left", "up", "right", "down", "select" };
	/// <summary>The touches typed since the last frame, handed to the view at the next one.</summary>
	private static readonly List<Action> touches_ = new List<Action>();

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
		GameView view = GameView.GetInstance();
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
				case "press":
					touches_.Add(() => view.Press(X(arg), Y(arg)));
					break;
				case "move":
					touches_.Add(() => view.Move(X(arg), Y(arg)));
					break;
				case "release":
					touches_.Add(view.Release);
					break;
				case "tap":
					touches_.Add(() => view.Press(X(arg), Y(arg)));
					touches_.Add(view.Release);
					break;
				case "pinch":
					// X Y PERCENT: the engine's pinch gesture over X, Y.
					touches_.Add(() => view.Pinch(X(arg), Y(arg), int.Parse(arg.Split(' ')[2]) / 100f));
					break;
				case "key":
					// A key name, or a key code: the bit position of the key.
					int key = Array.IndexOf(keys_, arg);
					Canvas.GetInstance().KeyClick(1 << (key >= 0 ? 16 + key : int.Parse(arg)));
					break;
				case "soft":
					touches_.Add(() => view.SoftKey(20 + int.Parse(arg)));
					break;
				case "text":
					SoftwareKeyboard.Answer(arg);
					break;
				case "cancel":
					SoftwareKeyboard.Answer(null);
					break;
				case "screen":
					foreach (string drawn in Graphics.Screen)
					{
						Console.WriteLine(drawn);
					}
					Console.WriteLine();
					break;
				case "quit":
					FormManager.GetInstance().FinishAll();
					return;
			}
		}
	}

	private static int X(string arg)
	{
		return int.Parse(arg.Split(' ')[0]);
	}

	private static int Y(string arg)
	{
		return int.Parse(arg.Split(' ')[1]);
	}

	private static void Frame()
	{
		Graphics.Screen.Clear();
		foreach (Action touch in touches_)
		{
			touch();
		}
		touches_.Clear();
		Canvas.GetInstance().DecideKeyState();
		FormManager.GetInstance().Update();
		FormManager.GetInstance().DrawAllForms();
	}
}
