/*
 * Edits a working bank of feature codes in a two-column list of feature name and group, with a (*)
 * mark on favourites. The constructor fills tempbank from the global code bank when one exists and
 * then builds esclist, a flat list of triname rows, from it. populateList shows esclist in order,
 * so a ListView index is also an esclist index, and each handler relies on that. The add, copy,
 * edit, delete and favourite buttons change tempbank and then call build_esclist and populateList
 * to rebuild the view from the bank. Column clicks only reorder esclist, so the next rebuild
 * returns to bank order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GalsaNor;

using penmapcore.net;



namespace galnevex
{
	// ********** ********** ********** Form_Features ********** ********** **********
	// ********** ********** ********** Form_Features ********** ********** **********
	// ********** ********** ********** Form_Features ********** ********** **********

	#region Form_Features

	
	/// <summary>
	/// Summary description for Form_Features.
	/// </summary>
	#region class Form_Features
	public class Form_Features : AAForm
	{

		#region declarations
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader ch_feature;
		private System.Windows.Forms.ColumnHeader ch_page;
		private System.Windows.Forms.Button button_add;
		private System.Windows.Forms.Button button_delete;
		private System.Windows.Forms.Button button_fav;
		private System.Windows.Forms.Button button_OK;

		// public get and set
		public escodedefbank tempbank = null;

		// private
		private List<triname> esclist = new List<triname>();
		/// <summary>
		/// Holds the global button icon store; nothing else in this form reads it.
		/// </summary>
		private buttonIconStore BIS = null;
		private System.Windows.Forms.Button button_edit;
		private System.Windows.Forms.Button button_copy;
		/// <summary>
		/// When true, the delete and edit buttons stay disabled. It only takes effect at the next
		/// setbuttonenables call, which a selection change makes.
		/// </summary>
		public bool AddCopyOnly = false;
		
		private System.ComponentModel.IContainer components = null;
		#endregion
	
		// ---------- ---------- Construct ---------- ----------
		#region Construct
		/// <summary>
		/// Summary description for Form_Features.
		/// </summary>
		public Form_Features()
		{
			InitializeComponent();


			listView1.Columns[0].Text = AATools.GetTrText("_messx224");
			listView1.Columns[1].Text = AATools.GetTrText("_messx225");


			// Nothing is selected yet, so the buttons that work on a selection start disabled.
			setbuttonenables(false);
            BIS = penmapcore.net.global.ButtonIconStore;
			// tempbank is public, so after the dialog closes a caller can read the edited bank
			// from it.
			if (penmapcore.net.global.intface.st.codebank != null)
			{
				tempbank = new escodedefbank(penmapcore.net.global.intface.st.codebank);
			}
			else
			{
				tempbank = new escodedefbank();
			}

			build_esclist();
			populateList();

		}
		#endregion
		// ---------- ---------- methods ---------- ----------
		#region methods
		private void setbuttonenables(bool areenabled)
		{
			button_copy.Enabled = areenabled;

			if (AddCopyOnly)
			{
				button_delete.Enabled = false;
				button_edit.Enabled = false;
			}
			else
			{
				button_delete.Enabled = areenabled;
				button_edit.Enabled = areenabled;
			}

			button_fav.Enabled = areenabled;
		}

		/// <summary>
		/// Rebuilds every row from esclist. Call it after any change to esclist so the row indices
		/// match esclist again.
		/// </summary>
		private void populateList()
		{
			string[] refitem = new string[2];
			listView1.Items.Clear();
			foreach (triname iname in esclist)
			{
				refitem[0] = iname.shortname;
				
				// need to mark favourites but careful with text
				if (iname.isfavourite)
				{
					// The (*) suffix marks a favourite in the group column only; groupname itself
					// stays unchanged in esclist.
					refitem[1] = iname.groupname + " (*)";
				}
				else
				{
					refitem[1] = iname.groupname;
				}

				ListViewItem refitem_li = new System.Windows.Forms.ListViewItem(refitem);
				listView1.Items.Add(refitem_li);
			}
			listView1.Refresh();
		}

		/// <summary>
		/// Runs in two passes. The first adds one row per code in each group except favourites. The
		/// second sets isfavourite on every row whose longname matches a code in the favourites
		/// list. A code held only in favourites therefore gets no row.
		/// </summary>
		private void build_esclist()
		{
			esclist.Clear();
			if (tempbank != null)
			{
				triname ref_iname;

				/// list them sorted by group name, ie not favourites
				foreach (escodedeflist escdl in tempbank.Bank)
				{
					if (escdl.Name != escodeGlobals.favourites)
					{
						foreach (escodedef escd in escdl.List)
						{
							ref_iname = new triname(escd.VisibleName, escd.Name, escdl.Name, false);
							esclist.Add(ref_iname);
						}
					}
				}
				int i = 0;
				foreach (escodedeflist escdl in tempbank.Bank)
				{
					if (escdl.Name == escodeGlobals.favourites)
					{
						foreach(escodedef escd in escdl.List)
						{
							for( i=0; i < esclist.Count; i++)
							{
								// Codes are matched by full name; for example Oak#*~8 in group
								// Trees and in favourites becomes the single row Oak / Trees (*).
								if (esclist[i].longname == escd.Name)
								{
									esclist[i].isfavourite = true;
								}
							}
						}
					}
				}
			}	

		}
		#endregion
		// ---------- ---------- Events ---------- ----------
		#region Events 
		private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Both cases run a bubble sort on esclist: they keep sweeping and swapping neighbours
			// until a whole sweep makes no swap. Entries that compare equal keep their order.
			switch (e.Column)
			{
				case 0:
					#region case 0:
					// sort by short name
					bool sorted = true;
					int j;
					triname onefeature, otherfeature;
					
					while (sorted)
					{
						sorted = false;
						for (j=1;j<esclist.Count;j++)
						{
							// String.CompareTo uses the current culture, so the order follows
							// culture rules rather than raw character codes.
							if (esclist[j-1].shortname.CompareTo(esclist[j].shortname) == 1)
							{
								// swap
								onefeature = new triname(esclist[j]);
								otherfeature = new triname(esclist[j-1]);
								// Removes the pair and inserts both at j-1, the earlier entry
								// first, so the later one ends up in front; for example [B, A]
								// becomes [A, B].
								esclist.RemoveRange(j-1, 2);
								esclist.Insert(j-1, otherfeature);
								esclist.Insert(j-1, onefeature);
								sorted = true;
							}
						}
					}
					populateList();
					break;
					#endregion
				
				case 1:
					#region case 1:
					// sort by group name
					bool sorted2 = true;
					int j2;
					triname onefeature2, otherfeature2;
					
					while (sorted2)
					{
						sorted2 = false;
						for (j2=1;j2<esclist.Count;j2++)
						{
							if (esclist[j2-1].groupname.CompareTo(esclist[j2].groupname) == 1)
							{
								// swap
								onefeature2 = new triname(esclist[j2]);
								otherfeature2 = new triname(esclist[j2-1]);
								esclist.RemoveRange(j2-1, 2);
								esclist.Insert(j2-1, otherfeature2);
								esclist.Insert(j2-1, onefeature2);
								sorted2 = true;
							}
						}
					}
					populateList();
					break;
					#endregion
				
				default:
					#region default:
					break;
					#endregion

			}
		}

		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
		}
		
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Single point of enabling, so the AddCopyOnly rule is applied on every selection
			// change.
			setbuttonenables(listView1.SelectedIndices.Count > 0);
		}

		private void button_fav_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedIndices.Count > 0)
			{
				try
				{
					// Only the first selected row is acted on.
					esclist[listView1.SelectedIndices[0]].isfavourite = !esclist[listView1.SelectedIndices[0]].isfavourite;

					string ref_currfeature = esclist[listView1.SelectedIndices[0]].longname;

					// modify the database too but do not remove the code if not favourite
					// better to leave so can be restored

					escodedeflist er = tempbank.GetList(escodeGlobals.favourites);
					#region delete favourite if already there
					bool removedit = false;
					// Toggles membership of the favourites list: an existing entry is removed,
					// otherwise the code is fetched from the bank and added.
					foreach (escodedef escd in er.List)
					{
						if (escd.Name==
							ref_currfeature)
						{
							removedit = true;
							er.List.Remove(escd);
							// The loop stops right after the removal so it does not keep
							// enumerating the changed list.
							break;
						}
					}
					#endregion

					#region add the code if not removed
					if (!(removedit))
					{
						er.Add(tempbank.GetCode(ref_currfeature));
					}
					#endregion

				}
				catch
				{
				}

				// The rebuild works out isfavourite again from the bank, so the toggle at the top
				// of this handler only lasts until here.
				build_esclist();
				populateList();
			}
		}


		private void button_delete_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedIndices.Count > 0)
			{
				try
				{
					// Removes the code from every group except favourites. Any copy in favourites
					// stays, but build_esclist only lists ordinary groups, so the row disappears.
					string ref_delfeature = esclist[listView1.SelectedIndices[0]].longname;
					// modify the database too
					foreach (escodedeflist escdl in tempbank.Bank)
					{
						// if not favourites
						if (escdl.Name != escodeGlobals.favourites)
						{
							#region and not favourite
							foreach (escodedef escd in escdl.List)
							{
								if (escd.Name == ref_delfeature)
								{
									escdl.List.Remove(escd);
								}
							}
							#endregion
						}
					}

				}
				catch
				{
				}

				// This rebuild also runs when the removal above threw, because the empty catch
				// swallows the exception.
				build_esclist();
				populateList();
			}
		}


		private void button_add_Click(object sender, System.EventArgs e)
		{
			try
			{
				Form_FeatureCreator myform = new Form_FeatureCreator(tempbank);
				DialogResult myresult = myform.ShowDialog();

				if (myresult == DialogResult.OK)
				{
					// New codes get one more than the highest number in the bank. With shortname
					// Oak and a maximum of 7 the stored name is Oak#*~8.
					int usenumber = 1 + tempbank.getmaxnumber();
					
					string ref_pc_name = myform.returnDef.Name;
					string ss = myform.returnTri.shortname + "#*~" + usenumber;
					string ref_pc_gisname = myform.returnDef.GISname;
					string ref_pc_layername = myform.returnDef.LayerName;
					string ref_pc_symbolname = myform.returnDef.SymbolName;
					string ref_pc_defaultpointcode = myform.returnDef.DefaultPointCode;
					escodefeature ref_pc_ftype = myform.returnDef.FeatureType;
					escodetype ref_pc_graphics = myform.returnDef.DefaultGraphic;

					escodedef m_escd = null;
					// DefaultGraphic picks the escodedef constructor overload and which
					// type-specific values from the creator form it receives; Unset leaves without
					// adding or rebuilding.
					switch (ref_pc_graphics)
					{
						case escodetype.Unset:
							return;
						case escodetype.circle:
							// The final argument is the favourite flag, false for a new code; copy
							// and edit pass the source row's isfavourite in the same place.
							m_escd = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, myform.returnDef.CircleRadius, ref_pc_defaultpointcode, false);
							break;
						case escodetype.rectangle:
							m_escd = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_defaultpointcode, myform.returnDef.RectangleHeight, false);
							break;
						case escodetype.symbol:
							m_escd = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_symbolname, myform.returnDef.SymbolHeight, myform.returnDef.SymbolWidth, myform.returnDef.SymbolRotation, myform.returnDef.AdjustAfterPlace, ref_pc_defaultpointcode, false);
							break;
						case escodetype.text:
							m_escd = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, myform.returnDef.TextHeight, myform.returnDef.TextRotation, !(myform.returnDef.HasTextParams), myform.returnDef.AdjustAfterPlace, ref_pc_defaultpointcode, false);
							break;
						default:
							m_escd = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_graphics, ref_pc_symbolname, ref_pc_defaultpointcode, false);
							break;
					}
					
					
					// The code goes into the group chosen in the creator form.
					tempbank.AddCode(m_escd, myform.returnTri.groupname);

					// and rebuild the whole box
					build_esclist();
					populateList();
				}
			}
			catch
			{
			}
		}

		private void button_copy_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedIndices.Count > 0)
			{

				try
				{
					// The number is taken before the dialog opens, from the bank as it is at that
					// moment.
					int usenumber = 1 + tempbank.getmaxnumber();

					// get from tempbank
					triname thistriname = esclist[listView1.SelectedIndices[0]];
					// thistriname is the row object inside esclist itself, so this changes the
					// list entry. The rebuild at the end replaces it with names from the bank.
					thistriname.shortname = "---";
					bool isfav = thistriname.isfavourite;

					// isfav if this triname is favourite

					escodedef m_escd = tempbank.GetCode(thistriname.longname);

					Form_FeatureCreator myform = new Form_FeatureCreator(tempbank);

					#region preset newly created FeatureCreator
					// The false flag is the one copy passes to preset, where edit passes true.
					myform.preset(m_escd, thistriname, false);
					DialogResult myresult = myform.ShowDialog();
					#endregion
					if (myresult == DialogResult.OK)
					{
						
						// add the new one
						// use all data
						// add new escodedef

						// get new values
						string ref_pc_name = myform.returnDef.Name;
						// The copy gets a new numbered name in the same way as Add, so it never
						// takes over the source code's name.
						string ss = myform.returnTri.shortname + "#*~" + usenumber;
						string ref_pc_gisname = myform.returnDef.GISname;
						string ref_pc_layername = myform.returnDef.LayerName;
						string ref_pc_symbolname = myform.returnDef.SymbolName;
						string ref_pc_defaultpointcode = myform.returnDef.DefaultPointCode;
						escodefeature ref_pc_ftype = myform.returnDef.FeatureType;
						escodetype ref_pc_graphics = myform.returnDef.DefaultGraphic;

						escodedef m_escd_added = null;
						switch (ref_pc_graphics)
						{
							case escodetype.Unset:
								return;
							case escodetype.circle:
								m_escd_added = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, myform.returnDef.CircleRadius, ref_pc_defaultpointcode, isfav);
								break;
							case escodetype.rectangle:
								m_escd_added = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_defaultpointcode, myform.returnDef.RectangleHeight, isfav);
								break;
							case escodetype.symbol:
								m_escd_added = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_symbolname, myform.returnDef.SymbolHeight, myform.returnDef.SymbolWidth, myform.returnDef.SymbolRotation, myform.returnDef.AdjustAfterPlace, ref_pc_defaultpointcode, isfav);
								break;
							case escodetype.text:
								m_escd_added = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, myform.returnDef.TextHeight, myform.returnDef.TextRotation, !(myform.returnDef.HasTextParams), myform.returnDef.AdjustAfterPlace, ref_pc_defaultpointcode, isfav);
								break;
							default:
								m_escd_added = new escodedef(ss, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_graphics, ref_pc_symbolname, ref_pc_defaultpointcode, isfav);
								break;
						}
						
						
						tempbank.AddCode(m_escd_added, myform.returnTri.groupname);
					}
					

					// and rebuild the whole box
					build_esclist();
					// The copy handler rebuilds whether the dialog returned OK or not.
					populateList();
				}
				catch
				{
				}

			}
		}

		private void button_edit_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedIndices.Count > 0)
			{

				try
				{
					// The code is looked up by longname, the full numbered name, not by the
					// shortname shown in the list.
					triname thistriname = esclist[listView1.SelectedIndices[0]];
					escodedef m_escd = tempbank.GetCode(thistriname.longname);
					bool isfav = thistriname.isfavourite;
					
					// use this bank as a copy
					Form_FeatureCreator myform = new Form_FeatureCreator(tempbank);
					myform.preset(m_escd, thistriname, true);
					DialogResult myresult = myform.ShowDialog();
					
					if (myresult == DialogResult.OK)
					{

					
						// remove the old one
						// add the new one

						// get new values
						string ref_pc_name = myform.returnDef.Name;
						// The name that comes back from the creator is the full numbered name,
						// which RemoveCode needs in order to find the old code.
						string ss2 = myform.returnTri.longname;
						string ref_pc_gisname = myform.returnDef.GISname;
						string ref_pc_layername = myform.returnDef.LayerName;
						string ref_pc_symbolname = myform.returnDef.SymbolName;
						string ref_pc_defaultpointcode = myform.returnDef.DefaultPointCode;
						escodefeature ref_pc_ftype = myform.returnDef.FeatureType;
						escodetype ref_pc_graphics = myform.returnDef.DefaultGraphic;

						#region delete code if possible when changed
						// delete code if possible
						if (tempbank.RemoveCode(ss2))
						{
							// add
							int ix = ss2.IndexOf("#*~");
							// Keeps the numeric suffix and swaps in the edited name. For example
							// Oak#*~8 edited to Elm is stored again as Elm#*~8.
							string discarded = ss2.Substring(ix+3);
							string realname = ref_pc_name + "#*~" + discarded;

							escodedef m_escd_amended = null;
							switch (ref_pc_graphics)
							{
								case escodetype.Unset:
									return;
								case escodetype.circle:
									m_escd_amended = new escodedef(realname, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, myform.returnDef.CircleRadius, ref_pc_defaultpointcode, isfav);
									break;
								case escodetype.rectangle:
									m_escd_amended = new escodedef(realname, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_defaultpointcode, myform.returnDef.RectangleHeight, isfav);
									break;
								case escodetype.symbol:
									m_escd_amended = new escodedef(realname, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_symbolname, myform.returnDef.SymbolHeight, myform.returnDef.SymbolWidth, myform.returnDef.SymbolRotation, myform.returnDef.AdjustAfterPlace, ref_pc_defaultpointcode, isfav);
									break;
								case escodetype.text:
									m_escd_amended = new escodedef(realname, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, myform.returnDef.TextHeight, myform.returnDef.TextRotation, !(myform.returnDef.HasTextParams), myform.returnDef.AdjustAfterPlace, ref_pc_defaultpointcode, isfav);
									break;
								default:
									m_escd_amended = new escodedef(realname, ref_pc_layername, ref_pc_gisname, ref_pc_ftype, ref_pc_graphics, ref_pc_symbolname, ref_pc_defaultpointcode, isfav);
									break;
							}
							
							
							tempbank.AddCode(m_escd_amended, myform.returnTri.groupname);

							// The amended code has a new name, so it has to be added to the
							// favourites list again or it would lose its (*) mark.
							if (isfav)
							{

								escodedeflist er = tempbank.GetList(escodeGlobals.favourites);
								er.Add(tempbank.GetCode(realname));
							}
						}
						#endregion
					

						// and rebuild the whole box
						build_esclist();
						populateList();
					}	
				

				}
				catch
				{
				}

			}
		}

		#endregion
		// ---------- ---------- ---------- ----------
		#region OK and ways to close

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// Only sets DialogResult; the edited codes stay in tempbank for the caller.
			this.DialogResult = DialogResult.OK;
		}
		
		#endregion
		// ---------- ---------- ---------- ----------
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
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
		#endregion

		#region Generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.ch_feature = new System.Windows.Forms.ColumnHeader();
			this.ch_page = new System.Windows.Forms.ColumnHeader();
			this.button_add = new System.Windows.Forms.Button();
			this.button_delete = new System.Windows.Forms.Button();
			this.button_fav = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_edit = new System.Windows.Forms.Button();
			this.button_copy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.listView1.Anchor = (System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.listView1.Columns.Add(this.ch_feature);
			this.listView1.Columns.Add(this.ch_page);
			this.listView1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(240, 185);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			// 
			// ch_feature
			// 
			this.ch_feature.Text = "Feature";
			this.ch_feature.Width = 112;
			// 
			// ch_page
			// 
			this.ch_page.Text = "Page";
			this.ch_page.Width = 112;
			// 
			// button_add
			// 
			this.button_add.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button_add.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.button_add.Location = new System.Drawing.Point(2, 187);
			this.button_add.Name = "button_add";
			this.button_add.Size = new System.Drawing.Size(38, 24);
			this.button_add.TabIndex = 1;
			this.button_add.Text = "Add";
			this.button_add.Click += new System.EventHandler(this.button_add_Click);
			// 
			// button_delete
			// 
			this.button_delete.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button_delete.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.button_delete.Location = new System.Drawing.Point(76, 187);
			this.button_delete.Name = "button_delete";
			this.button_delete.Size = new System.Drawing.Size(48, 24);
			this.button_delete.TabIndex = 2;
			this.button_delete.Text = "Delete";
			this.button_delete.Click += new System.EventHandler(this.button_delete_Click);
			// 
			// button_fav
			// 
			this.button_fav.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button_fav.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.button_fav.Location = new System.Drawing.Point(173, 187);
			this.button_fav.Name = "button_fav";
			this.button_fav.Size = new System.Drawing.Size(28, 24);
			this.button_fav.TabIndex = 3;
			this.button_fav.Text = " (*)";
			this.button_fav.Click += new System.EventHandler(this.button_fav_Click);
			// 
			// button_OK
			// 
			this.button_OK.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.button_OK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.button_OK.Location = new System.Drawing.Point(202, 187);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(36, 24);
			this.button_OK.TabIndex = 4;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_edit
			// 
			this.button_edit.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button_edit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.button_edit.Location = new System.Drawing.Point(41, 187);
			this.button_edit.Name = "button_edit";
			this.button_edit.Size = new System.Drawing.Size(34, 24);
			this.button_edit.TabIndex = 5;
			this.button_edit.Text = "Edit";
			this.button_edit.Click += new System.EventHandler(this.button_edit_Click);
			// 
			// button_copy
			// 
			this.button_copy.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button_copy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.button_copy.Location = new System.Drawing.Point(125, 187);
			this.button_copy.Name = "button_copy";
			this.button_copy.Size = new System.Drawing.Size(47, 24);
			this.button_copy.TabIndex = 6;
			this.button_copy.Text = "Copy";
			this.button_copy.Click += new System.EventHandler(this.button_copy_Click);
			// 
			// Form_Features
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(128, 155, 188);
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.button_copy);
			this.Controls.Add(this.button_edit);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_fav);
			this.Controls.Add(this.button_delete);
			this.Controls.Add(this.button_add);
			this.Controls.Add(this.listView1);
			this.MinimizeBox = false;
			this.Name = "Form_Features";
			this.Text = "iFeature Editor";
			this.ResumeLayout(false);

		}
		#endregion
	}

	
	#endregion


	#endregion
	// ---------- ---------- ---------- ----------





	// ********** ********** ********** triname ********** ********** **********
	// ********** ********** ********** triname ********** ********** **********
	// ********** ********** ********** triname ********** ********** **********

	#region triname

	public class triname
	{
		/// <summary>
		/// shortname is the text shown in the feature column.
		/// </summary>
		public string shortname = "";
		/// <summary>
		/// longname is the full code name, with its #*~ number, that all bank lookups use.
		/// </summary>
		public string longname = "";
		/// <summary>
		/// groupname is the name of the bank list the code belongs to.
		/// </summary>
		public string groupname = "";
		public bool isfavourite = false;

		public triname(string short_name, string long_name, string group_name, bool favourite)
		{
			this.shortname = short_name;
			this.longname = long_name;
			this.groupname = group_name;;
			this.isfavourite = favourite;
		}
		/// <summary>
		/// Copy constructor used by the column sort so that the swapped entries are new objects.
		/// </summary>
		public triname(triname copyfrom)
		{
			this.shortname = copyfrom.shortname;
			this.longname = copyfrom.longname;
			this.groupname = copyfrom.groupname;;
			this.isfavourite = copyfrom.isfavourite;
		}


	}
	#endregion
	// ********** ********** ********** ********** ********** **********


}
