// Stand-in for the game's net ranking server, which cannot be had here. It keeps the registered
// records (kind, day, name, score) in ranking.json in the save folder, and computes ranks and list
// pages from them for today, the last 7 days, the last 30 days and all time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace ranking
{
	public class Record
	{
		public int kind { get; set; }
		public DateTime day { get; set; }
		public string name { get; set; }
		public int score { get; set; }
	}

	public class RankingServer
	{
		/// <summary>The periods, as NetMode numbers them: today, 7 days, 30 days, all time.</summary>
		private static readonly int[] days_ = { 1, 7, 30, int.MaxValue };
		private readonly string path_;

		public RankingServer(string folder)
		{
			path_ = Path.Combine(folder, "ranking.json");
		}

		private List<Record> Load()
		{
			return File.Exists(path_) ? JsonSerializer.Deserialize<List<Record>>(File.ReadAllText(path_)) : new List<Record>();
		}

		/// <summary>The records of the kind registered in the period, the highest score first.</summary>
		private IEnumerable<Record> InPeriod(int kind, int period)
		{
			return Load().Where(r => r.kind == kind && (DateTime.Today - r.day).TotalDays < days_[period]).OrderByDescending(r => r.score);
		}

		public void Register(int kind, string name, int score)
		{
			List<Record> records = Load();
			records.Add(new Record { kind = kind, day = DateTime.Today, name = name, score = score });
			Directory.CreateDirectory(Path.GetDirectoryName(path_));
			File.WriteAllText(path_, JsonSerializer.Serialize(records));
		}

		/// <summary>Where the score stands among the period's records: one more than the number above it.</summary>
		public int Rank(int kind, int score, int period)
		{
			return 1 + InPeriod(kind, period).Count(r => r.score > score);
		}

		/// <summary>The page-th page of size records of the period; last tells whether no page follows.</summary>
		public Record[] Page(int kind, int period, int page, int size, out bool last)
		{
			Record[] records = InPeriod(kind, period).ToArray();
			last = (page + 1) * size >= records.Length;
			return records.Skip(page * size).Take(size).ToArray();
		}
	}
}
