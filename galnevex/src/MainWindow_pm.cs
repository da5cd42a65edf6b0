using System;
using System.Collections.Generic;
#if (PocketPC)
using OpenNETCF.Desktop.Communication;
using Microsoft.WindowsCE.Forms;
#endif
using System.Diagnostics;

using System.Windows.Forms;


using GalsaNor;
using System.Runtime.InteropServices; // must import to use DllImport attribute
using penmapcore.net;

namespace galnevex 
{
	public partial class MainWindow
	{
		
		private void pm_interface_GeneralSignalPlus_Event(object sender, GeneralSignalPlusEventArgs e)
		{
			switch (e.Signal)
			{
				case GeneralSignalPlus.PolyGraphics_SelectFinished:
				case GeneralSignalPlus.PolyGraphics_SelectGFXsection:
					try
					{
						if (e.data!=null)
						{
							ReplaceSectionSpec rsspec=(ReplaceSectionSpec)e.data;
							if (rsspec!=null)
							{
								bool reversewind=true;
								bool collectfirst=false;
								switch (e.Signal)
								{
									case GeneralSignalPlus.PolyGraphics_SelectFinished : {reversewind=true;collectfirst=true;break;}
									case GeneralSignalPlus.PolyGraphics_SelectGFXsection : {reversewind=true;collectfirst=false;break;}
									default: break;

								}

								
								List<int> polys=pm_interface.Request_PolyGraphics_ContainingStartEndNodes(rsspec,reversewind,collectfirst);
								
								if (polys.Count>0)
								{
									int origcount=polys.Count;

									for (int i=0;i<polys.Count;)
									{
										bool remove=false;
										graphics g=pm_interface.st.WRAP.GFX_GetData(polys[i]);
										
										if (g!=null)
										{
											switch (g.id)
											{
												case graphic.polygons:
													graphicspolymix gpm=(graphicspolymix)g;
													foreach (polymixelement gpme in gpm.pmelist)
													{
														switch (gpme.pmtype)
														{
															case polymixtype.Stream:
																if (!remove && (gpme.nodelist[1]==rsspec.StartNodeIndex || gpme.nodelist[1]==rsspec.EndNodeIndex))  {remove=true;}
																break;
															case polymixtype.Stream_Closed:
																break;
															case polymixtype.Stream_Open:
																break;
															default:
																break;
														}

													}
													break;
												default: break;

											}
										}
										
										if (remove) 
										{
											polys.RemoveAt(i);
										}
										else
										{
											i++;
										}
								
									}

									if (polys.Count!=origcount)
									{
										switch (e.Signal)
										{
											case GeneralSignalPlus.PolyGraphics_SelectFinished:
												MessageBox.Show(AATools.GetTrText("_err021"),AATools.GetTrText("_gl_Warning"));
												break;
											case GeneralSignalPlus.PolyGraphics_SelectGFXsection:
												MessageBox.Show(AATools.GetTrText("_err025"),AATools.GetTrText("_gl_Warning"));
												break;
											default: break;

										}
										
									}

									if (polys.Count>0)
									{
										if (polys.Count==1)
										{
											rsspec.GFXindex=polys[0];
											switch (e.Signal)
											{
												case GeneralSignalPlus.PolyGraphics_SelectFinished :{pm_interface.SendGeneralSignalPlus(this,GeneralSignalPlus.PolyGraphics_SelectionFinished,rsspec);break;}
												case GeneralSignalPlus.PolyGraphics_SelectGFXsection :{pm_interface.SendGeneralSignalPlus(this,GeneralSignalPlus.PolyGraphics_SelectedGFXsection,rsspec);break;}
												default: break;

											}
										}
										else
										{
											bool restorepanelgfxselect=global.usePanelGFXselect;
											global.usePanelGFXselect=true;

											switch (e.Signal)
											{
												case GeneralSignalPlus.PolyGraphics_SelectFinished: 
													pm_interface.addgfxselectortool(polys,GeneralSignalPlus.PolyGraphics_SelectionFinished,rsspec);
													break;
												case GeneralSignalPlus.PolyGraphics_SelectGFXsection: 
													pm_interface.addgfxselectortool(polys,GeneralSignalPlus.PolyGraphics_SelectedGFXsection,rsspec);
													break;
											}
											global.usePanelGFXselect=restorepanelgfxselect;
										}
									}
								}
								else
								{
									pm_interface.SendTopMessageStripEvent(AATools.GetTrText("_messx51"),true,4000,true);

									In_GrabSuspend=false;
								}
									
							}
						}
					}
					catch{};
					break;
				case GeneralSignalPlus.PolyGraphics_SelectionFinished : 
					try
					{
						ReplaceSectionSpec rsspec=(ReplaceSectionSpec)e.data;
						if (rsspec!=null)
						{
							pm_interface.respond_selectroute(rsspec);
						}
					}
					catch{};
					break;
				case GeneralSignalPlus.PolyGraphics_ConfirmEscodeResult: 
				case GeneralSignalPlus.PolyGraphics_SelectedGFXsection:
					try
					{
						ReplaceSectionSpec rsspec=(ReplaceSectionSpec)e.data;
						if (rsspec!=null)
						{
							global.ReplaceSectionData.CopyFrom(rsspec);
							global.ReplaceSectionPending=e.Signal==GeneralSignalPlus.PolyGraphics_ConfirmEscodeResult;
							global.SplitPending=e.Signal==GeneralSignalPlus.PolyGraphics_SelectedGFXsection;
							global.FeatureCollect=true;

							graphics gfx=pm_interface.st.WRAP.GFX_GetData(rsspec.GFXindex);
							escodefeature feature=escodefeature.Boundary;
							escodetype codetype=escodetype.Line;
							switch (gfx.id)
							{
								case graphic.area:
									codetype=escodetype.Area;
									break;
								default: break;
							}

							List<int> nodes=new List<int>(gfx.nodes.Count);
							if (gfx!=null)
							{
								foreach (int n in gfx.nodes)
								{
									nodes.Add(n);
								}
								if (rsspec.reversewind)
								{
									nodes.Reverse();
								}
							}

							List<int> section=new List<int>();
							int endpos=-1;
							for (int i=0;i<nodes.Count;i++)
							{
								if (endpos<0 && rsspec.EndNodeIndex==nodes[i]) {endpos=i;}
							}
							int pos=endpos;
							while (rsspec.StartNodeIndex!=nodes[pos])
							{
								section.Add(nodes[pos]);
								pos++;
								if (pos>=nodes.Count) {pos=0;}
							}
							section.Add(rsspec.StartNodeIndex);

							escodedef def=new escodedef("X------X",gfx.layer.name,"",feature,codetype,"","",false);
							escode code=new escode(pm_interface,def,999,section);

							global.EscodeTempStore.Clear();
							foreach (escode ec in pm_interface.escodes)
							{
								global.EscodeTempStore.Add(ec);
							}
							pm_interface.escodes.Clear();
							pm_interface.escodes.Add(code);
							pm_interface.escodeindex=pm_interface.escodes.Count-1;

							pm_interface.AboveThresholdTest(MainButtonMode.Main);
							if (global.SurveyCollectionMode==MainButtonMode.LowEnd)
							{
								pm_interface.AboveThresholdTest(MainButtonMode.LowEnd);
								SetPointNumberButtonFontSize();
							}

							base.SuspendLayout();
							SetMainButtons(global.SurveyCollectionMode);
							FeaturePanMode=false;
							SetTopButtons(TopButtonMode.CollectMain);
							ResizeButtons();
							base.ResumeLayout();

							if (global.AllowSectionViews && pm_interface.LastSectionViewIndex!=-1)
							{
								pm_interface.SectionViewIndex=pm_interface.LastSectionViewIndex;
							}
							pm_interface.SendGeneralSignal(this,GeneralSignal.EscodeStarted);
							pm_interface.codingactive=true;
							SetCurrentCodeButton();
							pm_interface.st.SendNodeIndex(rsspec.StartNodeIndex);
							pm_interface.RedrawMap(RedrawMapMode.Full,15);
						}
					}
					catch{}
					break;
				case GeneralSignalPlus.PolyGraphics_ReturnSnapRoute:
					// the snap menu's route is back: grabbing goes on
					In_GrabSuspend=false;
					try
					{
						List<partholder> parts=(List<partholder>)e.data;
						if (parts!=null&&parts.Count>0)
						{
							escode escur=pm_interface.ESCODE_GetCurrentCode();
							if (escur!=null)
							{
								escur.AddSnapRoute(parts);
							}
						}
					}
					catch{};
					break;
				case GeneralSignalPlus.AttSchemeRequestEdit_Event:
					Form_2ColumnList form_2ColumnList=new Form_2ColumnList((List<nameobj>)(object)e.data);
					global.Show_Dialog(form_2ColumnList);
					break;
				case GeneralSignalPlus.AdjGISreturn:
					PresentPostAdjustGIS((SymbolPostGIS)(object)e.data);
					break;
				case GeneralSignalPlus.Walk_AcceptClose:
					PresentWalkClose((WalkAcceptEventArgs)(object)e.data);
					break;
				case GeneralSignalPlus.EscodeExtend:
					EscodeExtend escodeExtend=(EscodeExtend)(object)e.data;
					pm_interface.ESCODE_StartExtend(escodeExtend.gi, escodeExtend.ni, escodeExtend.endnode);
					break;
				case GeneralSignalPlus.PressToolPanel:
					ToolPanel_Show((string)(object)e.data);
					break;
				case GeneralSignalPlus.UpdatePanelToolPanel:
					ToolPanel_Update((string)(object)e.data);
					break;
				case GeneralSignalPlus.RHPanelOff:
					ToolPanel_Hide();
					break;
				case GeneralSignalPlus.GNSSPlotButton:
					switch ((M_buttonbarfunc)e.data)
					{
						case M_buttonbarfunc.p_skyplot: PresentSkyplot(); break;
						case M_buttonbarfunc.p_posplot: PresentPosplot(); break;
						case M_buttonbarfunc.p_rtkplot: PresentRTKplot(); break;
						case M_buttonbarfunc.p_ebubs: PresentBubble(this); break;
					}
					break;
				case GeneralSignalPlus.ProjectNewReturn:
					PEFolders.PE_folders.Folder_MyPenmap="";
					bool first=false;
					if (startMode!=StartUp.StartMode.Normal)
					{
						first=true;
					}
					Form_NewProject form_NewProject=new Form_NewProject(pm_interface,(string)(object)e.data,first);
					if (global.Show_Dialog(form_NewProject)==DialogResult.OK)
					{
						pm_interface.NewProject(form_NewProject.targetfolder + "\\" + form_NewProject.projname, form_NewProject.comments, form_NewProject.tags, form_NewProject.ti);
					}
					base.Focus();
					break;
				case GeneralSignalPlus.CalibrationButton:
					ChangeCalibrationButton((int)(object)e.data);
					break;
				case GeneralSignalPlus.CalibrationTargetButton:
					ChangeCalibrationTargetButton((int)(object)e.data);
					break;
				
				case GeneralSignalPlus.CalibrationOpenTable:
				{
					InstrumentInfos calibrationinfo=(InstrumentInfos)(object)e.data;

					Form_TableView form_tableview=new Form_TableView();
					form_tableview.Title = AATools.GetTrText("Form_TotalStation") + " " + AATools.GetTrText("$_aa_Properties");

					for (int i=0;i<Math.Min(calibrationinfo.Items.Count,calibrationinfo.SubItems.Count);i++)
					{
						form_tableview.AddItem(calibrationinfo.Items[i],calibrationinfo.SubItems[i]);
					}


					global.Show_Dialog(form_tableview);
					((Control)sender).Show();
					break;
				}
				case GeneralSignalPlus.GNSSTiltCalibration:
					global.Show_Dialog(new Form_TrmR10_TiltCalibration(pm_interface, (int)(object)e.data));
					break;
				case GeneralSignalPlus.HiddenPointTollerance:
					PresentHiddenPointTollerance((HiddenPointAcceptEventArgs)(object)e.data);
					break;

				case GeneralSignalPlus.mainbuttonlatch:
					ButtonLatch bl=(ButtonLatch)(object)e.data;
					SetMainLatch(bl.buttonFunction, bl.latched);
					break;

				case GeneralSignalPlus.PointManager_PreRunFocusOn:
					int focuson=(int)(object)e.data;
					RunPointManager(1,focuson);
					break;

				case GeneralSignalPlus.PointManager_PickPoint:
					System.Diagnostics.Trace.WriteLine("MainWindow GeneralSignalPlus.PointManager_PickPoint received from: " + (M_buttonbarfunc)(object)e.data);
					int choicepm=(int)(object)e.data;
					RunPointManager(choicepm, -1);
					break;

				case GeneralSignalPlus.InfoPicker_Measure:
					if (measurepicker==null) {break;}
					MeasureDisplay mlo=(MeasureDisplay)(object)e.data;
					measurepicker.UpdateData(mlo);
					break;
				case GeneralSignalPlus.InfoPicker_Orthogonal:
					if (orthogonalpicker==null) {break;}
					OrthogonalDisplay olo=(OrthogonalDisplay)(object)e.data;
					orthogonalpicker.UpdateData(olo);
					break;
				case GeneralSignalPlus.PickedGraphicTextChanged:
					graphicstext gfxchange=(graphicstext)(object)e.data;
					pm_interface.remote_textadjust2(-1,gfxchange,null);
					break;
					
				case GeneralSignalPlus.LowEndDevice_SetMainLatchSave:
					
					bool save=(bool)(object)e.data;
					MainButtonSaveLatch(save);
					break;

				case GeneralSignalPlus.ProjectDataViewImage:
					primitives.ShowMimeFile((string)(object)e.data);
					break;
				default: break;
			}
		}
		
