/*
 * Collects an export template's name, an encoding choice and a file type in a small dialog, then
 * hands them back through public fields when the OK menu item is pressed. The constructor fills
 * two list buttons and attaches two handlers to a global popup text-box event source. Those
 * handlers drop the form's TopMost while a popup is open and restore it afterwards. Both menu
 * handlers call ClearSubscription before setting DialogResult, which detaches the handlers and
 * disposes the input panel.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using GalsaNor;
using System.IO;

namespace galnevex
{
    public class Form_ExpTemplate : GalsaNor.AAForm
    {
        public Form_ExpTemplate()
        {
            
            this.InitializeComponent();
            this.SuspendLayout();
            // This comes after InitializeComponent so the translated title replaces the designer's
            // fixed text.
            textBox_name.poptitle = GalsaNor.AATools.GetTrText("_messx222");

           
            
            // The popped handler disables this panel, so it has to exist before the handlers are
            // attached below.
            inputPanel1 = new InputPanel(components);





            #region Event subscriptions
            // Both handlers attach to a global event source that outlives this form, so
            // ClearSubscription must run before the dialog closes. Otherwise the source keeps the
            // form alive and raises events into it.
            penmapcore.net.global.intface.TextBoxPoppedEvent += new penmapcore.net.intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);
            penmapcore.net.global.intface.PoppedBoxEndedEvent += new penmapcore.net.intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);
            #endregion
            LB_exptype.Items.Add(AATools.GetTrText("_ExTyp1"));
            LB_exptype.Items.Add(AATools.GetTrText("_ExTyp2"));
            LB_filetype.Items.Add("*.CSV");
            LB_filetype.Items.Add("*.TSV");
            LB_filetype.Items.Add("*.TXT");


            // Both lists are preselected, so the stored indices are never -1.
            LB_exptype.SelectedIndex = 0;
            LB_filetype.SelectedIndex = 0;

            this.ResumeLayout();

        }

        private InputPanel inputPanel1;
        /// <summary>
        /// These three fields are set only in menuItem1_Click, before the empty-name check. After
        /// Cancel they keep their defaults, or values from an OK attempt that a blank name refused.
        /// </summary>
        public int encodemodeindex;
        public int ftypeindex;
        public String tname = "";

        #region Event handlers

        /// <summary>
        /// TopMost is set inside its own try, so Show and BringToFront still run and put the form
        /// back in front even if that assignment throws.
        /// </summary>
        void intface_PoppedBoxEndedEvent(object sender, EventArgs fe)
        {
            try
            {
                // The popup has ended, so the form takes back its TopMost place over the on-screen
                // keyboard.
                this.TopMost = true;
            }
            catch { }

            this.Show();
            this.BringToFront();
        }


        /// <summary>
        /// Each step has its own try, so a failure while changing TopMost does not stop the input
        /// panel from being disabled.
        /// </summary>
        void intface_TextBoxPoppedEvent(object sender, EventArgs fe)
        {
            try
            {
                // While the popped text box is open, this form gives up TopMost and moves back so
                // the popup can show in front of it.
                this.TopMost = false;
                this.SendToBack();
            }
            catch { }
            try
            {
                this.inputPanel1.Enabled = false;
            }
            catch { }
        }
        #endregion

        #region Event cleanup

        /// <summary>
        /// Event removal matches by target and method, so the new delegate instances detach the
        /// handlers the constructor added. The panel is disposed at the end, and the OK handler's
        /// early return skips this call, so it runs once, as the dialog closes.
        /// </summary>
        private void ClearSubscription()
        {
            try
            {
                penmapcore.net.global.intface.TextBoxPoppedEvent -= new penmapcore.net.intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);
            }
            catch { }
            try
            {
                penmapcore.net.global.intface.PoppedBoxEndedEvent -= new penmapcore.net.intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);
            }
            catch { }

            this.inputPanel1.Enabled = false;
            inputPanel1.Dispose();
        }

        #endregion

        

        #region other methods

		/// <summary>
		/// As a field initializer this runs before the constructor body; a translation of "None"
		/// would give "[None]".
		/// </summary>
		public string nonestring = '[' + GalsaNor.AATools.GetTrText("_gl_None") + ']';

		#endregion

        #region Designerish stuff

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private GalsaNor.AALabel LL_exptype;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private GalsaNor.SOL_ListButton LB_exptype;
        private GalsaNor.SOL_ListButton LB_filetype;
        private GalsaNor.AALabel LL_filetype;
        private penmapcore.net.TextBoxPop textBox_name;
        private GalsaNor.AALabel LL_name;

        #endregion

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // encodemodeindex is 0 or 1, in the order the items were added. ftypeindex is 0 for
            // CSV, 1 for TSV and 2 for TXT.
            encodemodeindex = LB_exptype.SelectedIndex;
            ftypeindex = LB_filetype.SelectedIndex;
            tname = textBox_name.Text;
            // Only an exact empty string is refused. A name of spaces passes. The early return
            // leaves the subscriptions in place because the dialog stays open.
            if (tname == "")
            {
                MessageBox.Show(AATools.GetTrText("_messBx052"));
                return;
            }
            #region subscription and cleanup
            ClearSubscription();
            #endregion
            // Setting DialogResult on a modal form closes it and makes ShowDialog return this
            // value.
            DialogResult = DialogResult.OK;

        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Cancel detaches the handlers as well, so every path that closes the dialog leaves no
            // handlers on the global source.
            ClearSubscription();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The container holds every control created with this.components in InitializeComponent,
        /// and inputPanel1 as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is false, so the two menu items are the only way to close the dialog, and
        /// both go through ClearSubscription.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.LL_exptype = new GalsaNor.AALabel(this.components);
            this.LB_exptype = new GalsaNor.SOL_ListButton(this.components);
            this.LB_filetype = new GalsaNor.SOL_ListButton(this.components);
            this.LL_filetype = new GalsaNor.AALabel(this.components);
            this.textBox_name = new penmapcore.net.TextBoxPop(this.components);
            this.LL_name = new GalsaNor.AALabel(this.components);
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Cancel";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // LL_exptype
            // 
            this.LL_exptype.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_exptype.Location = new System.Drawing.Point(1, 39);
            this.LL_exptype.Name = "LL_exptype";
            this.LL_exptype.Size = new System.Drawing.Size(76, 18);
            this.LL_exptype.Text = "Encoding:";
            this.LL_exptype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LB_exptype
            // 
            this.LB_exptype.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LB_exptype.BackColor = System.Drawing.Color.Gainsboro;
            this.LB_exptype.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.LB_exptype.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LB_exptype.ForeColor = System.Drawing.Color.Black;
            this.LB_exptype.Location = new System.Drawing.Point(79, 39);
            this.LB_exptype.Name = "LB_exptype";
            this.LB_exptype.SculptBold = true;
            this.LB_exptype.Sculpted = true;
            this.LB_exptype.SculptLength = 12;
            this.LB_exptype.Size = new System.Drawing.Size(157, 32);
            this.LB_exptype.TabIndex = 1;
            // 
            // LB_filetype
            // 
            this.LB_filetype.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LB_filetype.BackColor = System.Drawing.Color.Gainsboro;
            this.LB_filetype.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.LB_filetype.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LB_filetype.ForeColor = System.Drawing.Color.Black;
            this.LB_filetype.Location = new System.Drawing.Point(79, 76);
            this.LB_filetype.Name = "LB_filetype";
            this.LB_filetype.SculptBold = true;
            this.LB_filetype.Sculpted = true;
            this.LB_filetype.SculptLength = 12;
            this.LB_filetype.Size = new System.Drawing.Size(157, 32);
            this.LB_filetype.TabIndex = 3;
            // 
            // LL_filetype
            // 
            this.LL_filetype.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_filetype.Location = new System.Drawing.Point(1, 76);
            this.LL_filetype.Name = "LL_filetype";
            this.LL_filetype.Size = new System.Drawing.Size(76, 18);
            this.LL_filetype.Text = "File type:";
            this.LL_filetype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_name
            // 
            this.textBox_name.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox_name.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox_name.Location = new System.Drawing.Point(58, 6);
            this.textBox_name.Name = "textBox_name";
            this.textBox_name.poptitle = "Template name";
            this.textBox_name.Size = new System.Drawing.Size(178, 28);
            this.textBox_name.TabIndex = 14;
            // 
            // LL_name
            // 
            this.LL_name.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_name.Location = new System.Drawing.Point(1, 6);
            this.LL_name.Name = "LL_name";
            this.LL_name.Size = new System.Drawing.Size(55, 18);
            this.LL_name.Text = "Name:";
            this.LL_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Form_ExpTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.ClientSize = new System.Drawing.Size(240, 188);
            this.ControlBox = false;
            this.Controls.Add(this.LL_name);
            this.Controls.Add(this.textBox_name);
            this.Controls.Add(this.LB_filetype);
            this.Controls.Add(this.LL_filetype);
            this.Controls.Add(this.LB_exptype);
            this.Controls.Add(this.LL_exptype);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form_ExpTemplate";
            this.Text = "Export Template";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
