/*
 * Shows a walk's closing error as dX and dY figures with a good or bad face icon, then reports the
 * user's Accept or Discard choice to a handler. The constructor builds the controls, adds the
 * handler and loads the button icons. SetData must run before the panel is shown to replace the
 * designer's placeholder texts "Actual" and "Limit". Both buttons go through
 * Send_Info_WalkClose_ButtonEvent, which sends the accept flag and the current right-angle
 * checkbox state in a new WalkAcceptEventArgs.
 */
namespace galnevex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using penmapcore.net;

    using GalsaNor;

    public class Info_WalkClose : SOL_ModalSelector
    {
        /// <summary>
        /// The receiver gets this panel as sender and event args carrying the accept flag and the
        /// right-angle choice.
        /// </summary>
        public delegate void Info_WalkClose_ButtonEventHandler(object sender, WalkAcceptEventArgs e);

        /// <summary>
        /// Stays null until a handler is added; the constructor adds the one it is given.
        /// </summary>
        private Info_WalkClose_ButtonEventHandler buttonEventHandler;

        /// <summary>
        /// The accessors are Synchronized, so they lock on this instance and concurrent add and
        /// remove calls cannot lose a subscriber.
        /// </summary>
        public virtual event
            Info_WalkClose_ButtonEventHandler
            Info_WalkClose_ButtonEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.buttonEventHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.buttonEventHandler -= value;
            }
        }

        /// <summary>
        /// Filled from the global store in the constructor and used again by SetData for the face
        /// icons.
        /// </summary>
        private buttonIconStore BIS;

        private IContainer components;

        private SOL_Decal DL_Status;
        private AALabel LL_Status;
        private SOL_O_RoundRectButtonCol BI_OK;
        private SOL_O_RoundRectButtonCol BI_Cancel;
        private AALabel LL_DY_Value;
        private AALabel LL_DX_Value;
        private AACheckBox CX_Rightangles;

        public Info_WalkClose(Info_WalkClose_ButtonEventHandler desthandler,
                              int topRef, int bottomRef, float scaler)
        {
            // Must run first, because it creates BI_OK and BI_Cancel, whose images are set below.
            this.InitializeComponent();

            // Added with +=, so further subscribers added through the event are called as well.
            this.buttonEventHandler += desthandler;
            topref = topRef;
            bottomref = bottomRef;

            BIS = penmapcore.net.global.ButtonIconStore;
            BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
            BI_Cancel.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
        }

        /// <summary>
        /// The x and y errors are scaled into small display units according to the global distance
        /// unit. For example, in feet an x_err of 0.25 becomes 3 and shows as "dX = 3 in.", and in
        /// any other unit 0.034 becomes 3.4 and shows as "dX = 3 cm".
        /// </summary>
        public void SetData(WalkAcceptEventArgs e)
        {
            LL_Status.Text = AATools.GetTrText("_Wlk_mess14");
            // The checkbox is reset to checked on every call, so an earlier user choice is not
            // kept.
            CX_Rightangles.Checked = true;

            double dx = 0;
            double dy = 0;
            string units = "";
            double high = 1;
            distunittype du = penmapcore.net.global.distanceunit;
            switch (du)
            {
                // Both feet modes show inches and use a face threshold of 3.
                case distunittype.feet:
                case distunittype.feet_inchAr:
                    dx = e.x_err * 12;
                    dy = e.y_err * 12;
                    units = "in.";
                    high = 3;
                    break;
                // Every other unit is shown in cm and uses a face threshold of 1.
                default:
                    dx = e.x_err * 100;
                    dy = e.y_err * 100;
                    units = "cm";
                    high = 1.0;
                    break;
            }

            // F0 rounds to a whole number, so 2.6 shows as "3"; a negative error keeps its minus
            // sign.
            LL_DX_Value.Text = "dX = " + dx.ToString("F0") + " " + units;
            LL_DY_Value.Text = "dY = " + dy.ToString("F0") + " " + units;

            // e.tot_err is compared as received, without the ×12 or ×100 scaling. Only a value
            // strictly below the threshold gets the good face; an equal value gets the bad one.
            if (e.tot_err < high)
                DL_Status.image = BIS.GetImageFromNameIfAvailable("#FACEGOOD");
            else
                DL_Status.image = BIS.GetImageFromNameIfAvailable("#FACEBAD");
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public virtual void Send_Info_WalkClose_ButtonEvent(bool accept)
        {
            if (buttonEventHandler != null)
            {
                buttonEventHandler(this, new WalkAcceptEventArgs(accept, CX_Rightangles.Checked));
            }
        }

        private void BI_OK_Click(object sender, EventArgs e)
        {
            // Accept sends true.
            Send_Info_WalkClose_ButtonEvent(true);
        }

        private void BI_Cancel_Click(object sender, EventArgs e)
        {
            // Discard sends false.
            Send_Info_WalkClose_ButtonEvent(false);
        }

        // ================================================================================
        //
        //      Designer code
        //
        //      Unlikely to want to go in here
        //
        // ================================================================================



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        // ================================================================================

        protected override void Dispose(bool disposing)
        {
            // The container owns the labels and checkbox that were created with this.components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Required designer variable.
        /// </summary>

        // ================================================================================

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        // ================================================================================

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DL_Status = new GalsaNor.SOL_Decal();
            this.LL_Status = new GalsaNor.AALabel(this.components);
            this.BI_OK = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.BI_Cancel = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.LL_DY_Value = new GalsaNor.AALabel(this.components);
            this.LL_DX_Value = new GalsaNor.AALabel(this.components);
            this.CX_Rightangles = new GalsaNor.AACheckBox(this.components);
            this.SuspendLayout();
            // 
            // DL_Status
            // 
            this.DL_Status.BackColor = System.Drawing.Color.FromArgb(128, 155, 188);
            this.DL_Status.ForeColor = System.Drawing.Color.Black;
            this.DL_Status.Location = new System.Drawing.Point(43, 42);
            this.DL_Status.Name = "DL_Status";
            this.DL_Status.Size = new System.Drawing.Size(40, 40);
            this.DL_Status.TabIndex = 0;
            // 
            // LL_Status
            // 
            this.LL_Status.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LL_Status.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LL_Status.ForeColor = System.Drawing.Color.Black;
            this.LL_Status.Location = new System.Drawing.Point(4, 4);
            this.LL_Status.Name = "LL_Status";
            this.LL_Status.Size = new System.Drawing.Size(222, 28);
            this.LL_Status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BI_OK
            // 
            this.BI_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BI_OK.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.BI_OK.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.BI_OK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BI_OK.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_OK.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.BI_OK.Location = new System.Drawing.Point(4, 121);
            this.BI_OK.Name = "BI_OK";
            this.BI_OK.Size = new System.Drawing.Size(108, 40);
            this.BI_OK.TabIndex = 55;
            this.BI_OK.Text = "Accept";
            this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
            // 
            // BI_Cancel
            // 
            this.BI_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BI_Cancel.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.BI_Cancel.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_Cancel.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.BI_Cancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BI_Cancel.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_Cancel.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.BI_Cancel.Location = new System.Drawing.Point(118, 121);
            this.BI_Cancel.Name = "BI_Cancel";
            this.BI_Cancel.Size = new System.Drawing.Size(108, 40);
            this.BI_Cancel.TabIndex = 54;
            this.BI_Cancel.Text = "Discard";
            this.BI_Cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
            // 
            // LL_DY_Value
            // 
            this.LL_DY_Value.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LL_DY_Value.ForeColor = System.Drawing.Color.Black;
            this.LL_DY_Value.Location = new System.Drawing.Point(92, 63);
            this.LL_DY_Value.Name = "LL_DY_Value";
            this.LL_DY_Value.Size = new System.Drawing.Size(134, 24);
            this.LL_DY_Value.Text = "Limit";
            // 
            // LL_DX_Value
            // 
            this.LL_DX_Value.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LL_DX_Value.ForeColor = System.Drawing.Color.Black;
            this.LL_DX_Value.Location = new System.Drawing.Point(92, 37);
            this.LL_DX_Value.Name = "LL_DX_Value";
            this.LL_DX_Value.Size = new System.Drawing.Size(134, 24);
            this.LL_DX_Value.Text = "Actual";
            // 
            // CX_Rightangles
            // 
            this.CX_Rightangles.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CX_Rightangles.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.CX_Rightangles.Location = new System.Drawing.Point(20, 91);
            this.CX_Rightangles.Name = "CX_Rightangles";
            this.CX_Rightangles.Size = new System.Drawing.Size(190, 24);
            this.CX_Rightangles.TabIndex = 57;
            this.CX_Rightangles.Text = "Preserve right angles";
            // 
            // Info_WalkClose
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(128, 155, 188);
            this.Controls.Add(this.CX_Rightangles);
            this.Controls.Add(this.LL_DY_Value);
            this.Controls.Add(this.LL_DX_Value);
            this.Controls.Add(this.BI_OK);
            this.Controls.Add(this.BI_Cancel);
            this.Controls.Add(this.LL_Status);
            this.Controls.Add(this.DL_Status);
            this.Name = "Info_WalkClose";
            this.Size = new System.Drawing.Size(230, 168);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
