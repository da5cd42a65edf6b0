using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// A text box of the forms. On the handheld a tap popped up a keyboard titled poptitle with
    /// the presets of presetsfile; on this screen the text is typed in place.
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
    }

    /// <summary>
    /// A number box of the forms. On the handheld a tap popped up the keypad of padtype titled
    /// poptitle; on this screen the number is typed in place.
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
