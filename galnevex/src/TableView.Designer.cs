 #region Using directives    

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion
namespace galnevex {
/// <summary>
/// A Settings Style control that simulates a table (with extensions): list of labelfields that can be singled out, grouped and sectioned.
/// The classic sequence would be: 
/// 1. create the TableView: TableView tv = new TableView()
/// 2. attach items (and sections) to it
/// 3. place the control anywhere on your Form.
/// </summary>
[System.ComponentModel.DesignTimeVisible(true)]
public class TableView : Panel
{
    #region Data Members   
        // TableView
        public System.Collections.ArrayList Items = new System.Collections.ArrayList();


        private System.ComponentModel.IContainer components = null;
        private int vscrollWidth = 13;
        private Graphics gg;
        private Font itemFont = new Font("Tahoma", 9, FontStyle.Bold);
        private Font subitemFont = new Font("Tahoma", 9, FontStyle.Regular);
        private Color separatorColor = Color.DarkGray;
        private Color elementBackColor = Color.White;
        private int itemHeight;

    #endregion

    #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public TableView()
        {
            InitializeComponent();
            Tag = "TableView";

            this.AutoScroll = true;

            gg = this.CreateGraphics();
            SizeF sf = gg.MeasureString("X", this.itemFont);  
            itemHeight = (int)(sf.Height + 8);

            this.vscrollWidth = 16;
            gg.Dispose();


        }
    #endregion

    #region Public interface

    /// <summary>
        /// Get/Set the font used for the Item (primary) field.
        /// </summary>
        public Font FontItem
        {
            get { return this.itemFont; }
            set
            {
                this.itemFont = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Get/Set the font used for the subItem (secondary) field.
        /// </summary>
        public Font FontSubItem
        {
            get { return this.subitemFont; }
            set { this.subitemFont = value; this.Invalidate(); }
        }

        /// <summary>
        /// Get/Set the colours used for the cell separator lines.
        /// </summary>
        public Color SeparatorColor
        {
            get { return this.separatorColor; }
            set { this.separatorColor = value; this.Invalidate(); }
        }

        /// <summary>
        /// Get/Set the colours used for the back of the cells.
        /// </summary>
        public Color ElementBackColor
        {
            get { return this.elementBackColor; }
            set { this.elementBackColor = value; this.Invalidate(); }
        }

    #endregion

    #region Palette code paint handler(s)

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }//galnevex.TableView.OnPaint()

    #endregion

    #region TableView Management

        public int AddSection(string section)
        {

            int y = 0;
            int itemFrame = 2 + this.itemHeight + 2;
            int top = 0, bottom, lastbottom = 0;

            if (Items.Count > 0)
            {
                //Find the last item
                ItemEntry pi;
                pi = (ItemEntry)Items[Items.Count - 1];
                lastbottom = pi.Bottom + 1;
            }
            top = lastbottom;
            bottom = top + itemFrame;


            ItemEntry pis = new ItemEntry("#SECTION#", section, top, bottom);


            int addedAs = Items.Add(pis);
            ItemEntry pix = (ItemEntry)Items[addedAs];

            Panel pan = new Panel();
            Label lembos = new Label();
            pan.Controls.Add(lembos);
            pan.BackColor = this.separatorColor;
            pan.Location = new System.Drawing.Point(0, top);
            pan.Name = "panel";
            pan.Size = new System.Drawing.Size(this.Width - this.vscrollWidth, itemFrame);

            //Label item     
            y = 2;
            lembos.BackColor = this.separatorColor;
            lembos.ForeColor = this.elementBackColor;
            lembos.Font = itemFont;
            lembos.Location = new System.Drawing.Point(0, y);
            lembos.TextAlign = ContentAlignment.TopLeft;
            lembos.Name = "label1";
            lembos.Size = new System.Drawing.Size(pan.Width, this.itemHeight);
            lembos.Text = section;
            this.Controls.Add(pan);


            return addedAs;

        }//galnevex.TableView.AddSection()


        public int AddItem(string item, string subitem)
        {
            int y = 0;
            int itemFrame = 2 + this.itemHeight + 2 + this.itemHeight + 3;
            int top = 0, bottom, lastbottom = 0;

            if (Items.Count > 0)
            {
                //Find the last item
                ItemEntry pi;
                pi = (ItemEntry)Items[Items.Count - 1];
                lastbottom = pi.Bottom + 1;
            }
            top = lastbottom;
            bottom = top + itemFrame;


            ItemEntry pis = new ItemEntry(item, subitem, top, bottom);


            int addedAs = Items.Add(pis);
            ItemEntry pix = (ItemEntry)Items[addedAs];

            Panel pan = new Panel();
            PictureBox pb = new PictureBox();
            Label lembos1 = new Label();
            Label lembos2 = new Label();
            pan.Controls.Add(pb);
            pan.Controls.Add(lembos2);
            pan.Controls.Add(lembos1);
            pan.BackColor = this.elementBackColor;
            pan.Location = new System.Drawing.Point(0, top);
            pan.Name = "panel";
            pan.Size = new System.Drawing.Size(this.Width - this.vscrollWidth, itemFrame);

            //Label item     
            y = 2;
            lembos1.BackColor = this.elementBackColor;
            lembos1.Font = itemFont;
            lembos1.Location = new System.Drawing.Point(0, y);
            lembos1.Name = "label1";
            lembos1.Size = new System.Drawing.Size(pan.Width, this.itemHeight);
            lembos1.Text = item;

            y += itemHeight + 2;
            //Label subitem
            lembos2.BackColor = this.elementBackColor;
            lembos2.Font = subitemFont;
            lembos2.Location = new System.Drawing.Point(0, y);
            lembos2.Name = "label2";
            lembos2.Size = new System.Drawing.Size(pan.Width, this.itemHeight);
            lembos2.Text = subitem;

            y += itemHeight + 2;
            pb.BackColor = this.separatorColor;
            pb.Location = new System.Drawing.Point(0, y);
            pb.Name = "pictureBox";
            pb.Size = new System.Drawing.Size(pan.Width, 1);

            this.Controls.Add(pan);


            return addedAs;

        }//galnevex.TableView.AddItem()

        private void TableView_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();
            foreach (Control ctl in this.Controls)
            {
                ctl.Size = new System.Drawing.Size(this.Width - this.vscrollWidth, ctl.Height);
                foreach (Control lich in ctl.Controls)
                {
                    lich.Size = new System.Drawing.Size(ctl.Width, lich.Height);
                }
            }
            this.Invalidate();

            this.ResumeLayout();
        }
    #endregion

