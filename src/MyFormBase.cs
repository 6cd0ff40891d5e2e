using System;
using System.Globalization;
using System.Linq;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.platform;
using surface;

namespace main
{
	/// <summary>
	/// The base of the game's forms. It holds the game state as public statics (all of it goes
	/// into the save), the game data tables, the drawing helpers that both forms share, and one
	/// game step, MainProcess.
	/// </summary>
	public class MyFormBase
	{
		// ---- the game state ----
		public static int DebugCode;
		public static int[] DM_On = new int[8];
		public static int MainMode;
		public static int MainModeZenkai;
		public static int ModeForm;
		public static int ModeFormZenkai;
		public static int ModeMenu;
		public static int PanelMode;
		public static int RefreshMode;
		public static int[] RefreshEvent = new int[8];
		public static int KeyAnimeT;
		public static int FormTime;
		public static int FormX;
		public static int FormY;
		public static int FormPageNow;
		public static int StatusX;
		public static int StatusY;
		public static int MenuSubY;
		public static int MenuSubTime;
		public static int YesNoX;
		public static int EventYesNo;
		public static int SetDrawWall;
		public static int SoundBGM;
		public static string SoftLabelTemp1 = "";
		public static string SoftLabelTemp2 = "";
		public static int CameraX;
		public static int CameraY;
		public static int GameSeason;
		/// <summary>The week count: year TimeDay / 48 + 1, month TimeDay / 4 % 12 + 1, week TimeDay % 4 + 1.</summary>
		public static int TimeDay;
		public static int TimeHour;
		public static int TimeDayWidth = 30;
		public static int Shikin = 500;
		public static string StudioName = "スタジオ";
		public static string StudioLoveAnime = "";
		public static string NewHeroName = "";
		public static int StudioData = 1;
		public static int StudioMovePoint;
		public static int StudioBurando;
		public static int StudioTimeido;
		public static int[] MessageTime = new int[4];
		public static int[] MessageMaxTime = new int[4];
		public static int[] MessageIcon = new int[4];
		public static string[] MessageText = new string[4];
		public static int InfoIndex;
		public static int InfoListMax = 1;
		public static int[] InfoMode = new int[8];
		public static int[] InfoData = new int[8];
		public static int InfoMoveTime;
		public static int InfoUpDown;
		public static int InfoY = 45;
		public static int InfoPopTime;
		public static string InfoPopText = "";
		public static int InfoKuwasikuTime;
		public static int[][][] SyusiList = JTool.MakeArray<int[][][]>(new int[] { 12, 2, 1 });
		public static int AnimeDevNow;
		public static int AnimeDevMax = 100;
		public static int AnimeDevMode;
		public static int AnimeDevSigoto;
		public static int AnimeDevNinki;
		public static int AnimeDevWadai;
		public static int[] AnimeDevPara = new int[5];
		public static int[] AnimeDevMovePara = new int[5];
		public static int[] AnimeDevFirePara = new int[5];
		public static int[] AnimeDevParaFukiTime = new int[4];
		public static int WorkMax;
		public static int WorkIndex;
		public static string[] WorkName = Enumerable.Repeat("", 10).ToArray();
		public static int[] WorkButai = new int[10];
		public static int[] WorkHeroFace = new int[10];
		public static int[] WorkHeroBody = new int[10];
		public static int[] WorkHanbaiWeek = new int[10];
		public static int[] WorkHanbaiMode = new int[10];
		public static int[] WorkHanbaiKazu = new int[10];
		public static int[] WorkHanbaiPer = new int[10];
		public static int[] WorkHanbaiBombTime = new int[10];
		public static int[][] WorkHanbaiBackNinzu = JTool.MakeArray<int[][]>(new int[] { 10, 8 });
		public static int[][] WorkHanbaiBackPer = JTool.MakeArray<int[][]>(new int[] { 10, 8 });
		public static int[][] WorkHanbaiBombMode = JTool.MakeArray<int[][]>(new int[] { 10, 8 });
		public static int ZyuminIndex;
		public static string[] ZyuminName = Enumerable.Repeat("", 10).ToArray();
		public static long[] ZyuminSkillIndex = new long[10];
		public static long[][] ZyuminSkillLevel = JTool.MakeArray<long[][]>(new int[] { 10, 5 });
		public static int[][] ZyuminPara = JTool.MakeArray<int[][]>(new int[] { 10, 4 });
		public static int HeroMax = 20;
		public static int DDHeroFaceMax = 36;
		public static int DDHeroBodyMax = 36;
		public static int AwardMode;
		public static int AwardPanelMode;
		public static int AwardPanelTime;
		public static int AwardNextOn;
		public static int AwardTorofiIndex;
		public static int AwardRndIndex;
		public static string AwardText = "";
		public static int[] AwardFukiTime = new int[3];
		public static int[] AwardFukiIndex = new int[3];
		public static int[] AwardZyusyoWork = new int[5];
		public static int AwardOtherMax = 5;
		public static string[] KirokuName = { "", "" };
		public static int[] KirokuSuzi = new int[2];
		public static int[] KirokuTouroku = new int[2];
		public static int NetPage;
		public static int NetMode;
		public static int NetTime;
		public static int NetPageNow;
		public static int NetPageNext;
		public static string[] NetListName = Enumerable.Repeat("", 6).ToArray();
		public static string[] NetListKazu = Enumerable.Repeat("", 6).ToArray();

