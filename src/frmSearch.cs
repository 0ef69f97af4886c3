/*
 * Shows a modal search dialog that lists the code members of the active document and filters them
 * as the user types. The host fills SearchCache with cSearchItem objects keyed by their numeric
 * ID, then calls Init before showing the form. Each key-up in the search box either moves the list
 * selection (Up/Down) or runs DoSearch, which removes and re-adds rows by comparing each row's
 * Tag, the item ID, with the cache. Checkboxes narrow the member kinds shown, hide columns or
 * switch how methods are described. After the dialog closes, SelectedID returns the chosen row's
 * ID.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;

namespace Serzer2017
{
	/// <summary>
	/// One searchable member. ID is both its key in the form's cache and the Tag of its list row,
	/// which is how a row is matched back to its item.
	/// </summary>
	public class cSearchItem
	{
		private string mDisplaySearchText;
		private string mSearchText;
		private string mDescription;
		private string mAlternateDescription;

		public eMemberType mMemberType;

		private int mID;
		/// <summary>
		/// Kept so the caller can move the editor caret to this element after it is chosen.
		/// </summary>
		public CodeElement ce;
		public vsCMAccess mAccess;
		public string mType;
		/// <summary>
		/// Set only for classes, where AddItemToList uses it to pick the class icon.
		/// </summary>
		public eClassFile mClassFile;

		public string DisplaySearchText
		{
			get 
			{
				return mDisplaySearchText;
			}
			set 
			{
				mDisplaySearchText = value;
			}
		}
		public string SearchText
		{
			get 
			{
				return mSearchText;
			}
			set 
			{
				// Stored in lowercase so DoSearch can compare it with the lowercased typed text.
				// Because value.ToLower() is called on the assigned value, assigning null throws
				// here.
				mSearchText = value.ToLower();
			}
		}
		public int ID
		{
			get 
			{
				return mID;
			}
			set 
			{
				mID = value;
			}
		}
		public string Description
		{
			get 
			{
				return mDescription;
			}
			set 
			{
				mDescription = value;
			}
		}
		public string AlternateDescription
		{
			get 
			{
				return mAlternateDescription;
			}
			set 
			{
				mAlternateDescription = value;
			}
		}
		public string AccessAsString
		{
			get
			{
				string result = "";
				// Maps the code-model access kind to a short label. Project and ProjectOrProtected
				// both give "project", and any value not listed, such as the default access used
				// when access is unknown, gives an empty string.
				switch (mAccess)
				{
					case vsCMAccess.vsCMAccessPublic : result = "public"; break;
					case vsCMAccess.vsCMAccessAssemblyOrFamily : result = "assembly"; break;
					case vsCMAccess.vsCMAccessPrivate : result = "private"; break;
					case vsCMAccess.vsCMAccessProject :
					case vsCMAccess.vsCMAccessProjectOrProtected : result = "project"; break;
					case vsCMAccess.vsCMAccessProtected : result = "protected"; break;
					case vsCMAccess.vsCMAccessWithEvents : result = "with events"; break;
				}
				return result;
			}
		}
		
		public string MemberTypeAsString
		{
			get
			{
				string result = "";
				// Member kinds not listed here get an empty classification label.
				switch (mMemberType)
				{
					case eMemberType.mtClass : result = "class"; break;
					case eMemberType.mtEnum : result = "enum"; break;
					case eMemberType.mtEvent : result = "event"; break;
					case eMemberType.mtEventsDeclaration : result = "event declaration"; break;
					case eMemberType.mtMethod : result = "method"; break;
					case eMemberType.mtProperty : result = "property"; break;
					case eMemberType.mtStruct : result = "struct"; break;
					case eMemberType.mtVar : result = "variable"; break;
				}
				return result;
			}
			
		}
	}

	public class frmSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// Subitem 0 is the row's own empty text. Access, type, description and classification are
		/// then added as subitems 1 to 4, matching the column order.
		/// </summary>
		private const int SEARCH_TEXT_COL = 3;
		
		/// <summary>
		/// Keys are item IDs, so GetByIndex walks the items in ascending ID order.
		/// </summary>
		private SortedList mCache; // the full list of searchable items

		// original column widths
		private int mAccessWidth;
		/// <summary>
		/// These hold a column's width while its checkbox hides it. The column checkboxes start
		/// checked, so the first change is always an uncheck, which stores the width before any
		/// restore reads it.
		/// </summary>
		private int mTypeWidth;
		private int mClassificationWidth;
		/// <summary>
		/// Copied from the host. Setting it to false shows the red lblError marker.
		/// </summary>
		private bool mErrorFree;
		private System.Windows.Forms.Panel mInfo;
		
		private System.ComponentModel.IContainer components;

		
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.ListView lstSearchView;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ColumnHeader colAccess;
		private System.Windows.Forms.ColumnHeader colIcon;
		private System.Windows.Forms.ColumnHeader colClassification;
		private System.Windows.Forms.GroupBox grpTypes;
		private System.Windows.Forms.GroupBox grpColumns;
		
		#region Search Options
		
		private System.Windows.Forms.CheckBox chkEnums;
		private System.Windows.Forms.CheckBox chkVars;
		private System.Windows.Forms.CheckBox chkProperties;
		private System.Windows.Forms.CheckBox chkMethods;
		private System.Windows.Forms.CheckBox chkAll;
		#endregion
		#region Column options
		private System.Windows.Forms.CheckBox chkClassification;
		private System.Windows.Forms.CheckBox chkType;
		private System.Windows.Forms.CheckBox chkAccess;
		#endregion
		private System.Windows.Forms.CheckBox chkClass;
		private System.Windows.Forms.GroupBox grpMethods;
		private System.Windows.Forms.CheckBox chkShowParameterTypes;
		private System.Windows.Forms.CheckBox chkEvent;
		
		public frmSearch()
		{
			InitializeComponent();
		}
		
		
		#region properties
		
		// set by another function externally
		public SortedList SearchCache
		{
			get
			{
				return mCache;
			}
			set
			{
				mCache = value;
			}
		}
		
		public ListView SearchBox
		{
			get
			{
				return lstSearchView;
			}
		}
		
		/// <summary>
		/// Returns the ID held in the selected row's Tag, or -1 when no row is selected. The host
		/// reads this after ShowDialog returns OK.
		/// </summary>
		public int SelectedID
		{
			get
			{
				int index = this.GetSearchBoxIndex();
				if (index != -1)
				{
					// Tag holds a boxed int, so its text form parses straight back to the ID.
					return Convert.ToInt32(this.SearchBox.Items[index].Tag.ToString());
				}
				return index;
			}
		}
		
		#endregion
		
		public bool ErrorFree
		{
			get
			{
				return mErrorFree;
			}
			set
			{
				mErrorFree = value;
				lblError.Visible = !mErrorFree;
			}
		}
		
		/// <summary>
		/// Rebuilds the list from scratch in cache order. Only the type checkboxes apply, because
		/// the search text has just been cleared. mCache must be assigned before this is called,
		/// since the loop reads its Count.
		/// </summary>
		public void Init()
		{
			// set some defaults
			txtSearch.Text = "";

			SearchBox.Items.Clear();
			
			for (int i = 0; i < mCache.Count; i ++)
			{
				cSearchItem si = mCache.GetByIndex(i) as cSearchItem;
				if (MeetsCheckboxCriteria(si.mMemberType))
				{
					// add to box
					AddItemToList(si);
				}
			}
			
			// find element 0 and select it
			if (SearchBox.Items.Count > 0)
			{
				SearchBox.Items[0].Selected = true;
			}
			
			// Puts focus in the search box so typing starts filtering at once.
			txtSearch.Select();
		}
		
		#region event handlers
		
		private void txtSearchKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter is left to the form's AcceptButton, btnOK, so it must not trigger a search
			// here.
			if (e.KeyCode == Keys.Return)
			{
				// do nothing; user has picked item from list
				return;
			}
			// Read before the key checks so both arrow branches start from the current selection.
			int selectedIndex = this.GetSearchBoxIndex();
			// if either a "down" or "up" key has been typed, then we want to handle that
			if (e.KeyCode == Keys.Up)
			{
				// if there are no items
				if (SearchBox.Items.Count == 0)
				{
					// do nothing
					return;
				}
				// if none is selected
				if (selectedIndex == -1)
				{
					// select last element
					SearchBox.Items[SearchBox.Items.Count-1].Selected = true;
					return;
				}
				// MultiSelect is off, so selecting a row deselects the old one. Up on row 0
				// changes nothing, because 0 - 1 = -1 fails the test. With rows 0 to 4 and row 2
				// selected, Up selects row 1.
				if (SearchBox.Items.Count > 1)
				{
					// select the previous item
					if ((selectedIndex = selectedIndex - 1) >= 0)
					{
						SearchBox.Items[selectedIndex].Selected = true;
					}
				}
				return;
			}
			else if (e.KeyCode == Keys.Down)
			{
				// if there are no items
				if (SearchBox.Items.Count == 0)
				{
					// do nothing
					return;
				}
					// if none is selected
				if (selectedIndex == -1)
				{
					// select first element
					SearchBox.Items[0].Selected = true;
					return;
				}
				// Down on the last row changes nothing, because the incremented index equals
				// Count.
				if (SearchBox.Items.Count > 1)
				{
					// select the next item
					if ((selectedIndex = selectedIndex + 1) < SearchBox.Items.Count)
					{
						SearchBox.Items[selectedIndex].Selected = true;
					}
				}
				return;
			}
			else
			{
				// otherwise the user may not be telling the program to do
				// something, so the program attempts to find the search
				// text within its cache of items
			
				DoSearch();
			}
		}
		
		/// <summary>
		/// Updates the list in place instead of clearing it. An item is removed if its kind is
		/// unchecked or its lowercased name lacks the typed text. It is added back if it qualifies
		/// but is missing. Items.Add appends, so re-added rows go to the bottom of the list. Empty
		/// search text matches everything the checkboxes allow.
		/// </summary>
		public void DoSearch()
		{
			// Suspends repainting while many rows may be removed or added.
			SearchBox.BeginUpdate();
					
			// look thru every item in the mCache and select
			// only those that contain what's typed
			for (int i = 0; i < mCache.Count; ++i)
			{
				cSearchItem si = mCache.GetByIndex(i) as cSearchItem;
			
				// test if the checkboxes exclude this item's member type
				
				if (!MeetsCheckboxCriteria(si.mMemberType))
				{
					// remove item if it's in the list
					
					int index = GetListItemIndex(si.ID);
					if (index != -1)
					{
						SearchBox.Items.RemoveAt(index);
					}
				}

				// test if this item contains search text
				else if (txtSearch.Text != "" && si.SearchText.IndexOf(txtSearch.Text.ToLower()) == -1)
				{
					// merciless elimination of items from the search box
					int index = GetListItemIndex(si.ID);
					if (index != -1)
					{
						SearchBox.Items.RemoveAt(index);
					}
				}
				else
				{
					// add it back in if it's not there
					if (GetListItemIndex(si.ID) == -1)
					{
						AddItemToList(si);
					}
				}
			}
			
			SearchBox.EndUpdate();
			
			// Selects the first remaining row so Enter can pick it at once.
			SelectFirstItem();
		}
	
		/// <summary>
		/// chkAll overrides every other box. Otherwise a kind passes only if its own box is
		/// checked. Structs and events declarations have no box, so they appear only while All is
		/// checked.
		/// </summary>
		public bool MeetsCheckboxCriteria(eMemberType AType)
		{
			return
				chkAll.Checked ||
				(AType == eMemberType.mtMethod && chkMethods.Checked) ||
				(AType == eMemberType.mtVar && chkVars.Checked) || 
				(AType == eMemberType.mtProperty && chkProperties.Checked) ||
				(AType == eMemberType.mtEnum && chkEnums.Checked) ||
				(AType == eMemberType.mtClass && chkClass.Checked) ||
				(AType == eMemberType.mtEvent && chkEvent.Checked); 
		}
				
		public void SelectFirstItem()
		{
			// select first item in the list
			if (SearchBox.Items.Count > 0)
			{
				SearchBox.Items[0].Selected = true;
			}
		}
		
		/// <summary>
		/// btnOK's DialogResult is OK. With no row selected the result is switched to Cancel, so
		/// the caller never receives OK when nothing was chosen.
		/// </summary>
		private void btnOKClick(object sender, System.EventArgs e)
		{
			if (GetSearchBoxIndex() == -1)
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}
		
		/// <summary>
		/// A double-click confirms only when a row is actually selected.
		/// </summary>
		private void lstSearchDoubleClick(object sender, System.EventArgs e)
		{
			if (GetSearchBoxIndex() == -1)
			{
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// While All is checked the individual type boxes cannot change the result, so their
		/// changes skip the search. A change to All itself, in either direction, always runs
		/// DoSearch. Focus returns to the search box in every case.
		/// </summary>
		private void CheckboxCheckedChanged(object sender, System.EventArgs e)
		{
			// if the "use all" option has been checked, then
			// we want to ignore all other checkbox events

			bool proceed = true;
			if (chkAll.Checked)
			{
				// make sure this isn't the "use all" checkbox
				if (sender is CheckBox)
				{
					if ((sender as CheckBox).Name != "chkAll")
					{
						proceed = false;
					}
				}
			}
			
			if (proceed)
			{
				this.DoSearch();
			}
			
			txtSearch.Select();
		}
		
		#endregion
		
		#region subs
		
		/// <summary>
		/// Returns the first selected index, or -1. With MultiSelect off there is at most one.
		/// </summary>
		private int GetSearchBoxIndex()
		{
			int index = -1;
			if ((SearchBox.Items.Count > 0) && (SearchBox.SelectedIndices.Count > 0))
			{
				index = SearchBox.SelectedIndices[0];
			}
			return index;
		}
		
		/// <summary>
		/// Searches linearly by ID and stops at the first match. Returns -1 when the item is not in
		/// the list.
		/// </summary>
		private int GetListItemIndex(int anID)
		{
			int i = -1;
			// iterate through the list to get the index of the item
			for (int j = 0; i == -1 && j < SearchBox.Items.Count; j ++)
			{
				// Both sides are the text form of an int ID, so equal strings mean equal IDs.
				if (SearchBox.Items[j].Tag.ToString() == anID.ToString())
				{
					i = j;
				}
			}
			return i;
		}
		
		// method sub routine for adding a item to the list
		public void AddItemToList(cSearchItem si)
		{
			ListViewItem lvi = new ListViewItem();
			lvi.Text = "";
			// GetListItemIndex, SelectedID and the parameter-type toggle all read this Tag back.
			lvi.Tag = si.ID;
			// Non-method rows show the name, then Description, then AlternateDescription when it
			// is non-empty. For a property, this is where an access-level note is shown.
			string dsp = si.DisplaySearchText + " " + si.Description;
			if (si.mMemberType != eMemberType.mtMethod)
			{
				if (si.AlternateDescription != "")
				{
					dsp += " " + si.AlternateDescription;
				}
			}
			// Indexes refer to imgMain's order: 0 and 1 are the C# and VB class icons, 8 is the
			// generic class icon, and 2 to 7 are the coloured circles. Kinds without a case, such
			// as struct, get 7.
			switch (si.mMemberType)
			{
				case eMemberType.mtClass :
					if (si.mClassFile == eClassFile.cfCSharp)
					{
						lvi.ImageIndex = 0;
					}
					else if (si.mClassFile == eClassFile.cfVB)
					{
						lvi.ImageIndex = 1;
					}
					else
					{
						lvi.ImageIndex = 8;
					}
					break;
				case eMemberType.mtMethod :
					// A method's Description holds typed parameters and its AlternateDescription
					// holds names only. For example, Foo with "(int a)" and "(a)" shows "Foo (a)"
					// while the box is unchecked.
					if (!chkShowParameterTypes.Checked)
					{
						dsp = si.DisplaySearchText + " " + si.AlternateDescription;
					}
					lvi.ImageIndex = 2;
					break;
				case eMemberType.mtProperty : lvi.ImageIndex = 4; break;
				case eMemberType.mtVar : lvi.ImageIndex = 6; break;
				case eMemberType.mtEnum : lvi.ImageIndex = 5; break;
				case eMemberType.mtEvent :
				case eMemberType.mtEventsDeclaration : lvi.ImageIndex = 3; break;
				default : lvi.ImageIndex = 7; break;
			}
			// The subitems must be added in this order to line up with the Access, Type, Name and
			// Classification columns. SEARCH_TEXT_COL depends on the description landing at index
			// 3.
			AddListViewSubItem(lvi, si.AccessAsString);
			AddListViewSubItem(lvi, si.mType);
			AddListViewSubItem(lvi, dsp);
			AddListViewSubItem(lvi, si.MemberTypeAsString);
			
			SearchBox.Items.Add(lvi);
		}
		
		private void AddListViewSubItem(ListViewItem lvi, string AText)
		{
			// reusable function for adding a subitem
			ListViewItem.ListViewSubItem lv1 = new ListViewItem.ListViewSubItem();
			lv1.Text = AText;
			lvi.SubItems.Add(lv1);
		}
		
		private void chkAccessCheckedChanged(object sender, System.EventArgs e)
		{
			SetColWidth(sender as CheckBox, ref mAccessWidth, 1);
		}

		private void chkTypeCheckedChanged(object sender, System.EventArgs e)
		{
			SetColWidth(sender as CheckBox, ref mTypeWidth, 2);
		}
		
		private void chkClassificationCheckedChanged(object sender, System.EventArgs e)
		{
			SetColWidth(sender as CheckBox, ref mClassificationWidth, 4);
		}
		
		/// <summary>
		/// Unchecking saves the column's width into the caller's field and sets the width to 0.
		/// Checking restores it from that field. The ref parameter lets the three columns (1, 2 and
		/// 4) share this code while each keeps its own holder.
		/// </summary>
		private void SetColWidth(CheckBox ACheckbox, ref int AWidthHolder, int AColIndex)
		{
			if (ACheckbox.Checked)
			{
				SearchBox.Columns[AColIndex].Width = AWidthHolder;
			}
			else
			{
				AWidthHolder = SearchBox.Columns[AColIndex].Width;
				SearchBox.Columns[AColIndex].Width = 0;
			}
			txtSearch.Select();
		}
		
		/// <summary>
		/// Only method rows change. Each row's ID comes from its Tag and is looked up in the cache
		/// by key, so rows and cache must share the same IDs.
		/// </summary>
		private void chkShowParameterTypesCheckedChanged(object sender, System.EventArgs e)
		{
			// loop thru every item in the list and change the description accordingly

			int i = 0;
			SearchBox.BeginUpdate();
			for (; i < SearchBox.Items.Count; i++)
			{
				ListViewItem lvi = SearchBox.Items[i];
				int anID = Convert.ToInt32(lvi.Tag.ToString());
				cSearchItem si = mCache[anID] as cSearchItem;
				if (si.mMemberType == eMemberType.mtMethod)
				{
					string dsp;
					if (chkShowParameterTypes.Checked)
					{
						dsp = si.DisplaySearchText + " " + si.Description;
					}
					else
					{
						dsp = si.DisplaySearchText + " " + si.AlternateDescription;
					}
					lvi.SubItems[SEARCH_TEXT_COL].Text = dsp;
				}
			}
			SearchBox.EndUpdate();
			txtSearch.Select();
		}
		
		#endregion
		
		private Label lblError;
		private Button btnInfo;
		private Panel pnlFill;
		
		/// <summary>
		/// Swaps between the result list and an info panel inside pnlFill. The panel is built on
		/// the first click, and later clicks only toggle visibility. The else branch can use mInfo
		/// directly because the list is hidden only after the panel exists.
		/// </summary>
		private void btnInfoClick(object sender, EventArgs e)
		{
			if (lstSearchView.Visible)
			{
				if (mInfo == null)
				{
					mInfo = new Panel();
					mInfo.Dock = DockStyle.Fill;
					this.pnlFill.Controls.Add(mInfo);
					
					MakeLabel("serzer 2017", 10, 10);
					// GetVersion returns an empty string if the version cannot be read.
					MakeLabel("version " + serzer.GetVersion(), 10, 35);
					string cSt;
					int start = 2017;
					cSt = "copyright © " + start.ToString();
					if (DateTime.Now.Year > start)
					{
						cSt += "-" + DateTime.Now.Year.ToString();
					}
					cSt += "  jane roe";
					MakeLabel(cSt, 10, 60);
					MakeLabel("www.devtools.example/forum", 10, 85);
					Label lbl = MakeLabel("", 10, 115);
					lbl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
					// The label spans the panel width minus a 10-pixel margin on each side.
					lbl.Width = pnlFill.Width - 20;
					lbl.Height = 100;
					
					lbl.Text = "Some keyboarding tips:\r\n" +
						"If your element is highlighted, you can press Enter to select it." + "\r\n" +
						"If you see your item in the list, you can use the up and down " +
						"arrows to navigate to it." + "\r\n" +
						"If you want to close the window without selecting anything, press Escape.";
				}
				lstSearchView.Visible = false;
				mInfo.Visible = true;
				btnInfo.Text = "H&ide";
			}
			else
			{
				mInfo.Visible = false;
				lstSearchView.Visible = true;
				btnInfo.Text = "&Info";
			}
		}
		
		/// <summary>
		/// Adds a fixed 250x20 label to mInfo, so mInfo must already exist. The label is returned
		/// so callers can resize or realign it.
		/// </summary>
		private Label MakeLabel(string t, int x, int y)
		{
			Label lbl = new Label();
			lbl.AutoSize = false;
			lbl.Width = 250;
			lbl.Height = 20;
			lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbl.Text = t;
			lbl.Left = x;
			lbl.Top = y;
			mInfo.Controls.Add(lbl);
			return lbl;
		}

		/// <summary>
		/// Disposing components also releases imgMain, which was created inside that container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		//Required method for Designer support - do not modify
		//the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearch));
			this.pnlTop = new System.Windows.Forms.Panel();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.grpMethods = new System.Windows.Forms.GroupBox();
			this.chkShowParameterTypes = new System.Windows.Forms.CheckBox();
			this.grpColumns = new System.Windows.Forms.GroupBox();
			this.chkClassification = new System.Windows.Forms.CheckBox();
			this.chkType = new System.Windows.Forms.CheckBox();
			this.chkAccess = new System.Windows.Forms.CheckBox();
			this.grpTypes = new System.Windows.Forms.GroupBox();
			this.btnInfo = new System.Windows.Forms.Button();
			this.lblError = new System.Windows.Forms.Label();
			this.chkEvent = new System.Windows.Forms.CheckBox();
			this.chkClass = new System.Windows.Forms.CheckBox();
			this.chkEnums = new System.Windows.Forms.CheckBox();
			this.chkVars = new System.Windows.Forms.CheckBox();
			this.chkProperties = new System.Windows.Forms.CheckBox();
			this.chkMethods = new System.Windows.Forms.CheckBox();
			this.chkAll = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lstSearchView = new System.Windows.Forms.ListView();
			this.colIcon = new System.Windows.Forms.ColumnHeader();
			this.colAccess = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colClassification = new System.Windows.Forms.ColumnHeader();
			this.imgMain = new System.Windows.Forms.ImageList(this.components);
			this.pnlFill = new System.Windows.Forms.Panel();
			this.pnlTop.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.grpMethods.SuspendLayout();
			this.grpColumns.SuspendLayout();
			this.grpTypes.SuspendLayout();
			this.pnlFill.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.txtSearch);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(597, 32);
			this.pnlTop.TabIndex = 0;
			// 
			// txtSearch
			// 
			this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSearch.Location = new System.Drawing.Point(3, 6);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(591, 20);
			this.txtSearch.TabIndex = 0;
			this.txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearchKeyUp);
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.grpMethods);
			this.pnlBottom.Controls.Add(this.grpColumns);
			this.pnlBottom.Controls.Add(this.grpTypes);
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnOK);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 577);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(597, 98);
			this.pnlBottom.TabIndex = 2;
			// 
			// grpMethods
			// 
			this.grpMethods.Controls.Add(this.chkShowParameterTypes);
			this.grpMethods.Location = new System.Drawing.Point(235, 50);
			this.grpMethods.Name = "grpMethods";
			this.grpMethods.Size = new System.Drawing.Size(155, 38);
			this.grpMethods.TabIndex = 2;
			this.grpMethods.TabStop = false;
			this.grpMethods.Text = "Methods";
			// 
			// chkShowParameterTypes
			// 
			this.chkShowParameterTypes.Location = new System.Drawing.Point(9, 12);
			this.chkShowParameterTypes.Name = "chkShowParameterTypes";
			this.chkShowParameterTypes.Size = new System.Drawing.Size(140, 20);
			this.chkShowParameterTypes.TabIndex = 3;
			this.chkShowParameterTypes.Text = "Sho&w parameter types";
			this.chkShowParameterTypes.UseVisualStyleBackColor = true;
			this.chkShowParameterTypes.CheckedChanged += new System.EventHandler(this.chkShowParameterTypesCheckedChanged);
			// 
			// grpColumns
			// 
			this.grpColumns.Controls.Add(this.chkClassification);
			this.grpColumns.Controls.Add(this.chkType);
			this.grpColumns.Controls.Add(this.chkAccess);
			this.grpColumns.Location = new System.Drawing.Point(3, 50);
			this.grpColumns.Name = "grpColumns";
			this.grpColumns.Size = new System.Drawing.Size(222, 38);
			this.grpColumns.TabIndex = 1;
			this.grpColumns.TabStop = false;
			this.grpColumns.Text = "Show these columns";
			// 
			// chkClassification
			// 
			this.chkClassification.Checked = true;
			this.chkClassification.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkClassification.Location = new System.Drawing.Point(127, 12);
			this.chkClassification.Name = "chkClassification";
			this.chkClassification.Size = new System.Drawing.Size(93, 20);
			this.chkClassification.TabIndex = 2;
			this.chkClassification.Text = "C&lassification";
			this.chkClassification.UseVisualStyleBackColor = true;
			this.chkClassification.CheckedChanged += new System.EventHandler(this.chkClassificationCheckedChanged);
			// 
			// chkType
			// 
			this.chkType.Checked = true;
			this.chkType.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkType.Location = new System.Drawing.Point(74, 12);
			this.chkType.Name = "chkType";
			this.chkType.Size = new System.Drawing.Size(77, 20);
			this.chkType.TabIndex = 1;
			this.chkType.Text = "&Type";
			this.chkType.UseVisualStyleBackColor = true;
			this.chkType.CheckedChanged += new System.EventHandler(this.chkTypeCheckedChanged);
			// 
			// chkAccess
			// 
			this.chkAccess.Checked = true;
			this.chkAccess.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAccess.Location = new System.Drawing.Point(9, 12);
			this.chkAccess.Name = "chkAccess";
			this.chkAccess.Size = new System.Drawing.Size(67, 20);
			this.chkAccess.TabIndex = 0;
			this.chkAccess.Text = "Acce&ss";
			this.chkAccess.UseVisualStyleBackColor = true;
			this.chkAccess.CheckedChanged += new System.EventHandler(this.chkAccessCheckedChanged);
			// 
			// grpTypes
			// 
			this.grpTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpTypes.Controls.Add(this.btnInfo);
			this.grpTypes.Controls.Add(this.lblError);
			this.grpTypes.Controls.Add(this.chkEvent);
			this.grpTypes.Controls.Add(this.chkClass);
			this.grpTypes.Controls.Add(this.chkEnums);
			this.grpTypes.Controls.Add(this.chkVars);
			this.grpTypes.Controls.Add(this.chkProperties);
			this.grpTypes.Controls.Add(this.chkMethods);
			this.grpTypes.Controls.Add(this.chkAll);
			this.grpTypes.Location = new System.Drawing.Point(3, 6);
			this.grpTypes.Name = "grpTypes";
			this.grpTypes.Size = new System.Drawing.Size(591, 38);
			this.grpTypes.TabIndex = 0;
			this.grpTypes.TabStop = false;
			this.grpTypes.Text = "Search for these classifications";
			// 
			// btnInfo
			// 
			this.btnInfo.Location = new System.Drawing.Point(530, 12);
			this.btnInfo.Name = "btnInfo";
			this.btnInfo.Size = new System.Drawing.Size(50, 20);
			this.btnInfo.TabIndex = 8;
			this.btnInfo.Text = "&Info";
			this.btnInfo.UseVisualStyleBackColor = true;
			this.btnInfo.Click += new System.EventHandler(this.btnInfoClick);
			// 
			// lblError
			// 
			this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblError.ForeColor = System.Drawing.Color.Red;
			this.lblError.Location = new System.Drawing.Point(510, 15);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(20, 18);
			this.lblError.TabIndex = 7;
			this.lblError.Text = "!!";
			this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblError.Visible = false;
			// 
			// chkEvent
			// 
			this.chkEvent.Location = new System.Drawing.Point(425, 12);
			this.chkEvent.Name = "chkEvent";
			this.chkEvent.Size = new System.Drawing.Size(85, 20);
			this.chkEvent.TabIndex = 6;
			this.chkEvent.Text = "Eve&nts";
			this.chkEvent.UseVisualStyleBackColor = true;
			this.chkEvent.CheckedChanged += new System.EventHandler(this.CheckboxCheckedChanged);
			// 
			// chkClass
			// 
			this.chkClass.Location = new System.Drawing.Point(284, 12);
			this.chkClass.Name = "chkClass";
			this.chkClass.Size = new System.Drawing.Size(68, 20);
			this.chkClass.TabIndex = 4;
			this.chkClass.Text = "&Classes";
			this.chkClass.UseVisualStyleBackColor = true;
			this.chkClass.CheckedChanged += new System.EventHandler(this.CheckboxCheckedChanged);
			// 
			// chkEnums
			// 
			this.chkEnums.Location = new System.Drawing.Point(358, 12);
			this.chkEnums.Name = "chkEnums";
			this.chkEnums.Size = new System.Drawing.Size(58, 20);
			this.chkEnums.TabIndex = 5;
			this.chkEnums.Text = "&Enums";
			this.chkEnums.UseVisualStyleBackColor = true;
			this.chkEnums.CheckedChanged += new System.EventHandler(this.CheckboxCheckedChanged);
			// 
			// chkVars
			// 
			this.chkVars.Location = new System.Drawing.Point(74, 12);
			this.chkVars.Name = "chkVars";
			this.chkVars.Size = new System.Drawing.Size(51, 20);
			this.chkVars.TabIndex = 1;
			this.chkVars.Text = "&Vars";
			this.chkVars.UseVisualStyleBackColor = true;
			this.chkVars.CheckedChanged += new System.EventHandler(this.CheckboxCheckedChanged);
			// 
			// chkProperties
			// 
			this.chkProperties.Location = new System.Drawing.Point(201, 12);
			this.chkProperties.Name = "chkProperties";
			this.chkProperties.Size = new System.Drawing.Size(77, 20);
			this.chkProperties.TabIndex = 3;
			this.chkProperties.Text = "&Properties";
			this.chkProperties.UseVisualStyleBackColor = true;
			this.chkProperties.CheckedChanged += new System.EventHandler(this.CheckboxCheckedChanged);
			// 
			// chkMethods
			// 
			this.chkMethods.Location = new System.Drawing.Point(127, 12);
			this.chkMethods.Name = "chkMethods";
			this.chkMethods.Size = new System.Drawing.Size(68, 20);
			this.chkMethods.TabIndex = 2;
			this.chkMethods.Text = "&Methods";
			this.chkMethods.UseVisualStyleBackColor = true;
			this.chkMethods.CheckedChanged += new System.EventHandler(this.CheckboxCheckedChanged);
			// 
			// chkAll
			// 
			this.chkAll.Checked = true;
			this.chkAll.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAll.Location = new System.Drawing.Point(9, 12);
			this.chkAll.Name = "chkAll";
			this.chkAll.Size = new System.Drawing.Size(41, 20);
			this.chkAll.TabIndex = 0;
			this.chkAll.Text = "&All";
			this.chkAll.UseVisualStyleBackColor = true;
			this.chkAll.CheckedChanged += new System.EventHandler(this.CheckboxCheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(505, 66);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 20);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(419, 66);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 20);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOKClick);
			// 
			// lstSearchView
			// 
			this.lstSearchView.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lstSearchView.AutoArrange = false;
			this.lstSearchView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIcon,
            this.colAccess,
            this.colType,
            this.colName,
            this.colClassification});
			this.lstSearchView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstSearchView.FullRowSelect = true;
			this.lstSearchView.HideSelection = false;
			this.lstSearchView.Location = new System.Drawing.Point(0, 0);
			this.lstSearchView.MultiSelect = false;
			this.lstSearchView.Name = "lstSearchView";
			this.lstSearchView.Size = new System.Drawing.Size(597, 545);
			this.lstSearchView.SmallImageList = this.imgMain;
			this.lstSearchView.TabIndex = 1;
			this.lstSearchView.UseCompatibleStateImageBehavior = false;
			this.lstSearchView.View = System.Windows.Forms.View.Details;
			this.lstSearchView.DoubleClick += new System.EventHandler(this.lstSearchDoubleClick);
			// 
			// colIcon
			// 
			this.colIcon.Text = "";
			this.colIcon.Width = 23;
			// 
			// colAccess
			// 
			this.colAccess.Text = "Access";
			// 
			// colType
			// 
			this.colType.Text = "Type";
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 370;
			// 
			// colClassification
			// 
			this.colClassification.Text = "Classification";
			this.colClassification.Width = 80;
			// 
			// imgMain
			// 
			this.imgMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMain.ImageStream")));
			this.imgMain.TransparentColor = System.Drawing.Color.Transparent;
			this.imgMain.Images.SetKeyName(0, "icocsharpclass");
			this.imgMain.Images.SetKeyName(1, "icovbclass");
			this.imgMain.Images.SetKeyName(2, "blueCircle.ico");
			this.imgMain.Images.SetKeyName(3, "burnCircle.ico");
			this.imgMain.Images.SetKeyName(4, "greenCircle.ico");
			this.imgMain.Images.SetKeyName(5, "redCircle.ico");
			this.imgMain.Images.SetKeyName(6, "yellowCircle.ico");
			this.imgMain.Images.SetKeyName(7, "orangeCircle.ico");
			this.imgMain.Images.SetKeyName(8, "class.ico");
			this.imgMain.Images.SetKeyName(9, "icofunction");
			this.imgMain.Images.SetKeyName(10, "icoprop");
			this.imgMain.Images.SetKeyName(11, "icovar");
			this.imgMain.Images.SetKeyName(12, "icoenum");
			// 
			// pnlFill
			// 
			this.pnlFill.Controls.Add(this.lstSearchView);
			this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFill.Location = new System.Drawing.Point(0, 32);
			this.pnlFill.Name = "pnlFill";
			this.pnlFill.Size = new System.Drawing.Size(597, 545);
			this.pnlFill.TabIndex = 3;
			// 
			// frmSearch
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(597, 675);
			this.Controls.Add(this.pnlFill);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmSearch";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "serzer 2017";
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.pnlBottom.ResumeLayout(false);
			this.grpMethods.ResumeLayout(false);
			this.grpColumns.ResumeLayout(false);
			this.grpTypes.ResumeLayout(false);
			this.pnlFill.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
