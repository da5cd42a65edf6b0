/*
 * Accepts an edited GIS attribute row and links it to the feature's graphics, geotags an image
 * with the feature's first node or the device position, and zooms the map to the feature or to one
 * of its end nodes. Shared state includes PMgraphics (graphic indices), pickedtable, retDR,
 * savedrow, dataonly and the start/end highlight flags. Accepting first requires depopulatepanel
 * to succeed before any table is touched.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Data.SqlClient;

using penmapcore.net;

using TagLib;

namespace galnevex
{
	public partial class GIS_Editor : GalsaNor.AAForm
	{
		/// <summary>
		/// A negative first index counts as no graphics, even when the list has entries.
		/// </summary>
		bool hasvalidGFX
        {
            get
            {
                if(PMgraphics != null && PMgraphics.Count > 0 && PMgraphics[0] >= 0)
                    return true;
                return false;
            }
        }
		private void menuItem_ACCEPT_Click(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled=false;
			if(hasvalidGFX)
			{
				// If the panel cannot be read back, the form stays in front and nothing is marked
				// modified.
				if(!depopulatepanel(false))
				{
					this.TopLevelControl.BringToFront();
					this.tabControl1.BringToFront();
					return;
				}
				if(dataonly)
				{
					// In data-only mode the row goes to the current code if there is one;
					// otherwise it is added to the picked table.
					escode t=intface.ESCODE_GetCurrentCode();
					if(t!=null)
					{
						t.Datarow=retDR;
					}
					else
					{
						if(retDR!=null)
						{
							string pmg="";
							int j;
							// Stops before the last index so the joined list has no trailing
							// comma, e.g. [3,7,12] becomes "3,7,12", which is stored in column 1.
							for(j=0;j<PMgraphics.Count-1;j++)
							{
								pmg+=(PMgraphics[j].ToString()+",");
							}
							if(PMgraphics.Count>0)
								pmg+=(PMgraphics[PMgraphics.Count-1].ToString());
							retDR[1]=pmg;
							DataTable ptabl=intface.gismain.GetDataTable(pickedtable);
							if(ptabl!=null)
							{
								ptabl.Rows.Add(retDR);
								intface.gismain.GIS_SetDataTableCHANGEDstate(pickedtable,true);
							}
						}
					}
				}
				else
				{
					// With existing graphics, the graphic indices are written into savedrow, and
					// any row held by the current code is cleared.
					intface.gismain.GIS_SetDataTableCHANGEDstate(pickedtable,true);
					intface.gismain.GIS_change_graphicindex_in_tablerow(PMgraphics,pickedtable,savedrow);
					escode t=intface.ESCODE_GetCurrentCode();
					if(t!=null)
					{
						t.Datarow=null;
					}
				}
			}
			else
			{
				if(!depopulatepanel(false))
				{
					this.TopLevelControl.BringToFront();
					this.tabControl1.BringToFront();
					return;
				}
				if(dataonly)
				{
					escode t=intface.ESCODE_GetCurrentCode();
					if(t!=null)
					{
						t.Datarow=retDR;
					}
				}
				// Without valid graphics the table is marked changed whatever the mode.
				intface.gismain.GIS_SetDataTableCHANGEDstate(pickedtable,true);
			}
			// Both branches end here: the global modified flag is set, the client is updated, and
			// the form closes only when automatic_close is set.
			global.modified=true;
			update_cc_client();
			if(automatic_close)
				closeme();
		}
		public DialogResult ShowMeControl(bool always)
		{
			DialogResult ret=DialogResult.OK;
			if(always)
			{
				ret=global.Show_Dialog(this);
				return ret;
			}
			// When not forced, a successful read of the panel accepts at once and returns OK
			// without showing the dialog.
			if(depopulatepanel(true))
			{
				menuItem_ACCEPT_Click(null,null);
				return DialogResult.OK;
			}
			ret=global.Show_Dialog(this);
			return ret;
		}

		private void GIS_Editor_Activated(object sender, System.EventArgs e)
		{
			this.TopMost=true;
			this.BringToFront();
		}

		private void GIS_Editor_Load(object sender, System.EventArgs e)
		{
            this.TopMost = true;
            this.BringToFront();
		}
		void AddPositionToImage(string filename)
		{
			bool hasPosition=false;
			double lat=0;
			double lon=0;
			double altitude=0;
			double direction=0;
			try {
				// Prefers the first node of the first graphic, converted to WGS84; otherwise falls
				// back to the device's geographic position. Any exception here means no position.
				coord primary=GetPrimaryCoord();
				if(primary.IsValid())
				{
					hasPosition=true;
					earthcoord q=intface.CoordinateSystem.DeriveWGS84FromCoord(primary);
					lat=primitives.RadiansToDegrees(q.lat);
					lon=primitives.RadiansToDegrees(q.lon);
					altitude=q.alt;
				}
				else
				{
					Location q=intface.Location.Geographic;
					if(q.HasAnyValidPosition())
					{
						hasPosition=true;
						lat=primitives.RadiansToDegrees(q.Coordinates.x);
						lon=primitives.RadiansToDegrees(q.Coordinates.y);
						altitude=q.Coordinates.z;
					}
				}
			}
			catch
			{
				hasPosition=false;
			}
			if(hasPosition)
			{
				// These early returns skip writing the tag and also leave global.ImageDirection
				// unchanged.
				if(lat>90.0||lat<-90.0)
					return;
				if(lon>180.0||lon<-180.0)
					return;
				if(altitude<-1000.0||altitude>10000.0)
					return;
				direction=primitives.RadiansToDegrees(global.ImageDirection);
				try
				{
					// Write errors are shown to the user and not rethrown.
					TagLib.ExifTools.WriteCoordinatesToImage(filename,lat,lon,altitude,direction);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Error geotagging image" ,MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
			global.ImageDirection=0;
		}
		coord GetPrimaryCoord()
		{
			// Each step is bounds-checked; any failed check yields coord.Invalid.
			if (hasvalidGFX && PMgraphics.Count > 0)
			{
				int index=PMgraphics[0];
				if(index>=0 && index<intface.st.WRAP.GFX_ListCount)
				{
					graphics g=intface.st.WRAP.GFX_GetData(index);
					if(g!=null && g.nodes.Count > 0)
					{
						int n=(int)g.nodes[0];
						if(n >= 0 && n < intface.st.WRAP.NODE_FreenodeCount)
							return intface.st.coordAtIndex(n);
					}
				}
			}
			return coord.Invalid;
		}
		private void BI_ZoomFeature_Click(object sender, System.EventArgs e)
		{
			global.GISlastzoomend=false;
			if(PMgraphics.Count>0)
			{
				// The box is widened by its own width on one side: eastward for right layouts,
				// westward otherwise. For E 100..140, right gives 100..180 and default gives
				// 60..140, before the 2 percent enlargement.
				rboxrec GB=intface.st.GetBoundsForGraphics(PMgraphics);
				if(GB.isvalidrect())
				{
					switch(global.buttonLayout)
					{
						case ButtonLayout.Right:
						case ButtonLayout.Right_Rotation:
							rboxrec nlimits=new rboxrec(GB.mincoord.E,GB.mincoord.N,GB.maxcoord.E+(GB.maxcoord.E-GB.mincoord.E),GB.maxcoord.N);
							global.limits=nlimits;
							break;
						default:
							nlimits=new rboxrec(GB.mincoord.E-(GB.maxcoord.E-GB.mincoord.E),GB.mincoord.N,GB.maxcoord.E,GB.maxcoord.N);
							global.limits=nlimits;
							break;
					}
					global.limits.enlargebypercent(2.0);
					intface.RedrawMap(RedrawMapMode.TransferImage);
				}
			}
		}

		private void BI_ToggleEnd_Click(object sender, System.EventArgs e)
		{
			// Switches which end ZoomToEnd and the highlight use; only the GIS layer is redrawn.
			highlightStart=!highlightStart;
			intface.RedrawMap(RedrawMapMode.RedrawOnlyGIS);//If we're navigating on the map we don't need to redraw the whole thing
		}

		private void BI_ZoomEnd_Click(object sender, System.EventArgs e)
		{
			// Zooms only when both end node indices are set.
			if(startnodeindex>=0 && endnodeindex>=0)
				ZoomToEnd();
		}

		private void ZoomToEnd()
		{
			global.GISlastzoomend=true;
			try
			{
				double delta=10.0;
				// Each call steps zlevel through 1..4, giving deltas of 10, 5, 2.5 and 20. The box
				// spans three deltas on one side horizontally, e.g. zlevel 2 at E=100 with a right
				// layout gives E 95..115 and N ±5.
				zlevel++;
				if(zlevel>4)
					zlevel=1;
				switch(zlevel)
				{
					case 2:
						delta=5.0;
						break;
					case 3:
						delta=2.5;
                        break;
                    case 4:
                        delta = 20.0;
                        break;
					default:
						delta=10.0;
						break;
				}
				global.GISzoomlevel=zlevel;
				double box_height=delta+delta+delta;
				double posx=highlightStart?StartCoord.E:EndCoord.E;
                double posy = highlightStart ? StartCoord.N : EndCoord.N;
				switch(global.buttonLayout)
				{
					case ButtonLayout.Right:
					case ButtonLayout.Right_Rotation:
						intface.setzoomtocoordpair(new coord(posx-delta,posy-delta,0),new coord(posx+box_height,posy+delta,0),2.0);
						break;
					default:
						intface.setzoomtocoordpair(new coord(posx-box_height,posy-delta,0),new coord(posx+delta,posy+delta,0),2.0);
						break;
				}
				// Caps the quick-draw level at the current scale factor.
				if(global.quickdraw_level>global.t.scale.scalefactor)
					global.quickdraw_level=global.t.scale.scalefactor;
				intface.SetWmsZoomAndCenter(false,6);
				intface.RedrawMap(RedrawMapMode.ZoomToCenter);
			}
			catch
			{}
		}

		private void BI_Report_Click(object sender, System.EventArgs e)
		{
			long betriebsnummer=-1;
			long feldnummer=-1;
			DataTable dataTable=intface.gismain.dataSet.Tables[pickedtable];
			// The report runs only when both numbers can be read from the edited row; the panel
			// result is not checked.
			if(invekos.GetCurrentBetriebAndSchlag(dataTable,editrow,ref betriebsnummer,ref feldnummer))
			{
				depopulatepanel(true);
				intface.GenerateInVeKoSReport(betriebsnummer,feldnummer);
			}
		}

		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    }
}
