/*
 * Shows a start panel of project actions; every button click goes to the base class's
 * ProcessButtonClick, and the designer gives each button its own ButtonFunction number (1 to 6).
 * In launchpad mode the About button is hidden and the Exit Penmap button is captioned
 * "LaunchPad". Clicking the logo more than six times reveals the hidden Exit button.
 */
using System;
using System.Text;
using System.Windows.Forms;
using PMWDwrap;
using Blasts;
using TagLib;
using penmapcore.net;
using penmapcore.net.survey;
using MaPolPoint = penmapcore.net.polypoint;
using PMcntrlsLib = DalroRo;
using GalneVex;

namespace galnevex
{
    public partial class Picker_Logo : Picker_BasicParent 
    {
        /// <summary>
        /// Counts logo clicks and is never reset, so once the Exit button appears it stays
        /// reachable.
        /// </summary>
        private int e2count = 0;
        private bool launchPad = false;


        public Picker_Logo(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef, bool launchpad)
            : base(Desthandler, topRef, bottomRef)
        {
            InitializeComponent();
            this.Text = "Picker_Logo";
            this.launchPad = launchpad;
            if (this.launchPad)
            {
                this.but_about.Visible = false;
                this.but_exitpenmap.Text = "LaunchPad";

            }
            this.but_exitpenmap.ClickSuppress =true;
            this.decal_logo.image = penmapcore.net.global.ButtonIconStore.GetImageFromNameIfAvailable("#D_LOGOBIG");
            // The version label is a localized prefix followed by the global version string.
            this.label_ver.Text = penmapcore.net.international.GetString("aa_Vercolon") + penmapcore.net.global.pmdnver;
        }

        /// <summary>
        /// Puts the "LaunchPad" caption back each time this hook runs, so launchpad mode keeps its
        /// caption; returns true in either mode.
        /// </summary>
        protected override bool AdditionalManualTranslation()
        {
            if (this.launchPad)
                this.but_exitpenmap.Text = "LaunchPad";
            return true;
        }

        
        private void but_main_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(sender, e);
        }

        private void label_ver_Click(object sender, EventArgs e)
        {

        }

        private void decal_logo_Click(object sender, EventArgs e)
        {
            // Clicks one to six do nothing; the seventh and any later click call Show.
            this.e2count++;
            if (this.e2count > 6)
            {
                but_exit2.Show();
            }
        }

    }
}
