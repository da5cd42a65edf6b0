using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;
using static penmapcore.net.@global;
using System.Globalization;

namespace galnevex {
	public class Form_ProjectProperties : GalsaNor.AAForm {
		private penmapcore.net.intaface intface;
		public string Tags {
			get {
				return projectTags;
			}
		}
		public string Comment {
			get {
				return projectComment;
			}
		}
		private string projectTags = "";
		private string projectComment = "";

		private System.ComponentModel.IContainer components;
		private penmapcore.net.TextBoxPop textBox_tags;
		private GalsaNor.AALabel label_name;
		private GalsaNor.AALabel label3;
		private System.Windows.Forms.TextBox textBox_comment;
		private GalsaNor.AALabel label4;
		private GalsaNor.AALabel label_creation;
		private GalsaNor.AALabel label_modified;
		private GalsaNor.AALabel label_size;
		private GalsaNor.AALabel label_creationVal;
		private GalsaNor.AALabel label_modifiedVal;
		private GalsaNor.AALabel label_sizeVal;
		private MainMenu mainMenu1;
		private MenuItem menuItem_ok;
		private MenuItem menuItem_cancel;
		private System.Windows.Forms.PictureBox pictureBoxSearch;

		public Form_ProjectProperties( penmapcore.net.intaface iface, string projname, string projtags, string comment, DateTime creation, DateTime modified, long filesize, bool multiMode ) {
			intface = iface;
			InitializeComponent();
			this.intface.TextBoxPoppedEvent += new penmapcore.net.intaface.TextBoxPoppedHandler( intface_TextBoxPoppedEvent );
			this.intface.PoppedBoxEndedEvent += new penmapcore.net.intaface.PoppedBoxEnded( intface_PoppedBoxEndedEvent );
			this.pictureBoxSearch.Image = penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable( "#L_Tags" );

			this.label_name.Text = projname;
			this.label_creationVal.Text = creation.ToShortDateString() + " " + creation.ToShortTimeString();
			this.label_modifiedVal.Text = modified.ToShortDateString() + " " + modified.ToShortTimeString();
			if( filesize >= ( 1 << 20 ) ) {
				this.label_sizeVal.Text = ( filesize / 1024.0 / 1024.0 ).ToString( "F1", NumberFormatInfo.InvariantInfo ) + " MB";
			} else {
				this.label_sizeVal.Text = ( filesize / 1024.0 ).ToString( "F1", NumberFormatInfo.InvariantInfo ) + " KB";
			}
			this.projectTags = projtags;
			this.textBox_tags.Text = projtags;
			if( multiMode ) {
				this.label_name.Visible = false;
				this.projectComment = string.Empty;
				this.textBox_comment.Text = string.Empty;
				this.textBox_comment.Enabled = false;
				this.label_creationVal.Text = "---";
				this.label_sizeVal.Text = "---";
			} else {
				this.projectComment = comment;
				this.textBox_comment.Text = comment;
			}
			this.Refresh();
		}

		private void intface_PoppedBoxEndedEvent( object sender, EventArgs fe ) {
			try {
				TopMost = true;
			} catch { }
		}

		private void intface_TextBoxPoppedEvent( object sender, EventArgs fe ) {
			try {
				this.TopMost = false;
				this.SendToBack();
			} catch { }
		}

		private void ClearSubscription() {
			try {
				this.intface.PoppedBoxEndedEvent -= new penmapcore.net.intaface.PoppedBoxEnded( intface_PoppedBoxEndedEvent );
			} catch { }
			try {
				this.intface.TextBoxPoppedEvent -= new penmapcore.net.intaface.TextBoxPoppedHandler( intface_TextBoxPoppedEvent );
			} catch { }
		}

		protected override bool AdditionalManualTranslation() {
			if( this.menuItem_ok != null ) {
				this.menuItem_ok.Text = AATools.GetTrText( "_gl_OK" );
				this.menuItem_cancel.Text = AATools.GetTrText( "_gu_CANCEL" );
				return true;
			} else {
				return false;
			}
		}

