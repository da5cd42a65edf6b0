/*
 * Builds the start-up panel with New Project, Open Recent, Open... and Exit buttons, a logo and a
 * version label. Every button routes its click through but_main_Click to ProcessButtonClick from
 * Picker_BasicParent, told apart by ButtonFunction 1, 2, 3, and 0 for Exit. The parameterized
 * constructor fills in the logo and version text and disables Open Recent when nothing is recent.
 * Clicking the logo switches on traffic logging.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using penmapcore.net;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// Start-up picker: new project, recent project, open project or exit.
	/// </summary>
	public class Picker_StartUp : Picker_BasicParent
	{
        private GalsaNor.SOL_O_RoundRectButton but_new;
        private GalsaNor.SOL_O_RoundRectButton but_recent;
        private GalsaNor.SOL_O_RoundRectButton but_open;
        private GalsaNor.SOL_Decal decal_logo;
        private GalsaNor.AALabel label1;
        private GalsaNor.AALabel label_ver;
        private GalsaNor.SOL_O_RoundRectButton but_exit;
        private IContainer components;

		public Picker_StartUp()
		{
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
		}
        public Picker_StartUp(PickerBasic_EventHandler Desthandler, Int32 topRef, Int32 bottomRef)
            : base(Desthandler, topRef, bottomRef)
        {
            // Required for Windows Form Designer support.
            //
            InitializeComponent();
            but_exit.ClickSuppress = true;
            decal_logo.image = global.ButtonIconStore.GetImageFromNameIfAvailable("#D_LOGOBIG");
            this.label_ver.Text = international.GetString("aa_Vercolon") + global.pmdnver;
           
            // With zero recent entries there is nothing to offer, so Open Recent is greyed out.
            if (global.recentlist.Count < 1)
            {
                this.but_recent.Enabled = false;
            }
        }

		
        private void but_main_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(sender, e); 
        }

        private void decal_logo_Click(object sender, EventArgs e)
        {
            // Both logging flags are switched on together, and nothing here switches them off, so
            // repeated clicks only show the message again.
            global.TSdiag = true;
            global.GPSdiag = true;
            MessageBox.Show("Logging of Totalstation and GNSS traffic enabled.", "Logging traffic", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
       }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.but_new = new GalsaNor.SOL_O_RoundRectButton();
            this.but_recent = new GalsaNor.SOL_O_RoundRectButton();
            this.but_open = new GalsaNor.SOL_O_RoundRectButton();
            this.decal_logo = new GalsaNor.SOL_Decal();
            this.label1 = new GalsaNor.AALabel(this.components);
            this.label_ver = new GalsaNor.AALabel(this.components);
            this.but_exit = new GalsaNor.SOL_O_RoundRectButton();
            this.SuspendLayout();
            // 
            // but_new
            // 
            this.but_new.BackColor = System.Drawing.Color.Gainsboro;
            this.but_new.ButtonFunction = 1;
            this.but_new.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_new.ForeColor = System.Drawing.Color.Black;
            this.but_new.Location = new System.Drawing.Point(11, 5);
            this.but_new.Name = "but_new";
            this.but_new.SculptBold = true;
            this.but_new.Sculpted = true;
            this.but_new.SculptLength = 16;
            this.but_new.ShowFocus = false;
            this.but_new.Size = new System.Drawing.Size(200, 36);
            this.but_new.TabIndex = 0;
            this.but_new.Text = "New Project";
            this.but_new.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_recent
            // 
            this.but_recent.BackColor = System.Drawing.Color.Gainsboro;
            this.but_recent.ButtonFunction = 2;
            this.but_recent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_recent.ForeColor = System.Drawing.Color.Black;
            this.but_recent.Location = new System.Drawing.Point(11, 46);
            this.but_recent.Name = "but_recent";
            this.but_recent.SculptBold = true;
            this.but_recent.Sculpted = true;
            this.but_recent.SculptLength = 16;
            this.but_recent.ShowFocus = false;
            this.but_recent.Size = new System.Drawing.Size(200, 36);
            this.but_recent.TabIndex = 1;
            this.but_recent.Text = "Open Recent";
            this.but_recent.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_open
            // 
            this.but_open.BackColor = System.Drawing.Color.Gainsboro;
            this.but_open.ButtonFunction = 3;
            this.but_open.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_open.ForeColor = System.Drawing.Color.Black;
            this.but_open.Location = new System.Drawing.Point(11, 87);
            this.but_open.Name = "but_open";
            this.but_open.SculptBold = true;
            this.but_open.Sculpted = true;
            this.but_open.SculptLength = 16;
            this.but_open.ShowFocus = false;
            this.but_open.Size = new System.Drawing.Size(200, 36);
            this.but_open.TabIndex = 2;
            this.but_open.Text = "Open...";
            this.but_open.Click += new System.EventHandler(this.but_main_Click);
            // 
            // decal_logo
            // 
            this.decal_logo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.decal_logo.imageMaskColor = System.Drawing.Color.Transparent;
            this.decal_logo.Location = new System.Drawing.Point(7, 139);
            this.decal_logo.Name = "decal_logo";
            this.decal_logo.Size = new System.Drawing.Size(48, 48);
            this.decal_logo.TabIndex = 3;
            this.decal_logo.Click += new System.EventHandler(this.decal_logo_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(54, 139);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 24);
            this.label1.Text = "Penmap";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label_ver
            // 
            this.label_ver.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label_ver.ForeColor = System.Drawing.Color.Black;
            this.label_ver.Location = new System.Drawing.Point(54, 167);
            this.label_ver.Name = "label_ver";
            this.label_ver.Size = new System.Drawing.Size(90, 20);
            this.label_ver.Text = "Ver. 7.0.0.0";
            this.label_ver.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // but_exit
            // 
            this.but_exit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.but_exit.ButtonFunction = 0;
            this.but_exit.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_exit.ForeColor = System.Drawing.Color.White;
            this.but_exit.Location = new System.Drawing.Point(146, 145);
            this.but_exit.Name = "but_exit";
            this.but_exit.Sculpted = true;
            this.but_exit.SculptLength = 8;
            this.but_exit.Size = new System.Drawing.Size(65, 36);
            this.but_exit.TabIndex = 9;
            this.but_exit.Text = "Exit";
            this.but_exit.Click += new System.EventHandler(this.but_main_Click);
            // 
            // Picker_StartUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.Controls.Add(this.but_exit);
            this.Controls.Add(this.label_ver);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.decal_logo);
            this.Controls.Add(this.but_open);
            this.Controls.Add(this.but_recent);
            this.Controls.Add(this.but_new);
            this.Name = "Picker_StartUp";
            this.Size = new System.Drawing.Size(222, 216);
            this.ResumeLayout(false);

		}
		#endregion


	}
}
