namespace galnevex {
	using System;
	using System.Drawing;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;
	using TagLibLight;
	using penmapcore.net;
	using PMWDwrap;
	using DalroRo;
	using GalsaNor;

	public partial class GIS_Editor : AAForm {
		/// <summary>
		/// Builds every tab and control; the laser panel shows first while the manual diameter
		/// panel starts hidden.
		/// </summary>
		private void InitializeComponent() { 
			this.components = new System.ComponentModel.Container(); 
			this.tabControl_hidden = new System.Windows.Forms.TabControl(); 
			this.tabControl1 = new System.Windows.Forms.TabControl(); 
			this.tab_main = new System.Windows.Forms.TabPage(); 
			this.panel_main = new System.Windows.Forms.Panel(); 
			this.textBox_hidden = new TextBoxPop(this.components); 
			this.tab_img = new System.Windows.Forms.TabPage(); 
			this.comboBox_imglist = new System.Windows.Forms.ComboBox(); 
			this.canvas = new mini_canvas(); 
			this.button_Capture = new System.Windows.Forms.Button(); 
			this.button_View = new System.Windows.Forms.Button(); 
			this.LL_BadMessage = new AALabel(this.components); 
			this.tab_sketch = new System.Windows.Forms.TabPage(); 
			this.comboBox_sketchlist = new System.Windows.Forms.ComboBox(); 
			this.canvas_sk = new mini_canvas(); 
			this.button_Capturesketch = new System.Windows.Forms.Button(); 
			this.button_Viewsketch = new System.Windows.Forms.Button(); 
			this.tab_fingerprints = new System.Windows.Forms.TabPage(); 
			this.comboBox_fprint = new System.Windows.Forms.ComboBox(); 
			this.canvas_fp = new mini_canvas(); 
			this.button_Capturefp = new System.Windows.Forms.Button(); 
			this.button_Viewfp = new System.Windows.Forms.Button(); 
			this.tab_xfile = new System.Windows.Forms.TabPage(); 
			this.comboBox_XFlist = new System.Windows.Forms.ComboBox(); 
			this.canvas_XF = new mini_canvas(); 
			this.button_XFbrowse = new System.Windows.Forms.Button(); 
			this.button_XFview = new System.Windows.Forms.Button(); 
			this.aaLabel1 = new AALabel(this.components);
			this.diamPage = new System.Windows.Forms.TabPage(); 
			this.panel_manual = new System.Windows.Forms.Panel(); 
			this.diam_ok = new pmBitButton(); 
			this.diam_cancel = new pmBitButton(); 
			this.btnFlip = new pmBitButton(); 
			this.diamButt1 = new System.Windows.Forms.Button(); 
			this.lsrBtn = new System.Windows.Forms.Button(); 
			this.label1 = new AALabel(this.components); 
			this.diamButt2 = new System.Windows.Forms.Button(); 
			this.circButt = new System.Windows.Forms.Button(); 
			this.label3 = new AALabel(this.components); 
			this.label4 = new AALabel(this.components); 
			this.panel_laser = new System.Windows.Forms.Panel(); 
			this.ManualEntry = new pmBitButton(); 
			this.label6 = new AALabel(this.components); 
			this.clear = new pmBitButton(); 
			this.Minus = new pmBitButton(); 
			this.Plus = new pmBitButton();
			this.DiamLabel2 = new AALabel(this.components); 
			this.label2 = new AALabel(this.components); 
			this.diamcancel1 = new pmBitButton(); 
			this.diamok1 = new pmBitButton(); 
			this.Diamlabel = new AALabel(this.components); 
			this.label7 = new AALabel(this.components); 
			this.label5 = new AALabel(this.components); 
			this.diam_butt = new pmBitButton(); 
			this.tab_info = new System.Windows.Forms.TabPage(); 
			this.LL_statusVal = new AALabel(this.components); 
			this.LL_status = new AALabel(this.components); 
			this.LL_centroidVal = new AALabel(this.components); 
			this.LL_centroid = new AALabel(this.components); 
			this.LL_gfxindexVal = new AALabel(this.components); 
			this.LL_gfxindex = new AALabel(this.components); 
			this.LL_dbtypeVal = new AALabel(this.components); 
			this.LL_dbtype = new AALabel(this.components); 
			this.LL_areaVal = new AALabel(this.components); 
			this.LL_perimeterVal = new AALabel(this.components); 
			this.LL_lengthVal = new AALabel(this.components); 
			this.LL_area = new AALabel(this.components); 
			this.LL_perimeter = new AALabel(this.components); 
			this.LL_length = new AALabel(this.components); 
			this.label_texthelper = new AALabel(this.components); 
			this.button_endkeyboard = new pmBitButton(); 
			this.mainMenu1 = new System.Windows.Forms.MainMenu(); 
			this.menuItem_ACCEPT = new System.Windows.Forms.MenuItem(); 
			this.menuItem_CANCEL = new System.Windows.Forms.MenuItem(); 
			this.panel_helper = new System.Windows.Forms.Panel(); 
			this.tabControl1.SuspendLayout(); 
			this.tab_main.SuspendLayout(); 
			this.tab_img.SuspendLayout(); 
			this.tab_sketch.SuspendLayout(); 
			this.tab_fingerprints.SuspendLayout(); 
			this.tab_xfile.SuspendLayout(); 
			this.diamPage.SuspendLayout(); 
			this.panel_manual.SuspendLayout(); 
			this.panel_laser.SuspendLayout(); 
			this.tab_info.SuspendLayout(); 
			this.panel_helper.SuspendLayout(); 
			this.SuspendLayout(); 
			// 
			// tabControl_hidden
			// 
			this.tabControl_hidden.Dock = System.Windows.Forms.DockStyle.None; 
			this.tabControl_hidden.Location = new System.Drawing.Point(142, 4); 
			this.tabControl_hidden.Name = "tabControl_hidden"; 
			this.tabControl_hidden.SelectedIndex = 0; 
			this.tabControl_hidden.Size = new System.Drawing.Size(20, 14); 
			this.tabControl_hidden.TabIndex = 72; 
			this.tabControl_hidden.Visible = false; 
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.tabControl1.Controls.Add(this.tab_main); 
			this.tabControl1.Controls.Add(this.tab_img); 
			this.tabControl1.Controls.Add(this.tab_sketch); 
			this.tabControl1.Controls.Add(this.tab_fingerprints); 
			this.tabControl1.Controls.Add(this.tab_xfile); 
			this.tabControl1.Controls.Add(this.diamPage); 
			this.tabControl1.Controls.Add(this.tab_info); 
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.None; 
			this.tabControl1.Location = new System.Drawing.Point(0, 0); 
			this.tabControl1.Name = "tabControl1"; 
			this.tabControl1.SelectedIndex = 0; 
			this.tabControl1.Size = new System.Drawing.Size(240, 188); 
			this.tabControl1.TabIndex = 69; 
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged); 
			// 
			// tab_main
			// 
			this.tab_main.AutoScroll = true; 
			this.tab_main.BackColor = System.Drawing.SystemColors.Control; 
			this.tab_main.Controls.Add(this.panel_main); 
			this.tab_main.Controls.Add(this.textBox_hidden); 
			this.tab_main.Location = new System.Drawing.Point(0, 0); 
			this.tab_main.Name = "tab_main"; 
			this.tab_main.Size = new System.Drawing.Size(240, 165); 
			this.tab_main.Text = "P1"; 
			// 
			// panel_main
			// 
			this.panel_main.AutoScroll = true; 
			this.panel_main.Dock = System.Windows.Forms.DockStyle.Fill; 
			this.panel_main.Location = new System.Drawing.Point(0, 0); 
			this.panel_main.Name = "panel_main"; 
			this.panel_main.Size = new System.Drawing.Size(240, 165); 
			// 
			// textBox_hidden
			// 
			this.textBox_hidden.Anchor = System.Windows.Forms.AnchorStyles.None; 
			this.textBox_hidden.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular); 
			this.textBox_hidden.Location = new System.Drawing.Point(147, -75); 
			this.textBox_hidden.Name = "textBox_hidden"; 
			this.textBox_hidden.Size = new System.Drawing.Size(16, 19); 
			this.textBox_hidden.TabIndex = 14; 
			this.textBox_hidden.Visible = false; 
			// 
			// tab_img
			// 
			this.tab_img.BackColor = System.Drawing.SystemColors.Control; 
			this.tab_img.Controls.Add(this.comboBox_imglist); 
			this.tab_img.Controls.Add(this.canvas); 
			this.tab_img.Controls.Add(this.button_Capture); 
			this.tab_img.Controls.Add(this.button_View); 
			this.tab_img.Controls.Add(this.LL_BadMessage); 
			this.tab_img.Location = new System.Drawing.Point(0, 0); 
			this.tab_img.Name = "tab_img"; 
			this.tab_img.Size = new System.Drawing.Size(232, 162); 
			this.tab_img.Text = "Images"; 
			// 
			// comboBox_imglist
			// 
			this.comboBox_imglist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.comboBox_imglist.Location = new System.Drawing.Point(3, 1); 
			this.comboBox_imglist.Name = "comboBox_imglist"; 
			this.comboBox_imglist.Size = new System.Drawing.Size(226, 22); 
			this.comboBox_imglist.TabIndex = 16; 
			this.comboBox_imglist.SelectedIndexChanged += new System.EventHandler(this.comboBox_imglist_SelectedIndexChanged); 
			// 
			// canvas
			// 
			this.canvas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.canvas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; 
			this.canvas.Location = new System.Drawing.Point(3, 27); 
			this.canvas.Name = "canvas"; 
			this.canvas.Size = new System.Drawing.Size(170, 133); 
			this.canvas.TabIndex = 12; 
			this.canvas.Paint += new System.Windows.Forms.PaintEventHandler(this.canvas_Paint); 
			// 
			// button_Capture
			// 
			this.button_Capture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_Capture.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_Capture.Location = new System.Drawing.Point(175, 27); 
			this.button_Capture.Name = "button_Capture"; 
			this.button_Capture.Size = new System.Drawing.Size(53, 53); 
			this.button_Capture.TabIndex = 15; 
			this.button_Capture.Text = "Capture"; 
			this.button_Capture.Click += new System.EventHandler(this.button_Capture_Click); 
			// 
			// button_View
			// 
			this.button_View.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_View.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_View.Location = new System.Drawing.Point(175, 86); 
			this.button_View.Name = "button_View"; 
			this.button_View.Size = new System.Drawing.Size(53, 53); 
			this.button_View.TabIndex = 13; 
			this.button_View.Text = "View"; 
			this.button_View.Click += new System.EventHandler(this.button_View_Click); 
			// 
			// LL_BadMessage
			// 
			this.LL_BadMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.LL_BadMessage.BackColor = System.Drawing.Color.White; 
			this.LL_BadMessage.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_BadMessage.ForeColor = System.Drawing.Color.Black; 
			this.LL_BadMessage.Location = new System.Drawing.Point(7, 57); 
			this.LL_BadMessage.Name = "LL_BadMessage"; 
			this.LL_BadMessage.Size = new System.Drawing.Size(162, 30); 
			this.LL_BadMessage.Text = "Bad"; 
			this.LL_BadMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter; 
			// 
			// tab_sketch
			// 
			this.tab_sketch.BackColor = System.Drawing.SystemColors.Control; 
			this.tab_sketch.Controls.Add(this.comboBox_sketchlist); 
			this.tab_sketch.Controls.Add(this.canvas_sk); 
			this.tab_sketch.Controls.Add(this.button_Capturesketch); 
			this.tab_sketch.Controls.Add(this.button_Viewsketch); 
			this.tab_sketch.Location = new System.Drawing.Point(0, 0); 
			this.tab_sketch.Name = "tab_sketch"; 
			this.tab_sketch.Size = new System.Drawing.Size(232, 162); 
			this.tab_sketch.Text = "Sketches"; 
			// 
			// comboBox_sketchlist
			// 
			this.comboBox_sketchlist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.comboBox_sketchlist.Location = new System.Drawing.Point(3, 1); 
			this.comboBox_sketchlist.Name = "comboBox_sketchlist"; 
			this.comboBox_sketchlist.Size = new System.Drawing.Size(226, 22); 
			this.comboBox_sketchlist.TabIndex = 20; 
			this.comboBox_sketchlist.SelectedIndexChanged += new System.EventHandler(this.comboBox_sketchlist_SelectedIndexChanged); 
			// 
			// canvas_sk
			// 
			this.canvas_sk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.canvas_sk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; 
			this.canvas_sk.Location = new System.Drawing.Point(3, 27); 
			this.canvas_sk.Name = "canvas_sk"; 
			this.canvas_sk.Size = new System.Drawing.Size(170, 133); 
			this.canvas_sk.TabIndex = 17; 
			this.canvas_sk.Paint += new System.Windows.Forms.PaintEventHandler(this.canvas_sk_Paint); 
			// 
			// button_Capturesketch
			// 
			this.button_Capturesketch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_Capturesketch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_Capturesketch.Location = new System.Drawing.Point(175, 27); 
			this.button_Capturesketch.Name = "button_Capturesketch"; 
			this.button_Capturesketch.Size = new System.Drawing.Size(53, 53); 
			this.button_Capturesketch.TabIndex = 19; 
			this.button_Capturesketch.Text = "Capture"; 
			this.button_Capturesketch.Click += new System.EventHandler(this.button_Capturesketch_Click); 
			// 
			// button_Viewsketch
			// 
			this.button_Viewsketch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_Viewsketch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_Viewsketch.Location = new System.Drawing.Point(175, 86); 
			this.button_Viewsketch.Name = "button_Viewsketch"; 
			this.button_Viewsketch.Size = new System.Drawing.Size(53, 53); 
			this.button_Viewsketch.TabIndex = 18; 
			this.button_Viewsketch.Text = "View"; 
			this.button_Viewsketch.Click += new System.EventHandler(this.button_Viewsketch_Click); 
			// 
			// tab_fingerprints
			// 
			this.tab_fingerprints.BackColor = System.Drawing.SystemColors.Control; 
			this.tab_fingerprints.Controls.Add(this.comboBox_fprint); 
			this.tab_fingerprints.Controls.Add(this.canvas_fp); 
			this.tab_fingerprints.Controls.Add(this.button_Capturefp); 
			this.tab_fingerprints.Controls.Add(this.button_Viewfp); 
			this.tab_fingerprints.Location = new System.Drawing.Point(0, 0); 
			this.tab_fingerprints.Name = "tab_fingerprints"; 
			this.tab_fingerprints.Size = new System.Drawing.Size(232, 162); 
			this.tab_fingerprints.Text = "F\'prints"; 
			// 
			// comboBox_fprint
			// 
			this.comboBox_fprint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.comboBox_fprint.Location = new System.Drawing.Point(3, 1); 
			this.comboBox_fprint.Name = "comboBox_fprint"; 
			this.comboBox_fprint.Size = new System.Drawing.Size(226, 22); 
			this.comboBox_fprint.TabIndex = 20; 
			this.comboBox_fprint.SelectedIndexChanged += new System.EventHandler(this.comboBox_fprint_SelectedIndexChanged); 
			// 
			// canvas_fp
			// 
			this.canvas_fp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.canvas_fp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; 
			this.canvas_fp.Location = new System.Drawing.Point(3, 27); 
			this.canvas_fp.Name = "canvas_fp"; 
			this.canvas_fp.Size = new System.Drawing.Size(170, 133); 
			this.canvas_fp.TabIndex = 17; 
			this.canvas_fp.Paint += new System.Windows.Forms.PaintEventHandler(this.canvas_fp_Paint); 
			// 
			// button_Capturefp
			// 
			this.button_Capturefp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_Capturefp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_Capturefp.Location = new System.Drawing.Point(175, 27); 
			this.button_Capturefp.Name = "button_Capturefp"; 
			this.button_Capturefp.Size = new System.Drawing.Size(53, 53); 
			this.button_Capturefp.TabIndex = 19; 
			this.button_Capturefp.Text = "Capture"; 
			this.button_Capturefp.Click += new System.EventHandler(this.button_Capturefp_Click); 
			// 
			// button_Viewfp
			// 
			this.button_Viewfp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_Viewfp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_Viewfp.Location = new System.Drawing.Point(175, 86); 
			this.button_Viewfp.Name = "button_Viewfp"; 
			this.button_Viewfp.Size = new System.Drawing.Size(53, 53); 
			this.button_Viewfp.TabIndex = 18; 
			this.button_Viewfp.Text = "View"; 
			this.button_Viewfp.Click += new System.EventHandler(this.button_Viewfp_Click); 
			// 
			// tab_xfile
			// 
			this.tab_xfile.BackColor = System.Drawing.SystemColors.Control; 
			this.tab_xfile.Controls.Add(this.comboBox_XFlist); 
			this.tab_xfile.Controls.Add(this.canvas_XF); 
			this.tab_xfile.Controls.Add(this.button_XFbrowse); 
			this.tab_xfile.Controls.Add(this.button_XFview); 
			this.tab_xfile.Controls.Add(this.aaLabel1); 
			this.tab_xfile.Location = new System.Drawing.Point(0, 0); 
			this.tab_xfile.Name = "tab_xfile"; 
			this.tab_xfile.Size = new System.Drawing.Size(240, 165); 
			this.tab_xfile.Text = "Files"; 
			// 
			// comboBox_XFlist
			// 
			this.comboBox_XFlist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.comboBox_XFlist.Location = new System.Drawing.Point(3, 1); 
			this.comboBox_XFlist.Name = "comboBox_XFlist"; 
			this.comboBox_XFlist.Size = new System.Drawing.Size(234, 22); 
			this.comboBox_XFlist.TabIndex = 16; 
			this.comboBox_XFlist.SelectedIndexChanged += new System.EventHandler(this.comboBox_XFlist_SelectedIndexChanged); 
			// 
			// canvas_XF
			// 
			this.canvas_XF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.canvas_XF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; 
			this.canvas_XF.Location = new System.Drawing.Point(3, 27); 
			this.canvas_XF.Name = "canvas_XF"; 
			this.canvas_XF.Size = new System.Drawing.Size(178, 136); 
			this.canvas_XF.TabIndex = 12; 
			this.canvas_XF.Paint += new System.Windows.Forms.PaintEventHandler(this.canvas_XF_Paint); 
			// 
			// button_XFbrowse
			// 
			this.button_XFbrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_XFbrowse.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_XFbrowse.Location = new System.Drawing.Point(183, 27); 
			this.button_XFbrowse.Name = "button_XFbrowse"; 
			this.button_XFbrowse.Size = new System.Drawing.Size(53, 53); 
			this.button_XFbrowse.TabIndex = 15; 
			this.button_XFbrowse.Text = "Browse"; 
			this.button_XFbrowse.Click += new System.EventHandler(this.button_XFbrowse_Click); 
			// 
			// button_XFview
			// 
			this.button_XFview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_XFview.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular); 
			this.button_XFview.Location = new System.Drawing.Point(183, 86); 
			this.button_XFview.Name = "button_XFview"; 
			this.button_XFview.Size = new System.Drawing.Size(53, 53); 
			this.button_XFview.TabIndex = 13; 
			this.button_XFview.Text = "View"; 
			this.button_XFview.Click += new System.EventHandler(this.button_XFview_Click); 
			// 
			// aaLabel1
			// 
			this.aaLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.aaLabel1.BackColor = System.Drawing.Color.White; 
			this.aaLabel1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.aaLabel1.ForeColor = System.Drawing.Color.Black; 
			this.aaLabel1.Location = new System.Drawing.Point(7, 57); 
			this.aaLabel1.Name = "aaLabel1"; 
			this.aaLabel1.Size = new System.Drawing.Size(170, 33); 
			this.aaLabel1.Text = "Bad"; 
			this.aaLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter; 
			// 
			// diamPage
			// 
			this.diamPage.Controls.Add(this.panel_manual); 
			this.diamPage.Controls.Add(this.panel_laser); 
			this.diamPage.Location = new System.Drawing.Point(0, 0); 
			this.diamPage.Name = "diamPage"; 
			this.diamPage.Size = new System.Drawing.Size(232, 162); 
			this.diamPage.Text = "Diam Calc"; 
			// 
			// panel_manual
			// 
			this.panel_manual.Controls.Add(this.diam_ok); 
			this.panel_manual.Controls.Add(this.diam_cancel); 
			this.panel_manual.Controls.Add(this.btnFlip); 
			this.panel_manual.Controls.Add(this.diamButt1); 
			this.panel_manual.Controls.Add(this.lsrBtn); 
			this.panel_manual.Controls.Add(this.label1); 
			this.panel_manual.Controls.Add(this.diamButt2); 
			this.panel_manual.Controls.Add(this.circButt); 
			this.panel_manual.Controls.Add(this.label3); 
			this.panel_manual.Controls.Add(this.label4); 
			this.panel_manual.Location = new System.Drawing.Point(3, 3); 
			this.panel_manual.Name = "panel_manual"; 
			this.panel_manual.Size = new System.Drawing.Size(234, 121); 
			this.panel_manual.Visible = false; 
			// 
			// diam_ok
			// 
			this.diam_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.diam_ok.BackColor = System.Drawing.SystemColors.Control; 
			this.diam_ok.ImageName = "22_ok"; 
			this.diam_ok.Location = new System.Drawing.Point(180, 82); 
			this.diam_ok.Name = "diam_ok"; 
			this.diam_ok.Size = new System.Drawing.Size(22, 22); 
			this.diam_ok.TabIndex = 83; 
			this.diam_ok.Click += new System.EventHandler(this.diamOk_Click); 
			// 
			// diam_cancel
			// 
			this.diam_cancel.BackColor = System.Drawing.SystemColors.Control; 
			this.diam_cancel.ImageName = "22_cancel"; 
			this.diam_cancel.Location = new System.Drawing.Point(207, 83); 
			this.diam_cancel.Name = "diam_cancel"; 
			this.diam_cancel.Size = new System.Drawing.Size(22, 22); 
			this.diam_cancel.TabIndex = 82; 
			this.diam_cancel.Click += new System.EventHandler(this.diamCancel_Click); 
			// 
			// btnFlip
			// 
			this.btnFlip.ImageName = "cs_codeflip"; 
			this.btnFlip.Location = new System.Drawing.Point(8, 3); 
			this.btnFlip.Name = "btnFlip"; 
			this.btnFlip.Size = new System.Drawing.Size(25, 23); 
			this.btnFlip.TabIndex = 72; 
			this.btnFlip.Click += new System.EventHandler(this.btnFlip_Click); 
			// 
			// diamButt1
			// 
			this.diamButt1.Location = new System.Drawing.Point(73, 22); 
			this.diamButt1.Name = "diamButt1"; 
			this.diamButt1.Size = new System.Drawing.Size(75, 23); 
			this.diamButt1.TabIndex = 39; 
			this.diamButt1.Click += new System.EventHandler(this.buttondouble_Click); 
			// 
			// lsrBtn
			// 
			this.lsrBtn.Location = new System.Drawing.Point(85, 82); 
			this.lsrBtn.Name = "lsrBtn"; 
			this.lsrBtn.Size = new System.Drawing.Size(61, 23); 
			this.lsrBtn.TabIndex = 37; 
			this.lsrBtn.Text = "Calc"; 
			this.lsrBtn.Click += new System.EventHandler(this.lsrBtn_Click); 
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 27); 
			this.label1.Name = "label1"; 
			this.label1.Size = new System.Drawing.Size(64, 20); 
			this.label1.Text = " Average "; 
			// 
			// diamButt2
			// 
			this.diamButt2.Location = new System.Drawing.Point(154, 23); 
			this.diamButt2.Name = "diamButt2"; 
			this.diamButt2.Size = new System.Drawing.Size(75, 23); 
			this.diamButt2.TabIndex = 40; 
			this.diamButt2.Click += new System.EventHandler(this.buttondouble_Click); 
			// 
			// circButt
			// 
			this.circButt.Location = new System.Drawing.Point(155, 51); 
			this.circButt.Name = "circButt"; 
			this.circButt.Size = new System.Drawing.Size(74, 23); 
			this.circButt.TabIndex = 41; 
			this.circButt.Click += new System.EventHandler(this.buttondouble_Click); 
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 53); 
			this.label3.Name = "label3"; 
			this.label3.Size = new System.Drawing.Size(149, 13); 
			this.label3.Text = "OR from a Circumference"; 
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(10, 86); 
			this.label4.Name = "label4"; 
			this.label4.Size = new System.Drawing.Size(69, 13); 
			this.label4.Text = "Diameter ="; 
			// 
			// panel_laser
			// 
			this.panel_laser.Controls.Add(this.ManualEntry); 
			this.panel_laser.Controls.Add(this.label6); 
			this.panel_laser.Controls.Add(this.clear); 
			this.panel_laser.Controls.Add(this.Minus); 
			this.panel_laser.Controls.Add(this.Plus); 
			this.panel_laser.Controls.Add(this.DiamLabel2); 
			this.panel_laser.Controls.Add(this.label2); 
			this.panel_laser.Controls.Add(this.diamcancel1); 
			this.panel_laser.Controls.Add(this.diamok1); 
			this.panel_laser.Controls.Add(this.Diamlabel); 
			this.panel_laser.Controls.Add(this.label7); 
			this.panel_laser.Controls.Add(this.label5); 
			this.panel_laser.Controls.Add(this.diam_butt); 
			this.panel_laser.Location = new System.Drawing.Point(3, 3); 
			this.panel_laser.Name = "panel_laser"; 
			this.panel_laser.Size = new System.Drawing.Size(234, 121); 
			// 
			// ManualEntry
			// 
			this.ManualEntry.ImageName = "manual_entry"; 
			this.ManualEntry.Location = new System.Drawing.Point(6, 89); 
			this.ManualEntry.Name = "ManualEntry"; 
			this.ManualEntry.Size = new System.Drawing.Size(22, 26); 
			this.ManualEntry.TabIndex = 118; 
			this.ManualEntry.Text = "pmBitButton3"; 
			this.ManualEntry.Click += new System.EventHandler(this.ManEntButt_Click); 
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(3, 31); 
			this.label6.Name = "label6"; 
			this.label6.Size = new System.Drawing.Size(224, 20); 
			this.label6.Text = "Click + then fire laser to  average"; 
			// 
			// clear
			// 
			this.clear.ImageName = "rt_clear"; 
			this.clear.Location = new System.Drawing.Point(204, 6); 
			this.clear.Name = "clear"; 
			this.clear.Size = new System.Drawing.Size(22, 22); 
			this.clear.TabIndex = 112; 
			this.clear.Text = "pmBitButton3"; 
			this.clear.Click += new System.EventHandler(this.clear_Click); 
			// 
			// Minus
			// 
			this.Minus.ImageName = "sk_undo"; 
			this.Minus.Location = new System.Drawing.Point(176, 6); 
			this.Minus.Name = "Minus"; 
			this.Minus.Size = new System.Drawing.Size(22, 22); 
			this.Minus.TabIndex = 111; 
			this.Minus.Text = "pmBitButton3"; 
			this.Minus.Click += new System.EventHandler(this.Minus_Click); 
			// 
			// Plus
			// 
			this.Plus.ImageName = "TOC_add"; 
			this.Plus.Location = new System.Drawing.Point(148, 6); 
			this.Plus.Name = "Plus"; 
			this.Plus.Size = new System.Drawing.Size(22, 22); 
			this.Plus.TabIndex = 103; 
			this.Plus.Text = "+"; 
			this.Plus.Click += new System.EventHandler(this.Plus_Click); 
			// 
			// DiamLabel2
			// 
			this.DiamLabel2.Location = new System.Drawing.Point(127, 68); 
			this.DiamLabel2.Name = "DiamLabel2"; 
			this.DiamLabel2.Size = new System.Drawing.Size(39, 20); 
			this.DiamLabel2.Text = "0.0"; 
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(46, 69); 
			this.label2.Name = "label2"; 
			this.label2.Size = new System.Drawing.Size(75, 20); 
			this.label2.Text = "Diameter ="; 
			// 
			// diamcancel1
			// 
			this.diamcancel1.BackColor = System.Drawing.SystemColors.Control; 
			this.diamcancel1.ImageName = "22_cancel"; 
			this.diamcancel1.Location = new System.Drawing.Point(207, 93); 
			this.diamcancel1.Name = "diamcancel1"; 
			this.diamcancel1.Size = new System.Drawing.Size(22, 22); 
			this.diamcancel1.TabIndex = 91; 
			this.diamcancel1.Click += new System.EventHandler(this.diamCancel_Click); 
			// 
			// diamok1
			// 
			this.diamok1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.diamok1.BackColor = System.Drawing.SystemColors.Control; 
			this.diamok1.ImageName = "22_ok"; 
			this.diamok1.Location = new System.Drawing.Point(179, 93); 
			this.diamok1.Name = "diamok1"; 
			this.diamok1.Size = new System.Drawing.Size(22, 22); 
			this.diamok1.TabIndex = 90; 
			this.diamok1.Click += new System.EventHandler(this.diamOk_Click); 
			// 
			// Diamlabel
			// 
			this.Diamlabel.Location = new System.Drawing.Point(127, 49); 
			this.Diamlabel.Name = "Diamlabel"; 
			this.Diamlabel.Size = new System.Drawing.Size(39, 20); 
			this.Diamlabel.Text = "0.0"; 
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(2, 49); 
			this.label7.Name = "label7"; 
			this.label7.Size = new System.Drawing.Size(119, 20); 
			this.label7.Text = "Average Diameter ="; 
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(2, 9); 
			this.label5.Name = "label5"; 
			this.label5.Size = new System.Drawing.Size(111, 19); 
			this.label5.Text = "Diameter with laser"; 
			// 
			// diam_butt
			// 
			this.diam_butt.ImageName = "laser_width"; 
			this.diam_butt.Location = new System.Drawing.Point(120, 6); 
			this.diam_butt.Name = "diam_butt"; 
			this.diam_butt.PlainLook = false; 
			this.diam_butt.Size = new System.Drawing.Size(22, 22); 
			this.diam_butt.TabIndex = 67; 
			this.diam_butt.Text = "pmBitButton3"; 
			this.diam_butt.Click += new System.EventHandler(this.button_diameter_laser_click); 
			// 
			// tab_info
			// 
			this.tab_info.BackColor = System.Drawing.SystemColors.Control; 
			this.tab_info.Controls.Add(this.LL_statusVal); 
			this.tab_info.Controls.Add(this.LL_status); 
			this.tab_info.Controls.Add(this.LL_centroidVal); 
			this.tab_info.Controls.Add(this.LL_centroid); 
			this.tab_info.Controls.Add(this.LL_gfxindexVal); 
			this.tab_info.Controls.Add(this.LL_gfxindex); 
			this.tab_info.Controls.Add(this.LL_dbtypeVal); 
			this.tab_info.Controls.Add(this.LL_dbtype); 
			this.tab_info.Controls.Add(this.LL_areaVal); 
			this.tab_info.Controls.Add(this.LL_perimeterVal); 
			this.tab_info.Controls.Add(this.LL_lengthVal); 
			this.tab_info.Controls.Add(this.LL_area); 
			this.tab_info.Controls.Add(this.LL_perimeter); 
			this.tab_info.Controls.Add(this.LL_length); 
			this.tab_info.Location = new System.Drawing.Point(0, 0); 
			this.tab_info.Name = "tab_info"; 
			this.tab_info.Size = new System.Drawing.Size(232, 162); 
			this.tab_info.Text = "Info"; 
			// 
			// LL_statusVal
			// 
			this.LL_statusVal.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_statusVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_statusVal.ForeColor = System.Drawing.Color.Black; 
			this.LL_statusVal.Location = new System.Drawing.Point(119, 26); 
			this.LL_statusVal.Name = "LL_statusVal"; 
			this.LL_statusVal.Size = new System.Drawing.Size(110, 20); 
			// 
			// LL_status
			// 
			this.LL_status.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_status.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_status.ForeColor = System.Drawing.Color.Black; 
			this.LL_status.Location = new System.Drawing.Point(3, 26); 
			this.LL_status.Name = "LL_status"; 
			this.LL_status.Size = new System.Drawing.Size(110, 20); 
			this.LL_status.Text = "Status:"; 
			this.LL_status.TextAlign = System.Drawing.ContentAlignment.TopRight; 
			// 
			// LL_centroidVal
			// 
			this.LL_centroidVal.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_centroidVal.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular); 
			this.LL_centroidVal.ForeColor = System.Drawing.Color.Black; 
			this.LL_centroidVal.Location = new System.Drawing.Point(99, 118); 
			this.LL_centroidVal.Name = "LL_centroidVal"; 
			this.LL_centroidVal.Size = new System.Drawing.Size(130, 20); 
			// 
			// LL_centroid
			// 
			this.LL_centroid.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_centroid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_centroid.ForeColor = System.Drawing.Color.Black; 
			this.LL_centroid.Location = new System.Drawing.Point(3, 118); 
			this.LL_centroid.Name = "LL_centroid"; 
			this.LL_centroid.Size = new System.Drawing.Size(90, 20); 
			this.LL_centroid.Text = "Centroid:"; 
			this.LL_centroid.TextAlign = System.Drawing.ContentAlignment.TopRight; 
			// 
			// LL_gfxindexVal
			// 
			this.LL_gfxindexVal.Anchor = System.Windows.Forms.AnchorStyles.Bottom; 
			this.LL_gfxindexVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_gfxindexVal.ForeColor = System.Drawing.Color.Black; 
			this.LL_gfxindexVal.Location = new System.Drawing.Point(119, 140); 
			this.LL_gfxindexVal.Name = "LL_gfxindexVal"; 
			this.LL_gfxindexVal.Size = new System.Drawing.Size(110, 20); 
			this.LL_gfxindexVal.Visible = false; 
			// 
			// LL_gfxindex
			// 
			this.LL_gfxindex.Anchor = System.Windows.Forms.AnchorStyles.Bottom; 
			this.LL_gfxindex.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_gfxindex.ForeColor = System.Drawing.Color.Black; 
			this.LL_gfxindex.Location = new System.Drawing.Point(3, 140); 
			this.LL_gfxindex.Name = "LL_gfxindex"; 
			this.LL_gfxindex.Size = new System.Drawing.Size(110, 20); 
			this.LL_gfxindex.Text = "GFX index:"; 
			this.LL_gfxindex.TextAlign = System.Drawing.ContentAlignment.TopRight; 
			this.LL_gfxindex.Visible = false; 
			// 
			// LL_dbtypeVal
			// 
			this.LL_dbtypeVal.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_dbtypeVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_dbtypeVal.ForeColor = System.Drawing.Color.Black; 
			this.LL_dbtypeVal.Location = new System.Drawing.Point(119, 3); 
			this.LL_dbtypeVal.Name = "LL_dbtypeVal"; 
			this.LL_dbtypeVal.Size = new System.Drawing.Size(110, 20); 
			// 
			// LL_dbtype
			// 
			this.LL_dbtype.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_dbtype.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_dbtype.ForeColor = System.Drawing.Color.Black; 
			this.LL_dbtype.Location = new System.Drawing.Point(3, 3); 
			this.LL_dbtype.Name = "LL_dbtype"; 
			this.LL_dbtype.Size = new System.Drawing.Size(110, 20); 
			this.LL_dbtype.Text = "Type:"; 
			this.LL_dbtype.TextAlign = System.Drawing.ContentAlignment.TopRight; 
			// 
			// LL_areaVal
			// 
			this.LL_areaVal.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_areaVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_areaVal.ForeColor = System.Drawing.Color.Black; 
			this.LL_areaVal.Location = new System.Drawing.Point(119, 95); 
			this.LL_areaVal.Name = "LL_areaVal"; 
			this.LL_areaVal.Size = new System.Drawing.Size(110, 20); 
			// 
			// LL_perimeterVal
			// 
			this.LL_perimeterVal.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_perimeterVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_perimeterVal.ForeColor = System.Drawing.Color.Black; 
			this.LL_perimeterVal.Location = new System.Drawing.Point(119, 72); 
			this.LL_perimeterVal.Name = "LL_perimeterVal"; 
			this.LL_perimeterVal.Size = new System.Drawing.Size(110, 20); 
			// 
			// LL_lengthVal
			// 
			this.LL_lengthVal.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_lengthVal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_lengthVal.ForeColor = System.Drawing.Color.Black; 
			this.LL_lengthVal.Location = new System.Drawing.Point(119, 49); 
			this.LL_lengthVal.Name = "LL_lengthVal"; 
			this.LL_lengthVal.Size = new System.Drawing.Size(110, 20); 
			// 
			// LL_area
			// 
			this.LL_area.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_area.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_area.ForeColor = System.Drawing.Color.Black; 
			this.LL_area.Location = new System.Drawing.Point(3, 95); 
			this.LL_area.Name = "LL_area"; 
			this.LL_area.Size = new System.Drawing.Size(110, 20); 
			this.LL_area.Text = "Area:"; 
			this.LL_area.TextAlign = System.Drawing.ContentAlignment.TopRight; 
			// 
			// LL_perimeter
			// 
			this.LL_perimeter.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_perimeter.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_perimeter.ForeColor = System.Drawing.Color.Black; 
			this.LL_perimeter.Location = new System.Drawing.Point(3, 72); 
			this.LL_perimeter.Name = "LL_perimeter"; 
			this.LL_perimeter.Size = new System.Drawing.Size(110, 20); 
			this.LL_perimeter.Text = "Perimeter:"; 
			this.LL_perimeter.TextAlign = System.Drawing.ContentAlignment.TopRight; 
			// 
			// LL_length
			// 
			this.LL_length.Anchor = System.Windows.Forms.AnchorStyles.Top; 
			this.LL_length.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LL_length.ForeColor = System.Drawing.Color.Black; 
			this.LL_length.Location = new System.Drawing.Point(3, 49); 
			this.LL_length.Name = "LL_length"; 
			this.LL_length.Size = new System.Drawing.Size(110, 20); 
			this.LL_length.Text = "Length:"; 
			this.LL_length.TextAlign = System.Drawing.ContentAlignment.TopRight; 
			// 
			// label_texthelper
			// 
			this.label_texthelper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))); 
			this.label_texthelper.BackColor = System.Drawing.Color.White; 
			this.label_texthelper.ForeColor = System.Drawing.Color.Black; 
			this.label_texthelper.Location = new System.Drawing.Point(2, 2); 
			this.label_texthelper.Name = "label_texthelper"; 
			this.label_texthelper.Size = new System.Drawing.Size(212, 22); 
			this.label_texthelper.Text = "[Helper]"; 
			this.label_texthelper.TextAlign = System.Drawing.ContentAlignment.TopCenter; 
			// 
			// button_endkeyboard
			// 
			this.button_endkeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button_endkeyboard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61))))); 
			this.button_endkeyboard.ImageName = "22_enter"; 
			this.button_endkeyboard.Location = new System.Drawing.Point(216, 2); 
			this.button_endkeyboard.Name = "button_endkeyboard"; 
			this.button_endkeyboard.Size = new System.Drawing.Size(22, 22); 
			this.button_endkeyboard.TabIndex = 70; 
			this.button_endkeyboard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_endkeyboard_MouseDown); 
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem_ACCEPT); 
			this.mainMenu1.MenuItems.Add(this.menuItem_CANCEL); 
			// 
			// menuItem_ACCEPT
			// 
			this.menuItem_ACCEPT.Text = "ACCEPT"; 
			this.menuItem_ACCEPT.Click += new System.EventHandler(this.menuItem_ACCEPT_Click); 
			// 
			// menuItem_CANCEL
			// 
			this.menuItem_CANCEL.Text = "CANCEL"; 
			this.menuItem_CANCEL.Click += new System.EventHandler(this.menuItem_CANCEL_Click); 
			// 
			// panel_helper
			// 
			this.panel_helper.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61))))); 
			this.panel_helper.Controls.Add(this.button_endkeyboard); 
			this.panel_helper.Controls.Add(this.label_texthelper); 
			this.panel_helper.Location = new System.Drawing.Point(0, 0); 
			this.panel_helper.Name = "panel_helper"; 
			this.panel_helper.Size = new System.Drawing.Size(240, 26); 
			// 
			// GIS_Editor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F); 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi; 
			this.AutoScroll = true; 
			this.BackColor = System.Drawing.Color.White; 
			this.ClientSize = new System.Drawing.Size(240, 188); 
			this.ControlBox = false; 
			this.Controls.Add(this.tabControl1); 
			this.Controls.Add(this.panel_helper); 
			this.Controls.Add(this.tabControl_hidden); 
			this.Menu = this.mainMenu1; 
			this.MinimizeBox = false; 
			this.Name = "GIS_Editor"; 
			this.Text = "----"; 
			this.TopMost = true; 
			this.Activated += new System.EventHandler(this.GIS_Editor_Activated); 
			this.Load += new System.EventHandler(this.GIS_Editor_Load); 
			this.tabControl1.ResumeLayout(false); 
			this.tab_main.ResumeLayout(false); 
			this.tab_img.ResumeLayout(false); 
			this.tab_sketch.ResumeLayout(false); 
			this.tab_fingerprints.ResumeLayout(false); 
			this.tab_xfile.ResumeLayout(false); 
			this.diamPage.ResumeLayout(false); 
			this.panel_manual.ResumeLayout(false); 
			this.panel_laser.ResumeLayout(false); 
			this.tab_info.ResumeLayout(false); 
			this.panel_helper.ResumeLayout(false); 
			this.ResumeLayout(false); 
		}
	}
}
