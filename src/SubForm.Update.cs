using System;
using System.Linq;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.platform;
using kairo.unity.m3d4.util3d;
using java.util;
using main;
using surface;
using ranking;

namespace form
{
	/// <summary>A sub-screen over the play screen: type 9 the menu and its screens, type 1 a yes/no dialog.</summary>
	public partial class SubForm : MyFormBase
	{
		public int select_;
		public int scrollValue_;
		/// <summary>The dialog's answer: the YesNoX chosen, 0 for yes.</summary>
		public int result_ = -1;
		private AppData apdat_ = AppData.GetInstance();
		private Canvas canvas_ = Canvas.GetInstance();
		private FormManager formMan_ = FormManager.GetInstance();
		internal int TDragOn;
		internal int TDragStart;
		internal bool touchDragCamera_;
		internal bool touchBuildDrag_;
		internal Vector3D touchCameraSpeed_ = new Vector3D();
		internal FastVector touchCameraPoint_ = new FastVector();

		/// <summary>The dialog's text.</summary>
		private string text_;
		/// <summary>The menu's items; select opens the high score (91), the net ranking (100) or the keyboard for a name.</summary>
		private static readonly string[] menu_ = { "ハイスコア", "Netランキング", "スタジオ名", "好きなアニメ", "作品名", "新主人公名" };
		/// <summary>The menu row that the open screen was chosen from.</summary>
		private int menuY_;
		/// <summary>The pending ranking request: NetTime is set until it is answered, on the next step.</summary>
		private Action request_;

		public SubForm(int type) : base(type)
		{
		}

		/// <summary>A yes/no dialog with the text; it opens on yes.</summary>
		public static SubForm MakeDialog(string text)
		{
			MyFormBase.YesNoX = 0;
			return new SubForm(1) { text_ = text };
		}

		public override bool Update()
		{
			base.Update();
			if (type_ == 1)
			{
				if (canvas_.CheckKeyState(1 << 16))
				{
					MyFormBase.YesNoX = 0;
				}
				else if (canvas_.CheckKeyState(1 << 18))
				{
					MyFormBase.YesNoX = 1;
				}
				else if (canvas_.CheckKeyState(1 << 20))
				{
					result_ = MyFormBase.YesNoX;
					return false;
				}
				return true;
			}
			// Keys wait while the keyboard is open.
			if (MyFormBase.PanelMode != 0)
			{
				return true;
			}
			if (MyFormBase.NetTime != 0)
			{
				request_();
				MyFormBase.NetTime = 0;
				return true;
			}
			if (MyFormBase.ModeForm == 100)
			{
				UpdateNet();
			}
			else if (MyFormBase.ModeForm == 91 && (canvas_.CheckKeyState(1 << 16) || canvas_.CheckKeyState(1 << 18)))
			{
				MyFormBase.StatusX = 1 - MyFormBase.StatusX;
			}
			else if (MyFormBase.ModeForm == 0 && MyFormBase.ModeMenu != 0)
			{
				UpdateMenu();
			}
			// Soft key 2 goes back one level.
			if (canvas_.CheckKeyState(1 << 22))
			{
				if (MyFormBase.ModeForm == 0)
				{
					MyFormBase.ModeMenu = 0;
				}
				else if (MyFormBase.ModeForm == 100 && MyFormBase.NetPage != 0)
				{
					// Pages 1 and 3 go back to page 0 with their choice lit, page 2 to the period choice.
					MyFormBase.StatusY = MyFormBase.NetPage == 2 ? MyFormBase.NetMode : MyFormBase.NetPage == 1 ? 1 : 0;
					MyFormBase.NetPage = MyFormBase.NetPage == 2 ? 1 : 0;
				}
				else
				{
					MyFormBase.ModeForm = 0;
					MyFormBase.StatusY = menuY_;
				}
			}
			if (MyFormBase.ModeForm == 0 && MyFormBase.ModeMenu == 0)
			{
				apdat_.frmGame_.autoSave_ = true;
				return false;
			}
			return true;
		}

