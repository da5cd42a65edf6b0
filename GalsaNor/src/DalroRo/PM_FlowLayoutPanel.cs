/*
 * A Panel that places its visible child controls left to right in rows. Rows wrap by a width test
 * against the parent, or against the panel itself when it has no parent. Layout runs on every
 * paint, whenever TileMargin changes, and after RemoveItems, and only while LayoutStyle is
 * FlowLayout. AddItem and RemoveItems use Invoke to move onto the control's thread when
 * InvokeRequired is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalroRo
{
	public class PM_FlowLayoutPanel : Panel
	{
        private System.ComponentModel.IContainer components;
        private int tilemargin;
        /// <summary>
        /// Twice the margin: the gap between neighbouring controls and between rows. The TileMargin
        /// setter keeps it in step.
        /// </summary>
        private int tilemargin2 = 0;
        private LayoutStyle myLayoutStyle = LayoutStyle.FlowLayout;

        public PM_FlowLayoutPanel()
        {
            InitializeComponent();
        }

        public LayoutStyle LayoutStyle
        {
            get { return (myLayoutStyle); }
            set { myLayoutStyle = value; }
        }

        public int TileMargin
        {
            get
            {
                return (tilemargin);
            }
            set
            {
                tilemargin = value;
                tilemargin2 = 2 * tilemargin;
                // Lays out again at once, so the new margin applies without waiting for a paint.
                DoLayout();
            }
        }

        public void AddItem(Control control)
        {
            if (InvokeRequired)
            {
                var d = new AddItem_Callback(AddItem);
                try
                {
                    // Any failure of the marshalled call is swallowed, and the control is then
                    // simply not added.
                    Invoke(d, new object[] { control });
                }
                catch
                {
                    // if no window handle available exit
                }
            }
            else
            {
                // No layout runs here; the new control is positioned on the next paint.
                this.Controls.Add(control);
                return;
            }

        }	

        public void RemoveItems()
        {
            if (InvokeRequired)
            {
                var d = new RemoveItems_Callback(RemoveItems);
                try
                {
                    Invoke(d);
                }
                catch
                {
                    // if no window handle available exit
                }
            }
            else
            {
                this.Controls.Clear();
                DoLayout();
                return;
            }
        }

        #region "Component Designer generated code"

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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void OnPaint(  PaintEventArgs e)
        {
            // Positions are recomputed before the base paint, so they reflect the current margin
            // and child list.
            DoLayout();
            base.OnPaint(e);
        }

        private void DoLayout()
        {
            if (this.LayoutStyle == LayoutStyle.FlowLayout)
            {
            int x = tilemargin; 
            int y = tilemargin;
            int maxheight = 0;
            int maxwidth = 0;
            int parentwidth;
            // AutoScrollPosition reads back as negative offsets, so adding it shifts children by
            // the scrolled distance. The negated value is written back at the end to keep the
            // scroll position.
            Point scroll = this.AutoScrollPosition;
                if(this.Parent != null) parentwidth = this.Parent.Width ;
                else parentwidth = this.Width ;

            foreach (Control c in Controls)
            {	if(c.Visible)
                {
                c.Top = y + scroll.Y;
                c.Left = x + scroll.X;
                if(c.Height > maxheight) maxheight = c.Height;
                if(c.Width > maxwidth) maxwidth= c.Width ;
                // The test runs after placing each control. With margin 5, a parent 200 wide and
                // controls 50 wide, x goes 5, 65, 125; at 125, 125 + 50 + 10 + 50 = 235 >= 200, so
                // the next control starts a new row at x = 5. maxwidth is never reset, so it holds
                // the widest control seen so far.
                if(x + c.Width + tilemargin2 + maxwidth >= parentwidth)
                { 
                    // Each row steps by its own tallest control.
                    y = y + maxheight + tilemargin2;
                    maxheight = 0;
                    x = tilemargin;
                }     
                else x = x + c.Width  +tilemargin2;
                }
            }
            this.AutoScrollPosition = new Point(-scroll.X, -scroll.Y);
            }    
        }

        private delegate void AddItem_Callback(Control control);

        private delegate void RemoveItems_Callback();
}
}
