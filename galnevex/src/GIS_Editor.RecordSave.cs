/*
 * Builds the data-entry side of a GIS record editor form. It creates file-picker buttons for
 * columns, collects the values typed into the current panel's controls into a DataRow, and checks
 * compulsory fields. When a row changed, it writes a status flag, adds or replaces the row through
 * the intface.gismain wrappers, and moves the first linked graphic to a layer chosen in the form.
 * Photo, sketch, fingerprint and attached-file previews are loaded into their canvases by the
 * Present* methods. The maintain_* click handlers open a capture dialog when a button has no
 * filename yet, then show the preview. These methods share the form's state: editrow, pickedtable,
 * pp, PMgraphics, the last-clicked buttons and the cached preview images.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Resources;
using System.Drawing;
using System.Globalization;
using Microsoft.Drawing;

using GalsaNor;
using penmapcore.net;

namespace galnevex {
    public partial class GIS_Editor : AAForm {

        /// <summary>
        /// Formats a XF button usually holding an .xnn relative filename
        /// </summary>
        private Button CreateXFile(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight) {
            // The caller gets the control height back through the ref parameter; y is taken by ref
            // but not moved here, so the caller advances its own layout position.
            myheight = mainht;
            Button b = new Button();
            // nameseq is read and then incremented, so successive buttons get distinct names such
            // as X0, X1. Each name is also recorded in AlwaysEnabledNames.
            b.Name = "X" + this.nameseq.ToString();
            AlwaysEnabledNames.Add(b.Name);
            nameseq++;
            b.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            b.Location = new Point(x, y);
            b.Size = new Size(mainwd, myheight);
            b.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            b.ForeColor = Color.Black;
            b.Visible = true;
            b.Text = "";
            b.Parent = parent;
            // depopulatepanel reads this buttgisinfo back from the Tag. Its columnindex selects
            // the DataRow column to write, and its gistype chooses how the button's value is
            // stored.
            b.Tag = new buttgisinfo(dc.Caption, whichtype(dc), dc.Ordinal);
            // A click goes to button_xfile_Click; the button starts with empty text, which stands
            // for no attached file yet.
            b.Click+=new EventHandler(button_xfile_Click);
            parent.Controls.Add(b);
            // comboBox_XFlist gains one caption entry per button created, in creation order.
            this.comboBox_XFlist.Items.Add(dc.Caption);
            return b;
        }

        /// <summary>
        /// Collects field values from the current tab controls into our local record.
        /// Optionally compares the result with the original record values and makes changes
        /// into the (changed) DataTable if differences exist.
        /// </summary>
        /// <returns>false if record could not be built</returns>
        private bool depopulatepanel(bool checkonly) {
            // The target table is chosen by pickedtable; every column index below refers to this
            // table's columns.
            DataTable dt = intface.gismain.dataSet.Tables[this.pickedtable];
            DataColumnCollection collc = dt.Columns;
            DataRow dr;
            DataRow dr_original = null;
            string useflag = "";

            // The layer name to assign later starts as the last tree layer. A combobox item with a
            // non-empty Value further down can replace it.
            if (null != lastTreeLayer && lastTreeLayer != "") {
                useflag = lastTreeLayer;
            }

            // A negative editrow means a new record, so a detached row with column defaults is
            // filled instead of an existing one.
            if (this.editrow < 0) {
                dr = dt.NewRow();
            } else {
                // An editrow past the end of the table cannot be edited, so the method reports
                // failure before touching any control.
                if (this.editrow >= dt.Rows.Count) {
                    return false;
                } else {
                    dr = intface.gismain.WRAP_GIS_GetRow(dt, this.editrow);
                    // dr_original is a value-by-value copy of the row before editing, so the
                    // replace call near the end can receive both the old and the new item arrays.
                    dr_original = dt.NewRow();
                    for (int j = 0; j < dr.ItemArray.Length; j++) {
                        object o = dr[j];
                        dr_original[j] = o;
                    }
                }
            }

            // Column 2 holds a status string. "4" maps to TYPE3, "2" to TYPE2, "0" to NODRAW, and
            // anything else to DRAW. If reading column 2 throws, for example on a table with fewer
            // than three columns, the default DRAW is kept.
            GISstatusmodes drawflag = GISstatusmodes.GMOD_DRAW;
            try {
                string dswitch = dr[2].ToString();
                switch (dswitch) {
                    case "4":
                        drawflag = GISstatusmodes.GMOD_DRAW_TYPE3;
                        break;
                    case "2":
                        drawflag = GISstatusmodes.GMOD_DRAW_TYPE2;
                        break;
                    case "0":
                        drawflag = GISstatusmodes.GMOD_NODRAW;
                        break;
                    default:
                        drawflag = GISstatusmodes.GMOD_DRAW;
                        break;
                }
            } catch {
                // defaults
            }

            // check if this is a preexisting data row
            List<string> np = new List<string>();
            // Snapshot of every column as a string before the controls are read. It is compared
            // with a second snapshot after filling, to decide whether anything changed.
            for(int j=0;j<dr.ItemArray.Length;) np.Add(dr[j++].ToString());

            // Only panels whose Tag string equals pp are read. The exact type-name test also skips
            // any control derived from Panel.
            foreach (TabPage tabpage in tabControl1.TabPages) {
                foreach (Control p in tabpage.Controls) {
                    if (p.GetType().ToString() == "System.Windows.Forms.Panel") {
                        // code with a panel

                        Panel panelUSE = (Panel)p;
                        if (this.pp == (string)panelUSE.Tag) {
                            foreach (Control q in panelUSE.Controls) {
                                if (null != q) {
                                    // Controls without a Tag are skipped. Any Tag that is present
                                    // is cast to buttgisinfo, so a Tag of another type would throw
                                    // here.
                                    if (null != q.Tag) {
                                        buttgisinfo bk = (buttgisinfo)q.Tag;
                                        // Only controls bound to a column, with a non-zero type,
                                        // and not flagged instrumentFire are stored.
                                        if (bk.columnindex >= 0 && bk.gistype != 0 && !bk.instrumentFire) {
                                            // The column's COMPULSORY property counts as set only
                                            // when it reads "true", ignoring case and surrounding
                                            // spaces.
                                            string C = primitives.FindProperty(dt.Columns[bk.columnindex], "COMPULSORY");
                                            if (C.ToLower().Trim() == "true") {
                                                // An empty compulsory control stops the whole
                                                // collection with a message and a false result. The
                                                // one exception is a TreeView: its Text may be empty
                                                // as long as a node is selected.
                                                if (null == q.Text || q.Text == "") {
                                                    // must be a treeview
                                                    if (q.GetType().ToString() != "System.Windows.Forms.TreeView") {
                                                        MessageBox.Show(dt.Columns[bk.columnindex].ColumnName.ToString() + " " + AATools.GetTrText("_messx104"));
                                                        this.BringToFront();
                                                        return false;
                                                    }
                                                    TreeView treeview = (TreeView)q;
                                                    TreeNode tn = treeview.SelectedNode;
                                                    // A compulsory tree with no selected node also
                                                    // aborts the save, with a different message.
                                                    if (null == tn) {
                                                        MessageBox.Show(dt.Columns[bk.columnindex].ColumnName.ToString() + " " + AATools.GetTrText("_messx105"));
                                                        return false;
                                                    }
                                                }
                                            }
                                            // Comboboxes are handled here whatever their gistype.
                                            // An index outside the item range, such as -1 for no
                                            // selection, writes an empty string.
                                            if (bk.iscombobox) {
                                                ComboBox cb = (ComboBox)q;
                                                int k = cb.SelectedIndex;
                                                if (k >= 0 && k < cb.Items.Count) {
                                                    switch (bk.gistype) {
                                                        case GIScontroltype.CheckBox:
                                                            // For a CheckBox-typed combobox, index 0 means false
                                                            // and any later index means true. With items No/Yes,
                                                            // choosing Yes stores true.
                                                            if (k > 0) {
                                                                dr[bk.columnindex] = true;
                                                            } else {
                                                                dr[bk.columnindex] = false;
                                                            }
                                                            break;
                                                        default:
                                                            // The column receives the item's text. A ComboboxItem's
                                                            // non-empty Value also becomes the layer name used below;
                                                            // items read from a .txt or .dbf list are plain text.
                                                            dr[bk.columnindex] = cb.Items[cb.SelectedIndex].ToString();
                                                            ComboboxItem ci = cb.Items[cb.SelectedIndex] as ComboboxItem;
                                                            string dumValue = ci == null ? null : (string)ci.Value;
                                                            if (dumValue != null && dumValue != "") {
                                                                useflag = dumValue;
                                                            }
                                                            break;
                                                    }
                                                } else {
                                                    dr[bk.columnindex] = "";
                                                }
                                            } else {  // not a combobox
                                                // Each case below ends with continue, which skips
                                                // the generic write of q.Text after the switch. Only
                                                // the cases that break fall through to that write.
                                                switch (bk.gistype) {
                                                    case GIScontroltype.CheckBox:
                                                        CheckBox cb = (CheckBox)q;
                                                        dr[bk.columnindex] = cb.Checked;
                                                        continue;
                                                    case GIScontroltype.BytevalueBox:
                                                        // Empty text stores 0. Text that fails to parse,
                                                        // including an out-of-range value such as 300, also
                                                        // stores 0, and the user sees a message only when
                                                        // reporterrors is set. byte.Parse here uses the
                                                        // current culture.
                                                        byte b = 0;
                                                        if (q.Text != string.Empty) {
                                                            try {
                                                                b = byte.Parse(q.Text);
                                                            } catch {
                                                                b = 0;
                                                                if (this.reporterrors) {
                                                                    MessageBox.Show(AATools.GetTrText("_gisErrorByteMess") + " " + q.Text);
                                                                }
                                                            }
                                                            dr[bk.columnindex] = b;
                                                        } else {
                                                            dr[bk.columnindex] = b;
                                                        }
                                                        continue;
                                                    case GIScontroltype.ShortIntegerBox:
                                                        // Follows the same pattern as the byte case: empty
                                                        // or unparsable text becomes 0, and a message is
                                                        // shown only under reporterrors.
                                                        short smv = 0;
                                                        if (q.Text != string.Empty) {
                                                            try {
                                                                smv = short.Parse(q.Text);
                                                            } catch {
                                                                smv = 0;
                                                                if (this.reporterrors) {
                                                                    MessageBox.Show(AATools.GetTrText("_gisErrorIntMess") + " " + q.Text);
                                                                }
                                                            }
                                                            dr[bk.columnindex] = smv;
                                                        } else {
                                                            dr[bk.columnindex] = smv;
                                                        }
                                                        continue;
                                                    case GIScontroltype.IntegerValueBox:
                                                        int intv = 0;
                                                        if (q.Text != string.Empty) {
                                                            try {
                                                                intv = int.Parse(q.Text);
                                                            } catch {
                                                                intv = 0;
                                                                if (this.reporterrors) {
                                                                    MessageBox.Show(AATools.GetTrText("_gisErrorIntMess") + " " + q.Text);
                                                                }
                                                            }
                                                            // The integer is written only for column indexes
                                                            // above 0, so column 0 never receives a value from
                                                            // an integer box, although the outer check admits
                                                            // index 0.
                                                            if (bk.columnindex > 0) {
                                                                dr[bk.columnindex] = intv;
                                                            }
                                                        } else {
                                                            if (bk.columnindex > 0) {
                                                                dr[bk.columnindex] = intv;
                                                            }
                                                        }
                                                        continue;
                                                    case GIScontroltype.LongValueBox:
                                                        // Same rule for 64-bit values: empty or unparsable
                                                        // text stores 0, with an optional message.
                                                        Int64 lv = 0;
                                                        if (q.Text != string.Empty) {
                                                            try {
                                                                lv = long.Parse(q.Text);
                                                            } catch {
                                                                lv = 0;
                                                                if (this.reporterrors) {
                                                                    MessageBox.Show(AATools.GetTrText("_gisErrorIntMess") + " " + q.Text);
                                                                }
                                                            }
                                                            dr[bk.columnindex] = lv;
                                                        } else {
                                                            dr[bk.columnindex] = lv;
                                                        }
                                                        continue;
                                                    case GIScontroltype.DecimalValueBox:
                                                    case GIScontroltype.DecimalValueBoxWithCalculator:
                                                        Decimal dec = 0;
                                                        // When the box still shows the translated calculator
                                                        // label (compared trimmed and case-insensitive), the
                                                        // column gets 0. Otherwise empty text leaves the
                                                        // column's current value untouched.
                                                        if (q.Text.ToLower().Trim() != AATools.GetTrText("_gisCalc").ToLower().Trim()) {
                                                            if (q.Text != string.Empty) {
                                                                try {
                                                                    // Parsing uses the invariant culture, so "12.5"
                                                                    // becomes 12.5 whatever the device locale. A comma
                                                                    // is treated as a group separator, so "1,5" parses
                                                                    // as 15.
                                                                    dec = Decimal.Parse(q.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                                                } catch {
                                                                    dec = 0;
                                                                    if (this.reporterrors) {
                                                                        MessageBox.Show(AATools.GetTrText("_gisErrorDecMess") + " " + q.Text);
                                                                    }
                                                                }
                                                                dr[bk.columnindex] = dec;
                                                            }
                                                        } else {
                                                            dr[bk.columnindex] = dec;
                                                        }
                                                        continue;
                                                    case GIScontroltype.DoubleValueBox:
                                                        double d = 0;
                                                        // Same three-way rule as the decimal case: the
                                                        // calculator label stores 0, empty text keeps the
                                                        // old value, and otherwise the invariant-culture
                                                        // parse is used, with 0 on failure.
                                                        if (q.Text.ToLower().Trim() != AATools.GetTrText("_gisCalc").ToLower().Trim()) {
                                                            if (q.Text != string.Empty) {
                                                                try {
                                                                    d = double.Parse(q.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                                                } catch {
                                                                    d = (double)0;
                                                                    if (this.reporterrors) {
                                                                        MessageBox.Show(AATools.GetTrText("_gisErrorDblMess") + " " + q.Text);
                                                                    }
                                                                }
                                                                dr[bk.columnindex] = d;
                                                            }
                                                        } else {
                                                            dr[bk.columnindex] = d;
                                                        }
                                                        continue;
                                                    case GIScontroltype.FloatValueBox:
                                                        float f = 0;
                                                        // Float values follow the same rule as double: label
                                                        // gives 0, empty keeps the old value, and the
                                                        // invariant-culture parse falls back to 0.
                                                        if (q.Text.ToLower().Trim() != AATools.GetTrText("_gisCalc").ToLower().Trim()) {
                                                            if (q.Text != string.Empty) {
                                                                try {
                                                                    f = float.Parse(q.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                                                } catch {
                                                                    f = (float)0;
                                                                    if (this.reporterrors) {
                                                                        MessageBox.Show(AATools.GetTrText("_gisErrorFltMess") + " " + q.Text);
                                                                    }
                                                                }
                                                                dr[bk.columnindex] = f;
                                                            }
                                                        } else {
                                                            dr[bk.columnindex] = f;
                                                        }
                                                        continue;
                                                    case GIScontroltype.GETRELPATH: // file picker
                                                        string dn = "";
                                                        try {
                                                            // The stored filename comes from the columnstring of
                                                            // the button's own buttgisinfo, not from the button
                                                            // text. If the control is not a Button or its Tag is
                                                            // not buttgisinfo, an empty string is stored.
                                                            Button but = (Button)q;
                                                            buttgisinfo but_binfo = (buttgisinfo)but.Tag;

                                                            DataColumn dc = dt.Columns[bk.columnindex];
                                                            string dums = primitives.FindProperty(dc, "Full Path or Leaf");
                                                            if (dums.ToLower() == "leaf") {
                                                                dn = but_binfo.columnstring;
                                                            } else {
                                                                dn =  but_binfo.columnstring;
                                                            }
                                                        } catch {
                                                            dn = "";
                                                        }
                                                        dr[bk.columnindex] = dn;
                                                        continue;

                                                    case GIScontroltype.HEIGHT_ADJUST:
                                                    case GIScontroltype.WIDTH_ADJUST:
                                                        // Width and height adjustments are parsed as doubles
                                                        // in the invariant culture. Empty text leaves the
                                                        // column unchanged; unparsable text stores 0.
                                                        if (q.Text != null) {
                                                            double defheight = 0;
                                                            if (q.Text != "") {
                                                                try {
                                                                    defheight = double.Parse(q.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                                                } catch {
                                                                    defheight = 0;
                                                                    if (this.reporterrors) {
                                                                        MessageBox.Show(AATools.GetTrText("_gisErrorSizesMess") + " " + q.Text);
                                                                    }
                                                                }
                                                                dr[bk.columnindex] = defheight;
                                                            }
                                                        }
                                                        continue;

                                                    case GIScontroltype.SingleChar:
                                                        // Only the first character is kept: "AB" stores 'A',
                                                        // and empty text stores a space.
                                                        char c = ' ';
                                                        if (q.Text.Length > 0) {
                                                            c = q.Text[0];
                                                        }
                                                        dr[bk.columnindex] = c;
                                                        continue;

                                                    case GIScontroltype.DateTimePicker:
                                                        // A date shown on a Button is parsed from its text
                                                        // by primitives.ParseDateTime. A real DateTimePicker
                                                        // stores its Value only when its text is non-empty.
                                                        if (q.GetType().ToString() == "System.Windows.Forms.Button") {
                                                            DateTime dt1 = primitives.ParseDateTime(q.Text);
                                                            dr[bk.columnindex] = dt1;
                                                        } else {
                                                            DateTimePicker dtpx = (DateTimePicker)q;
                                                            if (q.Text.Length > 0) {
                                                                dr[bk.columnindex] = dtpx.Value;
                                                            }
                                                        }
                                                        continue;

                                                    case GIScontroltype.ShowHideOption:
                                                        string rres = "";
                                                        RadioButton rb = new RadioButton();
                                                        bool done = false;
                                                        // The scan starts at child index 1, so the first
                                                        // child is never read. Every later child is cast to
                                                        // RadioButton, and the text of the first checked one
                                                        // is stored. With none checked, an empty string is
                                                        // stored.
                                                        for (int j = 1; j < q.Controls.Count; j++) {
                                                            if (!done) {
                                                                rb = (RadioButton)q.Controls[j];
                                                                if (rb.Checked) {
                                                                    rres = rb.Text;
                                                                    done = true;
                                                                }
                                                            }
                                                        }
                                                        dr[bk.columnindex] = rres;
                                                        continue;

                                                    case GIScontroltype.RedDrawingPicker:
                                                    case GIScontroltype.RedInkPicker:
                                                    case GIScontroltype.BlueInkPicker:
                                                        // Picker controls store their text as is, for
                                                        // example a filename chosen by the picker.
                                                        if (null != q.Text) {
                                                            dr[bk.columnindex] = q.Text;
                                                        }
                                                        continue;

                                                    // These output and list types, plus any unlisted
                                                    // type, break out of the switch so that the plain
                                                    // text write below applies to them.
                                                    case GIScontroltype.FireNumericOutput:
                                                    case GIScontroltype.TimeOutput:
                                                    case GIScontroltype.StringOutput:
                                                    case GIScontroltype.IntegerOutput:
                                                    case GIScontroltype.DateOutput:
                                                    case GIScontroltype.DecimalOutput:
                                                    case GIScontroltype.TimeInSecondsBox:
                                                    case GIScontroltype.DropdownMinuteTimes:
                                                    case GIScontroltype.DropdownWithCalculation:
                                                    case GIScontroltype.StringListPicker:
                                                    default:
                                                        break;
                                                }
                                                // Fallback for comboboxes that passed the compulsory
                                                // check is not reached here. This line serves only
                                                // the non-combobox types that broke out of the
                                                // switch.
                                                if (q.Text != null) {
                                                    dr[bk.columnindex] = q.Text;
                                                }
                                            }
                                        }
                                    }
                                }
                            } // each control
                        } // if tag ==
                    } // it's a panel
                } // for each control in tabpage
            } // for each tabpage

            // With checkonly set, the method ends after validation and filling dr: nothing is
            // added, replaced or re-layered.
            if (!checkonly) {
                // The store's paused state is saved and cleared for the duration of the add or
                // replace, then put back after the save block.
                bool wp = penmapcore.net.global.thestore.WRAP.PausedState;
                penmapcore.net.global.thestore.WRAP.PausedState = false;

                // check if we've changed anything
                List<string> np2 = new List<string>();
                // A second snapshot taken after all controls were read. Both lists come from the
                // same row, so they have the same length.
                for (int j = 0; j < dr.ItemArray.Length; ) np2.Add(dr[j++].ToString());
                // A record that is not PreExisting always counts as changed. A pre-existing one
                // counts as changed only if some column's string form differs, so retyping "5"
                // over "5" saves nothing.
                bool changed = true;
                if (PreExisting) {
                    changed = false;
                    if (np.Count == np2.Count) {
                        for (int j = 0; j < np.Count; j++) {
                            if (!changed && np[j].CompareTo(np2[j]) != 0) changed = true;
                        }
                    }
                }
                if (changed) {
                    try {
                        // store the status flags
                        if (dt.Columns[2].ReadOnly) dt.Columns[2].ReadOnly = false;
                        // NODRAW and TYPE2 are both written back as "2"; DRAW, TYPE3 and anything
                        // else as "1". For example, status "0" becomes "2" and "4" becomes "1".
                        switch (drawflag) {
                            case GISstatusmodes.GMOD_NODRAW:
                            case GISstatusmodes.GMOD_DRAW_TYPE2:
                                dr[2] = "2";
                                break;
                            case GISstatusmodes.GMOD_DRAW:
                            default:
                                dr[2] = "1";
                                break;
                        }
                    } catch (Exception e) {
                        MessageBox.Show(e.Message);
                    }
                    // A new row in dataonly mode is returned through retDR and not added to the
                    // table. Otherwise it is added together with the linked graphics, and the
                    // wrapper's result becomes savedrow.
                    if (this.editrow < 0) {
                        if (this.dataonly) {
                            this.retDR = dr;
                        } else {
                            savedrow = intface.gismain.WRAP_GIS_AddRow(dt, dr, this.PMgraphics);
                        }
                    } else {
                        // For an edited row the table's changes are accepted first. The wrapper
                        // then receives the before and after item arrays along with the row index.
                        dt.AcceptChanges();
                        if (null != dr_original) {
                            intface.gismain.WRAP_GIS_RowHasBeenReplaced(dt, dr_original.ItemArray, dr.ItemArray, editrow);
                        } else {
                            useflag = "";
                        }
                        savedrow = this.editrow;
                    }

                    // When a layer name was gathered and at least one graphic is linked, only the
                    // first graphic in PMgraphics is moved. Its layer index is looked up by name
                    // and the graphic is written back with ReplaceGraphic.
                    if (null != useflag && useflag != "" && this.PMgraphics.Count > 0) {
                        int gidx = this.PMgraphics[0];
                        int lay = penmapcore.net.global.thestore.GetLayerIndex(useflag);
                        graphics igg = penmapcore.net.global.thestore.WRAP.GFX_GetData(gidx);
                        if (null != igg) {
                            igg.layerindex = lay;
                            penmapcore.net.global.thestore.ReplaceGraphic(igg, gidx);
                        }
                    }


                }

                // Restores the paused state saved before the save block.
                penmapcore.net.global.thestore.WRAP.PausedState = wp;
            }
            // True means the record was built. It does not mean anything was saved, which also
            // happens when nothing changed or only a check was requested.
            return true;
        }

        /////////////////

        private void PresentPhoto(string leafname) {
            // Photos are resolved by leaf name inside the photos folder.
            string temppath = PEFolders.PE_folders.Folder_Photos + "\\" + leafname;
            // An empty leaf name disposes the cached photo and hides the error label, leaving a
            // blank canvas.
            if (leafname == "") {
                if (null != photo_img) ((IDisposable)photo_img).Dispose();
                photo_img = null;
                LL_BadMessage.Hide();
            } else {
                try {
                    // The image is decoded through the imaging factory and reduced to a thumbnail
                    // that fits the canvas.
                    IImagingFactory imgfact = ImagingFactory.GetImaging();
                    IImage image;
                    imgfact.CreateImageFromFile(temppath, out image);

                    ImageInfo imageInfo;
                    image.GetImageInfo(out imageInfo);

                    int w = (int)imageInfo.Width;
                    int h = (int)imageInfo.Height;
                    int tr_w = this.canvas.Width;
                    int th_w = this.canvas.Height;
                    // asp_im is the width ratio and asp_tr the height ratio; the larger one limits
                    // the fit. A 2000x1000 photo on a 400x300 canvas gives 5 and 3.33, so the
                    // thumbnail is 400x200. A 1600x1200 photo on 320x240 gives 5 and 5, so it is
                    // 320x240.
                    double asp_im = (double)w / (double)tr_w;
                    double asp_tr = (double)h / (double)th_w;

                    uint t_w = 0;
                    uint t_h = 0;
                    if (asp_im > asp_tr) {
                        t_w = (uint)tr_w;
                        t_h = (uint)((double)h / asp_im);
                    } else {
                        t_w = (uint)((double)w / asp_tr);
                        t_h = (uint)th_w;
                    }

                    image.GetThumbnail(t_w, t_h, out photo_img);
                    ((IDisposable)image).Dispose();

                    LL_BadMessage.Hide();
                } catch (Exception) {
                    // Any load or thumbnail failure shows the bad-file label and drops the cached
                    // photo.
                    LL_BadMessage.Show();
                    if (null != photo_img) ((IDisposable)photo_img).Dispose();
                    photo_img = null;
                }
            }
            // With no photo to show, the canvas is cleared to white straight away, before the
            // refresh repaints it.
            if (photo_img == null) {
                Graphics g = this.canvas.CreateGraphics();
                g.Clear(Color.White);
            }
            this.canvas.Refresh();
        }

        private void PresentSketch(string leafname) {
            // Sketches are loaded at full size as a Bitmap, with no thumbnail step. A load failure
            // simply leaves no image, with no error label.
            string temppath = PEFolders.PE_folders.Folder_Sketches + "\\" + leafname;
            if (leafname == "") {
                sketch_img = null;
            } else {
                try {
                    sketch_img = new System.Drawing.Bitmap(temppath);
                } catch {
                    sketch_img = null;
                }
            }
            if (null == sketch_img) {
                Graphics gx = this.canvas_sk.CreateGraphics();
                gx.Clear(Color.White);
            }
            // Invalidate followed by Update forces the sketch canvas to repaint at once rather
            // than at the next idle paint.
            this.canvas_sk.Invalidate();
            this.canvas_sk.Update();
        }

        private void PresentFingerprint(string leafname) {
            // Works the same way as the sketch preview, but reads from the fingerprint folder and
            // draws on the fingerprint canvas.
            string temppath = PEFolders.PE_folders.Folder_Fingerprint + "\\" + leafname;
            if (leafname == "") {
                fprint_img = null;
            } else {
                try {
                    fprint_img = new System.Drawing.Bitmap(temppath);
                } catch {
                    fprint_img = null;
                }
            }
            if (null == fprint_img) {
                Graphics gf = this.canvas_fp.CreateGraphics();
                gf.Clear(Color.White);
            }
            this.canvas_fp.Invalidate();
            this.canvas_fp.Update();
        }

        /// <summary>
        /// Shows either an image for .jpg and .bmp and .png and .tif
        /// or for others, shows an audio/video/document icon.
        /// </summary>
        private void PresentXfile(string leafname) {
            // Attached files are resolved by leaf name inside the xfiles folder; an empty name
            // clears the preview and hides the error label.
            string temppath = PEFolders.PE_folders.Folder_Xfiles + "\\" + leafname;
            if (leafname == "") {
                if (null != this.XF_img) ((IDisposable)this.XF_img).Dispose();
                this.XF_img = null;
                LL_BadMessage.Hide();
            } else if (
                leafname.ToLower().EndsWith("jpg")
                || leafname.ToLower().EndsWith("bmp")
                || leafname.ToLower().EndsWith("png")
                || leafname.ToLower().EndsWith("tif")
            ) {
                // image file
                try {
                    IImagingFactory imgfact = ImagingFactory.GetImaging();
                    IImage image;
                    imgfact.CreateImageFromFile(temppath, out image);

                    ImageInfo imageInfo;
                    image.GetImageInfo(out imageInfo);

                    int w = (int)imageInfo.Width;
                    int h = (int)imageInfo.Height;
                    int tr_w = this.canvas_XF.Width;
                    int th_w = this.canvas_XF.Height;
                    // Uses the same fit-to-canvas arithmetic as the photo preview, but against the
                    // attached-file canvas.
                    double asp_im = (double)w / (double)tr_w;
                    double asp_tr = (double)h / (double)th_w;

                    uint t_w = 0;
                    uint t_h = 0;
                    if (asp_im > asp_tr) {
                        t_w = (uint)tr_w;
                        t_h = (uint)((double)h / asp_im);
                    } else {
                        t_w = (uint)((double)w / asp_tr);
                        t_h = (uint)th_w;
                    }

                    image.GetThumbnail(t_w, t_h, out this.XF_img);
                    ((IDisposable)image).Dispose();

                    LL_BadMessage.Hide();
                } catch (Exception) {
                    LL_BadMessage.Show();
                    if (null != this.XF_img) ((IDisposable)this.XF_img).Dispose();
                    this.XF_img = null;
                }
            } else {
                // unknown file extension presents audio/video image
                string dn = "";
                // Known audio, video and PDF endings map to icon names in the button icon store;
                // any other ending leaves the name empty.
                if (leafname.ToLower().EndsWith("avi")) {
                    dn = "GE_AVI80";
                } else if (leafname.ToLower().EndsWith("mov")) {
                    dn = "GE_MOV80";
                } else if (leafname.ToLower().EndsWith("mp4")) {
                    dn = "GE_MP480";
                } else if (leafname.ToLower().EndsWith("wmv")) {
                    dn = "GE_WMV80";
                } else if (leafname.ToLower().EndsWith("mp3")) {
                    dn = "GE_MP380";
                } else if (leafname.ToLower().EndsWith("wav")) {
                    dn = "GE_WAV80";
                } else if (leafname.ToLower().EndsWith("pdf")) {
                    dn = "GE_PDF80";
                }
                if (dn != "") {
                    try {
                        // The icon is written to a fixed temporary PNG and reloaded through the
                        // imaging factory, so it goes through the same thumbnail path as real
                        // images. Any earlier temp file is deleted first, and a failed delete is
                        // ignored.
                        System.Drawing.Image newbm = penmapcore.net.global.ButtonIconStore.GetImageFromNameIfAvailable(dn);
                        string dumpfile = PEFolders.PE_folders.Folder_TempFiles + "\\gisedtemp.png";
                        try {
                            System.IO.File.Delete(dumpfile);
                        } catch {
                        }
                        newbm.Save(dumpfile, System.Drawing.Imaging.ImageFormat.Png);

                        IImagingFactory imgfact = ImagingFactory.GetImaging();
                        IImage image;
                        imgfact.CreateImageFromFile(dumpfile, out image);

                        ImageInfo imageInfo;
                        image.GetImageInfo(out imageInfo);

                        int w = (int)imageInfo.Width;
                        int h = (int)imageInfo.Height;
                        int tr_w = this.canvas_XF.Width;
                        int th_w = this.canvas_XF.Height;
                        double asp_im = (double)w / (double)tr_w;
                        double asp_tr = (double)h / (double)th_w;

                        uint t_w = 0;
                        uint t_h = 0;
                        if (asp_im > asp_tr) {
                            t_w = (uint)tr_w;
                            t_h = (uint)((double)h / asp_im);
                        } else {
                            t_w = (uint)((double)w / asp_tr);
                            t_h = (uint)th_w;
                        }

                        image.GetThumbnail(t_w, t_h, out this.XF_img);
                        ((IDisposable)image).Dispose();

                        LL_BadMessage.Hide();
                    } catch (Exception) {
                        // If the icon cannot be fetched, saved or decoded, the bad-file label is
                        // shown and no preview is kept.
                        LL_BadMessage.Show();
                        if (null != this.XF_img) ((IDisposable)this.XF_img).Dispose();
                        this.XF_img = null;
                    }
                } else {
                    // present nothing for unknown
                    if (null != this.XF_img) ((IDisposable)this.XF_img).Dispose();
                    this.XF_img = null;
                    LL_BadMessage.Hide();
                }
            }
            if (this.XF_img == null) {
                Graphics g = this.canvas_XF.CreateGraphics();
                g.Clear(Color.White);
            }
            this.canvas_XF.Refresh();
        }

        private void maintain_photo_page(Object sender) {
	        // The sender is cast to Button, so this handler must only be wired to buttons. That
	        // button is remembered as the last photo button.
	        Button b = (Button)sender;
            this.lastphotobut = b;
            // An empty button means no photo yet. Unless combobox responses are suppressed, the
            // camera dialog opens with an automatic "PH_" leaf name in the photos folder.
            if (b.Text == "" && !this.nocomboresponse) {
                string auto_filename = primitives.captureleafname("PH_");
                form_camera fo = new form_camera(
                auto_filename, PEFolders.PE_folders.Folder_Photos);
                // The editor drops TopMost while the dialog is up, so the dialog can stay in
                // front, and regains it on every path out of this block.
                this.TopMost = false;
                fo.TopMost = true;
                DialogResult dr =penmapcore.net.global.Show_Dialog(fo);
                if (DialogResult.OK == dr) {
                    // On OK the button keeps only the leaf name. The position is added to the
                    // saved file before it is previewed.
                    b.Text = SafePath.GetFileName(fo.FileName);
                    this.TopMost = true;
                    this.AddPositionToImage(fo.FileName);
                    PresentPhoto(b.Text);
                    this.BringToFront();
                } else {
                    // Even after a non-OK result, a .jpg that already exists under the dialog's
                    // target name is adopted as the photo.
                    if (System.IO.File.Exists(fo.TargetDirectory + "\\" + fo.TargetFileName + ".jpg")) {
                        this.TopMost = true;
                        lastphotobut.Text = SafePath.GetFileName(fo.TargetFileName + ".jpg");
                        this.AddPositionToImage(fo.FileName);
                        PresentPhoto(lastphotobut.Text);
                        this.BringToFront();
                    }
                }
                this.TopMost = true;
                return;
            }
            // A button that already has a name is previewed only if the file still exists;
            // otherwise the current preview stays as it is.
            string temppath = PEFolders.PE_folders.Folder_Photos + "\\" + b.Text;
            if (System.IO.File.Exists(temppath)) {
                PresentPhoto(b.Text);
                this.BringToFront();
            }
        }


        private void maintain_sketch_page(Object sender) {
            Button b = (Button)sender;
            this.lastsketchbut = b;
            // Same capture flow as photos, but with a "SK_" name and the sketch dialog. Here the
            // preview runs on every path, so a cancelled dialog leaves the button empty and clears
            // the sketch canvas.
            if (b.Text == "" && !this.nocomboresponse) {
                string auto_filename = primitives.captureleafname("SK_");
                form_sketch fo = new form_sketch(
                auto_filename, PEFolders.PE_folders.Folder_Sketches, sketchmode.SKT_SKETCH);
                this.TopMost = false;
                fo.TopMost = true;
                if (DialogResult.OK == penmapcore.net.global.Show_Dialog(fo)) {
                    b.Text = SafePath.GetFileName(fo.FileName);
                    this.AddPositionToImage(fo.FileName);
                }
            }
            this.TopMost = true;
            PresentSketch(b.Text);
            this.BringToFront();
        }

        private void maintain_fprint_page(Object sender) {
            Button b = (Button)sender;
            this.lastfprintbut = b;
            // Fingerprint capture opens whenever the button is empty, regardless of
            // nocomboresponse, and does not change TopMost. The preview then shows whatever name
            // the button holds.
            if (b.Text == "") {
                string auto_filename = primitives.captureleafname("FP_");
                form_fingerprint fo = new form_fingerprint(
                auto_filename, PEFolders.PE_folders.Folder_Fingerprint, sketchmode.SKT_FINGERPRINT);
                if (DialogResult.OK == penmapcore.net.global.Show_Dialog(fo)) {
                    this.lastfprintbut.Text = SafePath.GetFileName(fo.FileName);
                    this.AddPositionToImage(fo.FileName);
                }
            }
            PresentFingerprint(b.Text);
            this.BringToFront();
        }
    }
}
