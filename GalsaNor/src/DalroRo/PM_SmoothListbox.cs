using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalroRo
{
    public delegate void ListItemClickedHandler(PM_SmoothListbox sender, Control listItem, bool isSelected);

    /// <summary>
    /// What a list item is told by the PM_SmoothListbox that holds it.
    /// </summary>
    public interface IExtendedListItem
    {
        void SelectedChanged(bool isSelected);
        void PositionChanged(int index);
    }

    /// <summary>
    /// A list of arbitrary item controls stacked top to bottom in an inner panel, scrolled by
    /// dragging with the stylus and by a fling that slows down (kinetic scrolling); past either end
    /// it snaps back. A tap on an item selects it and raises ListItemClicked. AddItem, RemoveItem(s)
    /// and LayoutItems may be called from any thread.
    /// </summary>
    public class PM_SmoothListbox : UserControl
    {
        public event ListItemClickedHandler ListItemClicked;

        private delegate void AddItem_Callback(Control item, int index);
        private delegate void RemoveItem_Callback(Control item);
        private delegate void NoArgs_Callback();

        private Panel itemsPanel;
        private Panel indicator;
        private Timer flingTimer;
        private List<Control> selected = new List<Control>();
        private bool layingout = false;

        private float deaccelerationFactor = 0.5f;
        private float dragDistanceFactor = 50f;
        private float keyAcceleration = 80f;
        private float maxVelocity = 500f;
        private float snapBackFactor = 0.6f;
        private bool scrollIndicator = true;
        private bool unselectEnabled = true;
        private bool multiSelectEnabled = false;

        // stylus tracking
        private bool mousedown = false;
        private int downY;
        private int lastY;
        private int lastTick;
        private int dragged;
        private float velocity = 0f;

        /// <summary>A press that moves less than this many pixels is a tap.</summary>
        private const int TapDistance = 5;
        private const int FlingInterval = 25;

        public PM_SmoothListbox()
        {
            itemsPanel = new Panel();
            itemsPanel.Location = new Point(0, 0);
            itemsPanel.Width = ClientSize.Width;
            itemsPanel.Height = 0;
            HookMouse(itemsPanel);
            indicator = new Panel();
            indicator.BackColor = Color.Gray;
            indicator.Visible = false;
            flingTimer = new Timer();
            flingTimer.Interval = FlingInterval;
            flingTimer.Tick += new EventHandler(flingTimer_Tick);
            Controls.Add(indicator);
            Controls.Add(itemsPanel);
        }

        #region Properties
        public float DeaccelerationFactor { get { return deaccelerationFactor; } set { deaccelerationFactor = value; } }
        public float DragDistanceFactor { get { return dragDistanceFactor; } set { dragDistanceFactor = value; } }
        public float KeyAcceleration { get { return keyAcceleration; } set { keyAcceleration = value; } }
        public float MaxVelocity { get { return maxVelocity; } set { maxVelocity = value; } }
        public float SnapBackFactor { get { return snapBackFactor; } set { snapBackFactor = value; } }
        public bool ScrollIndicator { get { return scrollIndicator; } set { scrollIndicator = value; UpdateIndicator(); } }
        public bool UnselectEnabled { get { return unselectEnabled; } set { unselectEnabled = value; } }
        public bool MultiSelectEnabled { get { return multiSelectEnabled; } set { multiSelectEnabled = value; } }

        /// <summary>The items in list order (the children of the inner panel).</summary>
        public Control.ControlCollection Items
        {
            get { return itemsPanel.Controls; }
        }

        /// <summary>
        /// Index of the first selected item, -1 if none. Setting it selects that item only.
        /// </summary>
        public int SelectedIndex
        {
            get { return selected.Count > 0 ? itemsPanel.Controls.GetChildIndex(selected[0], false) : -1; }
            set
            {
                ClearSelection(null);
                if (value >= 0 && value < itemsPanel.Controls.Count)
                {
                    Select(itemsPanel.Controls[value], true);
                }
            }
        }
        #endregion

        #region Items
        public void AddItem(Control item)
        {
            AddItem(item, -1);
        }

        /// <summary>
        /// Adds an item at index (-1 appends). The list is laid out again by LayoutItems.
        /// </summary>
        public void AddItem(Control item, int index)
        {
            if (InvokeRequired)
            {
                try { Invoke(new AddItem_Callback(AddItem), new object[] { item, index }); }
                catch (Exception) { }
                return;
            }
            itemsPanel.Controls.Add(item);
            if (index >= 0 && index < itemsPanel.Controls.Count)
            {
                itemsPanel.Controls.SetChildIndex(item, index);
            }
            HookMouse(item);
            item.SizeChanged += new EventHandler(item_LayoutChanged);
            item.VisibleChanged += new EventHandler(item_LayoutChanged);
            LayoutItems();
        }

        public void RemoveItem(Control item)
        {
            if (InvokeRequired)
            {
                try { Invoke(new RemoveItem_Callback(RemoveItem), new object[] { item }); }
                catch (Exception) { }
                return;
            }
            selected.Remove(item);
            item.SizeChanged -= new EventHandler(item_LayoutChanged);
            item.VisibleChanged -= new EventHandler(item_LayoutChanged);
            itemsPanel.Controls.Remove(item);
        }

        public void RemoveItems()
        {
            if (InvokeRequired)
            {
                try { Invoke(new NoArgs_Callback(RemoveItems)); }
                catch (Exception) { }
                return;
            }
            for (int i = itemsPanel.Controls.Count - 1; i >= 0; i--)
            {
                RemoveItem(itemsPanel.Controls[i]);
            }
            itemsPanel.Top = 0;
            LayoutItems();
        }

        public int GetChildIndex(Control item)
        {
            return itemsPanel.Controls.GetChildIndex(item, false);
        }

        /// <summary>
        /// Stacks the visible items top to bottom at the full width of the list, and tells each
        /// IExtendedListItem its position.
        /// </summary>
        public void LayoutItems()
        {
            if (InvokeRequired)
            {
                try { Invoke(new NoArgs_Callback(LayoutItems)); }
                catch (Exception) { }
                return;
            }
            if (layingout) return;
            layingout = true;
            try
            {
                int width = ClientSize.Width;
                int top = 0;
                itemsPanel.SuspendLayout();
                for (int i = 0; i < itemsPanel.Controls.Count; i++)
                {
                    Control item = itemsPanel.Controls[i];
                    item.Location = new Point(0, top);
                    item.Width = width;
                    if (item.Visible) top += item.Height;
                    IExtendedListItem ext = item as IExtendedListItem;
                    if (ext != null) ext.PositionChanged(i);
                }
                itemsPanel.Width = width;
                itemsPanel.Height = top;
                itemsPanel.ResumeLayout(false);
                ScrollTo(itemsPanel.Top);
            }
            finally
            {
                layingout = false;
            }
        }

        private void item_LayoutChanged(object sender, EventArgs e)
        {
            if (!layingout) LayoutItems();
        }
        #endregion

        #region Selection
        /// <summary>
        /// Handles a tap on an item: selects it, or unselects a selected one when UnselectEnabled,
        /// and raises ListItemClicked. Items with their own tap handling call this themselves.
        /// </summary>
        public void FireListItemClicked(Control item)
        {
            bool isSelected = !(selected.Contains(item) && unselectEnabled);
            if (!multiSelectEnabled) ClearSelection(item);
            Select(item, isSelected);
            if (ListItemClicked != null) ListItemClicked(this, item, isSelected);
        }

        private void ClearSelection(Control except)
        {
            foreach (Control c in selected.ToArray())
            {
                if (c != except) Select(c, false);
            }
        }

        private void Select(Control item, bool isSelected)
        {
            if (isSelected && !selected.Contains(item)) selected.Add(item);
            if (!isSelected) selected.Remove(item);
            IExtendedListItem ext = item as IExtendedListItem;
            if (ext != null) ext.SelectedChanged(isSelected);
        }
        #endregion

        #region Scrolling
        /// <summary>The lowest top the inner panel may have (0 when the items fit).</summary>
        private int MinTop
        {
            get { return Math.Min(0, ClientSize.Height - itemsPanel.Height); }
        }

        private void ScrollTo(int top)
        {
            itemsPanel.Top = top;
            UpdateIndicator();
        }

        private void UpdateIndicator()
        {
            if (indicator == null) return;
            bool show = scrollIndicator && itemsPanel.Height > ClientSize.Height && ClientSize.Height > 0;
            indicator.Visible = show;
            if (!show) return;
            int h = Math.Max(8, ClientSize.Height * ClientSize.Height / itemsPanel.Height);
            int y = (int)((long)(-itemsPanel.Top) * (ClientSize.Height - h) / Math.Max(1, itemsPanel.Height - ClientSize.Height));
            indicator.Bounds = new Rectangle(ClientSize.Width - 4, Math.Max(0, Math.Min(ClientSize.Height - h, y)), 4, h);
            indicator.BringToFront();
        }

        private void HookMouse(Control c)
        {
            c.MouseDown += new MouseEventHandler(item_MouseDown);
            c.MouseMove += new MouseEventHandler(item_MouseMove);
            c.MouseUp += new MouseEventHandler(item_MouseUp);
            foreach (Control child in c.Controls) HookMouse(child);
        }

        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            flingTimer.Enabled = false;
            mousedown = true;
            downY = lastY = PointToClient(((Control)sender).PointToScreen(e.Location)).Y;
            lastTick = Environment.TickCount;
            dragged = 0;
            velocity = 0f;
        }

        /// <summary>
        /// Dragging moves the items with the stylus; beyond either end the move is damped by
        /// DragDistanceFactor (percent).
        /// </summary>
        private void item_MouseMove(object sender, MouseEventArgs e)
        {
            if (!mousedown) return;
            int y = PointToClient(((Control)sender).PointToScreen(e.Location)).Y;
            int dy = y - lastY;
            if (dy == 0) return;
            dragged = Math.Max(dragged, Math.Abs(y - downY));
            if (dragged < TapDistance) return;
            int now = Environment.TickCount;
            int newtop = itemsPanel.Top + dy;
            if (newtop > 0 || newtop < MinTop) newtop = itemsPanel.Top + (int)(dy * dragDistanceFactor / 100f);
            ScrollTo(newtop);
            velocity = dy * 1000f / Math.Max(1, now - lastTick);
            lastY = y;
            lastTick = now;
        }

        private void item_MouseUp(object sender, MouseEventArgs e)
        {
            if (!mousedown) return;
            mousedown = false;
            if (dragged < TapDistance)
            {
                Control item = ItemOf((Control)sender);
                if (item != null) FireListItemClicked(item);
                return;
            }
            velocity = Math.Max(-maxVelocity, Math.Min(maxVelocity, velocity));
            flingTimer.Enabled = true;
        }

        /// <summary>The item (a child of the inner panel) that holds c, or null.</summary>
        private Control ItemOf(Control c)
        {
            while (c != null && c.Parent != itemsPanel) c = c.Parent;
            return c;
        }

        /// <summary>
        /// One step of a fling: the items move by the velocity, which falls by
        /// DeaccelerationFactor each step; past an end the list moves back by SnapBackFactor of the
        /// overshoot until it rests.
        /// </summary>
        private void flingTimer_Tick(object sender, EventArgs e)
        {
            int top = itemsPanel.Top + (int)(velocity * FlingInterval / 1000f);
            velocity *= (1f - deaccelerationFactor);
            int target = Math.Max(MinTop, Math.Min(0, top));
            if (target != top)
            {
                velocity = 0f;
                int back = (int)((target - top) * snapBackFactor);
                top = back == 0 ? target : top + back;
            }
            ScrollTo(top);
            if (Math.Abs(velocity) < 1f && top == target) flingTimer.Enabled = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                velocity += e.KeyCode == Keys.Up ? keyAcceleration : -keyAcceleration;
                velocity = Math.Max(-maxVelocity, Math.Min(maxVelocity, velocity));
                flingTimer.Enabled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (itemsPanel != null) LayoutItems();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) flingTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
