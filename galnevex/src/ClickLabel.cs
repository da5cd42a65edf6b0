/*
 * Draws the control's Text itself rather than through a child label. OnPaintBackground fills the
 * whole client area with BackColor, then OnPaint measures the string and hands that size to
 * drawtext, which places and draws it. Both paint steps do nothing once the control is disposed or
 * SOL_global.InShutdown is set.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaNor;


namespace galnevex
{
	public class ClickLabel : System.Windows.Forms.Control
	{
		#region fields
		private System.ComponentModel.Container components = null;
		private ContentAlignment textalign = ContentAlignment.TopLeft;
		#endregion

		#region properties
		/// <summary>
		/// Only read while painting, so a new value shows at the next repaint. Only TopRight and
		/// TopCenter move the text; every other alignment draws at the left edge.
		/// </summary>
		public ContentAlignment TextAlign
		{
			get { return textalign; }
			set{textalign = value;}
		}
		#endregion	

		#region Constructor
		public ClickLabel()
		{
			this.InitializeComponent();
		}
		#endregion

		#region private functions

		private void drawtext(Graphics g,SizeF textsize)
		{
			if (this.Text.Length < 1)
				return;
	
			float xpos = 1;
			float ypos = 1;

			float txstr = 2;
			float txstrheight = 2;

			float lbwidth = base.Width; 
			
			// Text wider than the control is given the control's width as its layout box, so the
			// string is kept inside the control.
			txstr = textsize.Width;
			if (txstr > lbwidth)
				txstr = lbwidth;

			txstrheight = textsize.Height;
			
			// Vertical centring applies to every alignment, the Top ones included: a height of 20
			// with text 14 high gives a ypos of 3.
			ypos = (base.Height - txstrheight)/2;

			Brush b=null;
			// With a width of 100 and text 40 wide, TopCenter gives an x of 30, TopRight gives 60,
			// and any other alignment gives 1.
			switch (this.textalign)
			{

				case ContentAlignment.TopRight:
					xpos = base.Width - txstr;
				break;
				case ContentAlignment.TopCenter:
					xpos = (base.Width - txstr)/2;
				break;
				default:
					xpos = 1;
				break;
			}


			RectangleF r = new RectangleF(xpos  ,ypos,txstr,txstrheight);

			// A disabled control draws its text in silver instead of ForeColor.
			if (this.Enabled)
				b = new SolidBrush(this.ForeColor);
			else
				b = new SolidBrush(Color.Silver);

			g.DrawString(this.Text,this.Font,b,r);
						
		}

		#endregion

		#region overrides
		protected override void OnPaint(PaintEventArgs pe)
		{
			if (base.IsDisposed || SOL_global.InShutdown)
				return;

			SizeF textsize = pe.Graphics.MeasureString(this.Text,Font);

			drawtext(pe.Graphics, textsize);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (base.IsDisposed || SOL_global.InShutdown)
				return;
			Brush b = new SolidBrush(this.BackColor);
			Rectangle r = new Rectangle(0,0,this.Width,this.Height);
			e.Graphics.FillRectangle(b,r);
		}
		#endregion

		#region dispose/components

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
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
