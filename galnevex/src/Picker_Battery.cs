/*
 * Battery status popup that shows a percentage and a level icon for the controller, plus zero, one
 * or two device rows. The full constructor maps two GPS readings and one TS reading onto the
 * device rows and hides the rows it does not use. It then picks each row's icon from the same
 * 75/50/25/10 thresholds. BI_Close, the only button, goes through the base ProcessButtonClick, so
 * a click reaches the subscribed handler as PickerBasic_Event.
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
	public class Picker_Battery : Picker_BasicParent
	{
		#region Dialog Elements

		private GalsaNor.SOL_Decal DL_CONTROLLER;
		private GalsaNor.AALabel LL_Title;
		private GalsaNor.SOL_Decal DL_DEVICE;
		private GalsaNor.SOL_Decal DL_BAT_C;
		private GalsaNor.SOL_Decal DL_BAT_D;
		private GalsaNor.AALabel LL_BAT_C;
		private GalsaNor.AALabel LL_BAT_D;
		private GalsaNor.SOL_O_RoundRectButtonCol BI_Close;
		
		private GalsaNor.AALabel LL_BAT_D2;
		private GalsaNor.SOL_Decal DL_BAT_D2;
		#endregion

		#region Our Elements

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The constructor treats a negative percentage as absent, but the controller value is
		/// shown even when it is negative.
		/// </summary>
		private int cont_percent=-1;
		private int dev1_percent=-1;
		private int dev2_percent=-1;
		
		/// <summary>
		/// showdevice enables the first device row, show2gpsbats enables the second, and
		/// devicetotstn marks the first row as holding the TS reading.
		/// </summary>
		private bool showdevice=false;
		private bool show2gpsbats=false;
		private bool devicetotstn=false;

		private GalsaNor.SOL_Decal DL_DEVICE2;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves all percentages at -1, with no row hidden and no text or icon set.
		/// </summary>
		public Picker_Battery()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The base constructor runs first, so its InitializeComponent runs before this class's
		/// one, whose BackColor replaces the base colour.
		/// </summary>
		public Picker_Battery(PickerBasic_EventHandler Desthandler,int C_perc,int G1_perc,int G2_perc,int TS_perc,int topRef,int bottomRef):base(Desthandler,topRef,bottomRef)
		{
			InitializeComponent();
			cont_percent=C_perc;
			// GPS readings take priority over TS. With G1 -1, G2 -1 and TS 40, the single device
			// row shows 40 with the #M_TS icon; any non-negative GPS value causes TS to be
			// ignored.
			if(G1_perc<0 && G2_perc<0)
			{
				if(TS_perc<0)
				{
					dev1_percent=-1;
					showdevice=false;
				}
				else
				{
					dev1_percent=TS_perc;
					showdevice=true;
					devicetotstn=true;
				}
			}
			else
			{
				// With only one GPS value, for example G1 -1 and G2 55, that value becomes the
				// only device row and the second row is hidden.
				if(G1_perc<0 || G2_perc<0)
				{
					show2gpsbats=false;
					dev2_percent=-1;
					if(G1_perc<0)dev1_percent=G2_perc;
					else dev1_percent=G1_perc;
				}
				else
				{
					show2gpsbats=true;
					dev1_percent=G1_perc;
					dev2_percent=G2_perc;
				}
				showdevice=true;
				devicetotstn=false;
			}			
			
			this.DL_CONTROLLER.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#BS_PDA");
			this.BI_Close.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#M_OK");

			if(showdevice)
			{
				if(devicetotstn)
				{
					this.DL_DEVICE.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#M_TS");
					DL_DEVICE2.Visible=false;
					DL_BAT_D2.Visible=false;
					LL_BAT_D2.Visible=false;
				}
				else if(show2gpsbats)
				{
					this.DL_DEVICE.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#BS_GPS1");
					this.DL_DEVICE2.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#BS_GPS2");
				}
				else
				{
					this.DL_DEVICE.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#M_GPSOFF");
					DL_DEVICE2.Visible=false;
					DL_BAT_D2.Visible=false;
					LL_BAT_D2.Visible=false;
				}
			}
			else
			{
				// With no device reading, both device rows are hidden, leaving only the controller
				// row.
				DL_DEVICE.Visible=false;
				DL_BAT_D.Visible=false;
				LL_BAT_D.Visible=false;
				
				DL_DEVICE2.Visible=false;
				DL_BAT_D2.Visible=false;
				LL_BAT_D2.Visible=false;
			}

			// Thresholds are strict: 80 gives #B_BAT100, 75 gives #B_BAT75, 11 gives #B_BAT25, and
			// 10 or any negative value gives #B_BAT10, with text such as -1%.
			this.LL_BAT_C.Text=cont_percent.ToString()+"%";
			if(cont_percent>75)this.DL_BAT_C.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT100");
			else if(cont_percent>50) this.DL_BAT_C.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT75");
			else if(cont_percent>25) this.DL_BAT_C.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT50");
			else if(cont_percent>10) this.DL_BAT_C.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT25");
			else this.DL_BAT_C.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT10");


			// Device rows use the same thresholds, and the second row is filled only when both GPS
			// values were given.
			if(showdevice)
			{
				this.LL_BAT_D.Text=dev1_percent.ToString()+"%";
				if(dev1_percent>75)this.DL_BAT_D.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT100");
				else if(dev1_percent>50) this.DL_BAT_D.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT75");
				else if(dev1_percent>25) this.DL_BAT_D.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT50");
				else if(dev1_percent>10) this.DL_BAT_D.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT25");
				else this.DL_BAT_D.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT10");

				if(show2gpsbats)
				{
					this.LL_BAT_D2.Text=dev2_percent.ToString()+"%";
					if(dev2_percent>75)this.DL_BAT_D2.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT100");
					else if(dev2_percent>50) this.DL_BAT_D2.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT75");
					else if(dev2_percent>25) this.DL_BAT_D2.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT50");
					else if(dev2_percent>10) this.DL_BAT_D2.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT25");
					else this.DL_BAT_D2.image=penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#B_BAT10");
				}
			}
			return;
		}

		#endregion

		#region Event Handling

		private void BI_Close_Click(object sender, System.EventArgs e)
		{
			// Forwards to the base handler, which raises the event with BI_Close's ButtonFunction
			// unless that value is -99.
			ProcessButtonClick(sender,e);
		}
		
		#endregion

		#region Dispose / WinInit

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// Rows are laid out 40 pixels apart (icons at y 33, 73 and 113), with BI_Close anchored to
		/// the bottom-right corner.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.DL_CONTROLLER = new GalsaNor.SOL_Decal();
			this.LL_Title = new GalsaNor.AALabel(this.components);
			this.DL_DEVICE = new GalsaNor.SOL_Decal();
			this.DL_BAT_C = new GalsaNor.SOL_Decal();
			this.DL_BAT_D = new GalsaNor.SOL_Decal();
			this.LL_BAT_C = new GalsaNor.AALabel(this.components);
			this.LL_BAT_D = new GalsaNor.AALabel(this.components);
			this.BI_Close = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.LL_BAT_D2 = new GalsaNor.AALabel(this.components);
			this.DL_BAT_D2 = new GalsaNor.SOL_Decal();
			this.DL_DEVICE2 = new GalsaNor.SOL_Decal();
			this.SuspendLayout();
			// 
			// DL_CONTROLLER
			// 
			this.DL_CONTROLLER.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.DL_CONTROLLER.ForeColor = System.Drawing.Color.Black;
			this.DL_CONTROLLER.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.DL_CONTROLLER.Location = new System.Drawing.Point(12, 33);
			this.DL_CONTROLLER.Size = new System.Drawing.Size(34, 34);
			this.DL_CONTROLLER.Name = "DL_CONTROLLER";
			this.DL_CONTROLLER.TabIndex = 0;
			this.DL_CONTROLLER.TabStop = false;
			// 
			// LL_Title
			// 
			this.LL_Title.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_Title.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.LL_Title.ForeColor = System.Drawing.Color.Black;
			this.LL_Title.Location = new System.Drawing.Point(3, 3);
			this.LL_Title.Name = "LL_Title";
			this.LL_Title.Size = new System.Drawing.Size(172, 24);
			this.LL_Title.Text = "Battery Status";
			this.LL_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// DL_DEVICE
			// 
			this.DL_DEVICE.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)),((System.Byte)(165)),((System.Byte)(165)));
			this.DL_DEVICE.ForeColor=System.Drawing.Color.Black;
			this.DL_DEVICE.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)),((System.Byte)(165)),((System.Byte)(165)));
			this.DL_DEVICE.Location = new System.Drawing.Point(12, 73);
			this.DL_DEVICE.Size = new System.Drawing.Size(34, 34);
			this.DL_DEVICE.Name = "DL_DEVICE";
			this.DL_DEVICE.TabIndex = 1;
			this.DL_DEVICE.TabStop = false;
			// 
			// DL_BAT_C
			// 
			this.DL_BAT_C.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)),((System.Byte)(165)),((System.Byte)(165)));
			this.DL_BAT_C.imageMaskColor=System.Drawing.Color.FromArgb(((System.Byte)(127)),((System.Byte)(127)),((System.Byte)(127)));
			this.DL_BAT_C.Location = new System.Drawing.Point(54,39);
			this.DL_BAT_C.Size=new System.Drawing.Size(44,22);
			this.DL_BAT_C.Name = "DL_BAT_C";
			this.DL_BAT_C.TabIndex = 2;
			// 
			// DL_BAT_D
			// 
			this.DL_BAT_D.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)),((System.Byte)(165)),((System.Byte)(165)));
			this.DL_BAT_D.imageMaskColor=System.Drawing.Color.FromArgb(((System.Byte)(127)),((System.Byte)(127)),((System.Byte)(127)));
			this.DL_BAT_D.Location = new System.Drawing.Point(54,79);
			this.DL_BAT_D.Size=new System.Drawing.Size(44,22);
			this.DL_BAT_D.Name="DL_BAT_D";
			this.DL_BAT_D.TabIndex=3;
			// 
			// LL_BAT_C
			// 
			this.LL_BAT_C.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_BAT_C.Font = new System.Drawing.Font("Tahoma",10F,System.Drawing.FontStyle.Bold);
			this.LL_BAT_C.ForeColor = System.Drawing.Color.Black;
			this.LL_BAT_C.Location = new System.Drawing.Point(106, 39);
			this.LL_BAT_C.Name = "LL_BAT_C";
			this.LL_BAT_C.Size=new System.Drawing.Size(69,22);
			// 
			// LL_BAT_D
			// 
			this.LL_BAT_D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_BAT_D.Font = new System.Drawing.Font("Tahoma",10F,System.Drawing.FontStyle.Bold);
			this.LL_BAT_D.ForeColor = System.Drawing.Color.Black;
			this.LL_BAT_D.Location = new System.Drawing.Point(106, 79);
			this.LL_BAT_D.Name = "LL_BAT_D";
			this.LL_BAT_D.Size=new System.Drawing.Size(69,22);
			// 
			// BI_Close
			// 
			this.BI_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BI_Close.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.BI_Close.BorderColour = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_Close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_Close.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_Close.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_Close.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.BI_Close.Location = new System.Drawing.Point(135, 147);
			this.BI_Close.Name = "BI_Close";
			this.BI_Close.Size = new System.Drawing.Size(40, 40);
			this.BI_Close.TabIndex = 52;
			this.BI_Close.Click += new System.EventHandler(this.BI_Close_Click);
			// 
			// LL_BAT_D2
			// 
			this.LL_BAT_D2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_BAT_D2.Font = new System.Drawing.Font("Tahoma",10F,System.Drawing.FontStyle.Bold);
			this.LL_BAT_D2.ForeColor=System.Drawing.Color.Black;
			this.LL_BAT_D2.Location = new System.Drawing.Point(106, 119);
			this.LL_BAT_D2.Name = "LL_BAT_D2";
			this.LL_BAT_D2.Size=new System.Drawing.Size(69,22);
			// 
			// DL_BAT_D2
			// 
			this.DL_BAT_D2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)),((System.Byte)(165)),((System.Byte)(165)));
			this.DL_BAT_D2.imageMaskColor=System.Drawing.Color.FromArgb(((System.Byte)(127)),((System.Byte)(127)),((System.Byte)(127)));
			this.DL_BAT_D2.Location = new System.Drawing.Point(54, 119);
			this.DL_BAT_D2.Size=new System.Drawing.Size(44,22);
			this.DL_BAT_D2.Name="DL_BAT_D2";
			this.DL_BAT_D2.TabIndex=58;
			// 
			// DL_DEVICE2
			// 
			this.DL_DEVICE2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)),((System.Byte)(165)),((System.Byte)(165)));
			this.DL_DEVICE2.ForeColor=System.Drawing.Color.Black;
			this.DL_DEVICE2.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)),((System.Byte)(165)),((System.Byte)(165)));
			this.DL_DEVICE2.Location = new System.Drawing.Point(12, 113);
			this.DL_DEVICE2.Size = new System.Drawing.Size(34, 34);
			this.DL_DEVICE2.Name = "DL_DEVICE2";
			this.DL_DEVICE2.TabStop = false;
			this.DL_DEVICE2.TabIndex = 57;
			// 
			// Picker_Battery
			//
			this.AutoScaleDimensions=new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.Controls.Add(this.LL_BAT_D2);
			this.Controls.Add(this.DL_BAT_D2);
			this.Controls.Add(this.DL_DEVICE2);
			this.Controls.Add(this.BI_Close);
			this.Controls.Add(this.LL_BAT_D);
			this.Controls.Add(this.LL_BAT_C);
			this.Controls.Add(this.DL_BAT_D);
			this.Controls.Add(this.DL_BAT_C);
			this.Controls.Add(this.DL_DEVICE);
			this.Controls.Add(this.LL_Title);
			this.Controls.Add(this.DL_CONTROLLER);
			this.Name = "Picker_Battery";
			this.Size = new System.Drawing.Size(178, 190);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
