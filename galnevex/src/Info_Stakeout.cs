using System;
using System.Globalization;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Shown when a stake-out point is reached: the horizontal and vertical errors against the
	/// stake-out limits; Accept sends the found point back to be logged, Reject discards it
	/// (MainWindow.Info_Stakeout_ButtonEvent).
	/// </summary>
	public class Info_Stakeout : SOL_ModalSelector
	{
		public delegate void Info_Stakeout_ButtonEventHandler(object sender, StakeoutAcceptEventArgs e);
		public virtual event Info_Stakeout_ButtonEventHandler Info_Stakeout_ButtonEvent;

		private bool IsGPS = true;
		private gpsnode node;
		private totstnnode tsnode;
		private coord tsnodecoord = new coord();
		private stakeoutoptype optype;

		private AALabel LL_Status;
		private AALabel LL_H;
		private AALabel LL_V;

		public Info_Stakeout(Info_Stakeout_ButtonEventHandler desthandler, int topRef, int bottomRef, float scaler)
		{
			topref = topRef;
			bottomref = bottomRef;
			Info_Stakeout_ButtonEvent += new Info_Stakeout_ButtonEventHandler(desthandler);
			InfoParts.Build(this, "Info_Stakeout", out LL_Status, out LL_H, out LL_V, new EventHandler(BI_OK_Click), new EventHandler(BI_Cancel_Click));
		}

		/// <summary>
		/// Fills the panel from the stake-out result; the node is copied, so later changes to the
		/// caller's args do not alter what is sent back.
		/// </summary>
		public void SetData(StakeoutAcceptEventArgs e)
		{
			optype = e.OpType;
			IsGPS = e.IsGps;
			if (IsGPS)
				node = new gpsnode(e.node);
			else
			{
				tsnode = new totstnnode(e.tsnode);
				tsnodecoord.copyfrom(e.tsnodecoord);
			}
			InfoParts.Show(e, global.stakeout_Hlimit, global.stakeout_Vlimit, LL_Status, LL_H, LL_V);
		}

		public override void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			base.PresentGeneral(MainPanel, Creator);
		}

		public virtual void Send_Info_Stakeout_ButtonEvent(bool accept)
		{
			if (Info_Stakeout_ButtonEvent == null) return;
			if (IsGPS)
				Info_Stakeout_ButtonEvent(this, new StakeoutAcceptEventArgs(accept, node, optype, verifyacceptmode.PassOnly));
			else
				Info_Stakeout_ButtonEvent(this, new StakeoutAcceptEventArgs(accept, tsnode, tsnodecoord, optype, verifyacceptmode.PassOnly));
		}

		private void BI_OK_Click(object sender, EventArgs e)
		{
			Send_Info_Stakeout_ButtonEvent(true);
		}

		private void BI_Cancel_Click(object sender, EventArgs e)
		{
			Send_Info_Stakeout_ButtonEvent(false);
		}
	}

	/// <summary>
	/// The layout and the error lines shared by Info_Stakeout and Info_SurfNav.
	/// </summary>
	internal static class InfoParts
	{
		public static void Build(Control panel, string name, out AALabel status, out AALabel h, out AALabel v, EventHandler ok, EventHandler cancel)
		{
			panel.SuspendLayout();
			panel.Name = name;
			panel.BackColor = System.Drawing.Color.FromArgb(128, 155, 188);
			status = new AALabel();
			h = new AALabel();
			v = new AALabel();
			status.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			status.Bounds = new System.Drawing.Rectangle(4, 4, 222, 28);
			h.Bounds = new System.Drawing.Rectangle(4, 36, 222, 22);
			v.Bounds = new System.Drawing.Rectangle(4, 60, 222, 22);
			panel.Controls.Add(status);
			panel.Controls.Add(h);
			panel.Controls.Add(v);
			Button bc = FormParts.AddButton(panel, "BI_Cancel", AATools.GetTrText("_gl_Reject", "Reject"), DialogResult.None, new System.Drawing.Rectangle(4, 88, 108, 34));
			Button bo = FormParts.AddButton(panel, "BI_OK", AATools.GetTrText("_gl_Accept", "Accept"), DialogResult.None, new System.Drawing.Rectangle(118, 88, 108, 34));
			bc.Click += cancel;
			bo.Click += ok;
			panel.Size = new System.Drawing.Size(230, 126);
			panel.ResumeLayout(false);
		}

		/// <summary>
		/// The status line and the horizontal and vertical error against the limit, e.g.
		/// "H 0.013 / 0.050 m"; without vertical checking the vertical line is left empty.
		/// </summary>
		public static void Show(StakeoutAcceptEventArgs e, double hlimit, double vlimit, AALabel status, AALabel h, AALabel v)
		{
			bool good = e.h_ok && (!e.usevert || e.v_ok);
			status.Text = AATools.GetTrText(good ? "_StakeStatGood" : "_StakeStatBad", good ? "In tolerance" : "Out of tolerance");
			h.Text = "H " + e.h_err.ToString("F3", NumberFormatInfo.InvariantInfo) + " / " + hlimit.ToString("F3", NumberFormatInfo.InvariantInfo) + e.unitsuffix;
			v.Text = e.usevert ? "V " + e.v_err.ToString("F3", NumberFormatInfo.InvariantInfo) + " / " + vlimit.ToString("F3", NumberFormatInfo.InvariantInfo) + e.unitsuffix : "";
		}
	}
}
