/*
 * Drives the main button bar and related overlays. It shows or hides undo/redo and the main
 * buttons according to global.mainButtonMode, picks a six- or eight-button layout, builds the
 * currentMain slot list, sets up the two big stakeout buttons MB_N1 and MB_N3, and draws the
 * satellite count onto an image. SetUndo writes MB_Visible and global.MB_Visible and calls
 * SetMainButtons when that count changes. CreateMainList reads MB_Visible, so its result depends
 * on the last layout decision.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using penmapcore.net;
using GalsaNor;


namespace galnevex
{
  /// <summary>
  /// Summary description for MainWindow.
  /// </summary>
  public partial class MainWindow : AAForm
  {
    /// <summary>
    /// Draws satcount in white, centered in a box covering the right half of the top third of im.
    /// It tries bold Tahoma sizes from 24 down to 6, stops at the first whose measured height minus
    /// 4 fits the box, then draws one point smaller. A null image draws nothing.
    /// </summary>
    private void UpdateImageWithSatelliteInfo(ref Image im)
    {
      if (im != null)
      {
        // how to draw the string
        float tsize = 24;
        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        Brush lBrush = new SolidBrush(Color.White);

        Graphics lGraphics = Graphics.FromImage(im);

        // get where to draw the string
        int Xpos = im.Width / 2;
        int Ypos = im.Height / 3;
        // Example: a 240x320 image gives Xpos 120 and Ypos 106, so the box starts at 120,0 and is
        // 120x106.
        Rectangle lpos = new Rectangle(Xpos, 0, Xpos, Ypos);

        // Single-digit counts get a box 4 pixels taller, moved 2 left and 1 down; two-digit or
        // larger counts are only moved 2 left and 2 down.
        if (satcount < 10)
        {

          lpos.Height += 4;
          lpos.Offset(-2, 1);

        }
        else
        {

          lpos.Offset(-2, 2);

        }

        // Together with the offsets above, the box ends up net 1 pixel left of the image middle.
        lpos.Offset(1, 0);   // shift by 1

        // On QVGA the box loses 2 pixels on every side, 4 in each dimension, and moves up 2.
        if (global.useQVGA)      // smaller screen
        {
          lpos.Inflate(-2, -2);
          lpos.Offset(0, -2);
        }

        string fontstring = "Tahoma";

        Font num_letters = new Font(fontstring, tsize, FontStyle.Bold);

        // try decreasing sizes until the text fits
        tsize = 24;   // test for any size
        // If no size fits, the final decrement leaves tsize at 5.
        while (tsize >= 6)
        {
          num_letters.Dispose();
          num_letters = new Font(fontstring, tsize, FontStyle.Bold);

          if ((lGraphics.MeasureString((satcount).ToString(), num_letters).Height - 4) <= lpos.Height)
            break;

          tsize--;

        }

        // draw the letters
        num_letters.Dispose();
        // Example: a fit at 24 draws at 23; when nothing fit, the text is drawn at 4 points.
        num_letters = new Font(fontstring, tsize - 1, FontStyle.Bold);        // one smaller than what fit
        lGraphics.DrawString((satcount).ToString(), num_letters, lBrush, lpos, sf);

        lBrush.Dispose();
        num_letters.Dispose();

      }
    }



    /// <summary>
    /// Clears the image before loading the one for newfunc, updates the text to match the same
    /// function, then refreshes so the button repaints at once.
    /// </summary>
    private void UpdateMfunction(M_buttonbarfunc newfunc, ref DALNEDOR_RectButton BTN)
    {
      //changes a button chared by anothe button, refreshing the images when required

      (BTN).ButtonFunction = (int)newfunc;
      (BTN).image = null;
      (BTN).image = GetImageFromMButtonType(newfunc);
      (BTN).Text = GetTextFromMButtonType(newfunc);

      (BTN).Refresh();
    }




    /// <summary>
    /// Re-runs SetUndo, which re-checks undo/redo visibility and the six/eight-button layout
    /// against the current control positions.
    /// </summary>
    public void AdjustMainForAspect()
    {
      SetUndo();
    }



    /// <summary>
    /// Calls from another thread are marshalled through Invoke and re-enter this method on the UI
    /// thread, where they take the else branch. Exceptions from Invoke or from Show/Hide are
    /// swallowed, so a failure leaves the buttons unchanged.
    /// </summary>
    private void SetMB_Process(bool has_progress, bool has_OK, bool has_Cancel)
    {
      if (this.InvokeRequired)
      {
        SetMB_ProcessCallback d = new SetMB_ProcessCallback(SetMB_Process);
        try
        {
          this.Invoke(d, new object[] { has_progress, has_OK, has_Cancel });
        }
        catch { }
      }
      else
      {
        try
        {
          if (has_progress)
            MB_PROGRESS.Show();
          else
            MB_PROGRESS.Hide();
          if (has_OK)
            MB_OK.Show();
          else
            MB_OK.Hide();
          if (has_Cancel)
            MB_CANCEL.Show();
          else
            MB_CANCEL.Hide();
        }
        catch { }
      }
    }




    /// <summary>
    /// Applies the same undo/redo rule as the first step of SetUndo, with no layout suspension and
    /// no main-button handling. In an undo mode with UndoRedoButtons off, the undo/redo buttons are
    /// neither shown nor hidden.
    /// </summary>
    private void SetUndoDirect()
    {
      switch (global.mainButtonMode)
      {
        case MainButtonMode.MAPMODE:
        case MainButtonMode.STAKINGMODE:
        case MainButtonMode.MAINMODE:
          {
            UndoRedoAvailable = true;
            if (UndoRedoButtons)
            {
              UR_UNDO.Show();
              UR_REDO.Show();
            }
            break;
          }

        default:
          {
            UndoRedoAvailable = false;
            UR_UNDO.Hide();
            UR_REDO.Hide();
            break;
          }
      }
    }


    private void SetUndo()
    {
      // Paired with ResumeLayout at the end, so the many Show/Hide calls below trigger a single
      // layout pass.
      SuspendLayout();

      switch (global.mainButtonMode)
      {
        case MainButtonMode.MAPMODE:
        case MainButtonMode.STAKINGMODE:
        case MainButtonMode.MAINMODE:
          {
            UndoRedoAvailable = true;
            if (UndoRedoButtons)
            {
              UR_UNDO.Show();
              UR_REDO.Show();
            }
            break;
          }

        default:
          {
            UndoRedoAvailable = false;
            UR_UNDO.Hide();
            UR_REDO.Hide();
            break;
          }
      }

      // undoredo has no influence on the 4 mainbuttons for entries (not in 7 mode)
      switch (global.mainButtonMode)
      {
        // The insert modes leave MB_1 to MB_6 as they are.
        case MainButtonMode.MAPMODE_INSERT_R:
        case MainButtonMode.MAPMODE_INSERT_L:
          break;

        default:
          {
            // A ButtonFunction of 0 marks an unassigned button. Such buttons are not shown here,
            // but they are not hidden either.
            if (MB_1.ButtonFunction != 0)
              MB_1.Show();

            if (MB_2.ButtonFunction != 0)
              MB_2.Show();

            if (MB_3.ButtonFunction != 0)
              MB_3.Show();

            if (MB_4.ButtonFunction != 0)
              MB_4.Show();

            if (MB_5.ButtonFunction != 0)
              MB_5.Show();

            if (MB_6.ButtonFunction != 0)
              MB_6.Show();
            break;
          }
      }




      // Saved so SetMainButtons re-runs only when the visible count actually changes.
      int oldvisible = MB_Visible;

      // The layout puts MB_8 on the same column as MB_6 when only six buttons fit, so equal Left
      // values select six-button mode. Mono moves a hidden anchored control only once it is
      // shown, so MB_8 is shown for the test.
      MB_8.Show();
      // Six-button layout: MB_7 and MB_8 are hidden whatever the mode.
      if (MB_6.Left == MB_8.Left)
      {

        MB_7.Hide();
        MB_8.Hide();
        MB_Visible = 6;
        global.MB_Visible = 6;
      }
      else
      {
        // In the insert modes MB_7 is left untouched, and MB_8 stays shown from the test above.
        switch (global.mainButtonMode)
        {
          case MainButtonMode.MAPMODE_INSERT_R:
          case MainButtonMode.MAPMODE_INSERT_L:
            break;

          default:
            {
              if (MB_7.ButtonFunction != 0)
                MB_7.Show();

              // Hiding an unassigned MB_8 undoes the Show done for the position test.
              if (MB_8.ButtonFunction != 0)
                MB_8.Show();
              else
                MB_8.Hide();
              break;
            }
        }

        MB_Visible = 8;
        global.MB_Visible = 8;
      }

      // Rebuilds the main buttons for the current mode with the new count.
      if (oldvisible != MB_Visible)
        SetMainButtons(global.mainButtonMode);


      ResumeLayout();
    }



    // define the button order for the slider page
    // Ideal: 7*x, 7*y, 7*x+1, ...
    // but for whatever reason ("dynamic stake buttons"), it seems better liked as 
    // created with just sequences
    public void CreateMainList(List<MainButtonContent> defined, int butcount)
    {
      // Cleared first, so a null defined leaves currentMain empty.
      currentMain.Clear();

      if (defined == null)
        return;

      int i = 0;

      // In slider mode there is one entry per definition, 0 to Count-1, and butcount is ignored.
      if (MainSliderMode)
      {
        i = 0;
        foreach (MainButtonContent b in defined)
          currentMain.Add(i++);
      }
      else
      {

        // configure for display of N buttons

        // display = 8 (MB_Visible)

        // if buttons count (butcount) <= 8
        // (1) add N buttons, IN ORDER
        //     0 1 2 3 4 5 6 7                (butcount = 8)
        //     0 1 2 3 4 5 6 x                (butcount = 7)
        //     0 1 2 3 4 5 x x                (butcount = 6)
        //     0 1 2 3 4 x x x                (butcount = 5)
        //     0 1 2 3 x x x x                (butcount = 4)

        int pathtype = 0;       // fit   2   press           -- general
        int endoflist = butcount;

        bool addscroll = false;
        // With MB_Visible 8: butcount 8 or less needs no scroll; 9 to 14 gives pathtype 0; 15 to
        // 20 gives pathtype 1; 21 or more gives 2 + (butcount-21)/6, so 27 gives 3.
        if (endoflist > MB_Visible)
        {
          addscroll = true;
          if (endoflist >= MB_Visible + MB_Visible - 1)
          {
            if (endoflist < MB_Visible + MB_Visible + MB_Visible - 3)
            {
              pathtype = 1;  // fit   1           -- specific cutoff point
            }
            else
            {
              int fixedfully = MB_Visible + MB_Visible + MB_Visible - 3;
              int extrascrolls = endoflist - fixedfully;
              pathtype = 2 + ((extrascrolls / (MB_Visible - 2)));             // #scr - 1 ...            1=*1.5, 2=*2.5, 3=*3.5, 4=*4.5, 5=*5.5 ...
            }
          }
        }


        // not configured for scroll
        if (!addscroll)
        {
          // Pads to MB_Visible slots with 999. Example: butcount 5 gives 0 1 2 3 4 999 999 999.
          for (i = 0; i < MB_Visible; i++)
          {
            if (i < endoflist)
              currentMain.Add(i);
            else
              currentMain.Add(999);
          }
          return;
        }

        // pathtype is set
        int source = 0;
        // The first page holds indices 0 to MB_Visible-2, followed by marker 1000.
        for (i = 0; i < MB_Visible - 1; i++)
          currentMain.Add(source++);
        currentMain.Add(1000);           // end: (MB_Visible-1) + 1

        // Each middle page is marker 2000, then MB_Visible-2 consecutive indices continuing from
        // the first page, then 1000.
        for (int twoloop = 0; twoloop < pathtype; twoloop++)     // 0 1 = 5 + 2s, 5 + 3s
        {
          // 2's
          currentMain.Add(2000);
          for (int threeloop = 0; threeloop < MB_Visible - 2; threeloop++)     // 0 1 = 5 + 2s, 5 + 3s
            currentMain.Add(source++);
          currentMain.Add(1000);

        }
        // finish up :
        currentMain.Add(2000);
        // The last page is 2000 plus the MB_Visible-1 indices ending at butcount-1, so it can
        // repeat earlier ones. Example: butcount 10, MB_Visible 8 gives 0–6, 1000, 2000, 3–9.
        int fillto = (endoflist + 1) - MB_Visible;
        for (i = 0; i < MB_Visible - 1; i++)
          currentMain.Add(fillto++);
      }
    }






    /// <summary>
    /// Sets 9pt bold fonts, left-aligned placeholder values with the stake units suffix, and the
    /// MainStake entries 3 and 5. Image and function are reassigned only when the function differs.
    /// The font check reads only MB_N1, so MB_N3 is replaced only together with it.
    /// </summary>
    public void Set_SO_BigButtonsNE()
    {
      if (MB_N1.Font.Size != 9)
      {
        MB_N1.Font = new Font("Tahoma", 9, FontStyle.Bold);
        MB_N3.Font = new Font("Tahoma", 9, FontStyle.Bold);
      }


      // Station (N)
      MB_N1.Text = "99.9" + pm_interface.StakeObject.Stakeunitssuffix;
      MB_N1.ContentAlign = HorizontalAlignment.Left;
      if (MB_N1.ButtonFunction != (int)MainStake[3].Function)
      {
        MB_N1.SetImageAndFunction(MainStake[3].BitMap, (int)MainStake[3].Function);
      }

      MB_N3.Text = "99.9" + pm_interface.StakeObject.Stakeunitssuffix;
      MB_N3.ContentAlign = HorizontalAlignment.Left;
      if (MB_N3.ButtonFunction != (int)MainStake[5].Function)
      {
        MB_N3.SetImageAndFunction(MainStake[5].BitMap, (int)MainStake[5].Function);
      }


    }

    /// <summary>
    /// Same pattern as Set_SO_BigButtonsNE, but with MainStake entries 13 and 15, and MB_N1 shows
    /// "--".
    /// </summary>
    public void Set_SO_BigButtonsLRIO()
    {
      if (MB_N1.Font.Size != 9)
      {
        MB_N1.Font = new Font("Tahoma", 9, FontStyle.Bold);
        MB_N3.Font = new Font("Tahoma", 9, FontStyle.Bold);
      }


      // Station (N)
      MB_N1.Text = "--";
      MB_N1.ContentAlign = HorizontalAlignment.Left;
      if (MB_N1.ButtonFunction != (int)MainStake[13].Function)
      {
        MB_N1.SetImageAndFunction(MainStake[13].BitMap, (int)MainStake[13].Function);
      }

      MB_N3.Text = "99.9" + pm_interface.StakeObject.Stakeunitssuffix;
      MB_N3.ContentAlign = HorizontalAlignment.Left;
      if (MB_N3.ButtonFunction != (int)MainStake[15].Function)
      {
        MB_N3.SetImageAndFunction(MainStake[15].BitMap, (int)MainStake[15].Function);
      }

    }


    /// <summary>
    /// Switches to 5pt regular, centered labels taken from each button's function type.
    /// </summary>
    public void Set_SO_BigButtonsChooseMode()
    {
      if (MB_N1.Font.Size != 5)
      {
        MB_N1.Font = new Font("Tahoma", 5, FontStyle.Regular);
        MB_N3.Font = new Font("Tahoma", 5, FontStyle.Regular);
      }

      bool useStakeoutMenu = true;

      // Station (N)
      MB_N1.ContentAlign = HorizontalAlignment.Center;
      // Priority order: a present verify button uses entry 11. Otherwise an allowed and valid
      // feature stakeout uses entry 21 and removes the context menu. Otherwise entry 1 is used.
      if (pm_interface.StakeObject.PresentVerifyButton)
      {
        MB_N1.Text = GetTextFromMButtonType((M_buttonbarfunc)MainStake[11].Function);
        if (MB_N1.ButtonFunction != (int)MainStake[11].Function)
        {
          MB_N1.SetImageAndFunction(MainStake[11].BitMap, (int)MainStake[11].Function);
        }

      }
      else if (global.AllowFeatureStakeout && pm_interface.SOFeature_Valid())
      {
        MB_N1.Text = GetTextFromMButtonType((M_buttonbarfunc)MainStake[21].Function);
        if (MB_N1.ButtonFunction != (int)MainStake[21].Function)
        {
          MB_N1.SetImageAndFunction(MainStake[21].BitMap, (int)MainStake[21].Function);
        }
        useStakeoutMenu = false;

      }
      else
      {
        MB_N1.Text = GetTextFromMButtonType((M_buttonbarfunc)MainStake[1].Function);
        if (MB_N1.ButtonFunction != (int)MainStake[1].Function)
        {
          MB_N1.SetImageAndFunction(MainStake[1].BitMap, (int)MainStake[1].Function);
        }
      }

      // illogic option / for the "enable" time check doesn't matter, but does for less of these function remap
      if (useStakeoutMenu)
        MB_N1.ContextMenu = SMIMULT_STAKEPOINT_RightClick;
      else
        MB_N1.ContextMenu = null;

      // MB_N3 uses entry 2 when the feature stakeout is not valid, and entry 19 when it is. This
      // test ignores global.AllowFeatureStakeout.
      if (!pm_interface.SOFeature_Valid())
      {
        // Station (N)
        MB_N3.ContentAlign = HorizontalAlignment.Center;
        MB_N3.Text = GetTextFromMButtonType((M_buttonbarfunc)MainStake[2].Function);

        if (MB_N3.ButtonFunction != (int)MainStake[2].Function)
        {
          MB_N3.SetImageAndFunction(MainStake[2].BitMap, (int)MainStake[2].Function);
        }
      }
      else
      {
        // Station (N)
        MB_N3.ContentAlign = HorizontalAlignment.Center;
        MB_N3.Text = GetTextFromMButtonType((M_buttonbarfunc)MainStake[19].Function);

        if (MB_N3.ButtonFunction != (int)MainStake[19].Function)
        {
          MB_N3.SetImageAndFunction(MainStake[19].BitMap, (int)MainStake[19].Function);
        }
      }
    }
  }
}
