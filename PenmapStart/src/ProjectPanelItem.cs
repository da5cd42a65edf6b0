/*
 * Groups project tiles in a flow panel that can collapse to zero height or expand to a height
 * measured from its contents. DoLayout sorts the ProjectInfoControl children newest first by last
 * write time, measures the lowest visible tile and applies the collapsed state. The Resize handler
 * reruns it only once allowResizeLayout is on. AddItem, RemoveItems and DoLayout may be called
 * from any thread: they re-dispatch themselves to the UI thread through Invoke and drop any
 * exception Invoke raises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DalroRo;

namespace PenmapStart
{
    public partial class ProjectPanelItem : UserControl, IExtendedListItem
    {

        /// <summary>
        /// Starts true, so the panel takes no height until it is expanded.
        /// </summary>
        protected bool collapsed = true;
        /// <summary>
        /// Written only by DoLayout, so it stays 0 until the first layout and expanding before that
        /// still gives height 0.
        /// </summary>
        protected int preferedHeight;
        /// <summary>
        /// Gates the Resize handler. DoLayout clears it while it changes Height itself, so its own
        /// resizes do not re-enter it, and sets it again at the end.
        /// </summary>
        private bool allowResizeLayout = false;
        public ProjectPanelItem()
        {
            InitializeComponent();
            this.SelectedChanged(false);
        }
        delegate void AddItem_Callback(Control control);
        delegate void DoLayout_Callback();
        delegate void RemoveItems_Callback();
        public PM_FlowLayoutPanel FlowLayoutPanel { get { return this.flowLayout; } }
        public Control.ControlCollection ProjectInfoControls { get { return this.flowLayout.Controls; } } 
        public int PreferedHeight { get { return this.preferedHeight; } }
        public bool Collapsed
        {
            get
            {
                return this.collapsed;
            }
            set
            {
                // Changing Height raises Resize, which lays the panel out again only when
                // allowResizeLayout is set.
                this.collapsed = value;
                if (this.collapsed)
                {
                    this.Height = 0;
                }
                else
                {
                    this.Height = this.PreferedHeight;
                }
            }
        }
        public bool AllowResizeLayout
        {
            get
            {
                return this.allowResizeLayout;
            }
            set
            {
                this.allowResizeLayout = value;
            }
        }
        public int TileMargin { get { return this.flowLayout.TileMargin; } }
        public void AddItem(Control control)
        {
            if (this.InvokeRequired)
            {
                ProjectPanelItem.AddItem_Callback method = new ProjectPanelItem.AddItem_Callback(this.AddItem);
                try
                {
                    base.Invoke(method, new object[]
		{
			control
		});
                }
                catch (Exception)
                {
                }
            }
            else
            {
                control.Parent = this.flowLayout;
                this.flowLayout.AddItem(control);
            }
        }
        public void RemoveItems()
        {
            if (this.InvokeRequired)
            {
                ProjectPanelItem.RemoveItems_Callback method = new ProjectPanelItem.RemoveItems_Callback(RemoveItems);
                try
                {
                    base.Invoke(method);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                this.flowLayout.RemoveItems();
            }
        }
        public void SelectedChanged(bool isSelected)
        {
        }
        public void PositionChanged(int index)
        {
        }
        private void ProjectPanelItem_Resize(object sender, EventArgs e)
        {
            if (this.allowResizeLayout)
            {
                this.DoLayout();
            }
        }
        public void DoLayout()
        {
            if (this.InvokeRequired)
            {
                ProjectPanelItem.DoLayout_Callback method = new ProjectPanelItem.DoLayout_Callback(DoLayout);
                try
                {
                    base.Invoke(method);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // OrderBy buffers and sorts all matching children when the loop starts, so moving
                // children inside the loop does not disturb the enumeration. Children of other
                // types are left out and keep their relative order.
                IEnumerable<ProjectInfoControl> items = from muc in this.flowLayout.Controls.OfType<ProjectInfoControl>() orderby muc.Info.LastWriteTime descending select muc;
                this.allowResizeLayout = false;
                this.flowLayout.SuspendLayout();
                // Height is raised by one pixel and restored around the reordering; with
                // allowResizeLayout cleared, neither change reruns DoLayout.
                this.Height++;
                // An index past the end moves each control to the last position, so sorted tiles
                // A, B, C end up in that order after any other children.
                int childIndex = 100;
                foreach (ProjectInfoControl infoControl in items)
                {
                    this.flowLayout.Controls.SetChildIndex(infoControl, childIndex);
                    childIndex++;
                }
                this.Height--;
                int bottom;
                {
                    int maxBottom = 0;
                    foreach (Control control in this.flowLayout.Controls)
                    {
                        if (control.Visible)
                        {
                            // Bottom edge plus margin: a tile at Y 4 with height 110 and margin 4
                            // gives 118. With no visible children the preferred height is 0.
                            bottom = control.Location.Y + control.Height + this.flowLayout.TileMargin;
                            if (bottom > maxBottom)
                            {
                                maxBottom = bottom;
                            }
                        }
                    }
                    this.preferedHeight = maxBottom;
                }
                
                if (this.collapsed)
                {
                    this.Height = 0;
                }
                else
                {
                    this.Height = this.preferedHeight;
                }
                this.allowResizeLayout = true;
                this.flowLayout.Enabled = true;
                this.flowLayout.ResumeLayout(false);
                
            }
        }
        private void flowLayout_MouseEnter(object sender, EventArgs e)
        {
            this.flowLayout.Focus();
        }
    }
}
