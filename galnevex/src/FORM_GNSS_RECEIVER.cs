/*
 * Lets the user choose a receiver make and model and set how the program connects to it, keeping
 * the choice in the form's own fields until OK. The constructor fills localmake, localmodel, the
 * serial settings cs and the SDK settings trm from the stored global configuration, then calls
 * SetByMake. SetByMake is the hub: every make or model change goes through it to rebuild the model
 * list, enable buttons, apply default ports and refresh the connection text and label_coms through
 * UpdateSerialDisplay. The Connection, Advanced, Test and special buttons first pass the current
 * selection to intface.SetGPSdevice and then work with the resulting intface.gpsunit. The form
 * subscribes to intface's general signal event in the constructor, and drops that subscription on
 * OK and on a confirmed Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using penmapcore.net;
using GalsaNor;

namespace galnevex
{ 
    /// <summary>
    /// Modal dialog whose result is the public fields localmake, localmodel, theportname, cs and
    /// trm; the global configuration is read here but only written for Bluetooth unpairing.
    /// </summary>
    public class Form_GNSS_Receiver : AAForm
    {
      /// <summary>
      /// Make currently shown. SetByMake writes it, and both list handlers and UpdateSerialDisplay
      /// branch on it.
      /// </summary>
      public gpsmanufacturer localmake;
      /// <summary>
      /// Model currently shown. SetByMake may replace it with a make's default when the current
      /// value is not in that make's list.
      /// </summary>
      public gpsmodel localmodel;
      /// <summary>
      /// Serial port name; an empty string means no port is set, and for some models SetByMake then
      /// fills in a default port and line settings.
      /// </summary>
      public string theportname ="";
      /// <summary>
      /// Serial line settings (Bluetooth flag, baud, data, parity, stop, flow) for models that
      /// connect through a plain port.
      /// </summary>
      public comparams cs = new comparams();
      /// <summary>
      /// Connection parameters for models that connect through the SDK; UpdateSerialDisplay shows
      /// these instead of cs for those models.
      /// </summary>
      public BrimetoPrecisionSDKparams trm = new BrimetoPrecisionSDKparams();
      private intaface intface;
      /// <summary>
      /// Product text passed in by the caller; the detection helpers and the brimeto300 branch of
      /// SetByMake match substrings in it.
      /// </summary>
      private string ProductID = "";  
      private buttonIconStore BIS;
      private int theportindex;
      private commsform_mode theformmode;
      private string fc_title = AATools.GetTrText("_serconf");
      /// <summary>
      /// True when the selected model connects through the SDK; it sends the Connection button to
      /// ShowConfig and lets the key-update signal overwrite the port name.
      /// </summary>
      private bool brimetosdkmode;
      /// <summary>
      /// Parallel to but_make.Items: entry i is the make shown at make index i, so IndexOf on this
      /// list gives the index to select.
      /// </summary>
      private List<gpsmanufacturer> manufacturers;
      /// <summary>
      /// Parallel to but_model.Items and rebuilt with it by SetByMake, so a model list index maps
      /// straight to a gpsmodel.
      /// </summary>
      private List<gpsmodel> models = new List<gpsmodel>(); 

      private IContainer components;
      private SOL_O_RoundRectButtonCol but_ok;
      private SOL_O_RoundRectButtonCol but_close;
      private SOL_ListButton but_make;
      private AALabel label_make;
      private SOL_ListButton but_model;
      private AALabel label_model;
      private AALabel label_comm;
      private SOL_O_RoundRectButton but_comm;
      private SOL_O_RoundRectButton but_test;
      private SOL_O_RoundRectButton but_adv;
      private AALabel label_coms;
      private AALabel label_oem;
      private SOL_O_RoundRectButton but_x;
         
      /// <summary>
      /// InitializeComponent has to run before label_oem and the buttons are touched, because it
      /// creates them.
      /// </summary>
      public Form_GNSS_Receiver(intaface iface, string OEMcopy)
      {
       ProductID = OEMcopy;
       intface = iface;
       InitializeComponent();
       label_oem.Text = OEMcopy;

       BIS = global.ButtonIconStore;
       but_ok.image = BIS.GetImageFromNameIfAvailable("#M_OK");
       but_close.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
#region Make list
       // The make names and the manufacturers list are built in the same order, and the case
       // numbers in but_make_SelectedIndexChanged depend on that order.
       but_make.Items = new List<string>();
       manufacturers = new List<gpsmanufacturer>();
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.brimeto));
       manufacturers.Add(gpsmanufacturer.brimeto);
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.javad));
       manufacturers.Add(gpsmanufacturer.javad);
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.unicore));
       manufacturers.Add(gpsmanufacturer.unicore);
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.stonex));
       manufacturers.Add(gpsmanufacturer.stonex);
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.hglis));
       manufacturers.Add(gpsmanufacturer.hglis);
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.internal7));
       manufacturers.Add(gpsmanufacturer.internal7);  
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.hemisphere));
       manufacturers.Add(gpsmanufacturer.hemisphere);
       // The F4 entry goes in before software, so software sits at index 8 when it is present and
       // at index 7 when it is not; the make handler tests the same condition.
       if(IsF4Devices()){
           but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.F4TheNewGps)); //F4
           manufacturers.Add(gpsmanufacturer.F4TheNewGps); //F4
       }
       but_make.Items.Add(intface.GPSmanuName(gpsmanufacturer.software));
       manufacturers.Add(gpsmanufacturer.software);
#endregion
       // Starts false; only the detection path below and SetByMake turn it on.
       brimetosdkmode = false;
       localmake = global.gps7_manu;
       localmodel = global.gps7_model;
       // These five models connect through the SDK, so their stored SDK connection is copied into
       // trm and cs is left at its defaults.
       if((localmodel == gpsmodel.brimeto315)||
          (localmodel == gpsmodel.brimeto310)||
          (localmodel == gpsmodel.brimeto311)||
          (localmodel == gpsmodel.brimeto317)||
          (localmodel == gpsmodel.brimeto319)
       )
       {
           //We are using Brimeto's SDK for connection
           trm.Connection = global.TrmPSDK_GNSS.Connection;
           trm.Port = global.TrmPSDK_GNSS.Port;
           trm.Channel = global.TrmPSDK_GNSS.Channel;
           trm.NetworkID = global.TrmPSDK_GNSS.NetworkID;
           trm.Host = global.TrmPSDK_GNSS.Host;
           trm.PortIP = global.TrmPSDK_GNSS.PortIP;
           trm.BTName = global.TrmPSDK_GNSS.BTName;
           trm.BTAdress = global.TrmPSDK_GNSS.BTAdress;
       }
       else
         if(localmodel == gpsmodel.brimeto312)
         {
             // brimeto312 always uses this fixed GnssRover setup; SetByMake sets the same values
             // again when that model is selected.
             trm.Connection = TrmConnectionType.GnssRover;
             trm.Port = 3;
             trm.Channel = -1;
             trm.NetworkID = -1;
             trm.Host = "";
             trm.PortIP = 0;
         }
         else
            if(localmodel == gpsmodel.brimeto314)
            {
                // brimeto314 gets a fixed TCP setup with no serial port, marked by Port -1.
                trm.Connection = TrmConnectionType.TCP;
                trm.Port = -1;  
                trm.PortIP = 5018;  
                trm.Host = "10.2.168.168";
                trm.Channel = -1;
                trm.NetworkID = -1;
            }
            else
               if(localmodel == gpsmodel.brimeto313)
               {
                   // brimeto313 uses TCP like brimeto314 but with a different host.
                   trm.Connection = TrmConnectionType.TCP;
                   trm.Port = -1;  
                   trm.PortIP = 5018;  
                   trm.Host = "192.168.137.2";
                   trm.Channel = -1;
                   trm.NetworkID = -1;
               }
               else
                  if(localmodel == gpsmodel.brimeto316)
                  {
                      // brimeto316 uses the same host and IP port as brimeto313, over UDP instead
                      // of TCP.
                      trm.Connection = TrmConnectionType.UDP;
                      trm.Port = -1;  
                      trm.PortIP = 5018;  
                      trm.Host = "192.168.137.2";
                      trm.Channel = -1;
                      trm.NetworkID = -1;
                  }
                  else
                  {
                    // Every other model uses a serial connection, so the stored port and line
                    // settings are loaded and shown on the connection button.
                    cs.bluetooth = global.gps7_portBT;
                    cs.baud = global.gps7_baud;
                    cs.data = global.gps7_data;
                    cs.parity = global.gps7_parity;
                    cs.stop = global.gps7_stop;
                    cs.flow = global.gps7_flow;
                    set_but_comm_Text(global.gps7_portname);
                    theportname = global.gps7_portname;
                  }
       // With no stored make, BrimetoDetect has to run before SetByMake. It writes localmodel and
       // theportname, and SetByMake then reads them to pick the model and to decide whether to
       // apply default port settings.
       if(localmake == gpsmanufacturer.none)
       {
          // The message is shown before the detection helper runs, so it appears whether or not a
          // model is detected.
          MessageBox.Show(AATools.GetTrText("_messBx043"), AATools.GetTrText("_messBx044"));
          // When detection fails, the internal receiver is used. updatemake is true in both calls
          // because the user has not chosen a make yet.
          if(BrimetoDetect())
          {
            SetByMake(gpsmanufacturer.brimeto,true); 
            brimetosdkmode = true;
          }
          else
          {
            SetByMake(gpsmanufacturer.internal7,true); 
          }
       }
       else
       {
          // Selects the stored make before SetByMake runs. SetByMake then keeps the stored model
          // if the rebuilt list holds it.
          but_make.SelectedIndex = manufacturers.IndexOf(localmake);
          localmodel = global.gps7_model;

          SetByMake(localmake,true); 
       }

       // While the receiver is running, make, model and connection are locked and the special
       // button is hidden, so the live connection cannot be changed from here.
       if(global.intface.gpsunit.Running)
       {
          but_make.Enabled = false;
          but_model.Enabled = false;
          but_comm.Enabled = false;
          but_x.Visible = false;
       }  
       // The list handlers are attached only after the first selection is made, so they can only
       // react to selections made after construction.
       but_make.SelectedIndexChanged += new SOL_ListButton.SelectedIndexChangedHandler(but_make_SelectedIndexChanged);
       but_model.SelectedIndexChanged += new SOL_ListButton.SelectedIndexChangedHandler(but_model_SelectedIndexChanged);
       intface.GeneralSignal_Event += new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event); 
      }
      /// <summary>
      /// Gives but_x the set-defaults label for the three models that use it as a reset button, and
      /// returns true only when it changed that text.
      /// </summary>
      protected override bool AdditionalManualTranslation()
      {
       if((localmodel == gpsmodel.hglis604)||(localmodel == gpsmodel.hglis607)||(localmodel == gpsmodel.atomos31))
       {  
        but_x.Text = AATools.GetTrText("$_aa_SetDef");
        return true;
       }
       return false;
      }
      /// <summary>
      /// Reacts to app-wide signals from intface. Calibration signals lock and unlock the closing
      /// buttons, and Hide and Show let other code hide and show this dialog.
      /// </summary>
      private void intface_GeneralSignal_Event(object sender, GeneralSignalEventArgs e)
      {
        switch(e.Signal)
        {
         // OK and Close stay disabled from Busy until Terminate, so the dialog cannot be closed
         // while calibration runs.
         case GeneralSignal.Calibrate_Busy:
                but_ok.Enabled = false;
                but_close.Enabled = false;  
         break;
         // OK and Error leave the buttons disabled; only Terminate enables them again.
         case GeneralSignal.Calibrate_OK:
         case GeneralSignal.Calibrate_Error:
         break;
         case GeneralSignal.Calibrate_Terminate:
                but_ok.Enabled = true;
                but_close.Enabled = true;     
         break;
         case GeneralSignal.Hide:
                this.Hide();
         break;
         case GeneralSignal.Show:  
                this.Show(); 
         break;              
         case GeneralSignal.Brimeto_SDK_KeyUpdate:
             // A key update replaces the port only while an SDK model is selected and a unit
             // exists, so serial setups are not overwritten.
             if((intface.gpsunit!=null)&&(brimetosdkmode))
             {
                set_but_comm_Text(intface.gpsunit.GetPFSDKcomport());
                theportname = intface.gpsunit.GetPFSDKcomport();
             }
         break;
        }  
      }
      #region button events
      /// <summary>
      /// Turns a model list index into localmodel and then rebuilds the form for the same make,
      /// with SetByMake re-checking the choice.
      /// </summary>
      private void but_model_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
      {
       // A negative index means nothing is selected, so the handler does nothing.
       if(fe.NewIndex >= 0)
       {
         switch(localmake)
         {
          case gpsmanufacturer.none: localmodel = gpsmodel.NoGPS;
              break;
          case gpsmanufacturer.internal7: localmodel = gpsmodel.internal7;
              break;
          // Makes with a real model list index into models, which SetByMake filled in the same
          // order as the visible items.
          case gpsmanufacturer.brimeto: //brimeto
              localmodel = models[fe.NewIndex];
              break;
          case gpsmanufacturer.javad:
              localmodel = models[fe.NewIndex];
              break;
          case gpsmanufacturer.simulator:
              localmodel = gpsmodel.NoGPS;
              break;
          // Single-model makes ignore the index and set their only model.
          case gpsmanufacturer.stonex: //serial port stonex
              localmodel = gpsmodel.stonexS5; 
              break;
          case gpsmanufacturer.botan:
              localmodel = gpsmodel.NoGPS; 
              break;
          case gpsmanufacturer.hglis: //stonex s6/7 direct
              localmodel = models[fe.NewIndex];
              break;
          case gpsmanufacturer.F4TheNewGps: //F4 THE New GPS
              localmodel = gpsmodel.atomos31;
              break; 
          case gpsmanufacturer.software: //software
              localmodel = gpsmodel.software;
              break;
          case gpsmanufacturer.hemisphere: //hemisphere
              localmodel = gpsmodel.hemisphere7;
              break;
          case gpsmanufacturer.unicore: //unicore
              localmodel = models[fe.NewIndex];
              break;
          case gpsmanufacturer.embedded: 
              localmodel = models[fe.NewIndex];
              break;
         }
         // updatemake is false because the make did not change and the make button already shows
         // it.
         SetByMake(localmake,false);
       }
      }
      /// <summary>
      /// Maps a make list index back to a make. The cases follow the order used to build
      /// manufacturers in the constructor.
      /// </summary>
      private void but_make_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
      {
        switch(fe.NewIndex)
        {
            // Only the brimeto choice keeps the current connection text; every other make clears
            // it before SetByMake sets it again.
            case 0:
                SetByMake(gpsmanufacturer.brimeto, false);
                break;
            case 1:
                set_but_comm_Text("");
                SetByMake(gpsmanufacturer.javad, false);
                break;
            case 2:
                set_but_comm_Text("");
                SetByMake(gpsmanufacturer.unicore, false);
                break;
            case 3:
              set_but_comm_Text("");
              SetByMake(gpsmanufacturer.stonex, false);
              break;
            case 4:
              set_but_comm_Text("");
              SetByMake(gpsmanufacturer.hglis, false);
              break;
            case 5:
              set_but_comm_Text("");
              SetByMake(gpsmanufacturer.internal7, false);
              break;
            case 6:
              set_but_comm_Text("");
              SetByMake(gpsmanufacturer.hemisphere, false);
              break;
            // Index 7 depends on whether the F4 entry exists. With it, index 7 is F4TheNewGps and
            // index 8 is software. Without it, the list has eight entries and index 7 is software.
            case 7:
                set_but_comm_Text("");
                if (IsF4Devices())
                {
                    SetByMake(gpsmanufacturer.F4TheNewGps, false);
                }
                else
                    SetByMake(gpsmanufacturer.software, false);
                break;
                
            case 8:
                set_but_comm_Text("");
                SetByMake(gpsmanufacturer.software, false);
                break;
            // Any index not handled above falls back to the internal receiver.
            default:  
              set_but_comm_Text("");
              SetByMake(gpsmanufacturer.internal7, false);
              break;
        }
      }
      #endregion

      /// <summary>
      /// Rebuilds the model list and button states for manu, then settles the connection display.
      /// updatemake also moves the make button to manu, for calls not triggered by the user picking
      /// a make. localmodel is kept when the new list contains it; otherwise each make substitutes
      /// its own default. brimetosdkmode is cleared first, and only the models that use the SDK set
      /// it again.
      /// </summary>
      private void SetByMake(gpsmanufacturer manu, bool updatemake)
      {
       // These three flags are set by the per-make switch and read by the connection step after
       // it: defaultPortSet keeps a default port just applied, LocationPlugDevice switches to
       // Bluetooth pairing display, and embeddedDevice takes the port name from the connection
       // button text.
       bool defaultPortSet = false;
       bool LocationPlugDevice = false;bool embeddedDevice = false;
       // localmake is set first because UpdateSerialDisplay, called at the end, branches on it.
       localmake = manu;
       but_model.Items.Clear();
       models.Clear();
       but_model.Text = "";
       but_x.Hide();
       // The SDK flag is cleared on every rebuild, so a model left behind cannot keep SDK mode.
       brimetosdkmode = false;

       switch(manu)
       {
        case gpsmanufacturer.brimeto:
         but_model.Items = new List<string>();
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto300)); models.Add(gpsmodel.brimeto300);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto301)); models.Add(gpsmodel.brimeto301);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto302)); models.Add(gpsmodel.brimeto302);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto303)); models.Add(gpsmodel.brimeto303);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto317)); models.Add(gpsmodel.brimeto317);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto319)); models.Add(gpsmodel.brimeto319);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto315)); models.Add(gpsmodel.brimeto315);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto310)); models.Add(gpsmodel.brimeto310);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto311)); models.Add(gpsmodel.brimeto311);
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto312)); models.Add(gpsmodel.brimeto312);
         but_model.Enabled = true;
         but_comm.Enabled = true; 
         but_adv.Enabled = true;
         but_test.Enabled = true;
         // Only calls that are not the user's own make choice move the make button; when the user
         // picked the make, it already shows it.
         if (updatemake) { 
            but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.brimeto);
         }
         // Keeps the current model if this make lists it. Otherwise IndexOf returns -1 and the
         // first model in the list is used instead.
         but_model.SelectedIndex = models.IndexOf(localmodel);
         if (but_model.SelectedIndex < 0)
         {
              localmodel = (gpsmodel.brimeto300);
              but_model.SelectedIndex = models.IndexOf(localmodel);
         }
         // The model case sets SDK mode, port display and the flags for the connection step;
         // models with no entries just keep the button states set above.
         switch(localmodel)
         {
          case gpsmodel.brimeto300: //GeoExplroer
              brimetosdkmode = true;
              // The product substrings are tested in order and the first hit wins. The first test
              // must stay ahead of the later shorter one it contains, or a product matching both
              // would get the wrong port. A match sets embeddedDevice, so the connection step
              // copies the text shown, for example "Com7", into theportname.
              if(ProductID.Contains("Juno ST"))
              {
                 set_but_comm_Text("Com7");
                 embeddedDevice = true;
              }
              else
                if(ProductID.Contains("Juno 5")||ProductID.Contains("Juno T41"))
                {
                    set_but_comm_Text("Com2");
                    embeddedDevice = true;
                }
                else
                   if(ProductID.Contains("Juno S"))
                   {
                     set_but_comm_Text("Com4");
                     embeddedDevice = true;
                   }
                   else
                      if(ProductID.Contains("Nomad"))
                      {
                        set_but_comm_Text("Com2");
                        embeddedDevice = true;
                      }
                      else
                         if(ProductID.Contains("Recon"))
                         {
                             set_but_comm_Text("Com2");
                             embeddedDevice = true;
                         }
                         else
                            if(ProductID.Contains("Geo"))
                            {
                                set_but_comm_Text("Com3");
                                embeddedDevice = true;
                            }
                            else
                            {
                              // A product that matches none of the substrings has no known
                              // built-in port, so SDK mode is dropped and Advanced and Test are
                              // disabled.
                              brimetosdkmode = false;
                              set_but_comm_Text("");
                              but_adv.Enabled = false;
                              but_test.Enabled = false;
                            }
          break;
          case gpsmodel.brimeto301:
              brimetosdkmode = true;
          break;
          case gpsmodel.brimeto302: //472
          case gpsmodel.brimeto306:
          case gpsmodel.brimeto308:
          case gpsmodel.brimeto314:
          break;
          // Models flagged LocationPlugDevice are shown through the Bluetooth pairing path in the
          // connection step, not as a serial port.
          case gpsmodel.brimeto303: //570 Bluetooth
              LocationPlugDevice = true;
          break;
          case gpsmodel.brimeto307: //572 - bluetooth
              LocationPlugDevice = true;
          break;
          case gpsmodel.brimeto309: //GPS Pathfinder Pro XRT
              LocationPlugDevice = true;
          break;
          case gpsmodel.brimeto311: //5800
              LocationPlugDevice = false;
          break;
          // The "COM3" text set here is replaced in the connection step, whose brimeto312 branch
          // shows trm.ToString() and clears theportname.
          case gpsmodel.brimeto312: //Wireless
              LocationPlugDevice = false;
              set_but_comm_Text("COM3");
              embeddedDevice = true;
          break;
          case gpsmodel.brimeto315: //R4_SP3
              LocationPlugDevice = false;
          break;
          // Both models connect through the SDK; Advanced is disabled for them only.
          case gpsmodel.brimeto317:
          case gpsmodel.brimeto319: //Expert Tilt SP3
              but_adv.Enabled = false;
              LocationPlugDevice = false;
          break;
          case gpsmodel.brimeto310: //R8-2
              LocationPlugDevice = false;
          break;
          // A model outside the Brimeto list becomes NoGPS. SelectedIndex then ends as -1 because
          // NoGPS is not in models.
          default:
                brimetosdkmode = false;
                localmodel = gpsmodel.NoGPS;
                but_model.SelectedIndex = models.IndexOf(localmodel);
                set_but_comm_Text("");
                but_adv.Enabled = false;
                but_test.Enabled = false;
          break;
         }
        break;
        case gpsmanufacturer.javad:
              // Javad offers two models. Delta3G3TB turns off all three action buttons; anything
              // else becomes triumphLS.
              but_model.Items = new List<string>();
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.triumphLS)); models.Add(gpsmodel.triumphLS);
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.Delta3G3TB)); models.Add(gpsmodel.Delta3G3TB);

              but_model.Enabled = true;
              if(updatemake)
              {
                // Index 1 is where javad sits in manufacturers, so the fixed number matches the
                // constructor's order.
                but_make.SelectedIndex = 1;
              }
              but_model.SelectedIndex = models.IndexOf(localmodel);
              switch(localmodel)
              {
               case gpsmodel.Delta3G3TB: //g2/g3.delta
                   but_comm.Enabled = false;
                   but_adv.Enabled = false;
                   but_test.Enabled = false;
               break;
               case gpsmodel.triumphLS: //T
               case gpsmodel.alphaG3T: //g3.alpha_new
               // Any model not in this make's list also ends up here. For example, coming from
               // brimeto300, IndexOf gives -1, localmodel becomes triumphLS and index 0 is
               // selected.
               default:
                   localmodel = gpsmodel.triumphLS;
                   but_model.SelectedIndex = models.IndexOf(localmodel);
                   but_comm.Enabled = true;
                   but_adv.Enabled = false;
                   but_test.Enabled = false;
               break;
              }
        break;
        case gpsmanufacturer.unicore: 
              but_model.Items = new List<string>();
              // The first entry depends on the product: hglis607 when the detection helper
              // matches, otherwise hglis604. The other six models are the same either way.
              if (IsStonexS3())
              {
                  but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis607)); models.Add(gpsmodel.hglis607); //m3/m6 usb
              }
              else
              {
                  but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis604)); models.Add(gpsmodel.hglis604); //m3/m6 usb
              }
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis605)); models.Add(gpsmodel.hglis605); //bluetooth
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis606)); models.Add(gpsmodel.hglis606); //3G
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis600)); models.Add(gpsmodel.hglis600); //s86        
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis601)); models.Add(gpsmodel.hglis601); //s82v
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis602)); models.Add(gpsmodel.hglis602); //s82
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis603)); models.Add(gpsmodel.hglis603); //s86v

              but_model.Enabled = true;
              but_test.Enabled = true;
              // The special button is shown when the global option allows it; the
              // hglis604/hglis607 case below shows it regardless.
              if(global.gps7_allowSimulButt)
              {
                but_x.Show();
              }
              if(updatemake)
              {
                but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.unicore);
              }
              // A triumphLS left over from the javad make is turned into this make's first model,
              // so switching makes lands on the first entry and not on the fallback.
              if (localmodel == gpsmodel.triumphLS)
              {
                  if (IsStonexS3())
                  {
                      localmodel = gpsmodel.hglis607;
                  }
                  else
                  {
                      localmodel = gpsmodel.hglis604;
                  }
              }
              but_model.SelectedIndex = models.IndexOf(localmodel);

              // Any other model that is not listed falls back to hglis602.
              if (but_model.SelectedIndex < 0)
              {
                  localmodel = (gpsmodel.hglis602);
                  but_model.SelectedIndex = models.IndexOf(localmodel);
              }
              switch(localmodel)
              {
               case gpsmodel.hglis603: //s86
                  LocationPlugDevice = true;
                  but_comm.Enabled = true;
                  but_adv.Enabled = true;
               break;
               case gpsmodel.hglis602: //s82
                  but_comm.Enabled = true;
                  but_adv.Enabled = true;
               break;
               case gpsmodel.hglis601: //s82v
                  LocationPlugDevice = true;
                  but_comm.Enabled = true;
                  but_adv.Enabled = true;
               break;
               case gpsmodel.hglis600: //s86v
                  but_comm.Enabled = true;
                  but_adv.Enabled = true;
               break;
               case gpsmodel.hglis606: //b1/b2/b5 3G
                   LocationPlugDevice = true;
                   but_comm.Enabled = true;
                   but_adv.Enabled = true;
               break;
               case gpsmodel.hglis605: //m3/m6 B1/B2 bluetooth
                   but_comm.Enabled = true;
                   but_adv.Enabled = true;
               break;
               // The first model shows the set-defaults button and disables Advanced. If no port
               // is set yet, it fills in a default port and line settings.
               case gpsmodel.hglis604: //m3/m6 B1/B2 usb
               case gpsmodel.hglis607:
                  but_x.Visible = true;
                  but_x.Enabled = true;
                  but_x.Text = AATools.GetTrText("$_aa_SetDef");
                  but_x.Refresh();
                  but_comm.Enabled = true;
                  but_adv.Enabled = false;
               // Defaults apply only when no port name is set. Example: hglis607 with theportname
               // "" becomes COM6 at 115200, 8 data bits, no parity, 1 stop bit, no flow control,
               // and defaultPortSet makes the connection step show COM6 and not the stored global
               // port.
               if(theportname == "")
               {
                   defaultPortSet = true;

                   if (localmodel == gpsmodel.hglis607)
                   {
                       theportname = "COM6";
                       cs.baud = baudratemodes._115200;
                   }
                   else
                   {
                       theportname = "COM5";
                       cs.baud = baudratemodes._230400;
                   }
                   cs.data = databitmodes.bit8;
                   cs.parity = paritymodes.none;
                   cs.stop = stopbitmodes._1;
                   cs.flow = handshakemodes.none;
                   cs.bluetooth = false;
               }
               break;
                default:
                    localmodel = gpsmodel.hglis602;
                    but_model.SelectedIndex = models.IndexOf(localmodel);
                    but_comm.Enabled = true;
                    but_adv.Enabled = true;
                break;
              }
        break;
        // Stonex has a single model, which is forced no matter what localmodel was; the connection
        // text is cleared and Test is disabled.
        case gpsmanufacturer.stonex:
         but_model.Items = new List<string>();
         but_model.Items.Add(intface.GPSmodelName(gpsmodel.stonexS5)); models.Add(gpsmodel.stonexS5);
         localmodel = gpsmodel.stonexS5;
         but_model.Enabled = true;
         if(updatemake)
         {
           but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.stonex);
         }
         but_model.SelectedIndex = models.IndexOf(localmodel);
         set_but_comm_Text("");
         but_comm.Enabled = true;
         but_adv.Enabled = true;
         but_test.Enabled = false;
         if(global.gps7_allowSimulButt)
         {
             but_x.Show();  
         }
        break;
        // The four models share the same button states; only the LocationPlugDevice flag differs,
        // and any unlisted model falls back to hglis550.
        case gpsmanufacturer.hglis:
              but_model.Items = new List<string>();
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis550)); models.Add(gpsmodel.hglis550);
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis551)); models.Add(gpsmodel.hglis551);
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis552)); models.Add(gpsmodel.hglis552);
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.hglis553)); models.Add(gpsmodel.hglis553);
              but_model.Enabled = true;
              but_test.Enabled = true;
              but_comm.Enabled = true;
              but_adv.Enabled = true;
              if(updatemake)
              {
                but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.hglis);
              }
              but_model.SelectedIndex = models.IndexOf(localmodel);
              switch(localmodel)
              {
               case gpsmodel.hglis553: //geo
                  LocationPlugDevice = true; //RMC Only
               break;
               case gpsmodel.hglis552: //s7/s6
                  LocationPlugDevice = false; //better
               break;
               case gpsmodel.hglis551: //m3
                  LocationPlugDevice = true;
               break;
               case gpsmodel.hglis550:
               default:
                  localmodel = gpsmodel.hglis550; //s7/s6
                  but_model.SelectedIndex = models.IndexOf(localmodel);
               break;
              }
        break;
        // The internal receiver has no model list, so the model button is disabled with no
        // selection and the connection button is disabled too.
        case gpsmanufacturer.internal7:
              localmodel = gpsmodel.internal7;
              but_model.Enabled = false;
              but_model.SelectedIndex = -1;
              if(updatemake) 
              {
                but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.internal7);
              }
              set_but_comm_Text("");
              but_comm.Enabled = false;
              but_adv.Enabled = true;  
              but_test.Enabled = false; 
         break;
        // Same layout as the internal receiver except that Test stays enabled.
        case gpsmanufacturer.hemisphere:
              localmodel = gpsmodel.hemisphere7;
              but_model.Enabled = false;
              but_model.SelectedIndex = -1;
              if(updatemake) 
              {
                but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.hemisphere);
              }
              set_but_comm_Text("");
              but_comm.Enabled = false;
              but_adv.Enabled = true;  
              but_test.Enabled = true;
         break;
        // The single F4 model always shows the set-defaults button. When no port is set, it takes
        // COM9 at 9600 baud, 8N1, no flow control, the same values but_x_Click restores.
        case gpsmanufacturer.F4TheNewGps: //New F4 GPS   
              but_model.Items = new List<string>();
              but_model.Items.Add(intface.GPSmodelName(gpsmodel.atomos31)); models.Add(gpsmodel.atomos31);
              localmodel = gpsmodel.atomos31;
              but_adv.Enabled = true;
              but_model.Enabled = true;
              but_model.SelectedIndex = models.IndexOf(localmodel);
              if(updatemake) 
              {
                but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.F4TheNewGps);
              }
              set_but_comm_Text("");
              but_comm.Enabled = true;
              but_test.Enabled = true;
              but_x.Visible = true;
              but_x.Enabled = true;
              but_x.Text = AATools.GetTrText("$_aa_SetDef");
              but_x.Refresh();
              if(theportname == "")
              {
               defaultPortSet = true;
               theportname = "COM9";
               cs.bluetooth = false;
               cs.baud = baudratemodes._9600;
               cs.data = databitmodes.bit8;
               cs.parity = paritymodes.none;
               cs.stop = stopbitmodes._1;
               cs.flow = handshakemodes.none;
              }
              break;
        // Software needs no connection, so model, connection, Advanced and Test are all disabled.
        case gpsmanufacturer.software:
              localmodel = gpsmodel.software;
              but_adv.Enabled = false;
              but_model.Enabled = false;
              but_model.SelectedIndex = -1;
              // On F4 products the make button is moved to the F4 entry and not to software.
              if(IsF4Devices())
              {
                if(updatemake)
                {
                  but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.F4TheNewGps);
                }
              }
              else if(updatemake)
              {
                but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.software);
              }
              set_but_comm_Text("");
              but_comm.Enabled = false;
              but_test.Enabled = false;
              break;
        // Simulator and botan only disable the model button; neither is in the make list built by
        // the constructor.
        case gpsmanufacturer.simulator:
                but_model.Enabled = false;
              break;
        case gpsmanufacturer.botan:
                but_model.Enabled = false;
                break;
            // Embedded offers brimeto316 and atomos41, and falls back to brimeto313 when the
            // current model is not listed.
            case gpsmanufacturer.embedded:
                but_model.Items = new List<string>();
                but_model.Items.Add(intface.GPSmodelName(gpsmodel.brimeto316)); models.Add(gpsmodel.brimeto316);
                but_model.Items.Add(intface.GPSmodelName(gpsmodel.atomos41)); models.Add(gpsmodel.atomos41);
                but_model.Enabled = true;
                but_comm.Enabled = true;
                but_adv.Enabled = true;
                but_test.Enabled = true;
                if (updatemake)
                {
                    but_make.SelectedIndex = manufacturers.IndexOf(gpsmanufacturer.embedded);
                }
                but_model.SelectedIndex = models.IndexOf(localmodel);
                if (but_model.SelectedIndex < 0)
                {
                    localmodel = (gpsmodel.brimeto313);
                    but_model.SelectedIndex = models.IndexOf(localmodel);
                }
                switch (localmodel)
                {
                    case gpsmodel.brimeto313:
                        LocationPlugDevice = false;
                        set_but_comm_Text("");
                        if (global.gps7_allowSimulButt)
                        {
                            but_x.Show();
                        }
                        break;
                    case gpsmodel.atomos41: //new F4 device
                        LocationPlugDevice = false;
                        break;
                    case gpsmodel.brimeto316:
                        LocationPlugDevice = false;
                        set_but_comm_Text("");
                        break;
                }
                break;
            default:
                but_model.Enabled = false;
                break;
       }
       // With the model settled, the connection is resolved in priority order: Bluetooth pairing,
       // SDK models, brimeto312, the SDK IP models, then plain serial.
       if(LocationPlugDevice)
       {
         // Pairing models load their stored Bluetooth record. The connection button then acts as
         // an unpair button, and label_coms shows the rover and base names, which
         // UpdateSerialDisplay leaves in place for these models.
         global.LoadPenmap7BTconfig(localmake,localmodel);
         set_but_comm_Text(AATools.GetTrText("_BTunpair","Unpair"));
         SetBTnames(global.gps7_BTdevicename,global.gps7_BTdevicenameRef);
       }
       else
         if((localmodel == gpsmodel.brimeto315)||
          (localmodel == gpsmodel.brimeto310)||
          (localmodel == gpsmodel.brimeto317)||
          (localmodel == gpsmodel.brimeto311)||
          (localmodel == gpsmodel.brimeto319)
         )
         {
           //We are using Brimeto's SDK for connection
           global.loadPenmapTrmGNSSDevice(localmake,localmodel);
           // SDK models connect through trm, so the port name is cleared and the button shows the
           // connection type.
           theportname ="";
           // A BluetoothClient connection is shown as plain Bluetooth, as in but_comm_Click.
           if(global.TrmPSDK_GNSS.Connection == TrmConnectionType.BluetoothClient)
           {
               set_but_comm_Text(TrmConnectionType.Bluetooth.ToString());
           }    
           else
           {
               set_but_comm_Text(global.TrmPSDK_GNSS.Connection.ToString()); //displayonly
           }
           trm.Connection = global.TrmPSDK_GNSS.Connection;
           trm.Port = global.TrmPSDK_GNSS.Port;
           trm.Channel = global.TrmPSDK_GNSS.Channel;
           trm.NetworkID = global.TrmPSDK_GNSS.NetworkID;
           trm.Host = global.TrmPSDK_GNSS.Host;
           trm.PortIP = global.TrmPSDK_GNSS.PortIP;
           trm.BTName = global.TrmPSDK_GNSS.BTName;
           trm.BTAdress = global.TrmPSDK_GNSS.BTAdress;
       }
       else
           if(localmodel == gpsmodel.brimeto312)
           {
               // brimeto312 always uses its fixed GnssRover setup, shown as trm's text on the
               // button.
               theportname ="";
               trm.Connection = TrmConnectionType.GnssRover;
               trm.Port = 3;
               trm.Channel = -1;
               trm.NetworkID = -1;
               trm.Host = "";
               trm.PortIP = 0;
               set_but_comm_Text(trm.ToString());
               but_comm.Refresh();
           }
           else
              if((localmodel == gpsmodel.brimeto313)||( localmodel == gpsmodel.brimeto314)||( localmodel == gpsmodel.brimeto316))
              {
                  //We are using Brimeto's SDK for connection
                  global.loadPenmapTrmGNSSDevice(localmake, localmodel);
                  // These models load the stored SDK device record for IP connections. Unlike the
                  // branch above, the Bluetooth name and address are not copied into trm.
                  theportname = "";
                  set_but_comm_Text(global.TrmPSDK_GNSS.Connection.ToString()); 
                  trm.Connection = global.TrmPSDK_GNSS.Connection;
                  trm.Port = global.TrmPSDK_GNSS.Port;
                  trm.Channel = global.TrmPSDK_GNSS.Channel;
                  trm.NetworkID = global.TrmPSDK_GNSS.NetworkID;
                  trm.Host = global.TrmPSDK_GNSS.Host;
                  trm.PortIP = global.TrmPSDK_GNSS.PortIP;
              }
              else
                 {
                   // The stored serial setup is loaded only for non-embedded devices. An embedded
                   // device's port is the text that the model case put on the button.
                   if(!embeddedDevice)
                   {
                        global.loadPenmap7gpsCOM(localmake, localmodel);
                   }
                    if (embeddedDevice)
                    {
                        theportname = but_comm.Text;
                    }
                    else if (defaultPortSet)
                    {
                        // A default port chosen above is shown as it is; cs still holds the
                        // defaults because this branch does not reload them from the globals.
                        set_but_comm_Text(theportname);
                    }
                    else
                    {
                        // Otherwise the stored port and line settings are used. A name that
                        // contains no "COM" is shown as unset, but it is still kept in
                        // theportname.
                        theportname = global.gps7_portname;
                        if(theportname.ToUpper().Contains("COM"))
                        {
                          set_but_comm_Text(theportname);
                        }
                        else
                        {
                          set_but_comm_Text(AATools.GetTrText("$_aa_Unset"));
                        }
                        cs.bluetooth = global.gps7_portBT;
                        cs.baud = global.gps7_baud;
                        cs.data = global.gps7_data;
                        cs.parity = global.gps7_parity;
                        cs.stop = global.gps7_stop;
                        cs.flow = global.gps7_flow;
                   }
                 }
        but_model.Refresh();
        if (updatemake)
        {
            but_make.Refresh();
        }
        but_comm.Refresh();
        // Runs last so that label_coms reflects the final make, model, cs and trm.
        UpdateSerialDisplay();
      }

      /// <summary>
      /// An empty name becomes the translated unset text. For example, rover "R1" and an empty base
      /// give "R:R1  B:" followed by that text.
      /// </summary>
      private void SetBTnames(string rovername,string basename)
      {
        if(rovername.Length < 1)
        {rovername = international.GetString("aa_Unset");}
        if(basename.Length < 1)
        {basename = international.GetString("aa_Unset");}
        label_coms.Text = "R:"+rovername+"  B:"+basename;
        label_coms.Refresh();
      }
      /// <summary>
      /// Tries product substrings in order; the first match sets localmodel to brimeto300 and a
      /// fixed port name, and returns true. With no match it returns false and changes neither
      /// field.
      /// </summary>
      private bool BrimetoDetect()
      {
        string op = ProductID;
        if(op.Contains("Geo"))
        {
          localmodel = gpsmodel.brimeto300;
          theportname = "COM3";
          return true;
        } 
        if(op.Contains("Recon"))
        {
          localmodel = gpsmodel.brimeto300;
          theportname = "COM2";
          return true;
        }
        if(op.Contains("Juno 5")||op.Contains("Juno T41"))
        {
          localmodel = gpsmodel.brimeto300;
          theportname = "COM2";
          return true;
        }
        if(op.Contains("Juno SB"))
        {
          localmodel = gpsmodel.brimeto300;
          theportname = "COM4";
          return true;
        }    
        if(op.Contains("Juno SC"))
        {
          localmodel = gpsmodel.brimeto300;
          theportname = "COM4";
          return true;
        }     
        if(op.Contains("Juno ST"))
        {
          localmodel = gpsmodel.brimeto300;
          theportname = "COM7";
          return true;
        }          
        if(op.Contains("Nomad"))
        {
          localmodel = gpsmodel.brimeto300;
          theportname = "COM2";
          return true;
        }
        return false;
      }
      /// <summary>
      /// Sets label_coms for the current make and model: cs text for serial models, trm text for
      /// SDK models, empty for makes with no port settings. Any case that does not assign leaves
      /// the label as it was.
      /// </summary>
      private void UpdateSerialDisplay()
      {
        switch(localmake)
        {
         default: break;
         case gpsmanufacturer.none: label_coms.Text = ""; break;
         case gpsmanufacturer.internal7: label_coms.Text = ""; break;
         case gpsmanufacturer.software: label_coms.Text = ""; break;
         // hglis551 and hglis553 are pairing models, so the rover and base names written by
         // SetBTnames are kept.
         case gpsmanufacturer.hglis: 
              switch(localmodel)
              {
               case gpsmodel.hglis551:
               case gpsmodel.hglis553:
                  //LocationPlugDevice
               break;
               default: label_coms.Text = cs.ToString(); break;
              }
         break;
         case gpsmanufacturer.stonex: label_coms.Text = cs.ToString(); break;
         case gpsmanufacturer.javad:
              switch(localmodel)
              {
               case gpsmodel.Delta3G3TB:
                  //LocationPlugDevice
               break;
               default: label_coms.Text = cs.ToString(); break;
              }
         break;
         case gpsmanufacturer.brimeto:
              switch(localmodel)
              {
               case gpsmodel.brimeto303:
               case gpsmodel.brimeto305:
               case gpsmodel.brimeto307:
               case gpsmodel.brimeto309:
                  //Location PLug
               break;
               case gpsmodel.brimeto300:
               case gpsmodel.brimeto301:
                  label_coms.Text = "";
               break;
               case gpsmodel.brimeto302:
               case gpsmodel.brimeto306:
               case gpsmodel.brimeto308:
                   // These models can be serial or Bluetooth; with the Bluetooth flag set, a plain
                   // label is shown and not the line settings.
                   if(cs.bluetooth)
                   {
                     label_coms.Text = international.GetString("RA_bluetooth");
                   }
                   else
                   {
                       label_coms.Text = cs.ToString();
                   }
               break;
               // These models are shown through their SDK parameters.
               case gpsmodel.brimeto310:
               case gpsmodel.brimeto311:
               case gpsmodel.brimeto312:
               case gpsmodel.brimeto314:
               case gpsmodel.brimeto315:
               case gpsmodel.brimeto317:
               case gpsmodel.brimeto319:
                  label_coms.Text = trm.ToString();
               break;
               default: label_coms.Text = cs.ToString(); break;
              }
         break;
         // satlab leaves the label unchanged.
         case gpsmanufacturer.satlab:
         break;
         case gpsmanufacturer.simulator: label_coms.Text = cs.ToString();  break;
         case gpsmanufacturer.botan: label_coms.Text = cs.ToString();  break;
         case gpsmanufacturer.F4TheNewGps: label_coms.Text = cs.ToString();  break;
         case gpsmanufacturer.hemisphere: label_coms.Text = ""; break;
         case gpsmanufacturer.unicore:
              switch(localmodel)
              {
               case gpsmodel.hglis601:
               case gpsmodel.hglis603:
               case gpsmodel.hglis606:
                  //LocationPlugDevice
               break;
               default: label_coms.Text = cs.ToString(); break;
              }
         break;
         // Two embedded models show trm and atomos41 shows cs; any other model leaves the label
         // unchanged.
         case gpsmanufacturer.embedded:
              switch (localmodel)
              {
                  case gpsmodel.brimeto316:
                      label_coms.Text = trm.ToString();
                  break;
                  case gpsmodel.brimeto313:
                      label_coms.Text = trm.ToString(); 
                  break;
                  case gpsmodel.atomos41:
                      label_coms.Text = cs.ToString();
                      break;
              }
         break;
        }
      }

      #region button events

      /// <summary>
      /// Removing a newly built delegate works because delegate equality compares target and
      /// method, so the constructor's subscription is the one removed.
      /// </summary>
      private void but_ok_Click(object sender, EventArgs e)
      {
        intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
        DialogResult = DialogResult.OK; //Okay
      }

      /// <summary>
      /// If no make has been stored globally yet, closing needs a Yes confirmation, defaulting to
      /// No; only then is the subscription removed and the dialog cancelled.
      /// </summary>
      private void but_close_Click(object sender, EventArgs e)
      { //cancel
        if (global.gps7_manu == gpsmanufacturer.none)
        {
            if (MessageBox.Show(AATools.GetTrText("_err011"), AATools.GetTrText("_gl_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
                DialogResult = DialogResult.Cancel;
            }
        }
        else
        {
            intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
            DialogResult = DialogResult.Cancel;
        }

      }
      /// <summary>
      /// Builds a unit from the current selection, then opens the connection editor that fits it:
      /// the SDK dialog, the IP dialog for brimeto313/brimeto314, Bluetooth unpairing, SDK port
      /// config, or the serial port dialog.
      /// </summary>
      private void but_comm_Click(object sender, EventArgs e)
      {
       // The unit is recreated on every click so the editor below works with the current make,
       // model, port, cs and trm. Advanced and Test pass different trailing values.
       intface.SetGPSdevice(localmake, localmodel, theportname, cs, trm, 1);
       if (intface.gpsunit != null)
       {
        if(intface.gpsunit.BrimetoPrecisionSDK)
        {
          form_TrmConnection fc1 = new form_TrmConnection(intface, localmodel, trm);
          // If the connection dialog reports no licence, the click ends with nothing changed.
          if(fc1.LicenseOK == false) { return; }
          if (global.Show_Dialog(fc1) == DialogResult.OK)
          {
           trm.CopyFrom(fc1.Parameters);
           string togo =  fc1.SelectedConnectionType.ToString();
           //If GNSS Rover, refine. Also handles port
           switch(fc1.SelectedConnectionType)
           {
             // For these types a real port is added to the text. Example: GnssRover with Port 3
             // shows "GnssRover - 3", and Port -1 adds nothing.
             case TrmConnectionType.BluetoothServer:
             case TrmConnectionType.GnssRover:
             case TrmConnectionType.Bluetooth:
              if(fc1.Port != -1)
              {
                   togo = togo +" - "+fc1.Port.ToString();
              }
              break;
             // A named Bluetooth client is shown as just Bluetooth, matching the text SetByMake
             // uses for the same case.
             case TrmConnectionType.BluetoothClient:
                 if(fc1.BluetoothName != "")
                 {
                     togo = "Bluetooth"; //just display bluetooth
                 }
                 break;
           }
           set_but_comm_Text(togo);
           UpdateSerialDisplay();
          }
        }
        else
        if((intface.gpsunit.GPS_model() == gpsmodel.brimeto313)||(intface.gpsunit.GPS_model() == gpsmodel.brimeto314))
        {
          // brimeto313 and brimeto314 use the same dialog, and a real port is always added to the
          // text whatever the connection type.
          form_TrmConnection fc1 = new form_TrmConnection(intface, localmodel, trm);
          if(fc1.LicenseOK == false) { return; }
          if (global.Show_Dialog(fc1) == DialogResult.OK)
          {
           trm.CopyFrom(fc1.Parameters);
           string togo =  fc1.SelectedConnectionType.ToString();
           if(fc1.Port != -1)
           {
             togo = togo +" - "+fc1.Port.ToString();
           }
           set_but_comm_Text(togo);
           UpdateSerialDisplay();
          }
        }
        else
        {
        // For direct Bluetooth units, the click unpairs: it clears the stored rover and base names
        // and bonds, saves them, shows the unset names and tells the unit to unpair.
        if(intface.gpsunit.BluetoothDirect)
        {
          global.gps7_BTdevicename = "";
          global.gps7_BTdevicenameRef = ""; 
          global.gps7_BTdevicebond = "";
          global.gps7_BTdevicebondRef = "";
          global.SavePenmap7BTconfig();
          set_but_comm_Text(AATools.GetTrText("_BTunpair ","Unpair"));
          SetBTnames(global.gps7_BTdevicename,global.gps7_BTdevicenameRef);
          intface.gpsunit.ForceBTunpair();
        }
        else
        {
          // SDK-mode units show their own config, and the port they report becomes theportname.
          if(brimetosdkmode)
          {
            intface.gpsunit.ShowConfig(this);
            set_but_comm_Text(intface.gpsunit.GetPFSDKcomport());
            theportname = intface.gpsunit.GetPFSDKcomport();
          }
          else
          {
            // Plain serial units open the port dialog; only OK copies back the settings, the port
            // index and the port name.
            form_commsform fc = new form_commsform(intface,cs,theportname,fc_title,"Port",theformmode);
            if (global.Show_Dialog(fc) == DialogResult.OK)
            {
               cs.CopyFrom(fc.new_settings);
               theportindex = fc.newportindex;
               theportname = fc.portnameback;
               set_but_comm_Text(theportname);
               cs.CopyFrom(fc.new_settings);
               UpdateSerialDisplay();
            }
          }
        }
        } // end of else not brimeto
       }
      }
      /// <summary>
      /// The refresh makes the text appear at once. For embedded devices this text is also the port
      /// name that SetByMake copies into theportname.
      /// </summary>
      private void set_but_comm_Text(string newtext)
      {
       but_comm.Text = newtext;
       but_comm.Refresh();
      }

      /// <summary>
      /// Advanced opens the unit's own config. Only the first two Brimeto models afterwards read
      /// back the SDK port.
      /// </summary>
      private void but_adv_Click(object sender, EventArgs e)
      {
        // As in but_comm_Click, the unit is rebuilt from the current selection before its config
        // is opened.
        intface.SetGPSdevice(localmake, localmodel, theportname, cs, trm, 2);
        if (intface.gpsunit != null)
        {
            intface.gpsunit.ShowConfig(this);
            switch(localmake)
            {
                case gpsmanufacturer.brimeto:
                    switch(localmodel)
                    {
                        case gpsmodel.brimeto300:
                        case gpsmodel.brimeto301:
                            set_but_comm_Text(intface.gpsunit.GetPFSDKcomport());
                            break;
                        default:
                             break;

                    }
                    break;
                default:
                    break;
            }
        }
      }
      private void but_test_Click(object sender, EventArgs e)
      {
        // Collects device details into two parallel lists, items and values, that must grow
        // together; a "#SECTION#" item marks a heading whose text is in values.
        intface.SetGPSdevice(localmake, localmodel, theportname, cs, trm, 3);
        if (intface.gpsunit != null)
        {
         // The form is hidden before the info is sent; in this class only the Show signal in
         // intface_GeneralSignal_Event makes it visible again.
         this.Hide();
         DeviceInfo setiings = intface.gpsunit.GetInfo();
         List<string> items = new List<string>();  
         List<string> values = new List<string>(); 
         items.Add("#SECTION#"); values.Add(AATools.GetTrText("Form_GNSS_Receiver"));
         items.Add("Manufacturer"); values.Add(setiings.Manufacturer);        
         items.Add("DeviceName"); values.Add(setiings.DeviceName); 
         items.Add("Firmware"); values.Add(setiings.Firmware);
         items.Add("Serial"); values.Add(setiings.Serial);
         items.Add("Expire"); values.Add(setiings.Expire);
         // The subscriptions section is added only when there is at least one, each shown as its
         // start and end dates.
         if(setiings.Subscriptions.Count > 0)
         {
         items.Add("#SECTION#"); values.Add("Subscriptions");
          foreach(DeviceInfo.Subscription su in setiings.Subscriptions)
          {
             items.Add(su.Name); values.Add(su.DateStart.ToShortDateString() +" - "+ su.DateEnd.ToShortDateString());
          }
         }
         items.Add("#SECTION#"); values.Add(AATools.GetTrText("$_aa_Antenna"));
         items.Add("Type"); values.Add(setiings.GNSS.AntennaName);
         string da = "";
         // The antenna height is formatted in the global distance unit, with the short unit name
         // added.
         primitives.DisplayDistanceHigh(setiings.GNSS.BottomOfAntennaMount,ref da,global.distanceunit);
         da = da+" "+primitives.getunitsShort(global.distanceunit);
         // Two models measure the antenna height from a quick release, so the row label depends on
         // the model while the value is the same.
         if((intface.gpsunit.GPS_model() == gpsmodel.brimeto308) ||( intface.gpsunit.GPS_model() == gpsmodel.brimeto309))
         {
             items.Add("Bottom of quick release");     
         }
         else
         {
             items.Add("Bottom of antenna mount"); 
         }
         values.Add(da);
         
         intface.SendGetInstrumentInfoSignal(this, items, values);    
        }
      }
      /// <summary>
      /// For the three models that show the set-defaults label, this restores the same default port
      /// and line settings that SetByMake applies when no port is set; for other models it opens
      /// the unit's test config. Nothing happens when no unit exists.
      /// </summary>
      private void but_x_Click(object sender, EventArgs e)
      {
       if(intface.gpsunit != null)
       {
         // hglis604 is reset to COM5 at 230400 baud, 8N1, no flow control, no Bluetooth.
         if(localmodel == gpsmodel.hglis604)
         {
             theportname = "COM5";
             cs.bluetooth = false;
             cs.baud = baudratemodes._230400;
             cs.data = databitmodes.bit8;
             cs.parity = paritymodes.none;
             cs.stop = stopbitmodes._1;
             cs.flow = handshakemodes.none;
             set_but_comm_Text(theportname);
             but_comm.Refresh();
             UpdateSerialDisplay();
             label_coms.Refresh();
         }
         else
            if (localmodel == gpsmodel.hglis607)
            {
                // hglis607 is reset to COM6 at 115200 baud.
                theportname = "COM6";
                cs.bluetooth = false;
                cs.baud = baudratemodes._115200;
                cs.data = databitmodes.bit8;
                cs.parity = paritymodes.none;
                cs.stop = stopbitmodes._1;
                cs.flow = handshakemodes.none;
                set_but_comm_Text(theportname);
                but_comm.Refresh();
                UpdateSerialDisplay();
                label_coms.Refresh();
            }
            else
                if(localmodel == gpsmodel.atomos31)
                {
                    // atomos31 is reset to COM9 at 9600 baud.
                    theportname = "COM9";
                    cs.bluetooth = false;
                    cs.baud = baudratemodes._9600;
                    cs.data = databitmodes.bit8;
                    cs.parity = paritymodes.none;
                    cs.stop = stopbitmodes._1;
                    cs.flow = handshakemodes.none;
                    set_but_comm_Text(theportname);
                    but_comm.Refresh();
                    UpdateSerialDisplay();
                    label_coms.Refresh();
                }
                else
         intface.gpsunit.ShowTestConfig();
       }
      }
      #endregion
      /// <summary>
      /// True when ProductID contains either substring; this decides whether the F4 make entry
      /// exists and how make indices 7 and 8 map.
      /// </summary>
      private bool IsF4Devices()
      {
        if((ProductID.Contains("BAP Precision"))||(ProductID.Contains("F4Devices")))
        {return true;}
        return false; 
      }
      /// <summary>
      /// True when ProductID contains the substring; it picks hglis607 over hglis604 as the unicore
      /// make's first model.
      /// </summary>
      private bool IsStonexS3()
      {
          if (ProductID.Contains("UniStrong"))
          { return true; }
          return false;
      }
      /// <summary>
      /// True when ProductID contains the substring.
      /// </summary>
      private bool IsStonexS7()
      {
          if (ProductID.Contains("Marvell"))
          { return true; }
          return false;
      }

      /// <summary>
      /// Disposes the container that owns the labels and list buttons created with it, then the
      /// base form.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
        if (disposing && (components != null))
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }

      /// <summary>
      /// Creates and lays out the controls in a 240 by 214 client area. but_x starts hidden, and
      /// the make and model list handlers are attached in the constructor, not here.
      /// </summary>
      private void InitializeComponent()
      {
        this.components = new System.ComponentModel.Container();
        this.label_make = new AALabel(this.components);
        this.label_model = new AALabel(this.components);
        this.label_comm = new AALabel(this.components);
        this.label_coms = new AALabel(this.components);
        this.but_adv = new SOL_O_RoundRectButton();
        this.but_test = new SOL_O_RoundRectButton();
        this.but_comm = new SOL_O_RoundRectButton();
        this.but_model = new SOL_ListButton(this.components);
        this.but_make = new SOL_ListButton(this.components);
        this.but_ok = new SOL_O_RoundRectButtonCol();
        this.but_close = new SOL_O_RoundRectButtonCol();
        this.label_oem = new AALabel(this.components);
        this.but_x = new SOL_O_RoundRectButton();
        this.SuspendLayout();

        this.label_make.Location = new Point(0, 19);
        this.label_make.Name = "label_make";
        this.label_make.Size = new Size(90, 32);
        this.label_make.Text = "Manufacturer:";
        this.label_make.TextAlign = ContentAlignment.TopRight;

        this.label_model.Location = new Point(0, 56);
        this.label_model.Name = "label_model";
        this.label_model.Size = new Size(90, 32);
        this.label_model.Text = "Model:";
        this.label_model.TextAlign = ContentAlignment.TopRight;

        this.label_comm.Location = new Point(0, 93);
        this.label_comm.Name = "label_comm";
        this.label_comm.Size = new Size(90, 32);
        this.label_comm.Text = "Connection:";
        this.label_comm.TextAlign = ContentAlignment.TopRight;

        this.label_coms.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
        this.label_coms.ForeColor = Color.DarkBlue;
        this.label_coms.Location = new Point(93, 128);
        this.label_coms.Name = "label_coms";
        this.label_coms.Size = new Size(143, 35);
        this.label_coms.TextAlign = ContentAlignment.TopRight;

        this.but_adv.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
        this.but_adv.BackColor = Color.FromArgb(180, 180, 180);
        this.but_adv.Font = new Font("Tahoma", 10F, FontStyle.Bold);
        this.but_adv.ForeColor = Color.Black;
        this.but_adv.Location = new Point(3, 169);
        this.but_adv.Name = "but_adv";
        this.but_adv.Size = new Size(75, 40);
        this.but_adv.TabIndex = 57;
        this.but_adv.Text = "Advanced";
        this.but_adv.Click += new EventHandler(this.but_adv_Click);

        this.but_test.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
        this.but_test.BackColor = Color.FromArgb(180, 180, 180);
        this.but_test.Font = new Font("Tahoma", 10F, FontStyle.Bold);
        this.but_test.ForeColor = Color.Black;
        this.but_test.Location = new Point(86, 169);
        this.but_test.Name = "but_test";
        this.but_test.Size = new Size(54, 40);
        this.but_test.TabIndex = 56;
        this.but_test.Text = "Test";
        this.but_test.Click += new EventHandler(this.but_test_Click);

        this.but_comm.BackColor = Color.FromArgb(232, 232, 232);
        this.but_comm.Font = new Font("Tahoma", 12F, FontStyle.Bold);
        this.but_comm.ForeColor = Color.Black;
        this.but_comm.Location = new Point(93, 93);
        this.but_comm.Name = "but_comm";
        this.but_comm.Sculpted = true;
        this.but_comm.SculptLength = 8;
        this.but_comm.Size = new Size(143, 32);
        this.but_comm.TabIndex = 55;
        this.but_comm.Click += new EventHandler(this.but_comm_Click);

        this.but_model.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
        this.but_model.BackColor = Color.FromArgb(232, 232, 232);
        this.but_model.ContentAlign = HorizontalAlignment.Center;
        this.but_model.Font = new Font("Tahoma", 12F, FontStyle.Bold);
        this.but_model.ForeColor = Color.Black;
        this.but_model.Location = new Point(93, 56);
        this.but_model.Name = "but_model";
        this.but_model.Sculpted = true;
        this.but_model.SculptLength = 8;
        this.but_model.Size = new Size(144, 32);
        this.but_model.TabIndex = 50;

        this.but_make.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
        this.but_make.BackColor = Color.FromArgb(232, 232, 232);
        this.but_make.ContentAlign = HorizontalAlignment.Center;
        this.but_make.Font = new Font("Tahoma", 14F, FontStyle.Bold);
        this.but_make.ForeColor = Color.Black;
        this.but_make.Location = new Point(93, 19);
        this.but_make.Name = "but_make";
        this.but_make.Sculpted = true;
        this.but_make.SculptLength = 8;
        this.but_make.Size = new Size(144, 32);
        this.but_make.TabIndex = 47;

        this.but_ok.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
        this.but_ok.BackColor = Color.FromArgb(180, 180, 180);
        this.but_ok.BorderColour = Color.FromArgb(61, 61, 61);
        this.but_ok.ContentAlign = HorizontalAlignment.Center;
        this.but_ok.Font = new Font("Tahoma", 10F, FontStyle.Regular);
        this.but_ok.ForeColor = Color.FromArgb(61, 61, 61);
        this.but_ok.imageMaskColor = Color.FromArgb(165, 165, 165);
        this.but_ok.Location = new Point(151, 169);
        this.but_ok.Name = "but_ok";
        this.but_ok.Size = new Size(40, 40);
        this.but_ok.TabIndex = 33;
        this.but_ok.Click += new EventHandler(this.but_ok_Click);

        this.but_close.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
        this.but_close.BackColor = Color.FromArgb(180, 180, 180);
        this.but_close.BorderColour = Color.FromArgb(61, 61, 61);
        this.but_close.ContentAlign = HorizontalAlignment.Center;
        this.but_close.Font = new Font("Tahoma", 10F, FontStyle.Regular);
        this.but_close.ForeColor = Color.FromArgb(61, 61, 61);
        this.but_close.imageMaskColor = Color.FromArgb(165, 165, 165);
        this.but_close.Location = new Point(196, 169);
        this.but_close.Name = "but_close";
        this.but_close.Size = new Size(40, 40);
        this.but_close.TabIndex = 32;
        this.but_close.Click += new EventHandler(this.but_close_Click);

        this.label_oem.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.label_oem.ForeColor = Color.DarkBlue;
        this.label_oem.Location = new Point(0, 1);
        this.label_oem.Name = "label_oem";
        this.label_oem.Size = new Size(240, 17);
        this.label_oem.TextAlign = ContentAlignment.TopCenter;

        this.but_x.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
        this.but_x.BackColor = Color.FromArgb(180, 180, 180);
        this.but_x.ContentAlign = HorizontalAlignment.Left;
        this.but_x.Font = new Font("Tahoma", 10F, FontStyle.Bold);
        this.but_x.ForeColor = Color.Black;
        this.but_x.Location = new Point(0, 128);
        this.but_x.Name = "but_x";
        this.but_x.Size = new Size(90, 35);
        this.but_x.TabIndex = 61;
        this.but_x.Text = "Special";
        this.but_x.TextCentre = true;
        this.but_x.Visible = false;
        this.but_x.Click += new EventHandler(this.but_x_Click);

        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.BackColor = Color.FromArgb(165, 165, 165);
        this.ClientSize = new Size(240, 214);
        this.ControlBox = false;
        this.Controls.Add(this.but_x);
        this.Controls.Add(this.label_oem);
        this.Controls.Add(this.label_coms);
        this.Controls.Add(this.but_adv);
        this.Controls.Add(this.but_test);
        this.Controls.Add(this.but_comm);
        this.Controls.Add(this.label_comm);
        this.Controls.Add(this.but_model);
        this.Controls.Add(this.label_model);
        this.Controls.Add(this.but_make);
        this.Controls.Add(this.label_make);
        this.Controls.Add(this.but_ok);
        this.Controls.Add(this.but_close);
        this.MinimizeBox = false;
        this.Name = "Form_GNSS_Receiver";
        this.Text = "Receiver";
        this.ResumeLayout(false);
      }
    }
}