		private void UpdateMenu()
		{
			if (canvas_.CheckKeyState(1 << 17))
			{
				MyFormBase.StatusY = AppData.Clamp(MyFormBase.StatusY - 1, 0, menu_.Length - 1);
			}
			else if (canvas_.CheckKeyState(1 << 19))
			{
				MyFormBase.StatusY = AppData.Clamp(MyFormBase.StatusY + 1, 0, menu_.Length - 1);
			}
			else if (canvas_.CheckKeyState(1 << 20))
			{
				menuY_ = MyFormBase.StatusY;
				switch (menuY_)
				{
					case 0:
						MyFormBase.ModeForm = 91;
						MyFormBase.StatusX = 0;
						break;
					case 1:
						MyFormBase.ModeForm = 100;
						MyFormBase.NetPage = 0;
						MyFormBase.StatusX = 0;
						MyFormBase.StatusY = 0;
						break;
					case 2:
						OpenKeyboard(MyFormBase.StudioName, OnStudioNameEntered);
						break;
					case 3:
						OpenKeyboard(MyFormBase.StudioLoveAnime, OnStudioLoveAnimeEntered);
						break;
					case 4:
						OpenKeyboard(MyFormBase.WorkName[MyFormBase.WorkIndex], OnWorkNameEntered);
						break;
					case 5:
						OpenKeyboard(MyFormBase.NewHeroName, OnNewHeroNameEntered);
						break;
				}
			}
		}

		/// <summary>
		/// The net ranking's keys. Page 0: left/right the record, up/down the choice, select shows
		/// my ranks (page 3) or the period choice (page 1). Page 1: up/down the period, select its
		/// list (page 2). Page 2: up/down turn the list's pages.
		/// </summary>
		private void UpdateNet()
		{
			bool up = canvas_.CheckKeyState(1 << 17);
			bool down = canvas_.CheckKeyState(1 << 19);
			bool select = canvas_.CheckKeyState(1 << 20);
			if (MyFormBase.NetPage == 0)
			{
				if (canvas_.CheckKeyState(1 << 16) || canvas_.CheckKeyState(1 << 18))
				{
					MyFormBase.StatusX = 1 - MyFormBase.StatusX;
				}
				if (up || down)
				{
					MyFormBase.StatusY = down ? 1 : 0;
				}
				else if (select && MyFormBase.StatusY == 0)
				{
					Ask(3, AskRanks);
				}
				else if (select)
				{
					MyFormBase.NetPage = 1;
					MyFormBase.StatusY = MyFormBase.NetMode;
				}
			}
			else if (MyFormBase.NetPage == 1)
			{
				if (up || down)
				{
					MyFormBase.NetMode = AppData.Clamp(MyFormBase.NetMode + (down ? 1 : -1), 0, 3);
					MyFormBase.StatusY = MyFormBase.NetMode;
				}
				else if (select)
				{
					AskList(0);
				}
			}
			else if (MyFormBase.NetPage == 2)
			{
				if (up && MyFormBase.NetPageNow > 0)
				{
					AskList(MyFormBase.NetPageNow - 1);
				}
				else if (down && MyFormBase.NetPageNext >= 0)
				{
					AskList(MyFormBase.NetPageNext);
				}
			}
		}

		/// <summary>Sends a request; its answer comes on the next step and shows the page.</summary>
		private void Ask(int page, Action answer)
		{
			MyFormBase.NetTime = 1;
			request_ = () =>
			{
				answer();
				MyFormBase.NetPage = page;
			};
		}

		/// <summary>Registers the record if it is not yet, then fills NetListKazu with its rank in each period.</summary>
		private void AskRanks()
		{
			RankingServer server = new RankingServer(apdat_.saveFolder_);
			int kind = MyFormBase.StatusX;
			if (MyFormBase.KirokuTouroku[kind] == 0 && MyFormBase.KirokuSuzi[kind] > 0)
			{
				server.Register(kind, MyFormBase.KirokuName[kind], MyFormBase.KirokuSuzi[kind]);
				MyFormBase.KirokuTouroku[kind] = 1;
			}
			for (int period = 0; period < 4; period++)
			{
				MyFormBase.NetListKazu[period] = MyFormBase.LT("<0>位", server.Rank(kind, MyFormBase.KirokuSuzi[kind], period));
			}
		}

		/// <summary>Asks for a page of the period's list: six names and counts, and the next page (-1 on the last).</summary>
		private void AskList(int page)
		{
			Ask(2, () =>
			{
				Record[] rows = new RankingServer(apdat_.saveFolder_).Page(MyFormBase.StatusX, MyFormBase.NetMode, page, MyFormBase.NetListName.Length, out bool last);
				for (int i = 0; i < MyFormBase.NetListName.Length; i++)
				{
					MyFormBase.NetListName[i] = i < rows.Length ? rows[i].name : "";
					MyFormBase.NetListKazu[i] = i < rows.Length ? MyFormBase.Unit(rows[i].score, true) : "";
				}
				MyFormBase.NetPageNow = page;
				MyFormBase.NetPageNext = last ? -1 : page + 1;
			});
		}

