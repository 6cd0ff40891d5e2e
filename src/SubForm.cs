/*
 * Draws two screens of this form: a high-score window and a four-page network ranking flow. Which
 * one appears depends on the shared static state in MyFormBase (ModeForm, NetPage,
 * StatusX/StatusY, NetTime). Touch regions registered while drawing carry a category in their
 * upper 16 bits and an index in the lower 16. GetTouchValue and SetTouchValue turn that category
 * back into one shared field, so a tap on a DrawMenu row lands in select_ and then in
 * StatusX/StatusY. OnTouchEvent handles tab and page arrows for a few modes and sends camera
 * touches to OnTouchCamera. The name-entry callbacks close the input panel and store a name only
 * when one was given.
 */
using System;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.m3d4.util3d;
using kairo.unity.datastructure;
using main;
using surface;
using kairo.unity.surface;
using Cfg = kairo.common.cfg.Config;

namespace form
{
	public partial class SubForm : MyFormBase {

		/// <summary>
		/// The two top-level checks are independent, but only ModeForm 91 or 100 draws anything
		/// here. StatusX picks the record category, 0 or 1, and indexes KirokuSuzi, KirokuName and
		/// the parallel arrays below.
		/// </summary>
		private void _draw9(Graphics g)  {
			if (MyFormBase.ModeForm == 91) {
				MyFormBase.DrawWindow(g, 200, 170, 0, MyFormBase.LT("ハイスコア") + " " + (MyFormBase.StatusX + 1) + "/2");
				// The arrows drift by KeyAnimeT / 4 % 3, so they step 0, 1, 2 pixels outward and
				// snap back. Their values 16 and 18 are the same left and right values that
				// OnTouchEvent checks in modes 48 and 56.
				GameView.AddTouch(g, 1, 30 - MyFormBase.KeyAnimeT / 4 % 3, 43, apdat_.resCom_.seb[0], 3, 16);
				GameView.AddTouch(g, 1, 210 + MyFormBase.KeyAnimeT / 4 % 3, 43, apdat_.resCom_.seb[0], 1, 18);
				g.SetColor(70, 84, 79);
				g.FillRect(29, 79, 182, 82);
				g.DrawImage(MyFormBase.imgEvent[0], 30, 80, 0, 0, 180, 80);
				g.SetColor(60, 100, 200);
				if (MyFormBase.StatusX == 0) {
					g.DrawString(Language.TranslateText("最高視聴者アニメ", true), 120, 60, 2);
				}
				else {
					g.DrawString(Language.TranslateText("20年までの最高資金", true), 120, 60, 2);
				}
				g.SetColor(0, 0, 60);
				// A stored value of zero counts as no record, so a placeholder string is drawn
				// instead of a name.
				if (MyFormBase.KirokuSuzi[MyFormBase.StatusX] == 0) {
					g.DrawString(Language.TranslateText("記録がありません", true), 120, 166, 2);
				}
				else {
					g.DrawString(MyFormBase.KirokuName[MyFormBase.StatusX], 120, 166, 2);
				}
				// Category 0 is drawn as a count through Unit plus a suffix, and category 1 as
				// money through YEN, both right-aligned at x 190.
				if (MyFormBase.StatusX == 0) {
					g.DrawString(MyFormBase.LT("<0>人", MyFormBase.Unit(MyFormBase.KirokuSuzi[MyFormBase.StatusX], true)), 190, 184, 4);
				}
				else {
					g.DrawString(MyFormBase.YEN(MyFormBase.KirokuSuzi[MyFormBase.StatusX], true), 190, 184, 4);
				}
				if (MyFormBase.KirokuSuzi[MyFormBase.StatusX] > 0) {
					// fuki, who and kind are parallel two-entry tables indexed by StatusX, so
					// StatusX must be 0 or 1 here. They are only read when a record exists.
					int[] fuki = new int[]{
							19,
							51
					};
					int[] who = new int[]{
							19,
							18
					};
					int[] kind = new int[]{
							5,
							7
					};
					MyFormBase.DrawFuki2(g, 120, 104, fuki[MyFormBase.StatusX]);
					// The walk frame cycles every 6 ticks over four WalkAnime entries. For
					// example, KeyAnimeT 13 gives 13 / 6 = 2, and 2 % 4 = 2, so WalkAnime[2].
					DrawHuman(g, 114, 128, who[MyFormBase.StatusX], kind[MyFormBase.StatusX], 6 + MyFormBase.WalkAnime[MyFormBase.KeyAnimeT / 6 % 4]);
				}
				g.SetColor(60, 100, 200);
				g.DrawString(Language.TranslateText("ハイスコア", true), 50, 184);
			}
			// NetPage picks the page: 0 is the summary with a two-item choice, 1 is the period
			// choice, 2 is the ranking list, and 3 is the player's own ranks.
			if (MyFormBase.ModeForm == 100) {
				if (MyFormBase.NetPage == 0) {
					MyFormBase.DrawWindow(g, 180, 180, 0, Language.TranslateText("Netランキング ", true) + (MyFormBase.StatusX + 1) + "/2");
					g.DrawImage(MyFormBase.imgInterface[0], 40 - MyFormBase.KeyAnimeT / 6 % 3, 34, 0, 89, 8, 12);
					g.DrawImage(MyFormBase.imgInterface[0], 200 + MyFormBase.KeyAnimeT / 6 % 3 - 8, 34, 8, 89, 8, 12);
					MyFormBase.DrawBox(g, 39, 57, 201, 202);
					g.SetColor(0, 0, 60);
					g.SetColor(60, 100, 200);
					if (MyFormBase.StatusX == 0) {
						g.DrawString(Language.TranslateText("最高視聴者アニメ", true), 120, 88, 2);
						g.SetColor(0, 0, 60);
						if (MyFormBase.KirokuSuzi[0] == 0) {
							g.DrawString(Language.TranslateText("記録がありません", true), 120, 114, 2);
						}
						else if (MyFormBase.KirokuTouroku[MyFormBase.StatusX] == 0 && MyFormBase.KirokuSuzi[0] > 0) {
							g.DrawString(MyFormBase.LT("<0>(未登録)", MyFormBase.KirokuName[0]), 120, 114, 2);
						}
						else {
							g.DrawString(MyFormBase.KirokuName[0], 120, 114, 2);
						}
						g.SetColor(200, 100, 60);
						g.DrawString(MyFormBase.LT("<0>人", MyFormBase.Unit(MyFormBase.KirokuSuzi[0], true)), 180, 138, 4);
						g.SetColor(60, 100, 200);
						g.DrawString(Language.TranslateText("ﾊｲｽｺｱ", true), 60, 138);
					}
					else {
						g.DrawString(Language.TranslateText("20年までの最高資金", true), 120, 88, 2);
						g.SetColor(0, 0, 60);
						if (MyFormBase.KirokuSuzi[1] == 0) {
							g.DrawString(Language.TranslateText("記録がありません", true), 120, 114, 2);
						}
						else if (MyFormBase.KirokuTouroku[MyFormBase.StatusX] == 0 && MyFormBase.KirokuSuzi[1] > 0) {
							g.DrawString(MyFormBase.LT("<0>(未登録)", MyFormBase.KirokuName[MyFormBase.StatusX]), 120, 114, 2);
						}
						else {
							g.DrawString(MyFormBase.KirokuName[MyFormBase.StatusX], 120, 114, 2);
						}
						g.SetColor(200, 100, 60);
						g.DrawString(MyFormBase.YEN("万", MyFormBase.KirokuSuzi[1], true), 180, 138, 4);
						g.SetColor(60, 100, 200);
						g.DrawString(Language.TranslateText("ﾊｲｽｺｱ", true), 60, 138);
					}
					// NetTime zero means no request is in progress, so the choice box is drawn.
					// Any other value replaces it with a waiting message.
					if (MyFormBase.NetTime == 0) {
						MyFormBase.DrawBox(g, 60, 150, 181, 190);
						g.SetColor(156, 216, 255);
						// The highlight top is 141 + 16 * StatusY + 14, which is 155 for row 0 and
						// 171 for row 1, just above the text baselines 168 and 184.
						g.FillRect(62, 141 + 16 * MyFormBase.StatusY - 2 + 8 + 8, 117, 14);
						g.SetColor(0, 0, 60);
						g.DrawString(Language.TranslateText("自分の順位を表示", true), 120, 168, 2);
						g.DrawString(Language.TranslateText("ランキングを表示", true), 120, 184, 2);
					}
					else {
						g.SetColor(0, 0, 0);
						g.DrawString(Language.TranslateText("通信中", true), 120, 174, 2);
					}
				}
				else if (MyFormBase.NetPage == 1) {
					if (MyFormBase.StatusX == 0) {
						MyFormBase.DrawWindow(g, 180, 180, 0, Language.TranslateText("最高視聴者アニメ", true));
					}
					else {
						MyFormBase.DrawWindow(g, 180, 180, 0, Language.TranslateText("20年までの最高資金", true));
					}
					MyFormBase.DrawBox(g, 39, 57, 201, 202);
					SubForm.DrawYorokobi(g, 52, 77, 0, 7, MyFormBase.KeyAnimeT);
					SubForm.DrawYorokobi(g, 174, 77, 1, 8, MyFormBase.KeyAnimeT);
					g.SetColor(0, 0, 60);
					g.DrawString(Language.TranslateText("いつのﾗﾝｷﾝｸﾞ", true), 84, 92);
					g.DrawString(Language.TranslateText("を見ますか？", true), 84, 108);
					if (MyFormBase.NetTime == 0) {
						MyFormBase.DrawBox(g, 70, 122, 171, 192);
						g.SetColor(156, 216, 255);
						// The four period rows are 16 pixels apart. The highlight top is 126 + 16
						// * StatusY, so StatusY 0 to 3 gives 126, 142, 158 and 174, each behind
						// the row whose baseline is 12 lower.
						g.FillRect(72, 126 + 16 * MyFormBase.StatusY - 0, 97, 14);
						g.SetColor(0, 0, 60);
						g.DrawString(Language.TranslateText("今日", true), 108, 138);
						g.DrawString(Language.TranslateText("最近1週間", true), 93, 154);
						g.DrawString(Language.TranslateText("最近1ヶ月", true), 93, 170);
						g.DrawString(Language.TranslateText("歴代", true), 108, 186);
					}
					else {
						g.SetColor(0, 0, 0);
						g.DrawString(Language.TranslateText("通信中", true), 102, 166);
					}
				}
				else if (MyFormBase.NetPage == 2) {
					if (MyFormBase.StatusX == 0) {
						MyFormBase.DrawWindow(g, 180, 236, 0, Language.TranslateText("最高視聴者アニメ", true));
					}
					else {
						MyFormBase.DrawWindow(g, 180, 236, 0, Language.TranslateText("20年までの最高資金", true));
					}
					g.SetClip(0, 23, 240, 19);
					g.ClearClip();
					MyFormBase.DrawBox(g, 39, 42, 201, 230);
					g.SetColor(0, 0, 0);
					// NetMode 0 to 3 names the chosen period in the header, and any other value
					// leaves the header empty.
					if (MyFormBase.NetMode == 0) {
						g.DrawString(Language.TranslateText("今日", true), 120, 39, 2);
					}
					else if (MyFormBase.NetMode == 1) {
						g.DrawString(Language.TranslateText("最近1週間", true), 120, 39, 2);
					}
					else if (MyFormBase.NetMode == 2) {
						g.DrawString(Language.TranslateText("最近1ヶ月", true), 120, 39, 2);
					}
					else if (MyFormBase.NetMode == 3) {
						g.DrawString(Language.TranslateText("歴代", true), 120, 39, 2);
					}
					if (MyFormBase.NetTime == 0) {
						// The up arrow shows only when a previous page exists (NetPageNow > 0),
						// and the down arrow only when NetPageNext is non-negative. Both bob by 0,
						// 2 or 4 pixels.
						if (MyFormBase.NetPageNow > 0) {
							g.DrawImage(MyFormBase.imgMain, 202, 48 - MyFormBase.KeyAnimeT / 3 % 3 * 2, 54, 0, 6, 3);
						}
						if (MyFormBase.NetPageNext >= 0) {
							g.DrawImage(MyFormBase.imgMain, 202, 221 + MyFormBase.KeyAnimeT / 3 % 3 * 2, 60, 0, 6, 3);
						}
						// Each entry takes 28 pixels, and the row count comes from NetListName.
						// NetListKazu is read with the same index, so in category 0 it must be at
						// least as long as NetListName. Category 1 draws names only.
						for (int i = 0; i < MyFormBase.NetListName.Length; i++) {
							g.SetColor(240, 240, 240);
							g.FillRect(55, 58 + 28 * i, 127, 15);
							g.SetColor(0, 0, 60);
							g.DrawString(MyFormBase.NetListName[i], 48, 60 + 28 * i + 4 + 1);
							if (MyFormBase.StatusX == 0) {
								g.DrawString(MyFormBase.LT("<0>人", MyFormBase.NetListKazu[i]), 190, 74 + 28 * i + 4 + 1, 4);
							}
						}
					}
					else {
						g.SetColor(0, 0, 0);
						g.DrawString(Language.TranslateText("通信中", true), 120, 139, 2);
					}
				}
				else if (MyFormBase.NetPage == 3) {
					if (MyFormBase.StatusX == 0) {
						MyFormBase.DrawWindow(g, 180, 180, 0, Language.TranslateText("最高視聴者アニメ", true));
					}
					else {
						MyFormBase.DrawWindow(g, 180, 180, 0, Language.TranslateText("20年までの最高資金", true));
					}
					MyFormBase.DrawBox(g, 39, 72, 201, 202);
					g.SetClip(0, 53, 240, 19);
					g.ClearClip();
					g.SetColor(0, 0, 60);
					g.DrawString(Language.TranslateText("順位", true), 108, 68);
					g.DrawString(Language.TranslateText("     今日", true), 102, 104, 4);
					g.DrawString(Language.TranslateText("最近1週間", true), 102, 130, 4);
					g.DrawString(Language.TranslateText("最近1ヶ月", true), 102, 156, 4);
					g.DrawString(Language.TranslateText("     歴代", true), 102, 182, 4);
					// Here NetListKazu holds the player's four ranks in the same period order as
					// the labels: today, week, month, all-time.
					g.DrawString(MyFormBase.NetListKazu[0], 152, 104, 2);
					g.DrawString(MyFormBase.NetListKazu[1], 152, 130, 2);
					g.DrawString(MyFormBase.NetListKazu[2], 152, 156, 2);
					g.DrawString(MyFormBase.NetListKazu[3], 152, 182, 2);
				}
			}
		}

