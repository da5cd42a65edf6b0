/*
 * Declares private delegate types and shared static fields for MainWindow, along with the
 * menu-customisation types. menunote describes one menu item: its MenuItem, its "<>"-separated
 * full name, its own id and parent id, its level, and a used flag. MenuEdit lists those notes as
 * check boxes and keeps each parent and its children consistent. On Apply it saves the checked
 * names through menufiler and rebuilds the MainMenu level by level. menufiler reads and writes
 * that list of names in a text file. It repeats the same level-by-level rebuild, with an option to
 * nest every top-level item under one "Start" item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
// Needed to use the Compact Framework-specific SIP class
using Microsoft.WindowsCE.Forms;
using PEFolders;
using penmapcore.net;
using DalroRo;
using PMWDwrap;
using GalsaNor;
using System.Xml.Serialization;
using TagLibLight;
using Ralvitia.MapView;

namespace galnevex
{
	public partial class MainWindow : AAForm
	{
		#region Private Types

		/// <summary>
		/// Private delegate types; each fixes the parameter list of the methods it can wrap and is
		/// visible only inside MainWindow.
		/// </summary>
		private delegate void ChangeConstellationCallback(List<satrec> satlist, sattype stype);
		private delegate void ChangeGNSSmethodFixtypeCallback(gpsquality fixqual, int fixtype);
		private delegate void ChangePosplotCallback(gpsrec grec, string status);
		private delegate void ChangePosplotCombinedRMSCallback(double RMS1D, double RMS2D, double RMS3D);
		private delegate void ChangePosplotRMSCallback(double RMS1D, double RMS2D);
		private delegate void ChangePosplotStotRovCallback(bool isroving);
		private delegate void ChangeRTKplotCombinedRMSCallback(double RMS1D, double RMS2D, double RMS3D);
		private delegate void ChangeRTKplotConnectCallback(bool isconnected);
		private delegate void ChangeRTKplotFixtypeCallback(gpsquality fixqual, int fixtype);
		private delegate void ChangeRTKplotRTKageCallback(double RTKage);
		private delegate void ChangeRTKplotSTATSCallback(int gga, int inbytes, int outbytes);
		private delegate void ChangeSkyplotPDOPCallback(double newpdop);
		private delegate void ExitRequested2Callback();
		private delegate void GeneralSignal_Event_Callback(Object sender, GeneralSignalEventArgs e);
		private delegate void OnHorizontalSightRequestedCallback(object sender, EventArgs e);
        private delegate void OnJoystickInitialiseRequestedCallback(object sender, EventArgs e);
        private delegate void OnJoystickReleaseRequestedCallback(object sender, EventArgs e);
        private delegate void OnJoystickStartRequestedCallback(double horizontalSpeed, double verticalSpeed);
        private delegate void OnJoystickStopRequestedCallback(object sender, EventArgs e);
		private delegate void SetMB_ProcessCallback(bool has_progress, bool has_OK, bool has_Cancel);
		private delegate void SetMainButtonText_Callback(M_buttonbarfunc ID, bool enabled, string TextToUse);
		private delegate void SetMainLatch_Callback(M_buttonbarfunc ID, bool latch);
		private delegate void SetTopButtonsCallback(TopButtonMode newmode, int RequestID);
		private delegate void SetUpperStripDisplayCallback();

		private delegate void StakeObject_StakeOutEventCallback(object sender, StakeoutEventArgs fe);
		private delegate void StartUpPicker_Event_Callback(object sender, MultiPurposeEventArgs fe);
		private delegate void UpdateMB_PROGRESScallback(MultiPurposeEventArgs fe);
		private delegate void UpdateNodesVisibiltyButtonCallback();
		private delegate void UpdateTablesButtonCallback();
		private delegate void WorkspacePicker_Event_Callback(Object sender, MultiPurposeEventArgs fe);
		private delegate void pm_interface_StakeoutAccept_EventCallback(object sender, StakeoutAcceptEventArgs e);
		#endregion Private Types

		#region Private Fields

		/// <summary>
		/// Static, so one list is shared by every MainWindow instance; 6 is only the starting
		/// capacity, not a limit.
		/// </summary>
		private static List<string> cud = new List<string>(6);//custom user defined variables
		/// <summary>
		/// Static and shared across instances; starts as NoAction.
		/// </summary>
		private static M_buttonbarfunc TSfunct = M_buttonbarfunc.NoAction;//passthrough
		/// <summary>
		/// Static counter shared across instances, starting at zero.
		/// </summary>
		private static int prismSearchCounter = 0;

		#endregion Private Fields


		/// <summary>
		/// Used for temporarily disabling things. Not thread safe
		/// </summary>
		static private bool[] enabledStore = {
				true, true, true, true, true,true,
				true, true, true, true, true,true
			};


	}

	/// <summary>
	/// One menu item with its position in the tree; children find their parent by matching
	/// MyParentID against MyID, and -1 means none was given.
	/// </summary>
	public class menunote
	{
		public MenuItem m;
		public string fullname = "";
		public int MyID = -1;
		public int MyParentID = -1;
		public bool used = true;
		public int level;
		public bool isparent;

		public menunote(MenuItem meni, string longname, int id, int parent, int lev, bool isused): base()
		{
			m=meni;
			fullname=longname;
			MyID=id;
			MyParentID=parent;
			used=isused;
			level=lev;
			// Computed once at construction; the rebuild methods later clear MenuItems, but this
			// flag is not recalculated.
			isparent=meni.MenuItems.Count>0;
		}
	}

	/// <summary>
	/// Holder for one main-button entry; Firstpage and Lastpage default to -1 and Text to empty.
	/// </summary>
	public class MainButtonContent
	{
		#region Private Fields

		private M_buttonbarfunc function;

		private bool latched;

		private int firstpage = -1;

		private int lastpage = -1;
		private Bitmap bitmap;
		private string text="";
		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// Leaves Function at its enum default, Latched false and BitMap null.
		/// </summary>
		public MainButtonContent()
		{
		}

		public MainButtonContent(M_buttonbarfunc func, bool latch)
		{
			function = func;
			latched = latch;
		}

		#endregion Public Constructors

		#region Public Properties

		public M_buttonbarfunc Function
		{
			get { return function; }
			set { function=value; }
		}

		public bool Latched
		{
			get { return latched; }
			set { latched=value; }
		}

		public int Firstpage
		{
			get { return firstpage; }
			set { firstpage=value; }
		}

		public int Lastpage
		{
			get { return lastpage; }
			set { lastpage=value; }
		}

		public Bitmap BitMap
		{
			get{return bitmap;}
			set{bitmap=value;}
		}

		public string Text
		{
			get{return text;}
			set{text=value;}
		}
		#endregion Public Properties
	}

	public class MenuEdit : AAForm
	{
		/// <summary>
		/// Setting Checked on other rows inside listView1_ItemCheck raises ItemCheck again; while
		/// this flag is set, those nested events do nothing.
		/// </summary>
		protected bool checking=false; // to avoid recursion
		private MainMenu themenu;
		/// <summary>
		/// Must hold the menunotes in the same order as the list rows, because button_Apply_Click
		/// pairs them by index.
		/// </summary>
		private ArrayList themenlist;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_Apply;
		private System.Windows.Forms.Button button_Reset;

		public MenuEdit()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Keeps references to the caller's list and menu, so Apply changes the caller's menunote
		/// objects directly. Rows are appended, so a second call would duplicate them.
		/// </summary>
		public void SetStartMenu(ref ArrayList menunotes, ref MainMenu the_menu)
		{
			themenlist=menunotes;
			themenu=the_menu;
			foreach(menunote mn in menunotes)
			{
				ListViewItem lvi=new ListViewItem(mn.fullname);
				lvi.Checked=mn.used;
				listView1.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Counts "&lt;&gt;" separators, capped at 3, that come after the first character. Example:
		/// "File&lt;&gt;Open&lt;&gt;Recent" gives n=4 and r="&gt;Open&lt;&gt;Recent", then n=5 and
		/// r="&gt;Recent", then no match, so the result is 2.
		/// </summary>
		private int getrank(string mt)
		{
			int ret=0;
			int n=mt.IndexOf("<>");
			if(n>0)
			{
				ret=1;
				string r=mt.Substring(n+1);
				n=r.IndexOf("<>");
				if(n>0)
				{
					ret=2;
					r=r.Substring(n+1);
					n=r.IndexOf("<>");
					if(n>0)
					{
						ret=3;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// when checking a child we need to make sure the parent remains checked. And when
		/// unchecking to make sure the children are unchecked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if(!checking)
			{
				int ix=e.Index;
				// Rows that directly follow this one with a higher rank are its descendants. The
				// first row with an equal or lower rank sets gotend, and nothing after it is
				// touched. This relies on the list order placing each parent just before its
				// children.
				if(e.NewValue==CheckState.Unchecked)
				{
					checking=true;
					ListViewItem lvi=listView1.Items[ix];
					int rank=getrank(lvi.Text);
					bool gotend=false;
					int j;
					for(j=ix+1;j<listView1.Items.Count;j++)
					{
						ListViewItem lvi2=listView1.Items[j];
						int rank2=getrank(lvi2.Text);
						if(rank2<=rank)gotend=true;
						if(!gotend && rank2>rank)
						{
							lvi2.Checked=false;
						}
					}
					checking=false;
				}
				else
				{
					checking=true;
					ListViewItem lvi=listView1.Items[ix];
					string th=lvi.Text;
					// Climbs the ancestors. For "File<>Open<>Recent" it checks "File<>Open", then
					// "File", and stops when CheckParentItem returns "".
					while(th!="")
					{
						th=CheckParentItem(th);
					}
					int rank=getrank(lvi.Text);
					bool gotend=false;
					int j;
					// Checking a row also checks all of its descendants, found the same way as in
					// the uncheck branch.
					for(j=ix+1;j<listView1.Items.Count;j++)
					{
						ListViewItem lvi2=listView1.Items[j];
						int rank2=getrank(lvi2.Text);
						if(rank2<=rank)gotend=true;
						if(!gotend && rank2>rank)
						{
							lvi2.Checked=true;
						}
					}
					checking=false;
				}
			}
		}

		protected string CheckParentItem(string thetext)
		{
			// Drops the last "<>" segment and checks the first row whose text matches exactly.
			// Returns "" when there is no separator or no match.
			int ix=thetext.LastIndexOf("<>");
			if(ix>0)
			{
				string newtext=thetext.Substring(0,ix);
				foreach(ListViewItem lvi in listView1.Items)
				{
					if(lvi.Text==newtext)
					{
						lvi.Checked=true;
						return lvi.Text;
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Linear search returning the first note with that id, or null.
		/// </summary>
		protected MenuItem FindParentMenu(int parID)
		{
			foreach(menunote mn in themenlist)
			{
				if(mn.MyID==parID)return mn.m;
			}
			return null;
		}

		private void button_Apply_Click(object sender, System.EventArgs e)
		{
			// For a read-only menu, shows a message and closes with OK without saving or
			// rebuilding.
			if(themenu.MenuItems.IsReadOnly)
			{
				MessageBox.Show("readonly");
				DialogResult=DialogResult.OK;
				return;
			}
			ArrayList names=new ArrayList();
			int n=0;
			// Row n is paired with note n; if there are more rows than notes, the cast or index
			// throws.
			foreach(ListViewItem lvi in listView1.Items)
			{
				menunote mn=(menunote)themenlist[n++];
				mn.used=lvi.Checked;
				if(mn.used)names.Add(mn.fullname);
			}
			// Saves the checked names to the default custommenu.txt before the menu is rebuilt.
			menufiler mf=new menufiler();
			mf.savetofile(names);
			themenu.MenuItems.Clear();
			// One pass per level, 0 to 3. Each item clears its own children when it is attached,
			// so its children must be added in a later pass or they would be wiped. Items with a
			// level above 3 are never attached. FindParentMenu ignores used, so a child is added
			// under its parent's MenuItem even if that parent was not re-added.
			for(int i=0;i<4;i++)
			{
				foreach(menunote mn in themenlist)
				{
					if(mn.used)
					{
						switch(i)
						{
							case 0:
								// This continue applies to the foreach, so non-top-level items are
								// skipped in pass 0.
								if(mn.level!=i)continue;
								mn.m.MenuItems.Clear();
								themenu.MenuItems.Add(mn.m);
								break;
							case 1:
							case 2:
							case 3:
								if(mn.level==i)
								{
									MenuItem mi=FindParentMenu(mn.MyParentID);
									if(mi!=null)
									{
										mn.m.MenuItems.Clear();
										mi.MenuItems.Add(mn.m);
									}
								}
								break;
						}// switch
					}
				}
			}// i
			DialogResult=DialogResult.OK;
			return;
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			return;
		}

		/// <summary>
		/// Each tick raises ItemCheck, which also ticks ancestors and descendants. The menu itself
		/// is unchanged until Apply.
		/// </summary>
		private void button_Reset_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in listView1.Items)
			{
				lvi.Checked=true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a managed disposal releases the designer components; the base class is always
			// called.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_Apply = new System.Windows.Forms.Button();
			this.button_Reset = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.Add(this.columnHeader1);
			this.listView1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.listView1.Location = new System.Drawing.Point(3, 3);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(234, 182);
			this.listView1.TabIndex = 1;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Menu item";
			this.columnHeader1.Width = 210;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.Location = new System.Drawing.Point(165, 191);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(72, 20);
			this.button_Cancel.TabIndex = 2;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// button_Apply
			// 
			this.button_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.button_Apply.Location = new System.Drawing.Point(81, 191);
			this.button_Apply.Name = "button_Apply";
			this.button_Apply.Size = new System.Drawing.Size(78, 20);
			this.button_Apply.TabIndex = 3;
			this.button_Apply.Text = "Apply";
			this.button_Apply.Click += new System.EventHandler(this.button_Apply_Click);
			// 
			// button_Reset
			// 
			this.button_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button_Reset.Location = new System.Drawing.Point(3, 191);
			this.button_Reset.Name = "button_Reset";
			this.button_Reset.Size = new System.Drawing.Size(72, 20);
			this.button_Reset.TabIndex = 4;
			this.button_Reset.Text = "Reset";
			this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
			// 
			// MenuEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.Controls.Add(this.button_Reset);
			this.Controls.Add(this.button_Apply);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.listView1);
			this.Name = "MenuEdit";
			this.Text = "MenuEdit";
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Stores the names of the wanted menu items one per line and rebuilds a MainMenu from them.
	/// </summary>
	public class menufiler
	{
		protected string filename=PE_folders.Folder_Configfiles+"\\"+"custommenu.txt";

		public menufiler()  : base()
		{
		}

		/// <summary>
		/// A null or empty name keeps the default custommenu.txt.
		/// </summary>
		public menufiler(string themenufile)  : base()
		{
			if(themenufile!=null && themenufile!="")
				filename=PE_folders.Folder_Configfiles+"\\"+themenufile;
		}

		/// <summary>
		/// Replaces any existing file and returns whether it exists afterwards. IO errors are not
		/// caught, and a non-string element throws InvalidCastException.
		/// </summary>
		public bool savetofile(ArrayList wanted)
		{
			if(File.Exists(filename))
				File.Delete(filename);
			StreamWriter sw=File.CreateText(filename);
			foreach(string th in wanted)
			{
				sw.WriteLine(th);
			}
			sw.Close();
			return File.Exists(filename);
		}

		protected bool loadfromfile(ref ArrayList list)
		{
			// A missing file returns false and leaves the list unchanged.
			if(!File.Exists(filename))return false;
			try
			{
				using(StreamReader sw=new StreamReader(filename))
				{
					string l;
					while((l=sw.ReadLine())!=null)
					{
						// Lines are appended to whatever the list already holds.
						list.Add(l);
					}
					sw.Close();
				}
			}
			catch(Exception ex)
			{
				// A read failure is shown to the user and reported as false instead of being
				// thrown.
				string resta="Menufile: "+filename+" could not be read :- "+ex.Message;
				MessageBox.Show(resta);
				return false;
			}
			return true;
		}

		protected MenuItem FindParentMenu(int parID,ref ArrayList menunotes)
		{
			foreach(menunote mn in menunotes)
			{
				if(mn.MyID==parID)return mn.m;
			}
			return null;
		}
		/// <summary>
		/// Before rebuilding, the last note is always forced to used, so that item appears whatever
		/// the file said. The rebuild then repeats the same four level passes as MenuEdit.
		/// </summary>
		protected void refillmenu(ref ArrayList menunotes,ref MainMenu themenu, bool maketiny)
		{
			if(menunotes.Count>0)
			{
				menunote last=(menunote)menunotes[menunotes.Count-1];
				last.used=true;
			}
			themenu.MenuItems.Clear();
			for(int i=0;i<4;i++)
			{
				foreach(menunote mn in menunotes)
				{
					if(mn.used)
					{
						switch(i)
						{
							case 0:
								if(mn.level!=i)continue;
								mn.m.MenuItems.Clear();
								themenu.MenuItems.Add(mn.m);
								break;
							case 1:
							case 2:
							case 3:
								if(mn.level==i)
								{
									MenuItem mi=FindParentMenu(mn.MyParentID,ref menunotes);
									if(mi!=null)
									{
										mn.m.MenuItems.Clear();
										mi.MenuItems.Add(mn.m);
									}
								}
								break;
						}// switch
					}
				}
			}// i
			if(maketiny)
			{//make a tiny start menu
				MenuItem newmenu=new MenuItem();
				newmenu.Text="Start";
				ArrayList al=new ArrayList();
				// The items are copied out first because the collection is cleared before they are
				// re-added under "Start".
				foreach(MenuItem mi in themenu.MenuItems)
				{
					if(mi!=null)al.Add(mi);
				}
				themenu.MenuItems.Clear();
				themenu.MenuItems.Add(newmenu);
				foreach(MenuItem mi in al)
				{
					newmenu.MenuItems.Add(mi);
				}
			}
		}

		/// <summary>
		/// Marks a note used only if its fullname exactly matches a line in the file, then
		/// rebuilds. Returns false, leaving the notes and menu untouched, if the file is missing,
		/// unreadable, or the menu is read-only.
		/// </summary>
		public bool setfromfile(ref ArrayList menunotes,ref MainMenu themenu,bool maketiny)
		{
			ArrayList names=new ArrayList();
			if(loadfromfile(ref names)==true)
			{
				if(themenu.MenuItems.IsReadOnly)
				{
					MessageBox.Show("readonly");
					return false;
				}
				foreach(menunote mn in menunotes)
				{
					bool use=false;
					foreach(string th in names)
					{
						if(th==mn.fullname)
						{
							use=true;
							break;
						}
					}
					mn.used=use;
				}
				// Add the top stuff to the main window
				refillmenu(ref menunotes,ref themenu,maketiny);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Marks every note used and rebuilds; the saved file is left as it is.
		/// </summary>
		public void restorefullmenu(ref ArrayList menunotes,ref MainMenu themenu,bool maketiny)
		{
			foreach(menunote mn in menunotes)
			{
				mn.used=true;
			}
			refillmenu(ref menunotes,ref themenu,maketiny);
		}
	}
}