		private void pm_interface_GPSButtonOffEvent(object sender, EventArgs fe)
		{
			GPS_ON=false;
			ChangeSatButton(-1);
		}
		private void pm_interface_GPSStartEvent(object sender, EventArgs fe)
		{
			TURN_GPS_ON(false);
		}
		
		private void pm_interface_TopSelectionEnable_Event(object sender, MultiPurposeEventArgs e)
		{
			ESCODE0.Enabled=e.a_bool;
			ESCODE1.Enabled=e.a_bool;
			ESCODE2.Enabled=e.a_bool;
			ESCODE3.Enabled=e.a_bool;
			ESCODE4.Enabled=e.a_bool;
			ButtonCodeEnd.Enabled=e.a_bool;
			ButtonCodeGFX.Enabled=e.a_bool;
			ButtonCodeGIS.Enabled=e.a_bool;
			bool modalundoredo=false; 

			switch (e.an_int)
			{
				case 1: 
					if (pm_interface.MBmodal!=null&&pm_interface.MBmodal.HasUndoRedo)
					{
						modalundoredo=true;
						UR_UNDO.Enabled=pm_interface.MBmodal.UndoAvailable;
						UR_UNDO.Refresh();
						UR_REDO.Enabled=pm_interface.MBmodal.RedoAvailable;
						UR_REDO.Refresh();
					}
					if (!modalundoredo)
					{
						UR_UNDO.Enabled=e.a_bool;
						UR_REDO.Enabled=e.a_bool;
					}

					break;
				case 2: 
					if (pm_interface.MBmodal!=null&&pm_interface.MBmodal.HasUndoRedo)
					{
						modalundoredo=true;
						UR_UNDO.Enabled=pm_interface.MBmodal.UndoAvailable;
						UR_UNDO.Refresh();
						UR_REDO.Enabled=pm_interface.MBmodal.RedoAvailable;
						UR_REDO.Refresh();
					}
					
					if (!modalundoredo)
					{
						UR_UNDO.Enabled=e.a_bool;
						UR_REDO.Enabled=e.a_bool;
					}

					TB_1.Enabled=e.a_bool;
					TB_2.Enabled=e.a_bool;
					TB_3.Enabled=e.a_bool;
					TB_4.Enabled=e.a_bool;
					TB_5.Enabled=e.a_bool;
					TB_6.Enabled=e.a_bool;
					TB_7.Enabled=e.a_bool;
					break;
				default: break;
			}
		}