		// ---- the game data tables ----
		public static readonly string[] TorofiName = { "作品賞", "脚本賞", "作画賞", "音楽賞", "新人賞" };
		public static readonly string[] AwardOtherName = { "星の旅人", "魔法学園", "鋼の巨人", "海の歌", "猫の町" };
		public static readonly string[] SkillName = { "なし", "作画", "脚本", "音楽", "演出" };
		public static readonly int[] SigotoIcon = { 0, 1, 2, 3 };
		public static readonly int[] SigotoHousyu = { 300, 600, 1000, 2000 };
		public static readonly int[][] SigotoPara = { new int[] { 10, 0, 0, 0 }, new int[] { 20, 10, 0, 0 }, new int[] { 30, 20, 10, 0 }, new int[] { 40, 30, 20, 10 } };
		public static readonly int[] ButaiGraph = { 0, 1, 2, 3 };
		public static readonly int[] WalkAnime = { 0, 1, 0, 2 };
		/// <summary>The speech-bubble atlas: 64 bubbles of 60 x 12, four to a row.</summary>
		public static readonly int[] FukiCX = Enumerable.Range(0, 64).Select(i => i % 4 * 60).ToArray();
		public static readonly int[] FukiCY = Enumerable.Range(0, 64).Select(i => i / 4 * 12).ToArray();
		public static readonly int[] FukiWX = Enumerable.Repeat(60, 64).ToArray();

		// ---- the art, loaded by AppData.Start ----
		public static Image imgOff;
		public static Graphics G2;
		public static Image imgMain;
		public static Image imgFuki;
		public static Image imgBar;
		public static Image imgDataIcon;
		public static Image imgDataIcon2;
		public static Image imgHero;
		public static Image imgHuman;
		public static Image[] imgInterface;
		public static Image[] imgNum;
		public static Image[] imgEvent;
		public static Image[] imgButai;

		private static readonly Random random_ = new Random();

		public int type_;
		public GameView view_ = GameView.GetInstance();
		public Application app_ = new Application();
		public Pad pad_ = new Pad();

		public MyFormBase(int type)
		{
			type_ = type;
		}

		public virtual bool Init()
		{
			return true;
		}

		/// <summary>Runs once a frame while the form is on top.</summary>
		public virtual bool Update()
		{
			KeyAnimeT++;
			FormTime++;
			return true;
		}

		public virtual bool Resume()
		{
			return true;
		}

		public virtual bool Finish()
		{
			return true;
		}

		public virtual void Draw(Graphics g)
		{
		}

		public virtual int GetTouchValue(int type, int index)
		{
			return -1;
		}

