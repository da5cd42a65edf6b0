/*
 * A modal panel whose constructor subscribes the caller's handler and builds the labels and
 * buttons. SetData keeps the operation type and averaged flag, keeps the GNSS node or the
 * total-station node and coordinate, and shows the errors against the global limits. OK and Cancel
 * both call Send_Info_SurfNav_ButtonEvent, which builds a new StakeoutAcceptEventArgs from the
 * kept data with accept set true or false and verifyacceptmode.PassOnly. SetData must therefore
 * run before either button is pressed.
 */
using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Shown when a survey-navigation point is reached with GNSS: the errors against the
	/// stake-out limits; Accept sends the position (and whether it was averaged) back to be
	/// logged (MainWindow.Info_SurfNav_ButtonEvent).
	/// </summary>
	public class Info_SurfNav : SOL_ModalSelector
	{
		public delegate void Info_SurfNav_ButtonEventHandler(object sender, StakeoutAcceptEventArgs e);
		public virtual event Info_SurfNav_ButtonEventHandler Info_SurfNav_ButtonEvent;

		/// <summary>
		/// Chooses which node SetData keeps and which arguments the event carries; it starts as
		/// true.
		/// </summary>
		private bool IsGPS = true;
		private bool wasaveraged;
		private gpsnode node;
		private totstnnode tsnode;
		private coord tsnodecoord = new coord();
		private stakeoutoptype optype;

		private AALabel LL_Status;
		private AALabel LL_H;
		private AALabel LL_V;

		public Info_SurfNav(Info_SurfNav_ButtonEventHandler desthandler, int topRef, int bottomRef, float scaler)
		{
			topref = topRef;
			bottomref = bottomRef;
			Info_SurfNav_ButtonEvent += new Info_SurfNav_ButtonEventHandler(desthandler);
			InfoParts.Build(this, "Info_SurfNav", out LL_Status, out LL_H, out LL_V, new EventHandler(BI_OK_Click), new EventHandler(BI_Cancel_Click));
		}

		public void SetData(StakeoutAcceptEventArgs e)
		{
			optype = e.OpType;
			IsGPS = e.IsGps;
			wasaveraged = e.wasaveraged;
			if (IsGPS)
				node = new gpsnode(e.node);
			else
			{
				tsnode = new totstnnode(e.tsnode);
				// A total-station result also needs its coordinate, which is copied into the
				// panel's own coord.
				tsnodecoord.copyfrom(e.tsnodecoord);
			}
			InfoParts.Show(e, global.stakeout_Hlimit, global.stakeout_Vlimit, LL_Status, LL_H, LL_V);
		}

		public override void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			base.PresentGeneral(MainPanel, Creator);
		}

		public virtual void Send_Info_SurfNav_ButtonEvent(bool accept)
		{
			// With no subscriber nothing is built or sent.
			if (Info_SurfNav_ButtonEvent == null) return;
			StakeoutAcceptEventArgs args;
			if (IsGPS)
				args = new StakeoutAcceptEventArgs(accept, node, optype, verifyacceptmode.PassOnly);
			else
				args = new StakeoutAcceptEventArgs(accept, tsnode, tsnodecoord, optype, verifyacceptmode.PassOnly);
			// Set after construction because neither constructor shown takes the averaged flag.
			args.wasaveraged = wasaveraged;
			Info_SurfNav_ButtonEvent(this, args);
		}

		private void BI_OK_Click(object sender, EventArgs e)
		{
			Send_Info_SurfNav_ButtonEvent(true);
		}

		private void BI_Cancel_Click(object sender, EventArgs e)
		{
			Send_Info_SurfNav_ButtonEvent(false);
		}
	}
}
