using form;
using kairo.unity.ui;
using main;
using surface;
using Xunit;

namespace Game.Tests
{
	/// <summary>SubForm's touch handlers and touch values, as the view hands them touches.</summary>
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

		private void Tap(int id, int value)
		{
			GameView.AddTouch(new Graphics(null), id, 300, 300, 10, 10, value);
			view_.Press(305, 305);
			view_.Release();
		}

		[Fact]
		public void ModeOneArrowsWrapTheTabsAndClearTheSelection()
		{
			SubForm form = Open(1);
			MyFormBase.StatusY = 2;
			form.select_ = 5;
			Tap(18, 16);
			Assert.Equal(2, MyFormBase.FormX);
			Assert.Equal(0, MyFormBase.StatusY);
			Assert.Equal(0, form.select_);
			Tap(18, 18);
			Assert.Equal(0, MyFormBase.FormX);
			Tap(3, 0x50001);
			Assert.Equal(1, MyFormBase.FormX);
		}

		[Fact]
		public void ModeFortyEightArrowsWrapTheHeroPages()
		{
			Open(48);
			Tap(1, 16);
			Assert.Equal((MyFormBase.HeroMax - 1) / 8, MyFormBase.FormX);
			Tap(1, 18);
			Assert.Equal(0, MyFormBase.FormX);
		}

		[Fact]
		public void ModeFiftySixArrowsPageFacesOrBodies()
		{
			Open(56);
			MyFormBase.DDHeroBodyMax = 60;
			MyFormBase.FormPageNow = 1;
			Tap(1, 16);
			Assert.Equal(3, MyFormBase.FormX);
			MyFormBase.FormPageNow = 0;
			MyFormBase.FormX = (MyFormBase.DDHeroFaceMax - 1) / 18;
			Tap(1, 18);
			Assert.Equal(0, MyFormBase.FormX);
		}

		[Fact]
		public void CameraSurfaceStartsADragAndAReleaseEndsIt()
		{
			SubForm form = Open(91);
			view_.Press(120, 100);
			Assert.True(form.touchDragCamera_);
			Assert.True(view_.CheckFirstTouch(17));
			form.touchBuildDrag_ = true;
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
			form.SetTouchValue(kind | value, value);
			Assert.Equal(value, form.GetTouchValue(kind | value, value));
		}

		[Fact]
		public void KeyValuesClickTheirKey()
		{
			AppData app = InGame.Start();
			Canvas canvas = Canvas.GetInstance();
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
