using kairo.unity.ui;
using main;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>Draws the map backdrop into the off-screen image, from the camera position at scale_.</summary>
		public void RenderGameScreen(Graphics g)
		{
			Image map = apdat_.resOther_.img[0];
			g.DrawScaledImage(map, -CameraX * scale_ / 100f, -CameraY * scale_ / 100f, map.GetWidth() * scale_ / 100f, map.GetHeight() * scale_ / 100f, 0, 0, map.GetWidth(), map.GetHeight());
		}

		/// <summary>The off-screen image is sized for 60%.</summary>
		public int GetScaleMin()
		{
			return 60;
		}

		public int GetScaleMax()
		{
			return pinchScaleValue_;
		}

		public void SetScale(int scale)
		{
			scale_ = scale;
		}

		/// <summary>With no form or menu open, the soft keys show the labels of the current state.</summary>
		public void SoftKeyChange()
		{
			if (MyFormBase.ModeForm == 0 && MyFormBase.ModeMenu == 0)
			{
				MyFormBase.SoftLabelTemp1 = AppData.softLabels_[softLabels_[state_][0]];
				MyFormBase.SoftLabelTemp2 = AppData.softLabels_[softLabels_[state_][1]];
			}
		}
	}
}
