/*
 * Shows a small borderless, always-on-top panel with three distance readouts (chain 1, chain 2,
 * offset), each labelled with a mode suffix. The two-argument constructor centres the panel
 * horizontally over the shell canvas and places it just above a reference y coordinate. UpdateData
 * can be called from any thread: it re-invokes itself on the UI thread, then formats each value in
 * the global distance unit and refreshes the six labels built by InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace galnevex
{
	public class Picker_Orthogonal : GalsaNor.AAForm
	{
		public Picker_Orthogonal()
		{
			this.InitializeComponent ();
       	}
		
		public Picker_Orthogonal(int topRef, int bottomRef)
		{
            this.InitializeComponent();

            // X is half the spare canvas width, e.g. canvas 800 and form 180 gives (800-180)/2 =
            // 310; Y puts the form's bottom edge 4 pixels above topRef. InitializeComponent must
            // run first so Width and Height are set.
            this.Location = new System.Drawing.Point((((System.Windows.Forms.Control)penmapcore.net.global.intface.shellcanvas).Width - this.Width) / 2,
                topRef - this.Height - 4);
        }


        public void UpdateData(penmapcore.net.OrthogonalDisplay data)
        {
            if (this.InvokeRequired) //required by standard windows forms in order to not access the controls from the wrong thread.
            {
                // The delegate re-enters UpdateData on the UI thread, where InvokeRequired is
                // false and the else branch runs.
                UpdateDataCallback d = new UpdateDataCallback(UpdateData);
                try
                {
                    // Any exception from Invoke is swallowed, so that update is dropped silently.
                    this.Invoke(d, new object[] { data });
                }
                catch
                {
                    //do nothing.
                }
            }
            else //code to be executed in the proper thread.
            {
                //chain1
                string chain1Text = "-.---";

                string chain2Text = "-.---";

                string offsetText = "-.---";


                // double.MinValue marks a missing value: the text then stays "-.---" with no unit
                // suffix.
                if (data.chain1 > double.MinValue)
                {

                    if (data.mode == penmapcore.net.OrthoMode.none)
                        chain1Text = "-.---";
                    else

                        penmapcore.net.primitives.DisplayDistance(data.chain1, out chain1Text, penmapcore.net.global.distanceunit);

                    // The unit suffix is appended in none mode too, so the placeholder is shown
                    // with a unit.
                    chain1Text += " " + penmapcore.net.primitives.getunitsShort(penmapcore.net.global.distanceunit);

                }

                //chain2 

                if (data.chain2 > double.MinValue)
                {


                    if (data.mode == penmapcore.net.OrthoMode.none)
                        chain2Text = "-.---";
                    else

                        penmapcore.net.primitives.DisplayDistance(data.chain2, out chain2Text, penmapcore.net.global.distanceunit);

                    chain2Text += " " + penmapcore.net.primitives.getunitsShort(penmapcore.net.global.distanceunit);



                }

                //offset
                if (data.offset > double.MinValue)
                {

                    if (data.mode == penmapcore.net.OrthoMode.none)
                        offsetText = "-.---";
                    else
                        penmapcore.net.primitives.DisplayDistance(data.offset, out offsetText, penmapcore.net.global.distanceunit);

                    offsetText += " " + penmapcore.net.primitives.getunitsShort(penmapcore.net.global.distanceunit);
                }

                //modeText
                string modeText = "";
                // good maps to "G:", big to "B:", and every other mode, none included, to "P:",
                // which matches the designer's default label text.
                switch (data.mode)
                {
                    case penmapcore.net.OrthoMode.good: modeText = "G:"; break;
                    case penmapcore.net.OrthoMode.big: modeText = "B:"; break;
                    default: modeText = "P:"; break;
                }



                // The caption joins the translated "_G_chain" text, the index and the mode suffix,
                // e.g. the translated text plus " 1G:" in good mode.
                this.LL_Chain1.Text = GalsaNor.AATools.GetTrText("_G_chain") + " 1" + modeText;
                this.LL_Chain1Val.Text = chain1Text;

                this.LL_Chain2.Text = GalsaNor.AATools.GetTrText("_G_chain") + " 2" + modeText;
                this.LL_Chain2Val.Text = chain2Text;

                this.LL_Offset.Text = GalsaNor.AATools.GetTrText("_G_offset") + " 3" + modeText;
                this.LL_OffsetVal.Text = offsetText;

                // TopMost and BringToFront are set again on every update, which keeps the panel
                // above the canvas.
                this.TopMost = true;
                this.BringToFront();

            }

        }


        Point lastClick = new Point(0,0);


		/// <summary>
		/// Its signature matches UpdateData, so Invoke can pass the data argument through
		/// unchanged.
		/// </summary>
		delegate void UpdateDataCallback (penmapcore.net.OrthogonalDisplay data);


        #region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label LL_Chain1;
        private System.Windows.Forms.Label LL_Chain1Val;
        private System.Windows.Forms.Label LL_Chain2;
        private System.Windows.Forms.Label LL_Chain2Val;
        private System.Windows.Forms.Label LL_Offset;
        private System.Windows.Forms.Label LL_OffsetVal;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Disposes the designer container only on explicit disposal, and only if one
				// exists.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LL_Chain1 = new System.Windows.Forms.Label();
            this.LL_Chain2 = new System.Windows.Forms.Label();
            this.LL_Chain1Val = new System.Windows.Forms.Label();
            this.LL_Chain2Val = new System.Windows.Forms.Label();
            this.LL_OffsetVal = new System.Windows.Forms.Label();
            this.LL_Offset = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LL_Chain1
            // 
            this.LL_Chain1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LL_Chain1.ForeColor = System.Drawing.Color.White;
            this.LL_Chain1.Location = new System.Drawing.Point(10, 5);
            this.LL_Chain1.Name = "LL_Chain1";
            this.LL_Chain1.Size = new System.Drawing.Size(80, 16);
            this.LL_Chain1.Text = "Chain 1P:";
            // 
            // LL_Chain2
            // 
            this.LL_Chain2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LL_Chain2.ForeColor = System.Drawing.Color.White;
            this.LL_Chain2.Location = new System.Drawing.Point(10, 21);
            this.LL_Chain2.Name = "LL_Chain2";
            this.LL_Chain2.Size = new System.Drawing.Size(80, 16);
            this.LL_Chain2.Text = "Chain 2P:";
            // 
            // LL_Chain1Val
            // 
            this.LL_Chain1Val.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LL_Chain1Val.ForeColor = System.Drawing.Color.White;
            this.LL_Chain1Val.Location = new System.Drawing.Point(90, 5);
            this.LL_Chain1Val.Name = "LL_Chain1Val";
            this.LL_Chain1Val.Size = new System.Drawing.Size(80, 16);
            this.LL_Chain1Val.Text = "?";
            this.LL_Chain1Val.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LL_Chain2Val
            // 
            this.LL_Chain2Val.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LL_Chain2Val.ForeColor = System.Drawing.Color.White;
            this.LL_Chain2Val.Location = new System.Drawing.Point(90, 21);
            this.LL_Chain2Val.Name = "LL_Chain2Val";
            this.LL_Chain2Val.Size = new System.Drawing.Size(80, 16);
            this.LL_Chain2Val.Text = "?";
            this.LL_Chain2Val.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LL_OffsetVal
            // 
            this.LL_OffsetVal.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LL_OffsetVal.ForeColor = System.Drawing.Color.White;
            this.LL_OffsetVal.Location = new System.Drawing.Point(90, 37);
            this.LL_OffsetVal.Name = "LL_OffsetVal";
            this.LL_OffsetVal.Size = new System.Drawing.Size(80, 16);
            this.LL_OffsetVal.Text = "?";
            this.LL_OffsetVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LL_Offset
            // 
            this.LL_Offset.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LL_Offset.ForeColor = System.Drawing.Color.White;
            this.LL_Offset.Location = new System.Drawing.Point(10, 37);
            this.LL_Offset.Name = "LL_Offset";
            this.LL_Offset.Size = new System.Drawing.Size(80, 16);
            this.LL_Offset.Text = "Offset 3P:";
            // 
            // Picker_Orthogonal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.ClientSize = new System.Drawing.Size(180, 56);
            this.ControlBox = false;
            this.Controls.Add(this.LL_OffsetVal);
            this.Controls.Add(this.LL_Offset);
            this.Controls.Add(this.LL_Chain2Val);
            this.Controls.Add(this.LL_Chain2);
            this.Controls.Add(this.LL_Chain1Val);
            this.Controls.Add(this.LL_Chain1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "Picker_Orthogonal";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
		#endregion

	}
}
