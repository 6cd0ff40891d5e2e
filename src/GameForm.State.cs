/*
 * Switches the game form's state and resets the app orientation on finish; ChangeState sets
 * soft-key labels from a per-state table, then zeroes the frame count and clears the dialog.
 */
using main;
using UnityEngine;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		public override bool Resume()
		{
			return base.Resume();
		}

		public override bool Finish()
		{
			base.Finish();
			this.app_.ResetOrientation();
			return true;
		}

		public void ChangeState(int state)
		{
			this.SetStateSoftLabel(state);
			this.frame_ = 0;
			this.dialog_ = null;
			this.state_ = state;
		}

		public void SetStateSoftLabel(int state)
		{
			int[] labels = GameForm.softLabels_[state];
			// A null table entry leaves the current soft labels unchanged.
			if (labels != null)
			{
				base.SetSoftLabel(main.AppData.softLabels_[labels[0]], main.AppData.softLabels_[labels[1]], null, null);
			}
		}
	}
}
