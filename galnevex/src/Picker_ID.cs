/*
 * Builds the identify-tools picker: a header button and four tool buttons in a row, all of whose
 * clicks go to the base ProcessButtonClick. The full constructor sets up each button through
 * SetButtons.
 */
using System;
using System.Drawing;
using System.Windows.Forms ;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// Picker for the identify tools.
	/// </summary>
	public class Picker_ID : Picker_BasicParent
	{

		public Picker_ID()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		public Picker_ID(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef) : base(Desthandler, topRef, bottomRef)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Skipped by the parameterless constructor, so controls built that way keep only their
			// designer settings.
			SetButtons( true );
		}
		
		/// <summary>
		/// The header takes translated text keyed by its own full name and stays enabled whatever
		/// the argument. The four tool buttons get empty text, indices 1 to 4, and the given
		/// enabled state.
		/// </summary>
		protected void SetButtons( bool enabled )
		{
			SetOneButton( label1, 	AATools.GetTrText( AATools.GetFullName(label1)), 	
				"#PK_CLOSE", 	0, true);
			SetOneButton( Button1,	"", 								"#ID_NODE", 		1, enabled);
			SetOneButton( Button2,	"", 								"#ID_GFX", 			2, enabled);
			SetOneButton( Button3,	"", 								"#ID_MEASURE",		3, enabled);
			SetOneButton( Button4,	"", 								"#ID_ORTHOGONAL",	4, enabled);
		}
		
		void Button_Click(object sender, System.EventArgs e)
		{
			ProcessButtonClick( sender, e );
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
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
			this.Button1 = new GalsaNor.SOL_O_PlainButton();
			this.Button2 = new GalsaNor.SOL_O_PlainButton();
			this.Button3 = new GalsaNor.SOL_O_PlainButton();
			this.Button4 = new GalsaNor.SOL_O_PlainButton();
			this.label1 = new GalsaNor.SOL_O_PlainButton();
			this.SuspendLayout();
			// 
			// Button1
			// 
			this.Button1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button1.Edge_Color = System.Drawing.Color.Gray;
			this.Button1.Edges_Horiz = true;
			this.Button1.Edges_Vert = true;
			this.Button1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button1.ForeColor = System.Drawing.Color.White;
			this.Button1.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button1.Location = new System.Drawing.Point(0, 28);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(58, 66);
			this.Button1.TabIndex = 17;
			this.Button1.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button2
			// 
			this.Button2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button2.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button2.Edge_Color = System.Drawing.Color.Gray;
			this.Button2.Edges_Horiz = true;
			this.Button2.Edges_Vert = true;
			this.Button2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button2.ForeColor = System.Drawing.Color.White;
			this.Button2.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button2.Location = new System.Drawing.Point(58, 28);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(58, 66);
			this.Button2.TabIndex = 18;
			this.Button2.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button3
			// 
			this.Button3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button3.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button3.Edge_Color = System.Drawing.Color.Gray;
			this.Button3.Edges_Horiz = true;
			this.Button3.Edges_Vert = true;
			this.Button3.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button3.ForeColor = System.Drawing.Color.White;
			this.Button3.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button3.Location = new System.Drawing.Point(116, 28);
			this.Button3.Name = "Button3";
			this.Button3.Size = new System.Drawing.Size(58, 66);
			this.Button3.TabIndex = 19;
			this.Button3.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button4
			// 
			this.Button4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button4.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button4.Edge_Color = System.Drawing.Color.Gray;
			this.Button4.Edges_Horiz = true;
			this.Button4.Edges_Vert = true;
			this.Button4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button4.ForeColor = System.Drawing.Color.White;
			this.Button4.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Button4.Location = new System.Drawing.Point(174, 28);
			this.Button4.Name = "Button4";
			this.Button4.Size = new System.Drawing.Size(58, 66);
			this.Button4.TabIndex = 20;
			this.Button4.Click += new System.EventHandler(this.Button_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.label1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.label1.ContentMargin = ((byte)(8));
			this.label1.Edge_Color = System.Drawing.Color.Gray;
			this.label1.Edges_Horiz = true;
			this.label1.Edges_Vert = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 28);
			this.label1.TabIndex = 42;
			this.label1.Text = "Export";
			this.label1.Click += new System.EventHandler(this.Button_Click);
			// 
			// Picker_ID
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.Button1);
			this.Name = "Picker_ID";
			this.Size = new System.Drawing.Size(232, 94);
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private GalsaNor.SOL_O_PlainButton Button1;
		private GalsaNor.SOL_O_PlainButton Button2;
		private GalsaNor.SOL_O_PlainButton Button3;
		private GalsaNor.SOL_O_PlainButton Button4;
		/// <summary>
		/// A plain button rather than a label, so clicks on the header also reach Button_Click.
		/// </summary>
		private GalsaNor.SOL_O_PlainButton label1;
	}
}
