using System;

using System.Windows.Forms;
using System.Drawing;
using DalroRo;
using GalsaNor;
using penmapcore;

namespace galnevex
{
    partial class MainWindow
    {
        private void InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
          this.contextMenu1 = new System.Windows.Forms.ContextMenu();
          this.menuItem_end = new System.Windows.Forms.MenuItem();
          this.menuItem_min = new System.Windows.Forms.MenuItem();
          this.menuItem_sus = new System.Windows.Forms.MenuItem();
          this.menuItem_exitpart = new System.Windows.Forms.MenuItem();
          this.menuItem_fullexit = new System.Windows.Forms.MenuItem();
          this.menuItem9 = new System.Windows.Forms.MenuItem();
          this.testmenu_Plain = new System.Windows.Forms.MenuItem();
          this.testmenu_sculpt = new System.Windows.Forms.MenuItem();
          this.testmenu_boldsculpt = new System.Windows.Forms.MenuItem();
          this.testmenu_Contour = new System.Windows.Forms.MenuItem();
          this.testmenu_boldcontoured = new System.Windows.Forms.MenuItem();
          this.menuItem8 = new System.Windows.Forms.MenuItem();
          this.menuItem_dilution = new System.Windows.Forms.MenuItem();
          this.testmenuD0 = new System.Windows.Forms.MenuItem();
          this.testmenuD1 = new System.Windows.Forms.MenuItem();
          this.testmenuD2 = new System.Windows.Forms.MenuItem();
          this.testmenuD3 = new System.Windows.Forms.MenuItem();
          this.testmenuD5 = new System.Windows.Forms.MenuItem();
          this.testmenuD10 = new System.Windows.Forms.MenuItem();
          this.testmenuD20 = new System.Windows.Forms.MenuItem();
          this.testmenuD40 = new System.Windows.Forms.MenuItem();
          this.testmenuDopaque = new System.Windows.Forms.MenuItem();
          this.menuItem4 = new System.Windows.Forms.MenuItem();
          this.testmenu_scrollmanual = new System.Windows.Forms.MenuItem();
          this.menuItem_dragfullB = new System.Windows.Forms.MenuItem();
          this.menuItem_dragpartB = new System.Windows.Forms.MenuItem();
          this.menuItem13 = new System.Windows.Forms.MenuItem();
          this.menuItem_undotoggle = new System.Windows.Forms.MenuItem();
          this.menuItem1 = new System.Windows.Forms.MenuItem();
          this.menuItem_5s = new System.Windows.Forms.MenuItem();
          this.menuItem_15s = new System.Windows.Forms.MenuItem();
          this.menuItem_30s = new System.Windows.Forms.MenuItem();
          this.menuItem_60s = new System.Windows.Forms.MenuItem();
          this.menuItem_3m = new System.Windows.Forms.MenuItem();
          this.menuItem2 = new System.Windows.Forms.MenuItem();
          this.menuItem_stripsquash = new System.Windows.Forms.MenuItem();
          this.menuItem_stripgap = new System.Windows.Forms.MenuItem();
          this.menuItem_stripblank = new System.Windows.Forms.MenuItem();
          this.menuItem6 = new System.Windows.Forms.MenuItem();
          this.menuItem_cnrepeaton = new System.Windows.Forms.MenuItem();
          this.menuItem_cnrepeatoff = new System.Windows.Forms.MenuItem();
          this.menuItem12 = new System.Windows.Forms.MenuItem();
          this.menuItem_spx = new System.Windows.Forms.MenuItem();
          this.menuItemPS = new System.Windows.Forms.MenuItem();
          this.TopStrip_battery = new System.Windows.Forms.PictureBox();
          this.TopStrip_VRS = new System.Windows.Forms.PictureBox();
          this.CanvasPanel = new SOL_MainPanel(this.components);
          this.MB_N7 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_N6 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_N5 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_N4 = new GalsaNor.DALNEDOR_RectButton();
          this.BN_Stakeout = new GalsaNor.DALNEDOR_RectButton();
          this.BO_Stakeout = new GalsaNor.DALNEDOR_ODbutton();
          this.MB_N3 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_N2 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_N1 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_PROGRESS = new GalsaNor.DALNEDOR_RectButton();
          this.MB_CANCEL = new GalsaNor.DALNEDOR_RectButton();
          this.MB_OK = new GalsaNor.DALNEDOR_RectButton();
          this.UR_REDO = new GalsaNor.DALNEDOR_RectButton();
          this.UR_UNDO = new GalsaNor.DALNEDOR_RectButton();
          this.ESCODE4 = new GalsaNor.DALNEDOR_RectButton();
          this.ESCODE3 = new GalsaNor.DALNEDOR_RectButton();
          this.ESCODE2 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_6 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_5 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_4 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_3 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_2 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_1 = new GalsaNor.DALNEDOR_RectButton();
          this.TB_7 = new GalsaNor.DALNEDOR_RectButton();
          this.TB_6 = new GalsaNor.DALNEDOR_RectButton();
          this.TB_5 = new GalsaNor.DALNEDOR_RectButton();
          this.TB_4 = new GalsaNor.DALNEDOR_RectButton();
          this.TB_3 = new GalsaNor.DALNEDOR_RectButton();
          this.TB_2 = new GalsaNor.DALNEDOR_RectButton();
          this.TB_1 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_7 = new GalsaNor.DALNEDOR_RectButton();
          this.MB_8 = new GalsaNor.DALNEDOR_RectButton();
          this.ESCODE0 = new GalsaNor.DALNEDOR_RectButton();
          this.ButtonCodeGFX = new GalsaNor.DALNEDOR_RectButton();
          this.ButtonCodeEnd = new GalsaNor.DALNEDOR_RectButton();
          this.ButtonCodeGIS = new GalsaNor.DALNEDOR_RectButton();
          this.BN_T_SELECT = new GalsaNor.DALNEDOR_RectButtonTwoLine();
          this.BI_T_CANCEL = new GalsaNor.DALNEDOR_RectButton();
          this.BI_T_OK = new GalsaNor.DALNEDOR_RectButton();
          this.ESCODE1 = new GalsaNor.DALNEDOR_RectButton();
          this.DC_Zin = new GalsaNor.DALNEDOR_RectButton();
          this.DC_Zin2 = new GalsaNor.DALNEDOR_RectButton();
          this.DC_Zout = new GalsaNor.DALNEDOR_RectButton();
          this.DC_Zout2 = new GalsaNor.DALNEDOR_RectButton();
          this.ButtonPointCode = new GalsaNor.DALNEDOR_RectButton();
          this.ButtonPointNumber = new GalsaNor.DALNEDOR_RectButton();
          this.panel_exit = new System.Windows.Forms.Panel();
          this.label_exit = new System.Windows.Forms.Label();
          this.TopStrip_Logo = new System.Windows.Forms.PictureBox();
          this.TopStrip_2D3D = new System.Windows.Forms.PictureBox();
          this.clicklabel_quality = new ClickLabel();
          this.clicklabel_antht = new ClickLabel();
          this.PNStrip = new System.Windows.Forms.Panel();
          this.PNStrip_Comment = new GalsaNor.SOL_O_PlainButton();
          this.PNStrip_Number = new ClickLabel();
          this.PNStrip_Logo = new System.Windows.Forms.PictureBox();
          this.TopStrip = new System.Windows.Forms.Panel();
          this.TopStrip_AntHticon = new System.Windows.Forms.PictureBox();
          this.TopStrip_RMSicon = new System.Windows.Forms.PictureBox();
          this.pictureBox_L = new System.Windows.Forms.PictureBox();
          this.pictureBox_R = new System.Windows.Forms.PictureBox();
          this.message_label = new AALabel(this.components);
          this.CanvasPanel.SuspendLayout();
          this.panel_exit.SuspendLayout();
          this.PNStrip.SuspendLayout();
          this.TopStrip.SuspendLayout();
          this.SuspendLayout();
          // 
          // contextMenu1
          // 
          this.contextMenu1.MenuItems.Add(this.menuItem_end);
          this.contextMenu1.MenuItems.Add(this.menuItem9);
          this.contextMenu1.MenuItems.Add(this.menuItem4);
          this.contextMenu1.MenuItems.Add(this.menuItem1);
          this.contextMenu1.MenuItems.Add(this.menuItem2);
          this.contextMenu1.MenuItems.Add(this.menuItem6);
          this.contextMenu1.MenuItems.Add(this.menuItem12);
          this.contextMenu1.MenuItems.Add(this.menuItem_spx);
          this.contextMenu1.MenuItems.Add(this.menuItemPS);
          // 
          // menuItem_end
          // 
          this.menuItem_end.MenuItems.Add(this.menuItem_min);
          this.menuItem_end.MenuItems.Add(this.menuItem_sus);
          this.menuItem_end.MenuItems.Add(this.menuItem_exitpart);
          this.menuItem_end.MenuItems.Add(this.menuItem_fullexit);
          this.menuItem_end.Text = "End session";
          // 
          // menuItem_min
          // 
          this.menuItem_min.Text = "Minimise";
          this.menuItem_min.Click += new System.EventHandler(this.menuItem_min_Click);
          // 
          // menuItem_sus
          // 
          this.menuItem_sus.Text = "Suspend";
          this.menuItem_sus.Click += new System.EventHandler(this.menuItem_sus_Click);
          // 
          // menuItem_exitpart
          // 
          this.menuItem_exitpart.Text = "Exit";
          this.menuItem_exitpart.Click += new System.EventHandler(this.menuItem_exitpart_Click);
          // 
          // menuItem_fullexit
          // 
          this.menuItem_fullexit.Text = "Full exit";
          this.menuItem_fullexit.Click += new System.EventHandler(this.menuItem_fullexit_Click);
          // 
          // menuItem9
          // 
          this.menuItem9.MenuItems.Add(this.testmenu_Plain);
          this.menuItem9.MenuItems.Add(this.testmenu_sculpt);
          this.menuItem9.MenuItems.Add(this.testmenu_boldsculpt);
          this.menuItem9.MenuItems.Add(this.testmenu_Contour);
          this.menuItem9.MenuItems.Add(this.testmenu_boldcontoured);
          this.menuItem9.MenuItems.Add(this.menuItem8);
          this.menuItem9.MenuItems.Add(this.menuItem_dilution);
          this.menuItem9.Text = "Style";
          // 
          // testmenu_Plain
          // 
          this.testmenu_Plain.Text = "Plain";
          this.testmenu_Plain.Click += new System.EventHandler(this.testmenu_Plain_Click);
          // 
          // testmenu_sculpt
          // 
          this.testmenu_sculpt.Text = "Sculpted";
          this.testmenu_sculpt.Click += new System.EventHandler(this.testmenu_sculpt_Click);
          // 
          // testmenu_boldsculpt
          // 
          this.testmenu_boldsculpt.Text = "Bold sculpted";
          this.testmenu_boldsculpt.Click += new System.EventHandler(this.testmenu_boldsculpt_Click);
          // 
          // testmenu_Contour
          // 
          this.testmenu_Contour.Text = "Contoured";
          this.testmenu_Contour.Click += new System.EventHandler(this.testmenu_Contour_Click);
          // 
          // testmenu_boldcontoured
          // 
          this.testmenu_boldcontoured.Text = "Bold contoured";
          this.testmenu_boldcontoured.Click += new System.EventHandler(this.testmenu_boldcontoured_Click);
          // 
          // menuItem8
          // 
          this.menuItem8.Text = "-";
          // 
          // menuItem_dilution
          // 
          this.menuItem_dilution.MenuItems.Add(this.testmenuD0);
          this.menuItem_dilution.MenuItems.Add(this.testmenuD1);
          this.menuItem_dilution.MenuItems.Add(this.testmenuD2);
          this.menuItem_dilution.MenuItems.Add(this.testmenuD3);
          this.menuItem_dilution.MenuItems.Add(this.testmenuD5);
          this.menuItem_dilution.MenuItems.Add(this.testmenuD10);
          this.menuItem_dilution.MenuItems.Add(this.testmenuD20);
          this.menuItem_dilution.MenuItems.Add(this.testmenuD40);
          this.menuItem_dilution.MenuItems.Add(this.testmenuDopaque);
          this.menuItem_dilution.Text = "Dilution";
          // 
          // testmenuD0
          // 
          this.testmenuD0.Text = "0";
          this.testmenuD0.Click += new System.EventHandler(this.testmenuD0_Click);
          // 
          // testmenuD1
          // 
          this.testmenuD1.Text = "1";
          this.testmenuD1.Click += new System.EventHandler(this.testmenuD1_Click);
          // 
          // testmenuD2
          // 
          this.testmenuD2.Text = "2";
          this.testmenuD2.Click += new System.EventHandler(this.testmenuD2_Click);
          // 
          // testmenuD3
          // 
          this.testmenuD3.Text = "3";
          this.testmenuD3.Click += new System.EventHandler(this.testmenuD3_Click);
          // 
          // testmenuD5
          // 
          this.testmenuD5.Text = "5";
          this.testmenuD5.Click += new System.EventHandler(this.testmenuD5_Click);
          // 
          // testmenuD10
          // 
          this.testmenuD10.Text = "10";
          this.testmenuD10.Click += new System.EventHandler(this.testmenuD10_Click);
          // 
          // testmenuD20
          // 
          this.testmenuD20.Text = "20";
          this.testmenuD20.Click += new System.EventHandler(this.testmenuD20_Click);
          // 
          // testmenuD40
          // 
          this.testmenuD40.Text = "40";
          this.testmenuD40.Click += new System.EventHandler(this.testmenuD40_Click);
          // 
          // testmenuDopaque
          // 
          this.testmenuDopaque.Text = "Opaque";
          this.testmenuDopaque.Click += new System.EventHandler(this.testmenuDopaque_Click);
          // 
          // menuItem4
          // 
          this.menuItem4.MenuItems.Add(this.testmenu_scrollmanual);
          this.menuItem4.MenuItems.Add(this.menuItem_dragfullB);
          this.menuItem4.MenuItems.Add(this.menuItem_dragpartB);
          this.menuItem4.MenuItems.Add(this.menuItem13);
          this.menuItem4.MenuItems.Add(this.menuItem_undotoggle);
          this.menuItem4.Text = "Buttons";
          // 
          // testmenu_scrollmanual
          // 
          this.testmenu_scrollmanual.Text = "Back / More";
          this.testmenu_scrollmanual.Click += new System.EventHandler(this.testmenu_scrollmanual_Click);
          // 
          // menuItem_dragfullB
          // 
          this.menuItem_dragfullB.Text = "Drag Full";
          this.menuItem_dragfullB.Click += new System.EventHandler(this.menuItem_dragfullB_Click);
          // 
          // menuItem_dragpartB
          // 
          this.menuItem_dragpartB.Text = "Drag Part";
          this.menuItem_dragpartB.Click += new System.EventHandler(this.menuItem_dragpartB_Click);
          // 
          // menuItem13
          // 
          this.menuItem13.Text = "-";
          // 
          // menuItem_undotoggle
          // 
          this.menuItem_undotoggle.Text = "Undo Toggle";
          this.menuItem_undotoggle.Click += new System.EventHandler(this.menuItem_undotoggle_Click);