		/// <summary>Kind 0x10000, or kind 0 with a value above 0, is a key code: that key is clicked.</summary>
		public virtual void SetTouchValue(int type, int value)
		{
			int kind = type & unchecked((int)0xffff0000);
			if (kind == 0x10000 || (kind == 0 && value > 0))
			{
				Canvas.GetInstance().KeyClick(1 << value);
			}
		}

		/// <summary>Returns true when the event was not handled.</summary>
		public virtual bool OnTouchEvent(TouchEvent e)
		{
			return true;
		}

		public bool Push(MyFormBase form)
		{
			FormManager.GetInstance().Push(form);
			return true;
		}

		public void SetSoftLabel(string left, string right, string left2, string right2)
		{
			Canvas.GetInstance().SetSoftLabel(0, left);
			Canvas.GetInstance().SetSoftLabel(1, right);
		}

		public int GetGameWidth()
		{
			return view_.GetGameWidth();
		}

		public int GetGameHeight()
		{
			return view_.GetGameHeight();
		}

		/// <summary>One game step: the menu key, the clock, the message slots, the info slide and the bounces.</summary>
		public void MainProcess(int frameCount)
		{
			// Keys are read on the first step of a frame only; soft key 2 opens the menu.
			if (frameCount == 0 && Canvas.GetInstance().CheckKeyState(1 << 22))
			{
				ModeMenu = 1;
			}
			if (++TimeHour >= TimeDayWidth)
			{
				TimeHour = 0;
				TimeDay++;
			}
			// A slot that reaches 0 leaves the list and the slots behind it move up.
			int live = 0;
			for (int i = 0; i < MessageTime.Length; i++)
			{
				if (MessageTime[i] > 0 && --MessageTime[i] > 0)
				{
					MessageTime[live] = MessageTime[i];
					MessageMaxTime[live] = MessageMaxTime[i];
					MessageText[live] = MessageText[i];
					MessageIcon[live] = MessageIcon[i];
					live++;
				}
			}
			for (; live < MessageTime.Length; live++)
			{
				MessageTime[live] = 0;
				MessageMaxTime[live] = 0;
				MessageText[live] = null;
				MessageIcon[live] = 0;
			}
			// The info panel moves to the next row when its slide runs out.
			if (InfoMoveTime > 0 && --InfoMoveTime == 0)
			{
				InfoIndex += InfoUpDown == 0 ? 1 : -1;
			}
			// The info pop-up rises while it is shown.
			if (InfoPopTime > 0)
			{
				InfoPopTime++;
			}
			// The digits rest once the last one has read the end of its bounce profile: 8 entries
			// and a lag of 2 for the studio digits, 10 and 2 for the development values.
			StudioMovePoint = Bounce(StudioMovePoint, 8 + 2);
			for (int i = 0; i < AnimeDevMovePara.Length; i++)
			{
				AnimeDevMovePara[i] = Bounce(AnimeDevMovePara[i], 10 + 2);
			}
		}

		private static int Bounce(int time, int end)
		{
			return time > 0 && time + 1 < end ? time + 1 : 0;
		}

		public static int ZyuminParaNow_(int zyumin, int para)
		{
			return ZyuminPara[zyumin][para];
		}

		// ---- text helpers ----

		/// <summary>Translates the template, then puts the arguments in &lt;0&gt;, &lt;1&gt;...</summary>
		public static string LT(string template, params object[] args)
		{
			string text = Language.TranslateText(template, true);
			for (int i = 0; i < args.Length; i++)
			{
				text = text.Replace("<" + i + ">", Convert.ToString(args[i], CultureInfo.InvariantCulture));
			}
			return text;
		}

		/// <summary>Parses "size,dx,dy": a blank keeps the default, a signed number is an offset from it.</summary>
		public static FontLayout LF(string layout)
		{
			string[] parts = layout.Split(',');
			return new FontLayout(LFPart(parts, 0, Font.DEFAULT_SIZE), LFPart(parts, 1, 0), LFPart(parts, 2, 0));
		}