		private void menuItem_cancel_Click( object sender, EventArgs e ) {
			ClearSubscription();
			this.DialogResult = DialogResult.Cancel;
		}

		private void menuItem_ok_Click( object sender, EventArgs e ) {
			this.projectTags = this.textBox_tags.Text;
			this.projectComment = this.textBox_comment.Text;
			Form_TagCloud.UpdateTagsMany( this.projectTags );
			ClearSubscription();
			this.DialogResult = DialogResult.OK;
		}

		private void pictureBoxSearch_Click( object sender, EventArgs e ) {
			Form_TagCloud frm = new Form_TagCloud( new Rectangle() );
			if( frm.ShowDialog() == System.Windows.Forms.DialogResult.OK ) {
				frm.UpdateTextBox( this.textBox_tags );
			}
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.textBox_tags = new penmapcore.net.TextBoxPop( this.components );
			this.label_name = new GalsaNor.AALabel( this.components );
			this.label3 = new GalsaNor.AALabel( this.components );
			this.textBox_comment = new System.Windows.Forms.TextBox();
			this.label4 = new GalsaNor.AALabel( this.components );
			this.label_creation = new GalsaNor.AALabel( this.components );
			this.label_modified = new GalsaNor.AALabel( this.components );
			this.label_size = new GalsaNor.AALabel( this.components );
			this.label_creationVal = new GalsaNor.AALabel( this.components );
			this.label_modifiedVal = new GalsaNor.AALabel( this.components );
			this.label_sizeVal = new GalsaNor.AALabel( this.components );
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem_ok = new System.Windows.Forms.MenuItem();
			this.menuItem_cancel = new System.Windows.Forms.MenuItem();
			this.pictureBoxSearch = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// textBox_tags
			// 
			this.textBox_tags.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.textBox_tags.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold );
			this.textBox_tags.ForeColor = System.Drawing.Color.Black;
			this.textBox_tags.Location = new System.Drawing.Point( 12, 126 );
			this.textBox_tags.Name = "textBox_tags";
			this.textBox_tags.poptitle = "";
			this.textBox_tags.presetsfile = "";
			this.textBox_tags.Size = new System.Drawing.Size( 180, 26 );
			this.textBox_tags.TabIndex = 8;
			this.textBox_tags.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label_name
			// 
			this.label_name.BackColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 224 ) ), ( ( System.Byte )( 224 ) ), ( ( System.Byte )( 224 ) ) );
			this.label_name.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold );
			this.label_name.ForeColor = System.Drawing.Color.Black;
			this.label_name.Location = new System.Drawing.Point( 0, 0 );
			this.label_name.Name = "label_name";
			this.label_name.Size = new System.Drawing.Size( 240, 24 );
			this.label_name.Text = "Project Name";
			this.label_name.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold );
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point( 5, 102 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 174, 22 );
			this.label3.Text = "Tags:";
			// 
			// textBox_comment
			// 
			this.textBox_comment.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.textBox_comment.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold );
			this.textBox_comment.ForeColor = System.Drawing.Color.Black;
			this.textBox_comment.Location = new System.Drawing.Point( 12, 179 );
			this.textBox_comment.Multiline = true;
			this.textBox_comment.Name = "textBox_comment";
			this.textBox_comment.Size = new System.Drawing.Size( 217, 80 );
			this.textBox_comment.TabIndex = 10;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold );
			this.label4.ForeColor = System.Drawing.Color.Black;
			this.label4.Location = new System.Drawing.Point( 5, 155 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 174, 22 );
			this.label4.Text = "Comments:";
			// 
			// label_creation
			// 
			this.label_creation.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Regular );
			this.label_creation.ForeColor = System.Drawing.Color.Black;
			this.label_creation.Location = new System.Drawing.Point( 5, 28 );
			this.label_creation.Name = "label_creation";
			this.label_creation.Size = new System.Drawing.Size( 110, 22 );
			this.label_creation.Text = "Creation date:";
			// 
			// label_modified
			// 
			this.label_modified.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Regular );
			this.label_modified.ForeColor = System.Drawing.Color.Black;
			this.label_modified.Location = new System.Drawing.Point( 5, 53 );
			this.label_modified.Name = "label_modified";
			this.label_modified.Size = new System.Drawing.Size( 110, 22 );
			this.label_modified.Text = "Last modified:";
			// 
			// label_size
			// 
			this.label_size.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Regular );
			this.label_size.ForeColor = System.Drawing.Color.Black;
			this.label_size.Location = new System.Drawing.Point( 5, 78 );
			this.label_size.Name = "label_size";
			this.label_size.Size = new System.Drawing.Size( 110, 22 );
			this.label_size.Text = "Filesize:";
			// 
			// label_creationVal
			// 
			this.label_creationVal.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Regular );
			this.label_creationVal.ForeColor = System.Drawing.Color.Black;
			this.label_creationVal.Location = new System.Drawing.Point( 119, 28 );
			this.label_creationVal.Name = "label_creationVal";
			this.label_creationVal.Size = new System.Drawing.Size( 110, 22 );
			this.label_creationVal.Text = "?";
			// 
			// label_modifiedVal
			// 
			this.label_modifiedVal.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Regular );
			this.label_modifiedVal.ForeColor = System.Drawing.Color.Black;
			this.label_modifiedVal.Location = new System.Drawing.Point( 119, 53 );
			this.label_modifiedVal.Name = "label_modifiedVal";
			this.label_modifiedVal.Size = new System.Drawing.Size( 110, 22 );
			this.label_modifiedVal.Text = "?";
			// 
			// label_sizeVal
			// 
			this.label_sizeVal.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Regular );
			this.label_sizeVal.ForeColor = System.Drawing.Color.Black;
			this.label_sizeVal.Location = new System.Drawing.Point( 119, 78 );
			this.label_sizeVal.Name = "label_sizeVal";
			this.label_sizeVal.Size = new System.Drawing.Size( 110, 22 );
			this.label_sizeVal.Text = "?";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add( this.menuItem_ok );
			this.mainMenu1.MenuItems.Add( this.menuItem_cancel );
			// 
			// menuItem_ok
			// 
			this.menuItem_ok.Text = "OK";
			this.menuItem_ok.Click += new System.EventHandler( this.menuItem_ok_Click );
			// 
			// menuItem_cancel
			// 
			this.menuItem_cancel.Text = "CANCEL";
			this.menuItem_cancel.Click += new System.EventHandler( this.menuItem_cancel_Click );
			// 
			// pictureBoxSearch
			// 
			this.pictureBoxSearch.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pictureBoxSearch.BackColor = System.Drawing.Color.White;
			this.pictureBoxSearch.Location = new System.Drawing.Point( 192, 127 );
			this.pictureBoxSearch.Name = "pictureBoxSearch";
			this.pictureBoxSearch.Size = new System.Drawing.Size( 36, 24 );
			this.pictureBoxSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxSearch.Click += new System.EventHandler( this.pictureBoxSearch_Click );
			// 
			// Form_ProjectProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 128 ) ), ( ( System.Byte )( 155 ) ), ( ( System.Byte )( 188 ) ) );
			this.ClientSize = new System.Drawing.Size( 240, 268 );
			this.ControlBox = false;
			this.Controls.Add( this.pictureBoxSearch );
			this.Controls.Add( this.label_sizeVal );
			this.Controls.Add( this.label_modifiedVal );
			this.Controls.Add( this.label_creationVal );
			this.Controls.Add( this.label_size );
			this.Controls.Add( this.label_modified );
			this.Controls.Add( this.label_creation );
			this.Controls.Add( this.label4 );
			this.Controls.Add( this.textBox_comment );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.label_name );
			this.Controls.Add( this.textBox_tags );
			this.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Form_ProjectProperties";
			this.Text = "Properties";
			this.ResumeLayout( false );

		}

		#endregion
	}
}
