// Stand-in for the device: the application (screen orientation), the game pad, the device keyboard
// for text input, and the sound player.
using System;

namespace kairo.unity.platform
{
	public class Application
	{
		public void SetOrientation(int orientation)
		{
			Console.WriteLine("orientation " + orientation);
		}

		public void ResetOrientation()
		{
			Console.WriteLine("orientation reset");
		}
	}

	public class Pad
	{
		public int mode_;

		public int GetMode()
		{
			return mode_;
		}
	}

	/// <summary>The device keyboard: the host answers it with the typed text, or null for cancel.</summary>
	public static class SoftwareKeyboard
	{
		private static Action<string> done_;

		public static void Open(string title, string text, Action<string> done)
		{
			done_ = done;
			Console.WriteLine("keyboard \"" + title + "\" \"" + text + "\"");
		}

		public static void Answer(string text)
		{
			Action<string> done = done_;
			done_ = null;
			if (done != null)
			{
				done(text);
			}
		}
	}
}

namespace kairo.unity.sound
{
	/// <summary>Plays nothing: it only records which track is asked for.</summary>
	public static class Sound
	{
		public static int bgm_ = -1;

		public static void PlayBgm(int track)
		{
			bgm_ = track;
		}
	}
}
