/*
 * Shows a three-row screen for tilt sensor calibration, magnetometer calibration and magnetometer
 * alignment, all run through the interface's GPS unit. The constructor subscribes to the unit's
 * progress and bubble events and asks for the current calibration status, which the bubble handler
 * writes into the three status labels. Each row's button sets a shared running flag and its own
 * row flag, disables every button, puts the progress bar over its row's status label and starts
 * the task. The progress handler turns each numeric code into a bar update or a final result and
 * uses the row flag to pick the row; both exits unsubscribe before closing with OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GalsaNor;
using penmapcore.net;
using MapView;

//
//*** For Brimeto R10 Tilt Sensor calibration  
//

using System.Xml.Serialization;
using System.Threading;

namespace galnevex
{
	public class Form_TrmR10_TiltCalibration : AAForm
	{
		/// <summary>
		/// The interface passed in; its gpsunit is checked for null and Running before each
		/// request, while subscriptions and status requests go through the global interface
		/// instead.
		/// </summary>
		private intaface             intface;        // kept to keep track of intface connection status
		/// <summary>
		/// Source of the back button image and the three tick images.
		/// </summary>
		private buttonIconStore      BIS;			     // shortcut

		/// <summary>
		/// Set when any task starts and cleared when the progress handler gets a final code (253,
		/// 254, 255 or any other value above 100); while it is set, a button click sends StopSensor
		/// instead of starting a task.
		/// </summary>
		private bool calibrationRunning;
		/// <summary>
		/// Row flags: each start sets only one of them, and the progress handler tests them in this
		/// order to choose which status label and tick image get the result.
		/// </summary>
		private bool tiltSensorCalibrationRunning;
		private bool magnetometerCalibrationRunning;
		private bool magnetometerAlignmentRunning;

		/// <summary>
		/// Passed unchanged as the third argument of SetupSensor when any of the three tasks
		/// starts.
		/// </summary>
		private int ExpireHours;
		/// <summary>
		/// Translated expiry prefix plus day and zero-padded hour fields; formatting 2 and 5 gives
		/// the prefix followed by "2d 05h".
		/// </summary>
		private string fmtString = "";

		private System.ComponentModel.Container components = null;
		private AALabel label_1;
		private SOL_O_RoundRectButton but_TiltSensorCalibration;
		private System.Windows.Forms.PictureBox pictureBox1;
		private AALabel label_calibstatus1;
		private AALabel label_2;
		private SOL_O_RoundRectButton but_MagnetometerCalibration;
		private System.Windows.Forms.PictureBox pictureBox2;
		private AALabel label_calibstatus2;
		private AALabel label_3;
		private SOL_O_RoundRectButton but_MagnetometerAlignment;
		private System.Windows.Forms.PictureBox pictureBox3;
		private AALabel label_calibstatus3;
		private SOL_O_RoundRectButtonCol but_back;
		private System.Windows.Forms.ProgressBar progressBar_calib;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;

		/// <summary>
		/// If iface.gpsunit is null or not running, no events are subscribed and the status labels
		/// keep their design text "status".
		/// </summary>
		public Form_TrmR10_TiltCalibration(intaface iface, int expireHours)
		{
			// construct
			intface = iface;
			ExpireHours = expireHours;
			// Must run before the lines below, which set properties on the controls it creates.
			InitializeComponent();

			BIS = @global.ButtonIconStore;

			// buttons
			but_back.image = BIS.GetImageFromNameIfAvailable("#M_BACK");

			// The Back item of the main menu leads out through the same steps as this button.
			but_back.Visible = false;

			pictureBox1.Image = BIS.GetImageFromNameIfAvailable("#M_OK");
			pictureBox2.Image = BIS.GetImageFromNameIfAvailable("#M_OK");
			pictureBox3.Image = BIS.GetImageFromNameIfAvailable("#M_OK");

			// A tick is shown only when its row's task ends with code 255.
			pictureBox1.Visible = false;
			pictureBox2.Visible = false;
			pictureBox3.Visible = false;

			// One progress bar is shared by all rows; each start handler moves it over its own
			// row's status label before showing it.
			progressBar_calib.Location = label_calibstatus1.Location;
			progressBar_calib.Visible = false;

			but_TiltSensorCalibration.Text = AATools.GetTrText("$_list_calTilt");
			but_MagnetometerCalibration.Text = AATools.GetTrText("$_list_calMagn1");
			but_MagnetometerAlignment.Text = AATools.GetTrText("$_list_calMagn2");

			fmtString = AATools.GetTrText("$_calib_expire") + " {0:D}d {1:00}h";

			// Check that GPS is active
			if (intface.gpsunit != null)
			{
				if (intface.gpsunit.Running)
				{
					// The back and menu handlers remove these same two handlers under the same
					// null and Running checks.
					@global.intface.gpsunit.GPSprogressEvent += new GPS_DeviceParent.GPSprogressEventHandler(gpsunit_ProgressEvent);
					@global.intface.gpsunit.GNSSBubbleEvent += new GPS_DeviceParent.GNSSBubbleEventHandler(gpsunit_GNSSBubbleEvent);

					// SensorConfigType [TiltSensorCalibrationStatus] [MagnetometerCalibrationStatus]
					@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.TiltSensorCalibrationStatus, null, null);
					// The replies come back through the bubble event, which sets the status
					// labels.
					@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.MagnetometerCalibrationStatus, null, null);

					// Check that GPS is running
					if (!intface.gpsunit.Running)
					{
						label_calibstatus1.Text = AATools.GetTrText("_NTRIP_ConnNOT");
						label_calibstatus2.Text = AATools.GetTrText("_NTRIP_ConnNOT");
						label_calibstatus3.Text = AATools.GetTrText("_NTRIP_ConnNOT");
						return;
					}
				}
			}
		}

		/// <summary>
		/// Removing a newly built delegate works because delegates are equal when their target and
		/// method match; setting DialogResult closes a form shown modally.
		/// </summary>
		private void but_back_Click(object sender, System.EventArgs e)
		{
			// Notify the GPS system
			if (intface.gpsunit != null)
			{
				if (intface.gpsunit.Running)
				{
					@global.intface.gpsunit.GPSprogressEvent -= new GPS_DeviceParent.GPSprogressEventHandler(gpsunit_ProgressEvent);
					@global.intface.gpsunit.GNSSBubbleEvent -= new GPS_DeviceParent.GNSSBubbleEventHandler(gpsunit_GNSSBubbleEvent);
				}
			}

			//
			// Close this screen down
			//
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Same steps as the back button, reached from the menu bar's Back item.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Notify the GPS system
			if (intface.gpsunit != null)
			{
				if (intface.gpsunit.Running)
				{
					@global.intface.gpsunit.GPSprogressEvent -= new GPS_DeviceParent.GPSprogressEventHandler(gpsunit_ProgressEvent);
					@global.intface.gpsunit.GNSSBubbleEvent -= new GPS_DeviceParent.GNSSBubbleEventHandler(gpsunit_GNSSBubbleEvent);
				}
			}

			//
			// Close this screen down
			//
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		private void but_TiltSensorCalibration_Click(object sender, System.EventArgs e)
		{
			if (intface.gpsunit == null)
			{
				return;
			}
			if (!intface.gpsunit.Running)
			{
				return;
			}

			// With a task marked running, the click sends StopSensor, blocks the UI thread for 500
			// ms and returns; the running state is cleared only when a final progress code
			// arrives.
			if (calibrationRunning)
			{
				intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.StopSensor, null, null);
				Thread.Sleep(500);
				return;
			}

			// If there is no position we cannot proceed
			if (!intface.gpsunit.HasValidPosition())
			{
				intface.messx_SimpleWarning(AATools.GetTrText("$_calib_warnpos"), AATools.GetTrText("_gl_Warning"));
				return;
			}

			try
			{
				calibrationRunning = true;
				tiltSensorCalibrationRunning = true;
				but_back.Enabled = false;
				but_TiltSensorCalibration.Enabled = false;
				but_MagnetometerCalibration.Enabled = false;
				but_MagnetometerAlignment.Enabled = false;

				progressBar_calib.Location = label_calibstatus1.Location;
				label_calibstatus1.Hide();
				progressBar_calib.Show();

				// Hands this form and ExpireHours to the unit; progress then comes back through
				// gpsunit_ProgressEvent.
				intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.CalibrateTiltSensor, this, ExpireHours);                
			}
			catch
			{
				//probably not match on init
			}
		}

		/// <summary>
		/// Follows the tilt handler's steps without the position check, using row 2 and
		/// CalibrateMagnetometer.
		/// </summary>
		private void but_MagnetometerCalibration_Click(object sender, System.EventArgs e)
		{
			if (intface.gpsunit == null)
			{
				return;
			}
			if (!intface.gpsunit.Running)
			{
				return;
			}

			if (calibrationRunning)
			{
				intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.StopSensor, null, null);
				Thread.Sleep(500);
				return;
			}

			try
			{
				calibrationRunning = true;
				magnetometerCalibrationRunning = true;
				but_back.Enabled = false;
				but_TiltSensorCalibration.Enabled = false;
				but_MagnetometerCalibration.Enabled = false;
				but_MagnetometerAlignment.Enabled = false;

				progressBar_calib.Location = label_calibstatus2.Location;
				label_calibstatus2.Hide();
				progressBar_calib.Show();

				intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.CalibrateMagnetometer, this, ExpireHours);
			}
			catch
			{
				//probably not match on init
			}
		}

		/// <summary>
		/// Follows the same steps, using row 3 and AlignMagnetometer.
		/// </summary>
		private void but_MagnetometerAlignment_Click(object sender, System.EventArgs e)
		{
			if (intface.gpsunit == null)
			{
				return;
			}
			if (!intface.gpsunit.Running)
			{
				return;
			}

			if (calibrationRunning)
			{
				intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.StopSensor, null, null);
				Thread.Sleep(500);
				return;
			}

			try
			{
				calibrationRunning = true;
				magnetometerAlignmentRunning = true;
				but_back.Enabled = false;
				but_TiltSensorCalibration.Enabled = false;
				but_MagnetometerCalibration.Enabled = false;
				but_MagnetometerAlignment.Enabled = false;

				progressBar_calib.Location = label_calibstatus3.Location;
				label_calibstatus3.Hide();
				progressBar_calib.Show();

				intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.AlignMagnetometer, this, ExpireHours);
			}
			catch
			{
				//probably not match on init
			}
		}

		/// <summary>
		/// The event can arrive on a thread other than the form's; Invoke runs this method again on
		/// the form's thread with the same arguments, and the return keeps the first call from
		/// touching controls.
		/// </summary>
		public void gpsunit_ProgressEvent(object sender, MultiPurposeEventArgs fe)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new System.Action<object, MultiPurposeEventArgs>(gpsunit_ProgressEvent), new object[] { sender, fe });
				return;
			}

			System.Diagnostics.Trace.WriteLine("gpsunit_ProgressEvent received: " + fe.an_int.ToString() + " " + fe.a_string);
			// Codes: 255 success, 254 failure, 253 aborted, any other value above 100 failure, and
			// 100 or below a progress value; for example 40 moves the bar to 40, while 180 ends
			// the task through the default branch.
			switch (fe.an_int)
			{
				case 255:
					{
						// We have completed successfully
						calibrationRunning = false;
						but_back.Enabled = true;
						progressBar_calib.Hide();
						label_calibstatus1.Show();
						label_calibstatus2.Show();
						label_calibstatus3.Show();

						// After success, tilt calibration asks again for both the tilt and
						// magnetometer status, 500 ms apart; the two magnetometer tasks ask only
						// for the magnetometer status.
						if (tiltSensorCalibrationRunning)
						{
							label_calibstatus1.Text = fe.a_string;
							pictureBox1.Visible = true;
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.TiltSensorCalibrationStatus, null, null);
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.MagnetometerCalibrationStatus, null, null);
						}
						else if (magnetometerCalibrationRunning)
						{
							label_calibstatus2.Text = fe.a_string;
							pictureBox2.Visible = true;
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.MagnetometerCalibrationStatus, null, null);
						}
						else if (magnetometerAlignmentRunning)
						{
							label_calibstatus3.Text = fe.a_string;
							pictureBox3.Visible = true;
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.MagnetometerCalibrationStatus, null, null);
						}

						but_TiltSensorCalibration.Enabled = true;
						but_MagnetometerCalibration.Enabled = true;
						but_MagnetometerAlignment.Enabled = true;
						// All three row flags are cleared together, so the next start leaves
						// exactly one set.
						tiltSensorCalibrationRunning = magnetometerCalibrationRunning = magnetometerAlignmentRunning = false;
						break;
					}
				case 254:
					{
						// We have failed
						calibrationRunning = false;
						but_back.Enabled = true;
						progressBar_calib.Hide();
						label_calibstatus1.Show();
						label_calibstatus2.Show();
						label_calibstatus3.Show();

						if (tiltSensorCalibrationRunning)
						{
							label_calibstatus1.Text = fe.a_string;
							// On failure the row's tick is hidden, so a tick from an earlier
							// success is not left beside the failure message.
							pictureBox1.Visible = false;
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.TiltSensorCalibrationStatus, null, null);
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.MagnetometerCalibrationStatus, null, null);
						}
						else if (magnetometerCalibrationRunning)
						{
							label_calibstatus2.Text = fe.a_string;
							pictureBox2.Visible = false;
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.MagnetometerCalibrationStatus, null, null);
						}
						else if (magnetometerAlignmentRunning)
						{
							label_calibstatus3.Text = fe.a_string;
							pictureBox3.Visible = false;
							Thread.Sleep(500);
							@global.intface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.MagnetometerCalibrationStatus, null, null);
						}

						but_TiltSensorCalibration.Enabled = true;
						but_MagnetometerCalibration.Enabled = true;
						but_MagnetometerAlignment.Enabled = true;
						tiltSensorCalibrationRunning = magnetometerCalibrationRunning = magnetometerAlignmentRunning = false;
						break;
					}
				case 253:
					{
						// Aborted
						calibrationRunning = false;
						but_back.Enabled = true;
						progressBar_calib.Hide();
						label_calibstatus1.Show();
						label_calibstatus2.Show();
						label_calibstatus3.Show();

						// An abort only writes the message into the row; the tick image is
						// unchanged and no status request is sent.
						if (tiltSensorCalibrationRunning)
						{
							label_calibstatus1.Text = fe.a_string;
						}
						else if (magnetometerCalibrationRunning)
						{
							label_calibstatus2.Text = fe.a_string;
						}
						else if (magnetometerAlignmentRunning)
						{
							label_calibstatus3.Text = fe.a_string;
						}

						but_TiltSensorCalibration.Enabled = true;
						but_MagnetometerCalibration.Enabled = true;
						but_MagnetometerAlignment.Enabled = true;
						tiltSensorCalibrationRunning = magnetometerCalibrationRunning = magnetometerAlignmentRunning = false;
						break;
					}
				default:
					{
						// Codes from 101 to 252, and any above 255, end here: message only, with
						// no tick change and no status request.
						if (fe.an_int > 100)
						{
							// We have failed
							calibrationRunning = false;
							but_back.Enabled = true;
							progressBar_calib.Hide();
							label_calibstatus1.Show();
							label_calibstatus2.Show();
							label_calibstatus3.Show();

							if (tiltSensorCalibrationRunning)
							{
								label_calibstatus1.Text = fe.a_string;
							}
							else if (magnetometerCalibrationRunning)
							{
								label_calibstatus2.Text = fe.a_string;
							}
							else if (magnetometerAlignmentRunning)
							{
								label_calibstatus3.Text = fe.a_string;
							}

							but_TiltSensorCalibration.Enabled = true;
							but_MagnetometerCalibration.Enabled = true;
							but_MagnetometerAlignment.Enabled = true;
							break;
						}

						// We have some sort of progress indication
						progressBar_calib.Value = fe.an_int;
						progressBar_calib.Refresh();
						break;
					}
			}
		}

		/// <summary>
		/// Some codes update only some rows: 3 sets row 1 to ok and leaves rows 2 and 3; 102 sets
		/// row 2 to ok and row 3 to missing and leaves row 1; 101 sets row 1 to expired and rows 2
		/// and 3 to missing.
		/// </summary>
		public void gpsunit_GNSSBubbleEvent(object sender, TSBubbleEventArgs fe)
		{
			switch (fe.Status)
			{
				case 1:
				case 2:
					label_calibstatus1.Text = AATools.GetTrText("$_calib_missing");
					label_calibstatus2.Text = AATools.GetTrText("$_calib_missing");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_missing");
					break;
				case 3:
					label_calibstatus1.Text = AATools.GetTrText("$_calib_ok");
					break;
				case 7: // failed
					label_calibstatus1.Text = AATools.GetTrText("$_calib_failed");
					label_calibstatus2.Text = AATools.GetTrText("$_calib_failed");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_failed");
					break;
				case 8:
				case 9: // expired
					label_calibstatus1.Text = AATools.GetTrText("$_calib_expired");
					label_calibstatus2.Text = AATools.GetTrText("$_calib_expired");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_expired");
					break;
				case 100:
					label_calibstatus1.Text = AATools.GetTrText("$_calib_ok");
					label_calibstatus2.Text = AATools.GetTrText("$_calib_ok");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_ok");
					break;
				case 101:
					label_calibstatus1.Text = AATools.GetTrText("$_calib_expired");
					label_calibstatus2.Text = AATools.GetTrText("$_calib_missing");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_missing");
					break;
				case 102:
					label_calibstatus2.Text = AATools.GetTrText("$_calib_ok");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_missing");
					break;
				case 103:
					label_calibstatus2.Text = AATools.GetTrText("$_calib_missing");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_missing");
					break;
				case 104:
					label_calibstatus1.Text = AATools.GetTrText("$_calib_missing");
					label_calibstatus2.Text = AATools.GetTrText("$_calib_missing");
					label_calibstatus3.Text = AATools.GetTrText("$_calib_missing");
					break;
				// Any status not listed above blanks all three labels.
				default:
					label_calibstatus1.Text = "";
					label_calibstatus2.Text = "";
					label_calibstatus3.Text = "";
					break;
			}
		}

		#region windows_generated_code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container holds the labels that were created with it, so disposing it releases
			// them before the base form disposes.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out three rows 60 pixels apart, each with its step number at x 4, its button at x
		/// 36, its status label below the button and its tick image at x 196; the constructor
		/// replaces the progress bar's design location.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label_3 = new GalsaNor.AALabel(this.components);
			this.label_2 = new GalsaNor.AALabel(this.components);
			this.label_1 = new GalsaNor.AALabel(this.components);
			this.but_TiltSensorCalibration = new GalsaNor.SOL_O_RoundRectButton();
			this.label_calibstatus1 = new GalsaNor.AALabel(this.components);
			this.but_back = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.progressBar_calib = new System.Windows.Forms.ProgressBar();
			this.but_MagnetometerCalibration = new GalsaNor.SOL_O_RoundRectButton();
			this.but_MagnetometerAlignment = new GalsaNor.SOL_O_RoundRectButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.label_calibstatus2 = new GalsaNor.AALabel(this.components);
			this.label_calibstatus3 = new GalsaNor.AALabel(this.components);
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// label_3
			// 
			this.label_3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label_3.Location = new System.Drawing.Point(4, 124);
			this.label_3.Name = "label_3";
			this.label_3.Size = new System.Drawing.Size(32, 32);
			this.label_3.Text = "3.";
			// 
			// label_2
			// 
			this.label_2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label_2.Location = new System.Drawing.Point(4, 64);
			this.label_2.Name = "label_2";
			this.label_2.Size = new System.Drawing.Size(32, 32);
			this.label_2.Text = "2.";
			// 
			// label_1
			// 
			this.label_1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label_1.Location = new System.Drawing.Point(4, 4);
			this.label_1.Name = "label_1";
			this.label_1.Size = new System.Drawing.Size(32, 32);
			this.label_1.Text = "1.";
			// 
			// but_TiltSensorCalibration
			// 
			this.but_TiltSensorCalibration.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.but_TiltSensorCalibration.ButtonFunction = GalsaNor.ROOT_Button_Func.Normal;
			this.but_TiltSensorCalibration.ButtonID = -1;
			this.but_TiltSensorCalibration.ClickInterval = 200;
			this.but_TiltSensorCalibration.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_TiltSensorCalibration.ContentMargin = ((System.Byte)(6));
			this.but_TiltSensorCalibration.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.but_TiltSensorCalibration.ForeColor = System.Drawing.Color.Black;
			this.but_TiltSensorCalibration.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.but_TiltSensorCalibration.Location = new System.Drawing.Point(36, 4);
			this.but_TiltSensorCalibration.Name = "but_TiltSensorCalibration";
			this.but_TiltSensorCalibration.Pushed = false;
			this.but_TiltSensorCalibration.RespondGroupChange = true;
			this.but_TiltSensorCalibration.SculptBold = false;
			this.but_TiltSensorCalibration.Sculpted = true;
			this.but_TiltSensorCalibration.SculptLength = 8;
			this.but_TiltSensorCalibration.ShowFocus = false;
			this.but_TiltSensorCalibration.Size = new System.Drawing.Size(160, 32);
			this.but_TiltSensorCalibration.TabIndex = 0;
			this.but_TiltSensorCalibration.Tag = "SOL_OBUTTON";
			this.but_TiltSensorCalibration.Text = "Tilt Sensor Calibration";
			this.but_TiltSensorCalibration.TextCentre = false;
			this.but_TiltSensorCalibration.Click += new System.EventHandler(this.but_TiltSensorCalibration_Click);
			// 
			// label_calibstatus1
			// 
			this.label_calibstatus1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label_calibstatus1.Location = new System.Drawing.Point(36, 38);
			this.label_calibstatus1.Name = "label_calibstatus1";
			this.label_calibstatus1.Size = new System.Drawing.Size(160, 24);
			this.label_calibstatus1.Text = "status";
			this.label_calibstatus1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// but_back
			// 
			this.but_back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.but_back.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.but_back.BorderColour = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_back.ButtonFunction = GalsaNor.ROOT_Button_Func.Normal;
			this.but_back.ButtonID = -1;
			this.but_back.ClickInterval = 200;
			this.but_back.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_back.ContentMargin = ((System.Byte)(3));
			this.but_back.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.but_back.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_back.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.but_back.Location = new System.Drawing.Point(10, 221);
			this.but_back.Name = "but_back";
			this.but_back.Pushed = false;
			this.but_back.RespondGroupChange = true;
			this.but_back.SculptBold = false;
			this.but_back.Sculpted = false;
			this.but_back.SculptLength = 0;
			this.but_back.ShowFocus = false;
			this.but_back.Size = new System.Drawing.Size(40, 40);
			this.but_back.TabIndex = 3;
			this.but_back.Tag = "SOL_OBUTTON";
			this.but_back.TextCentre = false;
			this.but_back.Click += new System.EventHandler(this.but_back_Click);
			// 
			// progressBar_calib
			// 
			this.progressBar_calib.Location = new System.Drawing.Point(36, 184);
			this.progressBar_calib.Name = "progressBar_calib";
			this.progressBar_calib.Size = new System.Drawing.Size(160, 24);
			this.progressBar_calib.Visible = false;
			// 
			// but_MagnetometerCalibration
			// 
			this.but_MagnetometerCalibration.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.but_MagnetometerCalibration.ButtonFunction = GalsaNor.ROOT_Button_Func.Normal;
			this.but_MagnetometerCalibration.ButtonID = -1;
			this.but_MagnetometerCalibration.ClickInterval = 200;
			this.but_MagnetometerCalibration.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_MagnetometerCalibration.ContentMargin = ((System.Byte)(6));
			this.but_MagnetometerCalibration.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.but_MagnetometerCalibration.ForeColor = System.Drawing.Color.Black;
			this.but_MagnetometerCalibration.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.but_MagnetometerCalibration.Location = new System.Drawing.Point(36, 64);
			this.but_MagnetometerCalibration.Name = "but_MagnetometerCalibration";
			this.but_MagnetometerCalibration.Pushed = false;
			this.but_MagnetometerCalibration.RespondGroupChange = true;
			this.but_MagnetometerCalibration.SculptBold = false;
			this.but_MagnetometerCalibration.Sculpted = true;
			this.but_MagnetometerCalibration.SculptLength = 8;
			this.but_MagnetometerCalibration.ShowFocus = false;
			this.but_MagnetometerCalibration.Size = new System.Drawing.Size(160, 32);
			this.but_MagnetometerCalibration.TabIndex = 1;
			this.but_MagnetometerCalibration.Tag = "SOL_OBUTTON";
			this.but_MagnetometerCalibration.Text = "Magnetometer Calibration";
			this.but_MagnetometerCalibration.TextCentre = false;
			this.but_MagnetometerCalibration.Click += new System.EventHandler(this.but_MagnetometerCalibration_Click);
			// 
			// but_MagnetometerAlignment
			// 
			this.but_MagnetometerAlignment.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.but_MagnetometerAlignment.ButtonFunction = GalsaNor.ROOT_Button_Func.Normal;
			this.but_MagnetometerAlignment.ButtonID = -1;
			this.but_MagnetometerAlignment.ClickInterval = 200;
			this.but_MagnetometerAlignment.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_MagnetometerAlignment.ContentMargin = ((System.Byte)(6));
			this.but_MagnetometerAlignment.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.but_MagnetometerAlignment.ForeColor = System.Drawing.Color.Black;
			this.but_MagnetometerAlignment.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.but_MagnetometerAlignment.Location = new System.Drawing.Point(36, 124);
			this.but_MagnetometerAlignment.Name = "but_MagnetometerAlignment";
			this.but_MagnetometerAlignment.Pushed = false;
			this.but_MagnetometerAlignment.RespondGroupChange = true;
			this.but_MagnetometerAlignment.SculptBold = false;
			this.but_MagnetometerAlignment.Sculpted = true;
			this.but_MagnetometerAlignment.SculptLength = 8;
			this.but_MagnetometerAlignment.ShowFocus = false;
			this.but_MagnetometerAlignment.Size = new System.Drawing.Size(160, 32);
			this.but_MagnetometerAlignment.TabIndex = 2;
			this.but_MagnetometerAlignment.Tag = "SOL_OBUTTON";
			this.but_MagnetometerAlignment.Text = "Magnetometer Alignment";
			this.but_MagnetometerAlignment.TextCentre = false;
			this.but_MagnetometerAlignment.Click += new System.EventHandler(this.but_MagnetometerAlignment_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(196, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(40, 40);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(196, 60);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(40, 40);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Location = new System.Drawing.Point(196, 120);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(40, 40);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// label_calibstatus2
			// 
			this.label_calibstatus2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label_calibstatus2.Location = new System.Drawing.Point(36, 98);
			this.label_calibstatus2.Name = "label_calibstatus2";
			this.label_calibstatus2.Size = new System.Drawing.Size(160, 24);
			this.label_calibstatus2.Text = "status";
			this.label_calibstatus2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label_calibstatus3
			// 
			this.label_calibstatus3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label_calibstatus3.Location = new System.Drawing.Point(36, 158);
			this.label_calibstatus3.Name = "label_calibstatus3";
			this.label_calibstatus3.Size = new System.Drawing.Size(160, 24);
			this.label_calibstatus3.Text = "status";
			this.label_calibstatus3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Back";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// Form_TrmR10_TiltCalibration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.label_calibstatus3);
			this.Controls.Add(this.label_calibstatus2);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.but_MagnetometerAlignment);
			this.Controls.Add(this.but_MagnetometerCalibration);
			this.Controls.Add(this.progressBar_calib);
			this.Controls.Add(this.label_calibstatus1);
			this.Controls.Add(this.label_3);
			this.Controls.Add(this.label_1);
			this.Controls.Add(this.but_TiltSensorCalibration);
			this.Controls.Add(this.label_2);
			this.Controls.Add(this.but_back);
			this.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Menu = this.mainMenu1;
			this.Name = "Form_TrmR10_TiltCalibration";
			this.Text = "Brimeto R10 Calibration";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
