namespace galnevex
{
    partial class Picker_Measure
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LL_Distance = new System.Windows.Forms.Label();
            this.LL_Bearing = new System.Windows.Forms.Label();
            this.LL_DistanceVal = new System.Windows.Forms.Label();
            this.LL_BearingVal = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LL_Distance
            // 
            this.LL_Distance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LL_Distance.ForeColor = System.Drawing.Color.White;
            this.LL_Distance.Location = new System.Drawing.Point(10, 4);
            this.LL_Distance.Name = "LL_Distance";
            this.LL_Distance.Size = new System.Drawing.Size(80, 23);
            this.LL_Distance.Text = "Distance:";
            // 
            // LL_Bearing
            // 
            this.LL_Bearing.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LL_Bearing.ForeColor = System.Drawing.Color.White;
            this.LL_Bearing.Location = new System.Drawing.Point(10, 26);
            this.LL_Bearing.Name = "LL_Bearing";
            this.LL_Bearing.Size = new System.Drawing.Size(80, 23);
            this.LL_Bearing.Text = "Bearing:";
            // 
            // LL_DistanceVal
            // 
            this.LL_DistanceVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LL_DistanceVal.ForeColor = System.Drawing.Color.White;
            this.LL_DistanceVal.Location = new System.Drawing.Point(90, 4);
            this.LL_DistanceVal.Name = "LL_DistanceVal";
            this.LL_DistanceVal.Size = new System.Drawing.Size(80, 23);
            this.LL_DistanceVal.Text = "?";
            this.LL_DistanceVal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LL_BearingVal
            // 
            this.LL_BearingVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LL_BearingVal.ForeColor = System.Drawing.Color.White;
            this.LL_BearingVal.Location = new System.Drawing.Point(90, 26);
            this.LL_BearingVal.Name = "LL_BearingVal";
            this.LL_BearingVal.Size = new System.Drawing.Size(80, 23);
            this.LL_BearingVal.Text = "?";
            this.LL_BearingVal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Picker_Measure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.ClientSize = new System.Drawing.Size(180, 50);
            this.ControlBox = false;
            this.Controls.Add(this.LL_BearingVal);
            this.Controls.Add(this.LL_DistanceVal);
            this.Controls.Add(this.LL_Bearing);
            this.Controls.Add(this.LL_Distance);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "Picker_Measure";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

    
        private System.Windows.Forms.Label LL_Distance;
        private System.Windows.Forms.Label LL_Bearing;
        private System.Windows.Forms.Label LL_DistanceVal;
        private System.Windows.Forms.Label LL_BearingVal;
    }
}