		private static int LFPart(string[] parts, int index, int def)
		{
			if (index >= parts.Length || parts[index].Length == 0)
			{
				return def;
			}
			int value = int.Parse(parts[index], CultureInfo.InvariantCulture);
			return (parts[index][0] == '+' || parts[index][0] == '-') ? def + value : value;
		}

		/// <summary>The digits of the value, with thousands separators when asked.</summary>
		public static string Unit(long value, bool separator)
		{
			return value.ToString(separator ? "#,0" : "0", CultureInfo.InvariantCulture);
		}

		public static string YEN(long value)
		{
			return YEN("", value, true);
		}

		public static string YEN(long value, bool separator)
		{
			return YEN("", value, separator);
		}

		public static string YEN(string unit, long value, bool separator)
		{
			return Unit(value, separator) + unit + Language.TranslateText("円", true);
		}

		public static bool Jp()
		{
			return Language.Code == "ja";
		}

		public static int Rndm(int n)
		{
			return random_.Next(n);
		}

		// ---- drawing helpers ----

		public static void PushFontSize(Graphics g, int size)
		{
			g.GetFont().size_ = size;
		}

		/// <summary>Draws the value's digits from the number sheet: align 1 ends at x, -1 starts at x, 0 centres.</summary>
		public static void DrawYen(Graphics g, int x, int y, int value, int kind, int align, int pad = 0)
		{
			DrawDigits(g, imgNum[0], 8, x, y, value, kind, align, pad);
		}

		/// <summary>DrawYen with the small number sheet.</summary>
		public static void DrawYen2(Graphics g, int x, int y, int value, int kind, int align)
		{
			DrawDigits(g, imgNum[2], 6, x, y, value, kind, align, 0);
		}

		private static void DrawDigits(Graphics g, Image sheet, int width, int x, int y, int value, int kind, int align, int pad)
		{
			string digits = value.ToString(CultureInfo.InvariantCulture).PadLeft(pad, '0');
			x -= (align + 1) * digits.Length * width / 2;
			foreach (char c in digits)
			{
				// The minus sign is the eleventh cell of a row.
				g.DrawImage(sheet, x, y, width * (c == '-' ? 10 : c - '0'), 12 * kind, width, 12);
				x += width;
			}
		}

		/// <summary>A window of w x h centred on the 240 x 240 screen, with its title on top.</summary>
		public static void DrawWindow(Graphics g, int w, int h, int kind, string title)
		{
			int x = (240 - w) / 2;
			int y = (240 - h) / 2;
			g.SetColor(250, 248, 240);
			g.FillRect(x, y, w, h);
			g.SetColor(60, 100, 200);
			g.FillRect(x, y, w, 18);
			g.SetColor(255, 255, 255);
			g.DrawString(title, 120, y + 3, 2);
		}

		public static void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
		{
			g.SetColor(255, 255, 255);
			g.FillRect(x1, y1, x2 - x1, y2 - y1);
		}

		/// <summary>Speech bubble number index from the bubble atlas, centred on x.</summary>
		public static void DrawFuki2(Graphics g, int x, int y, int index)
		{
			g.DrawImage(imgFuki, x - FukiWX[index] / 2, y, FukiCX[index], FukiCY[index], FukiWX[index], 12);
		}

		public static void DrawHero(Graphics g, int x, int y, int face, int body)
		{
			g.DrawImage(imgHero, x, y + 16, 16 * body, 16, 16, 16);
			g.DrawImage(imgHero, x, y, 16 * face, 0, 16, 16);
		}

		/// <summary>A vertical scroll bar of h pixels whose thumb shows row index of max.</summary>
		public static void DrawScrollBarY(Graphics g, int x, int y, int h, int w, int index, int max)
		{
			g.SetColor(200, 200, 200);
			g.FillRect(x, y, w, h);
			g.SetColor(80, 80, 80);
			g.FillRect(x, y + h * index / max, w, h / max);
		}
	}
}
