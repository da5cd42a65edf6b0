/*
 * Collects a new project's name, target folder, template, tags and comment, and hands them back
 * through public fields when the Create menu closes the form with OK. The constructor takes the
 * folder from the folder_project config entry if that folder still exists, else the
 * Folder_MyPenmap default. It preselects the template named by the caller or, failing that, by
 * LastTemplate. The folder button shrinks its font step by step until the path fits. The template
 * list's first entry opens a template editor whose new name is inserted and selected, and each
 * chosen template is loaded into ti. Both menu handlers call ClearSubscription before setting
 * DialogResult, releasing the handlers registered on the shared interface object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
    /// <summary>
    /// Callers read the public result fields after the form closes; on Cancel projname, tags and
    /// comments keep the empty strings set in the constructor, since only Create assigns them.
    /// </summary>
    public class Form_NewProject : GalsaNor.AAForm
    {
        /// <summary>
        /// Created in the constructor on the components container, disabled whenever a text box
        /// pops up, and disabled and disposed in ClearSubscription.
        /// </summary>
        private InputPanel inputPanel1;
        /// <summary>
        /// Shared interface object that raises the text-box popup events and shows the warning and
        /// choice boxes; the handlers this form adds to it are removed by ClearSubscription.
        /// </summary>
        private intaface intface;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private penmapcore.net.TextBoxPop textBox_projname;
        private GalsaNor.AALabel label1;
        /// <summary>
        /// Template list where index 0 opens the template editor, 1 and up are template names and
        /// -1 means nothing is selected; Create accepts only indexes above 0.
        /// </summary>
        private GalsaNor.SOL_ListButton button_template;
        private System.Windows.Forms.MenuItem menuItem_create;
        private System.Windows.Forms.MenuItem menuItem_cancel;
        private GalsaNor.AALabel label3;
        private System.Windows.Forms.TextBox textBox_tag;
        private GalsaNor.AALabel label5;
        private GalsaNor.AALabel label2;
        /// <summary>
        /// Shows targetfolder as its text; Set_BN_Folder_Text resizes its font, and Create refuses
        /// an empty text.
        /// </summary>
        private GalsaNor.SOL_O_RoundRectButton BN_Folder;
        /// <summary>
        /// Used here only as a source of a Graphics object for measuring folder text; its rectangle
        /// lies inside BN_Folder's.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Shows only the last folder segment, and only when the folder button font had to drop to
        /// 8 pt or smaller.
        /// </summary>
        private GalsaNor.AALabel label_foldval;
        private System.Windows.Forms.PictureBox pictureBoxSearch;
        private GalsaNor.AALabel label4;
        private System.Windows.Forms.TextBox textBox_comment;

        /// <summary>
        /// A non-empty usingtemplate takes precedence over the LastTemplate config entry;
        /// fromLaunchpad disables the folder button so the folder picked here cannot be changed.
        /// </summary>
        public Form_NewProject(intaface iface, string usingtemplate, bool fromLaunchpad)
        {
            // Defaults that remain the result fields unless Create or the folder selector
            // overwrites them.
            projname = "";
            targetfolder = @"\";
            ti = new penmapcore.net.TemplateInfo();
            comments = "";
            tags = "";

	        templates = new List<string>();
            // Shown by the list button while SelectedIndex is -1.
            noselstring = "** " + AATools.GetTrText("$_nosel") + " **";
            intface = iface;
            InitializeComponent();

            // Must follow InitializeComponent, which creates the components container the panel is
            // built on.
            inputPanel1 = new InputPanel(components);

            // These subscriptions make intface hold delegates to this form until ClearSubscription
            // removes both.
            intface.TextBoxPoppedEvent += new intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);
            intface.PoppedBoxEndedEvent += new intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);

	        // hide the comment if it falls outside a small screen
            if (textBox_comment.Top > this.ClientRectangle.Bottom)
            {
                label4.Visible = false;
                textBox_comment.Visible = false;
            }

            pictureBoxSearch.Image = penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Tags");

            // get the project folder -- target folder for new project
            string newfold = "";
            if (config.FindEntry("folder_project", ref newfold))
            {
                // if it still exists -- good
                if (System.IO.Directory.Exists(newfold))
                {
                    // retrieve the folder
                    targetfolder = newfold;
                }
                else
                {
                    // use the default of My_penmap
                    targetfolder = PEFolders.PE_folders.Folder_MyPenmap;
                }
            }
            else
            {
                targetfolder = PEFolders.PE_folders.Folder_MyPenmap;
            }
            Set_BN_Folder_Text(targetfolder);

            // Stop changing the target folder if it came from launchpad
            if (fromLaunchpad)
            {
                BN_Folder.Enabled = false;
            }

            #region Set up templates List
            // Set up templates List
            penmapcore.net.TemplateTools tt = new penmapcore.net.TemplateTools();
            tt.listtemplatefiles(ref templates, true, false);
            button_template.Items = templates; // now includes noselstring as first value
            // Starts unselected so the no-selection text shows unless a previous template is
            // matched below.
            button_template.SelectedIndex = -1; // unknown at first
            button_template.NoSelText = noselstring;

            #region Try to Pick Previous Setting
            string prev_name = "";
            int setval = -1;
            penmapcore.net.config.FindEntry("LastTemplate", ref prev_name);

	        if (usingtemplate != "")
	        {
		        prev_name = usingtemplate;
	        }

            if (prev_name != "")
            {
                // The comparison ignores case and the loop does not stop at a match, so if two
                // entries differ only in case the later index wins; no match leaves setval at -1.
                int index = 0;
                foreach (string sTemplate in button_template.Items)
                {
                    if (sTemplate.ToLower() == prev_name.ToLower())
                    {
                        setval = index;
                    }

                    index++;
                }
            }

            button_template.SelectedIndex = setval;
            #endregion
            #endregion

            this.Refresh();

            // load appropriate first topic as example
            ti.Load(button_template.SelectedItem);

        }

        public string projname;
        public string targetfolder;
        public TemplateInfo ti;
        public string comments;
        public string tags;

        #region PROTECTED LISTS
        protected List<string> templates;
        #endregion

        private string noselstring;

        /// <summary>
        /// The cast throws for a sender that is not a Control; the catch swallows that and any
        /// other failure, leaving TopMost unchanged.
        /// </summary>
        private void intface_PoppedBoxEndedEvent(object sender, System.EventArgs fe)
        {
	        try
	        {
		        // Restores the dialog above other windows once its own popped-up text box closes
		        // (a box of a dialog opened over it leaves that dialog in front).
		        if (((Control)sender).FindForm() == this) this.TopMost = true;
	        }
	        catch
	        {}

        }

        /// <summary>
        /// Runs when a text box popped through intface opens: the dialog leaves TopMost and goes
        /// behind other windows so it does not cover the popped box, and the input panel is turned
        /// off. Each step has its own try so a failure in the first does not skip the second.
        /// </summary>
        private void intface_TextBoxPoppedEvent(object sender, System.EventArgs fe)
        {              
	        try
	        {
                this.TopMost = false;
                this.SendToBack();
	        }
	        catch
	        {}
        	
	        try{			
                inputPanel1.Enabled = false;
            }
	        catch
	        {}
        }

        /// <summary>
        /// Removing with new delegate instances works because delegates compare equal by target and
        /// method. Each step is guarded separately so one failure does not leave the others undone.
        /// </summary>
        private void ClearSubscription()
        {
	        try
	        {
		        intface.PoppedBoxEndedEvent -= new intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);
	        }
	        catch
	        {}

	        try
	        {
		        intface.TextBoxPoppedEvent -= new intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);
	        }
	        catch
	        {}

	        try
	        {
		        inputPanel1.Enabled = false;
                inputPanel1.Dispose();
	        }
	        catch
	        {}
	
        }

        

        /// <summary>
        /// Tries Tahoma 12, 10, 9, 8, 6 and then 5 pt, stopping at the first size whose measured
        /// text fits the button less both content margins and a one-pixel border top and bottom.
        /// For example, a 200 by 34 button with a margin of 5 needs text under 190 by 32. At 5 pt
        /// the loop ends whether or not the text fits, so at most six sizes are tried.
        /// </summary>
        private void Set_BN_Folder_Text(string fdrname)
        {

            // update with folder text
            string newfold = fdrname;
            bool fittest = false; // default to not fit-tested (set to true once new text fits)
            bool showFName = false; // rather than full path

            #region DETERMINE IF THE FOLDER NAME NEEDS FIT TESTING
            // An empty or single-space path is not measured; the font is left as it is and the
            // label is cleared.
            if (newfold.Length < 1 || newfold == " ")
            {
                fittest = true; // don't fit test this! --just save time as nothing to fit
            }
            #endregion

            #region PUT INTO THE BUTTON -- SIMPLE TEXT
            BN_Folder.Text = newfold; // no need to split as using escaped pathnames
            #endregion

            #region FIT TEST AND SIZE AND SENSE INTO allowed spaces.
            try
            {
                // define the available area in which to the scale and fit the folder name
                int areawidth = BN_Folder.Width - BN_Folder.ContentMargin - BN_Folder.ContentMargin;
                int areaheight = BN_Folder.Height - 2; // 1 pixel borders at the top and bottom!
                Size prefarea = new Size(areawidth, areaheight);

                int it;

                if (!fittest)
                {
                    Graphics g;
                    g = panel1.CreateGraphics();

                    // graphics item for measurements
                    if (g != null)
                    {
                        // look size - starting from 12 each time and go down to 5 to fit into the length
                        for (it = 0; fittest == false; it++)
                        {
                            // Sizes for it 0 to 2 keep the label empty; from 8 pt down (it 3 and
                            // above) the folder name is also shown in label_foldval.
                            switch (it)
                            {
                                case 0:
                                    // Each old font is disposed before its replacement is
                                    // assigned, so repeated calls do not accumulate font objects.
                                    BN_Folder.Font.Dispose();
                                    BN_Folder.Font = new Font("Tahoma", 12F, FontStyle.Regular);
                                    showFName = false;
                                    break;

                                case 1:
                                    BN_Folder.Font.Dispose();
                                    BN_Folder.Font = new Font("Tahoma", 10F, FontStyle.Regular);
                                    showFName = false;
                                    break;

                                case 2:
                                    BN_Folder.Font.Dispose();
                                    BN_Folder.Font = new Font("Tahoma", 9F, FontStyle.Regular);
                                    showFName = false;
                                    break;

                                case 3:
                                    BN_Folder.Font.Dispose();
                                    BN_Folder.Font = new Font("Tahoma", 8F, FontStyle.Regular);
                                    showFName = true;
                                    break;

                                case 4:
                                    BN_Folder.Font.Dispose();
                                    BN_Folder.Font = new Font("Tahoma", 6F, FontStyle.Regular);
                                    showFName = true;
                                    break;

                                // Reached at it 5; forcing fittest true ends the loop even if 5 pt
                                // still overflows.
                                default:
                                    BN_Folder.Font.Dispose();
                                    BN_Folder.Font = new Font("Tahoma", 5F, FontStyle.Regular);
                                    fittest = true;
                                    showFName = true;
                                    break;
                            }

                            // fit test changing size downwards
                            SizeF waren = g.MeasureString(newfold, BN_Folder.Font);
                            // Both measures must be strictly smaller than the area, so text
                            // exactly as wide as the area counts as not fitting.
                            if (waren.Width < prefarea.Width
                                && waren.Height < prefarea.Height)
                            {
                                fittest = true; // which is desired result
                            }
                        } // end of each font size tester loop

                    }// end of graphics check valid
                    else
                    {
                        // could not get graphics element -- fall back to the default font below
                        fittest = false;
                    }
                } // end of not fittested.
            }
            catch
            {
                // A measuring exception ends up here; showFName keeps whatever the last size tried
                // had set.
                fittest = false;
            }

            // Reached when no Graphics was obtained or measuring threw, so 8 pt is used without
            // checking the fit.
            if (!fittest)
            {
                // failed to measure -- so just fit it anyway
                BN_Folder.Font.Dispose();
                BN_Folder.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            }

            BN_Folder.Invalidate();
            BN_Folder.Refresh();
            #endregion

            // now guess same effect on folder text, just to be consistent.
            #region show folder TEXT
            if (showFName)
            {
                // For a path \Data\Sites the label shows Sites.
                label_foldval.Text = GetFinalFolder(fdrname);
            }
            else
            {
                label_foldval.Text = "";
            }

            label_foldval.Invalidate();
            label_foldval.Refresh();

            #endregion

        }

        /// <summary>
        /// Sets the menu texts from the translation table; returns false, changing nothing, while
        /// menuItem_create is still null.
        /// </summary>
        protected override bool AdditionalManualTranslation()
        {
            if (menuItem_create != null)
            {
                menuItem_create.Text = AATools.GetTrText("_gu_CREATE");
                menuItem_cancel.Text = AATools.GetTrText("_gu_CANCEL");
                return true;
            }
            return false;
        }

        

        /// <summary>
        /// Only an OK result writes the chosen tags into textBox_tag, so closing the cloud any
        /// other way leaves the typed tags as they are.
        /// </summary>
        private void pictureBoxSearch_Click(object sender, EventArgs e)
        {
            Form_TagCloud ftc = new Form_TagCloud(System.Drawing.Rectangle.Empty);
            DialogResult result = ftc.ShowDialog();
            if (result == DialogResult.OK)
            {
                ftc.UpdateTextBox(textBox_tag);
            }
        }

        /// <summary>
        /// Handlers are released first; setting DialogResult then closes the form if it was shown
        /// modally.
        /// </summary>
        private void menuItem_cancel_Click(object sender, EventArgs e)
        {
            ClearSubscription();
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Checks run in order: project name, folder text, template index, then whether
        /// targetfolder still exists. The first failure shows a warning and leaves the dialog open.
        /// Example: targetfolder \Data and name Survey give \Data\Survey.pdn and \Data\Survey.pdt.
        /// If either file exists, the user must pick the first choice (result 0) to continue.
        /// </summary>
        private void menuItem_create_Click(object sender, EventArgs e)
        {
            if (textBox_projname.Text == "")
            {
                intface.messx_SimpleWarning(AATools.GetTrText("_messBx049"), AATools.GetTrText("Form_NewProject"));
                return;
            }

            if (BN_Folder.Text == "")
            {
                intface.messx_SimpleWarning(AATools.GetTrText("_messBx048"), AATools.GetTrText("Form_NewProject"));
                return;
            }

            // Index 0 is the template-editor entry and -1 means no selection, so both are refused.
            if (button_template.SelectedIndex > 0 && button_template.SelectedIndex < button_template.Items.Count)
            {
                // projectname chosen and target folder available and real
                // so can proceed 
                if (System.IO.Directory.Exists(targetfolder))
                {
                    string pdn_filename;
                    string pdt_filename;
                    pdn_filename = targetfolder + "\\" + this.textBox_projname.Text + ".pdn";
                    pdt_filename = targetfolder + "\\" + this.textBox_projname.Text + ".pdt";

                    // check project exists -- ie if either the data or tree file already exist
                    if (System.IO.File.Exists(pdn_filename)
                        || System.IO.File.Exists(pdt_filename))
                    {
                        // project probably already exists
                        if (intface.messx_2Choice(this, AATools.GetTrText("_gl_Yes"), AATools.GetTrText("_gl_No"), AATools.GetTrText("_gl_Warning"), AATools.GetTrText("_newproj1") + " '" + this.textBox_projname.Text+ "' " + AATools.GetTrText("_newproj2"), "#AS_BAD") == 0)
                        {

                            projname = this.textBox_projname.Text;
                            tags = textBox_tag.Text;
                            // Records the entered tags with the tag cloud before the dialog
                            // closes.
                            Form_TagCloud.UpdateTagsMany(tags);
                            comments = textBox_comment.Text;
                            ClearSubscription();
                            DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        // doesnt alread exist
                        projname = this.textBox_projname.Text;
                        tags = textBox_tag.Text;
                        Form_TagCloud.UpdateTagsMany(tags);
                        comments = textBox_comment.Text;
                        ClearSubscription();
                        DialogResult = DialogResult.OK;
                    }
                }
                else
                {
                    // project folder to save the library to doesn exist
                    intface.messx_SimpleWarning(AATools.GetTrText("_messBx045") + " '" + targetfolder + "' " + AATools.GetTrText("_messBx046"), AATools.GetTrText("Form_NewProject"));
                    return;
                }
            }
            else
            {
                intface.messx_SimpleWarning(AATools.GetTrText("_messBx047"), AATools.GetTrText("Form_NewProject"));
                
            }
        }

        /// <summary>
        /// Returns the text after the last backslash: \Data\Sites gives Sites, \Data\ gives an
        /// empty string, and a path with no backslash comes back whole because LastIndexOf returns
        /// -1. An empty string or a lone backslash gives the translated root-folder name; any other
        /// single character gives an empty string.
        /// </summary>
        private string GetFinalFolder(string fullname)
        {
            string finalshow;
            if (fullname == "")
            {
                // root folder
                finalshow = AATools.GetTrText("_rootfold");
            }
            else
            {
                if (fullname == @"\")
                {
                    // root folder
                    finalshow = AATools.GetTrText("_rootfold");
                }
                else
                {
                    if (fullname.Length > 1)
                    {
                        int lastbackslash;
                        lastbackslash = fullname.LastIndexOf(@"\");
                        finalshow = fullname.Substring(lastbackslash + 1);
                    }
                    else
                    {
                        // shouldnt get here - no other option -- should never be just backslash as handled first
                        finalshow = "";
                    }
                }
            }

            return finalshow;
        }

        #region FOLDER SELECTOR

        // use selector for new folder
        private void BN_Folder_Click(object sender, EventArgs e)
        {
            // Opens the selector at the current target folder. On OK the choice is written to
            // folder_project, which the constructor reads next time, and the button text is
            // refitted.
            penmapcore.net.Form_FolderSelector ffs = new penmapcore.net.Form_FolderSelector("", true);

            ffs.updatelist(targetfolder);

            DialogResult dr;
            dr = global.Show_Dialog(ffs);

            if (dr == DialogResult.OK)
            {
                targetfolder = ffs.currentdir;
                config.UpdateEntry("folder_project", targetfolder);
                Set_BN_Folder_Text(ffs.currentdir);
            }

        }

        #endregion

        /// <summary>
        /// Index 0 opens the template editor. On OK the new name is inserted at index 1, just after
        /// that entry, selected and loaded into ti; otherwise the selection is cleared to -1. Any
        /// other index loads the selected template into ti. An empty list is ignored.
        /// </summary>
        private void button_template_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
        {

	        // update info in server info area
	        if (button_template.Items.Count > 0)
	        {
                if (fe.NewIndex == 0)
		        {	
			        // create a new folder item
			        Form_Template ftmpl = new Form_Template();
			        DialogResult fresult = global.Show_Dialog(ftmpl);
			        if (fresult == DialogResult.OK)
			        {
                        button_template.Items.Insert(1, ftmpl.tinfo.name);
                        button_template.SelectedIndex = 1;
		
				        // load appropriate first topic as example
				        ti.Load(ftmpl.tinfo.name);
			        }
			        else
			        {
				        button_template.SelectedIndex = -1; // unset (ie. no selection of valid kind)
			        }

		        }
		        else
		        {
			        // load appropriate first topic as example
			        ti.Load(button_template.SelectedItem);
		        }
            }

        }

        /// <summary>
        /// The empty body means enable requests have no effect on this form.
        /// </summary>
        public override void InputPanelControl(bool enable)
        {
        }

        

        #region DISPOSE METHODS

        /// <summary>
        /// Disposes the components container, which InitializeComponent passes to the labels,
        /// textBox_projname and button_template and the constructor passes to inputPanel1, then the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion


        /// <summary>
        /// Lays out a 240 by 260 client area; AdditionalManualTranslation replaces the menu texts
        /// set here when it runs. panel1 (29,65, 21 by 24) lies wholly inside BN_Folder's 20,59 to
        /// 220,93 rectangle and is added last. textBox_comment starts at y 205, the position the
        /// constructor compares with the client bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem_create = new System.Windows.Forms.MenuItem();
            this.menuItem_cancel = new System.Windows.Forms.MenuItem();
            this.label1 = new GalsaNor.AALabel(this.components);
            this.label3 = new GalsaNor.AALabel(this.components);
            this.label5 = new GalsaNor.AALabel(this.components);
            this.label2 = new GalsaNor.AALabel(this.components);
            this.label_foldval = new GalsaNor.AALabel(this.components);
            this.label4 = new GalsaNor.AALabel(this.components);
            this.textBox_projname = new penmapcore.net.TextBoxPop(this.components);
            this.textBox_tag = new System.Windows.Forms.TextBox();
            this.textBox_comment = new System.Windows.Forms.TextBox();
            this.button_template = new GalsaNor.SOL_ListButton(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.BN_Folder = new GalsaNor.SOL_O_RoundRectButton();
            this.pictureBoxSearch = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem_create);
            this.mainMenu1.MenuItems.Add(this.menuItem_cancel);
            // 
            // menuItem_create
            // 
            this.menuItem_create.Text = "CREATE";
            this.menuItem_create.Click += new System.EventHandler(this.menuItem_create_Click);
            // 
            // menuItem_cancel
            // 
            this.menuItem_cancel.Text = "CANCEL";
            this.menuItem_cancel.Click += new System.EventHandler(this.menuItem_cancel_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(5, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 15);
            this.label1.Text = "Project Name:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(5, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 15);
            this.label3.Text = "Template:";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(5, 148);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 15);
            this.label5.Text = "Tags:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(5, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 15);
            this.label2.Text = "Project Folder:";
            // 
            // label_foldval
            // 
            this.label_foldval.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Top)));
            this.label_foldval.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label_foldval.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label_foldval.Location = new System.Drawing.Point(105, 44);
            this.label_foldval.Name = "label_foldval";
            this.label_foldval.Size = new System.Drawing.Size(132, 15);
            this.label_foldval.Text = "Target Folder:";
            this.label_foldval.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(5, 190);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 15);
            this.label4.Text = "Tags:";
            // 
            // textBox_projname
            // 
            this.textBox_projname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Top)));
            this.textBox_projname.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox_projname.ForeColor = System.Drawing.Color.Black;
            this.textBox_projname.Location = new System.Drawing.Point(20, 17);
            this.textBox_projname.Name = "textBox_projname";
            this.textBox_projname.Size = new System.Drawing.Size(200, 24);
            this.textBox_projname.TabIndex = 0;
            this.textBox_projname.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox_tag
            // 
            this.textBox_tag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Top)));
            this.textBox_tag.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.textBox_tag.ForeColor = System.Drawing.Color.Black;
            this.textBox_tag.Location = new System.Drawing.Point(20, 164);
            this.textBox_tag.Name = "textBox_tag";
            this.textBox_tag.Size = new System.Drawing.Size(164, 23);
            this.textBox_tag.TabIndex = 6;
            // 
            // textBox_comment
            // 
            this.textBox_comment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_comment.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.textBox_comment.ForeColor = System.Drawing.Color.Black;
            this.textBox_comment.Location = new System.Drawing.Point(20, 205);
            this.textBox_comment.Multiline = true;
            this.textBox_comment.Name = "textBox_comment";
            this.textBox_comment.Size = new System.Drawing.Size(200, 50);
            this.textBox_comment.TabIndex = 24;
            // 
            // button_template
            // 
            this.button_template.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Top)));
            this.button_template.BackColor = System.Drawing.Color.Gainsboro;
            this.button_template.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.button_template.ForeColor = System.Drawing.Color.Black;
            this.button_template.Location = new System.Drawing.Point(20, 111);
            this.button_template.Name = "button_template";
            this.button_template.Size = new System.Drawing.Size(200, 34);
            this.button_template.TabIndex = 3;
            this.button_template.Text = "soL_ListButton1";
            this.button_template.SelectedIndexChanged += new GalsaNor.SOL_ListButton.SelectedIndexChangedHandler(this.button_template_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Location = new System.Drawing.Point(29, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(21, 24);
            // 
            // BN_Folder
            // 
            this.BN_Folder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Top)));
            this.BN_Folder.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Folder.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BN_Folder.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BN_Folder.ForeColor = System.Drawing.Color.Black;
            this.BN_Folder.Location = new System.Drawing.Point(20, 59);
            this.BN_Folder.Name = "BN_Folder";
            this.BN_Folder.Size = new System.Drawing.Size(200, 34);
            this.BN_Folder.TabIndex = 17;
            this.BN_Folder.TextCentre = false;
            this.BN_Folder.Click += new System.EventHandler(this.BN_Folder_Click);
            // 
            // pictureBoxSearch
            // 
            this.pictureBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxSearch.BackColor = System.Drawing.Color.White;
            this.pictureBoxSearch.Location = new System.Drawing.Point(184, 165);
            this.pictureBoxSearch.Name = "pictureBoxSearch";
            this.pictureBoxSearch.Size = new System.Drawing.Size(36, 21);
            this.pictureBoxSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxSearch.Click += new System.EventHandler(this.pictureBoxSearch_Click);
            // 
            // Form_NewProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.ClientSize = new System.Drawing.Size(240, 260);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox_comment);
            this.Controls.Add(this.pictureBoxSearch);
            this.Controls.Add(this.label_foldval);
            this.Controls.Add(this.BN_Folder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox_tag);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button_template);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_projname);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form_NewProject";
            this.Text = "New Project";
            this.ResumeLayout(false);

        }

    }

}
