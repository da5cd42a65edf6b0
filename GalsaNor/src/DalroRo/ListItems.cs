/*
 * Three owner-drawn list rows, each a Control implementing IExtendedListItem, that set their own
 * colours, font and height in the constructor and paint themselves in OnPaint. The list calls
 * SelectedChanged and PositionChanged on every row. HeaderItem ignores both calls. SimpleItem and
 * SimpleListItem store the selection flag and call Invalidate, so the next paint switches to the
 * system highlight colours. SimpleListItem takes its name, level and section flag from a
 * PM_SectionItems and draws the plus or minus image according to IsCollapsed, which its owner
 * sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalroRo
{
    /// <summary>
    /// A section header row of a PM_SmoothListbox: its title in bold on a dark band.
    /// </summary>
    public class HeaderItem : Control, IExtendedListItem
    {
        public HeaderItem(string title)
        {
            Text = title;
            BackColor = Color.FromArgb(61, 61, 61);
            ForeColor = Color.White;
            Font = new Font("Tahoma", 9F, FontStyle.Bold);
            // The height leaves 4 pixels above and below the text; a font height of 14 gives a row
            // 22 pixels high.
            Height = Font.Height + 8;
        }

        /// <summary>
        /// A header never shows selection, so the call is accepted and ignored.
        /// </summary>
        public void SelectedChanged(bool isSelected)
        {
        }

        public void PositionChanged(int index)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The brush is made anew on each paint and disposed by the using block; the dark band
            // comes from BackColor, which the control paints as its background before OnPaint.
            using (SolidBrush b = new SolidBrush(ForeColor))
            {
                // Centres the text vertically: with Height 22 and font height 14, y is (22 - 14) /
                // 2 = 4; an odd remainder is rounded down by integer division.
                e.Graphics.DrawString(Text, Font, b, 4, (Height - Font.Height) / 2);
            }
        }
    }

    /// <summary>
    /// A row of a PM_SmoothListbox with a text and a smaller text under it; a selected row is
    /// highlighted.
    /// </summary>
    public class SimpleItem : Control, IExtendedListItem
    {
        /// <summary>
        /// The second, smaller line of text, drawn under Text.
        /// </summary>
        private string subitem;
        private bool isselected = false;

        public SimpleItem(string item, string subitem)
        {
            Text = item;
            this.subitem = subitem;
            BackColor = Color.White;
            ForeColor = Color.Black;
            // The height is a fixed 80 pixels whatever the font.
            Height = 80;
        }

        public void SelectedChanged(bool isSelected)
        {
            // Kept for OnPaint; Invalidate makes the row repaint in the new colours.
            isselected = isSelected;
            Invalidate();
        }

        public void PositionChanged(int index)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Clear fills the whole control, replacing the background with the highlight colour
            // when the row is selected.
            g.Clear(isselected ? SystemColors.Highlight : BackColor);
            using (SolidBrush b = new SolidBrush(isselected ? SystemColors.HighlightText : ForeColor))
            using (Font small = new Font(Font.FontFamily, Font.Size * 0.85f))
            using (Pen line = new Pen(Color.LightGray))
            {
                g.DrawString(Text, Font, b, 4, 4);
                // The subitem is indented 8 pixels more than the title and sits 4 pixels below the
                // title's line; the font is 0.85 of the size, so 10 pt becomes 8.5 pt.
                g.DrawString(subitem, small, b, 12, 8 + Font.Height);
                // A separator on the last pixel row; rows run from 0 to Height - 1, so Height
                // itself would fall outside the control.
                g.DrawLine(line, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}

namespace DalroRo.Smooth_ListBox.ListItems
{
    /// <summary>
    /// A row of PM_List: a section (level 1, with a plus or minus image for collapsed or expanded)
    /// or one of its entries (level 2, indented).
    /// </summary>
    public class SimpleListItem : Control, IExtendedListItem
    {
        private PM_SectionItems item;
        private Image plus;
        private Image minus;
        /// <summary>
        /// Starts as collapsed, so a section first shows the plus image.
        /// </summary>
        private bool iscollapsed = true;
        private bool isselected = false;

        public SimpleListItem(PM_SectionItems item, bool enabled, Image plus, Image minus)
        {
            this.item = item;
            this.plus = plus;
            this.minus = minus;
            // A disabled row draws its text in GrayText unless it is selected.
            Enabled = enabled;
            Text = item.Name;
            BackColor = Color.White;
            // The height leaves 6 pixels above and below the text of the control's font.
            Height = Font.Height + 12;
        }

        public bool IsCollapsed
        {
            get { return iscollapsed; }
            // The setter repaints so that the plus and minus images swap at once.
            set { iscollapsed = value; Invalidate(); }
        }

        public bool IsSection { get { return item.IsSection; } }
        public int Level { get { return item.Level; } }
        public int ID { get { return item.ID; } }
        public string Title { get { return item.Name; } }

        public void SelectedChanged(bool isSelected)
        {
            isselected = isSelected;
            Invalidate();
        }

        public void PositionChanged(int index)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(isselected ? SystemColors.Highlight : BackColor);
            // Indents 16 pixels for each level after the first: level 1 starts at x 4, level 2 at
            // x 20.
            int x = 4 + (item.Level - 1) * 16;
            // Only sections get an image; entries go straight to the text.
            Image img = IsSection ? (iscollapsed ? plus : minus) : null;
            if (img != null)
            {
                g.DrawImage(img, x, (Height - img.Height) / 2, img.Width, img.Height);
                // Moves the text past the image with a 4-pixel gap; a 16-pixel image at x 4 puts
                // the text at x 24.
                x += img.Width + 4;
            }
            // The text colour is chosen in this order: HighlightText when selected, then GrayText
            // when disabled, else ForeColor.
            using (SolidBrush b = new SolidBrush(isselected ? SystemColors.HighlightText : (Enabled ? ForeColor : SystemColors.GrayText)))
            {
                g.DrawString(Title, Font, b, x, (Height - Font.Height) / 2);
            }
        }
    }
}
