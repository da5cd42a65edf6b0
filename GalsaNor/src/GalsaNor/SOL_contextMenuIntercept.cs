using System;
using System.Windows.Forms;

namespace GalsaNor
{
	/// <summary>
	/// A context menu that shows nothing: a tap-and-hold or right click on the control that owns it
	/// (or Send_SOL_CMIEvent) raises SOL_CMIEvent instead, with that control as sender (the
	/// handlers take the button from sender; this menu when no control is known).
	/// </summary>
	public class SOL_contextMenuIntercept : ContextMenu
	{
		public delegate void SOL_CMIEventHandler(object sender, EventArgs e);
		public event SOL_CMIEventHandler SOL_CMIEvent;

		private Control source = null;

		public SOL_contextMenuIntercept(SOL_CMIEventHandler Desthandler)
		{
			SOL_CMIEvent += Desthandler;
		}

		public SOL_contextMenuIntercept(SOL_CMIEventHandler Desthandler, Control source)
		{
			SOL_CMIEvent += Desthandler;
			this.source = source;
		}

		/// <summary>
		/// The control the menu was raised for: the one last sent, else the one given at
		/// construction, else the one the menu popped up on.
		/// </summary>
		public new Control SourceControl
		{
			get { return source != null ? source : base.SourceControl; }
		}

		public void Send_SOL_CMIEvent(Control source)
		{
			this.source = source;
			if (SOL_CMIEvent != null) SOL_CMIEvent(Sender, EventArgs.Empty);
		}

		/// <summary>
		/// The menu has no items, so nothing is shown; the popup is passed on as the event.
		/// </summary>
		protected override void OnPopup(EventArgs e)
		{
			base.OnPopup(e);
			if (base.SourceControl != null) source = base.SourceControl;
			if (SOL_CMIEvent != null) SOL_CMIEvent(Sender, e);
		}

		object Sender
		{
			get { return SourceControl != null ? (object)SourceControl : this; }
		}
	}
}