		/// <summary>
		/// The low 16 bits (the item index) are dropped, and only the category decides which field
		/// is returned. For example, 0x20003 becomes 0x20000 and returns select_. Unknown
		/// categories are passed to the base class with the masked type.
		/// </summary>
		public override int GetTouchValue(int type, int index) {
			type = (int)(type & 0xffff0000L);
			switch (type) {
				case 0x10000:
					return 0;
				case 0x20000:
					return select_;
				case 0xc0000:
					return MyFormBase.MenuSubY;
				case 0xd0000:
					return MyFormBase.YesNoX;
				case 0xe0000:
					return MyFormBase.EventYesNo;
				case 0xf0000:
					return MyFormBase.StatusX;
				case 0x040000:
					return scrollValue_;
				case 0x050000:
					return MyFormBase.FormX;
				case 0x120000: {
						return (apdat_.frmGame_.bottomBarScrollMode_ ? 1 : 0);
					}
			}
			return base.GetTouchValue(type, index);
		}

		/// <summary>
		/// Origin and linear filtering are saved, overridden and restored at the end, so callers
		/// keep their own transform and filter. MenuSubTime rises by one per call up to 3, and the
		/// clip width width_ * t / 3 opens each row in thirds: at width 90 that is 30, 60, then 90.
		/// </summary>
		public void DrawMenu(Graphics g, string[] T_Menu, int tx, int ty, int width_, int TStatusY) {
			tx++;
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			g.SetOrigin(0, 0);
			Boolean linearFilterEnable_ = canvas_.IsLinearFilterEnable();
			canvas_.SetLinearFilterEnable(false);
			MyFormBase.MenuSubTime++;
			if (MyFormBase.MenuSubTime > 3) {
				MyFormBase.MenuSubTime = 3;
			}
			for (int i = 0; i < T_Menu.Length; i++) {
				// Row i starts at ty - 1 + 26 * i. The clip reveals the row art gradually while
				// MenuSubTime is below 3.
				g.SetClip(tx + 1, ty - 1 + i * 26, width_ * MyFormBase.MenuSubTime / 3, 31 * MyFormBase.MenuSubTime / 3);
				// The first row adds a top cap from a different source strip. Later rows draw only
				// the 29-pixel body, overlapping the previous row by 3 pixels.
				if (i == 0) {
					g.DrawScaledImage(MyFormBase.imgInterface[0], tx + 1, ty - 1 + 26 * i, width_, 28, 0, 212, 80, 28);
					g.DrawScaledImage(MyFormBase.imgInterface[0], tx + 1, ty - 1 + 26 * i + 2, width_, 26, 0, 240, 80, 26);
				}
				else {
					g.DrawScaledImage(MyFormBase.imgInterface[0], tx + 1, ty - 1 + 26 * i + 2, width_, 29, 0, 240, 80, 29);
				}
				g.ClearClip();
				// The value 131072 | i is 0x20000 | i, so tapping row i reaches SetTouchValue's
				// 0x20000 case with value i and becomes select_.
				GameView.AddTouch(g, 9, tx + 1, ty - 1 + 26 * i + 2, width_, 26, 131072 | i);
			}
			// The selected-row art is drawn after all row backgrounds, so it covers the row
			// beneath.
			g.DrawScaledImage(MyFormBase.imgInterface[0], tx + 1, ty - 1 + 26 * TStatusY + 2, width_, 26, 0, 214, 80, 26);
			g.SetColor(23, 40, 91);
			for (int i = 0; i < T_Menu.Length; i++) {
				if (TStatusY == i) {
					g.SetColor(234, 134, 39);
				}
				else {
					g.SetColor(224, 236, 255);
				}
				// When SetDrawWall is 1, each label is first stamped at the eight surrounding
				// one-pixel offsets in the color set just above. This gives an outline before the
				// face text is drawn in the center.
				if (MyFormBase.SetDrawWall == 1) {
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15 + 1, ty + 24 - 19 + 26 * i + 12 + 4 - 12);
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15, ty + 24 - 19 + 26 * i + 12 + 4 + 1 - 12);
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15 - 1, ty + 24 - 19 + 26 * i + 12 + 4 - 12);
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15, ty + 24 - 19 + 26 * i + 12 + 4 - 1 - 12);
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15 + 1, ty + 24 - 19 + 26 * i + 12 + 4 - 1 - 12);
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15 + 1, ty + 24 - 19 + 26 * i + 12 + 4 + 1 - 12);
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15 - 1, ty + 24 - 19 + 26 * i + 12 + 4 + 1 - 12);
					g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15 - 1, ty + 24 - 19 + 26 * i + 12 + 4 - 1 - 12);
				}
				if(TStatusY == i) {
					g.SetColor(242, 241, 239);
					if (MyFormBase.SetDrawWall == 0) {
						g.SetColor(255, 255, 255);
					}
				} else {
					g.SetColor(60, 40, 10);
				}
				g.DrawString(MyFormBase.LF("10,-4,+2"), T_Menu[i], tx + 15, ty + 24 - 19 + 26 * i + 12 + 4 - 12);
			}
			canvas_.SetLinearFilterEnable(linearFilterEnable_);
			// The cursor x works out to tx + 68 + (width_ - 80) plus a one-pixel blink from
			// KeyAnimeT / 7 % 2. It is drawn after filtering is restored but before the origin is.
			g.DrawImage(MyFormBase.imgMain, tx - 52 + 120 + MyFormBase.KeyAnimeT / 7 % 2 + width_ - 80, ty + 20 - 19 + TStatusY * 26 + 4, 66, 0, 16, 10);
			g.SetOrigin(originX, originY);
		}

		public override void SetTouchValue(int type, int value) {
			type = (int)(type & 0xffff0000L);
			switch (type) {
				case 0x10000:
					canvas_.KeyClick(1 << value);
					break;
				case 0x20000:
					select_ = value;
					// With type_ 1, only select_ is stored and the cursor fields are left alone.
					if (type_ == 1) {
					}
					else if (MyFormBase.ModeForm == 48) {
						// Mode 48 lays items on a 4-wide grid and mode 56 on a 6-wide grid. For
						// example, select_ 7 gives (3, 1) in mode 48 and (1, 1) in mode 56.
						MyFormBase.StatusX = select_ % 4;
						MyFormBase.StatusY = select_ / 4;
					}
					else if (MyFormBase.ModeForm == 56) {
						MyFormBase.StatusX = select_ % 6;
						MyFormBase.StatusY = select_ / 6;
					}
					else {
						// In a plain list StatusY is the row relative to the scroll. For example,
						// select_ 5 with scrollValue_ 3 gives StatusY 2.
						MyFormBase.StatusY = select_ - scrollValue_;
						MyFormBase.FormY = scrollValue_;
					}
					break;
				case 0xc0000:
					MyFormBase.MenuSubY = value;
					// Resetting MenuSubTime makes the next DrawMenu replay its opening reveal.
					MyFormBase.MenuSubTime = 0;
					MyFormBase.ModeForm = 0;
					break;
				case 0xd0000:
					MyFormBase.YesNoX = value;
					break;
				case 0xe0000:
					MyFormBase.EventYesNo = value;
					break;
				case 0xf0000:
					MyFormBase.StatusX = value;
					break;
				// 262144 is 0x40000, the same category GetTouchValue uses to report scrollValue_.
				case 262144:
					scrollValue_ = value;
					if (MyFormBase.ModeForm == 1) {
						MyFormBase.FormY = 1;
						// Mode 1 is a two-column list paged by scrollValue_. For example, select_
						// 7 with scroll 2 leaves 7 - 4 = 3, which is column 1, row 1.
						MyFormBase.StatusX = (select_ - scrollValue_ * 2) % 2;
						MyFormBase.StatusY = (select_ - scrollValue_ * 2) / 2;
						MyFormBase.FormPageNow = scrollValue_;
					}
					else {
						MyFormBase.StatusY = select_ - scrollValue_;
						MyFormBase.FormY = scrollValue_;
					}
					break;
				case 0x050000:
					MyFormBase.FormX = value;
					break;
				case 0x120000: {
						apdat_.frmGame_.bottomBarScrollMode_ = (value == 1);
						break;
					}
				default:
					base.SetTouchValue(type, value);
					break;
			}
		}

		/// <summary>
		/// The return value is true when the event is left unhandled and false when it is consumed.
		/// </summary>
		public override Boolean OnTouchEvent(TouchEvent e) {

			TouchComponent component = e.component;
			// Camera touches (component 17) are handled before any mode check and always consumed.
			if (e.component.id == 17) {
				this.OnTouchCamera(e.type, e.component.value, e);
				return false;
			}
			if (MyFormBase.ModeForm == 1) {
				// unhandled is returned to the caller; false marks the event as consumed here.
				bool unhandled = true;
				int step = 0;
				switch (component.id) {
					case 3:
						Log.Info("タッチ1", null);
						// Tab components carry 0x50000 in their upper bits and the tab index
						// below. A drag or release (types 1 and 2) moves by the difference from
						// the current tab, while other types are consumed without a move.
						if ((component.value & 0xffff0000L) != 0x50000) {
							break;
						}
						if (e.type == 1 || e.type == 2) {
							step = (component.value & 0xffff) - MyFormBase.FormX;
						}
						unhandled = false;
						break;
					case 18:
						if (e.type == 5) {
							// Value 16 is the left arrow and sends the effect left with a one-tab
							// step back. Any other value steps forward.
							TouchEffect touchEffect = view_.AddEffect(0, component.paintX, component.paintY, (component.value == 16) ? 2 : 3, component);
							if (component.value == 16) {
								touchEffect.vx_ = -10f;
								step = -1;
							}
							else {
								touchEffect.vx_ = 10f;
								step = 1;
							}
							unhandled = false;
						}
						break;
				}
				if (step != 0) {
					// Adding 3 keeps the result non-negative for a step of -1: FormX 0 gives (0 -
					// 1 + 3) % 3 = 2. A tab step from 0 to 2 gives (0 + 2 + 3) % 3 = 2.
					MyFormBase.FormX = (MyFormBase.FormX + step + 3) % 3;
					// Switching tabs resets the cursor, page, scroll and selection, so the new tab
					// opens at its first item.
					MyFormBase.StatusX = 0;
					MyFormBase.StatusY = 0;
					MyFormBase.FormPageNow = 0;
					scrollValue_ = 0;
					select_ = 0;
					// 327680 is 0x50000, so this finds the tab component for the new FormX to
					// flash it. The tab may not be registered, hence the null check.
					TouchComponent tab = view_.GetComponent(3, 327680 | MyFormBase.FormX);
					if (tab != null) {
						view_.AddEffect(1, tab.paintX, tab.paintY, -1, tab);
					}
				}
				return unhandled;
			}
			if (MyFormBase.ModeForm == 48) {
				bool unhandled = true;
				if (component.id == 1) {
					if (e.type == 0) {
						if (component.value == 16) {
							MyFormBase.FormX--;
							if (MyFormBase.FormX < 0) {
								// Pages hold 8 entries. HeroMax 20 gives (20 - 1) / 8 = 2, so
								// pages 0 to 2 wrap around. HeroMax 0 gives -1 / 8, which
								// truncates to 0 in C#.
								MyFormBase.FormX = (MyFormBase.HeroMax - 1) / 8;
							}
							if (Cfg.PRINT) {
								Log.Info("LEFT", null);
							}
							unhandled = false;
						}
						else if (component.value == 18) {
							MyFormBase.FormX++;
							if (MyFormBase.FormX > (MyFormBase.HeroMax - 1) / 8) {
								MyFormBase.FormX = 0;
							}
							if (Cfg.PRINT) {
								Log.Info("RIGHT", null);
							}
							unhandled = false;
						}
						// A press on component 1 is consumed even when its value is neither arrow.
						return false;
					}
					if (e.type == 1) {
						unhandled = false;
						return false;
					}
					if (e.type == 5) {
						unhandled = false;
						return false;
					}
				}
				return unhandled;
			}
			if (MyFormBase.ModeForm == 56) {
				bool unhandled = true;
				if (component.id == 1) {
					if (e.type == 0) {
						if (component.value == 16) {
							MyFormBase.FormX--;
							if (MyFormBase.FormPageNow == 0) {
								if (MyFormBase.FormX < 0) {
									// Pages here hold 18 entries, and the wrap limit comes from
									// the face count on page 0 and the body count otherwise. For
									// example, DDHeroFaceMax 40 gives 39 / 18 = 2.
									MyFormBase.FormX = (MyFormBase.DDHeroFaceMax - 1) / 18;
								}
							}
							else if (MyFormBase.FormX < 0) {
								MyFormBase.FormX = (MyFormBase.DDHeroBodyMax - 1) / 18;
							}
						}
						else if (component.value == 18) {
							MyFormBase.FormX++;
							if (MyFormBase.FormPageNow == 0) {
								if (MyFormBase.FormX > (MyFormBase.DDHeroFaceMax - 1) / 18) {
									MyFormBase.FormX = 0;
								}
							}
							else if (MyFormBase.FormX > (MyFormBase.DDHeroBodyMax - 1) / 18) {
								MyFormBase.FormX = 0;
							}
							unhandled = false;
						}
						// In this mode only the right arrow clears unhandled, but the press is
						// still consumed either way.
						return false;
					}
					if (e.type == 1) {
						unhandled = false;
						return false;
					}
					if (e.type == 5) {
						unhandled = false;
						return false;
					}
				}
				return unhandled;
			}

			// Other modes handle nothing here and report the event as unhandled.
			return true;
		}

		public void OnTouchCamera(int type, int v, TouchEvent e) {
			// These map the touch into a 240-wide centered space. On a 480-wide view, x 240
			// becomes 240 - 240 + 120 = 120. They are only used in log output.
			int logicalX = e.x - view_.GetGameWidth() / 2 + 120;
			int logicalY = e.y - view_.GetGameHeight() / 2 + 120;
			float dx = e.dx;
			float dy = e.dy;
			switch (type) {
				case 0:
					// A press clears the drag state and turns touchBuildDrag_ off. The drag and
					// click branches below therefore act only if that flag is set true between the
					// press and those events.
					TDragOn = 0;
					TDragStart = 0;
					touchCameraPoint_.RemoveAllElements();
					touchCameraSpeed_.Set(0f, 0f, 0f);
					touchDragCamera_ = true;
					touchBuildDrag_ = false;
					break;
				case 8:
					if (Cfg.PRINT) {
						Log.Info("TYPE_GRID_DRAG " + logicalX + "," + logicalY + " " + dx + "," + dy, null);
					}
					if (this.touchBuildDrag_) {
						// Movement of 2 or more in either axis marks the touch as a drag, which
						// stops the later click from firing.
						if (dx >= 2f || dx <= -2f || dy >= 2f || dy <= -2f) {
							this.TDragStart = 1;
						}
					}
					break;
				case 5:
					if (Cfg.PRINT) {
						Log.Info("TYPE_CLICK " + logicalX + "," + logicalY + " " + this.touchCameraPoint_.Size() + " dx=" + dx + "," + dy, null);
					}
					if (this.TDragStart == 0) {
						if (this.touchBuildDrag_) {
							// 1048576 is 1 << 20, the same kind of key bit that case 0x10000 sends
							// as 1 << value.
							canvas_.KeyClick(1048576);
						}
					}
					break;
				case 1:
					if (Cfg.PRINT) {
						Log.Info("TYPE_UP " + logicalX + "," + logicalY + "    " + this.touchCameraPoint_.Size() + "  dx=" + dx + "," + dy, null);
					}
					// Release ends any build drag, so the next gesture starts from a clean state.
					this.touchBuildDrag_ = false;
					this.TDragStart = 0;
					break;
				case 12:
					if (Cfg.PRINT) {
						Log.Info("TYPE_PINCH " + logicalX + "," + logicalY, null);
					}
					break;
			}
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		private void OnWorkNameEntered(string name) {
			// ModeFormZenkai -1 and DrawAllForms redraw every form as the input panel closes. A
			// null name means the entry was cancelled, and WorkName[WorkIndex] keeps its old
			// value.
			MyFormBase.ModeFormZenkai = -1;
			formMan_.DrawAllForms();
			MyFormBase.PanelMode = 0;
			if (name == null) {
				return;
			}
			MyFormBase.WorkName[MyFormBase.WorkIndex] = name;
		}

		private void OnStudioNameEntered(string name) {
			// Works like OnWorkNameEntered, but a non-null result replaces StudioName.
			MyFormBase.ModeFormZenkai = -1;
			formMan_.DrawAllForms();
			MyFormBase.PanelMode = 0;
			if (name == null) {
				return;
			}
			MyFormBase.StudioName = name;
		}

		private void OnStudioLoveAnimeEntered(string name) {
			// Works like OnWorkNameEntered, but a non-null result replaces StudioLoveAnime.
			MyFormBase.ModeFormZenkai = -1;
			formMan_.DrawAllForms();
			MyFormBase.PanelMode = 0;
			if (name == null) {
				return;
			}
			MyFormBase.StudioLoveAnime = name;
		}

		private void OnNewHeroNameEntered(string name) {
			// Works like OnWorkNameEntered, but a non-null result replaces NewHeroName.
			MyFormBase.ModeFormZenkai = -1;
			formMan_.DrawAllForms();
			MyFormBase.PanelMode = 0;
			if (name == null) {
				return;
			}
			MyFormBase.NewHeroName = name;
		}
	}
}
