/*
 * A rounded button that lets the user pick one entry from a two-level list of sections and reports
 * the choice. The Sections setter copies entries in. A click either takes the only section at
 * once, or builds a PM_List picker from the sections, images, current selection and button
 * placement. The picker is shown through ShowDialog half a second later, by a timer callback that
 * is moved back onto the control's thread. Do_PM_MenuEvent, the handler given to the picker,
 * stores the picked ID as SelectedIndex, updates the caption and raises SelectedIndexChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace DalroRo
{

  [DesignTimeVisible(true)]
  public class PM_ListButton : GalsaNor.SOL_O_RoundRectButton
  {
    public event SelectedIndexChangedHandler SelectedIndexChanged;
    //
    public delegate void SelectedIndexChangedHandler(object sender, PM_ListButtonEventArgs fe);
    //
    private List<PM_SectionItems> sections;
    /// <summary>
    /// Holds an entry ID, not a list position. It starts at 0, so SelectedSection can match an
    /// entry with ID 0 before anything is picked.
    /// </summary>
    private int selection;
    private Image imgPlus;
    private Image imgMinus;
    /// <summary>
    /// Overwritten on every click that opens the picker. It fires once, and its state is the picker
    /// it must show.
    /// </summary>
    private System.Threading.Timer showTimer;
    //
    private string noseltext = "";
    /// <summary>
    /// Captured from ForeColor at construction and put back on every click. Since ColourForBorder
    /// defaults to ForeColor, this also sets the border colour.
    /// </summary>
    private Color textcolour = Color.Black;
    //
    #region Windows Forms Designer generated code
    private System.ComponentModel.IContainer components;
    #endregion
    //
    public PM_ListButton()
    {
      InitializeComponent();  // Required for Windows Form Designer
      textcolour = ForeColor;
    }
    public PM_ListButton(System.ComponentModel.IContainer container)
    {
      container.Add(this);
      InitializeComponent();  // Required for Windows Form Designer
      textcolour = ForeColor;
    }
    /// <summary>
    /// Tries Tahoma at 14, 12, 10 and 9 points, and keeps the first size at which the longest
    /// top-level name fits inside the button. Child names are not measured. If nothing fits, 8
    /// points is kept even when the name still overflows.
    /// </summary>
    public void DoAutoFont(Graphics ggg)
    {
      bool done;
      SizeF p;
      string biggest = " ";
      string test;
      //
      foreach (PM_SectionItems f in sections)
      {
        test = f.Name;
        // Longest means most characters, not widest when measured. On a tie the earlier name
        // stays.
        if (test.Length > biggest.Length) biggest = test;
      }
      if (biggest.Length > 0)
      {
        done = false;
        int stage = 0;
        while (!done)
        {
          switch (stage)
          {
            // The font replaced is not disposed: it may be the parent's, shared with other controls.
            case 0: { Font = new Font("Tahoma", 14, FontStyle.Regular); break; }
            case 1: { Font = new Font("Tahoma", 12, FontStyle.Regular); break; }
            case 2: { Font = new Font("Tahoma", 10, FontStyle.Regular); break; }
            case 3: { Font = new Font("Tahoma", 9, FontStyle.Regular); break; }
            default: { Font = new Font("Tahoma", 8, FontStyle.Regular); done = true; break; }
          }
          p = ggg.MeasureString(biggest, Font);
          // Both measurements must be strictly smaller than the button. Example: a 100x30 button
          // with a name 110 wide at 14pt and 95 wide at 12pt stops at 12pt.
          if ((p.Width < Width) && (p.Height < Height)) done = true;
          stage++;
        }
      }
    }
    //
    public override bool SkipAutoTranslate
    {
      get { return true; }
    }

    public List<PM_SectionItems> Sections
    {
      get
      {
        return (sections);
      }
      set
      {
        // Entries are copied into this control's own list, so later adds or removes on the
        // caller's list don't reach it. The entry objects themselves are shared.
        if (sections == null)
        {
          sections = new List<PM_SectionItems>();
        }
        else
        {
          // A null value leaves an empty list rather than null. Until the setter first runs, the
          // getter returns null.
          sections.Clear();
        }
        List<PM_SectionItems> new_sections = (List<PM_SectionItems>)value;
        //
        // Fancy trace stuff
        //
        GalsaNor.AATools.Report("* --PM_ListButton List--");
        if (new_sections == null)
        {
          GalsaNor.AATools.Report("NULL LIST");
        }
        else
        {
          GalsaNor.AATools.Report("*$" + GalsaNor.AATools.GetReportName((Control)this));
          foreach (PM_SectionItems r2 in new_sections)
          {
            sections.Add(r2);
            GalsaNor.AATools.Report("*#" + r2);
          }
        }
        GalsaNor.AATools.Report("* --List End--");
        //
        // End of Fancy
        //
      }
    }

    public Image ImagePlus
    {
      get
      {
        return (imgPlus);
      }
      set
      {
        imgPlus = value;
      }
    }

    public Image ImageMinus
    {
      get
      {
        return (imgMinus);
      }
      set
      {
        imgMinus = value;
      }
    }

    public string NoSelText
    {
      get
      {
        return noseltext;
      }
      set
      {
        noseltext = value;
      }
    }

    public int SelectedIndex
    {
      get
      { 
        return (selection);
      }
      set
      {
        selection = value;
      }
    }

    /// <summary>
    /// Walks top-level entries in order and checks each one's children. It returns the first entry
    /// whose ID equals SelectedIndex, or null when none does. IDs must be unique across both
    /// levels, or an earlier match hides a later one. Grandchildren are never searched.
    /// </summary>
    public PM_SectionItems SelectedSection
    {
      get
      {
        if (sections == null)
        {
          return (null);
        }
        foreach (PM_SectionItems p in sections)
        {
          if (p.ID == SelectedIndex)
          {
            return (p);
          }
          else
          {
            if (p.Level2 != null)
            {
              foreach (PM_SectionItems p2 in p.Level2)
              {
                if (p2.ID == SelectedIndex)
                {
                  return (p2);
                }
              }
            }
          }
        }
        return (null);
      }
    }
    //
    private void PM_ListButton_Click(object sender, System.EventArgs e)
    {
      PM_List pm;
      //
      if (sections == null)
      {
        // A click before Sections is set does nothing. An empty list also does nothing, because
        // neither count branch matches.
        return;
      }
      // With a single section the picker is skipped and that section is chosen at once, by its
      // ID as a choice in the list would be.
      if (sections.Count == 1)
      {
        ForeColor = textcolour;
        Text = sections[0].Name;
        SelectedIndex = sections[0].ID;
        SendPM_ListButtonEvent(sections[0].ID, sections[0].Name);
      }
      else
        if (sections.Count > 1)
      {
        ForeColor = textcolour;
        // The picker gets an array copy of the sections, so it does not see later changes to the
        // list.
        pm = new PM_List(sections.ToArray(), imgPlus, imgMinus, SelectedIndex,
                             Parent, this, new PM_List.PM_MenuEventHandler(Do_PM_MenuEvent),
                             Left, Top, Parent.ClientSize.Height, 
                             Width, Font.Size, ForeColor);
        // Created disarmed with the picker as its state, so the one-shot tick receives this same
        // PM_List.
        showTimer = new System.Threading.Timer(showTimer_Tick, pm, Timeout.Infinite, Timeout.Infinite);
        showTimer.Change(500, -1); // Callback called once after 500ms
      }
    }
    //
    private delegate void showTimer_Tick_Callback(object state);
    /// <summary>
    /// Timer callbacks run on a pool thread, where InvokeRequired is true. The method then calls
    /// itself through Invoke on the control's thread, where the cast and ShowDialog run. Invoke
    /// does not return until the dialog closes.
    /// </summary>
    protected void showTimer_Tick(object state)
    {
      showTimer_Tick_Callback cb;
      PM_List lsh;

      if (InvokeRequired)
      {
        cb = new showTimer_Tick_Callback(showTimer_Tick);
        // Any exception from Invoke is dropped, including one raised while the dialog runs or one
        // caused by a disposed control. In those cases no picker appears.
        try
        {
          Invoke(cb, new object[] { state });
        }
        catch
        { }
      }
      else
      {
        lsh = (PM_List)state;
        lsh.ShowDialog();
      }
    }
    private void Do_PM_MenuEvent(object sender, PM_Menu_EventArgs e)
    {
      PM_List a;
      PM_SectionItems psi;
      int io;

      a = (PM_List)sender;
      // Releases the picker's mouse capture before the choice is processed.
      a.Capture = false;
      if (Sections==null)
      {
        return;
      }
      // The old ID is kept so it can be restored. Example: old 3, picked 9, no entry with ID 9
      // gives SelectedIndex 3 again, the caption stays, and the event is still raised with (3,
      // current text).
      io = SelectedIndex;
      SelectedIndex = e.selection;
      psi = SelectedSection;
      if (psi == null)
      {
        SelectedIndex = io;
      }
      else
      {
        Text = psi.Name;
      }
      // Repaints with the new caption before handlers run.
      Refresh();
      SendPM_ListButtonEvent(SelectedIndex, Text);
    }


    /// <summary>
    /// Public and virtual, so outside callers can raise the change too. With no handler attached,
    /// nothing happens.
    /// </summary>
    public virtual void SendPM_ListButtonEvent(int newindex, string newtext)
    {
      PM_ListButtonEventArgs e;

      e = new PM_ListButtonEventArgs(newindex, newtext);
      if (SelectedIndexChanged != null)
      {
        SelectedIndexChanged((object)this, e);
      }
    }

    #region Component Designer generated code
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      SuspendLayout();
      // 
      // PM_ListButton
      // 
      Click += new System.EventHandler(PM_ListButton_Click);
      ResumeLayout(false);
    }
    #endregion
  }
}
