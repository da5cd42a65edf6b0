/*
 * A dialog for building a template from files in the configuration folder. The constructor fills
 * six list buttons with the base names of matching files. The OK handler copies the name and the
 * selections into tinfo, turns the "none" entry back into the matching *_empty name, and asks
 * before overwriting. It may also add the configuration, then saves. The dialog closes with OK
 * only when the save succeeds; Cancel closes it straight away.
 */
using System;
using System.Windows.Forms;
using System.IO;
using GalsaNor;
using PEFolders;
using penmapcore.net;

namespace galnevex
{
  public partial class Form_Template : AAForm
  {
    /// <summary>
    /// Public so the caller can read the saved template details after the dialog returns OK.
    /// </summary>
    public TemplateInfo tinfo = new TemplateInfo();
    /// <summary>
    /// A translated placeholder that is shown in place of a *_empty file. menuItem1_Click compares
    /// against it case-insensitively to map it back.
    /// </summary>
    public string nonestring = "[" + AATools.GetTrText("_gl_None") + "]";

    public Form_Template()
    {
      this.InitializeComponent();
      // InitializeComponent already resumed layout, so layout is suspended again while the lists
      // fill. ResumeLayout at the end of the constructor ends this.
      this.SuspendLayout();

      textBox_name.poptitle = AATools.GetTrText("_messx222");

      // Each list starts with no selection, so a list whose file search finds nothing keeps index
      // -1.
      this.butlist_lay.SelectedIndex = -1;
      this.butlist_sym.SelectedIndex = -1;
      this.butlist_gis.SelectedIndex = -1;
      this.butlist_code.SelectedIndex = -1;
      butlist_points.SelectedIndex = -1;
      butlist_lines.SelectedIndex = -1;

      string[] filenames = Directory.GetFiles(PE_folders.Folder_Configfiles, "*.lay");
      string filename = "";

      // Two passes put the placeholder first. For example, layer_empty.lay and roads.lay give the
      // items "[None]" and "roads", so the default index 0 selects None.
      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("layer_empty") == 0) this.butlist_lay.Items.Add(this.nonestring);
      }
      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("layer_empty") != 0) this.butlist_lay.Items.Add(filename);
      }
      // Only the first item is selected, and only when at least one file was found.
      if (filenames.Length > 0) this.butlist_lay.SelectedIndex = 0;


      filenames = Directory.GetFiles(PE_folders.Folder_Configfiles, "*.sdn");

      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("symbol_empty") == 0) this.butlist_sym.Items.Add(this.nonestring);
      }
      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("symbol_empty") != 0) this.butlist_sym.Items.Add(filename);
      }
      if (filenames.Length > 0) this.butlist_sym.SelectedIndex = 0;

      filenames = Directory.GetFiles(PE_folders.Folder_Configfiles, "*.xsd");

      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("gis_empty") == 0) this.butlist_gis.Items.Add(this.nonestring);
      }
      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("gis_empty") != 0) this.butlist_gis.Items.Add(filename);
      }
      if (filenames.Length > 0) this.butlist_gis.SelectedIndex = 0;


      // Only files named codes_*.txt are read, so the empty file here is codes_empty.
      filenames = Directory.GetFiles(PE_folders.Folder_Configfiles, "codes_*.txt");

      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("codes_empty") == 0) this.butlist_code.Items.Add(this.nonestring);
      }

      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("codes_empty") != 0) this.butlist_code.Items.Add(filename);
      }
    
      if (filenames.Length > 0) this.butlist_code.SelectedIndex = 0;

      // Point and line styles get a single pass and no placeholder, so index 0 is the first
      // matching file.
      filenames = Directory.GetFiles(PE_folders.Folder_Configfiles, "pointstyles*.txt");
      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("points_empty") != 0) butlist_points.Items.Add(filename);
      }
      if (filenames.Length > 0) butlist_points.SelectedIndex = 0;


      filenames = Directory.GetFiles(PE_folders.Folder_Configfiles, "linestyles*.txt");
      foreach (string s in filenames)
      {
        filename = SafePath.GetFileNameWithoutExtension(s);
        if (filename.ToLower().CompareTo("lines_empty") != 0) butlist_lines.Items.Add(filename);
      }
      if (filenames.Length > 0) butlist_lines.SelectedIndex = 0;

      this.ResumeLayout();
    }

    private void menuItem1_Click(object sender, EventArgs e)
    {
      this.tinfo.name = this.textBox_name.Text;
      this.tinfo.layfilename = this.butlist_lay.SelectedItem;
      // The comparison ignores case, so only the exact placeholder text becomes layer_empty; any
      // other item is stored as the file's base name.
      if (this.tinfo.layfilename.ToLower().CompareTo(this.nonestring.ToLower()) == 0) this.tinfo.layfilename = "layer_empty";
      this.tinfo.symfilename = this.butlist_sym.SelectedItem;
      if (this.tinfo.symfilename.ToLower().CompareTo(this.nonestring.ToLower()) == 0) this.tinfo.symfilename = "symbol_empty";
      this.tinfo.GISfilename = this.butlist_gis.SelectedItem;
      if (this.tinfo.GISfilename.ToLower().CompareTo(this.nonestring.ToLower()) == 0) this.tinfo.GISfilename = "gis_empty";
      this.tinfo.codefilename = this.butlist_code.SelectedItem;
      if (this.tinfo.codefilename.ToLower().CompareTo(this.nonestring.ToLower()) == 0) this.tinfo.codefilename = "codes_empty";
      this.tinfo.pointfilename = butlist_points.SelectedItem;
      this.tinfo.linefilename = butlist_lines.SelectedItem;

      // When iscomplete is false, the user only sees a message and the dialog stays open.
      if (tinfo.iscomplete)
      {
        // Answering No to the overwrite question returns before saving and leaves the dialog open.
        if (File.Exists(this.tinfo.fullfilename))
        {
          if (MessageBox.Show(AATools.GetTrText("_messBx050") +" '" + this.textBox_name.Text + "' "+ AATools.GetTrText("_messBx051"), AATools.GetTrText("_gl_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.No) return;
        }

        // The configuration question appears only when global.AllowConfigInTemplate is set, and
        // IncludeConfig runs only on Yes.
        if (global.AllowConfigInTemplate)
        {
          if (MessageBox.Show(AATools.GetTrText("_messBx107"), AATools.GetTrText("_messBx050"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
          {
            tinfo.IncludeConfig();
          }
        }
        // DialogResult is set only when Save returns true, so a failed save leaves the form open.
        if (tinfo.Save())
        {
          this.DialogResult = DialogResult.OK;
        }
      }
      else
      {
        MessageBox.Show(AATools.GetTrText("_messBx052"));
      }
    }

    /// <summary>
    /// Setting DialogResult closes the dialog without touching tinfo.
    /// </summary>
    private void menuItem2_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }
  }
}
