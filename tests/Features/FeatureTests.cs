using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using galnevex;
using penmapcore.net;
using PEFolders;
using Xunit;
using GalsaNor;
using static Tests.Reflect;

namespace Tests.Features
{
    /// <summary>
    /// The jobs of feature coding, the code library, templates and the GIS attribute editor, run
    /// through MainWindow and the core as the program joins them, on the "a16Roads" template.
    /// </summary>
    public class FeatureTests : IDisposable
    {
        MainWindow mw;
        intaface pi;

        public FeatureTests()
        {
            FeatureFixture.Write();
        }

        public void Dispose()
        {
            if (mw != null) mw.Dispose();
            FeatureFixture.Remove();
        }

        static Control Find(Control root, Func<Control, bool> match)
        {
            foreach (Control c in root.Controls)
            {
                if (match(c)) return c;
                Control r = Find(c, match);
                if (r != null) return r;
            }
            return null;
        }

        static Form OpenForm(string typename)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typename && f.Visible);
        }

        /// <summary>
        /// Runs the steps, one per timer tick, while modal forms are up (each step returns false
        /// until it can act); a step not done within 20 s closes every dialog and fails the test.
        /// </summary>
        static void WhileModal(Action modal, params Func<bool>[] steps)
        {
            int next = 0;
            DateTime limit = DateTime.Now.AddSeconds(20);
            string failed = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                if (next < steps.Length && DateTime.Now < limit && failed == null)
                {
                    try
                    {
                        if (steps[next]()) next++;
                    }
                    catch (Exception x)
                    {
                        failed = "step " + next + ": " + (x.InnerException ?? x).Message;
                    }
                    return;
                }
                if (next < steps.Length && failed == null) failed = "step " + next + " not done";
                timer.Stop();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Modal) f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            modal();
            while (timer.Enabled && DateTime.Now < limit.AddSeconds(2)) Application.DoEvents();
            timer.Dispose();
            Assert.True(failed == null, failed);
        }

        /// <summary>
        /// The GIS editor's control of a column.
        /// </summary>
        static Control Field(Form ed, string column)
        {
            DataTable dt = global.intface.gismain.GetDataTable(Field<string>(ed, "pickedtable"));
            return Find(ed, c => c.Tag is buttgisinfo && !(c is Label) && ((buttgisinfo)c.Tag).columnindex == dt.Columns.IndexOf(column));
        }

        /// <summary>
        /// Degrees of an Exif GPS latitude (tag 2) or longitude (4): three rationals, in the byte
        /// order of the file's Exif block (Mono hands them over as stored).
        /// </summary>
        static double ExifDegrees(System.Drawing.Image img, int tag, bool bigendian)
        {
            byte[] v = img.GetPropertyItem(tag).Value;
            Func<int, double> u = o => bigendian ? (double)((uint)v[o] << 24 | (uint)v[o + 1] << 16 | (uint)v[o + 2] << 8 | v[o + 3]) : BitConverter.ToUInt32(v, o);
            double d = 0;
            for (int i = 0; i < 3; i++) d += u(i * 8) / u(i * 8 + 4) / Math.Pow(60, i);
            return d;
        }

        void StartProject()
        {
            using (new FirstUse()) mw = new MainWindow(new string[0]);
            mw.Show();
            pi = Field<intaface>(mw, "pm_interface");
            TemplateInfo ti = new TemplateInfo();
            Assert.True(ti.Load(FeatureFixture.Template));
            pi.NewProject(PE_folders.Folder_MyDocuments + "\\a16street", "", "", ti);
        }

        void PickCode(string name)
        {
            Call(mw, "SelectCode", mw, CodePickerMode.addCode, -1, 0);
            Picker_Feature picker = (Picker_Feature)Find(mw, c => c is Picker_Feature && c.Visible);
            picker.Send_CodePicker_Event(name, false, false, false, false);
        }

        [Fact]
        public void CodingBarMeasuresALineThenAClosedCircleUnderASecondCode()
        {
            StartProject();
            PickCode("KERB#*~1");
            Assert.True(pi.codingactive);
            foreach (double x in new double[] { 0, 10, 20 }) pi.ESCODE_AddNode(new coord(x, x / 2, 0));
            int kerb = pi.ESCODE_GetCurrentCode().LastGFXindex;
            Assert.True(pi.ESCODE_GetCurrentCode().Started);
            Call(mw, "ButtonCodeEnd_Click", null, EventArgs.Empty);
            graphics line = pi.st.WRAP.GFX_GetData(kerb);
            Assert.Equal(graphic.line, line.id);
            Assert.Equal(3, line.nodes.Count);
            Assert.Equal("Kerbs", pi.st.layers[line.layerindex].name);

            // a second code, its graphic changed to a circle through three points
            PickCode("HEDGE#*~4");
            Assert.Equal(new List<string> { "KERB#*~1" }, pi.ESCODE_GetNonCurrentCodeNames());
            Type args = typeof(MainWindow).Assembly.GetType("galnevex.GFXPicker_EventArgs");
            Call(mw, "GFXPicker_Event", null, Activator.CreateInstance(args, escodetype.circle3));
            pi.ESCODE_AddNode(new coord(100, 0, 0));
            pi.ESCODE_AddNode(new coord(110, 10, 0));
            pi.ESCODE_AddNode(new coord(120, 0, 0));
            escode hedge = pi.ESCODE_GetCurrentCode();
            Assert.False(hedge.Started);
            graphics circle = pi.st.WRAP.GFX_GetData(hedge.LastGFXindex);
            Assert.Equal(graphic.area, circle.id);
            Assert.Equal(escodetype.circle3, circle.drawtype);
            LineAreaInfo la = trig.REAGetPolygonData(circle.Exploded()[0]);
            Assert.InRange(la.Area, 0.99 * Math.PI * 100, Math.PI * 100);
            Assert.InRange(la.Centroid.x, 109.99, 110.01);
        }

        [Fact]
        public void ALineAndACircleMeasuredUnderTheirCodesAreNumberedUnsavedWorkThatComesBackFromTheRecordingAfterAKill()
        {
            StartProject();
            PickCode("KERB#*~1");
            Assert.False(global.modified);
            // points the total station stores under the code (method TS) go to its graphic; the last is taken back
            foreach (double x in new double[] { 0, 10, 20 }) pi.TSstorePoint(new coord(x, x / 2, 0));
            Assert.True(global.modified);
            Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => pi.st.WRAP.NODE_Data(i).id));
            pi.ESCODE_UndoRequested();
            Call(mw, "ButtonCodeEnd_Click", null, EventArgs.Empty);
            PickCode("HEDGE#*~4");
            Call(mw, "GFXPicker_Event", null, Activator.CreateInstance(typeof(MainWindow).Assembly.GetType("galnevex.GFXPicker_EventArgs"), escodetype.circle3));
            foreach (double x in new double[] { 100, 110, 120 }) pi.ESCODE_AddNode(new coord(x, x == 110 ? 10 : 0, 0));

            // killed now: the next open rebuilds the survey from its recording as it stands
            string rec = "", got = "";
            Assert.Equal(DialogResult.OK, pi.TestIfRepairNeeded(PE_folders.Folder_MyDocuments + "\\a16street.pdt", ref rec, true));
            intaface fresh = new intaface(new Form());
            Assert.True(fresh.repairsurvey(new librarycard(rec, new recordinginfo(rec), false), PE_folders.Folder_MyDocuments, ref got, true));
            Assert.Equal(surveyfile.Lines(pi.st).Skip(3), surveyfile.Lines(fresh.st).Skip(3));
        }

        /// <summary>
        /// A point code made in Form_FeatureCreator: graphic gfx (0 point style, 1 symbol, 3 text)
        /// with the first style or symbol of the template.
        /// </summary>
        static Form_FeatureCreator MakePointCode(string name, int gfx, bool adjust)
        {
            Form_FeatureCreator fc = new Form_FeatureCreator(global.intface.st.codebank);
            Field<TextBox>(fc, "textBox_FeatName").Text = name;
            Field<ComboBox>(fc, "comboBox_Page").SelectedIndex = 0;
            Field<ComboBox>(fc, "comboBox_FeatType").SelectedIndex = 0;
            Field<ComboBox>(fc, "comboBox_GFX").SelectedIndex = gfx;
            Field<ComboBox>(fc, "comboBox_Layer").SelectedIndex = 0;
            if (Field<ComboBox>(fc, "comboBox_Pointstyle").Items.Count > 0) Field<ComboBox>(fc, "comboBox_Pointstyle").SelectedIndex = 0;
            if (Field<ComboBox>(fc, "comboBox_Symbol").Items.Count > 0) Field<ComboBox>(fc, "comboBox_Symbol").SelectedIndex = 0;
            if (adjust) Call(fc, "CL_Auto_Click", null, EventArgs.Empty);
            Call(fc, "menuItem_OK_Click", null, EventArgs.Empty);
            return fc;
        }

        [Fact]
        public void PointCodesOfAPointStyleAndOfASymbolOfTheTemplateAreMade()
        {
            StartProject();
            Form_FeatureCreator fc = null;
            // a refusal's message box is closed by WhileModal
            WhileModal(() => fc = MakePointCode("POST", 0, false));
            Assert.Equal(DialogResult.OK, fc.DialogResult);
            Assert.Equal("Dot", fc.returnDef.SymbolName);
            WhileModal(() => fc = MakePointCode("OAK", 1, false));
            Assert.Equal(DialogResult.OK, fc.DialogResult);
            Assert.Equal("TREE", fc.returnDef.SymbolName);
        }

        static Func<bool> Type(string formname, string text)
        {
            return () =>
            {
                Form f = OpenForm(formname);
                if (f == null) return false;
                ((TextBox)Find(f, c => c is TextBox)).Text = text;
                ((Button)f.AcceptButton).PerformClick();
                return true;
            };
        }

        static ROOT_ClearButton Slot(MainWindow w, M_buttonbarfunc f)
        {
            for (int n = 1; n <= 8; n++)
            {
                ROOT_ClearButton b = Field<ROOT_ClearButton>(w, "MB_" + n);
                if (b.ButtonFunction == (int)f && b.Visible) return b;
            }
            return null;
        }

        [Fact]
        public void AnAdjustAfterPlaceSymbolCodeOpensTheSymbolAdjustmentThenTheGISEditor()
        {
            StartProject();
            pi.st.codebank.AddCode(new escodedef("OAK#*~9", "Trees", "Trees", escodefeature.point, "TREE", 2, 3, 0, true, "", false), "Roads");
            PickCode("OAK#*~9");
            Form ed = null;
            WhileModal(() => pi.EnterNodeAt(new coord(5, 5, 0)),
                () =>
                {
                    // the toolbox's rotation button, by its right-click (a long press)
                    MBmodal_SymAdjust adj = (MBmodal_SymAdjust)pi.MBmodal;
                    mw.BeginInvoke((Action)(() => Call(mw, "SYMADJUST_RightClick", Slot(mw, M_buttonbarfunc.ElipseRot), EventArgs.Empty)));
                    return true;
                },
                Type("form_keypad7angle", "45"),
                () =>
                {
                    if (OpenForm("form_keypad7angle") != null) return false;
                    mw.BeginInvoke((Action)(() => Call(mw, "MainButton_Click", Slot(mw, M_buttonbarfunc.ElementEdit_Finish), EventArgs.Empty)));
                    return true;
                },
                () => (ed = OpenForm("GIS_Editor")) != null,
                () => { Call(ed, "menuItem_CANCEL_Click", null, EventArgs.Empty); return true; });
            graphicssymbol oak = (graphicssymbol)pi.st.WRAP.GFX_GetData(pi.ESCODE_GetCurrentCode().LastGFXindex);
            Assert.Equal("TREE", oak.symbolname);
            Assert.Equal(45, oak.rotation, 6);
            Assert.Null(pi.MBmodal);
        }

        [Fact]
        public void ATextCodePlacesItsTextWhichEditAdjustTextChangesAndASavedSurveyKeeps()
        {
            StartProject();
            pi.st.codebank.AddCode(new escodedef("NAME#*~10", "Kerbs", "", escodefeature.point, 1.5, 0, false, false, "", false), "Roads");
            pi.st.codebank.AddCode(new escodedef("POLE#*~11", "Trees", "", escodefeature.point, "POLE", 1, 1, 30, false, "", false), "Roads");
            PickCode("NAME#*~10");
            WhileModal(() => pi.EnterNodeAt(new coord(1, 2, 0)), Type("form_popkeyboard", "Gate"));
            int gi = pi.ESCODE_GetCurrentCode().LastGFXindex;
            Assert.Equal("Gate", ((graphicstext)pi.st.WRAP.GFX_GetData(gi)).text);
            WhileModal(() => Call(mw, "EditPicker_Event", null, new MultiPurposeEventArgs(false, 2)), ChooseInList("Gate (1)"),
                Type("form_popkeyboard", "North gate"), Type("form_keypad7angle", "90"));
            PickCode("POLE#*~11");
            pi.EnterNodeAt(new coord(3, 4, 0));
            Assert.True(pi.savesurvey(true, true));
            pi.ApplyTemplate(null);
            Assert.True(pi.loadsurveynamedPDNorPDT(global.lastfilename, true));
            graphicstext text = (graphicstext)pi.st.WRAP.GFX_GetData(gi);
            Assert.Equal("North gate", text.text);
            Assert.Equal(90, text.rotation, 6);
            Assert.Equal(1.5, text.height, 6);
            graphicssymbol pole = (graphicssymbol)pi.st.WRAP.GFX_GetData(gi + 1);
            Assert.Equal("POLE", pole.symbolname);
            Assert.Equal(30, pole.rotation, 6);
            Assert.Equal(new List<string> { "TREE", "POLE" }, pi.st.symbols.Select(d => d.name).ToList());
            Assert.Equal(new List<string> { "Dot", "Cross" }, pointstyles.stylelist.Select(p => p.pointname).ToList());
        }

        [Fact]
        public void ANewPageNamedInTheCreatorIsShownInThePageBoxAndTakesTheCode()
        {
            StartProject();
            Form_FeatureCreator fc = new Form_FeatureCreator(pi.st.codebank);
            ComboBox page = Field<ComboBox>(fc, "comboBox_Page");
            WhileModal(() => page.SelectedIndex = page.Items.Count - 1, Type("form_popkeyboard", "Fences"));
            Field<TextBox>(fc, "textBox_FeatName").Text = "RAIL";
            Field<ComboBox>(fc, "comboBox_FeatType").SelectedIndex = 0;
            Field<ComboBox>(fc, "comboBox_GFX").SelectedIndex = 0;
            Field<ComboBox>(fc, "comboBox_Layer").SelectedIndex = 0;
            Field<ComboBox>(fc, "comboBox_Pointstyle").SelectedIndex = 0;
            WhileModal(() => Call(fc, "menuItem_OK_Click", null, EventArgs.Empty));
            Assert.Equal("Fences", page.Text);
            Assert.Equal("Fences", fc.returnTri.groupname);
        }

        [Fact]
        public void ATextCodeEditedInTheCreatorShowsAndKeepsItsHeightAndRotation()
        {
            StartProject();
            pi.st.codebank.AddCode(new escodedef("NAME#*~10", "Kerbs", "", escodefeature.point, 3, 20, false, false, "", false), "Roads");
            Form_FeatureCreator fc = new Form_FeatureCreator(pi.st.codebank);
            fc.preset(pi.st.codebank.GetCode("NAME#*~10"), new triname("NAME", "NAME#*~10", "Roads", false), true);
            Assert.Equal("3.0", Field<Control>(fc, "numBoxPop_Height").Text);
            Assert.Equal("20.0", Field<Control>(fc, "numBoxPop_Rotation").Text);
            WhileModal(() => Call(fc, "menuItem_OK_Click", null, EventArgs.Empty));
            Assert.Equal(3, fc.returnDef.TextHeight, 6);
            // a line code may take the text graphic too: the list offers it as its ninth entry
            pi.st.codebank.AddCode(new escodedef("ROADNAME#*~11", "Kerbs", "", escodefeature.line, 2, 0, false, false, "", false), "Roads");
            fc = new Form_FeatureCreator(pi.st.codebank);
            fc.preset(pi.st.codebank.GetCode("ROADNAME#*~11"), new triname("ROADNAME", "ROADNAME#*~11", "Roads", false), true);
            Assert.Equal(8, Field<ComboBox>(fc, "comboBox_GFX").SelectedIndex);
        }

        [Fact]
        public void CodeLibraryOKFromTheSettingsPickerOffersTheSaveAndWritesTheCodeFile()
        {
            StartProject();
            File.Delete(pi.st.FileName_Codes);
            Button save = null;
            string label = null;
            WhileModal(() => Call(mw, "SettingsPicker_Event", null, new MultiPurposeEventArgs(false, 6)),
                () =>
                {
                    Form ff = OpenForm("Form_Features");
                    if (ff == null) return false;
                    Call(ff, "button_OK_Click", null, EventArgs.Empty);
                    return true;
                },
                () =>
                {
                    Form box = OpenForm("form_messx");
                    if (box == null) return false;
                    save = (Button)box.Controls.Find("but_1", true)[0];
                    label = save.Text;
                    save.PerformClick();
                    return true;
                });
            // the choice reads as one, not as its table key
            Assert.Equal("Use here and save to the code file", label);
            Assert.Equal(pi.st.codebank.GetScript(), File.ReadAllLines(pi.st.FileName_Codes).ToList());
        }

        [Fact]
        public void AReopenedSurveysCodeLibraryIsSavedToItsOwnCodeFile()
        {
            StartProject();
            string codes = pi.st.FileName_Codes;
            pi.ApplyTemplate(null);
            Assert.True(pi.loadsurveynamedPDNorPDT(global.lastfilename, true));
            pi.st.codebank.AddCode(new escodedef("NAME#*~10", "Kerbs", "", escodefeature.point, 1.5, 0, false, false, "", false), "Roads");
            pi.ProcessFeatureSave(pi.st.codebank.GetScript(), true);
            Assert.Equal(pi.st.codebank.GetScript(), File.ReadAllLines(codes).ToList());
        }

        [Fact]
        public void CodeLibraryEditedInFormFeaturesIsSavedToTheTemplateCodeFileAndReadBack()
        {
            StartProject();
            Form_Features ff = new Form_Features();
            ff.Show();
            ListView list = Field<ListView>(ff, "listView1");
            List<string> names = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            Assert.Contains("HEDGE", names);
            // favourite HEDGE, delete KERB
            list.Items[names.IndexOf("HEDGE")].Selected = true;
            Call(ff, "button_fav_Click", null, EventArgs.Empty);
            list.SelectedItems.Cast<ListViewItem>().ToList().ForEach(i => i.Selected = false);
            names = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            list.Items[names.IndexOf("KERB")].Selected = true;
            Call(ff, "button_delete_Click", null, EventArgs.Empty);
            pi.ProcessFeatureSave(ff.tempbank.GetScript(), true);
            ff.Dispose();

            Assert.Null(pi.st.codebank.GetCode("KERB#*~1"));
            store again = new store(pi);
            Assert.True(again.LoadCodes(pi.st.FileName_Codes));
            Assert.Equal(escodeGlobals.favourites, again.codebank.Bank[0].Name);
            Assert.Equal(new List<string> { "TREE#*~2", "HEDGE#*~4" }, again.codebank.Bank[0].List.Select(d => d.Name).ToList());
            Assert.Null(again.codebank.GetCode("KERB#*~1"));
            Assert.Equal(pi.st.codebank.GetScript(), again.codebank.GetScript());
        }

        [Fact]
        public void TemplateMadeInFormTemplateGivesANewProjectItsCodesTablesAndLayers()
        {
            bool allow = global.AllowConfigInTemplate;
            global.AllowConfigInTemplate = false;
            try
            {
                Form_Template ft = new Form_Template();
                Field<TextBox>(ft, "textBox_name").Text = "a16Made";
                foreach (string n in new string[] { "butlist_lay", "butlist_sym", "butlist_gis", "butlist_code" })
                {
                    GalsaNor.SOL_ListButton b = Field<GalsaNor.SOL_ListButton>(ft, n);
                    b.SelectedIndex = b.Items.FindIndex(i => i.Contains("a16"));
                }
                Call(ft, "menuItem1_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, ft.DialogResult);
                ft.Dispose();

                using (new FirstUse()) mw = new MainWindow(new string[0]);
                pi = Field<intaface>(mw, "pm_interface");
                TemplateInfo ti = new TemplateInfo();
                Assert.True(ti.Load("a16Made"));
                pi.NewProject(PE_folders.Folder_MyDocuments + "\\a16made", "", "", ti);
                Assert.Equal(ti.fullfilename, pi.st.FileName_Template);
                Assert.Equal(new List<string> { "Trees", "Parcels" }, pi.gismain.GIS_GetAvailableTableNames(true, false, true, true, true));
                Assert.Equal(escodefeature.area, pi.gismain.GIS_Get_Feature_Type("Parcels"));
                Assert.Equal("Trees", pi.st.codebank.GetCode("TREE#*~2").GISname);
                Assert.Equal(5, pi.st.layers.Count);
            }
            finally
            {
                global.AllowConfigInTemplate = allow;
                File.Delete(PE_folders.Folder_Configfiles + "\\template.a16Made.txt");
            }
        }

        [Fact]
        public void ExportTemplateIsCreatedFromMainWindowAndReadBackForEditing()
        {
            StartProject();
            string file = PE_folders.Folder_Configfiles + "\\export.a16pts.txt";
            string saved = global.ExportTemplateName;
            try
            {
                WhileModal(() => Call(mw, "CreateNewExportTemplate"),
                    () =>
                    {
                        Form et = OpenForm("Form_ExpTemplate");
                        if (et == null) return false;
                        Field<Control>(et, "textBox_name").Text = "a16pts";
                        Field<GalsaNor.SOL_ListButton>(et, "LB_filetype").SelectedIndex = 1;
                        Call(et, "menuItem1_Click", null, EventArgs.Empty);
                        return true;
                    },
                    () =>
                    {
                        FormExp_Text ft = (FormExp_Text)OpenForm("FormExp_Text");
                        if (ft == null) return false;
                        ft.SetField("Code", false);
                        ft.SetField("Note1", true);
                        ft.Accept();
                        return true;
                    });
                Assert.Equal("a16pts", global.ExportTemplateName);
                FormExp_Text.ExpTemplate back = new FormExp_Text(pi, file).ExpTemp;
                Assert.Equal("\t", back.Separator);
                Assert.Equal(new List<string> { "PointNumber", "East", "North", "Height", "Note1" }, back.Fields);
            }
            finally
            {
                if (File.Exists(file)) File.Delete(file);
                global.ExportTemplateName = saved;
                global.saveExportTemplateName();
            }
        }

        static Func<bool> ChooseInList(string entry)
        {
            return () =>
            {
                Form g = OpenForm("Form_GeneralChoose");
                if (g == null) return false;
                ListBox lb = (ListBox)Find(g, c => c is ListBox);
                lb.SelectedIndex = entry == null ? lb.Items.Count - 1 : lb.Items.IndexOf(entry);
                g.DialogResult = DialogResult.OK;
                return true;
            };
        }

        [Fact]
        public void TheCsvExportWritesByTheChosenExportTemplateWhichItsLastEntryDeletes()
        {
            StartProject();
            string file = PE_folders.Folder_Configfiles + "\\export.a16tsv.txt";
            string saved = global.ExportTemplateName;
            try
            {
                FormExp_Text.ExpTemplate t = new FormExp_Text.ExpTemplate();
                t.FileType = 1;
                t.Decimals = 2;
                t.Fields = new List<string> { "PointNumber", "East", "North" };
                t.SaveExpTemplate(file);
                pi.EnterNodeAt(new coord(1.234, 5.678, 0));
                WhileModal(() => Call(mw, "ExportPicker_Event", null, new MultiPurposeEventArgs(false, 4)), ChooseInList("a16tsv"));
                Assert.Equal("a16tsv", global.ExportTemplateName);
                Assert.Equal(new string[] { "PointNumber\tEast\tNorth", "1\t1.23\t5.68" }, File.ReadAllLines(pi.ExportPath("_nodes.tsv").Replace('\\', '/')));

                // the list's last entry: new, edit or delete a template
                WhileModal(() => Call(mw, "ExportPicker_Event", null, new MultiPurposeEventArgs(false, 4)), ChooseInList(null),
                    () =>
                    {
                        Form box = OpenForm("form_messx");
                        if (box == null) return false;
                        ((Button)box.Controls.Find("but_2", true)[0]).PerformClick();
                        return true;
                    },
                    ChooseInList("a16tsv"));
                Assert.False(File.Exists(file.Replace('\\', '/')));
                Assert.Equal("", global.ExportTemplateName);
            }
            finally
            {
                if (File.Exists(file)) File.Delete(file);
                global.ExportTemplateName = saved;
                global.saveExportTemplateName();
            }
        }

        [Fact]
        public void TreePointRecordIsFilledAcceptedAfterTheCompulsoryCheckAndReopened()
        {
            StartProject();
            PickCode("TREE#*~2");
            Form ed = null;
            string photo = null;
            // the survey's grid is UTM zone 33: the photo is geotagged with the tree's position
            pi.CoordinateSystem.SetUTMZone(33, false);
            WhileModal(() => pi.ESCODE_AddNode(Tests.Gnss.GnssRig.ToGrid(52.5, 13.4, 40)),
                () => (ed = OpenForm("GIS_Editor")) != null,
                () => { mw.BeginInvoke((Action)(() => Call(ed, "menuItem_ACCEPT_Click", null, EventArgs.Empty))); return true; },
                () => { Form box = OpenForm("MessageBoxForm"); if (box == null) return false; box.DialogResult = DialogResult.OK; return true; },
                () =>
                {
                    ((ComboBox)Field(ed, "Species")).SelectedIndex = 1;
                    Field(ed, "Girth").Text = "1.5";
                    Field(ed, "Count").Text = "4";
                    ((CheckBox)Field(ed, "Protected")).Checked = true;
                    ((RadioButton)Find(ed, c => c is RadioButton && c.Text == "Poor")).Checked = true;
                    ((ComboBox)Field(ed, "Condition")).SelectedItem = "dead";
                    ComboBox owner = (ComboBox)Field(ed, "Owner");
                    // the .dbf list without its deleted record
                    Assert.Equal("Council|Private", string.Join("|", owner.Items.Cast<object>().Where(i => i.ToString() != "")));
                    owner.SelectedItem = "Council";
                    Field(ed, "Note").Text = "by the gate";
                    // a zero factor makes the product zero, wherever it stands
                    Field(ed, "Girth").Text = "0";
                    Call(ed, "buttonCalc_Click", Field(ed, "Spread"), EventArgs.Empty);
                    Assert.Equal("0.000", Field(ed, "Spread").Text);
                    Field(ed, "Girth").Text = "1.5";
                    Call(ed, "buttonCalc_Click", Field(ed, "Spread"), EventArgs.Empty);
                    Assert.Equal("6.000", Field(ed, "Spread").Text);
                    mw.BeginInvoke((Action)(() => Call(ed, "buttonTree_Click", Field(ed, "Kind"), EventArgs.Empty)));
                    return true;
                },
                () => { Form tp = OpenForm("form_TreePick"); if (tp == null) return false; Call(tp, "Pick", "Broadleaf^Oak"); return true; },
                () =>
                {
                    Call(ed, "button_photo_Click", Field(ed, "Photo"), EventArgs.Empty);
                    mw.BeginInvoke((Action)(() => Call(ed, "button_Capture_Click", null, EventArgs.Empty)));
                    return true;
                },
                () => { Form cam = OpenForm("form_camera"); if (cam == null) return false; Call(cam, "Capture"); photo = ((form_camera)cam).FileName; return true; },
                () => { if (OpenForm("form_camera") != null) return false; Call(ed, "menuItem_ACCEPT_Click", null, EventArgs.Empty); return true; });
            try
            {
                DataTable trees = pi.gismain.GetDataTable("Trees");
                Assert.Equal(1, trees.Rows.Count);
                DataRow row = trees.Rows[0];
                int gi = pi.ESCODE_GetCurrentCode().LastGFXindex;
                Assert.Equal(gi.ToString(), row["PM_GFX"]);
                Assert.Equal("Ash", row["Species"]);
                Assert.Equal(1.5, row["Girth"]);
                Assert.Equal(4, row["Count"]);
                Assert.Equal(true, row["Protected"]);
                Assert.Equal("Poor", row["Health"]);
                Assert.Equal("dead", row["Condition"]);
                Assert.Equal("Council", row["Owner"]);
                Assert.Equal("Oak", row["Kind"]);
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), row["Created"]);
                Assert.Equal(6.0, row["Spread"]);
                Assert.Equal(Path.GetFileName(photo.Replace('\\', '/')), row["Photo"]);
                bool mm = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(photo.Replace('\\', '/'))).Contains("Exif\0\0MM");
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(photo.Replace('\\', '/')))
                {
                    Assert.Equal(52.5, ExifDegrees(img, 2, mm), 5);
                    Assert.Equal(13.4, ExifDegrees(img, 4, mm), 5);
                    Assert.Equal("N", System.Text.Encoding.ASCII.GetString(img.GetPropertyItem(1).Value).TrimEnd('\0'));
                }
                // the species' list names the layer the graphic moves to
                Assert.Equal("AshLayer", pi.st.layers[pi.st.WRAP.GFX_GetData(gi).layerindex].name);

                // the GIS button reopens the record as it stands
                string shown = null;
                WhileModal(() => Call(mw, "ButtonCodeGIS_Click", null, EventArgs.Empty),
                    () => (ed = OpenForm("GIS_Editor")) != null,
                    () => { shown = Field(ed, "Note").Text + "/" + Field(ed, "Species").Text; Call(ed, "menuItem_CANCEL_Click", null, EventArgs.Empty); return true; });
                Assert.Equal("by the gate/Ash", shown);
                Assert.Equal(1, trees.Rows.Count);
            }
            finally
            {
                if (photo != null && File.Exists(photo)) File.Delete(photo);
            }
        }

        [Fact]
        public void CodingOnGivesTheStripTheFeaturePointCodeAndNextCodeSwitches()
        {
            StartProject();
            PickCode("KERB#*~1");
            pi.ESCODE_GetCurrentCode().CurrentPointCode = "KB";
            PickCode("HEDGE#*~4");
            pi.ESCODE_GetCurrentCode().CurrentPointCode = "HG";
            pi.SendGeneralSignal(mw, GeneralSignal.PNCOMMENT_BUT_ESCODE);
            Control strip = Field<Control>(mw, "PNStrip_Comment");
            Assert.Equal("HG", pi.st.pointsystem.GetCode(-1));
            Assert.Equal("HG", strip.Text);
            pi.SendGeneralSignal(mw, GeneralSignal.NEXT_CODE);
            Assert.Equal("KERB#*~1", pi.ESCODE_GetCurrentCode().Name);
            Assert.Equal("KB", strip.Text);
            // coding off: points take the code of points without a feature
            pi.nonfeaturePointCode = "FREE";
            pi.codingactive = false;
            pi.SendGeneralSignal(mw, GeneralSignal.PTCODE_REFRESH_NEW);
            Assert.Equal("FREE", strip.Text);
        }

        /// <summary>
        /// Two trees and a field coded without asking for their records, as imported graphics are.
        /// </summary>
        void CodedGraphicsWithoutRecords()
        {
            escode tree = new escode(pi, pi.st.codebank.GetCode("TREE#*~2"), 1);
            tree.AddNode(new coord(5, 5, 0));
            tree.AddNode(new coord(8, 5, 0));
            escode field = new escode(pi, pi.st.codebank.GetCode("FIELD#*~3"), 2);
            foreach (coord c in new coord[] { new coord(0, 0, 0), new coord(10, 0, 0), new coord(10, 10, 0), new coord(0, 10, 0) }) field.AddNode(c);
            field.EndClose(true);
        }

        [Fact]
        public void GISRecordsAreBuiltForCodedGraphicsAndOneIsSelectedByTheSelectByGISButtonsRightClick()
        {
            StartProject();
            CodedGraphicsWithoutRecords();
            // and a field tapped on the map under its code, its record's editor cancelled
            PickCode("FIELD#*~3");
            Form asked = null;
            WhileModal(() => { foreach (coord c in new[] { new coord(20, 0, 0), new coord(30, 0, 0), new coord(30, 20, 0) }) pi.EnterNodeAt(c); Call(mw, "ButtonCodeEnd_Click", null, EventArgs.Empty); },
                () => (asked = OpenForm("GIS_Editor")) != null,
                () => { Call(asked, "menuItem_CANCEL_Click", null, EventArgs.Empty); return true; });
            pi.respond_menu_buildGISGFX();
            DataTable trees = pi.gismain.GetDataTable("Trees"), parcels = pi.gismain.GetDataTable("Parcels");
            Assert.Equal(new[] { "0", "1" }, trees.Rows.Cast<DataRow>().Select(r => (string)r["PM_GFX"]));
            Assert.Equal(new[] { "100", "100" }, parcels.Rows.Cast<DataRow>().Select(r => (string)r["Area"]));
            // a second build finds nothing left to do
            pi.respond_menu_buildGISGFX();
            Assert.Equal(2, trees.Rows.Count);

            // a select-by-GIS button of the main bar, as MainWindow sets one up, held by the pen
            mw.MB_1.ButtonFunction = (int)M_buttonbarfunc.gisSelect;
            mw.MB_1.ContextMenu = mw.SMI_SelectNodebyGIS_RightClick;
            string shown = null;
            WhileModal(() => ((GalsaNor.SOL_contextMenuIntercept)mw.MB_1.ContextMenu).Send_SOL_CMIEvent(mw.MB_1),
                () => Choose(pi.gismain.GIS_GetAvailableTableNames(true, false, true, true, true).IndexOf("Parcels")),
                () => Choose(0),
                () =>
                {
                    Form ed = OpenForm("GIS_Editor");
                    if (ed == null) return false;
                    shown = Field<string>(ed, "pickedtable") + "/" + Field<object>(ed, "editrow");
                    Call(ed, "menuItem_CANCEL_Click", null, EventArgs.Empty);
                    return true;
                });
            Assert.Equal("Parcels/0", shown);
        }

        static bool Choose(int index)
        {
            Form f = OpenForm("Form_GeneralChoose");
            if (f == null) return false;
            Field<ListBox>(f, "LB_List").SelectedIndex = index;
            f.DialogResult = DialogResult.OK;
            return true;
        }

        [Fact]
        public void ASavedSurveyOpensAgainWithItsCodeLibraryAndGISRecords()
        {
            StartProject();
            CodedGraphicsWithoutRecords();
            pi.respond_menu_buildGISGFX();
            pi.gismain.GetDataTable("Trees").Rows[1]["Note"] = "second";
            Assert.True(pi.savesurvey(true, true));
            List<string> script = pi.st.codebank.GetScript();
            // what a new start or another survey leaves: no codes, no tables
            pi.ApplyTemplate(null);
            Assert.True(pi.loadsurveynamedPDNorPDT(global.lastfilename, true));
            Assert.Equal(script, pi.st.codebank.GetScript());
            Assert.Equal("second", pi.gismain.GetDataTable("Trees").Rows[1]["Note"]);
            Assert.Equal(escodefeature.area, pi.gismain.GIS_Get_Feature_Type("Parcels"));
        }

        [Fact]
        public void AdjustedSymbolOpensTheRecordItAlreadyHas()
        {
            StartProject();
            CodedGraphicsWithoutRecords();
            pi.respond_menu_buildGISGFX();
            pi.gismain.GetDataTable("Trees").Rows[1]["Note"] = "second";
            string shown = null;
            WhileModal(() => pi.SendGeneralSignalPlus(pi, GeneralSignalPlus.AdjGISreturn, new SymbolPostGIS(1, new escode(pi, pi.st.codebank.GetCode("TREE#*~2"), 3))),
                () =>
                {
                    Form ed = OpenForm("GIS_Editor");
                    if (ed == null) return false;
                    shown = Field(ed, "Note").Text;
                    Call(ed, "menuItem_CANCEL_Click", null, EventArgs.Empty);
                    return true;
                });
            Assert.Equal("second", shown);
            Assert.Equal(2, pi.gismain.GetDataTable("Trees").Rows.Count);
        }

        [Fact]
        public void TreeHeightAndCrownWidthAreMeasuredWithTheLaserRangefinder()
        {
            StartProject();
            using (Tests.TotalStation.StandIns s = new Tests.TotalStation.StandIns())
            {
                // foot and top of the tree, then both edges of its crown
                string rf = s.Start("rf", "rf", "{\"readings\":[[20,20.08,-5,0],[20,23.09,30,0],[10,10,0,350],[10,10,0,10]]}");
                instrum old = global.inst2;
                global.inst2 = primitives.getrangefinderinst(primitives.GetInstrumentKey("Laser rangefinder"));
                global.inst2.settings.port = rf;
                try
                {
                    PickCode("TREE#*~2");
                    Form ed = null;
                    WhileModal(() => pi.ESCODE_AddNode(new coord(5, 5, 0)),
                        () => (ed = OpenForm("GIS_Editor")) != null,
                        () =>
                        {
                            ((ComboBox)Field(ed, "Species")).SelectedIndex = 0;
                            Field(ed, "Girth").Text = "1";
                            Field(ed, "Count").Text = "1";
                            Call(ed, "buttonCalc_Click", Field(ed, "Spread"), EventArgs.Empty);
                            Call(ed, "button_height_click", Laser(ed, "ht_laser"), EventArgs.Empty);
                            Call(ed, "button_diameter3_click", Laser(ed, "laser_width"), EventArgs.Empty);
                            Assert.True(ed.Visible);
                            Call(ed, "menuItem_ACCEPT_Click", null, EventArgs.Empty);
                            return true;
                        });
                    DataRow row = pi.gismain.GetDataTable("Trees").Rows[0];
                    Assert.Equal(20 * (Math.Tan(Math.PI / 6) + Math.Tan(Math.PI / 36)), (double)row["Height"], 3);
                    Assert.Equal(2 * 10 * Math.Sin(Math.PI / 18), (double)row["Crown"], 3);
                }
                finally
                {
                    global.inst2.Close();
                    global.inst2 = old;
                }
            }
        }

        [Fact]
        public void EmptyHeightAndAnUncalculatedFieldAreAcceptedIntoTheirNumberColumns()
        {
            StartProject();
            PickCode("TREE#*~2");
            Form ed = null;
            WhileModal(() => pi.ESCODE_AddNode(new coord(5, 5, 0)),
                () => (ed = OpenForm("GIS_Editor")) != null,
                () =>
                {
                    ((ComboBox)Field(ed, "Species")).SelectedIndex = 0;
                    Field(ed, "Height").Text = "";
                    Call(ed, "menuItem_ACCEPT_Click", null, EventArgs.Empty);
                    return true;
                });
            DataRow row = pi.gismain.GetDataTable("Trees").Rows[0];
            Assert.Equal(DBNull.Value, row["Height"]);
            Assert.Equal(0.0, row["Spread"]);
        }

        static Control Laser(Form ed, string image)
        {
            return Find(ed, c => c is pmBitButton && ((pmBitButton)c).ImageName == image);
        }

        [Fact]
        public void InVeKoSReportOfAFieldListsTheFarmsFieldsWithTheirAreas()
        {
            StartProject();
            DataTable t = pi.gismain.dataSet.Tables.Add("Schlag");
            t.ExtendedProperties["FEATURE TYPE"] = "area";
            foreach (string c in new[] { "PM_ID", "PM_GFX", "PM_STATUS", "Betrieb", "Schlag" }) t.Columns.Add(c, typeof(string));
            t.Columns.Add("Flaeche", typeof(double));
            for (int i = 0; i < 2; i++)
            {
                graphics g = new graphics();
                g.id = graphic.area;
                foreach (coord c in new[] { new coord(0, 0, 0), new coord(100, 0, 0), new coord(100, 100 * (i + 1), 0), new coord(0, 100 * (i + 1), 0) }) g.nodes.Add(pi.st.WRAP.NODE_Add(c, false));
                pi.st.WRAP.GFX_Add(g);
            }
            t.Rows.Add("1", "0", "1", "7", "1");
            t.Rows.Add("2", "1", "1", "7", "2");
            t.Rows.Add("3", "1", "1", "8", "3");
            string file = pi.ExportPath("_InVeKoS_7_1.txt");
            WhileModal(() => pi.SendGISpresentEvent1(pi, null, "Schlag", 0, true, true, false, new List<int> { 0 }),
                () =>
                {
                    Form ed = OpenForm("GIS_Editor");
                    if (ed == null) return false;
                    mw.BeginInvoke((Action)(() => Call(ed, "BI_Report_Click", null, EventArgs.Empty)));
                    return true;
                },
                () => { Form box = OpenForm("form_messx"); if (box == null) return false; box.DialogResult = DialogResult.OK; return true; },
                () => { Call(OpenForm("GIS_Editor"), "menuItem_CANCEL_Click", null, EventArgs.Empty); return true; });
            try
            {
                string[] lines = File.ReadAllLines(file);
                Assert.StartsWith("InVeKoS\tBetrieb\t7\tSchlag\t1\t", lines[0]);
                Assert.Equal("\tBetrieb\tSchlag\tFlaeche", lines[1]);
                Assert.Equal(new[] { "*\t7\t1\t1", "\t7\t2\t2", "ha\t3" }, lines.Skip(2));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
