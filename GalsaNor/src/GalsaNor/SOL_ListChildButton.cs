using System.ComponentModel;
using System.Windows.Forms;

namespace GalsaNor
{
	/// <summary>
	/// One slot of a SOL_List page: an opaque rounded button whose name is its index in the page.
	/// </summary>
	[DesignTimeVisible(false)]
	public class SOL_ListChildButton : SOL_O_RoundRectButton
	{
		// The list holds the capture, so on Windows every press and release goes to the list.
		// Mono gives them to the button under the pen: the button passes them on to the list.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!Pass(e, true)) base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!Pass(e, false)) base.OnMouseUp(e);
		}

		bool Pass(MouseEventArgs e, bool down)
		{
			ROOT_Selector list = Parent as ROOT_Selector;
			if (list == null) return false;
			list.CapturedMouse(new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta), down);
			return true;
		}
	}
}
