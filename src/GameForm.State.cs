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
			// Soft labels are set before state_ changes; a state whose softLabels_ entry is null
			// keeps the previous labels.
			this.SetStateSoftLabel(state);
			this.frame_ = 0;
			this.dialog_ = null;
			this.state_ = state;
		}

		public void SetStateSoftLabel(int state)
		{
			int[] array = GameForm.softLabels_[state];
			if (array != null)
			{
				// Each entry holds two indices into AppData.softLabels_, left label then right.
				int num = array[0];
				int num2 = array[1];
				base.SetSoftLabel(main.AppData.softLabels_[num], main.AppData.softLabels_[num2], null, null);
			}
		}
	}
}