		private void pm_interface_RefreshStripEvent(object sender, EventArgs fe)
		{
			RefreshStrip();
		}
		private void pm_interface_MainModalEnsureEvent(object sender, MainModalEnableArgs fe)
		{
			M_buttonbarfunc onbutton = fe.buts[0];
			fe.buts.RemoveAt(0);
			try
			{
				foreach (penmapcore.net.M_buttonbarfunc bbf in fe.buts)
				{
					if (MB_1.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_1);
						break;
					}
					else if (MB_2.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_2);
						break;
					}
					else if (MB_3.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_3);
						break;
					}
					else if (MB_4.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_4);
						break;
					}
					else if (MB_5.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_5);
						break;
					}
					else if (MB_6.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_6);
						break;
					}
					else if (MB_7.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_7);
						break;
					}
					else if (MB_8.ButtonFunction == (int)bbf)
					{
						UpdateMfunction(onbutton, ref MB_8);
						break;
					}
				}
			}
			catch { }
		}
		private void mainbuttonenable(M_buttonbarfunc mbf, bool enabled)
		{
			if (MB_1.ButtonFunction == (int)mbf) { MB_1.Enabled = enabled; }
			else if (MB_2.ButtonFunction == (int)mbf) { MB_2.Enabled = enabled; }
			else if (MB_3.ButtonFunction == (int)mbf) { MB_3.Enabled = enabled; }
			else if (MB_4.ButtonFunction == (int)mbf) { MB_4.Enabled = enabled; }
			else if (MB_5.ButtonFunction == (int)mbf) { MB_5.Enabled = enabled; }
			else if (MB_6.ButtonFunction == (int)mbf) { MB_6.Enabled = enabled; }
			else if (MB_7.ButtonFunction == (int)mbf) { MB_7.Enabled = enabled; }
			else if (MB_8.ButtonFunction == (int)mbf) { MB_8.Enabled = enabled; }
		}
		private void mainbuttonsenable(bool enabled)
		{
			MB_1.Enabled = enabled;
			MB_2.Enabled = enabled; 
			MB_3.Enabled = enabled; 
			MB_4.Enabled = enabled; 
			MB_5.Enabled = enabled; 
			MB_6.Enabled = enabled; 
			MB_7.Enabled = enabled; 
			MB_8.Enabled = enabled;
		}
		private void local_MainHomeEnable(bool enabled)
		{
			try
			{
				foreach (MainButtonContent mbc in MainHome)
				{
					mainbuttonenable(mbc.Function, enabled);
				}
			}
			catch { }
		}
		private void local_MainCollectEnable(bool enabled)
		{
			try
			{
				foreach (MainButtonContent mbc in MainCollect)
				{
					mainbuttonenable(mbc.Function, enabled);
				}
			}
			catch { }
		}
		
		private void pm_interface_MainModalEnableEvent(object sender, MainModalEnableArgs fe)
		{
			try
			{
				if (fe.clearfirst) { mainbuttonsenable(!fe.enable); }
				foreach (penmapcore.net.M_buttonbarfunc bbf in fe.buts)
				{
					mainbuttonenable(bbf, fe.enable);
				}
			}
			catch { }
		}
		private void pm_interface_MainModalStateEvent(object sender, MainModalEventArgs fe)
		{
			pm_interface.killNonModalMethod();
			MainModal.Clear();
			MB_ActualModal = 0;
			if (fe.buts.Count < 1)
			{
				base.SuspendLayout();
				if (fe.restoremode == penmapcore.net.global.SurveyCollectionMode)
				{
					SetMainButtons(penmapcore.net.global.SurveyCollectionMode);
					pm_interface.SetSectionPlanEnables(!pm_interface.ValidSectionViewIndex);
					FeaturePanMode = false;
					SetTopButtons(TopButtonMode.CollectMain);
					SetUndoDirect();
					ResizeButtons();
				}
				else
				{
					SetMainButtons(MainButtonMode.Main);
					local_MainHomeEnable(true);
					MainScrollPos=0;
					SetTopButtons(TopButtonMode.Main);
					SetMainButtonImages();

					ResizeButtons();
				}
				base.ResumeLayout();

				return;
			}
			List<M_buttonbarfunc> bbfnocancel = new List<M_buttonbarfunc>();
			foreach (M_buttonbarfunc bbf in fe.buts)
			{
				if (bbf != M_buttonbarfunc.CANCEL)
				{
					bbfnocancel.Add(bbf);
				}
				if (fe.latchme != M_buttonbarfunc.CANCEL)
				{
					MainModal.Add(new MainButtonContent(bbf, bbf == fe.latchme));
				}
				else
				{
					MainModal.Add(new MainButtonContent(bbf, false));
				}
			}
			MB_ActualModal = MainModal.Count;
			MainScrollPos = 0;
			base.SuspendLayout();
			if (fe.settomode != MainButtonMode.None)
			{
				SetMainButtons(fe.settomode);
			}
			else
			{
				SetMainButtons(fe.restoremode == MainButtonMode.Main ? MainButtonMode.Modal : MainButtonMode.CollectModal);
			}
			pm_interface.SendMainModalEnableEvent(bbfnocancel,true);
			FeaturePanMode = false;
			if (fe.ForceTopMode) 
			{
				SetTopButtons(fe.topbutmode, fe.RequestID);
			}
			else
			{
				SetTopButtons(fe.restoremode==MainButtonMode.Main?TopButtonMode.Modal:TopButtonMode.CollectModal);
				SetUndoDirect();
				ResizeButtons();
			}
			base.ResumeLayout();
			if (fe.topstripaction) {pm_interface.SendTopMessageStripEvent(fe.message,true,10,false);}
		}
		#region instrumentation Signals
		private void pm_interface_TSrunningEvent(object sender, MultiPurposeEventArgs fe)
		{
			ShowTopstripGPS(fe.a_bool,false);
		}
		private void pm_interface_GPSrunningEvent(object sender, MultiPurposeEventArgs fe)
		{
			ShowTopstripGPS(fe.a_bool,true);
		}
		private void pm_interface_AntHtChangedEvent(object sender, GPSAntennaChangeEventArgs fe)
		{
			update_AntHt_display();
		}
		private void pm_interface_TSResectionEvent(object sender, MultiPurposeEventArgs fe)
		{
			if (fe.a_bool) 
			{
				pm_interface.addTSsetupKnowntoolbox(fe.an_int);
			}
			else
			{
				pm_interface.addTSresectiontoolbox(fe.an_int);
			}
		}
		#endregion

		#region gpscorrections
		private void pm_interface_NTRIPstreamWanted_Event(object sender, WantNTRIPstreamEventArgs e)
		{
			bool gprsInternAvailable=false;

			if (global.intface.gpsunit!=null && global.intface.gpsunit.supportsGPRS && global.intface.gpsunit.supportsGPRSExternal)
			{
				gprsInternAvailable=true;
			}
			
			
			Form_NTRIPsetup formsetup=new Form_NTRIPsetup(pm_interface,e.parameters.NTRIP,e.bearer,gprsInternAvailable);
			if (global.Show_Dialog(formsetup)==DialogResult.OK)
			{
				if (e.desthandler!=null)
				{
					e.bearer.CopyFrom(formsetup.Bearer);

					e.parameters.mode=gpscorrmode.NTRIP;
					e.parameters.NTRIP.CopyFrom(formsetup.NTRIP);
					e.parameters.UseInternal = e.parameters.NTRIP.UseInternal;
					e.desthandler(this,e);
				}
			}
		}
		private void pm_interface_RADIOchannelstreamWanted_Event(object sender, WantRADIOchannelstreamEventArgs e)
		{
			Form_GNSS_Radio formsetup=new Form_GNSS_Radio(pm_interface,e);
			if (global.Show_Dialog(formsetup)==DialogResult.OK)
			{
				if (e.desthandler!=null)
				{
					e.parameters.mode=gpscorrmode.RADIO;
					e.parameters.RADIO.CopyFrom(formsetup.RParams);
					e.parameters.UseInternal = e.parameters.RADIO.UseInternal;
					e.desthandler(this,e);
				}

			}
		}


		#endregion
	}
}
