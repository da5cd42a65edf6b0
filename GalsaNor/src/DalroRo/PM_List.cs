/*
 * A pop-up Form that lists menu entries from PM_SectionItems in a PM_SmoothListbox; sections
 * expand in place to show their Level2 entries. The full constructor builds the list and
 * preselects the entry whose ID matches curr_sel, expanding its parent section when that entry is
 * at the second level. It then places the form beside the Creator control within the owner.
 * Clicking a section toggles it and keeps only one section open. Clicking a leaf raises
 * PM_MenuEvent with the item's ID and title, then hides the form, removes it from its parent and
 * sets DialogResult to OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GalsaNor;
using DalroRo.Smooth_ListBox.ListItems;
using System.ComponentModel;

namespace DalroRo
{
    /// <summary>
    /// Event data for a chosen entry: the button name parsed into a number, plus its text.
    /// </summary>
    public class PM_Menu_EventArgs : EventArgs
    {
        public int selection = -1;
        public string text = "";

        public PM_Menu_EventArgs(string butname, string buttext)
        {
            if (buttext == null)
                text = "";
            else
                text = buttext;
            try
            {
                // A name that is not an integer, null included, leaves selection at -1. PM_List
                // passes the item ID as a string, so it parses back to the ID.
                selection = int.Parse(butname);
            }
            catch
            {
                selection = -1;
            }
        }
    }

    public class PM_List : Form 
    {
		public delegate void PM_MenuEventHandler(object sender, PM_Menu_EventArgs e);
		public virtual event PM_MenuEventHandler PM_MenuEvent;

        private int x_org;
        private int y_org;
        /// <summary>
        /// Top-level entries in display order; sections hold their children in Level2.
        /// </summary>
        private PM_SectionItems[] Sections;
        private Image imgPlus;
        private Image imgMinus;
        private System.ComponentModel.IContainer components;
        private PM_SmoothListbox smoothListbox;

        int startsel = -1;
        /// <summary>
        /// max_ht is the height limit used when placing the form, and min_wd is the starting width
        /// for text measurement.
        /// </summary>
        int max_ht = 240;
        int min_wd = 24;
        private int selectedindex = -1;

        public PM_List()
        {//had to have empty constructor or Designer Fails on clone of form from base class MDI_Main_Mnu
            InitializeComponent();
        }

        public PM_List(PM_SectionItems[] sections, Image plus, Image minus,
            int curr_sel, Control owner, Control Creator, PM_MenuEventHandler Desthandler, 
            int xorg, int yorg, int maxht, int minwd, float fontsize, System.Drawing.Color forecolour)
        {
            InitializeComponent();
            Sections = sections;
            imgPlus = plus;
            imgMinus = minus;
            startsel = curr_sel;
            x_org = xorg;
            y_org = yorg;
            min_wd = minwd;
            max_ht = maxht;
            Tag = "PM_List";
            // Capture routes mouse input to this form.
            Capture = true;

            PM_MenuEvent += new PM_MenuEventHandler(Desthandler);

            // Font sizes below 6 points fall back to 14.
            if (fontsize < 6) fontsize = 14;
            this.Font = new Font("Tahoma", fontsize, FontStyle.Bold );
            this.BackColor = System.Drawing.Color.White;
            this.ForeColor = forecolour;
            // Runs last, because it needs the sections, images, limits and font set above.
            PresentList(owner, Creator, curr_sel);
        }

        public int SelectedIndex
        {
            get { return selectedindex; }
            set { selectedindex = value; }
        }
 
        private void PresentList(Control owner, Control Creator, int curr_sel)
        {
            // With no sections the form stays empty and is not positioned.
            if (Sections == null) return;

            DateTime lasttouch = DateTime.Now;
            int buttonwidth = min_wd;
            int buttonheight = 0;
            SimpleListItem listitem_sel = null;
            int selindex = 0;
            int levelxinset = 52;

            foreach  (PM_SectionItems pmi in Sections)
            {
                SizeF Tooltipsize = measuretext(pmi.Name);
                if (Tooltipsize.Width > buttonwidth)
                    buttonwidth = levelxinset + pmi.Level * 8 + (int)Tooltipsize.Width; 

            }

            buttonwidth = UpdateButtonWidth(buttonwidth);
            buttonheight = UpdateButtonHeight(buttonheight);

            if (buttonwidth > owner.ClientRectangle.Width)
                buttonwidth = owner.ClientRectangle.Width;

            int cr_width = Creator.Width;

            int itemindex = 0;
            int iparent = 1;


            PM_SectionItems sectionp = null;
            lasttouch = DateTime.Now;

            // Each top-level entry becomes a list item in order, and itemindex tracks its
            // position. If curr_sel is in a section's Level2 instead, that section is marked
            // expanded and its index is remembered; its children are inserted only after sizing.
            foreach (PM_SectionItems pmi in Sections)
            {
                SimpleListItem t = new SimpleListItem(pmi, true, imgPlus, imgMinus);
                smoothListbox.AddItem(t, -1);
                if (pmi.ID == curr_sel)
                {
                    SelectedIndex = curr_sel;
                    listitem_sel = t;
                    selindex = itemindex;
                }
                else if (pmi.IsSection && pmi.Level2 != null)
                { // could be in second level, so search it
                   foreach (PM_SectionItems pmi2 in pmi.Level2)
                    {
                        if (pmi2.ID == curr_sel)
                        {
                            t.IsCollapsed = false;
                            sectionp = pmi;
                            iparent = itemindex;
                            break;
                        }
                    }
                }
                itemindex++;
            }

            // Height is the owner space below the Creator minus 10; below 200 it falls back to the
            // owner's full height.
            this.Height = owner.ClientSize.Height - Creator.Top - 10;
            if (this.Height < 200) this.Height = owner.Height;
            this.Width = Creator.Width;


            // Example: Creator.Top 150, Bottom 180, Height 200, max_ht 240. Since 350 > 240 and
            // 180 - 200 = -20 < 4, Top is pinned to 0. Otherwise the form's bottom lines up with
            // the Creator's bottom.
            if (Creator.Top + this.Height > max_ht)
            {
                if (Creator.Bottom - this.Height < 4)
                    this.Top = 0;
                else
                    this.Top = Creator.Bottom - this.Height;
            }
            else
                this.Top = Creator.Top;
            // Shifts the form left when a Creator-aligned position would pass owner.Right.
            if (Creator.Left + this.Width < owner.Right)
                this.Left = Creator.Left;
            else
                this.Left = owner.Right - this.Width;

            if (sectionp != null)
            {
                // Children go straight after their parent: a parent at 3 puts them at 4, 5 and 6.
                // itemindex is already past the insert, so a match on the second child gives
                // selindex 5.
                itemindex = iparent + 1;
                foreach (PM_SectionItems pmi in sectionp.Level2)
                {
                    SimpleListItem t = new SimpleListItem(pmi, false, imgPlus, imgMinus);
                    t.Enabled = true;
                    smoothListbox.AddItem(t, itemindex++);
                    if (pmi.ID == curr_sel)
                    {
                        SelectedIndex = curr_sel;
                        listitem_sel = t;
                        selindex = itemindex - 1;
                    }
                }
      
            }
            smoothListbox.LayoutItems();
            smoothListbox.ListItemClicked += new ListItemClickedHandler(smoothListbox_ListItemClicked);
            // Preselection applies only when some entry matched curr_sel; otherwise SelectedIndex
            // stays -1.
            if (listitem_sel != null)
            {
                smoothListbox.SelectedIndex = selindex;
                listitem_sel.SelectedChanged(true);
            }
        }
  
        /// <summary>
        /// Returns the first top-level section whose Level2 holds an entry with this ID, or null
        /// when Sections is null or nothing matches.
        /// </summary>
        private PM_SectionItems FindParentSectionByID(int id)
        {
            if (Sections == null)
                return null ;

            foreach (PM_SectionItems pmi in Sections)
            {
                if (pmi.IsSection && pmi.Level2 != null)
                {  foreach (PM_SectionItems pmi2 in pmi.Level2)
                        if (pmi2.ID == id)
                            return pmi;
                }
            }
            return null;
        }
   
        private int UpdateButtonWidth(int buttonwidth)
        {
                int buttonWidth = buttonwidth ;
                // Pads by 2 rescaled through SOL_global when its multipliers are valid, otherwise
                // by a fixed 4 pixels.
                if (SOL_global.MultipliersValid)
                    buttonWidth += (SOL_global.rescaleforscreenwidth(2)) ;
                else
                    buttonWidth += 4;
                return buttonWidth ;
        }

        private int UpdateButtonHeight(int buttonheight)
        {
                int butheight = buttonheight;
                if (SOL_global.MultipliersValid)
                    butheight = butheight + (SOL_global.rescaleforscreenheight(2)) ;
                else
                    butheight = butheight + 4;
                return (butheight);
        }

        private void smoothListbox_ListItemClicked(PM_SmoothListbox sender, Control listItem, bool isSelected)
        {
            SimpleListItem li = listItem as SimpleListItem;
            if (li == null) return;

            // Titles and section names are both compared with " ..." removed, so that suffix does
            // not stop a match.
            string ftitle = li.Title.Replace(" ...", "");
            if (li.IsSection)
            {

                // Collapsing removes every level-2 item, which are only this section's children
                // because the expand branch leaves just one section open. Walking backward keeps
                // each removal from shifting indexes not yet visited.
                if (!li.IsCollapsed)
                {
                    li.IsCollapsed = true;
                    for (int i = smoothListbox.Items.Count - 1; i >= 0; i--)
                    {
                        SimpleListItem x = (SimpleListItem)smoothListbox.Items[i];
                        if (x != null && x.Level == 2)
                        {
                                smoothListbox.RemoveItem(x);
                        }
                    }
                }
                else
                {
                    // Expanding first collapses any open section and strips all level-2 items,
                    // then opens the clicked one.
                    for (int i = smoothListbox.Items.Count - 1; i >= 0; i--)
                    {
                        SimpleListItem ct = (SimpleListItem)smoothListbox.Items[i];
                        if (ct != null)
                        {
                            if (ct.IsSection && ct.IsCollapsed == false)
                                ct.IsCollapsed = true;
                            else if (ct.Level == 2)
                            {
                                    smoothListbox.RemoveItem(ct);
                            }
                        }
                    }

                    li.IsCollapsed = false;
                    //find sections controls menu to add sub items
                    PM_SectionItems sp = null;
                    // The first entry whose stripped name equals the title is used. A section
                    // without Level2 is marked expanded but gets nothing inserted.
                    foreach (PM_SectionItems pmi in Sections)
                    {
                        string fullname = pmi.Name.Replace(" ...", "");
                        if (fullname == ftitle)
                        {
                            sp = pmi;
                            break;
                        }
                    }
                    if (sp != null && sp.Level2 != null)
                    {
                        // Children are inserted right after the clicked section's current
                        // position.
                        int itemindex = smoothListbox.GetChildIndex(li) + 1;
                        foreach (PM_SectionItems pmi in sp.Level2)
                        {
                            SimpleListItem t = new SimpleListItem(pmi, true, null, null);
                            smoothListbox.AddItem(t, itemindex++);
                        }

                    }
                }
                smoothListbox.LayoutItems();
            }
            else
            {//not selecting section, so a leaf of the tree
                //remove handler for when destroy form since we want a click on a list item
                //to be handled by this form and not the form that instatiated the list box
                if (PM_MenuEvent != null)
                {
                    // Unhooking first stops later clicks on this list from raising PM_MenuEvent
                    // again. With no subscriber, a leaf click only refreshes the list.
                    smoothListbox.ListItemClicked -= new ListItemClickedHandler(smoothListbox_ListItemClicked);
                    PM_MenuEvent(this, new PM_Menu_EventArgs(li.ID.ToString(), li.Title));
                    //Hide the list as if we selected an item we do not want it appearing at 0,0
                    this.Hide();
                    // also need to remove self from parents controls collection to avoid appearing in top left corner 

                    try
                    {
                        // Errors while removing are ignored, since the form is already hidden.
                        if (this.Parent != null && this.Parent.Controls != null)
                            this.Parent.Controls.Remove(this);
                    }
                    catch (Exception)
                    {
                    }
                    //because we close form on item selected we need to set dialog result
                    this.DialogResult = DialogResult.OK;
                }
            }
            // Repaints the list after any expand, collapse or selection.
            sender.Refresh();
        }

       


        private SizeF measuretext(string thetext)
        {
            // Measures with this form's Font. Empty text and any MeasureString exception both give
            // a size of zero.
            Graphics g = CreateGraphics();

            if (thetext.Length > 0)
            {
                try
                {
                    SizeF thetextsize = g.MeasureString(thetext, this.Font);
                    return thetextsize;
                }
                catch
                {
                }
            }
            return new SizeF(0, 0);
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
        #endregion

        /// <summary>
        /// Sets the list's scrolling motion settings, docks it to fill the form, and gives a 240 by
        /// 294 client area with DPI autoscaling at 96.
        /// </summary>
        private void InitializeComponent()
        {
            this.smoothListbox = new PM_SmoothListbox();

            this.SuspendLayout();

            this.smoothListbox.DeaccelerationFactor = 0.1f;
            this.smoothListbox.Dock = DockStyle.Fill;
            this.smoothListbox.DragDistanceFactor = 50f;
            this.smoothListbox.KeyAcceleration = 80f;
            this.smoothListbox.Location = new Point(0, 0);
            this.smoothListbox.MaxVelocity = 500f;
            this.smoothListbox.Name = "smoothListbox";
            this.smoothListbox.ScrollIndicator = true;
            this.smoothListbox.Size = new Size(240, 294);
            this.smoothListbox.SnapBackFactor = 0.6f;
            
            this.smoothListbox.TabIndex = 0;
            this.smoothListbox.UnselectEnabled = true;

            this.AutoScaleDimensions = new SizeF(96, 96);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.smoothListbox);
            this.Name = "PM_List";
            
            this.ResumeLayout(false);

        }

	
		
    }
}
