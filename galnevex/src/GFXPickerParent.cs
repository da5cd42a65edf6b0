/*
 * Provides a base modal picker panel whose buttons each carry a code. A button click turns that
 * code into a GFXPicker_EventArgs and passes it to the handlers of GFXPicker_Event. SetOneButton
 * stores the code in a button's ButtonFunction as an int, and ProcessButtonClick casts it back.
 * Present places the panel on the main panel and shows it in front.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GalsaNor;

namespace galnevex {
  public class GFXPickerParent : GalsaNor.SOL_ModalSelector {
    #region implementation
    public delegate void GFXPicker_EventHandler(object sender, GFXPicker_EventArgs e);
    private GFXPicker_EventHandler pickerHandler;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Add and remove are synchronized on the instance, so concurrent subscriptions don't lose
    /// handlers.
    /// </summary>
    public virtual event GFXPicker_EventHandler GFXPicker_Event {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { pickerHandler += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { pickerHandler -= value; }
    }
    #endregion

    public GFXPickerParent() {
      InitializeComponent();
    }
    /// <summary>
    /// The two references mark a vertical band that Present centers the panel in.
    /// </summary>
    public GFXPickerParent(GFXPicker_EventHandler Desthandler,int topRef,int bottomRef) {
      InitializeComponent();
      topref = topRef; bottomref = bottomRef;
      pickerHandler += new GFXPicker_EventHandler(Desthandler);
    }

    public virtual void Send_GFXPicker_Event(penmapcore.net.escodetype sel) {
      GFXPicker_EventArgs ea = new GFXPicker_EventArgs(sel);
      // With no subscribers, the selection is dropped without notice.
      if (pickerHandler != null) pickerHandler(this, ea);
    }

    public override void Present(SOL_MainPanel MainPanel, Control Creator) {
      // With topref 100, bottomref 400 and Height 198, Top is 100 + (300 - 198) / 2 = 151. A band
      // shorter than the panel can make Top negative, so it is clamped to 0.
      if ((topref >= 0) && (bottomref > topref)) {
        this.Top = topref + ((bottomref - topref - this.Height) / 2);
        if (this.Top < 0) this.Top = 0;
       }
      else
        this.Top = (MainPanel.Height - this.Height) / 2;
      this.Left = (MainPanel.Width - this.Width) / 2;
      MainPanel.Controls.Add(this);
      this.Show();
      this.BringToFront();
    }

    protected void SetOneButton(SOL_O_PlainButton btn,
      string Text,string iconame,
      penmapcore.net.escodetype gfx,bool enabled) {
      btn.Text = AATools.GetTrText(AATools.GetFullName(btn),Text);
      btn.ButtonFunction = (int)gfx;
      // An empty icon name leaves the button's current image unchanged.
      if(iconame!="") {
      btn.image=penmapcore.net.global.ButtonIconStore.GetImageFromNameIfAvailable(iconame);
      }
      btn.Enabled = enabled;
    }

    protected virtual void SetButtons(bool enabled) {}

    protected virtual void ProcessButtonClick(object sender, EventArgs e) {
      // Focus and capture failures are ignored so they never block raising the event.
      try {
        Control ctrl = (Control)sender;
        ctrl.Focus();
        this.Capture = true;
      } catch { }
      try {
        ROOT_Button btn = (ROOT_Button)sender;
        Send_GFXPicker_Event((penmapcore.net.escodetype)btn.ButtonFunction);
      } catch (Exception ex) {
        // Cast or handler errors are shown only when reporting is on; otherwise they are
        // swallowed.
        if (SOL_global.Reporting) {
          MessageBox.Show(AATools.GetTrText("_gl_Exception") + ex.Message);
        }
      }
    }

    /// <summary>
    /// Forwards to the virtual method so that a subclass override handles the click.
    /// </summary>
    private void Button_Click(object sender, EventArgs e) {
      this.ProcessButtonClick(sender, e);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.SuspendLayout();
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = Color.FromArgb(61, 61, 61);
      this.Name = "GFXPickerParent";
      this.Size = new Size(216, 198);
      this.ResumeLayout(false);
    }
  }

  #region eventargs
  public class GFXPicker_EventArgs : EventArgs {
    public penmapcore.net.escodetype gfxsel;
    public GFXPicker_EventArgs(penmapcore.net.escodetype sel) {
      gfxsel = sel;
    }
  }
  #endregion

}
