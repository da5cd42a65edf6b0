/*
 * Displays one file's synchronization entry as a clickable tile: a title from the cloud or local
 * file name, a message with a timestamp and formatted size, and an icon for upload, download or
 * in-sync. Setting Info redraws the text and icon, Progress shows or hides the bar, and Checked
 * switches the background color. Each of these updates re-dispatches itself to the UI thread with
 * Invoke and ignores any exception from it. A click toggles Checked and reports the tile to an
 * enclosing PM_SmoothListbox, but only while an icon is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;
using PenmapApp;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using penmapcore.net;

namespace PenmapStart
{
    public partial class ProjectSyncControl : UserControl
    {
        /// <summary>
        /// Values run from unknown at 0 to localOnly at 5 in declaration order.
        /// </summary>
        public enum SyncState
        {
            unknown = 0,
            synched,
            localNewer,
            cloudNewer,
            cloudOnly,
            localOnly
        }
        /// <summary>
        /// Icon store read from the shared global at construction; the three images below are
        /// fetched from it by name.
        /// </summary>
        private penmapcore.net.buttonIconStore BIS;
        private Image syncImage;
        private Image uploadImage;
        private Image downloadImage;
        private delegate void updateProgress_Callback();
        private delegate void updateFrameColor_Callback(Color color);
        private delegate void updateSyncInfo_Callback();
        /// <summary>
        /// A negative value hides the progress bar, so the starting -1 keeps it hidden until
        /// Progress is first set.
        /// </summary>
        private int progressValue = -1;
        private SyncInfo syncInfo;
        /// <summary>
        /// Only stored and returned; nothing in this control reads it.
        /// </summary>
        private bool processRunning;
        private bool _checked;
        /// <summary>
        /// Width shrinks by 10, from the designer's 240 to 230, and height becomes a seventh of the
        /// primary screen's working height, for example 1050 / 7 = 150. Title and message each then
        /// take half the height less 2, so at 150 the title spans 0 to 73 and the message starts at
        /// 77.
        /// </summary>
        public ProjectSyncControl()
        {
            InitializeComponent();
            BIS = penmapcore.net.@global.ButtonIconStore;
            int w = this.Width - 10;
            int h = Screen.PrimaryScreen.WorkingArea.Height / 7;
            this.Size = new Size(w, h);
            h = this.Height / 2;
            this.title.Height = h - 2;
            this.title.Top = 0;
            this.message.Height = h - 2;
            this.message.Top = h + 2;
            // The status box is anchored top and bottom inside a panel anchored on all sides, so
            // its height follows the new tile height. The icon set is picked from that height: 38
            // or less, 48 or less, otherwise 60.
            if (this.status.Height <= 38)
            {
                this.syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched38");
                this.downloadImage = BIS.GetImageFromNameIfAvailable("#L_Down38");
                this.uploadImage = BIS.GetImageFromNameIfAvailable("#L_Up38");
            
            }
            else if (this.status.Height <= 48)
            {
                this.syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched48");
                this.downloadImage = BIS.GetImageFromNameIfAvailable("#L_Down48");
                this.uploadImage = BIS.GetImageFromNameIfAvailable("#L_Up48");
            
            }
            else 
            {
                this.syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched60");
                this.downloadImage = BIS.GetImageFromNameIfAvailable("#L_Down60");
                this.uploadImage = BIS.GetImageFromNameIfAvailable("#L_Up60");
            }


        }
        /// <summary>
        /// Sizes the tile and picks icons exactly as the parameterless constructor does.
        /// </summary>
        public ProjectSyncControl(int tilemargin)
        {
            InitializeComponent();
            BIS = penmapcore.net.@global.ButtonIconStore;
            int w = this.Width - 10;
            int h = Screen.PrimaryScreen.WorkingArea.Height / 7;
            this.Size = new Size(w, h);
            h = this.Height / 2;
            this.title.Height = h - 2; 
            this.title.Top = 0;
            this.message.Height = h - 2;
            this.message.Top = h + 2;
            if (this.status.Height <= 38)
            {
                this.syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched38");
                this.downloadImage = BIS.GetImageFromNameIfAvailable("#L_Down38");
                this.uploadImage = BIS.GetImageFromNameIfAvailable("#L_Up38");

            }
            else if (this.status.Height <= 48)
            {
                this.syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched48");
                this.downloadImage = BIS.GetImageFromNameIfAvailable("#L_Down48");
                this.uploadImage = BIS.GetImageFromNameIfAvailable("#L_Up48");

            }
            else
            {
                this.syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched60");
                this.downloadImage = BIS.GetImageFromNameIfAvailable("#L_Down60");
                this.uploadImage = BIS.GetImageFromNameIfAvailable("#L_Up60");
            }
        }

        public SyncInfo Info
        {
            get { return this.syncInfo; }
            // Every assignment refreshes the title, message and icon at once.
            set
            {
                this.syncInfo = value;
                this.updateSyncInfo();
            }
        }
        public int Progress
        {
            set
            {
                // Values above 100 are clamped, so 150 becomes 100; negative values hide the bar
                // instead of being passed to it.
                this.progressValue = value;
                if (this.progressValue > 100)
                {
                    this.progressValue = 100;
                }
                this.updateProgress();
            }
        }
        public bool ProcessRunning
        {
            get { return this.processRunning; }
            set
            {
                this.processRunning = value;
            }
        }
        public bool Checked
        {
            get { return this._checked; }
            set
            {
                // Checked paints the background red; unchecked restores the gray 200, 200, 200
                // that the designer gives the tile.
                this._checked = value;
                if (this._checked)
                {
                    this.updateFrameColor(Color.Red);
                }
                else
                {
                    this.updateFrameColor(Color.FromArgb(200, 200, 200));
                }
            }
        }

        private void updateProgress()
        {
            // Off the UI thread the method re-invokes itself synchronously; if Invoke throws, for
            // example on a disposed control, the update is lost.
            if (this.InvokeRequired)
            {
                ProjectSyncControl.updateProgress_Callback method = new ProjectSyncControl.updateProgress_Callback(updateProgress);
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
                if (this.progressValue < 0)
                {
                    this.progress.Visible = false;
                }
                else
                {
                    // The bar becomes visible on the first non-negative value and stays visible
                    // until a negative one arrives.
                    if (!this.progress.Visible)
                    {
                        this.progress.Visible = true;
                    }
                    this.progress.Value = this.progressValue;
                }
            }
        }
        private void updateFrameColor(System.Drawing.Color color)
        {
            if (this.InvokeRequired)
            {
                ProjectSyncControl.updateFrameColor_Callback method = new ProjectSyncControl.updateFrameColor_Callback(updateFrameColor);
                try
                {
                    base.Invoke(method, new object[] { color });
                }
                catch (Exception)
                {
                }
            }
            else
            {
                this.BackColor = color;
            }
        }
        private void updateSyncInfo()
        {
            if (this.InvokeRequired)
            {
                ProjectSyncControl.updateSyncInfo_Callback method = new ProjectSyncControl.updateSyncInfo_Callback(updateSyncInfo);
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
                string sz = "";
                // The cloud name is used whenever it is not the empty string; otherwise the local
                // file name is shown.
                if (this.syncInfo.CloudFileName != string.Empty)
                {
                    this.title.Text = Path.GetFileName(this.syncInfo.CloudFileName);
                }
                else
                {
                    this.title.Text = Path.GetFileName(this.syncInfo.LocalFileName);
                }
                switch (this.syncInfo.Todo)
                {
                    case SyncTodo.upload:
                        // LocalLength -1 shows only the local timestamp, and -2 shows the
                        // translated please-wait text. Both clear the icon, which also makes the
                        // tile ignore clicks.
                        if (this.syncInfo.LocalLength == -1)
                        {
                            this.message.Text = this.syncInfo.LocalTime.ToShortDateString() + " " + this.syncInfo.LocalTime.ToShortTimeString()+"  ";
                            this.status.Image = null;
                            break;
                        }
                        if (this.syncInfo.LocalLength == -2)
                        {
                            this.message.Text = AATools.GetTrText("_PleaseWait");
                            this.status.Image = null;
                            break;
                        }
                        // Sizes of 1048576 bytes or more show in MB, sizes under 1024 in bytes,
                        // and the rest in KB. MB and KB use one decimal with a dot separator in
                        // any culture: 1536 gives 1.5 KB and 3145728 gives 3.0 MB.
                        if (this.syncInfo.LocalLength >= 1048576)
                        {
                            sz = (this.syncInfo.LocalLength / 1024.0 / 1024.0).ToString("F1", NumberFormatInfo.InvariantInfo) + " MB";
                        }
                        else if (this.syncInfo.LocalLength < 1024)
                        {
                            sz = this.syncInfo.LocalLength.ToString() + " Bytes";
                        }
                        else
                        {
                            sz = (this.syncInfo.LocalLength / 1024.0).ToString("F1", NumberFormatInfo.InvariantInfo) + " KB";
                        }
                        // The timestamp carries two trailing spaces and the size adds two more, so
                        // four spaces separate them.
                        this.message.Text = this.syncInfo.LocalTime.ToShortDateString() + " " + this.syncInfo.LocalTime.ToShortTimeString()+"  ";
                        message.Text += ("  " + sz);
                        this.status.Image = this.uploadImage;
                        
                        break;
                    case SyncTodo.download:
                        // Any negative local length shows only the local timestamp with no icon;
                        // otherwise the cloud size and cloud time are shown.
                        if (this.syncInfo.LocalLength < 0)
                        {
                            this.message.Text = this.syncInfo.LocalTime.ToShortDateString() + " " + this.syncInfo.LocalTime.ToShortTimeString()+"  ";
                            this.status.Image = null;
                            break;
                        }
                        if (this.syncInfo.CloudLength >= 1048576)
                        {
                            sz = (this.syncInfo.CloudLength / 1024.0 / 1024.0).ToString("F1", NumberFormatInfo.InvariantInfo) + " MB";
                        }
                        else if (this.syncInfo.CloudLength < 1024)
                        {
                            sz = this.syncInfo.CloudLength.ToString() + " Bytes";
                        }
                        else
                        {
                            sz = (this.syncInfo.CloudLength / 1024.0).ToString("F1", NumberFormatInfo.InvariantInfo) + " KB";
                        }
                        this.message.Text = this.syncInfo.CloudTime.ToShortDateString() + " " + this.syncInfo.CloudTime.ToShortTimeString()+"  ";
                        message.Text += ("  " + sz);
                        this.status.Image = this.downloadImage;
                        
                        break;
                    case SyncTodo.none:
                    default:
                        if (this.syncInfo.LocalLength >= 1048576)
                        {
                            sz = (this.syncInfo.LocalLength / 1024.0 / 1024.0).ToString("F1", NumberFormatInfo.InvariantInfo) + " MB";
                        }
                        else if (this.syncInfo.LocalLength < 1024)
                        {
                            sz = this.syncInfo.LocalLength.ToString() + " Bytes";
                        }
                        else
                        {
                            sz = (this.syncInfo.LocalLength / 1024.0).ToString("F1", NumberFormatInfo.InvariantInfo) + " KB";
                        }
                        this.message.Text = this.syncInfo.LocalTime.ToShortDateString() + " " + this.syncInfo.LocalTime.ToShortTimeString() + "  ";
                        message.Text += ("  " + sz);
                        this.status.Image = this.syncImage;
                        break;
                }

            }
        }
        private void ProjectSyncControl_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("ProjectSyncControl_Click");
            // Tiles without an icon, such as those set by LocalLength -1 or -2 under upload,
            // cannot be checked.
            if (this.status.Image == null)
            {
                return;
            }
            this.Checked = !this.Checked;
            try
            {
                // Only a grandparent of type PM_SmoothListbox is notified. A missing parent throws
                // NullReferenceException, which the catch swallows along with anything
                // FireListItemClicked raises.
                if (this.Parent.Parent is DalroRo.PM_SmoothListbox)
                    ((DalroRo.PM_SmoothListbox)this.Parent.Parent).FireListItemClicked(this);
            }
            catch (Exception)
            {
            }
        }
    }
}
