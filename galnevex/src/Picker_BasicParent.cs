/*
 * Base for small pickers that place themselves on a main panel and report the chosen button's
 * function number through PickerBasic_Event. Subclasses fill buttons with SetOneButton or clear
 * them with BlankOneButton, and route clicks to ProcessButtonClick. ProcessButtonClick raises the
 * event with that number unless the button holds the blank marker -99. Present must run to show
 * the picker, since it adds the picker to the panel and takes pointer capture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;
using System.Resources;

using GalsaNor;
using penmapcore.net;
using penmapcore.net.InstanceData;
using penmapcore.net.FeatureHandling;

namespace galnevex
{
	public class Picker_BasicParent : GalsaNor.SOL_ModalSelector
	{
		#region Dialog Elements

		#endregion

		#region Event Elements
		public delegate void PickerBasic_EventHandler(object sender, penmapcore.net.MultiPurposeEventArgs e);
		public virtual event PickerBasic_EventHandler PickerBasic_Event; // the event
		#endregion

		#region Our Elements

		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructors

		public Picker_BasicParent()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Stores the vertical band used by Present and subscribes the caller's handler, so that
		/// handler receives every selection.
		/// </summary>
		public Picker_BasicParent(PickerBasic_EventHandler Desthandler,int topRef,int bottomRef)
		{
			InitializeComponent();
			this.topref=topRef;
			this.bottomref=bottomRef;
			PickerBasic_Event+=new PickerBasic_EventHandler(Desthandler);
		}

		#endregion

		public virtual void Send_PickerBasic_Event(int sel)
		{
			MultiPurposeEventArgs args=new MultiPurposeEventArgs(true,sel);
			if(PickerBasic_Event!=null)PickerBasic_Event(this,args);
		}

		#region Presentation
	
		public override void Present(SOL_MainPanel MainPanel,Control Creator)
		{
			// When the band is valid, the picker is centred inside it. For example, topref 100,
			// bottomref 300 and Height 190 give Top 105, while a band narrower than the picker
			// gives a negative Top that is clamped to 0.
			if(this.topref>=0 && this.bottomref>this.topref)
			{
				this.Top=topref+(bottomref-topref-this.Height)/2;
				if(Top<0)Top=0;
			}
			else this.Top=(MainPanel.Height-this.Height)/2;
			this.Left=(MainPanel.Width-this.Width)/2;

			MainPanel.Controls.Add(this);
			this.Show();
			this.BringToFront();
			// Capture keeps pointer input on this picker while it is shown.
			this.Capture=true;
		}

		#endregion

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PickerBasicParent
			//
			this.AutoScaleDimensions=new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor=System.Drawing.Color.FromArgb(((System.Byte)(61)),((System.Byte)(61)),((System.Byte)(61)));
			this.ForeColor=System.Drawing.Color.White;
			this.Name="PickerBasicParent";
			this.ResumeLayout(false);

		}

		#region Button Handling

		protected void SetOneButton(SOL_O_PlainButton btn,string Text,string iconame,int butID,bool enabled)
		{
			btn.Text=AATools.GetTrText(AATools.GetFullName(btn),Text);
			btn.ButtonFunction=butID;
			if(iconame!="")
			{
				btn.image=@penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable(iconame);
			}

			btn.Enabled=enabled;
		}

		/// <summary>
		/// -99 marks a blank button, and ProcessButtonClick raises no event for it.
		/// </summary>
		protected void BlankOneButton(SOL_O_PlainButton btn)
		{
			btn.Text="";
			btn.ButtonFunction=-99;
			btn.image=null;
			btn.Enabled=true;
		}

		#endregion

		#region Event Handling

		protected virtual void ProcessButtonClick(Object sender, EventArgs e) 
		{
			// Focus and capture are retaken on each click, and any failure here is ignored so the
			// event below still runs.
			try{Control c=(Control)sender;c.Focus();this.Capture=true;}catch{}
			try
			{
				ROOT_Button btn=(ROOT_Button)sender;
				if(btn.ButtonFunction!=-99)Send_PickerBasic_Event(btn.ButtonFunction);
			}
			catch(Exception ex)
			{if(SOL_global.Reporting)MessageBox.Show(AATools.GetTrText("_gl_Exception")+ex.Message);}
		}
				
		/// <summary>
		/// Releases this class's container, if one was created, before the base disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)components.Dispose();
			base.Dispose( disposing );
		}
		#endregion
	}
}
