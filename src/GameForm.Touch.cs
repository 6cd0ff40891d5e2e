using kairo.unity.ui;
using kairo.unity.surface;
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

		/// <summary>
		/// Handles the play screen's own touch areas: 17 drags the camera and a pinch on it zooms,
		/// 30 slides the info panel to its next row, 2 goes on to the next award panel once the
		/// arrow shows. A touch used here runs a single game step (touchSkip_).
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e)
		{
			int id = e.component.id;
			if (id == 17 && e.type == 12)
			{
				// Draw keeps the scale between GetScaleMin and GetScaleMax + PINCH_SCALE_PADDING.
				SetScale((int)(scale_ * e.scale));
			}
			else if (id == 17)
			{
				// The map follows the finger, so the camera moves the other way.
				MyFormBase.CameraX -= (int)e.dx;
				MyFormBase.CameraY -= (int)e.dy;
			}
			else if (id == 30 && e.type == 5)
			{
				// From the last row the panel goes straight back to the first.
				if (MyFormBase.InfoIndex >= MyFormBase.InfoListMax - 1)
				{
					MyFormBase.InfoIndex = 0;
				}
				else
				{
					MyFormBase.InfoUpDown = 0;
					MyFormBase.InfoMoveTime = 6;
				}
			}
			else if (id == 2 && e.type == 5 && MyFormBase.AwardNextOn == 1)
			{
				// Trophy, roulette, winner; then the next trophy, and after the last one the main screen.
				if (MyFormBase.AwardPanelMode < 3)
				{
					MyFormBase.AwardPanelMode++;
				}
				else if (MyFormBase.AwardTorofiIndex < MyFormBase.TorofiName.Length - 1)
				{
					MyFormBase.AwardTorofiIndex++;
					MyFormBase.AwardPanelMode = 1;
				}
				else
				{
					MyFormBase.MainMode = 0;
				}
				MyFormBase.AwardPanelTime = 0;
				MyFormBase.FormTime = 0;
			}
			else
			{
				return true;
			}
			touchSkip_ = true;
			return false;
		}

		/// <summary>
		/// Soft key 1 opens the yes/no dialog here, outside the update loop, so that the dialog is on
		/// top before GameForm steps again; _update shows the answer when it closes.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			if (type == 21)
			{
				dialog_ = SubForm.MakeDialog(kairo.unity.util.Language.TranslateText("『はい』か『いいえ』を選んでください", true));
				Push(dialog_);
				return;
			}
			base.SetTouchValue(type, value);
		}
	}
}