    #region Utility
        //Looks for a vertical scrollbar among the child controls to get its width
        int GetVerticalScrollBarWidth(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is VScrollBar)
                {
                    return control.Width;
                }
            }

            return 14; //assumption if the scrollbar is not found
        }//galnevex.TableView.GetVerticalScrollBarWidth()

        #endregion



    /// <summary>
    /// Help Dispose().
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
          components.Dispose();
        base.Dispose(disposing);
    }//galnevex.TableView.Dispose()
    #region Generated Method

    private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TableView
            // 
            this.Resize += new System.EventHandler(this.TableView_Resize);
            this.ResumeLayout(false);


        }//galnevex.TableView.InitializeComponent()




    #endregion

    #region TableView nested structs

        /// <summary>
        /// List of items to display in the TableView.
        /// </summary>
        public struct ItemEntry
        {
            public string Item; //Data String
            public string SubItem; //Data String
            public int Top; //Render Location -> Top;
            public int Bottom; //Render Location -> Bottom;
            public int Index; //Render Location -> Index

            public
            ItemEntry(
                string item,
                string subitem,
                int top,
                int bottom)
            {
                this.Item = item;
                this.SubItem = subitem;
                this.Top = top;
                this.Bottom = bottom;
                this.Index = -1;
            }//galnevex.TableView.ItemEntry.ctor()
        }//galnevex.TableView.ItemEntry

        #endregion

} // galnevex.TableView:Panel
} // galnevex
