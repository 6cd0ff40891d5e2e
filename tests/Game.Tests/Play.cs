using System.Diagnostics;
using System.IO;
using System.Text.Json;
using kairo.unity.ui;
using main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Play
	{
		/// <summary>Starts the program as the README does, on a fresh save folder holding the given state, and types the commands.</summary>
		public static string Run(object save, params string[] commands)
		{
			return RunIn(Folder(save), commands);
		}

		/// <summary>A fresh save folder holding the given state.</summary>
		public static string Folder(object save)
		{
			string folder = NewFolder();
			if (save != null)
			{
				File.WriteAllText(Path.Combine(folder, "save.json"), JsonSerializer.Serialize(save));
			}
			return folder;
		}

		/// <summary>Run, cut into the screens that the screen commands printed.</summary>
		public static string[] Screens(object save, params string[] commands)
		{
			return Run(save, commands).Split("\n\n");
		}

		/// <summary>The value that the save in the folder holds under the name.</summary>
		public static JsonElement Saved(string folder, string name)
		{
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "save.json"))).RootElement.GetProperty(name);
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static string RunIn(string folder, params string[] commands)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			start.ArgumentList.Add(typeof(main.AppData).Assembly.Location);
			start.ArgumentList.Add(folder);
			using (Process process = Process.Start(start))
			{
				process.StandardInput.Write(string.Join("\n", commands) + "\n");
				process.StandardInput.Close();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.True(process.ExitCode == 0, output + process.StandardError.ReadToEnd());
				return output;
			}
		}
	}

	/// <summary>The game inside this test process.</summary>
	public static class InGame
	{
		/// <summary>A save of the start values, made before any test changes them.</summary>
		private static readonly string blank_ = Snapshot();

		private static string Snapshot()
		{
			AppData.GetInstance().saveFolder_ = Play.NewFolder();
			AppData.GetInstance().SaveGame(false);
			return Path.Combine(AppData.GetInstance().saveFolder_, "save.json");
		}

		/// <summary>Starts the game from the start values on a fresh save folder; the play screen is on top.</summary>
		public static AppData Start()
		{
			AppData app = AppData.GetInstance();
			FormManager.GetInstance().FinishAll();
			string folder = Play.NewFolder();
			File.Copy(blank_, Path.Combine(folder, "save.json"));
			app.saveFolder_ = folder;
			app.Start();
			FormManager.GetInstance().Update();
			return app;
		}
	}
}
