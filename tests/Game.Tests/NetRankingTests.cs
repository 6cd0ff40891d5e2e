/*
 * Checks the net ranking screens against a ranking.json written straight into the save folder,
 * with each record's day set to today minus its days ago. The server counts a record in a period
 * only when it is fewer days old than the period's length (1, 7, 30 or all time), so the days-ago
 * values decide which periods each record reaches.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
	/// <summary>The net ranking screens against the ranking server's records in the save folder.</summary>
	public class NetRankingTests
	{
		/// <summary>
		/// Opens the menu, moves down to its second item and selects it.
		/// </summary>
		private static readonly string[] openRanking_ = { "frame 1", "soft 2", "frame 2", "key down", "frame 1", "key select", "frame 1" };

		/// <summary>A save folder with the player's two records and the server's records (kind, days ago, name, score).</summary>
		private static string Folder(params (int kind, int daysAgo, string name, int score)[] records)
		{
			string folder = Play.Folder(new { KirokuName = new[] { "星の子", "我が社" }, KirokuSuzi = new[] { 12345, 800 } });
			File.WriteAllText(Path.Combine(folder, "ranking.json"), JsonSerializer.Serialize(records.Select(r => new ranking.Record { kind = r.kind, day = DateTime.Today.AddDays(-r.daysAgo), name = r.name, score = r.score })));
			return folder;
		}

		[Fact]
		public void MyRankRegistersTheRecordThenShowsItsRankInEachPeriod()
		{
			// Worked ranks for the player's 12345 among kind 0 only: today only 甲 is above it,
			// giving 2; 7 days add 乙 for 3; 30 days add 丙 for 4; all time adds 丁 for 5. The kind 1
			// record never counts, and neither does the registered record itself, since its score
			// is not above its own.
			string folder = Folder((0, 0, "甲", 20000), (0, 3, "乙", 15000), (0, 20, "丙", 30000), (0, 100, "丁", 50000), (1, 0, "戊", 90000));
			string[] screens = Play.RunIn(folder, openRanking_.Concat(new[] { "screen", "key select", "frame 1", "screen", "frame 1", "screen", "soft 2", "frame 1", "screen" }).ToArray()).Split("\n\n");
			Assert.Contains("DrawString \"星の子(未登録)\" 120,114", screens[0]);
			Assert.Contains("DrawString \"通信中\" 120,174", screens[1]);
			Assert.Equal(new[] { "2位", "3位", "4位", "5位" }, screens[2].Split('\n').Where(l => l.Contains(" 152,")).Select(l => l.Split('"')[1]));
			Assert.Contains("DrawString \"星の子\" 120,114", screens[3]);
			Assert.Contains(JsonSerializer.Deserialize<ranking.Record[]>(File.ReadAllText(Path.Combine(folder, "ranking.json"))), r => r.name == "星の子" && r.score == 12345);
		}

		[Fact]
		public void PeriodListShowsTheRecordsInOrderSixToAPage()
		{
			// Seven days keep every record but 古, which is ten days old; sorted by score they fill
			// one page of six and two rows of the next, whose other four rows come out empty.
			string folder = Folder((0, 1, "一", 100), (0, 2, "二", 800), (0, 3, "三", 300), (0, 4, "四", 700), (0, 5, "五", 500), (0, 6, "六", 600), (0, 0, "七", 200), (0, 10, "古", 900), (0, 0, "八", 400));
			string[] pages = { "key down", "frame 1", "key select", "frame 1", "key down", "frame 1", "key select", "frame 2", "screen", "key down", "frame 2", "screen", "key up", "frame 2", "screen" };
			string[] screens = Play.RunIn(folder, openRanking_.Concat(pages).ToArray()).Split("\n\n");
			string rows(string screen) => string.Join(" ", screen.Split('\n').Where(l => l.Contains(" 48,") || l.Contains(" 190,")).Select(l => l.Split('"')[1]));
			Assert.Contains("DrawString \"最近1週間\" 120,39", screens[0]);
			Assert.Equal("二 800人 四 700人 六 600人 五 500人 八 400人 三 300人", rows(screens[0]));
			Assert.Equal("七 200人 一 100人  人  人  人  人", rows(screens[1]));
			Assert.Equal(rows(screens[0]), rows(screens[2]));
		}

		[Fact]
		public void MoneyRankingListsNamesWithoutCounts()
		{
			string folder = Folder((1, 0, "金満", 5000), (0, 0, "人気", 90000));
			string screen = Play.RunIn(folder, openRanking_.Concat(new[] { "key right", "frame 1", "key down", "frame 1", "key select", "frame 1", "key select", "frame 2", "screen" }).ToArray());
			Assert.Contains("DrawString \"20年までの最高資金\" 120,5", screen);
			Assert.Contains("DrawString \"金満\" 48,65", screen);
			Assert.DoesNotContain("人気", screen);
			Assert.DoesNotContain(" 190,", screen);
		}
	}
}
