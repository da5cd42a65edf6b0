/*
 * Creates or edits one feature definition on a handheld form, a name plus page, feature type,
 * graphic, layer, optional GIS table and sizes, and hands back an escodedef and a triname. The
 * constructor fills the lists and subscribes to three global pop-up events. A caller editing an
 * existing feature then calls preset, which selects the matching entries. The feature type and
 * graphic indices drive everything else: changing either refills the layer list, and the feature
 * type also rebuilds the graphic and GIS lists, before setvisibility decides which inputs show.
 * Save validates the inputs, builds returnDef, removes the subscriptions and closes with OK;
 * Cancel removes them and closes with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using penmapcore.net;


namespace galnevex
{
    /// <summary>
    /// Summary description for Form_FeatureCreator.
    /// </summary>
    /// 
    public partial class Form_FeatureCreator : GalsaNor.AAForm
    {
        /// <summary>
        /// Layer-name prefixes that fill_comboLayer uses to match layers to the feature type. A
        /// layer with none of the four prefixes is offered for every feature type, and a "T." layer
        /// is offered only when the chosen graphic is text.
        /// </summary>
        const string LayerPoint = "P.";
        const string LayerText = "T.";
        const string LayerLine = "L.";
        const string LayerArea = "A.";
        /// <summary>
        /// Set only by a successful Save, just before DialogResult becomes OK, so the caller should
        /// read it only after an OK result.
        /// </summary>
        public escodedef returnDef;
        /// <summary>
        /// Built from the caller's triname in preset. In add mode Save replaces it with a new
        /// triname made from the name field.
        /// </summary>
        public triname returnTri;
        /// <summary>
        /// Set by preset. While false, Save builds a fresh triname from the typed name instead of
        /// reusing the one from preset.
        /// </summary>
        bool editmode = false;
        /// <summary>
        /// Read only in the constructor for page names. When it is null the page list stays empty,
        /// with no "[ New ]" entry, so Save always stops at the missing-page message.
        /// </summary>
        escodedefbank tempbank;
        /// <summary>
        /// Definition passed to preset. fill_comboLayer reads its LayerName to reselect that layer
        /// after every refill; it is null until preset runs, so earlier refills select no layer.
        /// </summary>
        escodedef escdefEdit = null;
        /// <summary>
        /// Adjust-after-place switch shown by CL_Auto and passed into the text and symbol
        /// definitions on Save. preset loads it from point definitions whose graphic is EDMtext or
        /// EDMsymbol, and clears it for all others.
        /// </summary>
        bool postadjflag = false;
        

        /// <summary>
        /// When the constructor runs, no feature type is selected yet. fill_comboLayer therefore
        /// lists every layer, fill_comboGIS lists only the "[None]" entry, and fill_comboGFX lists
        /// nothing until a type is chosen.
        /// </summary>
        public Form_FeatureCreator(escodedefbank thetempbank)
        {
            tempbank = thetempbank;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Symbol names come from the global symbol table and point styles from the static
            // style list. Their order sets the item indices, but preset matches by name and Save
            // reads the chosen string.
            fill_combosymbol();
            fill_combopointstyle();
            // The order Point, Polyline, Area fixes the feature-type indices 0, 1 and 2 that every
            // switch in this class tests.
            comboBox_FeatType.Items.Add(GalsaNor.AATools.GetTrText("_gfxPoint"));
            comboBox_FeatType.Items.Add(GalsaNor.AATools.GetTrText("_gfxPolyline"));
            comboBox_FeatType.Items.Add(GalsaNor.AATools.GetTrText("_gfxArea"));
            if (tempbank != null)
            {
                System.Collections.Generic.List<string> pgnames = tempbank.GetPageNames(false);
                foreach (string pgname in pgnames)
                {
                    comboBox_Page.Items.Add(pgname);
                }
                // The "[ New ]" entry must stay last. comboBox_Page_SelectedIndexChanged treats
                // the last index as a request for a new page, and Save rejects any page name that
                // starts with "[".
                comboBox_Page.Items.Add("[ " + GalsaNor.AATools.GetTrText("_gl_New") + " ]");
            }
            fill_comboLayer(escdefEdit);
            fill_comboGIS();
            inputPanel1.Enabled = false;
            // These handlers stay attached to the global interface object until ClearSubscription
            // removes them; both Save and Cancel call it.
            @global.intface.NumBoxPoppedEvent += new intaface.NumBoxPoppedHandler(intface_NumBoxPoppedEvent);
            @global.intface.TextBoxPoppedEvent += new intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);
            @global.intface.PoppedBoxEndedEvent += new intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);
            fill_comboGFX();
            setvisibility();

        }

        /// <summary>
        /// Runs when a popped entry box closes and puts this form back on top. Errors from setting
        /// TopMost are swallowed.
        /// </summary>
        void intface_PoppedBoxEndedEvent(object sender, EventArgs fe)
        {
            try
            {
                this.TopMost = true;
            }
            catch { }
        }

        /// <summary>
        /// A popped text box needs this form out of the way, so it loses TopMost and is sent
        /// behind, and the system input panel is turned off. Each step is in its own try, so a
        /// failure in the first does not skip the second.
        /// </summary>
        void intface_TextBoxPoppedEvent(object sender, EventArgs fe)
        {
            try
            {
                this.TopMost = false;
                this.SendToBack();
            }
            catch { }
            try
            {
                inputPanel1.Enabled = false;
            }
            catch { }

        }

        /// <summary>
        /// Same as for a text box except that the form is not sent to the back.
        /// </summary>
        void intface_NumBoxPoppedEvent(object sender, EventArgs fe)
        {
            try
            {
                this.TopMost = false;
            }
            catch { }

            try
            {
                inputPanel1.Enabled = false;
            }
            catch { }
        }

        /// <summary>
        /// Each removal builds a new delegate; this still detaches the handler because delegate
        /// removal matches on target and method. Each removal sits in its own try so one failure
        /// does not block the rest. inputPanel1 is then disposed, so this must be the last thing
        /// the form does before it closes.
        /// </summary>
        void ClearSubscription()
        {
            try
            {
                @global.intface.NumBoxPoppedEvent -= new intaface.NumBoxPoppedHandler(intface_NumBoxPoppedEvent);
            }
            catch { }
            try
            {
                @global.intface.TextBoxPoppedEvent -= new intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);
            }
            catch { }
            try
            {
                @global.intface.PoppedBoxEndedEvent -= new intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);
            }
            catch { }
            inputPanel1.Enabled = false;
            inputPanel1.Dispose();
        }

        /// <summary>
        /// Rebuilt from scratch, so repeated calls do not duplicate names.
        /// </summary>
        private void fill_combosymbol()
        {
            comboBox_Symbol.Items.Clear();
            foreach (symbol.defsymbol ds in @global.intface.st.symbols)
            {
                comboBox_Symbol.Items.Add(ds.name);
            }
        }

        /// <summary>
        /// Same pattern for point styles. Save stores the chosen name string, not its index.
        /// </summary>
        private void fill_combopointstyle()
        {
            comboBox_Pointstyle.Items.Clear();
            foreach (pointstyleobject ps in pointstyles.stylelist)
            {
                comboBox_Pointstyle.Items.Add(ps.pointname);
            }
        }

        /// <summary>
        /// Rebuilds the layer list for the current feature type and graphic, then reselects the
        /// layer of escdef if that layer survived the filter. Example: for Polyline with graphic 5,
        /// "L.roads" and "misc" are listed and "P.trees" and "T.labels" are not; with graphic 8
        /// (text) "T.labels" is listed as well.
        /// </summary>
        private void fill_comboLayer(escodedef escdef)
        {
            // The selection is cleared first. If the definition's layer is not in the new list,
            // nothing stays selected and Save will ask for a layer.
            comboBox_Layer.SelectedIndex = -1;
            comboBox_Layer.Items.Clear();
            bool edmsymbol = true;
            // edmsymbol is true only for text graphics, index 3 for points and 8 for lines and
            // areas, and it lets "T." layers through the filter. With no feature type selected it
            // stays true, though the default branch below lists every layer anyway.
            switch (comboBox_FeatType.SelectedIndex)
            {
                case 0:
                    if (comboBox_GFX.SelectedIndex == 3)
                    {
                        edmsymbol = true;
                    }
                    else
                    {
                        edmsymbol = false;
                    }
                    break;
                case 1:
                    if (comboBox_GFX.SelectedIndex == 8)
                    {
                        edmsymbol = true;
                    }
                    else
                    {
                        edmsymbol = false;
                    }
                    break;
                case 2:
                    if (comboBox_GFX.SelectedIndex == 8)
                    {
                        edmsymbol = true;
                    }
                    else
                    {
                        edmsymbol = false;
                    }
                    break;

            }
            int idx = 0;
            // Lower-cased for a case-insensitive match; left empty when escdef is null, which
            // disables reselection.
            string definitionlayer = "";
            comboBox_Layer.Items.Clear();
            if (escdef != null)
            {
                definitionlayer = escdef.LayerName.ToLower();
            }
            foreach (layerrec l in @global.intface.st.layers)
            {
                // Null entries in the global layer table are skipped.
                if (l != null)
                {
                    idx = -1;
                    switch (comboBox_FeatType.SelectedIndex)
                    {
                        case 0:
                            if (l.name.StartsWith(LayerPoint) || (edmsymbol && l.name.StartsWith(LayerText)))
                            {
                                idx = comboBox_Layer.Items.Add(l.name);
                            }
                            else
                            {
                                if ((!l.name.StartsWith(LayerLine)) && (!l.name.StartsWith(LayerText)) && (!l.name.StartsWith(LayerArea)))
                                {
                                    idx = comboBox_Layer.Items.Add(l.name);
                                }
                            }
                            break;
                        case 1:
                            if (l.name.StartsWith(LayerLine) || (edmsymbol && l.name.StartsWith(LayerText)))
                            {
                                idx = comboBox_Layer.Items.Add(l.name);
                            }
                            else
                            {
                                if ((!l.name.StartsWith(LayerPoint)) && (!l.name.StartsWith(LayerText)) && (!l.name.StartsWith(LayerArea)))
                                {
                                    idx = comboBox_Layer.Items.Add(l.name);
                                }
                            }
                            break;
                        case 2:
                            if (l.name.StartsWith(LayerArea) || (edmsymbol && l.name.StartsWith(LayerText)))
                            {
                                idx = comboBox_Layer.Items.Add(l.name);
                            }
                            else
                            {
                                if ((!l.name.StartsWith(LayerPoint)) && (!l.name.StartsWith(LayerText)) && (!l.name.StartsWith(LayerLine)))
                                {
                                    idx = comboBox_Layer.Items.Add(l.name);
                                }
                            }
                            break;
                        default:
                            idx = comboBox_Layer.Items.Add(l.name);
                            break;
                    }
                    // Only a layer that was actually added in this pass can match. idx is -1 when
                    // the current layer was skipped.
                    if ((definitionlayer.Length >0) && (l.name.ToLower().Equals(definitionlayer)) && (idx >= 0) && (idx < comboBox_Layer.Items.Count))
                    {
                        // If several layers differ only in case, the last one added ends up
                        // selected.
                        comboBox_Layer.SelectedIndex = idx;
                    }
                }
            }

        }

        /// <summary>
        /// Index 0 is always the "[None]" entry, and Save treats only an index above 0 as a GIS
        /// table. Only data tables whose feature type matches the selected type are added after it.
        /// </summary>
        private void fill_comboGIS()
        {
            comboBox_GIS.SelectedIndex = -1;
            comboBox_GIS.Items.Clear();
            comboBox_GIS.Items.Add("[" + GalsaNor.AATools.GetTrText("_gl_None") + "]");
            // Without a loaded GIS the list holds only "[None]".
            if (@global.intface.gismain != null)
            {
                escodefeature ef;
                foreach (DataTable table in @global.intface.gismain.dataSet.Tables)
                {
                    // Each table is classified by name. With no feature type selected the switch
                    // adds nothing.
                    ef = @global.intface.gismain.GIS_Get_Feature_Type(table.TableName);
                    switch (comboBox_FeatType.SelectedIndex)
                    {
                        case 0:
                            if (ef == escodefeature.Point)
                            {
                                comboBox_GIS.Items.Add(table.TableName);
                            }
                            break;
                        case 1:
                            if (ef == escodefeature.Line)
                            {
                                comboBox_GIS.Items.Add(table.TableName);
                            }
                            break;
                        case 2:
                            if (ef == escodefeature.Area)
                            {
                                comboBox_GIS.Items.Add(table.TableName);
                            }
                            break;
                    }
                }
            }
            // Every rebuild resets the choice to "[None]". That is why preset selects the GIS
            // table only after setting the feature type, because setting the type triggers this
            // rebuild.
            comboBox_GIS.SelectedIndex = 0;
        }

        /// <summary>
        /// Item order defines the index codes used by preset and by Save. Point: 0 point style, 1
        /// symbol, 2 symbol with text hole, 3 text. Line/area: 0 no graphic, 1 circle, 2 ellipse
        /// arc, 3 full ellipse, 4 curve, 5 polyline, 6 rectangle, 7 rectangle from three points, 8 text.
        /// Reordering these items breaks that mapping in both places.
        /// </summary>
        private void fill_comboGFX()
        {
            // Clearing the selection of a list that had one raises
            // comboBox_GFX_SelectedIndexChanged, which refills layers and visibility with no
            // graphic chosen. With no feature type the list stays empty and Save stops at the
            // graphic message.
            comboBox_GFX.SelectedIndex = -1;
            comboBox_GFX.Items.Clear();
            switch (comboBox_FeatType.SelectedIndex)
            {
                case 0:
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxPoint"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxSymbol1"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxSymbol2"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxText"));
                    break;
                case 1:
                case 2:
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxArc"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxCircle1"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxCircle2"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxCircle3"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxCurve"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxPolyline"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxRectange2"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxRectange3"));
                    comboBox_GFX.Items.Add(GalsaNor.AATools.GetTrText("_gfxText"));
                    break;
            }
        }

        /// <summary>
        /// Hidden for text graphics by setvisibility, matching Save, which ignores GIS for EDMtext.
        /// </summary>
        private void ShowGIS(bool show)
        {
            if (show)
            {
                label_GIS.Show();
                comboBox_GIS.Show();
            }
            else
            {
                label_GIS.Hide();
                comboBox_GIS.Hide();
            }
        }
        /// <summary>
        /// Shown only for a point whose graphic is the point style.
        /// </summary>
        private void ShowPointstyle(bool show)
        {
            if (show)
            {
                label_Pointstyle.Show();
                comboBox_Pointstyle.Show();
            }
            else
            {
                label_Pointstyle.Hide();
                comboBox_Pointstyle.Hide();
            }
        }
        /// <summary>
        /// Shown for point symbols, both with and without a text hole.
        /// </summary>
        private void ShowSymbol(bool show)
        {
            if (show)
            {
                label_Symbol.Show();
                comboBox_Symbol.Show();
            }
            else
            {
                label_Symbol.Hide();
                comboBox_Symbol.Hide();
            }
        }

        /// <summary>
        /// Changes the toggle caption only for point symbols (graphic 1) and point text (graphic
        /// 3). For any other case, including a symbol with a text hole, the caption keeps its old
        /// text. postadjflag true selects the "Init" wording and false the "Fixed" wording.
        /// </summary>
        private void SetAdjustText() 
        {
            if (comboBox_FeatType.SelectedIndex != 0) { return; }
            switch (comboBox_GFX.SelectedIndex)
            {
                case 1: // symbol
                    if (postadjflag)
                    {
                        CL_Auto.Text = GalsaNor.AATools.GetTrText("_FeatSymInit");
                    }
                    else 
                    {
                        CL_Auto.Text = GalsaNor.AATools.GetTrText("_FeatSymFixed");
                    }
                    break;
                case 3: // text
                    if (postadjflag)
                    {
                        CL_Auto.Text = GalsaNor.AATools.GetTrText("_FeatTxtInit");
                    }
                    else
                    {
                        CL_Auto.Text = GalsaNor.AATools.GetTrText("_FeatTxtFixed");
                    }
                    break;
            }
            // Refresh repaints the label at once, so the new caption shows right after a click.
            CL_Auto.Refresh();
        
        }

        /// <summary>
        /// An empty title hides a number box; any other string becomes its pop-up title and shows
        /// it. clickable picks whether the CL_Auto toggle or the plain label_Dims label is shown;
        /// the two share one position. The rotation box also holds the circle radius, and the
        /// height box also holds the rectangle height.
        /// </summary>
        private void ShowDims(bool show, string w, string h, string r, bool clickable)
        {
            SetAdjustText();
            if (show)
            {
                if (clickable) { CL_Auto.Show(); }
                else { label_Dims.Show(); }
                if (w == "")
                {
                    numBoxPop_Width.Hide();
                }
                else
                {
                    numBoxPop_Width.poptitle = w;
                    numBoxPop_Width.Show();
                }
                if (h == "")
                {
                    numBoxPop_Height.Hide();
                }
                else
                {
                    numBoxPop_Height.poptitle = h;
                    numBoxPop_Height.Show();
                }
                if (r == "")
                {
                    numBoxPop_Rotation.Hide();
                }
                else
                {
                    numBoxPop_Rotation.poptitle = r;
                    numBoxPop_Rotation.Show();
                }
            }
            else
            {
                label_Dims.Hide();
                CL_Auto.Hide();
                numBoxPop_Width.Hide();
                numBoxPop_Height.Hide();
                numBoxPop_Rotation.Hide();
            }
        }

        /// <summary>
        /// Derives every visibility from the two selected indices, so it must run after either one
        /// changes and after preset finishes.
        /// </summary>
        private void setvisibility()
        {
            switch (comboBox_FeatType.SelectedIndex)
            {
                case 0:
                    ShowGIS((comboBox_GFX.SelectedIndex != 3));
                    break;
                case 1:
                case 2:
                    ShowGIS((comboBox_GFX.SelectedIndex != 8));
                    break;
                default:
                    ShowGIS(true);
                    break;
            }
            // Point style input only for Point type with graphic 0.
            ShowPointstyle((((comboBox_FeatType.SelectedIndex == 0) && (comboBox_GFX.SelectedIndex == 0))));
            ShowSymbol((((comboBox_FeatType.SelectedIndex == 0) && ((comboBox_GFX.SelectedIndex == 1) || (comboBox_GFX.SelectedIndex == 2)))));
            // Radius caption for a circle (graphic 1) and width caption for a rectangle (graphic
            // 6) on lines and areas; hidden otherwise.
            switch (comboBox_FeatType.SelectedIndex)
            {
                case 1:
                case 2:
                    switch (comboBox_GFX.SelectedIndex)
                    {
                        case 1:
                            label_rad.Show();
                            label_width.Hide();
                            break;
                        case 6: //rectangle
                            label_width.Show();
                            label_rad.Hide();
                            break;
                        default:
                            label_rad.Hide();
                            label_width.Hide();
                            break;
                    }
                    break;
                default:
                    label_rad.Hide();
                    label_width.Hide();
                    break;
            }
            switch (comboBox_FeatType.SelectedIndex)
            {
                case 1:
                case 2:
                    if (comboBox_GFX.SelectedIndex == 1)
                    {
                        label_rad.Show();
                    }
                    else
                    {
                        label_rad.Hide();
                    }
                    break;
                default:
                    label_rad.Hide();
                    break;
            }

            // Example: a point symbol shows width, height and angle boxes with the clickable
            // toggle; point text shows only height and angle. A line circle shows only the
            // rotation box, titled radius; a rectangle shows only the height box. A symbol with a
            // text hole shows no size inputs.
            switch (comboBox_FeatType.SelectedIndex)
            {
                case 0:
                    switch (comboBox_GFX.SelectedIndex)
                    {
                        case 1:
                            ShowDims(true, GalsaNor.AATools.GetTrTextPair("_gl_Scale", "_gl_Width"), GalsaNor.AATools.GetTrTextPair("_gl_Scale", "_gl_Height"), GalsaNor.AATools.GetTrText("_gl_Angle"), true);
                            break;
                        case 3:
                            ShowDims(true, "", GalsaNor.AATools.GetTrTextPair("_gl_Scale", "_gl_Height"), GalsaNor.AATools.GetTrText("_gl_Angle"), true);
                            break;
                        default:
                            ShowDims(false, "", "", "", false);
                            break;
                    }
                    break;
                case 1:
                case 2:
                    switch (comboBox_GFX.SelectedIndex)
                    {
                        case 1:
                            ShowDims(true, "", "", GalsaNor.AATools.GetTrText("$_radius"), false);
                            break;
                        case 6: //rectangle
                            ShowDims(true, "", GalsaNor.AATools.GetTrText("_gl_Height"), "", false);
                            break;
                        default:
                            ShowDims(false, "", "", "", false);
                            break;
                    }
                    break;
                default:
                    ShowDims(false, "", "", "", false);
                    break;
            }
        }

        /// <summary>
        /// Loads an existing definition into the form; escdef and tri must not be null, since both
        /// are read at once. Steps run in order: page, layer, adjust flag, feature type, graphic,
        /// sizes, GIS, visibility. Setting the feature type raises its change handler, which
        /// rebuilds layers, graphics and GIS. Setting the graphic raises its handler, which refills
        /// layers for text or non-text.
        /// </summary>
        public void preset(escodedef escdef, triname tri, bool iseditmode)
        {
            int idx = 0;
            string wanted;
            escdefEdit = escdef;
            editmode = iseditmode;
            // returnTri is built here as a new triname from tri, and Save updates this object, not
            // tri.
            returnTri = new triname(tri);
            textBox_FeatName.Text = tri.shortname;
            textBox_Code.Text = escdef.DefaultPointCode;
            idx = 0;
            string thisgroup = tri.groupname.ToLower();
            // Case-insensitive match of the group name against the page list. The index is also
            // stored as the fallback for a cancelled new-page entry; with no match the page stays
            // unselected.
            foreach (string pagename in comboBox_Page.Items)
            {
                if (pagename.ToLower().Equals(thisgroup))
                {
                    comboBox_Page.SelectedIndex = idx;
                    oldselectedpageindex = idx;
                    break;
                }
                idx++;
            }
            fill_comboLayer(escdefEdit);
            // The flag is loaded only for point text and point symbol; every other definition
            // starts with it false.
            if ((escdef.FeatureType == escodefeature.Point) && ((escdef.DefaultGraphic == escodetype.EDMtext) || (escdef.DefaultGraphic == escodetype.EDMsymbol)))
            {
                postadjflag = escdef.AdjustAfterPlace;
            }
            else
            {
                postadjflag = false;
            }
            // Runs before the graphic index is set. setvisibility at the end calls ShowDims, which
            // calls this again with the final indices.
            SetAdjustText();
            switch (escdef.FeatureType)
            {
                case escodefeature.Point:
                    comboBox_FeatType.SelectedIndex = 0;
                    // Called even though the feature-type change handler also rebuilds the list:
                    // when the index was already 0 no change event fires, and this call still
                    // gives a fresh graphic list.
                    fill_comboGFX();
                    switch (escdef.DefaultGraphic)
                    {
                        case escodetype.EDMsymbol:
                            comboBox_GFX.SelectedIndex = 1;
                            break;
                        case escodetype.EDMsymbolTextHole:
                            comboBox_GFX.SelectedIndex = 2;
                            break;
                        case escodetype.EDMtext:
                            comboBox_GFX.SelectedIndex = 3;
                            break;
                        default:
                            comboBox_GFX.SelectedIndex = 0;
                            break;
                    }
                    // Point
                    switch (escdef.DefaultGraphic)
                    {
                        // The point style name is kept in SymbolName. When no entry matches, the
                        // style selection is left as it was.
                        case escodetype.Point:
                            idx = 0;
                            wanted = escdef.SymbolName.ToLower();
                            foreach (string ps in comboBox_Pointstyle.Items)
                            {
                                if (ps.ToLower().Equals(wanted))
                                {
                                    comboBox_Pointstyle.SelectedIndex = idx;
                                    break;
                                }
                                idx++;
                            }
                            break;
                        case escodetype.EDMsymbol:
                        case escodetype.EDMsymbolTextHole:
                            idx = 0;
                            wanted = escdef.SymbolName.ToLower();
                            foreach (string ss in comboBox_Symbol.Items)
                            {
                                if (ss.ToLower().Equals(wanted))
                                {
                                    comboBox_Symbol.SelectedIndex = idx;
                                    break;
                                }
                                idx++;
                            }
                            break;
                        case escodetype.EDMtext:
                            break;
                    }
                    switch (escdef.DefaultGraphic)
                    {
                        case escodetype.EDMsymbol:
                        case escodetype.EDMsymbolTextHole:
                            // Shown with one decimal in invariant format, e.g. 1.5 as "1.5" and 2
                            // as "2.0", so Save parses them the same on any locale.
                            numBoxPop_Width.Text = escdef.SafeSymbolWidth.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo);
                            numBoxPop_Height.Text = escdef.SafeSymbolHeight.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo); ;
                            numBoxPop_Rotation.Text = escdef.SafeSymbolRotation.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo); ;
                            break;
                    }
                	switch (escdef.DefaultGraphic)
                    {
                        case escodetype.EDMtext:
                            // Text has no width, so its box is cleared; ShowDims also hides it.
                            numBoxPop_Width.Text = "";
                            numBoxPop_Height.Text = escdef.SafeSymbolHeight.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo); ;
                            numBoxPop_Rotation.Text = escdef.SafeSymbolRotation.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo); ;
                            break;
                    }
                    break;
                case escodefeature.Line:
                case escodefeature.Area:
                default:
                    // Any feature type other than Line, Area included, maps to index 2.
                    if (escdef.FeatureType == escodefeature.Line)
                    {
                        comboBox_FeatType.SelectedIndex = 1;
                    }
                    else
                    {
                        comboBox_FeatType.SelectedIndex = 2;
                    }
                    fill_comboGFX();
                    switch (escdef.DefaultGraphic)
                    {
                        case escodetype.noGraphic:
                            comboBox_GFX.SelectedIndex = 0;
                            break;
                        case escodetype.Circle:
                            comboBox_GFX.SelectedIndex = 1;
                            // The radius goes in the rotation box, which ShowDims titles as radius
                            // and Save reads for circles.
                            numBoxPop_Rotation.Text = escdef.SafeCircleRadius.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo); ;
                            break;
                        case escodetype.EllipseArc:
                            comboBox_GFX.SelectedIndex = 2;
                            break;
                        case escodetype.EllipseFull:
                            comboBox_GFX.SelectedIndex = 3;
                            break;
                        case escodetype.Curve:
                            comboBox_GFX.SelectedIndex = 4;
                            break;
                        case escodetype.Rectangle:
                            comboBox_GFX.SelectedIndex = 6;
                            // Three decimals here, e.g. 0.5 as "0.500", unlike the one-decimal
                            // symbol sizes.
                            numBoxPop_Height.Text = escdef.RectangleHeight.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo); ;
                            break;
                        case escodetype.EDMrectangle:
                            comboBox_GFX.SelectedIndex = 7;
                            break;
                        case escodetype.EDMtext:
                            comboBox_GFX.SelectedIndex = 8;
                            break;
                        // Polyline and any graphic not listed above both map to index 5.
                        default:
                            comboBox_GFX.SelectedIndex = 5;
                            break;
                    }
                    break;
            }
            // GIS
            if (escdef.HasGIS)
            {
                // Matched case-insensitively. If the table is not in the list, for example because
                // its feature type differs, the "[None]" choice from fill_comboGIS stays.
                idx = 0;
                wanted = escdef.GISname.ToLower();
                foreach (string gs in comboBox_GIS.Items)
                {
                    if (gs.ToLower().Equals(wanted))
                    {
                        comboBox_GIS.SelectedIndex = idx;
                        break;
                    }
                    idx++;
                }
            }
            else
            {
                    comboBox_GIS.SelectedIndex = 0;
            }
            // Final pass, now that both indices and all values are set.
            setvisibility();
        }

        /// <summary>
        /// Checks run in a fixed order: name, page, feature type, graphic, layer, then leading
        /// dash, then page placeholder. The first failure shows its message and leaves the form
        /// open. Only a complete pass sets returnDef and closes with OK.
        /// </summary>
        private void menuItem_OK_Click(object sender, System.EventArgs e)
        {
            // "---" is refused like an empty name.
            if ((textBox_FeatName.Text == "") || (textBox_FeatName.Text == "---"))
            {
                MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx017"));
            }
            else
            {
                if (comboBox_Page.SelectedIndex < 0)
                {
                    MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx018"));
                }
                else
                {
                    if (comboBox_FeatType.SelectedIndex < 0)
                    {
                        MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx019"));
                    }
                    else
                    {
                        if (comboBox_GFX.SelectedIndex < 0)
                        {
                            MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx020"));
                        }
                        else
                        {
                            if (comboBox_Layer.SelectedIndex < 0)
                            {
                                MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx021"));
                            }
                            else
                            {
                                string thecode = textBox_Code.Text;
                                // valid name?
                                string wanted = textBox_FeatName.Text;
                                if (wanted.StartsWith("-"))
                                {
                                    MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx022"));
                                }
                                else
                                {
                                    // add or edit?
                                    if (!editmode)
                                    {
                                        // In edit mode the triname from preset is kept; only its
                                        // group name is replaced below.
                                        returnTri = new triname(wanted, "", "", false);
                                    }
                                    if (comboBox_Page.SelectedIndex >= 0)
                                    {
                                        returnTri.groupname = (string)comboBox_Page.SelectedItem;
                                    }
                                    // A page name starting with "[" means the "[ New ]" entry is
                                    // still selected, for example after an empty new-page entry
                                    // with no earlier page to go back to.
                                    if (returnTri.groupname.StartsWith("["))
                                    {
                                        MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx023"));
                                    }
                                    else
                                    {

                                        // draw options - feature type and graphic element type
                                        escodefeature set_feat_type = escodefeature.Point;
                                        escodetype set_feat_gfxtype = escodetype.noGraphic;
                                        // Inverse of the index mapping in preset. Line and area
                                        // index 5, and any unknown index, become Polyline; point
                                        // index 0 and unknown point indices become Point.
                                        switch (comboBox_FeatType.SelectedIndex)
                                        {
                                            case 1:
                                            case 2:
                                                if (comboBox_FeatType.SelectedIndex == 1)
                                                {
                                                    set_feat_type = escodefeature.Line;
                                                }
                                                else
                                                {
                                                    set_feat_type = escodefeature.Area;
                                                }
                                                switch (comboBox_GFX.SelectedIndex)
                                                {
                                                    case 0:
                                                        set_feat_gfxtype = escodetype.noGraphic;
                                                        break;
                                                    case 1:
                                                        set_feat_gfxtype = escodetype.Circle;
                                                        break;
                                                    case 2:
                                                        set_feat_gfxtype = escodetype.EllipseArc;
                                                        break;
                                                    case 3:
                                                        set_feat_gfxtype = escodetype.EllipseFull;
                                                        break;
                                                    case 4:
                                                        set_feat_gfxtype = escodetype.Curve;
                                                        break;
                                                    case 6:
                                                        set_feat_gfxtype = escodetype.Rectangle;
                                                        break;
                                                    case 7:
                                                        set_feat_gfxtype = escodetype.EDMrectangle;
                                                        break;
                                                    case 8:
                                                        set_feat_gfxtype = escodetype.EDMtext;
                                                        break;
                                                    default:
                                                        set_feat_gfxtype = escodetype.Polyline;
                                                        break;
                                                }
                                                break;
                                            default:
                                                set_feat_type = escodefeature.Point;
                                                switch (comboBox_GFX.SelectedIndex)
                                                {
                                                    case 1:
                                                        set_feat_gfxtype = escodetype.EDMsymbol;
                                                        break;
                                                    case 2:
                                                        set_feat_gfxtype = escodetype.EDMsymbolTextHole;
                                                        break;
                                                    case 3:
                                                        set_feat_gfxtype = escodetype.EDMtext;
                                                        break;
                                                    default:
                                                        set_feat_gfxtype = escodetype.Point;
                                                        break;
                                                }
                                                break;
                                        }


                                        // The layer check above already requires a selection, so
                                        // this always takes the chosen layer name.
                                        string lyrinx = "default";
                                        if (comboBox_Layer.SelectedIndex >= 0)
                                        {
                                            lyrinx = (string)comboBox_Layer.SelectedItem;
                                        }
                                        string set_feat_gis = "";
                                        // Index 0 is "[None]", and text graphics never carry a GIS
                                        // table.
                                        if ((comboBox_GIS.SelectedIndex > 0) && (set_feat_gfxtype != escodetype.EDMtext))
                                        {
                                            set_feat_gis = (string)comboBox_GIS.SelectedItem;
                                        }
                                        string set_feat_gfxname = ""; // either pointstyle, symbol or nothing
                                        // A point style or symbol must be chosen for those
                                        // graphics. A missing one shows a message and returns
                                        // without closing the form.
                                        switch (set_feat_gfxtype)
                                        {
                                            case escodetype.Point:
                                                if (comboBox_Pointstyle.SelectedIndex >= 0)
                                                {
                                                    set_feat_gfxname = (string)comboBox_Pointstyle.SelectedItem;
                                                }
                                                else
                                                {
                                                    MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx024"));
                                                    return;
                                                }
                                                break;
                                            case escodetype.EDMsymbol:
                                            case escodetype.EDMsymbolTextHole:
                                                if (comboBox_Symbol.SelectedIndex >= 0)
                                                {
                                                    set_feat_gfxname = (string)comboBox_Symbol.SelectedItem;
                                                }
                                                else
                                                {
                                                    MessageBox.Show(GalsaNor.AATools.GetTrText("_messBx025"));
                                                    return;
                                                }
                                                break;
                                        }
                                        switch (set_feat_gfxtype)
                                        {
                                            // A circle reads its radius from the rotation box; an
                                            // empty box gives a radius of 0.
                                            case escodetype.Circle:
                                                double tempcircleradius = 0;
                                                if (numBoxPop_Rotation.Text != "")
                                                {
                                                    tempcircleradius = primitives.getdouble(numBoxPop_Rotation.Text, 0.5);
                                                }
                                                returnDef = new escodedef(wanted, lyrinx, set_feat_gis, set_feat_type, tempcircleradius, thecode, false);
                                                break;
                                            case escodetype.Rectangle:
                                                double temprectangleheight = 0;
                                                if (numBoxPop_Height.Text != "")
                                                {
                                                    temprectangleheight = primitives.getdouble(numBoxPop_Height.Text, 0);
                                                }
                                                returnDef = new escodedef(wanted, lyrinx, set_feat_gis, set_feat_type, thecode, temprectangleheight, false);
                                                break;
                                            case escodetype.EDMtext:
                                                // tempadj becomes -1 only when both height and
                                                // rotation are empty, and the constructor gets true
                                                // for that case. Example: height "2.0" with rotation
                                                // empty gives false, height 2 and rotation 0.
                                                double tempadj = 1;
                                                if ((numBoxPop_Height.Text == "") && (numBoxPop_Rotation.Text == ""))
                                                {
                                                    tempadj = -1;
                                                }

                                                double tempheight2 = 1;
                                                if (numBoxPop_Height.Text != "")
                                                {
                                                    tempheight2 = primitives.getdouble(numBoxPop_Height.Text, 1);
                                                }
                                                double temprotation1 = 0;
                                                if (numBoxPop_Rotation.Text != "")
                                                {
                                                    temprotation1 = primitives.getdouble(numBoxPop_Rotation.Text, 0);
                                                }
                                                returnDef = new escodedef(wanted, lyrinx, set_feat_gis, set_feat_type, tempheight2, temprotation1, (tempadj < -0.5), this.postadjflag, thecode, false);
                                                break;
                                            // Only EDMsymbol passes width, height and rotation.
                                            // EDMsymbolTextHole goes to the default branch with
                                            // the symbol name alone.
                                            case escodetype.EDMsymbol:
                                                double tempheight = 1;
                                                if (numBoxPop_Height.Text != "")
                                                {
                                                    tempheight = primitives.getdouble(numBoxPop_Height.Text, 1);
                                                }
                                                double tempwidth = 1;
                                                if (numBoxPop_Width.Text != "")
                                                {
                                                    tempwidth = primitives.getdouble(numBoxPop_Width.Text, 1);
                                                }
                                                double temprotation = 0;
                                                if (numBoxPop_Rotation.Text != "")
                                                {
                                                    temprotation = primitives.getdouble(numBoxPop_Rotation.Text, 0);
                                                }
                                                returnDef = new escodedef(wanted, lyrinx, set_feat_gis, set_feat_type, set_feat_gfxname, tempheight, tempwidth, temprotation, this.postadjflag, thecode, false);
                                                break;
                                            default:
                                                // Covers Point, noGraphic, the ellipse types, Curve,
                                                // Polyline, EDMrectangle and EDMsymbolTextHole,
                                                // which need only the graphic type and name.
                                                returnDef = new escodedef(wanted, lyrinx,set_feat_gis, set_feat_type, set_feat_gfxtype, set_feat_gfxname, thecode, false);
                                                break;
                                        }
                                        // Subscriptions are removed and the input panel disposed
                                        // before the result closes the dialog.
                                        ClearSubscription();
                                        this.DialogResult = DialogResult.OK;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Leaves returnDef unset, so callers must check for OK first.
        /// </summary>
        private void menuItem_Cancel_Click(object sender, System.EventArgs e)
        {
            ClearSubscription();
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// A new feature type changes which layers, graphics and GIS tables apply. The graphic list
        /// comes back with nothing selected and the GIS choice resets to "[None]".
        /// </summary>
        private void comboBox_FeatType_SelectedIndexChanged(object sender, EventArgs e)
        {
            fill_comboLayer(escdefEdit);
            fill_comboGFX();
            fill_comboGIS();
            setvisibility();
        }
        /// <summary>
        /// Switching to or from a text graphic changes whether "T." layers are listed. The
        /// definition's layer is reselected if it is still there.
        /// </summary>
        private void comboBox_GFX_SelectedIndexChanged(object sender, EventArgs e)
        {
            fill_comboLayer(escdefEdit);
            setvisibility();
        }

        /// <summary>
        /// Guard against re-entry. The handler sets SelectedIndex itself, which raises this event
        /// again.
        /// </summary>
        bool in_comboBox_Page_SelectedIndexChanged = false;
        /// <summary>
        /// Last real page chosen through preset or the new-page path; -1 until then. It is restored
        /// when a new-page entry comes back empty.
        /// </summary>
        int oldselectedpageindex = -1;
        private void comboBox_Page_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (in_comboBox_Page_SelectedIndexChanged) { return; }
            in_comboBox_Page_SelectedIndexChanged = true;
            // Acts only when the last item, "[ New ]", is chosen; picking any other page needs no
            // work here.
            if ((comboBox_Page.Items.Count > 0) && (comboBox_Page.SelectedIndex == comboBox_Page.Items.Count - 1))
            {
                // NEW
                bool waspopped = inputPanel1.Enabled;
                // The system input panel is turned off while the keyboard form is open and
                // restored to its earlier state afterwards.
                inputPanel1.Enabled = false;
                string newpagename = "";
                // The global setting picks which keyboard form to show. Both return the typed text
                // in backstring, and only an OK result is used.
                if (@global.PDA_popUseStandard)
                {
                    form_popkeyboardPDA form_poppy = new form_popkeyboardPDA("", "");
                    form_poppy.Text = "";
                    if (@global.Show_Dialog(form_poppy) == DialogResult.OK)
                    {
                        newpagename = form_poppy.backstring;
                    }
                }
                else
                {
                    form_popkeyboard form_poppy = new form_popkeyboard("", "");
                    form_poppy.Text = "";
                    if (@global.Show_Dialog(form_poppy) == DialogResult.OK)
                    {
                        newpagename = form_poppy.backstring;
                    }
                }
                if (newpagename != "")
                {
                    int find_existing_page = -1;
                    // The loop stops before the last item so "[ New ]" is never compared. Example:
                    // typing "roads" when "Roads" exists selects "Roads" instead of adding a
                    // duplicate.
                    for (int i = 0; i < comboBox_Page.Items.Count - 1; i++)
                    {
                        string _s = (string)comboBox_Page.Items[i];
                        if (_s.ToLower().Equals(newpagename.ToLower()))
                        {
                            //exists already
                            find_existing_page = i;
                        }
                    }
                    if (find_existing_page < 0)
                    {
                        int _i = comboBox_Page.Items.Count - 1;
                        // Inserted just before "[ New ]" so that entry stays last. The insert
                        // leaves the selected index at _i, so the selection is cleared first,
                        // or setting _i is no change and the box keeps showing "[ New ]".
                        comboBox_Page.Items.Insert(_i, newpagename);
                        comboBox_Page.SelectedIndex = -1;
                        comboBox_Page.SelectedIndex = _i;
                        oldselectedpageindex = _i;
                    }
                    else
                    {
                        comboBox_Page.SelectedIndex = find_existing_page;
                        oldselectedpageindex = find_existing_page;
                    }
                }
                else
                {
                    // An empty or cancelled entry goes back to the previous page. With -1 nothing
                    // is selected, and Save asks for a page.
                    comboBox_Page.SelectedIndex = oldselectedpageindex;
                }
                inputPanel1.Enabled = waspopped;
            }
            in_comboBox_Page_SelectedIndexChanged = false;
        }

        /// <summary>
        /// Flips the adjust-after-place choice and updates its caption. Save passes the flag into
        /// point text and point symbol definitions.
        /// </summary>
        private void CL_Auto_Click(object sender, EventArgs e)
        {
            postadjflag = !postadjflag;
            SetAdjustText();
        }
	}
}