		/// <summary>Opens the device keyboard for the chosen item's name; the callback closes the panel.</summary>
		private void OpenKeyboard(string text, Action<string> done)
		{
			MyFormBase.PanelMode = 1;
			SoftwareKeyboard.Open(MyFormBase.LT(menu_[menuY_]), text, done);
		}

		public override void Draw(Graphics g)
		{
			if (type_ == 9 && MyFormBase.ModeMenu != 0 && MyFormBase.ModeForm == 0)
			{
				DrawMenu(g, menu_.Select(item => MyFormBase.LT(item)).ToArray(), 40, 40, 160, MyFormBase.StatusY);
			}
			else if (type_ == 9 && (MyFormBase.ModeForm == 1 || MyFormBase.ModeForm == 48 || MyFormBase.ModeForm == 56))
			{
				DrawPages(g);
			}
			else if (type_ == 9)
			{
				_draw9(g);
			}
			else if (type_ == 1)
			{
				MyFormBase.DrawWindow(g, 200, 80, 0, "");
				g.SetColor(0, 0, 60);
				g.DrawString(text_, 120, 104, 2);
				string[] answers = { Language.TranslateText("はい", true), Language.TranslateText("いいえ", true) };
				for (int i = 0; i < 2; i++)
				{
					// The answers are touch values 0xd0000 | 0 and | 1, which SetTouchValue puts in YesNoX.
					GameView.AddTouch(g, 5, 50 + 80 * i, 124, 60, 20, 0xd0000 | i);
					if (MyFormBase.YesNoX == i)
					{
						g.SetColor(156, 216, 255);
						g.FillRect(50 + 80 * i, 124, 60, 20);
					}
					g.SetColor(0, 0, 60);
					g.DrawString(answers[i], 80 + 80 * i, 128, 2);
				}
			}
		}

		/// <summary>
		/// The page of modes 48 (heroes, 8 a page), 56 (faces, or bodies when FormPageNow is set, 18 a
		/// page) and 1 (three tabs), with the arrows and tabs that OnTouchEvent turns it with.
		/// </summary>
		private void DrawPages(Graphics g)
		{
			int mode = MyFormBase.ModeForm;
			int pages = mode == 1 ? 3 : mode == 48 ? (MyFormBase.HeroMax - 1) / 8 + 1 : ((MyFormBase.FormPageNow == 0 ? MyFormBase.DDHeroFaceMax : MyFormBase.DDHeroBodyMax) - 1) / 18 + 1;
			MyFormBase.DrawWindow(g, 200, 170, 0, (MyFormBase.FormX + 1) + "/" + pages);
			int id = mode == 1 ? 18 : 1;
			GameView.AddTouch(g, id, 30 - MyFormBase.KeyAnimeT / 4 % 3, 43, apdat_.resCom_.seb[0], 3, 16);
			GameView.AddTouch(g, id, 210 + MyFormBase.KeyAnimeT / 4 % 3, 43, apdat_.resCom_.seb[0], 1, 18);
			for (int tab = 0; mode == 1 && tab < 3; tab++)
			{
				int x = 20 + 67 * tab;
				GameView.AddTouch(g, 3, x, 56, 66, 16, 0x50000 | tab);
				if (tab == MyFormBase.FormX)
				{
					g.SetColor(156, 216, 255);
					g.FillRect(x, 56, 66, 16);
				}
				else
				{
					MyFormBase.DrawBox(g, x, 56, x + 66, 72);
				}
			}
		}

		/// <summary>A character hopping for joy: it jumps every four ticks of time.</summary>
		public static void DrawYorokobi(Graphics g, int x, int y, int who, int kind, int time)
		{
			DrawHuman(g, x, y - time / 4 % 2 * 3, who, kind, 6 + time / 4 % 2);
		}

		/// <summary>A character: the body of the given kind in its frame, then the face of who on top.</summary>
		public static void DrawHuman(Graphics g, int x, int y, int who, int kind, int frame)
		{
			g.DrawImage(MyFormBase.imgHuman, x, y + 12, 16 * frame, 16 * kind, 16, 12);
			g.DrawImage(MyFormBase.imgHuman, x, y, 16 * (who % 16), 128 + 12 * (who / 16), 16, 12);
		}
	}
}
