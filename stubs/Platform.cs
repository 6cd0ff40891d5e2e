// Stand-in for the device: the application (screen orientation), the game pad and the sound player.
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
