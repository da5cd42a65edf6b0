namespace galnevex
{
    partial class GFXPickerArea
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.Button12 = new GalsaNor.SOL_O_PlainButton();
            this.Button11 = new GalsaNor.SOL_O_PlainButton();
            this.Button8 = new GalsaNor.SOL_O_PlainButton();
            this.Button7 = new GalsaNor.SOL_O_PlainButton();
            this.Button6 = new GalsaNor.SOL_O_PlainButton();
            this.Button5 = new GalsaNor.SOL_O_PlainButton();
            this.Button4 = new GalsaNor.SOL_O_PlainButton();
            this.Button3 = new GalsaNor.SOL_O_PlainButton();
            this.label1 = new GalsaNor.SOL_O_PlainButton();
            this.SuspendLayout();
            // 
            // Button12
            // 
            this.Button12.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button12.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button12.Edge_Color = System.Drawing.Color.Gray;
            this.Button12.Edges_Horiz = true;
            this.Button12.Edges_Vert = true;
            this.Button12.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button12.ForeColor = System.Drawing.Color.White;
            this.Button12.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button12.Location = new System.Drawing.Point( 162, 94 );
            this.Button12.Name = "Button12";
            this.Button12.Size = new System.Drawing.Size( 54, 66 );
            this.Button12.TabIndex = 19;
            this.Button12.Click += new System.EventHandler( this.Button_Click );
            // 
            // Button11
            // 
            this.Button11.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button11.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button11.Edge_Color = System.Drawing.Color.Gray;
            this.Button11.Edges_Horiz = true;
            this.Button11.Edges_Vert = true;
            this.Button11.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button11.ForeColor = System.Drawing.Color.White;
            this.Button11.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button11.Location = new System.Drawing.Point( 162, 28 );
            this.Button11.Name = "Button11";
            this.Button11.Size = new System.Drawing.Size( 54, 66 );
            this.Button11.TabIndex = 18;
            this.Button11.Click += new System.EventHandler( this.Button_Click );
            // 
            // Button8
            // 
            this.Button8.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button8.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button8.Edge_Color = System.Drawing.Color.Gray;
            this.Button8.Edges_Horiz = true;
            this.Button8.Edges_Vert = true;
            this.Button8.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button8.ForeColor = System.Drawing.Color.White;
            this.Button8.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button8.Location = new System.Drawing.Point( 108, 94 );
            this.Button8.Name = "Button8";
            this.Button8.Size = new System.Drawing.Size( 54, 66 );
            this.Button8.TabIndex = 17;
            this.Button8.Click += new System.EventHandler( this.Button_Click );
            // 
            // Button7
            // 
            this.Button7.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button7.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button7.Edge_Color = System.Drawing.Color.Gray;
            this.Button7.Edges_Horiz = true;
            this.Button7.Edges_Vert = true;
            this.Button7.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button7.ForeColor = System.Drawing.Color.White;
            this.Button7.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button7.Location = new System.Drawing.Point( 54, 94 );
            this.Button7.Name = "Button7";
            this.Button7.Size = new System.Drawing.Size( 54, 66 );
            this.Button7.TabIndex = 16;
            this.Button7.Click += new System.EventHandler( this.Button_Click );
            // 
            // Button6
            // 
            this.Button6.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button6.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button6.Edge_Color = System.Drawing.Color.Gray;
            this.Button6.Edges_Horiz = true;
            this.Button6.Edges_Vert = true;
            this.Button6.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button6.ForeColor = System.Drawing.Color.White;
            this.Button6.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button6.Location = new System.Drawing.Point( 0, 94 );
            this.Button6.Name = "Button6";
            this.Button6.Size = new System.Drawing.Size( 54, 66 );
            this.Button6.TabIndex = 15;
            this.Button6.Click += new System.EventHandler( this.Button_Click );
            // 
            // Button5
            // 
            this.Button5.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button5.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button5.Edge_Color = System.Drawing.Color.Gray;
            this.Button5.Edges_Horiz = true;
            this.Button5.Edges_Vert = true;
            this.Button5.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button5.ForeColor = System.Drawing.Color.White;
            this.Button5.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button5.Location = new System.Drawing.Point( 108, 28 );
            this.Button5.Name = "Button5";
            this.Button5.Size = new System.Drawing.Size( 54, 66 );
            this.Button5.TabIndex = 14;
            this.Button5.Click += new System.EventHandler( this.Button_Click );
            // 
            // Button4
            // 
            this.Button4.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button4.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button4.Edge_Color = System.Drawing.Color.Gray;
            this.Button4.Edges_Horiz = true;
            this.Button4.Edges_Vert = true;
            this.Button4.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button4.ForeColor = System.Drawing.Color.White;
            this.Button4.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button4.Location = new System.Drawing.Point( 54, 28 );
            this.Button4.Name = "Button4";
            this.Button4.Size = new System.Drawing.Size( 54, 66 );
            this.Button4.TabIndex = 13;
            this.Button4.Click += new System.EventHandler( this.Button_Click );
            // 
            // Button3
            // 
            this.Button3.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Button3.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Button3.Edge_Color = System.Drawing.Color.Gray;
            this.Button3.Edges_Horiz = true;
            this.Button3.Edges_Vert = true;
            this.Button3.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.Button3.ForeColor = System.Drawing.Color.White;
            this.Button3.imageMaskColor = System.Drawing.Color.FromArgb( 127, 127, 127 );
            this.Button3.Location = new System.Drawing.Point( 0, 28 );
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size( 54, 66 );
            this.Button3.TabIndex = 12;
            this.Button3.Click += new System.EventHandler( this.Button_Click );
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.label1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.label1.ContentMargin = ( (byte)( 8 ) );
            this.label1.Edge_Color = System.Drawing.Color.Gray;
            this.label1.Edges_Horiz = true;
            this.label1.Edges_Vert = true;
            this.label1.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Regular );
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.imageMaskColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.label1.Location = new System.Drawing.Point( 0, 0 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 216, 28 );
            this.label1.TabIndex = 41;
            this.label1.Text = "Select Graphic Element";
            this.label1.Click += new System.EventHandler( this.Button_Click );
            // 
            // GFXPickerArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb( 61, 61, 61 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.Button12 );
            this.Controls.Add( this.Button11 );
            this.Controls.Add( this.Button8 );
            this.Controls.Add( this.Button7 );
            this.Controls.Add( this.Button6 );
            this.Controls.Add( this.Button5 );
            this.Controls.Add( this.Button4 );
            this.Controls.Add( this.Button3 );
            this.Name = "GFXPickerArea";
            this.Size = new System.Drawing.Size( 216, 160 );
            this.ResumeLayout( false );

        }

        private GalsaNor.SOL_O_PlainButton Button12;
        private GalsaNor.SOL_O_PlainButton Button11;
        private GalsaNor.SOL_O_PlainButton Button8;
        private GalsaNor.SOL_O_PlainButton Button7;
        private GalsaNor.SOL_O_PlainButton Button6;
        private GalsaNor.SOL_O_PlainButton Button5;
        private GalsaNor.SOL_O_PlainButton Button4;
        private GalsaNor.SOL_O_PlainButton Button3;
        private GalsaNor.SOL_O_PlainButton label1;
    }
}
