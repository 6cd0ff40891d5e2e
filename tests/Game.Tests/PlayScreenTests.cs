/*
 * Checks what the play screen draws. Each test runs the game as its own process through Play, with
 * a save built from an anonymous object whose property names become the saved fields. It then
 * matches the draw-call text that each "screen" command prints. Only the named fields are written,
 * so all others keep the game's start values. "frame n" advances n frames before the next command,
 * so the counts chosen decide which point of an animation or clock a screen shows.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>The play screen as the host starts and draws it.</summary>
	public class PlayScreenTests
	{
		/// <summary>
		/// Builds a 16-slot int array with one slot set, for flat int tables such as sysSave_ and
		/// save_; every other slot stays 0.
		/// </summary>
		private static int[] Ints(int index, int value)
		{
			int[] ints = new int[16];
			ints[index] = value;
			return ints;
		}

		[Fact]
		public void StartSetsTheSavedOrientationSizesTheOffscreenAndQuitResetsIt()
		{
			// Slot 12 of sysSave_ is echoed on the first output line as the orientation, and quit
			// ends the output with the reset line.
			string output = Play.Run(new { sysSave_ = Ints(12, 2) }, "frame 1", "screen", "quit");
			Assert.StartsWith("orientation 2\n", output);
			Assert.Contains("DrawScaledImage 401x401 0,24 240x216", output);
			Assert.EndsWith("orientation reset\n", output);
		}

		[Fact]
		public void SaveShowsDateFundsStudioDigitsAndMessages()
		{
			string screen = Play.Run(new { TimeDay = 100, Shikin = 12345, StudioData = 123, MessageTime = new[] { 50, 0, 0, 0 }, MessageMaxTime = new[] { 50, 0, 0, 0 }, MessageText = new[] { "新作完成", null, null, null } }, "frame 1", "screen");
			// 3年 2月 1週
			Assert.Contains("DrawImage imgNum1 27,6 [24,0 8x12]\nDrawImage imgNum1 36,6 [80,0 11x12]\nDrawImage imgNum1 49,6 [16,0 8x12]", screen);
			Assert.Contains("DrawString \"12,345円\" 228,6 #ffffff a4", screen);
			Assert.Contains("DrawImage imgNum0 208,30 [8,0 8x12]\nDrawImage imgNum0 216,30 [16,0 8x12]\nDrawImage imgNum0 224,30 [24,0 8x12]", screen);
			Assert.Contains("DrawString \"新作完成\" 10,32", screen);
		}

		[Theory]
		[InlineData(0, "DrawString \"年間利益\"")]
		[InlineData(1, "DrawImage imgNum4 18,216 [50,0 10x12]")]
		[InlineData(2, "DrawString \"集計中\"")]
		[InlineData(3, "DrawString \"現在の制作なし\"")]
		[InlineData(4, "DrawString \"放送中のアニメはありません\"")]
		[InlineData(5, "DrawString \"下請け制作\"")]
		public void InfoPanelShowsTheRowOfItsMode(int mode, string expected)
		{
			// Slot 0 of InfoMode picks the row shown, so each mode from 0 to 5 is checked against
			// one string or glyph of its row.
			string screen = Play.Run(new { InfoMode = new[] { mode, 0, 0, 0, 0, 0, 0, 0 }, AnimeDevNow = 45 }, "frame 1", "screen");
			Assert.Contains(expected, screen);
		}

		[Fact]
		public void ResidentPanelShowsSkillNameAndParameters()
		{
			// ZyuminIndex 1 selects entry 1 of the name, skill and parameter arrays, and entry 0
			// is left blank so only the index can explain what is drawn.
			string screen = Play.Run(new { ModeForm = 50, ZyuminIndex = 1, ZyuminName = new[] { "", "太郎", "", "", "", "", "", "", "", "" }, ZyuminSkillIndex = new long[] { 0, 2, 0, 0, 0, 0, 0, 0, 0, 0 }, ZyuminPara = new[] { new int[4], new[] { 1, 2, 3, 7 } } }, "frame 1", "screen");
			Assert.Contains("DrawString \"脚本\" 26,220", screen);
			Assert.Contains("DrawString \"太郎\" 26,202 #0c45fb", screen);
			Assert.Contains("DrawImage imgNum0 220,221 [56,0 8x12]", screen);
		}

		[Fact]
		public void TestScreeningShowsItsTitleAndBalloons()
		{
			string screen = Play.Run(new { MainMode = 1 }, "frame 1", "screen");
			Assert.Contains("DrawString \"ハム姫の大冒険２ 近所で試写会\" 120,8", screen);
			Assert.Contains("DrawImage imgFuki 30,222 [120,48 60x10]", screen);
		}

		[Fact]
		public void AwardFadesInThenShowsRouletteAndWinner()
		{
			string fading = Play.Run(new { MainMode = 2, AwardText = "受賞" }, "frame 1", "screen");
			Assert.Contains("DrawString \"受賞\" 120,206 #696969 a2", fading);
			Assert.DoesNotContain("DrawImage imgMain 210,229", fading);
			// The roulette title is any of five, so only the pattern is matched; the winner save
			// sets AwardZyusyoWork, and a fixed title is drawn in the light color instead of the
			// roulette gray.
			string roulette = Play.Run(new { MainMode = 2, AwardPanelMode = 2, AwardTorofiIndex = 1, FormTime = 20 }, "frame 1", "screen");
			Assert.Contains("DrawString \"脚本賞\" 120,46", roulette);
			Assert.Matches("DrawString \"(星の旅人|魔法学園|鋼の巨人|海の歌|猫の町)\" 120,72 #505050", roulette);
			Assert.Contains("DrawImage imgMain 210,229", roulette);
			string winner = Play.Run(new { MainMode = 2, AwardPanelMode = 3, AwardZyusyoWork = new[] { -3, 0, 0, 0, 0 } }, "frame 1", "screen");
			Assert.Contains("DrawString \"鋼の巨人\" 120,72 #ebebeb", winner);
		}

		[Theory]
		[InlineData(0, 2)]
		[InlineData(1, 1)]
		public void TheClockMovesTheWeekOneStepAFrameOrTwoOnFastForward(int fast, int frames)
		{
			// Slot 1 of save_ turns fast-forward on, and one fast frame must reach the same week
			// digit as two normal frames.
			string screen = Play.Run(new { TimeDayWidth = 2, save_ = Ints(1, fast) }, "frame " + frames, "screen");
			Assert.Contains("DrawImage imgNum1 71,6 [16,0 8x12]", screen);
		}

		[Fact]
		public void MessagesShowAfterATickAndOneThatRunsOutLeavesTheNextMovingUp()
		{
			var save = new { MessageTime = new[] { 3, 30, 0, 0 }, MessageMaxTime = new[] { 3, 30, 0, 0 }, MessageText = new[] { "一", "二", null, null } };
			// Slot 0 has 3 ticks and slot 1 has 30. The first screen shows both rows, and two
			// frames later only slot 1 is left, at y 32 instead of 34.
			string[] screens = Play.Screens(save, "frame 1", "screen", "frame 2", "screen");
			// Slot 0's last ticks slide every row up.
			Assert.Contains("DrawString \"一\" 10,13", screens[0]);
			Assert.Contains("DrawString \"二\" 10,34", screens[0]);
			Assert.DoesNotContain("\"一\"", screens[1]);
			Assert.Contains("DrawString \"二\" 10,32", screens[1]);
		}

		[Fact]
		public void DebugOverlayShowsDragStateScaleAndSizes()
		{
			string screen = Play.Run(new { DM_On = new[] { 0, 1, 0, 0, 0, 0, 0, 0 } }, "frame 1", "screen");
			Assert.Contains("DrawString \"subWndX_ = 0 dragDir_=0\" 5,53", screen);
			Assert.Contains("DrawString \"100%\" 240,36", screen);
			Assert.Contains("DrawString \"ｵﾌｽｸ 240,240\" 240,51", screen);
		}

		[Fact]
		public void InfoPopUpRisesThreePixelsAStepUpToTwentyOne()
		{
			// From y 189 after the first frame, four more frames lift the panel 12 pixels to 177.
			// One more frame reaches 174, and three further frames leave it there.
			string[] screens = Play.Screens(new { InfoPopTime = 1, InfoPopText = "人気上昇" }, "frame 1", "screen", "frame 4", "screen", "frame 1", "screen", "frame 3", "screen");
			Assert.Contains("DrawImage imgInterface20 176,189 [0,0 62x21]", screens[0]);
			Assert.Contains("DrawImage imgInterface20 176,177 [0,0 62x21]", screens[1]);
			Assert.Contains("DrawImage imgInterface20 176,174 [0,0 62x21]", screens[2]);
			Assert.Contains("DrawImage imgInterface20 176,174 [0,0 62x21]", screens[3]);
		}
	}
}
