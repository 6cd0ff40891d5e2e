/*
 * Drives the game through host command lines and checks the text lines that the renderer writes at
 * each screen command: the menu's items and highlight, the high score pages, names typed on the
 * device keyboard, and the save kept across a restart. Keys and touches typed between frames take
 * effect only at the next frame, so each step is followed by a frame before the screen is read.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
	/// <summary>The menu and its screens, as the host commands reach them.</summary>
	public class MenuTests
	{
		/// <summary>
		/// One frame lets the first form land, and the soft key queued after it runs at the next
		/// frame; two frames cover a form pushed in the first of them, which lands only at the next
		/// Update.
		/// </summary>
		private static readonly string[] openMenu_ = { "frame 1", "soft 2", "frame 2" };

		[Fact]
		public void HeaderTapOpensTheMenuKeysMoveTheHighlightAndSoftKeyTwoClosesIt()
		{
			string[] screens = Play.Screens(null, "frame 1", "tap 60 10", "frame 2", "screen", "key down", "frame 1", "screen", "soft 2", "frame 2", "screen");
			Assert.Equal(new[] { "ハイスコア", "Netランキング", "スタジオ名", "好きなアニメ", "作品名", "新主人公名" }, screens[0].Split('\n').Where(l => l.Contains(" 52,")).Select(l => l.Split('"')[1]));
			Assert.Contains("DrawString \"ハイスコア\" 52,51 #ffffff", screens[0]);
			Assert.Contains("DrawString \"Netランキング\" 52,77 #ffffff", screens[1]);
			// After key down the highlight moves to the second row, 26 pixels lower (51 to 77) and
			// drawn white, while the first row goes back to #3c280a.
			Assert.Contains("DrawString \"ハイスコア\" 52,51 #3c280a", screens[1]);
			Assert.Contains("SoftLabel \"確認\" \"メニュー\"", screens[2]);
			Assert.DoesNotContain("ハイスコア", screens[2]);
		}

		[Fact]
		public void HighScoreShowsEachRecordAndItsArrowAndTheRightArrowSwitches()
		{
			var save = new { KirokuName = new[] { "星の子", "" }, KirokuSuzi = new[] { 12345, 0 } };
			// The right arrow is drawn at 211,43 as an 8x12 slice, so the tap at 214,48 falls
			// inside it.
			string[] screens = Play.Screens(save, openMenu_.Concat(new[] { "key select", "frame 1", "screen", "tap 214 48", "frame 1", "screen" }).ToArray());
			Assert.Contains("DrawString \"ハイスコア 1/2\"", screens[0]);
			Assert.Contains("DrawImage resCom0 211,43 [8,0 8x12]", screens[0]);
			Assert.Contains("DrawString \"星の子\" 120,166", screens[0]);
			Assert.Contains("DrawString \"12,345人\" 190,184", screens[0]);
			Assert.Contains("DrawString \"ハイスコア 2/2\"", screens[1]);
			Assert.Contains("DrawString \"記録がありません\" 120,166", screens[1]);
		}

		private static string[] ChooseRow(int row, string answer)
		{
			// Row is the item's index in the menu list checked above (2 is the studio name, 5 the
			// new hero name); each repeat holds two host lines, a key down and the frame that
			// reads it.
			return openMenu_.Concat(Enumerable.Repeat("key down\nframe 1", row)).Concat(new[] { "key select", "frame 1", answer }).ToArray();
		}

		[Theory]
		[InlineData(2, "StudioName")]
		[InlineData(3, "StudioLoveAnime")]
		[InlineData(5, "NewHeroName")]
		public void NameItemTakesTheTypedNameIntoTheSave(int row, string name)
		{
			string folder = Play.Folder(null);
			string output = Play.RunIn(folder, ChooseRow(row, "text 月光").Concat(new[] { "soft 2", "frame 2" }).ToArray());
			Assert.Contains("keyboard \"", output);
			Assert.Equal("月光", Play.Saved(folder, name).GetString());
		}

		[Fact]
		public void CancelKeepsTheWorkNameAndATypedOneShowsInTheInfoPanel()
		{
			var save = new { WorkIndex = 1, WorkName = new[] { "", "旧作", "", "", "", "", "", "", "", "" }, InfoMode = new[] { 2, 0, 0, 0, 0, 0, 0, 0 }, InfoData = new[] { 1, 0, 0, 0, 0, 0, 0, 0 } };
			string folder = Play.Folder(save);
			// Keys wait while the keyboard is open: the second select opens the same item.
			string output = Play.RunIn(folder, ChooseRow(4, "key up\nframe 1\ncancel\nkey select\nframe 1\ncancel").Concat(new[] { "soft 2", "frame 2" }).ToArray());
			// The split count minus one is how often the keyboard opened with the old name: twice,
			// since each cancel left it unchanged.
			Assert.Equal(2, output.Split("keyboard \"作品名\" \"旧作\"").Length - 1);
			Assert.Equal("旧作", Play.Saved(folder, "WorkName")[1].GetString());
			string screen = Play.Run(save, ChooseRow(4, "text 新作").Concat(new[] { "soft 2", "frame 2", "screen" }).ToArray());
			Assert.Contains("DrawString \"新作\" 48,", screen);
		}

		[Fact]
		public void ClosingTheMenuSavesAndTheNextStartShowsTheSameDateAndFunds()
		{
			string folder = Play.Folder(new { Shikin = 777 });
			string first = Play.RunIn(folder, "frame 35", "soft 2", "frame 1", "soft 2", "frame 2", "screen");
			string next = Play.RunIn(folder, "frame 1", "screen");
			string[] dateAndFunds(string screen) => screen.Split('\n').Where(l => l.StartsWith("DrawImage imgNum1") || l.Contains("\"777円\"")).ToArray();
			Assert.Contains("DrawImage imgNum1 71,6 [16,0 8x12]", dateAndFunds(first));
			Assert.Equal(dateAndFunds(first), dateAndFunds(next));
		}
	}
}
