/*
 * Feeds press, move, release, pinch, tap and soft-key commands to the game run as a separate
 * process, then checks the screens that follow. A null save starts from the start values, and the
 * draw-call text shows the map offset and size, the info row, the award stages and the dialog
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	/// <summary>Touches and keys as the host hands them to the forms.</summary>
	public class TouchTests
	{
		[Fact]
		public void DragMovesTheCameraAndATouchRunsOneStepOnFastForward()
		{
			int[] fast = new int[16];
			fast[1] = 1;
			// Dragging from 100,100 to 80,90 shifts the map by -20,-10.
			string screen = Play.Run(new { save_ = fast, TimeDayWidth = 1 }, "frame 1", "press 100 100", "move 80 90", "release", "frame 1", "screen");
			Assert.Contains("401x401: DrawScaledImage resOther0 -20,-10", screen);
			// Two steps in the first frame and one in the frame of the touch: week 4.
			Assert.Contains("DrawImage imgNum1 71,6 [32,0 8x12]", screen);
		}

		[Fact]
		public void PinchZoomsTheMapWithinSixtyToOneHundredSixtyPercent()
		{
			// 720 is 150% of 480, so a pinch of 300 is held to 160% (768) and 10 to 60% (288).
			string[] screens = Play.Screens(null, "frame 1", "pinch 120 120 150", "frame 1", "screen", "pinch 120 120 300", "frame 1", "screen", "pinch 120 120 10", "frame 1", "screen");
			Assert.Contains("401x401: DrawScaledImage resOther0 0,0 720x720", screens[0]);
			Assert.Contains("401x401: DrawScaledImage resOther0 0,0 768x768", screens[1]);
			Assert.Contains("401x401: DrawScaledImage resOther0 0,0 288x288", screens[2]);
		}

		[Fact]
		public void InfoBarTapSlidesToTheNextRowAndFromTheLastBackToTheFirst()
		{
			// InfoListMax 2 makes slot 1 the last row, so one tap shows InfoMode slot 1's row and
			// the next goes back to slot 0's.
			var save = new { InfoListMax = 2, InfoMode = new[] { 0, 3, 0, 0, 0, 0, 0, 0 } };
			string[] screens = Play.Screens(save, "frame 1", "tap 120 210", "frame 6", "screen", "tap 120 210", "frame 1", "screen");
			Assert.Contains("DrawString \"現在の制作なし\" 222,203", screens[0]);
			Assert.Contains("DrawString \"年間利益\" 8,202", screens[1]);
		}

		[Fact]
		public void AwardTapsWalkTrophyRouletteWinnerNextTrophyThenMainScreen()
		{
			var save = new { MainMode = 2, AwardTorofiIndex = 3, WorkName = new[] { "星の子", "", "", "", "", "", "", "", "", "" } };
			List<string> commands = new List<string> { "frame 8", "tap 120 120", "frame 1", "tap 120 120", "frame 1", "screen" };
			// Each of the six rounds waits 8 frames, taps once and prints, giving screens 1 to 6.
			for (int i = 0; i < 6; i++)
			{
				commands.AddRange(new[] { "frame 8", "tap 120 120", "frame 1", "screen" });
			}
			string[] screens = Play.Screens(save, commands.ToArray());
			Assert.Contains("DrawString \"音楽賞\" 120,46", screens[0]);
			// The second tap came before the arrow showed.
			Assert.DoesNotContain("120,72", screens[0]);
			Assert.Matches("DrawString \"(星の旅人|魔法学園|鋼の巨人|海の歌|猫の町)\" 120,72 #505050", screens[1]);
			Assert.Contains("DrawString \"星の子\" 120,72", screens[2]);
			Assert.Contains("DrawString \"新人賞\" 120,46", screens[3]);
			Assert.DoesNotContain("120,72", screens[3]);
			Assert.Contains("#505050 a2", screens[4]);
			Assert.Contains("DrawString \"星の子\" 120,72", screens[5]);
			Assert.Contains("DrawString \"年間利益\"", screens[6]);
			Assert.DoesNotContain("アニメデミー賞", screens[6]);
		}

		[Theory]
		[InlineData(160, 2, "『いいえ』が選ばれました")]
		[InlineData(80, 1, "『はい』が選ばれました")]
		public void SoftKeyOneAsksAndTheAnswerIsShown(int x, int taps, string answer)
		{
			// The tap string holds a newline, so each repeat sends a tap then a frame; 『いいえ』 at x
			// 160 takes two taps where 『はい』 at x 80 takes one.
			string tap = "tap " + x + " 130\nframe 1";
			string[] screens = Play.Screens(null, "frame 1", "soft 1", "frame 1", "screen", string.Join("\n", Enumerable.Repeat(tap, taps)), "frame 2", "screen");
			Assert.Contains("DrawString \"『はい』か『いいえ』を選んでください\" 120,104", screens[0]);
			Assert.Contains("DrawString \"" + answer + "\" 120,104", screens[1]);
		}
	}
}
