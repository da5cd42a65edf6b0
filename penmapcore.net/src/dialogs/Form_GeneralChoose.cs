/*
 * Three list dialogs built on dlgparts and AAForm. Form_GeneralChoose shows text lines and reports
 * the chosen index through selection, which is set while the form closes from the DialogResult
 * that a button or double tap left; Form_ListPick is the same with a fixed font.
 * Form_FolderSelector walks the folder tree: every double tap or new folder calls updatelist,
 * which resets currentdir and refills the list, so whatever folder is shown when OK is pressed is
 * the answer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// Picks one line of a list (OK or a double tap); selection is its index, -1 for none. A list
    /// shown only to be read has just a Close button.
    /// </summary>
    public class Form_GeneralChoose : AAForm
    {
        protected ListBox LB_List = new ListBox();
        /// <summary>
        /// Stays -1 until the form closes, so it should be read only after ShowDialog returns.
        /// </summary>
        public int selection = -1;

        public Form_GeneralChoose(IList items, string title, float fontsize)
            : this(items, title, fontsize, -1)
        {
        }

        public Form_GeneralChoose(IList items, string title, float fontsize, int initial)
            : this(items, title, fontsize, initial, false)
        {
        }

        public Form_GeneralChoose(IList items, string title, float fontsize, bool readonlylist)
            : this(items, title, fontsize, -1, readonlylist)
        {
        }

        /// <summary>
        /// All public constructors lead here. initial defaults to -1 (nothing selected) and
        /// readonlylist to false.
        /// </summary>
        Form_GeneralChoose(IList items, string title, float fontsize, int initial, bool readonlylist)
        {
            dlgparts.MakeDialog(this, "Form_GeneralChoose", title, Point.Empty);
            FormBorderStyle = FormBorderStyle.Sizable;
            LB_List.Font = new Font(FontFamily.GenericSansSerif, fontsize);
            LB_List.Bounds = new Rectangle(8, 8, 284, 240);
            LB_List.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LB_List.HorizontalScrollbar = true;
            foreach (object item in items)
            {
                // Null items become empty lines, which keeps index positions equal to the
                // positions in items.
                LB_List.Items.Add(item == null ? "" : item.ToString());
            }
            // An out-of-range initial index is ignored rather than throwing.
            if (initial >= 0 && initial < LB_List.Items.Count) LB_List.SelectedIndex = initial;
            Controls.Add(LB_List);
            if (readonlylist)
            {
                // The only button returns Cancel, so a read-only list always leaves selection at
                // -1.
                Button close = dlgparts.AddButton(this, "but_close", AATools.GetTrText("_gl_Close", "Close"), DialogResult.Cancel, new Rectangle(8, 256, 284, 30));
                close.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                CancelButton = close;
            }
            else
            {
                dlgparts.AddOkCancel(this, 256, 300);
                // Only buttons exist besides the list at this point, so this anchors exactly the
                // OK and Cancel buttons to the bottom edge when the form is resized.
                foreach (Control c in Controls) if (c is Button) c.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                LB_List.DoubleClick += new EventHandler(LB_List_DoubleClick);
            }
            ClientSize = new Size(300, 294);
            FormClosing += new FormClosingEventHandler(Form_GeneralChoose_FormClosing);
        }

        void LB_List_DoubleClick(object sender, EventArgs e)
        {
            // A double tap on empty space, with no line selected, does nothing.
            if (LB_List.SelectedIndex >= 0) DialogResult = DialogResult.OK;
        }

        void Form_GeneralChoose_FormClosing(object sender, FormClosingEventArgs e)
        {
            // OK pressed with no line selected still gives -1, because SelectedIndex is -1 then.
            // Any result other than OK, including closing from the title bar, also gives -1.
            selection = (DialogResult == DialogResult.OK) ? LB_List.SelectedIndex : -1;
        }
    }

    /// <summary>
    /// Picks one entry of a list, starting at the given index.
    /// </summary>
    public class Form_ListPick : Form_GeneralChoose
    {
        /// <summary>
        /// The font is fixed at 9 points and a start index is required.
        /// </summary>
        public Form_ListPick(ArrayList items, string title, int initial)
            : base(items, title, 9f, initial)
        {
            Name = "Form_ListPick";
        }
    }

    /// <summary>
    /// Picks a folder: the current one's subfolders, ".." to go up, and (when allowed) a new
    /// subfolder. currentdir is the folder chosen; a start folder that does not exist starts in
    /// My Penmap.
    /// </summary>
    public class Form_FolderSelector : AAForm
    {
        Label LL_Current = new Label();
        ListBox LB_Folders = new ListBox();
        public string currentdir = "";

        public Form_FolderSelector(string startdir, bool allownew)
        {
            dlgparts.MakeDialog(this, "Form_FolderSelector", AATools.GetTrText("_gl_Folder", "Folder"), Point.Empty);
            LL_Current.Bounds = new Rectangle(8, 8, 284, 20);
            LB_Folders.Bounds = new Rectangle(8, 30, 284, 200);
            LB_Folders.DoubleClick += new EventHandler(LB_Folders_DoubleClick);
            Controls.Add(LL_Current);
            Controls.Add(LB_Folders);
            // The vertical position of the next button row. The optional new-folder button moves
            // OK and Cancel 36 pixels lower.
            int y = 236;
            if (allownew)
            {
                Button but_new = dlgparts.AddButton(this, "but_new", AATools.GetTrText("_gl_New", "New folder"), DialogResult.None, new Rectangle(8, y, 284, 30));
                but_new.Click += new EventHandler(but_new_Click);
                y += 36;
            }
            // The height returned by AddOkCancel, plus an 8 pixel margin, becomes the client
            // height.
            ClientSize = new Size(300, dlgparts.AddOkCancel(this, y, 300) + 8);
            updatelist(startdir);
        }

        /// <summary>
        /// Makes the folder current and lists its subfolders.
        /// </summary>
        public void updatelist(string dir)
        {
            // Null, empty or missing folders all fall back to
            // PEFolders.PE_folders.Folder_MyPenmap, so currentdir is never left empty.
            if (dir == null || dir == "" || !Directory.Exists(dir)) dir = PEFolders.PE_folders.Folder_MyPenmap;
            currentdir = dir;
            LL_Current.Text = dir;
            LB_Folders.Items.Clear();
            // ".." is offered only below a root, so navigation cannot go past the drive root.
            if (Directory.GetParent(dir) != null) LB_Folders.Items.Add("..");
            try
            {
                string[] subs = Directory.GetDirectories(dir);
                // Sorted case-insensitively, and only the last path segment is shown. The double
                // tap handler joins that segment back onto currentdir.
                Array.Sort(subs, StringComparer.OrdinalIgnoreCase);
                foreach (string s in subs) LB_Folders.Items.Add(Path.GetFileName(s));
            }
            catch
            {
            }
        }

        void LB_Folders_DoubleClick(object sender, EventArgs e)
        {
            string item = (string)LB_Folders.SelectedItem;
            if (item == null) return;
            if (item == "..")
            {
                updatelist(Directory.GetParent(currentdir).FullName);
            }
            else
            {
                updatelist(Path.Combine(currentdir, item));
            }
        }

        void but_new_Click(object sender, EventArgs e)
        {
            form_popkeyboard name = new form_popkeyboard("", "");
            name.Text = AATools.GetTrText("_gl_New", "New folder");
            if (name.ShowDialog(this) == DialogResult.OK && name.backstring.Trim() != "")
            {
                try
                {
                    // Surrounding spaces are trimmed, and an all-blank name is ignored above. An
                    // existing folder's name is not an error, since CreateDirectory then does
                    // nothing, and it simply opens that folder.
                    string dir = Path.Combine(currentdir, name.backstring.Trim());
                    Directory.CreateDirectory(dir);
                    // After creating the folder the dialog moves into it, so pressing OK right
                    // away selects the new folder.
                    updatelist(dir);
                }
                catch
                {
                }
            }
            name.Dispose();
        }
    }
}
