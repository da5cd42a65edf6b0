/*
 * Shows one stakeout verification result: horizontal and vertical error against their limits, a
 * good or bad icon for each, and a three-choice list that picks how the accepted point is handled.
 * The owner builds the panel with a handler, then calls SetData with the measured result. SetData
 * stores a GPS node or a total-station node and coordinate, chosen by the IsGps flag, and sets the
 * first accept mode. Picking from the list changes the mode, and the OK click raises the event
 * with the stored node, operation type and current mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms; 
using penmapcore.net;
using GalsaNor;

namespace galnevex 
{
    public class Info_Verify : SOL_ModalSelector
    {
		public delegate void Info_Verify_ButtonEventHandler(object sender, penmapcore.net.StakeoutAcceptEventArgs e);
        public virtual event Info_Verify_ButtonEventHandler Info_Verify_ButtonEvent;

		private buttonIconStore BIS;	
		private bool IsGPS = true;

		gpsnode node;
		totstnnode tsnode;
		coord tsnodecoord = new coord();

		private stakeoutoptype optype;
		private point targnodetype;
		private verifyacceptmode acceptmode = verifyacceptmode.PassOnly;
		private bool startWithNew = true;

		private IContainer components = null;

		private SOL_Decal DL_H_Status;
		private GalsaNor.AALabel LL_Status;
		private GalsaNor.SOL_O_RoundRectButtonCol BI_OK;
		private GalsaNor.AALabel LL_H_Error;
		private GalsaNor.AALabel LL_H_Actual;
		private GalsaNor.AALabel LL_H_Limit;
		private GalsaNor.AALabel LL_H_LimitValue;
		private GalsaNor.AALabel LL_H_ActualValue;
		private GalsaNor.AALabel LL_V_LimitValue;
		private GalsaNor.AALabel LL_V_ActualValue;
		private GalsaNor.AALabel LL_V_Limit;
		private GalsaNor.AALabel LL_V_Actual;
		private GalsaNor.AALabel LL_V_Error;
		private SOL_Decal DL_V_Status;
		private SOL_ListButton LBX_Verify;

        /// <summary>
        /// desthandler is subscribed to the button event. defaultToNew is only kept here; SetData
        /// reads it later to pick the first list choice.
        /// </summary>
        public Info_Verify(Info_Verify_ButtonEventHandler desthandler, int topRef, int bottomRef, float scaler, bool defaultToNew)
        {
            InitializeComponent();

			startWithNew = defaultToNew;

            Info_Verify_ButtonEvent += new Info_Verify_ButtonEventHandler(desthandler);

			topref = topRef;
            bottomref = bottomRef;

            BIS = global.ButtonIconStore;
            BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
        }
		public void SetData(StakeoutAcceptEventArgs e)
		{
			optype = e.OpType;
			IsGPS=e.IsGps;
			// The horizontal tolerance is the waypoint tolerance for waypoint checks and the
			// stakeout limit otherwise. Severity verification replaces it with its own limit in
			// the switch below.
			double sotol = (optype == stakeoutoptype.WaypointCheck) ? global.stakeoutWaypointTolerance : global.stakeout_Hlimit;;
			if (IsGPS)
			{
				node=new penmapcore.net.gpsnode(e.node);
			}
			else
			{
				tsnode=new totstnnode(e.tsnode);
				// The coordinate is copied into the existing tsnodecoord instance rather than
				// replacing the field.
				tsnodecoord.copyfrom(e.tsnodecoord);
			}

			// The target node type is looked up only while a stake object is active.
			if (global.intface.StakeObject!=null)
				targnodetype=global.intface.st.NodeTypeAtIndex(global.intface.StakeObject.stakeouttarget);

			// The headline reads good only when both horizontal and vertical checks passed.
			if (e.h_ok&&e.v_ok)
				LL_Status.Text=AATools.GetTrText("_StakeStatGood");
			else
				LL_Status.Text=AATools.GetTrText("_StakeStatBad");

			switch (optype)
			{
				case stakeoutoptype.SeverityVerification: //Severity Check
					LL_H_LimitValue.Text=primitives.DisplayDistance(global.verify_Hlimit,global.distanceunit)+e.unitsuffix;
					break;
				default:
					LL_H_LimitValue.Text=primitives.DisplayDistance(sotol,global.distanceunit)+e.unitsuffix;
					break;
			}
			LL_H_ActualValue.Text=e.h_err.ToString("F3",System.Globalization.NumberFormatInfo.InvariantInfo)+e.unitsuffix;		
			DL_H_Status.image=BIS.GetImageFromNameIfAvailable(e.h_ok?"#AS_GOOD":"#AS_BAD");
			// Without a vertical check, the vertical row shows zero limit and error with a good
			// icon.
			if (e.usevert)
			{
				switch (optype)
				{
					case stakeoutoptype.SeverityVerification: //Severity Check
						LL_V_LimitValue.Text=primitives.DisplayDistance(global.verify_Vlimit,global.distanceunit)+e.unitsuffix;
						break;
					default:
						LL_V_LimitValue.Text=primitives.DisplayDistance(global.stakeout_Vlimit,global.distanceunit)+e.unitsuffix;
						break;
				}
				LL_V_ActualValue.Text=e.v_err.ToString("F3",System.Globalization.NumberFormatInfo.InvariantInfo)+e.unitsuffix;
				DL_V_Status.image=BIS.GetImageFromNameIfAvailable(e.v_ok?"#AS_GOOD":"#AS_BAD");
			}
			else
			{
				LL_V_LimitValue.Text="0.000"+e.unitsuffix;
				LL_V_ActualValue.Text="0.000"+e.unitsuffix;
				DL_V_Status.image=BIS.GetImageFromNameIfAvailable("#AS_GOOD");
			}
			// The items are in the order that LBX_Verify_SelectedIndexChanged maps: 0 pass only, 1
			// override old, 2 override new.
			LBX_Verify.Items.Add(AATools.GetTrText("_VerList0"));
			LBX_Verify.Items.Add(AATools.GetTrText("_VerList1"));
			LBX_Verify.Items.Add(AATools.GetTrText("_VerList2"));
			// With startWithNew set, override new is always chosen. Otherwise pass only is chosen
			// when the horizontal check passed and the vertical check passed or was unused. For
			// example, h_ok true with usevert false gives index 0, while h_ok false gives index 1.
			if (startWithNew)
			{
				acceptmode = verifyacceptmode.OverrideNew;
				LBX_Verify.SelectedIndex = 2;
			}
			else
			{
				if (e.h_ok && ((e.usevert) ? e.v_ok : true))
				{
					acceptmode = verifyacceptmode.PassOnly;
					LBX_Verify.SelectedIndex = 0;
				}
				else
				{
					acceptmode = verifyacceptmode.OverrideOld;
					LBX_Verify.SelectedIndex = 1;
				}
			}	
			LBX_Verify.Refresh();
			LBX_Verify.Update();
		}
		/// <summary>
		/// Does nothing when no handler is attached. The GPS or total-station form of the event
		/// arguments follows the IsGPS value set by SetData.
		/// </summary>
		public virtual void Send_Info_Verify_ButtonEvent(bool accept)
		{
			if (this.Info_Verify_ButtonEvent!=null)
			{
				if (this.IsGPS)
					this.Info_Verify_ButtonEvent(this,new StakeoutAcceptEventArgs(accept,node,optype,this.acceptmode));
				else
					this.Info_Verify_ButtonEvent(this,new StakeoutAcceptEventArgs(accept,tsnode,tsnodecoord,optype,this.acceptmode));
			}
		}

		private void BI_OK_Click(object sender, EventArgs e)
		{
			Send_Info_Verify_ButtonEvent(true);
		}
		private void BI_Cancel_Click(object sender, EventArgs e)
		{
			Send_Info_Verify_ButtonEvent(false);
		}
		/// <summary>
		/// Keeps acceptmode in step with the list; any index outside 0 to 2 sets F_err.
		/// </summary>
		private void LBX_Verify_SelectedIndexChanged(object sender, GalsaNor.Sol_ListButtonEventArgs fe)
		{
			switch (fe.NewIndex)
			{
				case 0:
					acceptmode=verifyacceptmode.PassOnly;;
					break;
				case 1:
					acceptmode=verifyacceptmode.OverrideOld;
					break;
				case 2:
					acceptmode=verifyacceptmode.OverrideNew;
					break;
				default:
					acceptmode=verifyacceptmode.F_err;
					break;

			}
		}

		/// <summary>
		/// Disposes the designer container holding the labels and list before the base control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Designer generated code
		/// <summary>
		/// Builds and positions the labels, icons, list and OK button, and wires the OK click and
		/// list selection handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.DL_H_Status = new GalsaNor.SOL_Decal();
            this.LL_Status = new GalsaNor.AALabel(this.components);
            this.BI_OK = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.LL_H_Error = new GalsaNor.AALabel(this.components);
            this.LL_H_Actual = new GalsaNor.AALabel(this.components);
            this.LL_H_Limit = new GalsaNor.AALabel(this.components);
            this.LL_H_LimitValue = new GalsaNor.AALabel(this.components);
            this.LL_H_ActualValue = new GalsaNor.AALabel(this.components);
            this.LL_V_LimitValue = new GalsaNor.AALabel(this.components);
            this.LL_V_ActualValue = new GalsaNor.AALabel(this.components);
            this.LL_V_Limit = new GalsaNor.AALabel(this.components);
            this.LL_V_Actual = new GalsaNor.AALabel(this.components);
            this.LL_V_Error = new GalsaNor.AALabel(this.components);
            this.DL_V_Status = new GalsaNor.SOL_Decal();
            this.LBX_Verify = new GalsaNor.SOL_ListButton(this.components);
            this.SuspendLayout();
            // 
            // DL_H_Status
            // 
            this.DL_H_Status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.DL_H_Status.ForeColor = System.Drawing.Color.Black;
            this.DL_H_Status.Location = new System.Drawing.Point(4, 59);
            this.DL_H_Status.Name = "DL_H_Status";
            this.DL_H_Status.Size = new System.Drawing.Size(34, 34);
            this.DL_H_Status.TabIndex = 0;
            // 
            // LL_Status
            // 
            this.LL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LL_Status.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LL_Status.ForeColor = System.Drawing.Color.Black;
            this.LL_Status.Location = new System.Drawing.Point(4, 4);
            this.LL_Status.Name = "LL_Status";
            this.LL_Status.Size = new System.Drawing.Size(222, 28);
            this.LL_Status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BI_OK
            // 
            this.BI_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BI_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.BI_OK.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.BI_OK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BI_OK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_OK.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.BI_OK.Location = new System.Drawing.Point(186, 163);
            this.BI_OK.Name = "BI_OK";
            this.BI_OK.Size = new System.Drawing.Size(40, 40);
            this.BI_OK.TabIndex = 55;
            this.BI_OK.Text = "Accept";
            this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
            // 
            // LL_H_Error
            // 
            this.LL_H_Error.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_H_Error.ForeColor = System.Drawing.Color.Black;
            this.LL_H_Error.Location = new System.Drawing.Point(44, 38);
            this.LL_H_Error.Name = "LL_H_Error";
            this.LL_H_Error.Size = new System.Drawing.Size(182, 20);
            this.LL_H_Error.Text = "Horizontal Error";
            // 
            // LL_H_Actual
            // 
            this.LL_H_Actual.ForeColor = System.Drawing.Color.Black;
            this.LL_H_Actual.Location = new System.Drawing.Point(44, 59);
            this.LL_H_Actual.Name = "LL_H_Actual";
            this.LL_H_Actual.Size = new System.Drawing.Size(90, 18);
            this.LL_H_Actual.Text = "Actual";
            // 
            // LL_H_Limit
            // 
            this.LL_H_Limit.ForeColor = System.Drawing.Color.Black;
            this.LL_H_Limit.Location = new System.Drawing.Point(136, 59);
            this.LL_H_Limit.Name = "LL_H_Limit";
            this.LL_H_Limit.Size = new System.Drawing.Size(90, 18);
            this.LL_H_Limit.Text = "Limit";
            // 
            // LL_H_LimitValue
            // 
            this.LL_H_LimitValue.ForeColor = System.Drawing.Color.Black;
            this.LL_H_LimitValue.Location = new System.Drawing.Point(136, 75);
            this.LL_H_LimitValue.Name = "LL_H_LimitValue";
            this.LL_H_LimitValue.Size = new System.Drawing.Size(90, 18);
            this.LL_H_LimitValue.Text = "Limit";
            // 
            // LL_H_ActualValue
            // 
            this.LL_H_ActualValue.ForeColor = System.Drawing.Color.Black;
            this.LL_H_ActualValue.Location = new System.Drawing.Point(44, 75);
            this.LL_H_ActualValue.Name = "LL_H_ActualValue";
            this.LL_H_ActualValue.Size = new System.Drawing.Size(90, 18);
            this.LL_H_ActualValue.Text = "Actual";
            // 
            // LL_V_LimitValue
            // 
            this.LL_V_LimitValue.ForeColor = System.Drawing.Color.Black;
            this.LL_V_LimitValue.Location = new System.Drawing.Point(136, 138);
            this.LL_V_LimitValue.Name = "LL_V_LimitValue";
            this.LL_V_LimitValue.Size = new System.Drawing.Size(90, 18);
            this.LL_V_LimitValue.Text = "Limit";
            // 
            // LL_V_ActualValue
            // 
            this.LL_V_ActualValue.ForeColor = System.Drawing.Color.Black;
            this.LL_V_ActualValue.Location = new System.Drawing.Point(44, 138);
            this.LL_V_ActualValue.Name = "LL_V_ActualValue";
            this.LL_V_ActualValue.Size = new System.Drawing.Size(90, 18);
            this.LL_V_ActualValue.Text = "Actual";
            // 
            // LL_V_Limit
            // 
            this.LL_V_Limit.ForeColor = System.Drawing.Color.Black;
            this.LL_V_Limit.Location = new System.Drawing.Point(136, 122);
            this.LL_V_Limit.Name = "LL_V_Limit";
            this.LL_V_Limit.Size = new System.Drawing.Size(90, 18);
            this.LL_V_Limit.Text = "Limit";
            // 
            // LL_V_Actual
            // 
            this.LL_V_Actual.ForeColor = System.Drawing.Color.Black;
            this.LL_V_Actual.Location = new System.Drawing.Point(44, 122);
            this.LL_V_Actual.Name = "LL_V_Actual";
            this.LL_V_Actual.Size = new System.Drawing.Size(90, 18);
            this.LL_V_Actual.Text = "Actual";
            // 
            // LL_V_Error
            // 
            this.LL_V_Error.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_V_Error.ForeColor = System.Drawing.Color.Black;
            this.LL_V_Error.Location = new System.Drawing.Point(44, 101);
            this.LL_V_Error.Name = "LL_V_Error";
            this.LL_V_Error.Size = new System.Drawing.Size(182, 20);
            this.LL_V_Error.Text = "Vertical Error";
            // 
            // DL_V_Status
            // 
            this.DL_V_Status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.DL_V_Status.ForeColor = System.Drawing.Color.Black;
            this.DL_V_Status.Location = new System.Drawing.Point(4, 122);
            this.DL_V_Status.Name = "DL_V_Status";
            this.DL_V_Status.Size = new System.Drawing.Size(34, 34);
            this.DL_V_Status.TabIndex = 70;
            // 
            // LBX_Verify
            // 
            this.LBX_Verify.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBX_Verify.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.LBX_Verify.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.LBX_Verify.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBX_Verify.ForeColor = System.Drawing.Color.Black;
            this.LBX_Verify.Location = new System.Drawing.Point(4, 163);
            this.LBX_Verify.Name = "LBX_Verify";
            this.LBX_Verify.Size = new System.Drawing.Size(176, 40);
            this.LBX_Verify.TabIndex = 77;
            this.LBX_Verify.SelectedIndexChanged += new GalsaNor.SOL_ListButton.SelectedIndexChangedHandler(this.LBX_Verify_SelectedIndexChanged);
            // 
            // Info_Verify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.Controls.Add(this.LBX_Verify);
            this.Controls.Add(this.LL_V_LimitValue);
            this.Controls.Add(this.LL_V_ActualValue);
            this.Controls.Add(this.LL_V_Limit);
            this.Controls.Add(this.LL_V_Actual);
            this.Controls.Add(this.LL_V_Error);
            this.Controls.Add(this.DL_V_Status);
            this.Controls.Add(this.LL_H_LimitValue);
            this.Controls.Add(this.LL_H_ActualValue);
            this.Controls.Add(this.LL_H_Limit);
            this.Controls.Add(this.LL_H_Actual);
            this.Controls.Add(this.LL_H_Error);
            this.Controls.Add(this.BI_OK);
            this.Controls.Add(this.LL_Status);
            this.Controls.Add(this.DL_H_Status);
            this.Name = "Info_Verify";
            this.Size = new System.Drawing.Size(230, 210);
            this.ResumeLayout(false);

		}
        #endregion

    }
}
