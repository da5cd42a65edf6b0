/*
 * Builds the per-column input widgets of an attribute-editing form: buttons, tree views, combo
 * boxes and date pickers, with laser-measurement icon buttons where the column calls for them.
 * Every creator follows the same steps. It sizes the control from the form's shared layout fields
 * (mainwd, mainht, comboht, iconWidth, iconHeight) and names it "X" plus the nameseq counter, then
 * increments that counter. It stores a buttgisinfo tag with the column ordinal and type, wires a
 * handler, adds the control to the parent, and reports the vertical space used through ref
 * myheight. The y argument is only read, except in the hidden variants, which place the control at
 * ystart, report zero height and restore y. Tree highlighting shares the foundCheckedNode flag
 * between clearNonSelected and clearChildNodes.
 */
namespace galnevex {
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using penmapcore.net;
    using GalsaNor;

    public partial class GIS_Editor : AAForm
    {
        /// <summary>
        /// Creates the calculate button for a column: a plain button of standard height with
        /// translated caption text, a GEOCALC-typed tag carrying the table, column and ordinal, and
        /// buttonCalc_Click as its click handler.
        /// </summary>
        private Button createCalc(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            myheight = this.mainht;
            Button control = new Button();
            // Every creator here takes the current counter for the name and then increments it, so
            // controls built one after another get distinct names such as X5 then X6.
            control.Name = "X" + this.nameseq;
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = true;
            control.Text = AATools.GetTrText("_gisCalc");
            control.Tag = new buttgisinfo(dt, dc, dc.Ordinal, GIScontroltype.GISTYPE_GEOCALC);
            control.Click += new EventHandler(this.buttonCalc_Click);
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Same as the overload above except that fromEdit is passed into the tag, so the shared
        /// click handler can tell the two uses apart from the tag alone.
        /// </summary>
        private Button createCalc(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight, bool fromEdit)
        {
            myheight = this.mainht;
            Button control = new Button();
            control.Name = "X" + this.nameseq;
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = true;
            control.Text = AATools.GetTrText("_gisCalc");
            control.Tag = new buttgisinfo(dt, dc, dc.Ordinal, GIScontroltype.GISTYPE_GEOCALC, fromEdit);
            control.Click += new EventHandler(this.buttonCalc_Click);
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Builds a tree-value button whose caption is the last segment of a caret-separated path,
        /// while the full path stays in the tag for the click handler.
        /// </summary>
        private Button CreateTree(int x, ref int y, Control parent, DataColumn dc, DataTable dt, ref int myheight, string pathtoselected)
        {
            myheight = this.mainht;
            Button control = new Button();
            control.Name = "X" + this.nameseq;
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = true;
            // An empty path falls back to the column's "DEFAULT TO" property, and the literal
            // "BLANK" there stands for no default.
            if (pathtoselected == "")
            {
                pathtoselected = primitives.FindProperty(dc, "DEFAULT TO");
                if (pathtoselected == "BLANK")
                    pathtoselected = "";
            }
            // Example: "Roads^Minor^Gravel" gives the caption "Gravel". An empty path splits into
            // one empty element, so the index Length - 1 is 0 and the caption is empty rather than
            // out of range.
            string[] pathParts = pathtoselected.Split('^');
            control.Text = pathParts[pathParts.Length - 1];
            control.Tag = new buttgisinfo(dt, dc, dc.Ordinal, pathtoselected, this.whichtype(dc));
            control.Click += new EventHandler(this.buttonTree_Click);
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Builds an inline TreeView whose height fits the larger of the root-item count and the
        /// widest branch, clamped to between 1 and 6 rows.
        /// </summary>
        private TreeView CreateTree(int x, ref int y, Control parent, DataColumn dc, ref int myheight)
        {
            int rowCount = this.intface.gismain.TreeStore.GetRootItemCount(dc.Table.TableName, dc.ColumnName);
            int widestBranch = this.intface.gismain.TreeStore.GetWidestBranch(dc.Table.TableName, dc.ColumnName);
            if (widestBranch > rowCount)
                rowCount = widestBranch;
            if (rowCount < 1)
                rowCount = 1;
            if (rowCount > 6)
                rowCount = 6;
            // Each row is 16 units plus a 4-unit margin, scaled by the form's height multiplier.
            // Example: 3 roots and a widest branch of 10 clamp to 6 rows, giving 4 + 96 = 100, or
            // 150 with a multiplier of 1.5.
            myheight = (int)((4 + rowCount * 16) * this.intface.multipliers.Height);
            TreeView control = new TreeView();
            control.Name = "X" + this.nameseq;
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = true;
            control.Tag = new buttgisinfo(this.whichtype(dc), dc.Ordinal, false);
            parent.Controls.Add(control);
            // The control is filled only after it is added to the parent. AfterSelect is attached
            // only after filling, so no selection made while the tree is populated runs the
            // highlight handler.
            this.intface.gismain.TreeStore.PopulateControl(dc.Table.TableName, dc.ColumnName, ref control);
            control.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
            return control;
        }

        /// <summary>
        /// Clears the red highlight from the first node that is red but not selected, searching
        /// depth-first from the top level, and stops after one node. The flag is reset here at the
        /// start of each call, and the recursive helper sets it to unwind every level once a node
        /// is found.
        /// </summary>
        private void clearNonSelected(TreeNodeCollection treeNodes)
        {
            this.foundCheckedNode = false;
            foreach (TreeNode treeNode in treeNodes)
            {
                // The IsSelected test keeps the newly selected node from being cleared, because it
                // is already selected when the AfterSelect handler calls this.
                if (!treeNode.IsSelected && treeNode.BackColor == Color.Red)
                {
                    treeNode.BackColor = Color.White;
                    this.foundCheckedNode = true;
                    break;
                }
                this.clearChildNodes(treeNode.Nodes);
                if (this.foundCheckedNode)
                    break;
            }
        }

        /// <summary>
        /// Recursive part of the search. It does not reset foundCheckedNode itself, so it relies on
        /// clearNonSelected having cleared the flag before the first descent.
        /// </summary>
        private void clearChildNodes(TreeNodeCollection childNodes)
        {
            foreach (TreeNode childNode in childNodes)
            {
                if (!childNode.IsSelected && childNode.BackColor == Color.Red)
                {
                    childNode.BackColor = Color.White;
                    this.foundCheckedNode = true;
                    break;
                }
                // After descending, a flag set deeper in the tree makes this loop break as well,
                // which stops the whole walk at the first cleared node.
                this.clearChildNodes(childNode.Nodes);
                if (this.foundCheckedNode)
                    break;
            }
        }

        /// <summary>
        /// Keeps exactly one node red: the previously highlighted node is turned white first, then
        /// the current selection is painted red.
        /// </summary>
        private void treeView_AfterSelect(object sender, EventArgs e)
        {
            TreeView treeView = (TreeView)sender;
            this.clearNonSelected(treeView.Nodes);
            treeView.SelectedNode.BackColor = Color.Red;
        }

        /// <summary>
        /// Sets a node property chosen by a lowercase name. "text", "imageindex" and "tag" are
        /// handled, and any other name returns without changing the node.
        /// </summary>
        private void SetAttributeValue(TreeNode node, string propertyName, string value)
        {
            if (propertyName == "text")
                node.Text = value;
            else if (propertyName == "imageindex")
            {
                // int.Parse throws FormatException for a non-numeric value and OverflowException
                // for one outside the int range.
                node.ImageIndex = int.Parse(value);
            }
            else
            {
                if (!(propertyName == "tag"))
                    return;
                node.Tag = value;
            }
        }

        /// <summary>
        /// Creates the numeric value button. When hidden, it is placed at ystart, made invisible,
        /// given no click handler and reported as zero height, so the caller's layout position is
        /// unaffected.
        /// </summary>
        private Button CreateDouble(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight, bool hidden)
        {
            // The caller's y is saved so the hidden branch below can put it back after the
            // temporary move to ystart.
            int savedY = y;
            if (hidden)
                y = this.ystart;
            myheight = this.mainht;
            Button control = new Button();
            control.Name = "X" + this.nameseq;
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = !hidden;
            control.Text = "";
            control.Tag = new buttgisinfo(this.whichtype(dc), dc.Ordinal, false);
            if (hidden)
            {
                myheight = 0;
                y = savedY;
            }
            else
                control.Click += new EventHandler(this.buttondouble_Click);
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Creates a combo box of combo height whose items come from the column's "ListBox"
        /// extended property. The table's origin property decides how that string is parsed.
        /// </summary>
        private ComboBox CreateComboBox(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            myheight = this.comboht;
            ComboBox control = new ComboBox();
            control.Name = "X" + this.nameseq;
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.Visible = true;
            control.Tag = new buttgisinfo(this.whichtype(dc), dc.Ordinal, true);
            PropertyCollection extendedProperties = dc.ExtendedProperties;
            string origin = "";
            if (extendedProperties != null)
            {
                // PropertyCollection derives from Hashtable, so the cast exposes its keys. All
                // keys are walked, but only "ListBox" is acted on.
                foreach (string key in ((Hashtable)extendedProperties).Keys)
                {
                    if (key == "ListBox")
                    {
                        origin = primitives.FindProperty(dt, ORIGIN);
                        // PenMap-origin lists are comma-separated "text@value" pairs. Example:
                        // "Oak@1,Ash@2,Elm" gives items Oak/1, Ash/2 and Elm with an empty value.
                        if (origin == "PenMap Format" || origin == "PenMap Generated")
                        {
                            string[] entries = ((string)((Hashtable)extendedProperties)[key]).Split(',');
                            char[] valueSeparator = new char[1] { '@' };
                            foreach (string text in entries)
                            {
                                // Only the first two '@'-separated parts are used, so anything
                                // after a second '@' is dropped.
                                string[] parts = text.Split(valueSeparator);
                                ComboboxItem comboboxItem = new ComboboxItem();
                                comboboxItem.Text = parts[0];
                                if (parts.Length > 1)
                                    comboboxItem.Value = parts[1];
                                else
                                    comboboxItem.Value = "";
                                control.Items.Add((object)comboboxItem);
                            }
                        }
                        else if (origin == "APL form")
                        {
                            // Lists from an APL form and from any other origin are both
                            // caret-separated plain strings added as text items with no separate
                            // value.
                            foreach (string item in ((string)((Hashtable)extendedProperties)[key]).Split('^'))
                                control.Items.Add((object)item);
                        }
                        else
                        {
                            foreach (string item in ((string)((Hashtable)extendedProperties)[key]).Split('^'))
                                control.Items.Add((object)item);
                        }
                    }
                }
            }
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Creates a date/time picker whose display mode comes from the column's "DATE TIME FORMAT"
        /// property. Hidden handling works as in CreateDouble, and no click handler is attached.
        /// </summary>
        private DateTimePicker CreateDateTimeBut(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight, bool hidden)
        {
            int savedY = y;
            if (hidden)
                y = this.ystart;
            myheight = this.mainht;
            DateTimePicker dateTimePicker = new DateTimePicker();
            dateTimePicker.Format = DateTimePickerFormat.Custom;
            dateTimePicker.ShowUpDown = false;
            string format = primitives.FindProperty(dc, "DATE TIME FORMAT");
            if (format != null && format != "")
            {
                dateTimePicker.CustomFormat = format;
                // Only the exact string "HH:mm:ss" selects the time mode with up-down arrows. Any
                // other non-empty format sets Short. WinForms applies CustomFormat only when
                // Format is Custom, so those columns show the system short date pattern.
                if (format == "HH:mm:ss")
                {
                    dateTimePicker.Format = DateTimePickerFormat.Time;
                    dateTimePicker.ShowUpDown = true;
                }
                else
                {
                    dateTimePicker.Format = DateTimePickerFormat.Short;
                    dateTimePicker.ShowUpDown = false;
                }
            }
            else
                dateTimePicker.CustomFormat = " hhhh:m  d-M-yy";
            dateTimePicker.Name = "X" + this.nameseq;
            this.nameseq++;
            dateTimePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            dateTimePicker.Location = new Point(x, y);
            dateTimePicker.Size = new Size(this.mainwd, myheight);
            dateTimePicker.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            dateTimePicker.Visible = !hidden;
            dateTimePicker.Tag = new buttgisinfo(this.whichtype(dc), dc.Ordinal, false);
            if (hidden)
            {
                myheight = 0;
                y = savedY;
            }
            parent.Controls.Add((Control)dateTimePicker);
            return dateTimePicker;
        }

        /// <summary>
        /// Creates a distance value button that leaves room on its right for three icon buttons.
        /// When the first collection method is not manual, distance, width and separation laser
        /// icons fill that room.
        /// </summary>
        private Button CreateDistance(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            // Example: mainwd 300 and iconWidth 40 leave a 180-wide value button, with icons at
            // x+180, x+220 and x+260.
            int valueWidth = this.mainwd - this.iconWidth - this.iconWidth - this.iconWidth;
            // Centres the icons on the value button. With iconHeight 32 and mainht 24 the offset
            // is 4, so icons sit at y - 4. Taller buttons give a negative offset, and integer
            // division drops a half unit.
            int iconOffset = (this.iconHeight - this.mainht) / 2;
            myheight = this.mainht;
            Button valueButton = new Button();
            valueButton.Name = "X" + this.nameseq;
            this.nameseq++;
            valueButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            valueButton.Location = new Point(x, y);
            valueButton.Size = new Size(valueWidth, myheight);
            valueButton.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            valueButton.Visible = true;
            valueButton.Text = "";
            valueButton.Tag = new buttgisinfo(this.whichtype(dc), dc.Ordinal, false);
            valueButton.Click += new EventHandler(this.buttondouble_Click);
            parent.Controls.Add(valueButton);
            // Split always returns at least one element, so the length test holds and only the
            // first entry is compared, case- and space-insensitively. Example: "Manual;Laser"
            // yields "manual" and no icons.
            string[] methods = primitives.FindProperty(dc, COLLECTIONMETHOD).Split(';');
            if (methods.Length > 0 && methods[0].ToString().ToLower().Trim() != "manual")
            {
                pmBitButton distanceButton = new pmBitButton();
                distanceButton.Name = "X" + this.nameseq;
                this.nameseq++;
                distanceButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                distanceButton.Location = new Point(x + valueWidth, y - iconOffset);
                distanceButton.Size = new Size(this.iconWidth, this.iconHeight);
                distanceButton.ImageName = "dist_laser";
                distanceButton.Visible = true;
                distanceButton.Text = "";
                distanceButton.Parent = parent;
                // Each icon's tag holds a reference to the value button alongside the column
                // ordinal, its extended properties, a call type and the float database type.
                distanceButton.Tag = new buttgisinfo(dc.Ordinal, dc.ExtendedProperties, GIScallType.GISCALLTYPE_DIST, GISdatabaseType.GISDBTYPE_FLOAT, valueButton, true);
                distanceButton.Click += new EventHandler(this.button_distance_click);
                parent.Controls.Add((Control)distanceButton);
                pmBitButton widthButton = new pmBitButton();
                widthButton.Name = "X" + this.nameseq;
                this.nameseq++;
                widthButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                widthButton.Location = new Point(x + valueWidth + this.iconWidth, y - iconOffset);
                widthButton.Size = new Size(this.iconWidth, this.iconHeight);
                widthButton.ImageName = "laser_width";
                widthButton.Visible = true;
                widthButton.Text = "";
                widthButton.Parent = parent;
                widthButton.Tag = new buttgisinfo(dc.Ordinal, dc.ExtendedProperties, GIScallType.GISCALLTYPE_FWWIDTH, GISdatabaseType.GISDBTYPE_FLOAT, valueButton, true);
                widthButton.Click += new EventHandler(this.button_diameter3_click);
                parent.Controls.Add((Control)widthButton);
                pmBitButton separationButton = new pmBitButton();
                separationButton.Name = "X" + this.nameseq;
                this.nameseq++;
                separationButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                separationButton.Location = new Point(x + valueWidth + this.iconWidth + this.iconWidth, y - iconOffset);
                separationButton.Size = new Size(this.iconWidth, this.iconHeight);
                separationButton.ImageName = "sep_dist_icon";
                separationButton.Visible = true;
                separationButton.Text = "";
                separationButton.Parent = parent;
                // The separation icon carries the same FWWIDTH call type as the width icon; only
                // its click handler differs.
                separationButton.Tag = new buttgisinfo(dc.Ordinal, dc.ExtendedProperties, GIScallType.GISCALLTYPE_FWWIDTH, GISdatabaseType.GISDBTYPE_FLOAT, valueButton, true);
                separationButton.Click += new EventHandler(this.button_diameter4_click);
                parent.Controls.Add((Control)separationButton);
            }
            return valueButton;
        }

        /// <summary>
        /// Creates a height value button. It reserves the same three-icon width as the distance
        /// control but places only one height laser icon, at the first slot, so the other two slots
        /// stay empty.
        /// </summary>
        private Button CreateHeight(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            int valueWidth = this.mainwd - this.iconWidth - this.iconWidth - this.iconWidth;
            int iconOffset = (this.iconHeight - this.mainht) / 2;
            myheight = this.mainht;
            Button valueButton = new Button();
            valueButton.Name = "X" + this.nameseq;
            this.nameseq++;
            valueButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            valueButton.Location = new Point(x, y);
            valueButton.Size = new Size(valueWidth, myheight);
            valueButton.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            valueButton.Visible = true;
            valueButton.Text = "";
            valueButton.Tag = new buttgisinfo(this.whichtype(dc), dc.Ordinal, false);
            valueButton.Click += new EventHandler(this.buttondouble_Click);
            parent.Controls.Add(valueButton);
            // The icon is added only when the first collection method is not "manual", compared
            // the same way as in CreateDistance.
            string[] methods = primitives.FindProperty(dc, COLLECTIONMETHOD).Split(';');
            if (methods.Length > 0 && methods[0].ToString().ToLower().Trim() != "manual")
            {
                pmBitButton heightButton = new pmBitButton();
                heightButton.Name = "X" + this.nameseq;
                this.nameseq++;
                heightButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                heightButton.Location = new Point(x + valueWidth, y - iconOffset);
                heightButton.Size = new Size(this.iconWidth, this.iconHeight);
                heightButton.ImageName = "ht_laser";
                heightButton.Visible = true;
                heightButton.Text = "";
                heightButton.Parent = parent;
                heightButton.Tag = new buttgisinfo(dc.Ordinal, dc.ExtendedProperties, GIScallType.GISCALLTYPE_HEIGHT, GISdatabaseType.GISDBTYPE_FLOAT, valueButton, true);
                heightButton.Click += new EventHandler(this.button_height_click);
                parent.Controls.Add((Control)heightButton);
            }
            return valueButton;
        }

        /// <summary>
        /// Creates a diameter value button with a diameter icon that is always added. A second
        /// width icon is added only for non-manual collection, and the third reserved slot stays
        /// empty.
        /// </summary>
        private Button CreateDiameter(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            int valueWidth = this.mainwd - this.iconWidth - this.iconWidth - this.iconWidth;
            int iconOffset = (this.iconHeight - this.mainht) / 2;
            myheight = this.mainht;
            Button valueButton = new Button();
            valueButton.Name = "X" + this.nameseq;
            this.nameseq++;
            valueButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            valueButton.Location = new Point(x, y);
            valueButton.Size = new Size(valueWidth, myheight);
            valueButton.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            valueButton.Visible = true;
            valueButton.Text = "";
            valueButton.Tag = new buttgisinfo(this.whichtype(dc), dc.Ordinal, false);
            valueButton.Click += new EventHandler(this.buttondouble_Click);
            parent.Controls.Add(valueButton);
            pmBitButton diameterButton = new pmBitButton();
            diameterButton.Name = "X" + this.nameseq;
            this.nameseq++;
            diameterButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            diameterButton.Location = new Point(x + valueWidth, y - iconOffset);
            diameterButton.Size = new Size(this.iconWidth, this.iconHeight);
            diameterButton.ImageName = "laser_width_plus";
            diameterButton.Visible = true;
            diameterButton.Parent = parent;
            // Both icons carry the DIA call type and differ only in their click handlers.
            diameterButton.Tag = new buttgisinfo(dc.Ordinal, dc.ExtendedProperties, GIScallType.GISCALLTYPE_DIA, GISdatabaseType.GISDBTYPE_FLOAT, valueButton, true);
            diameterButton.Click += new EventHandler(this.button_diameter_click);
            parent.Controls.Add((Control)diameterButton);
            string[] methods = primitives.FindProperty(dc, COLLECTIONMETHOD).Split(';');
            if (methods.Length > 0 && methods[0].ToString().ToLower().Trim() != "manual")
            {
                pmBitButton widthButton = new pmBitButton();
                widthButton.Name = "X" + this.nameseq;
                this.nameseq++;
                widthButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                widthButton.Location = new Point(x + valueWidth + this.iconWidth, y - iconOffset);
                widthButton.Size = new Size(this.iconWidth, this.iconHeight);
                widthButton.ImageName = "laser_width";
                widthButton.Visible = true;
                widthButton.Text = "";
                widthButton.Parent = parent;
                widthButton.Tag = new buttgisinfo(dc.Ordinal, dc.ExtendedProperties, GIScallType.GISCALLTYPE_DIA, GISdatabaseType.GISDBTYPE_FLOAT, valueButton, true);
                widthButton.Click += new EventHandler(this.button_diameter2_click);
                parent.Controls.Add((Control)widthButton);
            }
            return valueButton;
        }

        /// <summary>
        /// Creates a photo button for the column and registers its caption in the image list combo
        /// box.
        /// </summary>
        private Button CreatePhoto(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            myheight = this.mainht;
            Button control = new Button();
            control.Name = "X" + this.nameseq;
            // The name is recorded before nameseq is incremented, so the listed name matches this
            // control. Listing it keeps the button in the set named as always enabled.
            this.AlwaysEnabledNames.Add(control.Name);
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = true;
            control.Text = "";
            control.Parent = parent;
            // The caption goes into the tag as well as the image list, linking this button to its
            // list entry by caption.
            control.Tag = new buttgisinfo(dc.Caption, this.whichtype(dc), dc.Ordinal, false);
            control.Click += new EventHandler(this.button_photo_Click);
            parent.Controls.Add(control);
            this.comboBox_imglist.Items.Add((object)dc.Caption);
            return control;
        }

        /// <summary>
        /// Creates a sketch button. It works like CreatePhoto except that its click handler differs
        /// and the caption goes to the sketch list combo box.
        /// </summary>
        private Button CreateSketch(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            myheight = this.mainht;
            Button control = new Button();
            control.Name = "X" + this.nameseq;
            // Sketch buttons join the always-enabled names in the same way as photo buttons.
            this.AlwaysEnabledNames.Add(control.Name);
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = true;
            control.Text = "";
            control.Parent = parent;
            control.Tag = new buttgisinfo(dc.Caption, this.whichtype(dc), dc.Ordinal, false);
            control.Click += new EventHandler(this.button_sketch_Click);
            parent.Controls.Add(control);
            this.comboBox_sketchlist.Items.Add((object)dc.Caption);
            return control;
        }

        /// <summary>
        /// Creates a fingerprint button. It works like CreatePhoto except that its click handler
        /// differs and the caption goes to the fingerprint combo box.
        /// </summary>
        private Button CreateFingerprint(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            myheight = this.mainht;
            Button control = new Button();
            control.Name = "X" + this.nameseq;
            this.AlwaysEnabledNames.Add(control.Name);
            this.nameseq++;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Location = new Point(x, y);
            control.Size = new Size(this.mainwd, myheight);
            control.Font = primitives.GetSafeFont(this.fontname, this.fontsize, this.fontstyle);
            control.ForeColor = Color.Black;
            control.Visible = true;
            control.Text = "";
            control.Parent = parent;
            control.Tag = new buttgisinfo(dc.Caption, this.whichtype(dc), dc.Ordinal, false);
            control.Click += new EventHandler(this.button_fingerprint_Click);
            parent.Controls.Add(control);
            // Each photo, sketch and fingerprint column adds one caption to its own combo box. Two
            // columns with the same caption therefore produce duplicate entries.
            this.comboBox_fprint.Items.Add((object)dc.Caption);
            return control;
        }
    }
}
