using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	/// Base of the modal pop-ups (pickers) of the map: presented in a band of the main panel
	/// (topref to bottomref, set by the derived constructor) and holding the stylus until Finish.
	/// </summary>
	[DesignTimeVisible(false)]
	public class SOL_ModalSelector : ROOT_Selector
	{
		protected int topref = -1;
		protected int bottomref = -1;

		/// <summary>
		/// Centres the pop-up across the panel and, vertically, in the band topref..bottomref
		/// (clamped at the top) or on the whole panel when no band is set (topref below 0, or
		/// bottomref not below topref); then adds it to the panel on top and captures the stylus.
		/// </summary>
		public void PresentGeneral(SOL_MainPanel MainPanel, Control Creator)
		{
			if (topref >= 0 && bottomref > topref)
			{
				Top = topref + (bottomref - topref - Height) / 2;
				if (Top < 0) Top = 0;
			}
			else Top = (MainPanel.Height - Height) / 2;
			Left = (MainPanel.Width - Width) / 2;
			base.Present(MainPanel, Creator);
			Capture = true;
		}

		/// <summary>
		/// While the pop-up holds the stylus, a tap on it is handed to the enabled child under the
		/// point (the innermost one), as SOL_UserSelector does, so its buttons work from the first tap.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!clicked)
				return;
			clicked = false;
			Control target = null;
			Point p = e.Location;
			Control chld = GetChildAtPoint(p, GetChildAtPointSkip.Invisible);
			while (chld != null)
			{
				p.Offset(-chld.Left, -chld.Top);
				target = chld;
				chld = chld.GetChildAtPoint(p, GetChildAtPointSkip.Invisible);
			}
			if (target == null || !target.Enabled)
				return;
			target.Capture = true;
			Tools tools = new Tools();
			tools.SendMouseDownUp(target.Handle, p.X, p.Y);
		}
	}
}
