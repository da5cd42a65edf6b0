using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// A text box that pops up a keyboard titled poptitle when tapped (presetsfile names the
    /// keyboard's presets list); the text typed there replaces its own after OK. intaface tells
    /// the forms (TextBoxPoppedEvent, PoppedBoxEndedEvent) so that they make way for it.
    /// </summary>
    public class TextBoxPop : TextBox
    {
        public string poptitle = "";
        public string presetsfile = "";

        public TextBoxPop()
        {
        }

        public TextBoxPop(IContainer container)
        {
            container.Add(this);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ReadOnly || !Enabled) return;
            intaface iface = global.intface;
            if (iface != null) iface.SendTextBoxPopped(this);
            form_popkeyboard pop = global.PDA_popUseStandard ? new form_popkeyboardPDA(Text, presetsfile) : new form_popkeyboard(Text, presetsfile);
            pop.Text = poptitle;
            if (PasswordChar != '\0') pop.SetPasswordChar(PasswordChar);
            if (global.Show_Dialog(pop) == DialogResult.OK) Text = pop.backstring;
            pop.Dispose();
            if (iface != null) iface.SendPoppedBoxEnded(this);
        }
    }

    /// <summary>
    /// A number box that pops up the keypad of padtype titled poptitle when tapped; the number
    /// typed there replaces its own after OK. intaface tells the forms (NumBoxPoppedEvent,
    /// PoppedBoxEndedEvent) so that they make way for it.
    /// </summary>
    public class NumBoxPop : TextBox
    {
        public string poptitle = "";
        public Keypadtype padtype = Keypadtype.Numeric;

        public NumBoxPop()
        {
        }

        public NumBoxPop(IContainer container)
        {
            container.Add(this);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ReadOnly || !Enabled) return;
            intaface iface = global.intface;
            if (iface != null) iface.SendNumBoxPopped(this);
            form_keypad7 pad = new form_keypad7(poptitle, Text, padtype, false);
            if (global.Show_Dialog(pad) == DialogResult.OK) Text = pad.outputstring;
            pad.Dispose();
            if (iface != null) iface.SendPoppedBoxEnded(this);
        }
    }

    /// <summary>
    /// A button showing the image of the button icon store named by ImageName. PlainLook draws
    /// it flat, with no frame.
    /// </summary>
    public class pmBitButton : Button
    {
        string imagename = "";
        bool plainlook = true;

        public pmBitButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        public string ImageName
        {
            get { return imagename; }
            set
            {
                imagename = value;
                Image = messxparts.GetIcon(value);
            }
        }

        public bool PlainLook
        {
            get { return plainlook; }
            set
            {
                plainlook = value;
                FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }
    }

    /// <summary>
    /// A small double-buffered surface that its owner paints in Paint.
    /// </summary>
    public class mini_canvas : Panel
    {
        public mini_canvas()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }
    }
}
