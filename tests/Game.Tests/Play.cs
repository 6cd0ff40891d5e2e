using System.Diagnostics;
using System.IO;
using System.Text.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Play
	{
		/// <summary>Starts the program as the README does, on a fresh save folder holding the given state, and types the commands.</summary>
		public static string Run(object save, params string[] commands)
		{
			string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			if (save != null)
			{
				File.WriteAllText(Path.Combine(folder, "save.json"), JsonSerializer.Serialize(save));
			}
			return RunIn(folder, commands);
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
}
