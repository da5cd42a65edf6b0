/*
 * Builds the imaging factory lazily and keeps one copy for all callers. It also defines a modal
 * panel that reports a hidden-point check. The caller builds the panel with a handler and passes a
 * result to SetData. Accept or Discard then raises the event back to that handler with the accept
 * flag and the mode stored by SetData.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GalsaNor;
using DalroRo;
using penmapcore.net;
using System.Runtime.ExceptionServices;

using Microsoft.Drawing;


namespace Microsoft.Drawing
{
    public static class ImagingFactory
    {
        /// <summary>
        /// Shared by every caller of GetImaging. It stays null until the first call creates it.
        /// </summary>
        private static IImagingFactory factory;

        /// <summary>
        /// Creates the imaging factory on the first call and returns the cached instance from then
        /// on. Every drawing call in these displays goes through this instance.
        /// </summary>
        public static IImagingFactory GetImaging()
        {
            // Later calls skip creation and return the instance built on the first call.
            if (factory == null)
            {
                factory = new ImagingFactoryStandIn();
            }
            return factory;
        }
    }
}


namespace galnevex
{
    /// <summary>
    /// Modal panel that shows the hidden-point error against its limit. It raises one event when
    /// the user chooses Accept or Discard.
    /// </summary>
    public class Info_HiddenPoint : GalsaNor.SOL_ModalSelector
    {
        /// <summary>
        /// The handler receives a HiddenPointAcceptEventArgs built from the accept flag and the
        /// stored mode only. The error and limit fields used by SetData are not filled in that
        /// event.
        /// </summary>
        public delegate void Info_HiddenPoint_ButtonEventHandler(object sender, HiddenPointAcceptEventArgs e);
        /// <summary>
        /// desthandler is subscribed for the life of the panel. The button icons come from the
        /// shared icon store, so that store must be available before the panel is built.
        /// </summary>
        public Info_HiddenPoint(Info_HiddenPoint_ButtonEventHandler desthandler, int topRef, int bottomRef, float scaler)
        {
            InitializeComponent();
            this.Info_HiddenPoint_ButtonEvent += new Info_HiddenPoint_ButtonEventHandler(desthandler);
            topref = topRef;
            bottomref = bottomRef;
            // The store is kept because SetData fetches the good and bad status icons from it on
            // every call.
            BIS = @global.ButtonIconStore;
            BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
            BI_Cancel.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
        }

        /// <summary>
        /// This icon store is read by the constructor for button images and by SetData for status
        /// decals.
        /// </summary>
        private buttonIconStore BIS;
        /// <summary>
        /// Written only by SetData and read by Send_Info_HiddenPoint_ButtonEvent to tag the
        /// outgoing event.
        /// </summary>
        private HiddenPointMode optype;

        private System.ComponentModel.IContainer components;
        private GalsaNor.SOL_Decal DL_H_Status;
        private GalsaNor.AALabel LL_Status;
        private GalsaNor.SOL_O_RoundRectButtonCol BI_OK;
        private GalsaNor.SOL_O_RoundRectButtonCol BI_Cancel;
        private GalsaNor.AALabel LL_H_Error;
        private GalsaNor.AALabel LL_H_Actual;
        private GalsaNor.AALabel LL_H_Limit;
        private GalsaNor.AALabel LL_H_LimitValue;
        private GalsaNor.AALabel LL_H_ActualValue;
        private GalsaNor.AALabel LL_V_LimitValue;
        private GalsaNor.AALabel LL_V_ActualValue;
        private GalsaNor.AALabel LL_V_Limit;
        private GalsaNor.AALabel LL_V_Actual;
        private GalsaNor.AALabel LL_V_Error;
        private GalsaNor.SOL_Decal DL_V_Status;

        /// <summary>
        /// Fills the panel from a result. In Dualpoint mode the overall status is good only when
        /// both checks pass. Any other mode shows just the P1-P2 row and hides the second row.
        /// Values use invariant F3 formatting, so 1.23456 displays as "1.235" plus the unit suffix,
        /// with a dot whatever the device culture.
        /// </summary>
        public void SetData(HiddenPointAcceptEventArgs e)
        {
            optype = e.OpType;
            // Dualpoint fills both rows. Singlepoint and any other mode fall through to the
            // one-row branch.
            switch (optype)
            {
                case HiddenPointMode.Dualpoint:
                    if (e.p1p2_ok && e.p2p3_ok)
                    {
                        LL_Status.Text = AATools.GetTrText("_StakeStatGood");
                    }
                    else
                    {
                        LL_Status.Text = AATools.GetTrText("_StakeStatBad");
                    }
                    // Each row's decal reflects only its own check. For example, if p1p2_ok is
                    // true and p2p3_ok is false, the status text reads bad, the top decal shows
                    // good and the bottom decal shows bad.
                    DL_H_Status.image = BIS.GetImageFromNameIfAvailable(e.p1p2_ok ? "#AS_GOOD" : "#AS_BAD");
                    LL_H_ActualValue.Text = e.p1p2_err.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + e.unitsuffix;
                    LL_H_LimitValue.Text = e.limit.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + e.unitsuffix;
                    DL_V_Status.image = BIS.GetImageFromNameIfAvailable(e.p2p3_ok ? "#AS_GOOD" : "#AS_BAD");
                    LL_V_ActualValue.Text = e.p2p3_err.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + e.unitsuffix;
                    // Both rows compare against the same e.limit value.
                    LL_V_LimitValue.Text = e.limit.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + e.unitsuffix;
                    break;

                case HiddenPointMode.Singlepoint:
                // An unrecognised mode is treated as single-point, so only the first row is
                // filled.
                default:
                    if (e.p1p2_ok)
                    {
                        LL_Status.Text = AATools.GetTrText("_StakeStatGood");
                    }
                    else
                    {
                        LL_Status.Text = AATools.GetTrText("_StakeStatBad");
                    }
                    DL_H_Status.image = BIS.GetImageFromNameIfAvailable(e.p1p2_ok ? "#AS_GOOD" : "#AS_BAD");
                    LL_H_ActualValue.Text = e.p1p2_err.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + e.unitsuffix;
                    LL_H_LimitValue.Text = e.limit.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + e.unitsuffix;
                    // No code in this class sets these rows visible again. A Dualpoint result
                    // passed to the same panel after a single-point one fills the second row's
                    // values, but the row stays hidden.
                    LL_V_Error.Visible = false;
                    DL_V_Status.Visible = false;
                    LL_V_Actual.Visible = false;
                    LL_V_ActualValue.Visible = false;
                    LL_V_Limit.Visible = false;
                    LL_V_LimitValue.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Subscribers are added in the constructor. Each Accept or Discard click calls every
        /// subscriber once.
        /// </summary>
        public virtual event Info_HiddenPoint_ButtonEventHandler Info_HiddenPoint_ButtonEvent;

        /// <summary>
        /// The event carries only accept and the mode kept from the last SetData. If SetData was
        /// never called, optype keeps its default value.
        /// </summary>
        public virtual void Send_Info_HiddenPoint_ButtonEvent(bool accept)
        {
            // Copy to a temporary variable to be thread-safe. 
            Info_HiddenPoint_ButtonEventHandler myevent = Info_HiddenPoint_ButtonEvent;

            // With no subscribers, a button click has no effect.
            if (myevent != null)
                myevent(this, new HiddenPointAcceptEventArgs(accept, optype));

        }

        #region control handlers

        /// <summary>
        /// Accept raises the event with accept = true.
        /// </summary>
        private void BI_OK_Click(object sender, EventArgs e)
        {
            Send_Info_HiddenPoint_ButtonEvent(true);
        }

        /// <summary>
        /// Discard raises the event with accept = false.
        /// </summary>
        private void BI_Cancel_Click(object sender, EventArgs e)
        {
            Send_Info_HiddenPoint_ButtonEvent(false);
        }

        #endregion

        /// <summary>
        /// Releases the labels registered in components. The decals and buttons are released
        /// through the Controls collection by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Only the controls constructed with this.components are registered in that
                // container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed layout for a 230x210 panel at 96 DPI. It is rescaled by DPI, and the second-row
        /// controls sit at y 101 to 156.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DL_H_Status = new GalsaNor.SOL_Decal();
            this.LL_Status = new GalsaNor.AALabel(this.components);
            this.BI_OK = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.BI_Cancel = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.LL_H_Error = new GalsaNor.AALabel(this.components);
            this.LL_H_Actual = new GalsaNor.AALabel(this.components);
            this.LL_H_Limit = new GalsaNor.AALabel(this.components);
            this.LL_H_LimitValue = new GalsaNor.AALabel(this.components);
            this.LL_H_ActualValue = new GalsaNor.AALabel(this.components);
            this.LL_V_LimitValue = new GalsaNor.AALabel(this.components);
            this.LL_V_ActualValue = new GalsaNor.AALabel(this.components);
            this.LL_V_Limit = new GalsaNor.AALabel(this.components);
            this.LL_V_Actual = new GalsaNor.AALabel(this.components);
            this.LL_V_Error = new GalsaNor.AALabel(this.components);
            this.DL_V_Status = new GalsaNor.SOL_Decal();
            this.SuspendLayout();
            // 
            // DL_H_Status
            // 
            this.DL_H_Status.BackColor = System.Drawing.Color.FromArgb(128, 155, 188);
            this.DL_H_Status.ForeColor = System.Drawing.Color.Black;
            this.DL_H_Status.Location = new System.Drawing.Point(4, 59);
            this.DL_H_Status.Name = "DL_H_Status";
            this.DL_H_Status.Size = new System.Drawing.Size(34, 34);
            this.DL_H_Status.TabIndex = 0;
            // 
            // LL_Status
            // 
            this.LL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LL_Status.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LL_Status.ForeColor = System.Drawing.Color.Black;
            this.LL_Status.Location = new System.Drawing.Point(4, 4);
            this.LL_Status.Name = "LL_Status";
            this.LL_Status.Size = new System.Drawing.Size(222, 28);
            this.LL_Status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BI_OK
            // 
            this.BI_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BI_OK.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.BI_OK.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.BI_OK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BI_OK.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_OK.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.BI_OK.Location = new System.Drawing.Point(4, 163);
            this.BI_OK.Name = "BI_OK";
            this.BI_OK.Size = new System.Drawing.Size(108, 40);
            this.BI_OK.TabIndex = 55;
            this.BI_OK.Text = "Accept";
            this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
            // 
            // BI_Cancel
            // 
            this.BI_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BI_Cancel.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.BI_Cancel.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_Cancel.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.BI_Cancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BI_Cancel.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_Cancel.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.BI_Cancel.Location = new System.Drawing.Point(118, 163);
            this.BI_Cancel.Name = "BI_Cancel";
            this.BI_Cancel.Size = new System.Drawing.Size(108, 40);
            this.BI_Cancel.TabIndex = 54;
            this.BI_Cancel.Text = "Discard";
            this.BI_Cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
            // 
            // LL_H_Error
            // 
            this.LL_H_Error.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_H_Error.ForeColor = System.Drawing.Color.Black;
            this.LL_H_Error.Location = new System.Drawing.Point(44, 38);
            this.LL_H_Error.Name = "LL_H_Error";
            this.LL_H_Error.Size = new System.Drawing.Size(182, 20);
            this.LL_H_Error.Text = "P1-P2 Error";
            // 
            // LL_H_Actual
            // 
            this.LL_H_Actual.ForeColor = System.Drawing.Color.Black;
            this.LL_H_Actual.Location = new System.Drawing.Point(44, 59);
            this.LL_H_Actual.Name = "LL_H_Actual";
            this.LL_H_Actual.Size = new System.Drawing.Size(90, 18);
            this.LL_H_Actual.Text = "Actual";
            // 
            // LL_H_Limit
            // 
            this.LL_H_Limit.ForeColor = System.Drawing.Color.Black;
            this.LL_H_Limit.Location = new System.Drawing.Point(136, 59);
            this.LL_H_Limit.Name = "LL_H_Limit";
            this.LL_H_Limit.Size = new System.Drawing.Size(90, 18);
            this.LL_H_Limit.Text = "Limit";
            // 
            // LL_H_LimitValue
            // 
            this.LL_H_LimitValue.ForeColor = System.Drawing.Color.Black;
            this.LL_H_LimitValue.Location = new System.Drawing.Point(136, 75);
            this.LL_H_LimitValue.Name = "LL_H_LimitValue";
            this.LL_H_LimitValue.Size = new System.Drawing.Size(90, 18);
            this.LL_H_LimitValue.Text = "Limit";
            // 
            // LL_H_ActualValue
            // 
            this.LL_H_ActualValue.ForeColor = System.Drawing.Color.Black;
            this.LL_H_ActualValue.Location = new System.Drawing.Point(44, 75);
            this.LL_H_ActualValue.Name = "LL_H_ActualValue";
            this.LL_H_ActualValue.Size = new System.Drawing.Size(90, 18);
            this.LL_H_ActualValue.Text = "Actual";
            // 
            // LL_V_LimitValue
            // 
            this.LL_V_LimitValue.ForeColor = System.Drawing.Color.Black;
            this.LL_V_LimitValue.Location = new System.Drawing.Point(136, 138);
            this.LL_V_LimitValue.Name = "LL_V_LimitValue";
            this.LL_V_LimitValue.Size = new System.Drawing.Size(90, 18);
            this.LL_V_LimitValue.Text = "Limit";
            // 
            // LL_V_ActualValue
            // 
            this.LL_V_ActualValue.ForeColor = System.Drawing.Color.Black;
            this.LL_V_ActualValue.Location = new System.Drawing.Point(44, 138);
            this.LL_V_ActualValue.Name = "LL_V_ActualValue";
            this.LL_V_ActualValue.Size = new System.Drawing.Size(90, 18);
            this.LL_V_ActualValue.Text = "Actual";
            // 
            // LL_V_Limit
            // 
            this.LL_V_Limit.ForeColor = System.Drawing.Color.Black;
            this.LL_V_Limit.Location = new System.Drawing.Point(136, 122);
            this.LL_V_Limit.Name = "LL_V_Limit";
            this.LL_V_Limit.Size = new System.Drawing.Size(90, 18);
            this.LL_V_Limit.Text = "Limit";
            // 
            // LL_V_Actual
            // 
            this.LL_V_Actual.ForeColor = System.Drawing.Color.Black;
            this.LL_V_Actual.Location = new System.Drawing.Point(44, 122);
            this.LL_V_Actual.Name = "LL_V_Actual";
            this.LL_V_Actual.Size = new System.Drawing.Size(90, 18);
            this.LL_V_Actual.Text = "Actual";
            // 
            // LL_V_Error
            // 
            this.LL_V_Error.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_V_Error.ForeColor = System.Drawing.Color.Black;
            this.LL_V_Error.Location = new System.Drawing.Point(44, 101);
            this.LL_V_Error.Name = "LL_V_Error";
            this.LL_V_Error.Size = new System.Drawing.Size(182, 20);
            this.LL_V_Error.Text = "P2-P3 Error";
            // 
            // DL_V_Status
            // 
            this.DL_V_Status.BackColor = System.Drawing.Color.FromArgb(128, 155, 188);
            this.DL_V_Status.ForeColor = System.Drawing.Color.Black;
            this.DL_V_Status.Location = new System.Drawing.Point(4, 122);
            this.DL_V_Status.Name = "DL_V_Status";
            this.DL_V_Status.Size = new System.Drawing.Size(34, 34);
            this.DL_V_Status.TabIndex = 70;
            // 
            // Info_HiddenPoint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(128, 155, 188);
            this.Controls.Add(this.LL_V_LimitValue);
            this.Controls.Add(this.LL_V_ActualValue);
            this.Controls.Add(this.LL_V_Limit);
            this.Controls.Add(this.LL_V_Actual);
            this.Controls.Add(this.LL_V_Error);
            this.Controls.Add(this.DL_V_Status);
            this.Controls.Add(this.LL_H_LimitValue);
            this.Controls.Add(this.LL_H_ActualValue);
            this.Controls.Add(this.LL_H_Limit);
            this.Controls.Add(this.LL_H_Actual);
            this.Controls.Add(this.LL_H_Error);
            this.Controls.Add(this.BI_OK);
            this.Controls.Add(this.BI_Cancel);
            this.Controls.Add(this.LL_Status);
            this.Controls.Add(this.DL_H_Status);
            this.Name = "Info_HiddenPoint";
            this.Size = new System.Drawing.Size(230, 210);
            this.ResumeLayout(false);
        }

    }

}
