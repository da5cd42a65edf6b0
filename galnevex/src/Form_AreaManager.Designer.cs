namespace galnevex
{
    internal partial class Form_AreaManager
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader ch_1;
        private System.Windows.Forms.ColumnHeader ch_2;
        private System.Windows.Forms.ColumnHeader ch_3;
        private System.Windows.Forms.Panel panel_settings;
        private GalsaNor.SOL_ListButton but_filter;
        private GalsaNor.AALabel label_filter;
        private GalsaNor.SOL_O_RoundRectButtonCol BI_ok;
        private GalsaNor.SOL_O_RoundRectButtonCol BI_Close;
        private GalsaNor.SOL_ListButton but_view1;
        private GalsaNor.AALabel label_view3;
        private GalsaNor.AALabel label_view2;
        private GalsaNor.AALabel label_view1;
        private GalsaNor.AALabel label_view;
        private GalsaNor.SOL_ListButton but_view3;
        private GalsaNor.SOL_ListButton but_view2;
        private GalsaNor.AALabel Lab_Fore;
        private GalsaNor.AALabel Lab_Back;
        private GalsaNor.SOL_O_RectButton button_map;
        private GalsaNor.SOL_O_RectButton button_stake;
        private GalsaNor.SOL_O_RectButton button_settings;
        private GalsaNor.SOL_O_RectButton button_close;
        private GalsaNor.AALabel LL_Wait;
        private GalsaNor.AALabel label_table;
        private GalsaNor.SOL_ListButton but_table;
        private GalsaNor.AALabel lab_match;
        private GalsaNor.SOL_ListButton but_match;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.ch_1 = new System.Windows.Forms.ColumnHeader();
            this.ch_2 = new System.Windows.Forms.ColumnHeader();
            this.ch_3 = new System.Windows.Forms.ColumnHeader();
            this.panel_settings = new System.Windows.Forms.Panel();
            this.lab_match = new GalsaNor.AALabel(this.components);
            this.but_match = new GalsaNor.SOL_ListButton(this.components);
            this.but_view3 = new GalsaNor.SOL_ListButton(this.components);
            this.but_view2 = new GalsaNor.SOL_ListButton(this.components);
            this.but_view1 = new GalsaNor.SOL_ListButton(this.components);
            this.but_filter = new GalsaNor.SOL_ListButton(this.components);
            this.label_filter = new GalsaNor.AALabel(this.components);
            this.label_table = new GalsaNor.AALabel(this.components);
            this.but_table = new GalsaNor.SOL_ListButton(this.components);
            this.label_view3 = new GalsaNor.AALabel(this.components);
            this.label_view2 = new GalsaNor.AALabel(this.components);
            this.label_view1 = new GalsaNor.AALabel(this.components);
            this.label_view = new GalsaNor.AALabel(this.components);
            this.BI_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.BI_Close = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.LL_Wait = new GalsaNor.AALabel(this.components);
            this.Lab_Fore = new GalsaNor.AALabel(this.components);
            this.Lab_Back = new GalsaNor.AALabel(this.components);
            this.button_map = new GalsaNor.SOL_O_RectButton();
            this.button_stake = new GalsaNor.SOL_O_RectButton();
            this.button_settings = new GalsaNor.SOL_O_RectButton();
            this.button_close = new GalsaNor.SOL_O_RectButton();
            this.panel_settings.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.Columns.Add(this.ch_1);
            this.listView1.Columns.Add(this.ch_2);
            this.listView1.Columns.Add(this.ch_3);
            this.listView1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(240, 180);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // ch_1
            // 
            this.ch_1.Text = "Unset";
            this.ch_1.Width = 76;
            // 
            // ch_2
            // 
            this.ch_2.Text = "Unset";
            this.ch_2.Width = 74;
            // 
            // ch_3
            // 
            this.ch_3.Text = "Unset";
            this.ch_3.Width = 60;
            // 
            // panel_settings
            // 
            this.panel_settings.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.panel_settings.Controls.Add(this.lab_match);
            this.panel_settings.Controls.Add(this.but_match);
            this.panel_settings.Controls.Add(this.but_view3);
            this.panel_settings.Controls.Add(this.but_view2);
            this.panel_settings.Controls.Add(this.but_view1);
            this.panel_settings.Controls.Add(this.but_filter);
            this.panel_settings.Controls.Add(this.label_filter);
            this.panel_settings.Controls.Add(this.label_table);
            this.panel_settings.Controls.Add(this.but_table);
            this.panel_settings.Controls.Add(this.label_view3);
            this.panel_settings.Controls.Add(this.label_view2);
            this.panel_settings.Controls.Add(this.label_view1);
            this.panel_settings.Controls.Add(this.label_view);
            this.panel_settings.Controls.Add(this.BI_ok);
            this.panel_settings.Controls.Add(this.BI_Close);
            this.panel_settings.Controls.Add(this.LL_Wait);
            this.panel_settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_settings.Location = new System.Drawing.Point(0, 0);
            this.panel_settings.Name = "panel_settings";
            this.panel_settings.Size = new System.Drawing.Size(240, 214);
            this.panel_settings.DoubleClick += new System.EventHandler(this.panel_settings_DoubleClick);
            // 
            // lab_match
            // 
            this.lab_match.Location = new System.Drawing.Point(4, 36);
            this.lab_match.Name = "lab_match";
            this.lab_match.Size = new System.Drawing.Size(76, 18);
            this.lab_match.Text = "Table:";
            this.lab_match.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // but_match
            // 
            this.but_match.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.but_match.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.but_match.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_match.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.but_match.ForeColor = System.Drawing.Color.Black;
            this.but_match.Location = new System.Drawing.Point(80, 32);
            this.but_match.Name = "but_match";
            this.but_match.Sculpted = true;
            this.but_match.SculptLength = 8;
            this.but_match.Size = new System.Drawing.Size(156, 26);
            this.but_match.TabIndex = 66;
            this.but_match.SelectedIndexChanged += new GalsaNor.SOL_ListButton.SelectedIndexChangedHandler(this.but_match_SelectedIndexChanged);
            // 
            // but_view3
            // 
            this.but_view3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.but_view3.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.but_view3.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_view3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.but_view3.ForeColor = System.Drawing.Color.Black;
            this.but_view3.Location = new System.Drawing.Point(23, 136);
            this.but_view3.Name = "but_view3";
            this.but_view3.Sculpted = true;
            this.but_view3.SculptLength = 8;
            this.but_view3.Size = new System.Drawing.Size(213, 26);
            this.but_view3.TabIndex = 53;
            // 
            // but_view2
            // 
            this.but_view2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.but_view2.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.but_view2.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_view2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.but_view2.ForeColor = System.Drawing.Color.Black;
            this.but_view2.Location = new System.Drawing.Point(23, 107);
            this.but_view2.Name = "but_view2";
            this.but_view2.Sculpted = true;
            this.but_view2.SculptLength = 8;
            this.but_view2.Size = new System.Drawing.Size(213, 26);
            this.but_view2.TabIndex = 52;
            // 
            // but_view1
            // 
            this.but_view1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.but_view1.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.but_view1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_view1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.but_view1.ForeColor = System.Drawing.Color.Black;
            this.but_view1.Location = new System.Drawing.Point(23, 78);
            this.but_view1.Name = "but_view1";
            this.but_view1.Sculpted = true;
            this.but_view1.SculptLength = 8;
            this.but_view1.Size = new System.Drawing.Size(213, 26);
            this.but_view1.TabIndex = 51;
            // 
            // but_filter
            // 
            this.but_filter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.but_filter.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.but_filter.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_filter.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.but_filter.ForeColor = System.Drawing.Color.Black;
            this.but_filter.Location = new System.Drawing.Point(5, 184);
            this.but_filter.Name = "but_filter";
            this.but_filter.Sculpted = true;
            this.but_filter.SculptLength = 8;
            this.but_filter.Size = new System.Drawing.Size(140, 26);
            this.but_filter.TabIndex = 49;
            this.but_filter.SelectedIndexChanged += new GalsaNor.SOL_ListButton.SelectedIndexChangedHandler(this.but_filter_SelectedIndexChanged);
            // 
            // label_filter
            // 
            this.label_filter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filter.Location = new System.Drawing.Point(5, 166);
            this.label_filter.Name = "label_filter";
            this.label_filter.Size = new System.Drawing.Size(140, 18);
            this.label_filter.Text = "Filter:";
            // 
            // label_table
            // 
            this.label_table.Location = new System.Drawing.Point(4, 7);
            this.label_table.Name = "label_table";
            this.label_table.Size = new System.Drawing.Size(76, 18);
            this.label_table.Text = "Table:";
            this.label_table.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // but_table
            // 
            this.but_table.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.but_table.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.but_table.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_table.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.but_table.ForeColor = System.Drawing.Color.Black;
            this.but_table.Location = new System.Drawing.Point(80, 3);
            this.but_table.Name = "but_table";
            this.but_table.Sculpted = true;
            this.but_table.SculptLength = 8;
            this.but_table.Size = new System.Drawing.Size(156, 26);
            this.but_table.TabIndex = 58;
            this.but_table.SelectedIndexChanged += new GalsaNor.SOL_ListButton.SelectedIndexChangedHandler(this.but_table_SelectedIndexChanged);
            // 
            // label_view3
            // 
            this.label_view3.Location = new System.Drawing.Point(3, 137);
            this.label_view3.Name = "label_view3";
            this.label_view3.Size = new System.Drawing.Size(20, 24);
            this.label_view3.Text = "3.";
            this.label_view3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label_view2
            // 
            this.label_view2.Location = new System.Drawing.Point(3, 108);
            this.label_view2.Name = "label_view2";
            this.label_view2.Size = new System.Drawing.Size(20, 24);
            this.label_view2.Text = "2.";
            this.label_view2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label_view1
            // 
            this.label_view1.Location = new System.Drawing.Point(3, 79);
            this.label_view1.Name = "label_view1";
            this.label_view1.Size = new System.Drawing.Size(20, 24);
            this.label_view1.Text = "1.";
            this.label_view1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label_view
            // 
            this.label_view.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label_view.Location = new System.Drawing.Point(23, 60);
            this.label_view.Name = "label_view";
            this.label_view.Size = new System.Drawing.Size(213, 18);
            this.label_view.Text = "View:";
            // 
            // BI_ok
            // 
            this.BI_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BI_ok.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.BI_ok.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BI_ok.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BI_ok.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_ok.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.BI_ok.Location = new System.Drawing.Point(151, 170);
            this.BI_ok.Name = "BI_ok";
            this.BI_ok.Size = new System.Drawing.Size(40, 40);
            this.BI_ok.TabIndex = 48;
            this.BI_ok.Click += new System.EventHandler(this.BI_ok_Click);
            // 
            // BI_Close
            // 
            this.BI_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BI_Close.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.BI_Close.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_Close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BI_Close.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BI_Close.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
            this.BI_Close.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.BI_Close.Location = new System.Drawing.Point(196, 170);
            this.BI_Close.Name = "BI_Close";
            this.BI_Close.Size = new System.Drawing.Size(40, 40);
            this.BI_Close.TabIndex = 47;
            this.BI_Close.Click += new System.EventHandler(this.BI_Close_Click);
            // 
            // LL_Wait
            // 
            this.LL_Wait.BackColor = System.Drawing.Color.Gainsboro;
            this.LL_Wait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LL_Wait.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.LL_Wait.ForeColor = System.Drawing.Color.DarkGray;
            this.LL_Wait.Location = new System.Drawing.Point(0, 0);
            this.LL_Wait.Name = "LL_Wait";
            this.LL_Wait.Size = new System.Drawing.Size(240, 214);
            this.LL_Wait.Text = "Loading data...";
            this.LL_Wait.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Lab_Fore
            // 
            this.Lab_Fore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Lab_Fore.BackColor = System.Drawing.Color.DarkGreen;
            this.Lab_Fore.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Lab_Fore.ForeColor = System.Drawing.Color.White;
            this.Lab_Fore.Location = new System.Drawing.Point(1, 180);
            this.Lab_Fore.Name = "Lab_Fore";
            this.Lab_Fore.Size = new System.Drawing.Size(86, 17);
            this.Lab_Fore.Text = "Foreground";
            // 
            // Lab_Back
            // 
            this.Lab_Back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Lab_Back.BackColor = System.Drawing.Color.LavenderBlush;
            this.Lab_Back.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Lab_Back.ForeColor = System.Drawing.Color.Black;
            this.Lab_Back.Location = new System.Drawing.Point(1, 197);
            this.Lab_Back.Name = "Lab_Back";
            this.Lab_Back.Size = new System.Drawing.Size(86, 17);
            this.Lab_Back.Text = "Background";
            // 
            // button_map
            // 
            this.button_map.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_map.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_map.Edges_Horiz = true;
            this.button_map.Edges_Vert = true;
            this.button_map.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_map.Location = new System.Drawing.Point(91, 180);
            this.button_map.Name = "button_map";
            this.button_map.Size = new System.Drawing.Size(34, 34);
            this.button_map.TabIndex = 1;
            this.button_map.Click += new System.EventHandler(this.button_map_Click);
            // 
            // button_stake
            // 
            this.button_stake.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_stake.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_stake.Edges_Horiz = true;
            this.button_stake.Edges_Vert = true;
            this.button_stake.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_stake.Location = new System.Drawing.Point(129, 180);
            this.button_stake.Name = "button_stake";
            this.button_stake.Size = new System.Drawing.Size(34, 34);
            this.button_stake.TabIndex = 5;
            this.button_stake.Click += new System.EventHandler(this.button_stake_Click);
            // 
            // button_settings
            // 
            this.button_settings.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_settings.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_settings.Edges_Horiz = true;
            this.button_settings.Edges_Vert = true;
            this.button_settings.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_settings.Location = new System.Drawing.Point(167, 180);
            this.button_settings.Name = "button_settings";
            this.button_settings.Size = new System.Drawing.Size(34, 34);
            this.button_settings.TabIndex = 6;
            this.button_settings.Click += new System.EventHandler(this.button_settings_Click);
            // 
            // button_close
            // 
            this.button_close.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_close.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_close.Edges_Horiz = true;
            this.button_close.Edges_Vert = true;
            this.button_close.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.button_close.Location = new System.Drawing.Point(205, 180);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(34, 34);
            this.button_close.TabIndex = 7;
            this.button_close.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // Form_AreaManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.ClientSize = new System.Drawing.Size(240, 214);
            this.ControlBox = false;
            this.Controls.Add(this.panel_settings);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.button_settings);
            this.Controls.Add(this.button_stake);
            this.Controls.Add(this.button_map);
            this.Controls.Add(this.Lab_Fore);
            this.Controls.Add(this.Lab_Back);
            this.Controls.Add(this.listView1);
            this.MinimizeBox = false;
            this.Name = "Form_AreaManager";
            this.Text = "Table Manager";
            this.Activated += new System.EventHandler(this.Form_AreaManager_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_AreaManager_Closing);
            this.panel_settings.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
