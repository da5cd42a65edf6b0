using System;
using System.Windows.Forms;

namespace PenmapStart
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            MainForm form = new MainForm();
            // After five failed logins the constructor has closed, and so disposed, the form.
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
        }
    }
}
