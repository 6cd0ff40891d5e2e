/*
 * Drives SubForm's touch handling in two ways. Page arrows, tabs and soft keys go through the game
 * run as a process. Drag and touch-value rules are fed straight to forms in this process through
 * GameView and Canvas, after InGame.Start has reset the play screen and save.
 */
using form;
using kairo.unity.ui;
using main;
using surface;
using Xunit;

namespace Game.Tests
{
	/// <summary>SubForm's touch handlers and touch values, as the host and the view hand them touches.</summary>
	public class SubFormTouchTests
	{
		private readonly GameView view_ = GameView.GetInstance();

		/// <summary>The play screen with the sub-screen of the form mode open on top.</summary>
		private static SubForm Open(int modeForm)
		{
			InGame.Start();
			MyFormBase.ModeForm = modeForm;
			FormManager manager = FormManager.GetInstance();
			manager.Update();
			manager.Update();
			manager.DrawAllForms();
			return (SubForm)manager.GetTopForm();
		}

		[Fact]
		public void HeroPagesTurnWithTheArrowsAndSoftKeyTwoClosesThem()
		{
			// Play.Folder keeps the folder so the save written on exit can be read back. The left
			// arrow wraps 1/3 to 3/3, the right arrow wraps back, and soft 2 returns ModeForm to
			// 0.
			string folder = Play.Folder(new { ModeForm = 48 });
			string[] screens = Play.RunIn(folder, "frame 2", "screen", "tap 31 47", "frame 1", "screen", "tap 214 47", "frame 1", "screen", "soft 2", "frame 2").Split("\n\n");
			Assert.Contains("DrawString \"1/3\" 120,38", screens[0]);
			Assert.Contains("DrawString \"3/3\" 120,38", screens[1]);
			Assert.Contains("DrawString \"1/3\" 120,38", screens[2]);
			Assert.Equal(0, Play.Saved(folder, "ModeForm").GetInt32());
		}

		[Fact]
		public void BodyPagesCountFromTheBodiesAndTheLeftArrowWrapsToTheLast()
		{
			// 60 bodies give four pages, and the left arrow on the first page wraps to page 4.
			string[] screens = Play.Screens(new { ModeForm = 56, FormPageNow = 1, DDHeroBodyMax = 60 }, "frame 2", "screen", "tap 31 47", "frame 1", "screen");
			Assert.Contains("DrawString \"1/4\" 120,38", screens[0]);
			Assert.Contains("DrawString \"4/4\" 120,38", screens[1]);
		}

		[Fact]
		public void TabTapLightsItsTabAndTheRightArrowGoesOn()
		{
			// Tapping the second tab at 100,60 moves the lit box to x 87 and the page to 2/3.
			string[] screens = Play.Screens(new { ModeForm = 1 }, "frame 2", "screen", "tap 100 60", "frame 1", "screen", "tap 214 47", "frame 1", "screen");
			Assert.Contains("DrawString \"1/3\" 120,38", screens[0]);
			Assert.Contains("FillRect 66x16 20,56 #9cd8ff", screens[0]);
			Assert.Contains("DrawString \"2/3\" 120,38", screens[1]);
			Assert.Contains("FillRect 66x16 87,56 #9cd8ff", screens[1]);
			Assert.Contains("DrawString \"3/3\" 120,38", screens[2]);
		}

		[Fact]
		public void CameraSurfaceStartsADragAndAReleaseEndsIt()
		{
			SubForm form = Open(91);
			view_.Press(120, 100);
			Assert.True(form.touchDragCamera_);
			Assert.True(view_.CheckFirstTouch(17));
			form.touchBuildDrag_ = true;
			// A 1-pixel move leaves TDragStart at 0 and a 4-pixel move sets it to 1. The release
			// then clears the build-drag flag and TDragStart.
			view_.Move(121, 100);
			Assert.Equal(0, form.TDragStart);
			view_.Move(124, 100);
			Assert.Equal(1, form.TDragStart);
			view_.Release();
			Assert.False(form.touchBuildDrag_);
			Assert.Equal(0, form.TDragStart);
		}

		[Theory]
		[InlineData(0x20000, 3)]
		[InlineData(0xc0000, 2)]
		[InlineData(0xd0000, 1)]
		[InlineData(0xe0000, 1)]
		[InlineData(0xf0000, 1)]
		[InlineData(0x40000, 2)]
		[InlineData(0x50000, 2)]
		[InlineData(0x120000, 1)]
		public void EachTouchValueKindKeepsItsValue(int kind, int value)
		{
			InGame.Start();
			SubForm form = new SubForm(9);
			// The kind is ORed with the value, and reading back must give that value for every
			// kind.
			form.SetTouchValue(kind | value, value);
			Assert.Equal(value, form.GetTouchValue(kind | value, value));
		}

		[Fact]
		public void KeyValuesClickTheirKey()
		{
			AppData app = InGame.Start();
			Canvas canvas = Canvas.GetInstance();
			// Values 18 and 19 set key bits 18 and 19, one through a SubForm and one through the
			// game form, while value 0 leaves bit 0 clear.
			new SubForm(9).SetTouchValue(0x10000 | 18, 18);
			app.frmGame_.SetTouchValue(19, 19);
			app.frmGame_.SetTouchValue(0, 0);
			canvas.DecideKeyState();
			Assert.True(canvas.CheckKeyState(1 << 18));
			Assert.True(canvas.CheckKeyState(1 << 19));
			Assert.False(canvas.CheckKeyState(1));
		}
	}
}
