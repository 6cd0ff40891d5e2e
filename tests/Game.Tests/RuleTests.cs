/*
 * Pins down the numbers behind the screen and the save: date glyphs, the sales bar, yearly profit,
 * a save round trip and the text helpers. The screen checks run the game as a process through
 * Play, while the save and helper checks call AppData and MyFormBase in this process.
 */
using System.Linq;
using System.Text.RegularExpressions;
using kairo.unity.ui;
using main;
using Xunit;

namespace Game.Tests
{
	/// <summary>The rules that the play screen and the save rest on.</summary>
	public class RuleTests
	{
		[Theory]
		[InlineData(0, "27:8 36:80 49:8 58:92 71:8 80:103")]
		[InlineData(479, "27:8 35:0 44:80 57:8 65:16 74:92 87:32 96:103")]
		public void DateDigitsSkipLeadingZeros(int timeDay, string digits)
		{
			string screen = Play.Run(new { TimeDay = timeDay }, "frame 1", "screen");
			// Each pair is a date glyph's x position and its source x, so a skipped leading zero
			// shows as a missing pair.
			Assert.Equal(digits, string.Join(" ", Regex.Matches(screen, @"DrawImage imgNum1 (\d+),6 \[(\d+),").Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value)));
		}

		[Theory]
		[InlineData(2800, 22)]
		[InlineData(4500, 21)]
		[InlineData(8000, 19)]
		[InlineData(14000, 22)]
		[InlineData(20000, 24)]
		public void SalesChartScalesToTheNextStepAboveThePeak(int peak, int height)
		{
			string screen = Play.Run(new { InfoMode = new[] { 2, 0, 0, 0, 0, 0, 0, 0 }, WorkHanbaiBackNinzu = new[] { new[] { peak, 0, 0, 0, 0, 0, 0, 0 } } }, "frame 1", "screen");
			// The bar's bottom sits at y 222, so its top is 222 minus the expected height.
			Assert.Contains("DrawImage imgInterface13 154," + (222 - height) + " [121,1 6x" + height + "]", screen);
		}

		[Theory]
		[InlineData(10, "\"-120万円\" 110,202 #ff1e1e")]
		[InlineData(300, "\"170万円\" 110,202 #1e1e1e")]
		public void YearlyProfitSumsIncomeLessCostAndShowsALossInRed(int income, string shown)
		{
			// Profit sums the first list and subtracts the second. So 100 + 10 - 30 - 200 = -120,
			// drawn red, and 100 + 300 - 230 = 170, drawn dark.
			string screen = Play.Run(new { SyusiList = new[] { new[] { new[] { 100 }, new[] { 30 } }, new[] { new[] { income }, new[] { 200 } } } }, "frame 1", "screen");
			Assert.Contains("DrawString " + shown, screen);
		}

		[Fact]
		public void SaveGivesBackTheGameStateAndTheSaveData()
		{
			AppData app = InGame.Start();
			// SaveGame and the next Start both use this new folder, and every value is cleared in
			// between. The asserts can then pass only if the values came back from the file;
			// 5000000000 checks that a value above the int range survives.
			app.saveFolder_ = Play.NewFolder();
			MyFormBase.TimeDay = 77;
			MyFormBase.StudioName = "星組";
			MyFormBase.SyusiList[3][1][0] = 9;
			MyFormBase.ZyuminSkillLevel[2][4] = 5000000000L;
			app.save_.ints[1] = 1;
			app.SaveGame(true);
			MyFormBase.TimeDay = 0;
			MyFormBase.StudioName = "";
			MyFormBase.SyusiList[3][1][0] = 0;
			MyFormBase.ZyuminSkillLevel[2][4] = 0;
			app.save_.ints[1] = 0;
			app.Start();
			FormManager.GetInstance().Update();
			Assert.Equal("GameForm:0 MF=0 DC=66000", app.frmGame_.ToString());
			FormManager.GetInstance().FinishAll();
			Assert.Equal(77, MyFormBase.TimeDay);
			Assert.Equal("星組", MyFormBase.StudioName);
			Assert.Equal(9, MyFormBase.SyusiList[3][1][0]);
			Assert.Equal(5000000000L, MyFormBase.ZyuminSkillLevel[2][4]);
			Assert.Equal(1, app.save_.ints[1]);
		}

		[Fact]
		public void TextHelpersFillTemplatesMoneyAndFontLayouts()
		{
			Assert.Equal("第3回 星", MyFormBase.LT("第<0>回 <1>", 3, "星"));
			Assert.Equal("1,234,567円", MyFormBase.YEN(1234567));
			Assert.Equal("-1234円", MyFormBase.YEN(-1234, false));
			Assert.Equal("-1,200万円", MyFormBase.YEN("万", -1200, true));
			FontLayout layout = MyFormBase.LF("10,-4,+2");
			Assert.Equal(new[] { 10, -4, 2 }, new[] { layout.size, layout.dx, layout.dy });
			// A leading + makes the size relative, so +2 gives 14, and empty offsets become 0.
			layout = MyFormBase.LF("+2,,");
			Assert.Equal(new[] { 14, 0, 0 }, new[] { layout.size, layout.dx, layout.dy });
		}
	}
}
