/*
 * Moves a button area between Normal, Hot and Pressed states on mouse-down and mouse-up.
 */
using System;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal class QHotPressButtonArea : QButtonArea
	{
		internal QHotPressButtonArea(MouseButtons buttons)
			: base(buttons)
		{
		}

		public override bool HandleMouseDown(MouseEventArgs e)
		{
			// A press counts only if the area is already Hot; otherwise the state is left alone
			// and false is returned.
			if (this.Visible && this.Enabled && base.State == QButtonState.Hot && this.Bounds.Contains(e.X, e.Y) && this.ListensToButton(e.Button))
			{
				base.SetState(QButtonState.Pressed, e);
				return true;
			}
			return false;
		}

		public override bool HandleMouseUp(MouseEventArgs e)
		{
			if (!this.Visible || !this.Enabled)
			{
				return false;
			}
			if (this.Bounds.Contains(e.X, e.Y))
			{
				base.SetState(QButtonState.Hot, e);
			}
			else
			{
				base.SetState(QButtonState.Normal, e);
			}
			// Mouse-up always returns false, even after it changes the state.
			return false;
		}
	}
}