          // 
          // menuItem1
          // 
          this.menuItem1.MenuItems.Add(this.menuItem_5s);
          this.menuItem1.MenuItems.Add(this.menuItem_15s);
          this.menuItem1.MenuItems.Add(this.menuItem_30s);
          this.menuItem1.MenuItems.Add(this.menuItem_60s);
          this.menuItem1.MenuItems.Add(this.menuItem_3m);
          this.menuItem1.Text = "Capture";
          // 
          // menuItem_5s
          // 
          this.menuItem_5s.Text = "5 seconds";
          this.menuItem_5s.Click += new System.EventHandler(this.menuItem_5s_Click);
          // 
          // menuItem_15s
          // 
          this.menuItem_15s.Text = "15 seconds";
          this.menuItem_15s.Click += new System.EventHandler(this.menuItem_15s_Click);
          // 
          // menuItem_30s
          // 
          this.menuItem_30s.Text = "30 seconds";
          this.menuItem_30s.Click += new System.EventHandler(this.menuItem_30s_Click);
          // 
          // menuItem_60s
          // 
          this.menuItem_60s.Text = "60 seconds";
          this.menuItem_60s.Click += new System.EventHandler(this.menuItem_60s_Click);
          // 
          // menuItem_3m
          // 
          this.menuItem_3m.Text = "3 minutes";
          this.menuItem_3m.Click += new System.EventHandler(this.menuItem_3m_Click);
          // 
          // menuItem2
          // 
          this.menuItem2.MenuItems.Add(this.menuItem_stripsquash);
          this.menuItem2.MenuItems.Add(this.menuItem_stripgap);
          this.menuItem2.MenuItems.Add(this.menuItem_stripblank);
          this.menuItem2.Text = "Strips";
          // 
          // menuItem_stripsquash
          // 
          this.menuItem_stripsquash.Text = "Squash";
          this.menuItem_stripsquash.Click += new System.EventHandler(this.menuItem_stripsquash_Click);
          // 
          // menuItem_stripgap
          // 
          this.menuItem_stripgap.Text = "Gaps";
          this.menuItem_stripgap.Click += new System.EventHandler(this.menuItem_stripgap_Click);
          // 
          // menuItem_stripblank
          // 
          this.menuItem_stripblank.Text = "Blanks";
          this.menuItem_stripblank.Click += new System.EventHandler(this.menuItem_stripblank_Click);
          // 
          // menuItem6
          // 
          this.menuItem6.MenuItems.Add(this.menuItem_cnrepeaton);
          this.menuItem6.MenuItems.Add(this.menuItem_cnrepeatoff);
          this.menuItem6.Text = "Constr. repeat";
          // 
          // menuItem_cnrepeaton
          // 
          this.menuItem_cnrepeaton.Text = "On";
          this.menuItem_cnrepeaton.Click += new System.EventHandler(this.menuItem_cnrepeaton_Click);
          // 
          // menuItem_cnrepeatoff
          // 
          this.menuItem_cnrepeatoff.Text = "Off";
          this.menuItem_cnrepeatoff.Click += new System.EventHandler(this.menuItem_cnrepeatoff_Click);
          // 
          // menuItem12
          // 
          this.menuItem12.Text = "Generate";
          this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
          // 
          // menuItem_spx
          // 
          this.menuItem_spx.Text = "SPX";
          this.menuItem_spx.Click += new System.EventHandler(this.menuItem_spx_Click);
          // 
          // menuItemPS
          // 
          this.menuItemPS.Text = "Polar Sim";
          this.menuItemPS.Click += new System.EventHandler(this.menuItemPS_Click);

