/*
 * Runs the stepped setup dialogs shown at first use and on a key upgrade, manages export template
 * files in the config folder, and handles several map and point-button updates for the main
 * window. Both dialog sequences share the page identifiers below: a formnumber variable names the
 * current page, each page's loop shows its form until the result moves formnumber elsewhere, and a
 * backward step sets adjusting so the rest of the pass is skipped and the outer loop restarts at
 * the page formnumber now names. The template methods build paths of the form export.<name>.txt in
 * the config folder, store the current template's short name in global.ExportTemplateName and save
 * it, and clear that name when the current template is deleted. Section replace and area split
 * finish a pending edit through pm_interface, then copy global.EscodeTempStore back into
 * pm_interface.escodes and redraw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using Microsoft.WindowsCE.Forms;
using GalsaNor;
using PEFolders;
using penmapcore.net;
using System.Drawing.Imaging;

namespace galnevex
{
	public partial class MainWindow : AAForm
	{ 
		#region here are the FIRSTUSE methods
		/// <summary>
		/// Page identifiers for the stepped setup dialogs, in the order the pages appear going
		/// forward; formnumber holds one of them, and any value outside 0..7 (such as 8) matches no
		/// page loop.
		/// </summary>
		const int IDSERIAL = 1;
        const int IDAREA = 2;
        const int IDSURVEYNOTES = 3;
        const int IDCONFIRM = 4;
        const int IDCONFIRMPLUS = 5;
        const int DISCLAIM = 6;
        const int IDFINISH = 7;
        /// <summary>
        /// The starting page, so formnumber begins here in both sequences.
        /// </summary>
        const int IDTEXTHINT = 0;

        /// <summary>
        /// Walks the first-use pages from the text hint to the finish page, letting Retry step back
        /// and Ignore on the serial or area page abandon the whole sequence; only OK on the finish
        /// page ends it normally.
        /// </summary>
        public void FirstUseSequence()
        {
            bool notfinished = true; // will become false when FINISH exits with okay
            int formnumber = IDTEXTHINT;
            bool copyenabled = false;

            // Skips the whole sequence when lang.txt already exists in the settings folder and
            // global.texthint is set.
            if( File.Exists(PE_folders.Folder_Settings + "\\lang.txt") == true && global.texthint == true ) return;

            while( notfinished == true )
            {
                // Reset on every outer pass, so a backward step only skips the rest of the current
                // pass; the next pass resumes at whichever page formnumber then names.
                bool adjusting = false; // when returning backward, may not always go back to the default page

                // Runs only when formnumber is IDTEXTHINT, so later passes that start past this
                // page skip it.
                while( formnumber == IDTEXTHINT )
                {
                    Form_FU_0 form_FU = new Form_FU_0();

                    DialogResult result0 = global.Show_Dialog(form_FU);

                    if( result0 == DialogResult.OK ) formnumber = IDSERIAL;
                    else Sounds.PlayBeep(oursounds.bloop);

                    // Captured on every showing, so the last showing decides whether the later
                    // pages get copy enabled.
                    copyenabled = form_FU.clipenabled;
                }

                SetMainButtonImages();

                // Checked after the text hint page on every pass, so the sequence ends here
                // whenever global.texthint is true at this point.
                if( global.texthint == true )
                {
                    return;
                }


                string part1 = "", part2 = "";
                // Re-read on every pass, so part1 and part2 start from the serial file again after
                // each backward step; only the serial page overwrites them in the same pass.
                List<string> ret = intaface.loadserialfile();
                // Both parts are taken only when the file yields at least two entries; otherwise
                // they stay empty strings.
                if( ret.Count > 1 )
                {
                    part1 = ret[0];
                    part2 = ret[1];
                }


                // serial number...
                if( adjusting == false ) // normal operation
                {
                    while( formnumber == IDSERIAL )
                    {
                        Form_FU_1 form_FU = new Form_FU_1(ret);

                        DialogResult result1 = global.Show_Dialog(form_FU);

                        // Results not listed below, such as Cancel, leave formnumber unchanged and
                        // show the serial page again.
                        switch( result1 )
                        {
                            case DialogResult.Retry: // returns to text hint
                            formnumber = IDTEXTHINT;
                            adjusting = true;
                            break;

                            case DialogResult.Ignore:
                            return;

                            case DialogResult.OK:
                            // Abort is handled like OK, so both keep the parts entered on the form
                            // and move on to the area page.
                            case DialogResult.Abort:
                            part1 = form_FU.part1;
                            part2 = form_FU.part2;
                            formnumber = IDAREA;
                            break;
                        }
                    }
                }

                // area specification call...
                if( adjusting == false ) // normal operation
                {
                    while( formnumber == IDAREA )
                    {
                        Form_FU_2 form_FU = new Form_FU_2();
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDSERIAL;
                            adjusting = true;
                            break;
                            case DialogResult.Ignore:
                            return;
                            case DialogResult.OK:
                            formnumber = IDSURVEYNOTES;
                            break;
                        }
                    }
                }

                // user name...
                if( adjusting == false ) // normal operation
                {
                    // This page has no Ignore case, so only Retry or OK leave it; any other result
                    // shows it again.
                    while( formnumber == IDSURVEYNOTES )
                    {
                        Form_FU_3 form_FU = new Form_FU_3(part1, part2, copyenabled);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDAREA;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            formnumber = IDCONFIRM;
                            break;
                        }
                    }
                }


                if( adjusting == false ) // normal operation
                {
                    while( formnumber == IDCONFIRM )
                    {
                        Form_FU_4 form_FU = new Form_FU_4(copyenabled);
                        // The confirm page is handed the cud data before it is shown.
                        form_FU.SetData(cud);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDSURVEYNOTES;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            formnumber = IDCONFIRMPLUS;
                            break;
                        }
                    }
                }

                //  ask to OVERWRITE...
                bool defaultconfirmsettings;
                if( adjusting == false ) // normal operation
                {
                    // Starts false on every pass that reaches this block, so only OK on this page
                    // below makes it true.
                    defaultconfirmsettings = false;

                    while( formnumber == IDCONFIRMPLUS )
                    {
                        Form_FU_5 form_FU = new Form_FU_5(copyenabled);
                        form_FU.SetCud(cud);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDCONFIRM;
                            adjusting = true;
                            break;
                            // Ignore reaches the disclaimer on the next pass, where this block
                            // resets defaultconfirmsettings to false; OK reaches it in the same
                            // pass with true, so the two results differ only in the flag Form_FU_6
                            // receives.
                            case DialogResult.Ignore:
                            formnumber = DISCLAIM;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            defaultconfirmsettings = true;
                            formnumber = DISCLAIM;
                            break;
                        }
                    }
                }
                else defaultconfirmsettings = false;



                if( adjusting == false ) // normal operation
                {
                    while( formnumber == DISCLAIM )
                    {
                        Form_FU_6 form_FU = new Form_FU_6(defaultconfirmsettings);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            // Retry here goes back to IDCONFIRM, past the overwrite page, so that
                            // page is shown again only after OK on the confirm page.
                            case DialogResult.Retry:
                            formnumber = IDCONFIRM;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            formnumber = IDFINISH;
                            break;
                        }
                    }
                }


                if( adjusting == false ) // normal operation
                {
                    while( formnumber == IDFINISH )
                    {
                        Form_FU_7 form_FU = new Form_FU_7();
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.OK:
                            notfinished = false;
                            // 8 matches no page identifier, so the inner loop exits and the outer
                            // loop stops because notfinished is now false.
                            formnumber = 8; // to close
                            break;
                        }
                    }
                }


            }
        }

        /// <summary>
        /// A key upgrade prompting sequence, derived from FirstUse...
        /// </summary>
        void KeyUpgradeSequence()
        {
            // validate() runs before any page is shown.
            validate();

            int cudcount = cud.Count;
            int formnumber = IDTEXTHINT;
            // Used with the opposite sense to FirstUseSequence: the loop runs while this is false
            // and ends once OK on the disclaimer page sets it true.
            bool notfinished = false;

            // Unlike first use, copy is enabled by the presence of copypaste.txt in the
            // application data folder rather than by the text hint page.
            bool copyenabled = File.Exists(PE_folders.Folder_EncoreApplicationData + "\\copypaste.txt");

            while( notfinished == false )
            {
                bool adjusting = false; // when returning backward, may not always go back to the default page

                if( adjusting == false ) // normal operation
                {
                    // The text hint page is skipped by moving straight on to the serial page, so a
                    // Retry that returns here simply shows the serial page again on the next pass.
                    while( formnumber == IDTEXTHINT )
                    {
                        formnumber = IDSERIAL;
                    }
                }

                // Not loaded from the serial file here; only the serial page fills these, so a
                // pass that starts past that page hands empty strings to Form_FU_3.
                string part1 = "", part2 = "";
                List<string> ret = intaface.loadserialfile();

                // serial number...
                if( adjusting == false ) // normal operation
                {
                    while( formnumber == IDSERIAL )
                    {
                        Form_FU_1 form_FU = new Form_FU_1(ret);
                        // Passed false, presumably so the form offers no way back from the serial
                        // page.
                        form_FU.SetBackAllow(false);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDTEXTHINT;
                            adjusting = true;
                            break;
                            case DialogResult.Ignore:
                            return;
                            case DialogResult.OK:
                            case DialogResult.Abort:
                            part1 = form_FU.part1;
                            part2 = form_FU.part2;
                            formnumber = IDAREA;
                            break;
                        }
                    }
                }


                if( adjusting == false ) // normal operation
                {
                    // The area page is skipped by advancing straight to the user name page.
                    while( formnumber == IDAREA )
                    {
                        formnumber = IDSURVEYNOTES;
                    }
                }


                if( adjusting == false ) // normal operation
                {
                    while( formnumber == IDSURVEYNOTES )
                    {
                        Form_FU_3 form_FU = new Form_FU_3(part1, part2, copyenabled);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            // Retry here returns to the serial page, since the area page is not
                            // shown in this sequence.
                            formnumber = IDSERIAL;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            formnumber = IDCONFIRM;
                            break;
                        }
                    }
                }


                if( adjusting == false ) // normal operation
                {
                    while( formnumber == IDCONFIRM )
                    {
                        Form_FU_4 form_FU = new Form_FU_4(copyenabled);
                        form_FU.SetData(cud);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDSURVEYNOTES;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            formnumber = IDCONFIRMPLUS;
                            break;
                        }
                    }
                }



                // OVERWRITE say ok...
                bool defaultconfirmsettings;
                if( adjusting == false ) // normal operation
                {
                    defaultconfirmsettings = false;

                    while( formnumber == IDCONFIRMPLUS )
                    {
                        Form_FU_5 form_FU = new Form_FU_5(copyenabled);
                        form_FU.SetCud(cud);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDCONFIRM;
                            adjusting = true;
                            break;
                            // As in first use, Ignore reaches the disclaimer on the next pass with
                            // defaultconfirmsettings false, while OK reaches it now with true.
                            case DialogResult.Ignore:
                            formnumber = DISCLAIM;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            defaultconfirmsettings = true;
                            formnumber = DISCLAIM;
                            break;
                        }
                    }
                }
                else defaultconfirmsettings = false;




                if( adjusting == false ) // normal operation
                {
                    while( formnumber == DISCLAIM )
                    {
                        Form_FU_6 form_FU = new Form_FU_6(defaultconfirmsettings);
                        DialogResult result1 = global.Show_Dialog(form_FU);
                        switch( result1 )
                        {
                            case DialogResult.Retry:
                            formnumber = IDCONFIRM;
                            adjusting = true;
                            break;
                            case DialogResult.OK:
                            formnumber = IDFINISH;
                            // There is no finish page in this sequence; OK on the disclaimer ends
                            // the loop directly.
                            notfinished = true;
                            break;
                        }
                    }
                }
            }
        }
#endregion




		/// <summary>
		/// display GIS/aux info window, center it, and hook it up; standard for aux info in table
		/// </summary>
		/// <param name="SPG"></param>
		private void PresentPostAdjustGIS(SymbolPostGIS SPG)
        {
            // Returns without doing anything when the symbol is null or its GFXindex falls outside
            // 0 to GFX_ListCount minus one.
            if( SPG == null ) return;
            if( SPG.GFXindex < 0 ) return;
            if( SPG.GFXindex >= global.thestore.WRAP.GFX_ListCount ) return;

            // Also returns when there is no escode or its GIS name is null or empty, so REA_AddGIS
            // only ever receives a named GIS entry.
            if( SPG.Escode == null ) return;
            if( SPG.Escode.GISname == null ) return;
            if( SPG.Escode.GISname == "" ) return;


            pm_interface.st.REA_AddGIS(SPG.GFXindex, SPG.Escode);

            // regardless of origin of `add', make sure the display is coherent while the fleeting marquee is in place...
            pm_interface.st.lastgfxrendered = SPG.GFXindex - 1;
            pm_interface.RedrawMap(RedrawMapMode.convert_or_redraw, 44);
        }


        /// <summary>
        /// CreateNewExportTemplate creates a new export template and makes it the current one
        /// </summary>
        void CreateNewExportTemplate()
        {
            // Nothing is written unless both this dialog and the options dialog below return OK.
            Form_ExpTemplate form_ETp = new Form_ExpTemplate();

            if( global.Show_Dialog(form_ETp) == DialogResult.OK )
            {
                bool saveandgoflag = true;

                // For example a template named roads gives Folder_Configfiles\export.roads.txt.
                string name = PE_folders.Folder_Configfiles + "\\export." + form_ETp.tname + ".txt";

                // An existing file of that name is reused only if the user answers Yes; No leaves
                // saveandgoflag false and nothing more happens.
                if( File.Exists(name) )
                {
                    saveandgoflag = false;
                    DialogResult resultdia = MessageBox.Show(form_ETp.tname + " " + AATools.GetTrText("_messBx051"), AATools.GetTrText("_gl_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if( resultdia == DialogResult.Yes ) // yes
                    {
                        saveandgoflag = true;
                    }
                }


                if( saveandgoflag == true )
                {
                    // The options form is built from the encoding mode and file type chosen in the
                    // first dialog.
                    FormExp_Text formopt = new FormExp_Text(pm_interface, form_ETp.encodemodeindex, form_ETp.ftypeindex);
                    if( global.Show_Dialog(formopt) == DialogResult.OK )
                    {
                        formopt.ExpTemp.SaveExpTemplate(name);
                        // The saved template becomes the current one through its short name.
                        global.ExportTemplateName = ExportTemplateTools.getshortname(name);
                        global.saveExportTemplateName(); // must be done here, as `SendGeneralSignalPlus' does not also disseminate information about finalization of form_ETp and Formopt...
                        pm_interface.SendGeneralSignalPlus(this, GeneralSignalPlus.exporttempmemory, global.ExportTemplateName);
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick a template from the listed names, edit it in the options form and
        /// save it back to the same file, making it the current template.
        /// </summary>
        void EditExistingExportTemplate()
        {
            ExportTemplateTools exptt = new ExportTemplateTools();

            List<string> templatemenunames = new List<string>();
            exptt.listtemplatefiles(ref templatemenunames, false, false); // to alphebetize by using names only

            string filename = "";
            float ysize = 14;
            ysize = 12;


            Form_GeneralChoose generalch = new Form_GeneralChoose(
                templatemenunames,
                AATools.GetTrText("_messx238"),
                ysize);

            DialogResult resultdia = global.Show_Dialog(generalch);
            // Cancelling the chooser leaves the template and the current name unchanged.
            if( resultdia != DialogResult.OK )
            {
                return;
            }

            // A selection outside the list, such as -1, also ends the method without change.
            if( generalch.selection < 0 || generalch.selection >= templatemenunames.Count )
            {
                return;
            }


            // The path is rebuilt from the chosen name with the same export.<name>.txt pattern
            // used when templates are created.
            filename = PE_folders.Folder_Configfiles + "\\export." + templatemenunames[generalch.selection] + ".txt";

            if( filename != "" )
            {
                FormExp_Text formopt = new FormExp_Text(pm_interface, filename);
                DialogResult di = global.Show_Dialog(formopt);
                // Only OK on the options form writes the file; any other result leaves the file
                // and the current name untouched.
                if( di != DialogResult.OK )
                {
                    return;
                }

                formopt.ExpTemp.SaveExpTemplate(filename);
                global.ExportTemplateName = ExportTemplateTools.getshortname(filename);
                global.saveExportTemplateName(); // must be done here, as `SendGeneralSignalPlus' does not also disseminate information about finalization of form_ETp and Formopt...
                pm_interface.SendGeneralSignalPlus(this, GeneralSignalPlus.exporttempmemory, global.ExportTemplateName);
            }
        }


        /// <summary>
        /// Lets the user pick a template from the listed names and deletes its file, clearing the
        /// current template name first when it names the same template.
        /// </summary>
        void DeleteExistingExportTemplate()
        {
            ExportTemplateTools exptt = new ExportTemplateTools();

            List<string> templatemenunames = new List<string>();
            exptt.listtemplatefiles(ref templatemenunames, false, false); // to alphebetize by using names only

            string choice = "";
            string filename = "";

            float ysize = 14;
            ysize = 12;

            Form_GeneralChoose generalch = new Form_GeneralChoose(
                templatemenunames,
                AATools.GetTrText("_messx238"),
                ysize);

            DialogResult resultdia = global.Show_Dialog(generalch);
            if( resultdia != DialogResult.OK ) return;

            // A selection outside the list ends the method before anything is deleted.
            if( generalch.selection < 0 || generalch.selection >= templatemenunames.Count ) return;

            choice = templatemenunames[generalch.selection];

            filename = PE_folders.Folder_Configfiles + "\\export." + choice + ".txt";

            if( filename != "" )
            {
                // Compares after upper-casing both names, so a current name of Roads matches a
                // choice of ROADS and is cleared and saved as empty.
                if( global.ExportTemplateName.ToUpper().CompareTo(choice.ToUpper()) == 0 )
                {
                    global.ExportTemplateName = "";
                    global.saveExportTemplateName(); // must be done here, as `SendGeneralSignalPlus' does not also disseminate information about finalization of form_ETp and Formopt...
                }

                File.Delete(filename);
            }
        }



        /// <summary>
        /// Forwards to the point-number strip handler with this window as sender.
        /// </summary>
        private void ButtonPointNumber_Click(object sender, EventArgs e)
        {
            PNStrip_Number_Click(this, new EventArgs());
        }

        /// <summary>
        /// Forwards to the point-comment strip handler with this window as sender.
        /// </summary>
        private void ButtonPointCode_Click(object sender, EventArgs e)
        {
            PNStrip_Comment_Click(this, new EventArgs());
        }


        /// <summary>
        /// Shows a point code or comment on the button, substituting a translated placeholder when
        /// the text is empty and colouring it by kind.
        /// </summary>
        void UpdatePointCodeButton(string newstring, int whichcodecomment)
        {
            // Taken before the placeholder is substituted, so the placeholder text is still drawn
            // in gray.
            bool empty = newstring == "";

            // Kinds 1, 2 and 3 all use the _PMV11 placeholder; any other value uses the $_ra_code
            // text.
            if( empty ) switch( whichcodecomment )
                {
                    case 1: newstring = AATools.GetTrText("_PMV11"); break;
                    case 2: newstring = AATools.GetTrText("_PMV11"); break;
                    case 3: newstring = AATools.GetTrText("_PMV11"); break;
                    default: newstring = AATools.GetTrText("$_ra_code"); break;
                }

            this.ButtonPointCode.Text = newstring;

            // Non-empty text is blue for kinds 1 to 3 and black for any other kind, while empty
            // text is gray in both cases.
            switch( whichcodecomment )
            {
            case 1:
            case 2:
            case 3:
                this.ButtonPointCode.ForeColor = empty ? Color.Gray : Color.Blue;
                break;
            default:
                this.ButtonPointCode.ForeColor = empty ? Color.Gray : Color.Black;
                break;
            }

            // Forces the button to repaint with the new text and colour.
            this.ButtonPointCode.Refresh();
        }


        /// <summary>
        /// After survey area replacement or boundary split, update every thing that needs it, basically tagging the `end' node...
        /// </summary>
        public void PerformSectionReplace() // only actually called for section replace, not area split
        {
            // Transient state is cleared before the end node index is sent and the replace is
            // finished.
            Transient_Kill(TransientKillSource.general);

            pm_interface.st.SendNodeIndex(global.ReplaceSectionData.EndNodeIndex);
            bool removeswap = false;
            int removeGFXi = -1;
            // Everything below runs only when the replace succeeds; on failure the pending flag
            // and the escodes stay as they were.
            if( pm_interface.ESCODE_EndReplaceSectionMk2(ref removeswap, ref removeGFXi) )
            {
                global.ReplaceSectionPending = false;

                // The escode list is cleared and refilled with every item from
                // global.EscodeTempStore, so it matches that store after the replace.
                pm_interface.escodes.Clear();

                foreach( escode xeco in global.EscodeTempStore )
                    pm_interface.escodes.Add(xeco);

                SetTopButtons(TopButtonMode.map);
                ResizeButtons();

                pm_interface.SendGeneralSignal(this, GeneralSignal.redrawEscodes); // highlighten the new surveyarea

                // when end node is both a map point and a GIS target, present an info window,
                // and maybe even GIS/aux/other factoids that are attached
                if( removeswap == true )
                {
                    List<GISmain.tablepick> list = pm_interface.gismain.REA_GIS_find_matching(removeGFXi);
                    if( list.Count > 0 )
                    {
                        int userchoice = -1;
                        int count = list.Count;
                        // A single match is presented without asking; with several, the user picks
                        // a table name, and cancelling leaves userchoice at -1 so nothing is
                        // presented.
                        if( count == 1 ) userchoice = 0;
                        else
                        {
                            List<string> strk = new List<string>(list.Count); foreach( GISmain.tablepick px in list ) strk.Add(px.tablename);
                            Form_GeneralChoose slection = new Form_GeneralChoose(strk, AATools.GetTrText("_messx268"), 9f, 0);
                            if( global.Show_Dialog(slection) == DialogResult.OK ) userchoice = slection.selection;
                        }

                        if( userchoice >= 0 )
                        {
                            bool zoom = false;
                            pm_interface.SendGISpresentEvent1(pm_interface, null, list[userchoice].tablename, list[userchoice].row, true, true, zoom, list[userchoice].gfxindices);
                        }
                    }
                }
            }
        }

            /// <summary>
            /// Finishes a pending area split along the same steps as a section replace, clearing
            /// SplitPending instead, without the GIS lookup.
            /// </summary>
            public void PerformAreaSplit() // not actually section replace
            {
            Transient_Kill(TransientKillSource.general);

            pm_interface.st.SendNodeIndex(global.ReplaceSectionData.EndNodeIndex);
            int removeSEC = -1, unusedGFXintelligence = -1;
            // On failure the split stays pending and the escodes are left unchanged.
            if( pm_interface.ESCODE_EndSplitAreaMk2(ref removeSEC, ref unusedGFXintelligence) )
            {
                global.SplitPending = false;

                pm_interface.escodes.Clear();

                foreach( escode xeco in global.EscodeTempStore )
                    pm_interface.escodes.Add(xeco);

                SetTopButtons(TopButtonMode.map);
                ResizeButtons();

                pm_interface.SendGeneralSignal(this, GeneralSignal.redrawEscodes); // highlighten the new surveyarea
            }
        }


        /// <summary>
        /// Clean up any resources that MainWindow may be using
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer components container is disposed only for an explicit Dispose call, not
            // during finalization.
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
