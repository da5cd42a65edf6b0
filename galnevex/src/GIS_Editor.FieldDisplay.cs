/*
 * Builds the input control for one column of the selected record on a form page, fills it, then
 * draws the column's label and moves the shared layout position down. displayOnPage picks the
 * control kind from the column's extended properties and data type, and fills it from the row
 * being edited, a default value or a generated value. Two helpers turn a boxed row value into text
 * by trying unboxing casts one after another. The rest selects combo items, reads the record's
 * first and last graphic nodes into start and end coordinates, and finds tree nodes by index route
 * or by a caret-separated path. displayOnPage writes the shared statusmode and advances the
 * caller's y by reference, so each call places its column below the one laid out before it.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using penmapcore.net;
using System.Windows.Forms;
using MapViewProxy;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using GalsaNor;
using PEFolders;

namespace galnevex
{
    public partial class GIS_Editor : AAForm
    {
        /// <summary>
        /// Formats a row value as text by unboxing it as decimal, double, float, long, int, short
        /// and then byte. An unboxing cast only succeeds when the boxed type matches exactly, so
        /// each try tests one CLR type. For example, a boxed Int32 fails the first four casts and
        /// is formatted at the int step. A DBNull value fails every cast and yields an empty
        /// string.
        /// </summary>
        private string GetAnyNumericString(DataRow dr, int index)
        {
            // The empty string marks that no cast matched, and the check after the cascade depends
            // on it.
            string res1 = "";
            try
            {
                // Every numeric step formats with the culture held in global.expCult, not the
                // thread's current culture.
                res1 = ((decimal)dr[index]).ToString(global.expCult);
            }
            catch (Exception)
            {
                try
                {
                    res1 = ((double)dr[index]).ToString(global.expCult);
                }
                catch (Exception)
                {
                    try
                    {
                        res1 = ((float)dr[index]).ToString(global.expCult);
                    }
                    catch (Exception)
                    {
                        try
                        {
                            res1 = ((long)dr[index]).ToString(global.expCult);
                        }
                        catch
                        {
                            try
                            {
                                res1 = ((int)dr[index]).ToString(global.expCult);
                            }
                            catch
                            {
                                try
                                {
                                    res1 = ((short)dr[index]).ToString(global.expCult);
                                }
                                catch
                                {
                                    try
                                    {
                                        // Byte is the last numeric attempt, and its empty catch
                                        // leaves res1 empty for any other boxed type.
                                        res1 = ((byte)dr[index]).ToString(global.expCult);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Strings fail every numeric cast and are returned unchanged here. A DBNull has type
            // DBNull and still gives "". An index outside the row's columns throws from this line,
            // because the earlier attempts swallow the same error.
            if (res1 == "" && (dr[index]).GetType() == typeof(string))
            {
                res1 = (string)dr[index];
            }
            return res1;
        }
        /// <summary>
        /// Formats integer row values by trying long, int, short and byte unboxing casts with
        /// global.expCult. Any other type falls back to the value's own parameterless ToString,
        /// which uses the current culture. A boxed short fails the long and int casts and is
        /// formatted at the short step. A boxed double or decimal reaches the fallback, and DBNull
        /// formats as an empty string.
        /// </summary>
        private string GetIntegerNumericString(DataRow dr, int index)
        {
            string res1 = "";
            try
            {
                res1 = ((long)dr[index]).ToString(global.expCult);
            }
            catch
            {
                try
                {
                    res1 = ((int)dr[index]).ToString(global.expCult);
                }
                catch
                {
                    try
                    {
                        res1 = ((short)dr[index]).ToString(global.expCult);
                    }
                    catch
                    {
                        try
                        {
                            res1 = ((byte)dr[index]).ToString(global.expCult);
                        }
                        catch
                        {
                            try
                            {
                                // This fallback also catches non-integer types. Its empty catch
                                // means the result is "" only when even ToString fails.
                                res1 = (dr[index]).ToString();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            return res1;
        }
        /// <summary>
        /// Lays out one column: an optional heading, the control chosen for the column, then the
        /// label. The parameter i indexes the column in the row, and y is advanced for the next
        /// column. pc is the column's property collection and is checked for heading, button and
        /// height keys. generated supplies values for PECHANGEBY columns when the row holds none.
        /// </summary>
        private void displayOnPage(PropertyCollection pc, int currentTab, DataColumn dc, ref Control panelControl, ref int y, DataTable dtSelected, int i,ref  List<PenmapGeneratedField> generated)
        {
            // These flags record which kind of control was built, and the label section at the end
            // uses them. arb picks a taller step, tree uses the tree's reported height, and radioB
            // skips the label. rtb marks a list-backed combo.
            bool arb = false;
            bool rtb = false;
            bool tree = false;
            bool radioB = false;
            // x1 is the label column. The control column x starts after the label width plus
            // spacing.
            int x1 = xstart;
            int x = x1 + labelwd + xspace;
            // The creators that take totHeight by reference report their height through it, and
            // the tree spacing at the end adds it to y.
            int totHeight = 0;
            Control parent = new Control();
            Control control = null;
            DataColumnCollection dcc = dtSelected.Columns; //column collection
            //Determine if adding a record or editing it
            DataRow DR = null;
            // A non-negative editrow means an existing row of dtSelected is being edited.
            // Otherwise inDR, which may be null, stands for the new item. Many later branches
            // treat a null DR as a new record and show default values.
            if (editrow >= 0)
            {
                DR = intface.gismain.WRAP_GIS_GetRow( dtSelected,editrow); // select the existing record shown in the active panel
            }
            else
            {
                DR = inDR; //use the record Dr, the new item
            }         
            // Tab 0 always lays out on panel_main, and other tabs use the panel passed in, so the
            // placeholder Control created above is replaced on both paths.
            if(currentTab == 0){
                parent = panel_main;
            }
            else{
                parent = panelControl;
            }
            // Column 2 of the row selects the shared statusmode: "0" gives DigitizeMode, "2"
            // BrowseMode and "4" SearchMode. Any other text, or any exception while reading the
            // column, gives AllDigitized. A null DR leaves statusmode as it was.
            if (DR != null)
            {
                try
                {
                    switch (DR[2].ToString())
                    {
                        case "0":
                            statusmode = GISstatusmodes.DigitizeMode;
                            break;
                        case "2":
                            statusmode = GISstatusmodes.BrowseMode;
                            break;
                        case "4":
                            statusmode = GISstatusmodes.SearchMode;
                            break;
                        default:
                            statusmode = GISstatusmodes.AllDigitized;
                            break;
                    }
                }
                catch
                {
                    statusmode = GISstatusmodes.AllDigitized;
                }
            }
            Type type = dc.DataType;
            //Figure out the type of control
            string temp = "";
            string elm = "";
            string heading = "";
            string userstr = "";
            // A heading is drawn only when the property collection holds the HEADING key. A
            // LINEONLY value of "false", in any case, gives a styled text heading. Any other value
            // draws a separator line of underscores instead.
            if (pc != null && pc.Contains(HEADING))
            {
                temp = primitives.FindProperty(dc, LINEONLY);
                if (temp.ToLower() == "false")
                {                    
                    heading = primitives.FindProperty(dc, HEADING);
                    // Each style check overwrites elm, so only one style survives and the later
                    // checks win. With BOLD and ITALIC both "true", elm ends as "italic". With
                    // UNDERLINE also "true", it ends as "underline".
                    temp = primitives.FindProperty(dc, BOLD);
                    if (temp.ToLower() == "true")
                        elm = "bold";
                    temp = primitives.FindProperty(dc, ITALIC);
                    if (temp.ToLower() == "true")
                        elm = "italic";
                    temp = primitives.FindProperty(dc, UNDERLINE);
                    if (temp.ToLower() == "true")
                        elm = "underline";
                    control = CreateHeadingLabel(x1, y, totHeight, parent, currentdatapage, dc.ExtendedProperties, heading, elm);
                    // The heading takes its own row of ystep + 5 above the field's control and
                    // label.
                    y += ystep + 5;
                }
                else
                {
                    heading = "";
                    int countHeadingChars = 0;
                    // Appends one underscore for each pixel of tabControl1's width. A width of 400
                    // gives a 400-character line.
                    while (countHeadingChars < tabControl1.Width)
                    {
                        heading += "_";
                        countHeadingChars++;
                    }
                    control = CreateHeadingLabel(x1, y, totHeight, parent, currentdatapage, dc.ExtendedProperties, heading, elm);
                    y += ystep + 5;
                }
            }
            #region determine controltype
            // The default value is computed for every column. New records use it, and so do
            // existing rows whose stored value is empty in the combo branches.
            string defaultvalue = intface.gismain.GIS_getdefaultvalue(dc, dtSelected, i);
            // A non-empty ADVANCEDTYPE sends the column to the generated and calculated branch. In
            // that branch the control kind comes from whichtype of the system type name, not from
            // the column itself.
            string s = primitives.FindProperty(dc, ADVANCEDTYPE); //if it is a remote control type
            // rtb depends only on the "ListBox" key being present. Its value, read on the next
            // line, decides between building the combo directly and loading a list file.
            rtb = dc.ExtendedProperties.Contains("ListBox");
            string listFromFileDetails = primitives.FindProperty(dc, "ListBox");
            string myType = GetSystemType(dc);
            // The hidden flag goes to most control creators and to the label.
            bool hidden = intface.gismain.GIS_field_hidden(dc);            
            //Add the control - alter x and y too
            if (s.Length > 0)
            {
                // Advanced kinds that match none of the cases below leave control null, but the
                // label is still drawn.
                GIScontroltype advanced = whichtype(myType);
                switch (advanced)
                {
                    case GIScontroltype.PECHANGEBY_AREA:
                    case GIScontroltype.PECHANGEBY_COUNT:
                    case GIScontroltype.PECHANGEBY_CREATEDAT:
                    case GIScontroltype.PECHANGEBY_CREATEDBY:
                    case GIScontroltype.PECHANGEBY_CREATEDON:
                    case GIScontroltype.PECHANGEBY_DATETIME:
                    case GIScontroltype.PECHANGEBY_DELETEDAT:
                    case GIScontroltype.PECHANGEBY_DELETEDBY:
                    case GIScontroltype.PECHANGEBY_DELETEDON:
                    case GIScontroltype.PECHANGEBY_FILEDBY:
                    case GIScontroltype.PECHANGEBY_FILEDON:
                    case GIScontroltype.PECHANGEBY_LENGTH:
                    case GIScontroltype.PECHANGEBY_MODIFIEDBY:
                    case GIScontroltype.PECHANGEBY_MODIFIEDON:
                    case GIScontroltype.PECHANGEBY_SPLITBY:
                    case GIScontroltype.PECHANGEBY_SPLITON:
                        try
                        {
                            // createPenMapGenerated receives DR by reference, so the null check
                            // that follows sees whatever row it leaves there.
                            control = createPenMapGenerated(x, ref y, parent, dtSelected, dc, ref totHeight, ref DR, hidden);
                            // With no row, the value comes from the generated list entry whose
                            // ColumnName equals the type name. FirstOrDefault returns null when
                            // there is none, and the text is then left as created.
                            if (DR == null)
                            {
                                PenmapGeneratedField pgf = generated.Where(g => g.ColumnName == myType).FirstOrDefault();
                                if (pgf != null) // make sure there is one
                                {
                                    control.Text = pgf.Value;
                                }
                            }
                            else
                            {
                                // Stored numbers are shown as formatted text and stored strings
                                // pass through. An empty result, as from DBNull, falls back to the
                                // generated list below.
                                control.Text = GetAnyNumericString(DR, i);
                                if (control.Text == "")
                                {
                                    PenmapGeneratedField pgf = generated.Where(g => g.ColumnName == myType).FirstOrDefault();
                                    if (pgf != null)
                                        control.Text = pgf.Value;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure is reported in a message box and layout continues, so the
                            // label is still drawn even if control was not assigned.
                            MessageBox.Show(AATools.GetTrText("_gisNoValMess") + " " + ex.Message);
                        }
                        break;
                    // For calculated columns, an existing row shows its stored number. A new
                    // record shows the translated "_gisCalc" text in place of a value.
                    case GIScontroltype.PECALC_DBLLENGTHUNITS:
                    case GIScontroltype.PECALC_DECLENGTHUNIT:
                    case GIScontroltype.PECALC_DISTPIXELS:
                    case GIScontroltype.PECALC_FLTLENGTHUNIT:
                    case GIScontroltype.PECALC_INTCENTOKM:
                    case GIScontroltype.PECALC_INTFTOKM:
                    case GIScontroltype.PECALC_INTKMTOM:
                    case GIScontroltype.PECALC_INTKMTOMILE:
                    case GIScontroltype.PECALC_INTMILETOKM:
                    case GIScontroltype.PECALC_INTMTOKM:
                    case GIScontroltype.PECALC_INTPIXELSTODIST:
                    case GIScontroltype.PECALC_INTPIXELSTODISTANY:
                    case GIScontroltype.PECALC_INTPIXTOLENGTH:
                    case GIScontroltype.PECALC_INTPIXTOLENGTHANY:
                    case GIScontroltype.PECALC_INTTOCENTIMETRE:
                    case GIScontroltype.PECALC_INTTOINCH:
                    case GIScontroltype.PECALC_INTTOKM:
                    case GIScontroltype.PECALC_INTTOMETRE:
                    case GIScontroltype.PECALC_INTTOMILE:
                    case GIScontroltype.PECALC_INTTOUSINCH:
                        try
                        {
                            control = createCalc(x, ref y, parent, dtSelected, dc, ref totHeight);
                            if (DR != null)
                                control.Text = GetAnyNumericString(DR, i);
                            else
                                control.Text = AATools.GetTrText("_gisCalc");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(AATools.GetTrText("_gisErrorCalcMess") + " " + ex.Message);
                        }
                        break;
                    case GIScontroltype.PECALC_COORD:
                        try
                        {
                            // Unlike the other calculated kinds, the coordinate calculation also
                            // tells createCalc whether a row exists.
                            control = createCalc(x, ref y, parent, dtSelected, dc, ref totHeight, DR != null);
                            if (DR != null)
                                control.Text = GetAnyNumericString(DR, i);
                            else
                                control.Text = AATools.GetTrText("_gisCalc");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(AATools.GetTrText("_gisErrorCalcMess") + " " + ex.Message);
                        }
                        break;
                }
            }
            else
            {
                if (rtb)
                {
                    // A non-empty "ListBox" value builds the combo through CreateComboBox and
                    // loads no file here.
                    if (listFromFileDetails.Length > 0)
                    {
                        control = CreateComboBox(x, ref y, parent, dtSelected, dc, ref totHeight);
                        // For an existing row the stored text is shown. Only when it is empty and
                        // a default exists is an item selected through comboBoxSelectField, with
                        // the default as both the text to match and the fallback item.
                        if (DR != null)
                        {
                            control.Text = DR[i].ToString();
                            if (control.Text == "" && defaultvalue != "")
                            {
                                ComboBox cmbb1 = (ComboBox)control;
                                comboBoxSelectField(cmbb1, defaultvalue, defaultvalue);
                            }
                        }
                        else if (defaultvalue != null && defaultvalue != "")
                        {
                            // For a new record with a default, the item matching the default is
                            // selected. Otherwise the item matching the column's "DEFAULT TO"
                            // property is selected, compared lower-cased and trimmed.
                            ComboBox cmbb = (ComboBox)control;
                            string defaultItem = primitives.FindProperty(dc, "DEFAULT TO");
                            if (defaultItem != null)
                                defaultItem = defaultItem.ToLower().Trim();
                            comboBoxSelectField(cmbb, defaultvalue, defaultItem);
                        }
                        else
                        {
                            // This branch runs only when the default is null or empty, so the
                            // combo text is set to that value.
                            control.Text = defaultvalue;
                        }
                    }
                    else if (listFromFileDetails.Length == 0)
                    {
                        // The list file path is Folder_Configfiles, then the table's "Schema
                        // Name", then "Combo", then the LISTINFILE value. For schema "Roads" and
                        // file "types.txt" it is Folder_Configfiles\Roads\Combo\types.txt, which
                        // is loaded by loadtxtfile. Extensions are compared lower-cased and
                        // trimmed, and any extension other than .dbf or .txt loads nothing here.
                        string getColumn = primitives.FindProperty(dc, LISTINFILE);
                        string folderSchema = primitives.FindProperty(dtSelected, "Schema Name");
                        string ext = SafePath.GetExtension(getColumn);
                        string listPath = Path.Combine(PE_folders.Folder_Configfiles, folderSchema);
                        listPath = Path.Combine(listPath, "Combo");
                        listPath = Path.Combine(listPath, getColumn);
                        control = CreateComboBox(x, ref y, parent, dtSelected, dc, ref totHeight);
                        ComboBox cmbb = (ComboBox)control;
                        if (ext.ToLower().Trim() == ".dbf")
                        {
                            loaddbffile(listPath, ref cmbb);
                        }
                        else if (ext.ToLower().Trim() == ".txt")
                        {
                            loadtxtfile(listPath, ref cmbb);
                        }
                        // Existing rows follow the same rule as the branch above: stored text
                        // first, and the default item only when that text is empty.
                        if (DR != null)
                        {
                            control.Text = DR[i].ToString();
                            if (control.Text == "" && defaultvalue != "")
                                comboBoxSelectField(cmbb, defaultvalue, defaultvalue);
                        }
                        else if (defaultvalue != null && defaultvalue != "")
                        {
                            // Repeats comboBoxSelectField's matching inline. count stops growing
                            // once the default matches, so it holds the matched index. indexStart
                            // keeps the last item matching "DEFAULT TO". With items A, B and C,
                            // default "b" selects index 1. Default "z" with "DEFAULT TO" of "c"
                            // selects index 2.
                            ComboBox cmbb1 = (ComboBox)control;
                            int count = 0;
                            int indexStart = 0;
                            bool indexFound = false;
                            string defaultItem = primitives.FindProperty(dc, "DEFAULT TO");
                            if (defaultItem != null)
                                defaultItem = defaultItem.ToLower().Trim();
                            foreach (ComboboxItem k in cmbb1.Items)
                            {
                                string cbItem = k.Text;
                                if (!indexFound)
                                {
                                    if (cbItem.ToLower().Trim() == defaultvalue.ToLower().Trim())
                                    {
                                        cmbb1.SelectedIndex = count;
                                        indexFound = true;
                                    }
                                }
                                if (cbItem.ToLower().Trim() == defaultItem.ToLower().Trim())
                                {
                                    indexStart = count;
                                }
                                if (indexFound == false)
                                    count++;                                
                            }
                            // cmbb and cmbb1 refer to the same combo. When nothing matches, the
                            // "DEFAULT TO" position is selected, or index 0 when that also matched
                            // nothing.
                            if (!indexFound && cmbb.Items.Count > 0)
                            {
                                cmbb.SelectedIndex = indexStart;
                            }
                        }
                        else
                        {
                            control.Text = defaultvalue;
                        }
                    }                    
                }
                else
                {
                    // A READONLY value of "true", compared lower-cased and trimmed, makes a
                    // read-only control, whatever the column's type.
                    string readonlyyn = primitives.FindProperty(dc, "READONLY");
                    if (readonlyyn.ToLower().Trim() == "true")
                    {
                        control = CreateReadOnly(x, ref y, parent, dtSelected, dc, ref totHeight);
                        try
                        {
                            // Non-date columns show the stored text of an existing row. Date
                            // columns are handled below, and a new non-date record falls to the
                            // final else, which shows the default.
                            if (DR != null && whichtype(dc) != GIScontroltype.danatetime)
                            {
                                control.Text = DR[i].ToString();
                            }
                            else if (whichtype(dc) == GIScontroltype.danatetime)
                            {
                                // For an existing date row, the control text is set only when
                                // "DATE TIME FORMAT" is non-empty. Otherwise it keeps whatever
                                // CreateReadOnly gave it.
                                if (DR != null)
                                {
                                    string format = primitives.FindProperty(dc, "DATE TIME FORMAT");
                                    if (format != "")
                                    {
                                        // For an existing date-time record the stored value is
                                        // shown in the read-only control as its own text, which
                                        // Accept parses back.
                                        control.Text = DR[i].ToString();
                                    }
                                }
                                else
                                {
                                    // A new date record is stamped with the current local time.
                                    // The format property only selects which DateTime method is
                                    // used, and those methods follow the current culture rather
                                    // than the pattern text.
                                    DateTime DT = DateTime.Now;
                                    string format = primitives.FindProperty(dc, "DATE TIME FORMAT");
                                    if (format != "")
                                    {
                                        string month = DT.Month.ToString();
                                        string day = DT.Day.ToString();
                                        string year = DT.Year.ToString();
                                        // "HH:mm:ss" gives the long time string, and "dd:MMM:yyyy"
                                        // or any unlisted format gives the short date string. An
                                        // empty format keeps the default from GIS_getdefaultvalue.
                                        switch (format)
                                        {
                                            case "HH:mm:ss":
                                                defaultvalue = DT.ToLongTimeString();
                                                break;
                                            case "dd:MMM:yyyy":
                                                defaultvalue = DT.ToShortDateString();
                                                break;
                                            case "HH:mm dd:MM:yy":
                                                // The day and month here come from plain integer
                                                // ToString, so they are not zero-padded, and the
                                                // year has four digits.
                                                defaultvalue = DT.ToLongTimeString() + " " + day + "/" + month + "/" + year;
                                                break;
                                            default:
                                                defaultvalue = DT.ToShortDateString();
                                                break;
                                        }
                                    }
                                    // This runs whether or not a format was found, so a new date
                                    // field always shows either the stamp or the original default.
                                    control.Text = defaultvalue;
                                }
                            }
                            else
                            {
                                // Reached for a non-date column with no row, so the computed
                                // default is shown.
                                control.Text = defaultvalue;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(AATools.GetTrText("_gisErrorControl") + " 'Read-only': " + ex.Message);
                        }
                    }
                    else
                    {
                        // Editable columns get a control chosen by data type. Types with no case
                        // here go to the default branch, which reads the column's "Type" extended
                        // property.
                        GIScontroltype exc=whichtype(dc);
                        switch (exc)
                        {
                            // The checkbox starts checked only for "yes", "t" or "true" in any
                            // case. A stored "1" or "y" leaves it unchecked. A null default makes
                            // ToLower throw, which the empty catch absorbs, leaving it unchecked.
                            case GIScontroltype.gisbool:
                                bool starter = false;
                                try
                                {
                                     string val = "";
                                    if (DR != null)
                                        val = DR[i].ToString();
                                    else
                                        val = defaultvalue;
                                    val = val.ToLower();
                                    if ((val == "yes" || val == "t" || val == "true"))
                                        starter = true;
                                }
                                catch (Exception)
                                {
                                }
                                control = CreateBoolean(x, ref y, parent, starter, dc, ref totHeight, defaultvalue, hidden);
                                // The checked state is carried by starter, so the control's text
                                // is cleared after creation.
                                control.Text = "";
                                break;
                            // An existing row's text is parsed by primitives.ParseDateTime into
                            // the picker. A parse failure, or a value the picker rejects, is
                            // reported by the catch below. A new record only gets its text
                            // cleared.
                            case GIScontroltype.danatetime:
                                control = CreateDateTimeBut(x, ref y, parent, dtSelected, dc, ref totHeight, hidden);
                                try
                                {
                                    if (DR != null)
                                    {
                                        DateTimePicker dtp = (DateTimePicker)control;
                                        DateTime DT = primitives.ParseDateTime(DR[i].ToString());
                                        dtp.Value = DT;
                                    }
                                    else
                                    {
                                        control.Text = "";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(AATools.GetTrText("_gisErrorDTMess") + " " + ex.Message);
                                }
                                break;
                            // String and memo columns become a button when the property collection
                            // holds AplButtonProperties. Otherwise a HEIGHT above 20 gives a rich
                            // text editor, and any other case gives a single text box.
                            case GIScontroltype.danstring:
                            case GIScontroltype.danmemo:
                                string height = "";
                                int intHeight = 0;
                                int getX = 0;
                                int getScrollVal = 0;
                                string colorPickerStr = "";
                                string fontNameStr = "";
                                string fontStyleString = "";                                
                             
                                if (pc.Contains(AplButtonProperties))
                                {
                                    getProperties(ref getX, ref y, ref totHeight, ref getScrollVal, ref colorPickerStr, ref fontNameStr, pc, AplButtonProperties);
                                    string buttonCaption = "";
                                    getCaption(ref buttonCaption, pc, AplButtonProperties);
                                    control = this.CreateAplButton(pc, x1, y, buttonCaption, parent, totHeight, getScrollVal,
                                                                    colorPickerStr, fontname,
                                                                    fontsize, fontstyle);                                                                   
                                }
                                else
                                {
                                    if (pc.Contains(HEIGHT))
                                    {
                                        height = primitives.FindProperty(dc, HEIGHT);
                                        // A non-numeric HEIGHT makes Convert.ToInt32 throw, and no
                                        // handler in this method catches it.
                                        intHeight = System.Convert.ToInt32(height);
                                        if (intHeight > 20)
                                        {
                                            // The rich text editor is placed with a fixed 50 and
                                            // mainwd and does not report through totHeight. That
                                            // is why y is advanced by 30 here, before the label
                                            // adds its own step.
                                            getProperties(ref getX, ref y, ref totHeight, ref getScrollVal, ref colorPickerStr, ref fontNameStr, dc.ExtendedProperties, AplProperties);
                                            control = this.CreateAplRichTextEditable(x, y, parent, dtSelected, dc, 50, mainwd,
                                                                                    colorPickerStr, fontname,
                                                                                    fontsize, fontstyle,
                                                                                    fontNameStr);
                                            y = y + 30;
                                        }
                                        else
                                        {
                                            control = CreateTextEditable(x, ref y, parent, dtSelected, dc, ref totHeight, hidden);
                                        }
                                    }
                                    else
                                    {
                                        control = CreateTextEditable(x, ref y, parent, dtSelected, dc, ref totHeight, hidden);
                                    }
                                }
                                try
                                {
                                    // This fill also runs for the button branch, so a button's
                                    // Text is then replaced by the row value or the default.
                                    if (DR!=null)
                                    {
                                        control.Text = DR[i].ToString();
                                    }
                                    else
                                    {
                                        control.Text = defaultvalue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(AATools.GetTrText("_gisErrorStringMess") + " " + ex.Message);
                                }                                
                                break;
                            // Short, long and byte columns share CreateInteger, while danint64
                            // uses CreateInteger64. Both are filled through the integer formatter.
                            case GIScontroltype.danshort:
                            case GIScontroltype.danlong:
                            case GIScontroltype.danbyte:
                                control = CreateInteger(x, ref y, parent, dtSelected, dc, ref totHeight, hidden);
                                try
                                {
                                    if (DR != null)
                                    {
                                        control.Text = GetIntegerNumericString(DR, i);
                                    }
                                    else
                                    {
                                        control.Text = defaultvalue;
                                    }
                                }
                                catch(Exception ex)
                                {
                                    MessageBox.Show(AATools.GetTrText("_gisErrorIntMess") + " " + ex.Message);
                                }
                                break;
                            case GIScontroltype.danint64:
                                control = CreateInteger64(x, ref y, parent, dtSelected, dc, ref totHeight, hidden);
                                try
                                {
                                    if (DR != null)
                                    {
                                        control.Text = GetIntegerNumericString(DR, i);
                                    }
                                    else
                                    {
                                        control.Text = defaultvalue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(AATools.GetTrText("_gisErrorIntMess") + " " + ex.Message);
                                }
                                break;
                            // Float, decimal and double columns share one creator and the
                            // any-numeric formatter. Only the error message depends on the exact
                            // type.
                            case GIScontroltype.danfloat:
                            case GIScontroltype.dandecimal:

                            case GIScontroltype.dandouble:
                                control = CreateDouble(x, ref y, parent, dtSelected, dc, ref totHeight, hidden);
                                try
                                {
                                    if (DR != null)
                                    {
                                        control.Text = GetAnyNumericString(DR, i);
                                    }
                                    else
                                    {
                                        control.Text = defaultvalue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    switch(exc)
                                    {
                                        
                                        case GIScontroltype.dandouble:
                                            MessageBox.Show(AATools.GetTrText("_gisErrorDblMess") + " " + ex.Message);
                                            break;
                                        case GIScontroltype.dandecimal:
                                            MessageBox.Show(AATools.GetTrText("_gisErrorDecMess") + " " + ex.Message);
                                            break;
                                        case GIScontroltype.danfloat:
                                            MessageBox.Show(AATools.GetTrText("_gisErrorFltMess") + " " + ex.Message);
                                            break;
                                    }
                                }
                                break;
                            default:
                                try
                                {
                                    Control litab = new Control();
                                    int litabIndex = 0;
                                    #region extended properties
                                    // ExtendedProperties is viewed as a Hashtable, whose indexer
                                    // returns null for a missing key. A column with no "Type"
                                    // therefore leaves control null and gets only its label.
                                    object o = ((Hashtable)dc.ExtendedProperties)["Type"];
                                    if (o != null)
                                    {
                                        string exX = o.ToString();
                                        // Photo, Sketch, Fingerprint and XFile each set their
                                        // presence flag and add their tab page. They then create
                                        // the control and remove the page again by its index among
                                        // tabControl1's children, so the page is attached only
                                        // while the control is built.
                                        if (exX == "Photo")
                                        {
                                            if (!photab)
                                            {
                                                photab = true;
                                            }
                                            tabControl1.TabPages.Add(tab_img);
                                            control = CreatePhoto(x, ref y, parent, dtSelected, dc, ref totHeight);
                                            litab = tab_img;
                                            litabIndex = tabControl1.Controls.IndexOf(litab);
                                            tabControl1.TabPages.RemoveAt(litabIndex);
                                            if (DR != null)
                                            {
                                                control.Text = DR[i].ToString();
                                            }
                                        }
                                        else if (exX == "Sketch")
                                        {
                                            if (!sketab)
                                            {
                                                sketab = true;
                                            }
                                            tabControl1.TabPages.Add(tab_sketch);
                                            control = CreateSketch(x, ref y, parent, dtSelected, dc, ref totHeight);
                                            litab = tab_sketch;
                                            litabIndex = tabControl1.Controls.IndexOf(litab);
                                            tabControl1.TabPages.RemoveAt(litabIndex);
                                            if (DR != null)
                                            {
                                                control.Text = DR[i].ToString();
                                            }
                                        }
                                        else if (exX == "Fingerprint")
                                        {
                                            if (!fpttab)
                                            {
                                                fpttab = true;
                                            }
                                            tabControl1.TabPages.Add(tab_fingerprints);
                                            control = CreateFingerprint(x, ref y, parent, dtSelected, dc, ref totHeight);
                                            litab = tab_fingerprints;
                                            litabIndex = tabControl1.Controls.IndexOf(litab);
                                            tabControl1.TabPages.RemoveAt(litabIndex);
                                            if (DR != null)
                                            {
                                                control.Text = DR[i].ToString();
                                            }
                                        }
                                        // This starts a new if chain rather than continuing the
                                        // one above. The "Type" values are distinct, so at most
                                        // one branch runs for any given value.
                                        if (exX == "XFile")
                                        {
                                            if (!xftab)
                                            {
                                                xftab = true;
                                            }
                                            tabControl1.TabPages.Add(tab_xfile);
                                            control = CreateXFile(x, ref y, parent, dtSelected, dc, ref totHeight);
                                            litab = tab_xfile;
                                            litabIndex = tabControl1.Controls.IndexOf(litab);
                                            tabControl1.TabPages.RemoveAt(litabIndex);
                                            if (DR != null)
                                            {
                                                control.Text = DR[i].ToString();
                                            }
                                        }
                                        else if (exX == "Distance")
                                        {
                                            control = CreateDistance(x, ref y, parent, dtSelected, dc, ref totHeight);
                                            try
                                            {
                                                if (DR != null)
                                                    control.Text = GetAnyNumericString(DR, i);
                                                else control.Text = defaultvalue;
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(AATools.GetTrText("_gisErrorLaserMess") + " " + ex.Message);
                                            }
                                        }
                                        else if (exX.ToLower() == "diameter")
                                        {
                                            // Only "diameter" is compared without regard to case.
                                            // The other type names must match exactly.
                                            control = CreateDiameter(x, ref y, parent, dtSelected, dc, ref totHeight);
                                            try
                                            {
                                                if (DR != null)
                                                    control.Text = GetAnyNumericString(DR, i);
                                                else control.Text = defaultvalue;
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(AATools.GetTrText("_gisDiaNotMess") + " " + ex.Message);
                                            }
                                        }
                                        else if (exX == "Height")
                                        {
                                            control = CreateHeight(x, ref y, parent, dtSelected, dc, ref totHeight);
                                            try
                                            {
                                                if (DR != null)
                                                    control.Text = GetAnyNumericString(DR, i);
                                                else control.Text = defaultvalue;
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(AATools.GetTrText("_gisErrorLaserMess") + " " + ex.Message);
                                            }
                                        }
                                        else if (exX == "Radio Button")
                                        {
                                            // Radio buttons are laid out as a group at the label
                                            // column, and radioB stops a separate label from being
                                            // drawn. No y step is added below, so any advance
                                            // comes from createGroupBox through y.
                                            radioB = true;
                                            string radioButtonList = primitives.FindProperty(dc, RADIOBUTTON);
                                            control = createGroupBox(x1 + 5, ref y, parent, radioButtonList, dc);
                                            try
                                            {
                                                if (DR != null)
                                                {
                                                    RadioButton rbb = new RadioButton();
                                                    bool checkedRB = false;
                                                    // Starts at child index 1, so the group's first
                                                    // child is never compared. The first button whose
                                                    // text matches the stored value, ignoring case, is
                                                    // checked, and later matches are ignored.
                                                    for (int itCount = 1; itCount < control.Controls.Count; itCount++)
                                                    {
                                                        if (!checkedRB)
                                                        {
                                                            rbb = (RadioButton)control.Controls[itCount];
                                                            if (DR[i].ToString().ToLower() == rbb.Text.ToLower())
                                                            {
                                                                rbb.Checked = true;
                                                                checkedRB = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(AATools.GetTrText("_gisErrorControl") + " 'Radio Button': " + ex.Message);
                                            }
                                        }
                                        else if (exX == "Notes")
                                        {
                                            // Notes columns use the rich text editor without a
                                            // totHeight report. arb makes the label step ystep +
                                            // 30 to leave room for it.
                                            control = CreateAplRichTextEditable(x, y, parent, dtSelected, dc, 50, mainwd, fontname, fontsize, fontstyle);
                                            arb = true;
                                            try
                                            {
                                                if (DR != null)
                                                {
                                                    control.Text = DR[i].ToString();
                                                }
                                                else
                                                {
                                                    control.Text = defaultvalue;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(AATools.GetTrText("_messx103") + ": " + ex.Message);
                                            }
                                        }
                                        else if (exX == "Tree")
                                        {
                                            // The stored value goes to CreateTree for
                                            // preselection. The tree flag makes the label section
                                            // advance y by the tree's reported height.
                                            string valTree = "";
                                            if (DR != null)
                                                valTree = DR[i].ToString();
                                            control = CreateTree(x, ref y, parent, dc, dtSelected, ref totHeight, valTree);
                                            tree = true;
                                        }
                                    }
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(AATools.GetTrText("_gisErrorExProp") + " " + ex.Message);
                                }
                                break;
                        }
                    }
                }
            }
            #endregion
            #region draw label
            // Every column except radio groups gets a label on the same row as its control, drawn
            // at y before y is advanced. This holds even when the control could not be created.
            if (!radioB)
            {
                string stenn = dc.ColumnName;
                // The compulsory flag goes to CreateLabel with the hidden flag, so both can affect
                // how the label appears.
                bool comp = intface.gismain.GIS_field_compulsory(dc);
                CreateLabel(x1, y, totHeight, stenn, parent, currentdatapage, dc.ExtendedProperties,hidden,comp);
                if (arb)
                {
                    y += ystep + 30;
                }
                else if (tree)
                {
                    // Tree rows advance by their real height plus 4. A tree reporting 120 moves y
                    // down by 124.
                    y = y + totHeight + 4;
                }
                else
                {
                    // Most controls use the standard step of ystep + 2.
                    y += ystep + 2;
                }
            }
            #endregion
        }

        /// <summary>
        /// Selects the first item whose text matches text, ignoring case and surrounding spaces. If
        /// nothing matches, it selects the last item matching defaultItem, or index 0 when neither
        /// matches. Returns the resulting selected index. An empty combo is left with no
        /// selection.
        /// </summary>
        private int comboBoxSelectField(ComboBox cb, string text, string defaultItem)
        {
            // count stops growing once text matches, so it equals the matched index. With items A,
            // B and C, text "b" gives count 1.
            bool indexFound = false;
            int count = 0;
            int indexStart = 0;
            foreach (ComboboxItem k in cb.Items)
            {
                string cbItem = k.Text;
                if (!indexFound)
                {
                    if (cbItem.ToLower().Trim() == text.ToLower().Trim())
                    {
                        cb.SelectedIndex = count;
                        indexFound = true;
                    }
                }
                // The fallback keeps updating on every item, so duplicate matches leave the later
                // index. Both comparisons call ToLower on text and defaultItem, so both strings
                // must be non-null.
                if (cbItem.ToLower().Trim() == defaultItem.ToLower().Trim())
                {
                    indexStart = count;
                }
                if (indexFound == false)
                    count++;
            }
            if (!indexFound && cb.Items.Count > 0)
            {
                cb.SelectedIndex = indexStart;
            }
            // With an empty combo, SelectedIndex keeps its earlier value. A combo with no
            // selection returns -1.
            return cb.SelectedIndex;
        }

        /// <summary>
        /// Reads the endpoints of the record's graphics. The first node of the first graphic is the
        /// start, and the last node of the last graphic is the end. With graphics whose nodes are
        /// 10, 11, 12 and then 12, 13, the start is node 10 and the end is node 13.
        /// </summary>
        private void GetGraphicEnds()
        {
            if (PMgraphics != null)
            {
                if (PMgraphics.Count > 0)
                {
                    // With a single graphic, both ends come from this graphic's node list.
                    graphics g = intface.st.WRAP.GFX_GetData(PMgraphics[0]);
                    if (g != null && g.nodes.Count > 0)
                    {
                        startnodeindex = g.nodes[0];
                        endnodeindex = g.nodes[g.nodes.Count - 1];
                    }
                    // The end is replaced by the last graphic's final node only when that graphic
                    // exists and has nodes.
                    if (PMgraphics.Count > 1)
                    {// a multi-graphic (data page), so find out the end node
                        graphics g3 = intface.st.WRAP.GFX_GetData(PMgraphics[PMgraphics.Count - 1]);
                        if (g3 != null && g3.nodes.Count > 0)
                        {
                            endnodeindex = g3.nodes[g3.nodes.Count - 1];
                        }
                    }
                }
                // The node indices are not reset here. When no graphic gives nodes, earlier index
                // values, if non-negative, are turned into coordinates again.
                if (startnodeindex >= 0)
                {
                    StartCoord = intface.st.coordAtIndex(startnodeindex);
                }
                if (endnodeindex >= 0)
                {
                    EndCoord = intface.st.coordAtIndex(endnodeindex);
                }
            }
        }

        #region treeview stuff
        /// <summary>
        /// Selects a tree node from the index route that TreeStore gives for the table, column and
        /// entry. Returns false when there is no store, the route is empty, or any step fails.
        /// </summary>
        private bool REAsetSelectedNode(TreeView treeView, string tablename, string columnname, string userentry)
        {
            if (intface.gismain.TreeStore != null)
            {
                try
                {
                    // The route lists child positions from the root down. The route 2, 0, 1 means
                    // the third root node, its first child, then that node's second child.
                    List<int> route = intface.gismain.TreeStore.GiveTreeRoute(tablename, columnname, userentry);
                    if (route.Count > 0)
                    {
                        TreeNodeCollection z = treeView.Nodes;
                        TreeNode q = z[route[0]];
                        // An index beyond a level's node count throws, and the catch below turns
                        // that into a false result with no selection made.
                        for (int i = 1; i < route.Count; i++)
                        {
                            q = q.Nodes[route[i]];
                        }
                        treeView.SelectedNode = q;
                        return true;
                    }
                }
                catch { }
            }
            return false;
        }
        /// <summary>
        /// Selects and highlights a node from a caret-separated path of node texts, compared
        /// ignoring case. For "Roads^Minor^Gravel", the Gravel node under Minor under Roads ends
        /// selected and red, and its matched ancestors end white. Null or empty paths do nothing.
        /// </summary>
        private void setSelectedNode(TreeView treeView, string pathToSelected)
        {
            if (pathToSelected != null && pathToSelected != "")
            {
                string[] pathParts = pathToSelected.Split('^');
                // Collapsing first means only the levels along the matched path end expanded.
                treeView.CollapseAll();
                TreeNodeCollection b = treeView.Nodes;
                for (int j = 0; j < pathParts.Length; j++)
                {
                    // The foreach keeps enumerating the level it started on even after b is
                    // reassigned. A later sibling with the same text is therefore also expanded,
                    // selected and made the next level. A part that matches nothing leaves b
                    // unchanged, so the next part is searched on the same level.
                    foreach (TreeNode a in b)
                    {
                        if (a.Text.ToLower() == pathParts[j].ToString().ToLower())
                        {
                            a.Expand();
                            treeView.SelectedNode = a;

                            // Each match is painted red and its parent white, so along the path
                            // only the deepest match stays red.
                            a.BackColor = Color.Red;
                            TreeNode par = a.Parent;
                            if (par != null)
                            {
                                a.Parent.BackColor = Color.White;
                            }
                            b = a.Nodes;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