          // 
          // TopStrip_battery
          // 
          this.TopStrip_battery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.TopStrip_battery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
          this.TopStrip_battery.Location = new System.Drawing.Point(194, 0);
          this.TopStrip_battery.Name = "TopStrip_battery";
          this.TopStrip_battery.Size = new System.Drawing.Size(46, 24);
          this.TopStrip_battery.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.TopStrip_battery.Click += new System.EventHandler(this.TopStrip_battery_Click);
          this.TopStrip_battery.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.TopStrip_battery.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // TopStrip_VRS
          // 
          this.TopStrip_VRS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
          this.TopStrip_VRS.Location = new System.Drawing.Point(0, 0);
          this.TopStrip_VRS.Name = "TopStrip_VRS";
          this.TopStrip_VRS.Size = new System.Drawing.Size(24, 24);
          this.TopStrip_VRS.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.TopStrip_VRS.Click += new System.EventHandler(this.TopStrip_VRS_Click);
          this.TopStrip_VRS.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.TopStrip_VRS.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // CanvasPanel
          // 
          this.CanvasPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                      | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.CanvasPanel.Controls.Add(this.MB_N7);
          this.CanvasPanel.Controls.Add(this.MB_N6);
          this.CanvasPanel.Controls.Add(this.MB_N5);
          this.CanvasPanel.Controls.Add(this.MB_N4);
          this.CanvasPanel.Controls.Add(this.BN_Stakeout);
          this.CanvasPanel.Controls.Add(this.BO_Stakeout);
          this.CanvasPanel.Controls.Add(this.MB_N3);
          this.CanvasPanel.Controls.Add(this.MB_N2);
          this.CanvasPanel.Controls.Add(this.MB_N1);
          this.CanvasPanel.Controls.Add(this.MB_PROGRESS);
          this.CanvasPanel.Controls.Add(this.MB_CANCEL);
          this.CanvasPanel.Controls.Add(this.MB_OK);
          this.CanvasPanel.Controls.Add(this.UR_REDO);
          this.CanvasPanel.Controls.Add(this.UR_UNDO);
          this.CanvasPanel.Controls.Add(this.ESCODE4);
          this.CanvasPanel.Controls.Add(this.ESCODE3);
          this.CanvasPanel.Controls.Add(this.ESCODE2);
          this.CanvasPanel.Controls.Add(this.MB_6);
          this.CanvasPanel.Controls.Add(this.MB_5);
          this.CanvasPanel.Controls.Add(this.MB_4);
          this.CanvasPanel.Controls.Add(this.MB_3);
          this.CanvasPanel.Controls.Add(this.MB_2);
          this.CanvasPanel.Controls.Add(this.MB_1);
          this.CanvasPanel.Controls.Add(this.TB_7);
          this.CanvasPanel.Controls.Add(this.TB_6);
          this.CanvasPanel.Controls.Add(this.TB_5);
          this.CanvasPanel.Controls.Add(this.TB_4);
          this.CanvasPanel.Controls.Add(this.TB_3);
          this.CanvasPanel.Controls.Add(this.TB_2);
          this.CanvasPanel.Controls.Add(this.TB_1);
          this.CanvasPanel.Controls.Add(this.MB_7);
          this.CanvasPanel.Controls.Add(this.MB_8);
          this.CanvasPanel.Controls.Add(this.ESCODE0);
          this.CanvasPanel.Controls.Add(this.ButtonCodeGFX);
          this.CanvasPanel.Controls.Add(this.ButtonCodeEnd);
          this.CanvasPanel.Controls.Add(this.ButtonCodeGIS);
          this.CanvasPanel.Controls.Add(this.BN_T_SELECT);
          this.CanvasPanel.Controls.Add(this.BI_T_CANCEL);
          this.CanvasPanel.Controls.Add(this.BI_T_OK);
          this.CanvasPanel.Controls.Add(this.ESCODE1);
          this.CanvasPanel.Controls.Add(this.DC_Zin);
          this.CanvasPanel.Controls.Add(this.DC_Zin2);
          this.CanvasPanel.Controls.Add(this.DC_Zout);
          this.CanvasPanel.Controls.Add(this.DC_Zout2);
          this.CanvasPanel.Controls.Add(this.ButtonPointCode);
          this.CanvasPanel.Controls.Add(this.ButtonPointNumber);
          this.CanvasPanel.Controls.Add(this.panel_exit);
          this.CanvasPanel.Location = new System.Drawing.Point(0, 24);
          this.CanvasPanel.Name = "CanvasPanel";
          this.CanvasPanel.Size = new System.Drawing.Size(240, 296);
          this.CanvasPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CanvasPanel_MouseMove);
          this.CanvasPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CanvasPanel_MouseDown);
          this.CanvasPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CanvasPanel_MouseUp);
                    // 
          // MB_N7
          // 
          this.MB_N7.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.MB_N7.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N7.Edges_Horiz = true;
          this.MB_N7.Edges_Vert = true;
          this.MB_N7.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_N7.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N7.Location = new System.Drawing.Point(192, 252);
          this.MB_N7.Name = "MB_N7";
          this.MB_N7.RespondGroupChange = true;
          this.MB_N7.Size = new System.Drawing.Size(48, 44);
          this.MB_N7.TabIndex = 48;
          this.MB_N7.UseBuffer = false;
          this.MB_N7.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_N7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_N7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_N6
          // 
          this.MB_N6.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.MB_N6.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N6.Edges_Horiz = true;
          this.MB_N6.Edges_Vert = true;
          this.MB_N6.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_N6.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N6.Location = new System.Drawing.Point(144, 252);
          this.MB_N6.Name = "MB_N6";
          this.MB_N6.RespondGroupChange = true;
          this.MB_N6.Size = new System.Drawing.Size(48, 44);
          this.MB_N6.TabIndex = 47;
          this.MB_N6.UseBuffer = false;
          this.MB_N6.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_N6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_N6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_N5
          // 
          this.MB_N5.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.MB_N5.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N5.Edges_Horiz = true;
          this.MB_N5.Edges_Vert = true;
          this.MB_N5.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_N5.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N5.Location = new System.Drawing.Point(48, 252);
          this.MB_N5.Name = "MB_N5";
          this.MB_N5.RespondGroupChange = true;
          this.MB_N5.Size = new System.Drawing.Size(48, 44);
          this.MB_N5.TabIndex = 46;
          this.MB_N5.UseBuffer = false;
          this.MB_N5.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_N5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_N5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_N4
          // 
          this.MB_N4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.MB_N4.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N4.Edges_Horiz = true;
          this.MB_N4.Edges_Vert = true;
          this.MB_N4.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_N4.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N4.Location = new System.Drawing.Point(0, 252);
          this.MB_N4.Name = "MB_N4";
          this.MB_N4.RespondGroupChange = true;
          this.MB_N4.Size = new System.Drawing.Size(48, 44);
          this.MB_N4.TabIndex = 45;
          this.MB_N4.UseBuffer = false;
          this.MB_N4.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_N4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_N4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // BN_Stakeout
          // 
          this.BN_Stakeout.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.BN_Stakeout.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BN_Stakeout.Edges_Horiz = true;
          this.BN_Stakeout.Edges_Vert = true;
          this.BN_Stakeout.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.BN_Stakeout.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BN_Stakeout.Location = new System.Drawing.Point(30, 0);
          this.BN_Stakeout.Name = "BN_Stakeout";
          this.BN_Stakeout.RespondGroupChange = true;
          this.BN_Stakeout.Size = new System.Drawing.Size(90, 32);
          this.BN_Stakeout.TabIndex = 44;
          this.BN_Stakeout.UseBuffer = false;
          this.BN_Stakeout.Click += new System.EventHandler(this.BN_Stakeout_Click);
          // 
          // BO_Stakeout
          // 
          this.BO_Stakeout.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.BO_Stakeout.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BO_Stakeout.Edges_Horiz = true;
          this.BO_Stakeout.Edges_Vert = true;
          this.BO_Stakeout.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.BO_Stakeout.ForeColor = System.Drawing.Color.Black;
          this.BO_Stakeout.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BO_Stakeout.Location = new System.Drawing.Point(120, 0);
          this.BO_Stakeout.Name = "BO_Stakeout";
          this.BO_Stakeout.Size = new System.Drawing.Size(90, 32);
          this.BO_Stakeout.TabIndex = 42;
          this.BO_Stakeout.Click += new System.EventHandler(this.BO_Stakeout_Click);
          // 
          // MB_N3
          // 
          this.MB_N3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.MB_N3.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N3.Edges_Horiz = true;
          this.MB_N3.Edges_Vert = true;
          this.MB_N3.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_N3.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N3.Location = new System.Drawing.Point(144, 252);
          this.MB_N3.Name = "MB_N3";
          this.MB_N3.RespondGroupChange = true;
          this.MB_N3.Size = new System.Drawing.Size(96, 44);
          this.MB_N3.TabIndex = 40;
          this.MB_N3.UseBuffer = false;
          this.MB_N3.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_N3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_N3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_N2
          // 
          this.MB_N2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.MB_N2.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N2.Edges_Horiz = true;
          this.MB_N2.Edges_Vert = true;
          this.MB_N2.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_N2.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N2.Location = new System.Drawing.Point(96, 252);
          this.MB_N2.Name = "MB_N2";
          this.MB_N2.RespondGroupChange = true;
          this.MB_N2.Size = new System.Drawing.Size(48, 44);
          this.MB_N2.TabIndex = 39;
          this.MB_N2.UseBuffer = false;
          this.MB_N2.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_N2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_N2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_N1
          // 
          this.MB_N1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.MB_N1.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N1.Edges_Horiz = true;
          this.MB_N1.Edges_Vert = true;
          this.MB_N1.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_N1.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_N1.Location = new System.Drawing.Point(0, 252);
          this.MB_N1.Name = "MB_N1";
          this.MB_N1.RespondGroupChange = true;
          this.MB_N1.Size = new System.Drawing.Size(96, 44);
          this.MB_N1.TabIndex = 38;
          this.MB_N1.UseBuffer = false;
          this.MB_N1.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_N1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_N1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_PROGRESS
          // 
          this.MB_PROGRESS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.MB_PROGRESS.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_PROGRESS.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
          this.MB_PROGRESS.Edges_Horiz = true;
          this.MB_PROGRESS.Edges_Vert = true;
          this.MB_PROGRESS.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_PROGRESS.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_PROGRESS.Location = new System.Drawing.Point(0, 218);
          this.MB_PROGRESS.Name = "MB_PROGRESS";
          this.MB_PROGRESS.RespondGroupChange = true;
          this.MB_PROGRESS.Size = new System.Drawing.Size(120, 28);
          this.MB_PROGRESS.TabIndex = 36;
          this.MB_PROGRESS.Text = "99";
          this.MB_PROGRESS.UseBuffer = false;
          // 
          // MB_CANCEL
          // 
          this.MB_CANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.MB_CANCEL.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_CANCEL.Edges_Horiz = true;
          this.MB_CANCEL.Edges_Vert = true;
          this.MB_CANCEL.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_CANCEL.Location = new System.Drawing.Point(200, 212);
          this.MB_CANCEL.Name = "MB_CANCEL";
          this.MB_CANCEL.RespondGroupChange = true;
          this.MB_CANCEL.Size = new System.Drawing.Size(40, 40);
          this.MB_CANCEL.TabIndex = 35;
          this.MB_CANCEL.UseBuffer = false;
          this.MB_CANCEL.Click += new System.EventHandler(this.EpochButton_Click);
          // 
          // MB_OK
          // 
          this.MB_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.MB_OK.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_OK.ButtonID = 1;
          this.MB_OK.Edges_Horiz = true;
          this.MB_OK.Edges_Vert = true;
          this.MB_OK.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_OK.Location = new System.Drawing.Point(160, 212);
          this.MB_OK.Name = "MB_OK";
          this.MB_OK.RespondGroupChange = true;
          this.MB_OK.Size = new System.Drawing.Size(40, 40);
          this.MB_OK.TabIndex = 34;
          this.MB_OK.UseBuffer = false;
          this.MB_OK.Click += new System.EventHandler(this.EpochButton_Click);
          // 
          // UR_REDO
          // 
          this.UR_REDO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.UR_REDO.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.UR_REDO.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.UR_REDO.Edges_Horiz = true;
          this.UR_REDO.Edges_Vert = true;
          this.UR_REDO.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.UR_REDO.ForeColor = System.Drawing.Color.Black;
          this.UR_REDO.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.UR_REDO.Location = new System.Drawing.Point(200, 32);
          this.UR_REDO.Name = "UR_REDO";
          this.UR_REDO.RespondGroupChange = true;
          this.UR_REDO.Size = new System.Drawing.Size(40, 32);
          this.UR_REDO.TabIndex = 32;
          this.UR_REDO.UseBuffer = false;
          this.UR_REDO.Click += new System.EventHandler(this.UR_REDO_Click);
          // 
          // UR_UNDO
          // 
          this.UR_UNDO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.UR_UNDO.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.UR_UNDO.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.UR_UNDO.Edges_Horiz = true;
          this.UR_UNDO.Edges_Vert = true;
          this.UR_UNDO.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.UR_UNDO.ForeColor = System.Drawing.Color.Black;
          this.UR_UNDO.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.UR_UNDO.Location = new System.Drawing.Point(160, 32);
          this.UR_UNDO.Name = "UR_UNDO";
          this.UR_UNDO.RespondGroupChange = true;
          this.UR_UNDO.Size = new System.Drawing.Size(40, 32);
          this.UR_UNDO.TabIndex = 31;
          this.UR_UNDO.UseBuffer = false;
          this.UR_UNDO.Click += new System.EventHandler(this.UR_UNDO_Click);
          // 
          // ESCODE4
          // 
          this.ESCODE4.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE4.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.ESCODE4.Edges_Horiz = true;
          this.ESCODE4.Edges_Vert = true;
          this.ESCODE4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ESCODE4.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE4.Location = new System.Drawing.Point(0, 128);
          this.ESCODE4.Name = "ESCODE4";
          this.ESCODE4.RespondGroupChange = true;
          this.ESCODE4.Size = new System.Drawing.Size(64, 32);
          this.ESCODE4.TabIndex = 30;
          this.ESCODE4.UseBuffer = false;
          this.ESCODE4.Click += new System.EventHandler(this.ESCODE4_Click);
          // 
          // ESCODE3
          // 
          this.ESCODE3.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE3.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.ESCODE3.Edges_Horiz = true;
          this.ESCODE3.Edges_Vert = true;
          this.ESCODE3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ESCODE3.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE3.Location = new System.Drawing.Point(0, 96);
          this.ESCODE3.Name = "ESCODE3";
          this.ESCODE3.RespondGroupChange = true;
          this.ESCODE3.Size = new System.Drawing.Size(64, 32);
          this.ESCODE3.TabIndex = 29;
          this.ESCODE3.UseBuffer = false;
          this.ESCODE3.Click += new System.EventHandler(this.ESCODE3_Click);
          // 
          // ESCODE2
          // 
          this.ESCODE2.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE2.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.ESCODE2.Edges_Horiz = true;
          this.ESCODE2.Edges_Vert = true;
          this.ESCODE2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ESCODE2.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE2.Location = new System.Drawing.Point(0, 64);
          this.ESCODE2.Name = "ESCODE2";
          this.ESCODE2.RespondGroupChange = true;
          this.ESCODE2.Size = new System.Drawing.Size(64, 32);
          this.ESCODE2.TabIndex = 28;
          this.ESCODE2.UseBuffer = false;
          this.ESCODE2.Click += new System.EventHandler(this.ESCODE2_Click);
          // 
          // MB_6
          // 
          this.MB_6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.MB_6.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_6.Edges_Horiz = true;
          this.MB_6.Edges_Vert = true;
          this.MB_6.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_6.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_6.Location = new System.Drawing.Point(200, 252);
          this.MB_6.Name = "MB_6";
          this.MB_6.RespondGroupChange = true;
          this.MB_6.Size = new System.Drawing.Size(40, 44);
          this.MB_6.TabIndex = 5;
          this.MB_6.UseBuffer = false;
          this.MB_6.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_5
          // 
          this.MB_5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.MB_5.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_5.Edges_Horiz = true;
          this.MB_5.Edges_Vert = true;
          this.MB_5.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_5.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_5.Location = new System.Drawing.Point(160, 252);
          this.MB_5.Name = "MB_5";
          this.MB_5.RespondGroupChange = true;
          this.MB_5.Size = new System.Drawing.Size(40, 44);
          this.MB_5.TabIndex = 4;
          this.MB_5.UseBuffer = false;
          this.MB_5.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_4
          // 
          this.MB_4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.MB_4.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_4.Edges_Horiz = true;
          this.MB_4.Edges_Vert = true;
          this.MB_4.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_4.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_4.Location = new System.Drawing.Point(120, 252);
          this.MB_4.Name = "MB_4";
          this.MB_4.RespondGroupChange = true;
          this.MB_4.Size = new System.Drawing.Size(40, 44);
          this.MB_4.TabIndex = 3;
          this.MB_4.UseBuffer = false;
          this.MB_4.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_3
          // 
          this.MB_3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.MB_3.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_3.Edges_Horiz = true;
          this.MB_3.Edges_Vert = true;
          this.MB_3.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_3.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_3.Location = new System.Drawing.Point(80, 252);
          this.MB_3.Name = "MB_3";
          this.MB_3.RespondGroupChange = true;
          this.MB_3.Size = new System.Drawing.Size(40, 44);
          this.MB_3.TabIndex = 2;
          this.MB_3.UseBuffer = false;
          this.MB_3.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_2
          // 
          this.MB_2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.MB_2.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_2.Edges_Horiz = true;
          this.MB_2.Edges_Vert = true;
          this.MB_2.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_2.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_2.Location = new System.Drawing.Point(40, 252);
          this.MB_2.Name = "MB_2";
          this.MB_2.RespondGroupChange = true;
          this.MB_2.Size = new System.Drawing.Size(40, 44);
          this.MB_2.TabIndex = 1;
          this.MB_2.UseBuffer = false;
          this.MB_2.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_1
          // 
          this.MB_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.MB_1.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_1.Edges_Horiz = true;
          this.MB_1.Edges_Vert = true;
          this.MB_1.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_1.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_1.Location = new System.Drawing.Point(0, 252);
          this.MB_1.Name = "MB_1";
          this.MB_1.RespondGroupChange = true;
          this.MB_1.Size = new System.Drawing.Size(40, 44);
          this.MB_1.TabIndex = 0;
          this.MB_1.UseBuffer = false;
          this.MB_1.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // TB_7
          // 
          this.TB_7.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.TB_7.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_7.Edges_Horiz = true;
          this.TB_7.Edges_Vert = true;
          this.TB_7.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_7.Location = new System.Drawing.Point(208, 0);
          this.TB_7.Name = "TB_7";
          this.TB_7.RespondGroupChange = true;
          this.TB_7.Size = new System.Drawing.Size(32, 32);
          this.TB_7.TabIndex = 12;
          this.TB_7.UseBuffer = false;
          this.TB_7.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // TB_6
          // 
          this.TB_6.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.TB_6.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_6.Edges_Horiz = true;
          this.TB_6.Edges_Vert = true;
          this.TB_6.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_6.Location = new System.Drawing.Point(176, 0);
          this.TB_6.Name = "TB_6";
          this.TB_6.RespondGroupChange = true;
          this.TB_6.Size = new System.Drawing.Size(32, 32);
          this.TB_6.TabIndex = 11;
          this.TB_6.UseBuffer = false;
          this.TB_6.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // TB_5
          // 
          this.TB_5.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.TB_5.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_5.Edges_Horiz = true;
          this.TB_5.Edges_Vert = true;
          this.TB_5.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_5.Location = new System.Drawing.Point(144, 0);
          this.TB_5.Name = "TB_5";
          this.TB_5.RespondGroupChange = true;
          this.TB_5.Size = new System.Drawing.Size(32, 32);
          this.TB_5.TabIndex = 10;
          this.TB_5.UseBuffer = false;
          this.TB_5.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // TB_4
          // 
          this.TB_4.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.TB_4.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_4.Edges_Horiz = true;
          this.TB_4.Edges_Vert = true;
          this.TB_4.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_4.Location = new System.Drawing.Point(112, 0);
          this.TB_4.Name = "TB_4";
          this.TB_4.RespondGroupChange = true;
          this.TB_4.Size = new System.Drawing.Size(32, 32);
          this.TB_4.TabIndex = 9;
          this.TB_4.UseBuffer = false;
          this.TB_4.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // TB_3
          // 
          this.TB_3.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.TB_3.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_3.Edges_Horiz = true;
          this.TB_3.Edges_Vert = true;
          this.TB_3.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_3.Location = new System.Drawing.Point(80, 0);
          this.TB_3.Name = "TB_3";
          this.TB_3.RespondGroupChange = true;
          this.TB_3.Size = new System.Drawing.Size(32, 32);
          this.TB_3.TabIndex = 8;
          this.TB_3.UseBuffer = false;
          this.TB_3.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // TB_2
          // 
          this.TB_2.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.TB_2.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_2.Edges_Horiz = true;
          this.TB_2.Edges_Vert = true;
          this.TB_2.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_2.Location = new System.Drawing.Point(48, 0);
          this.TB_2.Name = "TB_2";
          this.TB_2.RespondGroupChange = true;
          this.TB_2.Size = new System.Drawing.Size(32, 32);
          this.TB_2.TabIndex = 7;
          this.TB_2.UseBuffer = false;
          this.TB_2.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // TB_1
          // 
          this.TB_1.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.TB_1.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_1.Edges_Horiz = true;
          this.TB_1.Edges_Vert = true;
          this.TB_1.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.TB_1.Location = new System.Drawing.Point(0, 0);
          this.TB_1.Name = "TB_1";
          this.TB_1.RespondGroupChange = true;
          this.TB_1.Size = new System.Drawing.Size(48, 32);
          this.TB_1.TabIndex = 6;
          this.TB_1.UseBuffer = false;
          this.TB_1.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // MB_7
          // 
          this.MB_7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.MB_7.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_7.Edges_Horiz = true;
          this.MB_7.Edges_Vert = true;
          this.MB_7.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_7.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_7.Location = new System.Drawing.Point(160, 252);
          this.MB_7.Name = "MB_7";
          this.MB_7.RespondGroupChange = true;
          this.MB_7.Size = new System.Drawing.Size(40, 44);
          this.MB_7.TabIndex = 13;
          this.MB_7.UseBuffer = false;
          this.MB_7.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // MB_8
          // 
          this.MB_8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.MB_8.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_8.Edges_Horiz = true;
          this.MB_8.Edges_Vert = true;
          this.MB_8.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MB_8.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.MB_8.Location = new System.Drawing.Point(200, 252);
          this.MB_8.Name = "MB_8";
          this.MB_8.RespondGroupChange = true;
          this.MB_8.Size = new System.Drawing.Size(40, 44);
          this.MB_8.TabIndex = 14;
          this.MB_8.UseBuffer = false;
          this.MB_8.Click += new System.EventHandler(this.MainButton_Click);
          this.MB_8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseDown);
          this.MB_8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainButton_MouseUp);
          // 
          // ESCODE0
          // 
          this.ESCODE0.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE0.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.ESCODE0.Edges_Horiz = true;
          this.ESCODE0.Edges_Vert = true;
          this.ESCODE0.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ESCODE0.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE0.Location = new System.Drawing.Point(0, 0);
          this.ESCODE0.Name = "ESCODE0";
          this.ESCODE0.RespondGroupChange = true;
          this.ESCODE0.Size = new System.Drawing.Size(64, 32);
          this.ESCODE0.TabIndex = 21;
          this.ESCODE0.UseBuffer = false;
          this.ESCODE0.Click += new System.EventHandler(this.ESCODE0_Click);
          // 
          // ButtonCodeGFX
          // 
          this.ButtonCodeGFX.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonCodeGFX.Edges_Horiz = true;
          this.ButtonCodeGFX.Edges_Vert = true;
          this.ButtonCodeGFX.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonCodeGFX.Location = new System.Drawing.Point(64, 0);
          this.ButtonCodeGFX.Name = "ButtonCodeGFX";
          this.ButtonCodeGFX.RespondGroupChange = true;
          this.ButtonCodeGFX.Size = new System.Drawing.Size(32, 32);
          this.ButtonCodeGFX.TabIndex = 16;
          this.ButtonCodeGFX.UseBuffer = false;
          this.ButtonCodeGFX.Click += new System.EventHandler(this.ButtonCodeGFX_Click);
          // 
          // ButtonCodeEnd
          // 
          this.ButtonCodeEnd.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonCodeEnd.Edges_Horiz = true;
          this.ButtonCodeEnd.Edges_Vert = true;
          this.ButtonCodeEnd.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonCodeEnd.Location = new System.Drawing.Point(96, 0);
          this.ButtonCodeEnd.Name = "ButtonCodeEnd";
          this.ButtonCodeEnd.RespondGroupChange = true;
          this.ButtonCodeEnd.Size = new System.Drawing.Size(32, 32);
          this.ButtonCodeEnd.TabIndex = 17;
          this.ButtonCodeEnd.UseBuffer = false;
          this.ButtonCodeEnd.Click += new System.EventHandler(this.ButtonCodeEnd_Click);
          // 
          // ButtonCodeGIS
          // 
          this.ButtonCodeGIS.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonCodeGIS.Edges_Horiz = true;
          this.ButtonCodeGIS.Edges_Vert = true;
          this.ButtonCodeGIS.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonCodeGIS.Location = new System.Drawing.Point(128, 0);
          this.ButtonCodeGIS.Name = "ButtonCodeGIS";
          this.ButtonCodeGIS.RespondGroupChange = true;
          this.ButtonCodeGIS.Size = new System.Drawing.Size(32, 32);
          this.ButtonCodeGIS.TabIndex = 18;
          this.ButtonCodeGIS.UseBuffer = false;
          this.ButtonCodeGIS.Click += new System.EventHandler(this.ButtonCodeGIS_Click);
          // 
          // BN_T_SELECT
          // 
          this.BN_T_SELECT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.BN_T_SELECT.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BN_T_SELECT.Edges_Horiz = true;
          this.BN_T_SELECT.Edges_Vert = true;
          this.BN_T_SELECT.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.BN_T_SELECT.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BN_T_SELECT.Location = new System.Drawing.Point(0, 252);
          this.BN_T_SELECT.Name = "BN_T_SELECT";
          this.BN_T_SELECT.RespondGroupChange = true;
          this.BN_T_SELECT.Size = new System.Drawing.Size(160, 44);
          this.BN_T_SELECT.TabIndex = 50;
          this.BN_T_SELECT.UseBuffer = false;
          this.BN_T_SELECT.Visible = false;
          this.BN_T_SELECT.Click += new System.EventHandler(this.BN_T_SELECT_Click);
          // 
          // BI_T_CANCEL
          // 
          this.BI_T_CANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.BI_T_CANCEL.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BI_T_CANCEL.Edges_Horiz = true;
          this.BI_T_CANCEL.Edges_Vert = true;
          this.BI_T_CANCEL.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.BI_T_CANCEL.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BI_T_CANCEL.Location = new System.Drawing.Point(200, 252);
          this.BI_T_CANCEL.Name = "BI_T_CANCEL";
          this.BI_T_CANCEL.RespondGroupChange = true;
          this.BI_T_CANCEL.Size = new System.Drawing.Size(40, 44);
          this.BI_T_CANCEL.TabIndex = 49;
          this.BI_T_CANCEL.UseBuffer = false;
          this.BI_T_CANCEL.Visible = false;
          this.BI_T_CANCEL.Click += new System.EventHandler(this.BI_T_CANCEL_Click);
          // 
          // BI_T_OK
          // 
          this.BI_T_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.BI_T_OK.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BI_T_OK.Edges_Horiz = true;
          this.BI_T_OK.Edges_Vert = true;
          this.BI_T_OK.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.BI_T_OK.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.BI_T_OK.Location = new System.Drawing.Point(160, 252);
          this.BI_T_OK.Name = "BI_T_OK";
          this.BI_T_OK.RespondGroupChange = true;
          this.BI_T_OK.Size = new System.Drawing.Size(40, 44);
          this.BI_T_OK.TabIndex = 48;
          this.BI_T_OK.UseBuffer = false;
          this.BI_T_OK.Visible = false;
          this.BI_T_OK.Click += new System.EventHandler(this.BI_T_OK_Click);
          // 
          // ESCODE1
          // 
          this.ESCODE1.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.ESCODE1.Edges_Horiz = true;
          this.ESCODE1.Edges_Vert = true;
          this.ESCODE1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ESCODE1.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ESCODE1.Location = new System.Drawing.Point(0, 32);
          this.ESCODE1.Name = "ESCODE1";
          this.ESCODE1.RespondGroupChange = true;
          this.ESCODE1.Size = new System.Drawing.Size(64, 32);
          this.ESCODE1.TabIndex = 25;
          this.ESCODE1.UseBuffer = false;
          this.ESCODE1.Click += new System.EventHandler(this.ESCODE1_Click);
          // 
          // DC_Zin
          // 
          this.DC_Zin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.DC_Zin.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zin.Edges_Horiz = true;
          this.DC_Zin.Edges_Vert = true;
          this.DC_Zin.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zin.Location = new System.Drawing.Point(200, 0);
          this.DC_Zin.Name = "DC_Zin";
          this.DC_Zin.RespondGroupChange = true;
          this.DC_Zin.Size = new System.Drawing.Size(40, 32);
          this.DC_Zin.TabIndex = 26;
          this.DC_Zin.UseBuffer = false;
          this.DC_Zin.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // DC_Zin2
          // 
          this.DC_Zin2.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zin2.Edges_Horiz = true;
          this.DC_Zin2.Edges_Vert = true;
          this.DC_Zin2.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zin2.Location = new System.Drawing.Point(200, 0);
          this.DC_Zin2.Name = "DC_Zin2";
          this.DC_Zin2.RespondGroupChange = true;
          this.DC_Zin2.Size = new System.Drawing.Size(40, 32);
          this.DC_Zin2.TabIndex = 27;
          this.DC_Zin2.UseBuffer = false;
          this.DC_Zin2.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // DC_Zout
          // 
          this.DC_Zout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.DC_Zout.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zout.Edges_Horiz = true;
          this.DC_Zout.Edges_Vert = true;
          this.DC_Zout.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zout.Location = new System.Drawing.Point(160, 0);
          this.DC_Zout.Name = "DC_Zout";
          this.DC_Zout.RespondGroupChange = true;
          this.DC_Zout.Size = new System.Drawing.Size(40, 32);
          this.DC_Zout.TabIndex = 27;
          this.DC_Zout.UseBuffer = false;
          this.DC_Zout.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // DC_Zout2
          // 
          this.DC_Zout2.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zout2.Edges_Horiz = true;
          this.DC_Zout2.Edges_Vert = true;
          this.DC_Zout2.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.DC_Zout2.Location = new System.Drawing.Point(160, 0);
          this.DC_Zout2.Name = "DC_Zout2";
          this.DC_Zout2.RespondGroupChange = true;
          this.DC_Zout2.Size = new System.Drawing.Size(40, 32);
          this.DC_Zout2.TabIndex = 29;
          this.DC_Zout2.UseBuffer = false;
          this.DC_Zout2.Click += new System.EventHandler(this.TopButton_Click);
          // 
          // ButtonPointCode
          // 
          this.ButtonPointCode.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonPointCode.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.ButtonPointCode.Edges_Horiz = true;
          this.ButtonPointCode.Edges_Vert = true;
          this.ButtonPointCode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ButtonPointCode.ForeColor = System.Drawing.Color.Black;
          this.ButtonPointCode.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonPointCode.Location = new System.Drawing.Point(96, 0);
          this.ButtonPointCode.Name = "ButtonPointCode";
          this.ButtonPointCode.RespondGroupChange = true;
          this.ButtonPointCode.Size = new System.Drawing.Size(64, 32);
          this.ButtonPointCode.TabIndex = 23;
          this.ButtonPointCode.UseBuffer = false;
          this.ButtonPointCode.Click += new System.EventHandler(this.ButtonPointCode_Click);
          // 
          // ButtonPointNumber
          // 
          this.ButtonPointNumber.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonPointNumber.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
          this.ButtonPointNumber.Edges_Horiz = true;
          this.ButtonPointNumber.Edges_Vert = true;
          this.ButtonPointNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ButtonPointNumber.ForeColor = System.Drawing.Color.Black;
          this.ButtonPointNumber.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
          this.ButtonPointNumber.Location = new System.Drawing.Point(0, 0);
          this.ButtonPointNumber.Name = "ButtonPointNumber";
          this.ButtonPointNumber.RespondGroupChange = true;
          this.ButtonPointNumber.Size = new System.Drawing.Size(96, 32);
          this.ButtonPointNumber.TabIndex = 22;
          this.ButtonPointNumber.UseBuffer = false;
          this.ButtonPointNumber.Click += new System.EventHandler(this.ButtonPointNumber_Click);
          // 
          // panel_exit
          // 
          this.panel_exit.BackColor = System.Drawing.Color.White;
          this.panel_exit.Controls.Add(this.label_exit);
          this.panel_exit.Dock = System.Windows.Forms.DockStyle.Fill;
          this.panel_exit.Location = new System.Drawing.Point(0, 0);
          this.panel_exit.Name = "panel_exit";
          this.panel_exit.Size = new System.Drawing.Size(240, 296);
          this.panel_exit.Visible = false;
          // 
          // label_exit
          // 
          this.label_exit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                      | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.label_exit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.label_exit.ForeColor = System.Drawing.Color.ForestGreen;
          this.label_exit.Location = new System.Drawing.Point(3, 111);
          this.label_exit.Name = "label_exit";
          this.label_exit.Size = new System.Drawing.Size(234, 40);
          this.label_exit.Text = "Exiting.  Please wait...";
          // 
          // TopStrip_Logo
          // 
          this.TopStrip_Logo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.TopStrip_Logo.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.TopStrip_Logo.Location = new System.Drawing.Point(105, 0); 
          this.TopStrip_Logo.Name = "TopStrip_Logo";
          this.TopStrip_Logo.Size = new System.Drawing.Size(30, 24);
          this.TopStrip_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;          
          this.TopStrip_Logo.Click += new System.EventHandler(this.TopStrip_Logo_Click);
          this.TopStrip_Logo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.TopStrip_Logo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // TopStrip_2D3D
          // 
          this.TopStrip_2D3D.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.TopStrip_2D3D.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.TopStrip_2D3D.Location = new System.Drawing.Point(81, 0); 
          this.TopStrip_2D3D.Name = "TopStrip_2D3D";
          this.TopStrip_2D3D.Size = new System.Drawing.Size(24, 24);
          this.TopStrip_2D3D.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;          
          this.TopStrip_2D3D.Click += new System.EventHandler(this.TopStrip_2D3D_Click);
          this.TopStrip_2D3D.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.TopStrip_2D3D.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // clicklabel_quality
          // 
          this.clicklabel_quality.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.clicklabel_quality.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.clicklabel_quality.ForeColor = System.Drawing.Color.LemonChiffon;
          this.clicklabel_quality.Location = new System.Drawing.Point(46, 0);
          this.clicklabel_quality.Name = "clicklabel_quality";
          this.clicklabel_quality.Size = new System.Drawing.Size(35, 24);
          this.clicklabel_quality.TabIndex = 15;
          this.clicklabel_quality.Text = "0.000";
          this.clicklabel_quality.Click += new System.EventHandler(this.clicklabel_quality_Click);
          this.clicklabel_quality.MouseDown += new MouseEventHandler(TopStrip_MouseDown);
          this.clicklabel_quality.MouseUp += new MouseEventHandler(TopStrip_MouseUp);
          // 
          // clicklabel_antht
          // 
          this.clicklabel_antht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.clicklabel_antht.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.clicklabel_antht.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.clicklabel_antht.ForeColor = System.Drawing.Color.LemonChiffon;
          this.clicklabel_antht.Location = new System.Drawing.Point(157, 0);
          this.clicklabel_antht.Name = "clicklabel_antht";
          this.clicklabel_antht.Size = new System.Drawing.Size(37, 24);
          this.clicklabel_antht.TabIndex = 20;
          this.clicklabel_antht.Text = "0.00";
          this.clicklabel_antht.Click += new System.EventHandler(this.clicklabel_antht_Click);
          this.clicklabel_antht.MouseDown += new MouseEventHandler(TopStrip_MouseDown);
          this.clicklabel_antht.MouseUp += new MouseEventHandler(TopStrip_MouseUp);
          // 
          // PNStrip
          // 
          this.PNStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.PNStrip.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.PNStrip.Controls.Add(this.PNStrip_Comment);
          this.PNStrip.Controls.Add(this.PNStrip_Number);
          this.PNStrip.Controls.Add(this.PNStrip_Logo);
          this.PNStrip.Location = new System.Drawing.Point(0, 0);
          this.PNStrip.Name = "PNStrip";
          this.PNStrip.Size = new System.Drawing.Size(240, 24);
          this.PNStrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.PNStrip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // PNStrip_Comment
          // 
          this.PNStrip_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.PNStrip_Comment.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.PNStrip_Comment.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
          this.PNStrip_Comment.ForeColor = System.Drawing.Color.LemonChiffon;
          this.PNStrip_Comment.Location = new System.Drawing.Point(136, 1);
          this.PNStrip_Comment.Name = "PNStrip_Comment";
          this.PNStrip_Comment.Size = new System.Drawing.Size(102, 22);
          this.PNStrip_Comment.TabIndex = 3;
          this.PNStrip_Comment.Text = "Sample text here";
          this.PNStrip_Comment.Click += new System.EventHandler(this.PNStrip_Comment_Click);
          this.PNStrip_Comment.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.PNStrip_Comment.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // PNStrip_Number
          // 
          this.PNStrip_Number.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.PNStrip_Number.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.PNStrip_Number.ForeColor = System.Drawing.Color.LemonChiffon;
          this.PNStrip_Number.Location = new System.Drawing.Point(1, 1);
          this.PNStrip_Number.Name = "PNStrip_Number";
          this.PNStrip_Number.Size = new System.Drawing.Size(103, 22);
          this.PNStrip_Number.TabIndex = 2;
          this.PNStrip_Number.Text = "4848-4848-0-23456";
          this.PNStrip_Number.TextAlign = System.Drawing.ContentAlignment.TopCenter;
          this.PNStrip_Number.Click += new System.EventHandler(this.PNStrip_Number_Click);
          this.PNStrip_Number.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.PNStrip_Number.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // PNStrip_Logo
          // 
          this.PNStrip_Logo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.PNStrip_Logo.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.PNStrip_Logo.Location = new System.Drawing.Point(105, 0); 
          this.PNStrip_Logo.Name = "PNStrip_Logo";
          this.PNStrip_Logo.Size = new System.Drawing.Size(30, 24);
          this.PNStrip_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.PNStrip_Logo.Click += new System.EventHandler(this.TopStrip_Logo_Click);
          this.PNStrip_Logo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.PNStrip_Logo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // TopStrip
          // 
          this.TopStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.TopStrip.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.TopStrip.Controls.Add(this.TopStrip_AntHticon);
          this.TopStrip.Controls.Add(this.TopStrip_RMSicon);
          this.TopStrip.Controls.Add(this.TopStrip_battery);
          this.TopStrip.Controls.Add(this.TopStrip_Logo);
          this.TopStrip.Controls.Add(this.TopStrip_2D3D);
          this.TopStrip.Controls.Add(this.TopStrip_VRS);
          this.TopStrip.Controls.Add(this.clicklabel_quality);
          this.TopStrip.Controls.Add(this.clicklabel_antht);
          this.TopStrip.Controls.Add(this.pictureBox_L);
          this.TopStrip.Controls.Add(this.pictureBox_R);
          this.TopStrip.Location = new System.Drawing.Point(0, 0);
          this.TopStrip.Name = "TopStrip";
          this.TopStrip.Size = new System.Drawing.Size(240, 24);
          this.TopStrip.DoubleClick += new System.EventHandler(this.TopStrip_DoubleClick);
          this.TopStrip.Click += new System.EventHandler(this.TopStrip_Click);
          // 
          // TopStrip_AntHticon
          // 
          this.TopStrip_AntHticon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.TopStrip_AntHticon.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.TopStrip_AntHticon.Location = new System.Drawing.Point(135, 0);
          this.TopStrip_AntHticon.Name = "TopStrip_AntHticon";
          this.TopStrip_AntHticon.Size = new System.Drawing.Size(22, 24);
          this.TopStrip_AntHticon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.TopStrip_AntHticon.Click += new System.EventHandler(this.TopStrip_AntHticon_Click);
          this.TopStrip_AntHticon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.TopStrip_AntHticon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // TopStrip_RMSicon
          // 
          this.TopStrip_RMSicon.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
          this.TopStrip_RMSicon.Location = new System.Drawing.Point(24, 0);
          this.TopStrip_RMSicon.Name = "TopStrip_RMSicon";
          this.TopStrip_RMSicon.Size = new System.Drawing.Size(22, 24);
          this.TopStrip_RMSicon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.TopStrip_RMSicon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.TopStrip_RMSicon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // pictureBox_L
          // 
          this.pictureBox_L.Location = new System.Drawing.Point(24, 0);
          this.pictureBox_L.Name = "pictureBox_L";
          this.pictureBox_L.Size = new System.Drawing.Size(57, 24);
          this.pictureBox_L.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.pictureBox_L.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // pictureBox_R
          // 
          this.pictureBox_R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.pictureBox_R.Location = new System.Drawing.Point(135, 0);
          this.pictureBox_R.Name = "pictureBox_R";
          this.pictureBox_R.Size = new System.Drawing.Size(59, 24);
          this.pictureBox_R.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseDown);
          this.pictureBox_R.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopStrip_MouseUp);
          // 
          // message_label
          // 
          this.message_label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.message_label.BackColor = System.Drawing.Color.FromArgb(204, 255, 204);
          this.message_label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.message_label.ForeColor = System.Drawing.Color.DarkGreen;
          this.message_label.Location = new System.Drawing.Point(0, 0);
          this.message_label.Name = "message_label";
          this.message_label.Size = new System.Drawing.Size(240, 24);
          this.message_label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
          this.message_label.Visible = false;
          // 
          // MainWindow
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.BackColor = System.Drawing.SystemColors.Control;
          this.ClientSize = new System.Drawing.Size(240, 320); 
          this.ControlBox = false;
          this.Controls.Add(this.TopStrip);
          this.Controls.Add(this.CanvasPanel);
          this.Controls.Add(this.PNStrip);
          this.Controls.Add(this.message_label);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.KeyPreview = true;
          this.Location = new System.Drawing.Point(0, 0);
          this.Name = "MainWindow";
          this.Text = "Penmap";
          this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
          this.Closed += new System.EventHandler(this.MainWindow_Closed);
          this.Activated += new System.EventHandler(this.MainWindow_Activated);
          this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainWindow_KeyDown);
          this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainWindow_KeyPress);
          this.Resize += new System.EventHandler(this.MainWindow_Resize);
          this.Load += new System.EventHandler(this.MainWindow_Load);
          this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
          this.CanvasPanel.ResumeLayout(false);
          this.panel_exit.ResumeLayout(false);
          this.PNStrip.ResumeLayout(false);
          this.TopStrip.ResumeLayout(false);
          this.ResumeLayout(false);

        }
    }
}
