using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalsaNor
{
	///<summary>
	///Base class for all popup type selectors
	///Most have the same basic methods, so share some common shell code
	///<para></para>
	///Requires: MouseDown, Paint, PaintBackground, plus the constructors and dispose
	///</summary>
	
	[DesignTimeVisible(false)]
	public class ROOT_Selector : AAUserControl
	{
		#region " Base setup "
		private bool listmode = false;
		private IContainer components = null;

		#endregion

		#region " Constructors "

		/// <summary>
		/// Basic constructor
		/// </summary>
		public ROOT_Selector()
		{
			InitializeComponent();
		}
		#endregion

		#region " support methods "
		#region " first measure the text to work out the sizes for if it is needed"

		/// <summary>
		/// Returns 0,0 for an empty string or when measuring fails.
		/// </summary>
		protected SizeF measuretext(string thetext)
		{
			Graphics g = this.CreateGraphics();
			if(thetext.Length > 0)
			{
				try
				{
					SizeF t = g.MeasureString(thetext, this.Font);
					return t;
				}
				catch
				{}
			}
			return new SizeF(0,0);
		}
		#endregion

		#region " find the base panel for its properties "

		/// <summary>
		/// Walks up the ancestors and returns the nearest one tagged as the main panel, or null if
		/// there is none.
		/// </summary>
		protected SOL_MainPanel BaseDrawPanel
		{
			get
			{
				Control check = this;		// start at this selector, work back to parent
				while(check.Parent != null)
				{
					if((string)check.Parent.Tag == "SOL_MAINPANEL")
					{
						return (SOL_MainPanel)check.Parent;
					}
					check = check.Parent;
				}
				return null;
			}
		}
		#endregion

        #endregion

        #region " Properties"
		///<summary>This allows this class to draw a border for a list</summary>
		protected bool ListMode
		{
			set{listmode = value;}
		}
		#endregion
		#region " public visible/hide methods so outside program can show and hide"
		///<summary>
		///This presents the control
		///</summary>
		public virtual void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			// Adding the selector to the main panel lets it overlay sibling controls. BringToFront
			// places it at the top of the z-order.
			MainPanel.Controls.Add(this);
			this.Show();
			// this replaces some code which was doing the same thing - seems popups in some cases need to be forced to top
			this.BringToFront();
		}
		#endregion
		#region " Can't guarantee owner can Dispose this control, surely he never would?"
		///<summary>
		///This method allows the control to uncouple from and send events back to the 
		///owner - it may have coupled itself to save interface coding by the user
		///</summary>
		public virtual void UncoupleAsRequired()
		{}
		///<summary>
		///This method releases two controls which are not yet disposed, but must be
		///</summary>
		public virtual void Finish()
		{
            // Set first, so OnPaint stops reacting while teardown is in progress.
            finishing = true;
            //catch all
            try
            {
                UncoupleAsRequired();
            }
            catch { }
			// Capture is released on the children and on the selector itself, so the mouse goes
			// back to other controls once the popup is gone.
			foreach(Control c in this.Controls)
			{
				c.Capture = false;
			}
			Capture = false;
			try
			{HideMe();}
			catch
			{}
			// Each step is guarded on its own so that a failure does not stop the later steps.
			// Removal from the parent happens before Dispose.
			try
			{
                this.Parent.Controls.Remove(this);
			}
			catch
			{}
			try
			{
				this.Dispose();
			}
			catch
			{}
		}
		/// <summary>
		/// Hiding alone does not release capture, so capture is cleared explicitly.
		/// </summary>
		public virtual void HideMe()
		{
			Hide();
			Capture = false;
		}
		#endregion
		#region mouse events - at least basic implementation with clear outside event
		protected bool clicked = false;
        ///<summary>A press or release a child passes on, in this selector's coordinates</summary>
        internal void CapturedMouse(MouseEventArgs e, bool down)
        {
            if (down) OnMouseDown(e); else OnMouseUp(e);
        }
        ///<summary>Mouse down event - the important one for popup selectors</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            clicked = false;
            if ((e.X >= 0) || (e.X < this.Width) || (e.Y >= 0) || (e.Y < this.Height))
            {
                clicked = true;
            }
        }

        ///<summary>Paint event - mainly used to force an initial capture event on the selector itself</summary>
        private bool paintcapturedone = false;
        bool finishing = false;
        protected override void OnPaint(PaintEventArgs e)
        {
            if (base.IsDisposed || SOL_global.InShutdown)
            { return; }
            if (finishing == true)
            { return; }
        // The first time paint happens, it forces the routine to capture it and subsequent events.

        if (paintcapturedone == false && Parent != null)
            {
                paintcapturedone = true;
                // Only a paint in its parent counts (SOL_List draws its page before it is added). A
                // capture taken before (constructor, Present) may have been released since by the
                // control whose click opened the selector: take it afresh.
                Capture = false;
                Capture = true;
                return;
            }
        }
        ///<summary>Background drawing - usual guff for a popup - a frame, not visible to user otherwise
        ///<para></para>
        ///For other versions - lists etc - this can be overridden</summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (base.IsDisposed || SOL_global.InShutdown)
            { return; }
            Graphics g = e.Graphics;
            // List mode draws a white body with a one-pixel black border. Otherwise a sculpted
            // frame is drawn.
            if (listmode == true)
            {
                g.Clear(Color.White);
                Pen myr = new Pen(Color.Black);
                g.DrawRectangle(myr, 0, 0, this.Width - 1, this.Height - 1);
                myr.Dispose();
                return;
            }
            g.Clear(this.BackColor);
            // Bevel three pixels deep: bottom and right edges are darkened by 25, 12 and 6 from
            // outer to inner, and top and left edges are lightened by 50, 25 and 12. Width-1 and
            // Height-1 are the last pixel column and row.
            Pen mypen = new Pen(CommonColor.Darken(this.BackColor, 25));
            g.DrawLine(mypen, 0, this.Height - 1, this.Width - 1, this.Height - 1);
            g.DrawLine(mypen, this.Width - 1, this.Height - 1, this.Width - 1, 0);
            mypen.Color = CommonColor.Darken(this.BackColor, 12);
            g.DrawLine(mypen, 1, this.Height - 2, this.Width - 2, this.Height - 2);
            g.DrawLine(mypen, this.Width - 2, this.Height - 2, this.Width - 2, 1);
            mypen.Color = CommonColor.Darken(this.BackColor, 6);
            g.DrawLine(mypen, 2, this.Height - 3, this.Width - 3, this.Height - 3);
            g.DrawLine(mypen, this.Width - 3, this.Height - 3, this.Width - 3, 2);
            mypen.Color = CommonColor.Lighten(this.BackColor, 50);
            g.DrawLine(mypen, 0, this.Height - 1, 0, 0);
            g.DrawLine(mypen, 0, 0, this.Width - 1, 0);
            mypen.Color = CommonColor.Lighten(this.BackColor, 25);
            g.DrawLine(mypen, 1, this.Height - 2, 1, 1);
            g.DrawLine(mypen, 1, 1, this.Width - 2, 1);
            mypen.Color = CommonColor.Lighten(this.BackColor, 12);
            g.DrawLine(mypen, 2, this.Height - 3, 2, 2);
            g.DrawLine(mypen, 2, 2, this.Width - 3, 2);
            mypen.Dispose();
        }
        #endregion
		#region "Component Designer generated code"
		
		//NOTE: The following procedure is required by the Component Designer
		//It can be modified using the Component Designer.  Do not modify it
		//using the code editor.
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// ROOT_popupUC
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ROOT_popupUC";
			this.Size = new System.Drawing.Size(60, 60);
			this.ResumeLayout(false);

		}

        #endregion
        #region " Dispose stuff "
        ///<summary>
        ///Demanded by the Microsoft template
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
