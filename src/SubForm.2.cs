using kairo.unity.ui;
using kairo.unity.m3d4.util3d;
using java.util;
using main;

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

		public SubForm(int type) : base(type)
		{
		}

		/// <summary>A yes/no dialog with the text.</summary>
		public static SubForm MakeDialog(string text)
		{
			return new SubForm(1) { text_ = text };
		}

		public override void Draw(Graphics g)
		{
			if (type_ == 9)
			{
				_draw9(g);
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
