namespace galnevex
{
    partial class Form_FeatureCreator
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu FC_Menu;
        private System.Windows.Forms.MenuItem menuItem_OK;
        private System.Windows.Forms.MenuItem menuItem_Cancel;
        private penmapcore.net.TextBoxPop textBox_FeatName;
        private GalsaNor.AALabel label_FeatName;
        private GalsaNor.AALabel label_Page;
        private GalsaNor.AALabel label_GIS;
        private GalsaNor.AALabel label_Layer;
        private GalsaNor.AALabel label_GFX;
        private GalsaNor.AALabel label_FeatType;
        private GalsaNor.AALabel label_Dims;
        private GalsaNor.AALabel label_Symbol;
        private penmapcore.net.NumBoxPop numBoxPop_Width;
        private penmapcore.net.NumBoxPop numBoxPop_Height;
        private penmapcore.net.NumBoxPop numBoxPop_Rotation;
        private System.Windows.Forms.ComboBox comboBox_Layer;
        private System.Windows.Forms.ComboBox comboBox_Page;
        private System.Windows.Forms.ComboBox comboBox_GIS;
        private System.Windows.Forms.ComboBox comboBox_FeatType;
        private System.Windows.Forms.ComboBox comboBox_GFX;
        private System.Windows.Forms.ComboBox comboBox_Symbol;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.ComboBox comboBox_Pointstyle;
        private GalsaNor.AALabel label_Pointstyle;
        private GalsaNor.AALabel label_rad;
        private GalsaNor.AALabel label_Code;
        private penmapcore.net.TextBoxPop textBox_Code;
        private ClickLabel CL_Auto;
        private GalsaNor.AALabel label_width;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FC_Menu = new System.Windows.Forms.MainMenu();
            this.menuItem_OK = new System.Windows.Forms.MenuItem();
            this.menuItem_Cancel = new System.Windows.Forms.MenuItem();
            this.label_FeatName = new GalsaNor.AALabel(this.components);
            this.label_Page = new GalsaNor.AALabel(this.components);
            this.label_GIS = new GalsaNor.AALabel(this.components);
            this.label_Layer = new GalsaNor.AALabel(this.components);
            this.label_GFX = new GalsaNor.AALabel(this.components);
            this.label_FeatType = new GalsaNor.AALabel(this.components);
            this.label_Dims = new GalsaNor.AALabel(this.components);
            this.label_Symbol = new GalsaNor.AALabel(this.components);
            this.comboBox_Layer = new System.Windows.Forms.ComboBox();
            this.comboBox_Page = new System.Windows.Forms.ComboBox();
            this.comboBox_GIS = new System.Windows.Forms.ComboBox();
            this.comboBox_FeatType = new System.Windows.Forms.ComboBox();
            this.comboBox_GFX = new System.Windows.Forms.ComboBox();
            this.comboBox_Symbol = new System.Windows.Forms.ComboBox();
            this.numBoxPop_Rotation = new penmapcore.net.NumBoxPop(this.components);
            this.numBoxPop_Height = new penmapcore.net.NumBoxPop(this.components);
            this.numBoxPop_Width = new penmapcore.net.NumBoxPop(this.components);
            this.textBox_FeatName = new penmapcore.net.TextBoxPop(this.components);
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.comboBox_Pointstyle = new System.Windows.Forms.ComboBox();
            this.label_Pointstyle = new GalsaNor.AALabel(this.components);
            this.label_rad = new GalsaNor.AALabel(this.components);
            this.label_Code = new GalsaNor.AALabel(this.components);
            this.textBox_Code = new penmapcore.net.TextBoxPop(this.components);
            this.CL_Auto = new ClickLabel();
            this.label_width = new GalsaNor.AALabel(this.components);
            this.SuspendLayout();
            // 
            // FC_Menu
            // 
            this.FC_Menu.MenuItems.Add(this.menuItem_OK);
            this.FC_Menu.MenuItems.Add(this.menuItem_Cancel);
            // 
            // menuItem_OK
            // 
            this.menuItem_OK.Text = "Save";
            this.menuItem_OK.Click += new System.EventHandler(this.menuItem_OK_Click);
            // 
            // menuItem_Cancel
            // 
            this.menuItem_Cancel.Text = "Cancel";
            this.menuItem_Cancel.Click += new System.EventHandler(this.menuItem_Cancel_Click);
            // 
            // label_FeatName
            // 
            this.label_FeatName.Location = new System.Drawing.Point(3, 1);
            this.label_FeatName.Name = "label_FeatName";
            this.label_FeatName.Size = new System.Drawing.Size(97, 17);
            this.label_FeatName.Text = "Feature name:";
            // 
            // label_Page
            // 
            this.label_Page.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Page.Location = new System.Drawing.Point(146, 1);
            this.label_Page.Name = "label_Page";
            this.label_Page.Size = new System.Drawing.Size(41, 17);
            this.label_Page.Text = "Page:";
            // 
            // label_GIS
            // 
            this.label_GIS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_GIS.Location = new System.Drawing.Point(89, 47);
            this.label_GIS.Name = "label_GIS";
            this.label_GIS.Size = new System.Drawing.Size(148, 17);
            this.label_GIS.Text = "GIS:";
            // 
            // label_Layer
            // 
            this.label_Layer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Layer.Location = new System.Drawing.Point(89, 93);
            this.label_Layer.Name = "label_Layer";
            this.label_Layer.Size = new System.Drawing.Size(148, 17);
            this.label_Layer.Text = "Layer:";
            // 
            // label_GFX
            // 
            this.label_GFX.Location = new System.Drawing.Point(3, 93);
            this.label_GFX.Name = "label_GFX";
            this.label_GFX.Size = new System.Drawing.Size(80, 17);
            this.label_GFX.Text = "Graphic element:";
            // 
            // label_FeatType
            // 
            this.label_FeatType.Location = new System.Drawing.Point(3, 47);
            this.label_FeatType.Name = "label_FeatType";
            this.label_FeatType.Size = new System.Drawing.Size(80, 17);
            this.label_FeatType.Text = "Feature type:";
            // 
            // label_Dims
            // 
            this.label_Dims.Location = new System.Drawing.Point(3, 139);
            this.label_Dims.Name = "label_Dims";
            this.label_Dims.Size = new System.Drawing.Size(111, 17);
            this.label_Dims.Text = "Dimensions:";
            // 
            // label_Symbol
            // 
            this.label_Symbol.Location = new System.Drawing.Point(119, 139);
            this.label_Symbol.Name = "label_Symbol";
            this.label_Symbol.Size = new System.Drawing.Size(111, 17);
            this.label_Symbol.Text = "Symbol name:";
            // 
            // comboBox_Layer
            // 
            this.comboBox_Layer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Layer.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox_Layer.Location = new System.Drawing.Point(89, 111);
            this.comboBox_Layer.Name = "comboBox_Layer";
            this.comboBox_Layer.Size = new System.Drawing.Size(148, 25);
            this.comboBox_Layer.TabIndex = 38;
            // 
            // comboBox_Page
            // 
            this.comboBox_Page.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Page.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox_Page.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox_Page.Location = new System.Drawing.Point(146, 19);
            this.comboBox_Page.Name = "comboBox_Page";
            this.comboBox_Page.Size = new System.Drawing.Size(91, 25);
            this.comboBox_Page.TabIndex = 39;
            this.comboBox_Page.SelectedIndexChanged += new System.EventHandler(this.comboBox_Page_SelectedIndexChanged);
            // 
            // comboBox_GIS
            // 
            this.comboBox_GIS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_GIS.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox_GIS.Location = new System.Drawing.Point(89, 65);
            this.comboBox_GIS.Name = "comboBox_GIS";
            this.comboBox_GIS.Size = new System.Drawing.Size(148, 25);
            this.comboBox_GIS.TabIndex = 40;
            // 
            // comboBox_FeatType
            // 
            this.comboBox_FeatType.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox_FeatType.Location = new System.Drawing.Point(3, 65);
            this.comboBox_FeatType.Name = "comboBox_FeatType";
            this.comboBox_FeatType.Size = new System.Drawing.Size(80, 25);
            this.comboBox_FeatType.TabIndex = 41;
            this.comboBox_FeatType.SelectedIndexChanged += new System.EventHandler(this.comboBox_FeatType_SelectedIndexChanged);
            // 
            // comboBox_GFX
            // 
            this.comboBox_GFX.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox_GFX.Location = new System.Drawing.Point(3, 111);
            this.comboBox_GFX.Name = "comboBox_GFX";
            this.comboBox_GFX.Size = new System.Drawing.Size(80, 25);
            this.comboBox_GFX.TabIndex = 42;
            this.comboBox_GFX.SelectedIndexChanged += new System.EventHandler(this.comboBox_GFX_SelectedIndexChanged);
            // 
            // comboBox_Symbol
            // 
            this.comboBox_Symbol.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox_Symbol.Location = new System.Drawing.Point(119, 157);
            this.comboBox_Symbol.Name = "comboBox_Symbol";
            this.comboBox_Symbol.Size = new System.Drawing.Size(111, 25);
            this.comboBox_Symbol.TabIndex = 43;
            // 
            // numBoxPop_Rotation
            // 
            this.numBoxPop_Rotation.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.numBoxPop_Rotation.Location = new System.Drawing.Point(84, 157);
            this.numBoxPop_Rotation.Name = "numBoxPop_Rotation";
            this.numBoxPop_Rotation.Size = new System.Drawing.Size(33, 22);
            this.numBoxPop_Rotation.TabIndex = 29;
            // 
            // numBoxPop_Height
            // 
            this.numBoxPop_Height.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.numBoxPop_Height.Location = new System.Drawing.Point(45, 157);
            this.numBoxPop_Height.Name = "numBoxPop_Height";
            this.numBoxPop_Height.Size = new System.Drawing.Size(33, 22);
            this.numBoxPop_Height.TabIndex = 28;
            // 
            // numBoxPop_Width
            // 
            this.numBoxPop_Width.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.numBoxPop_Width.Location = new System.Drawing.Point(6, 157);
            this.numBoxPop_Width.Name = "numBoxPop_Width";
            this.numBoxPop_Width.Size = new System.Drawing.Size(33, 22);
            this.numBoxPop_Width.TabIndex = 27;
            // 
            // textBox_FeatName
            // 
            this.textBox_FeatName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.textBox_FeatName.Location = new System.Drawing.Point(3, 19);
            this.textBox_FeatName.Name = "textBox_FeatName";
            this.textBox_FeatName.Size = new System.Drawing.Size(97, 22);
            this.textBox_FeatName.TabIndex = 4;
            // 
            // comboBox_Pointstyle
            // 
            this.comboBox_Pointstyle.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox_Pointstyle.Location = new System.Drawing.Point(119, 157);
            this.comboBox_Pointstyle.Name = "comboBox_Pointstyle";
            this.comboBox_Pointstyle.Size = new System.Drawing.Size(117, 25);
            this.comboBox_Pointstyle.TabIndex = 53;
            // 
            // label_Pointstyle
            // 
            this.label_Pointstyle.Location = new System.Drawing.Point(119, 139);
            this.label_Pointstyle.Name = "label_Pointstyle";
            this.label_Pointstyle.Size = new System.Drawing.Size(117, 17);
            this.label_Pointstyle.Text = "Point style:";
            // 
            // label_rad
            // 
            this.label_rad.Location = new System.Drawing.Point(0, 162);
            this.label_rad.Name = "label_rad";
            this.label_rad.Size = new System.Drawing.Size(82, 17);
            this.label_rad.Text = "Radius:";
            this.label_rad.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Code
            // 
            this.label_Code.Location = new System.Drawing.Point(106, 1);
            this.label_Code.Name = "label_Code";
            this.label_Code.Size = new System.Drawing.Size(34, 17);
            this.label_Code.Text = "Code:";
            // 
            // textBox_Code
            // 
            this.textBox_Code.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.textBox_Code.Location = new System.Drawing.Point(106, 19);
            this.textBox_Code.Name = "textBox_Code";
            this.textBox_Code.Size = new System.Drawing.Size(34, 22);
            this.textBox_Code.TabIndex = 64;
            // 
            // CL_Auto
            // 
            this.CL_Auto.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(206)))), ((int)(((byte)(222)))));
            this.CL_Auto.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.CL_Auto.ForeColor = System.Drawing.Color.DarkBlue;
            this.CL_Auto.Location = new System.Drawing.Point(3, 139);
            this.CL_Auto.Name = "CL_Auto";
            this.CL_Auto.Size = new System.Drawing.Size(111, 17);
            this.CL_Auto.TabIndex = 75;
            this.CL_Auto.Text = "Dims. (Initial)";
            this.CL_Auto.Click += new System.EventHandler(this.CL_Auto_Click);
            // 
            // label_width
            // 
            this.label_width.Location = new System.Drawing.Point(0, 162);
            this.label_width.Name = "label_width";
            this.label_width.Size = new System.Drawing.Size(43, 17);
            this.label_width.Text = "Wdt.:";
            this.label_width.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Form_FeatureCreator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.ClientSize = new System.Drawing.Size(240, 188);
            this.ControlBox = false;
            this.Controls.Add(this.label_width);
            this.Controls.Add(this.CL_Auto);
            this.Controls.Add(this.label_Code);
            this.Controls.Add(this.textBox_Code);
            this.Controls.Add(this.label_rad);
            this.Controls.Add(this.comboBox_Pointstyle);
            this.Controls.Add(this.label_Pointstyle);
            this.Controls.Add(this.comboBox_Symbol);
            this.Controls.Add(this.comboBox_GFX);
            this.Controls.Add(this.comboBox_FeatType);
            this.Controls.Add(this.comboBox_GIS);
            this.Controls.Add(this.comboBox_Page);
            this.Controls.Add(this.comboBox_Layer);
            this.Controls.Add(this.numBoxPop_Rotation);
            this.Controls.Add(this.numBoxPop_Height);
            this.Controls.Add(this.numBoxPop_Width);
            this.Controls.Add(this.label_Dims);
            this.Controls.Add(this.label_Symbol);
            this.Controls.Add(this.label_GFX);
            this.Controls.Add(this.label_FeatType);
            this.Controls.Add(this.label_GIS);
            this.Controls.Add(this.label_Layer);
            this.Controls.Add(this.label_Page);
            this.Controls.Add(this.label_FeatName);
            this.Controls.Add(this.textBox_FeatName);
            this.Menu = this.FC_Menu;
            this.MinimizeBox = false;
            this.Name = "Form_FeatureCreator";
            this.Text = "Add Feature";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
