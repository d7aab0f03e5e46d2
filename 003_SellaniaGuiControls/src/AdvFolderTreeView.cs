/*
 * Hosts a FolderTreeView below three tool strips and exposes its settings and selection as
 * properties of its own. The first strip browses the root path, collapses the tree, toggles auto
 * refresh, panel updates and sorting of selected nodes, and sets the file name filter and icon
 * size. The other two strips each hold a data filter file, stored as a path relative to a root and
 * resolved to an absolute path on read, with an On button. Toolbar clicks toggle the matching
 * property, whose setter keeps the button state and the tree in step and raises ValueChanged,
 * DataFilterChanged or DataFilter2Changed. Init reads the items built by InitializeComponent, so
 * it must run after it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Sellania.GuiControls
{
	public partial class AdvFolderTreeView : UserControlEventValueChanged
	{
		/// <summary>
		/// Backing value for SortSelectedNodesVisible; the getter returns the last assigned value
		/// instead of reading the button's Visible.
		/// </summary>
		private bool _sortSelectedNodesVisible = true;

		/// <summary>
		/// Filter string handed to PathTools.BrowseFile when the first data filter's Browse button
		/// is clicked.
		/// </summary>
		private string dataFilterBrowseFileFilter = "";
		/// <summary>
		/// Pushed into dataFilterBrowser when assigned through DataFilterDropDownBrowserFileFilter.
		/// </summary>
		private string dataFilterDropDownBrowserFileFilter = "*.*";
		/// <summary>
		/// Null or empty means DataFilter2RootPath falls back to RootPath.
		/// </summary>
		private string dataFilter2RootPath;
		private string dataFilter2BrowseFileFilter = "";
		private string dataFilter2DropDownBrowserFileFilter = "*.*";

		/// <summary>
		/// Drop-down browsers attached to the three split buttons in Init; each takes a delegate
		/// that supplies its starting path.
		/// </summary>
		DropDownFolderBrowser rootPathBrowser;
		DropDownFolderBrowser dataFilterBrowser;
		DropDownFolderBrowser dataFilterBrowser2;
		
		#region properties

		/// <summary>
		/// Hidden from designer serialization, so the root is set only at run time. A changed root
		/// clears the first data filter, disables and unchecks its On button, then raises
		/// ValueChanged and DataFilterChanged; the second data filter is left as it is.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string RootPath 
		{
			get 
			{
				return folderTreeView1.RootPath;
			}
			set 
			{
				if ( folderTreeView1.RootPath != value)
				{
					folderTreeView1.RootPath = value;

					// setting this because an OnTextChanged will be called which will cause a repaint
					textBoxDataFilter.Text = "";
					bDataFilterOn.Enabled = false;
					bDataFilterOn.Checked = false;

					OnValueChanged( EventArgs.Empty);

					OnDataFilterChanged( EventArgs.Empty);
				}
			}
		}

		public bool ExpandRootPath 
		{
			get 
			{
				return folderTreeView1.ExpandRootPath;
			}
			set 
			{
				folderTreeView1.ExpandRootPath = value;
			}
		}

		/// <summary>
		/// The separator after the Browse button is shown or hidden together with it.
		/// </summary>
		public bool BrowseRootPathVisible 
		{
			get 
			{
				return bBrowseRootPath.Available;
			}
			set 
			{
				bBrowseRootPath.Available = value;
				toolStripSeparator1.Available = value;
			}
		}

		public bool ChangeIconSizeVisible 
		{
			get 
			{
				return cIcons.Available;
			}
			set 
			{
				labelIcons.Available = value;
				cIcons.Available = value;
				toolStripSeparator7.Available = value;
			}
		}

		/// <summary>
		/// Only a real change is passed to the tree and mirrored in the button's checked state; no
		/// ValueChanged is raised, unlike AutoUpdatePanel.
		/// </summary>
		public bool AutoRefresh 
		{
			get 
			{
				return folderTreeView1.AutoRefresh;
			}
			set 
			{
				if ( folderTreeView1.AutoRefresh != value)
				{
					folderTreeView1.AutoRefresh = value;

					bRefresh.Checked = value;
				}
			}
		}

		/// <summary>
		/// Has no counterpart in the tree: the state lives only in the button's Checked flag, and a
		/// change raises ValueChanged.
		/// </summary>
		public bool AutoUpdatePanel 
		{
			get 
			{
				return bUpdatePanel.Checked;
			}
			set 
			{
				if ( bUpdatePanel.Checked != value)
				{
					bUpdatePanel.Checked = value;

					OnValueChanged( EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Same pattern as AutoRefresh: the tree holds the value and the button mirrors it.
		/// </summary>
		public bool SortSelectedNodes 
		{
			get 
			{
				return folderTreeView1.SortSelectedNodes;
			}
			set 
			{
				if ( folderTreeView1.SortSelectedNodes != value)
				{
					folderTreeView1.SortSelectedNodes = value;

					bSortSelectedNodes.Checked = value;
				}
			}
		}
		
		/// <summary>
		/// The getter reads bRefresh alone; both buttons and the separator are set together.
		/// </summary>
		public bool AutoRefreshAndUpdatePanelVisible 
		{
			get 
			{
				return bRefresh.Visible;
			}
			set 
			{
				bRefresh.Visible = value;
				bUpdatePanel.Visible = value;
				toolStripSeparator4.Available = value;
			}
		}

		public bool SortSelectedNodesVisible 
		{
			get 
			{
				return _sortSelectedNodesVisible;
			}
			set 
			{
				_sortSelectedNodesVisible = value;
				bSortSelectedNodes.Visible = value;
				toolStripSeparator6.Available = value;
			}
		}
		
		/// <summary>
		/// The selection getters from here on pass through to the tree unchanged.
		/// </summary>
		public String[] SelectedDirs 
		{
			get 
			{
				return folderTreeView1.SelectedDirs;
			}
		}

		public TreeNode[] SelectedDirsNodes
		{
			get 
			{
				return folderTreeView1.SelectedDirsNodes;
			}
		}
		
		public String[] SelectedFiles 
		{
			get 
			{
				return folderTreeView1.SelectedFiles;
			}
		}

		public TreeNode[] SelectedFilesNodes
		{
			get 
			{
				return folderTreeView1.SelectedFilesNodes;
			}
		}

		public String[] SelectedFilesIncludingSubItems 
		{
			get 
			{
				return folderTreeView1.SelectedFilesIncludingSubItems;
			}
		}

		public TreeNode[] SelectedFilesIncludingSubItemsNodes
		{
			get 
			{
				return folderTreeView1.SelectedFilesIncludingSubItemsNodes;
			}
		}

		public bool DataFilterVisible 
		{
			get 
			{
				return toolStrip2.Visible;
			}
			set 
			{
				toolStrip2.Visible = value;
			}
		}

		public String DataFilterLabel 
		{
			get 
			{
				return labelDataFilter.Text;
			}
			set 
			{  
				labelDataFilter.Text = value;
			}
		}

		/// <summary>
		/// Resolves the relative text in the first data filter box against the current RootPath
		/// with PathTools.MakeAbsolutePath.
		/// </summary>
		public String DataFilterFilePath 
		{
			get 
			{
				string s = RootPath;

				s = PathTools.MakeAbsolutePath( s, textBoxDataFilter.Text);
				
				return s;
			}
		}

		/// <summary>
		/// Ignored while the On button is disabled, which holds until a data filter has been set,
		/// so assigning true with no filter has no effect.
		/// </summary>
		public bool DataFilterOn 
		{
			get 
			{
				return bDataFilterOn.Checked;
			}
			set 
			{
                if (bDataFilterOn.Checked != value && bDataFilterOn.Enabled)
                {
                    bDataFilterOn.Checked = value;

                    OnDataFilterChanged(EventArgs.Empty);
                }
			}
		}

		public String DataFilterBrowseFileFilter 
		{
			get 
			{
				return dataFilterBrowseFileFilter;
			}
			set 
			{
				dataFilterBrowseFileFilter = value;
			}
		}

		public String DataFilterDropDownBrowserFileFilter 
		{
			get 
			{
				return dataFilterDropDownBrowserFileFilter;
			}
			set 
			{
				dataFilterDropDownBrowserFileFilter = value;

				if(dataFilterBrowser != null)
				{
					dataFilterBrowser.FileFilter = value;
				}
			}
		}
		
		public bool DataFilter2Visible 
		{
			get 
			{
				return toolStrip3.Visible;
			}
			set 
			{
				toolStrip3.Visible = value;
			}
		}

		public String DataFilter2Label 
		{
			get 
			{
				return labelDataFilter2.Text;
			}
			set 
			{  
				labelDataFilter2.Text = value;
			}
		}

		/// <summary>
		/// Hidden from designer serialization; reading it with nothing assigned returns RootPath.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public String DataFilter2RootPath 
		{
			get 
			{
				if(!string.IsNullOrEmpty(dataFilter2RootPath))
				{
					return dataFilter2RootPath;
				}

				// default to RootPath value
				return RootPath;
			}
			set 
			{
				dataFilter2RootPath = value;
			}
		}

		/// <summary>
		/// The setter converts the given path to one relative to DataFilter2RootPath and hands it
		/// to SetDataFilter2, so a null, empty or unchanged result is ignored.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public String DataFilter2FilePath
		{
			get 
			{
				string s = DataFilter2RootPath;

				s = PathTools.MakeAbsolutePath( s, textBoxDataFilter2.Text);
				
				return s;
			}
			set 
			{
				string s = PathTools.MakeRelativePath( DataFilter2RootPath, value);
				
				SetDataFilter2( s);
			}
		}

		/// <summary>
		/// Same rules as DataFilterOn, applied to the second filter and raising DataFilter2Changed.
		/// </summary>
		public bool DataFilter2On 
		{
			get 
			{
				return bDataFilterOn2.Checked;
			}
			set 
			{
				if ( bDataFilterOn2.Checked != value && bDataFilterOn2.Enabled)
				{
					bDataFilterOn2.Checked = value;

					OnDataFilter2Changed( EventArgs.Empty);
				}
			}
		}

		public String DataFilter2BrowseFileFilter 
		{
			get 
			{
				return dataFilter2BrowseFileFilter;
			}
			set 
			{
				dataFilter2BrowseFileFilter = value;
			}
		}

		/// <summary>
		/// Assignment also updates dataFilterBrowser2 once Init has created it.
		/// </summary>
		public String DataFilter2DropDownBrowserFileFilter 
		{
			get 
			{
				return dataFilter2DropDownBrowserFileFilter;
			}
			set 
			{
				dataFilter2DropDownBrowserFileFilter = value;

				if(dataFilterBrowser2 != null)
				{
					dataFilterBrowser2.FileFilter = value;
				}
			}
		}

		public FolderTreeViewFileSubItemsSettings[] FileSubItemsSettings
		{
			get 
			{
				return folderTreeView1.FileSubItemsSettings;
			}
			set 
			{
				folderTreeView1.FileSubItemsSettings = value;
			}
		}

		public Color[] SelectedIconColors
		{
			get 
			{
				return folderTreeView1.SelectedIconColors;
			}
		}

		public bool ColoredDirNodes
		{
			get 
			{
				return folderTreeView1.ColoredDirNodes;
			}
			set 
			{
				folderTreeView1.ColoredDirNodes = value;
			}
		}

		public bool ColoredFileNodes
		{
			get 
			{
				return folderTreeView1.ColoredFileNodes;
			}
			set 
			{
				folderTreeView1.ColoredFileNodes = value;
			}
		}

		public bool ColoredFileWithSubItemsNodes
		{
			get 
			{
				return folderTreeView1.ColoredFileWithSubItemsNodes;
			}
			set 
			{
				folderTreeView1.ColoredFileWithSubItemsNodes = value;
			}
		}

		public bool ColoredFileSubItemNodes
		{
			get 
			{
				return folderTreeView1.ColoredFileSubItemNodes;
			}
			set 
			{
				folderTreeView1.ColoredFileSubItemNodes = value;
			}
		}

		/// <summary>
		/// Hidden from designer serialization; gets and sets the inner tree's ContextMenuStrip, not
		/// one on this control.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public ContextMenuStrip ContextMenu 
		{
			get 
			{
				return folderTreeView1.ContextMenuStrip;
			}
			set 
			{
				folderTreeView1.ContextMenuStrip = value;
			}
		}
		#endregion

		/// <summary>
		/// InitializeComponent must come first, because Init configures the items it creates.
		/// </summary>
		public AdvFolderTreeView()
		{
			// required to initialize visual studio components
			InitializeComponent();

			// our initialization startes here
            Init();
        }

		//---------------
		private void Init()
		{
			// Replaces the designer images with HighDPIIcons and switches these buttons from text
			// to image display.
			bCollapseAll.Image = HighDPIIcons.Collapse;
			bCollapseAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
			bRefresh.Image = HighDPIIcons.Refresh;
			bRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
			bUpdatePanel.Image = HighDPIIcons.UpdatePanel;
			bUpdatePanel.DisplayStyle = ToolStripItemDisplayStyle.Image;

			bSortSelectedNodes.Image = HighDPIIcons.SortAscending;
			bSortSelectedNodes.Text = "Selected Items";
			bSortSelectedNodes.ToolTipText = "Sort Selected Items";
			bSortSelectedNodes.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

			labelFilter.Image = HighDPIIcons.Filter;

			bBrowseRootPath.Image = HighDPIIcons.OpenFolder;
			bDataFilterBrowse.Image = HighDPIIcons.OpenFile;
			bDataFilterBrowse2.Image = HighDPIIcons.OpenFile;
			
			// Assigning the text fires tFilter_TextChanged, which writes the same value back to
			// the tree.
			tFilter.Text = folderTreeView1.FileFilter;
	
			cIcons.Items.Clear();
			// The items are the enum names in declaration order. cIcons_SelectedIndexChanged casts
			// the index straight back to FolderTreeViewIcons, so this relies on the enum values
			// running 0, 1, 2… in that order. Setting SelectedIndex here also fires that handler.
			cIcons.Items.AddRange( System.Enum.GetNames( typeof( FolderTreeViewIcons)));
			cIcons.SelectedIndex = (int)FolderTreeViewIcons.Small;

			// drop down browse
			rootPathBrowser = new DropDownFolderBrowser(bBrowseRootPath ,new DropDownFolderBrowserPathDelegate(BrowserRootPath));

			// The root browser lists directories only, with a parent entry; a clicked directory
			// becomes RootPath.
			rootPathBrowser.IncludeFiles = false;
			rootPathBrowser.IncludeParentDirectory = true;
			rootPathBrowser.DirectoryClicked += new DropDownFolderBrowserEventHandler(rootPathBrowser_DirectoryClicked);

			// Starts from RootPath through BrowserRootPath; a clicked file is stored through
			// SetDataFilter.
			dataFilterBrowser = new DropDownFolderBrowser(bDataFilterBrowse ,new DropDownFolderBrowserPathDelegate(BrowserRootPath));

			dataFilterBrowser.ShowFileExtensions = false;
			dataFilterBrowser.FileFilter = dataFilterDropDownBrowserFileFilter;
			dataFilterBrowser.FileClicked += new DropDownFolderBrowserEventHandler(dataFilterBrowser_FileClicked);
			
			// Starts from DataFilter2RootPath; a clicked file is stored through SetDataFilter2.
			dataFilterBrowser2 = new DropDownFolderBrowser(bDataFilterBrowse2 ,new DropDownFolderBrowserPathDelegate(BrowserDataFilter2RootPath));

			dataFilterBrowser2.ShowFileExtensions = false;
			dataFilterBrowser2.FileFilter = dataFilterDropDownBrowserFileFilter;
			dataFilterBrowser2.FileClicked += new DropDownFolderBrowserEventHandler(dataFilterBrowser2_FileClicked);
		}

		//---------------
		public void ColoredIcon(TreeNode node, int i, IconStatus s = IconStatus.None)
		{
			// Passes straight through to the tree.
			folderTreeView1.ColoredIcon(node, i, s);
		}

		//---------------
		private void rootPathBrowser_DirectoryClicked(Object sender, DropDownFolderBrowserEventArgs e)
		{
			// An empty path is ignored; the RootPath setter does the clearing and raises the
			// events.
			if ( !string.IsNullOrEmpty( e.Path))
			{
				RootPath = e.Path;
			}
		}
				
		//---------------
		private void dataFilterBrowser_FileClicked(Object sender, DropDownFolderBrowserEventArgs e)
		{
			// The clicked file is stored relative to the current RootPath, matching how
			// DataFilterFilePath resolves it.
			string s = PathTools.MakeRelativePath( RootPath, e.Path);
			
			SetDataFilter( s);
		}

		//---------------
		private void dataFilterBrowser2_FileClicked(Object sender, DropDownFolderBrowserEventArgs e)
		{
			// The path is made relative to DataFilter2RootPath, which may differ from RootPath.
			string s = PathTools.MakeRelativePath( DataFilter2RootPath, e.Path);

			SetDataFilter2( s);
		}

		//-----------
		private String BrowserRootPath()
		{
			// A method rather than a stored string, so each call reads the current RootPath.
			return RootPath;
		}

		//-----------
		private String BrowserDataFilter2RootPath()
		{
			// Each call reads the current value, including the fallback to RootPath.
			return DataFilter2RootPath;
		}

		//-----------
		private void folderTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Every selection change in the tree is reported as a value change of this control.
			OnValueChanged( EventArgs.Empty);
		}

		//-----------
		private void bBrowseRootPath_Click(object sender, EventArgs e)
		{
			// Runs only for the main part of the split button; the arrow part opens
			// rootPathBrowser.
			folderTreeView1.BrowseRootPath();
		}

		//-----------
		private void tFilter_TextChanged(object sender, EventArgs e)
		{
			// The box text becomes the tree's file filter as typed, with no validation.
			folderTreeView1.FileFilter = tFilter.Text;
		}

		//-----------
		private void cIcons_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Relies on the item order set up in Init.
			folderTreeView1.Icons = ( FolderTreeViewIcons) cIcons.SelectedIndex;
		}

		//-----------
		private void bDataFilterBrowse_Click(object sender, EventArgs e)
		{
			// Opens a file dialog seeded with the current text, the browse filter and RootPath. An
			// empty or null result leaves the filter as it was.
			string s = PathTools.BrowseFile( textBoxDataFilter.Text, dataFilterBrowseFileFilter, RootPath);

			SetDataFilter( s);
		}

		//-----------
		private void SetDataFilter(string s2)
		{
			// Acts only on a non-empty value that differs from the box. For example, with the box
			// showing "a.xml", choosing "a.xml" again changes nothing and leaves On unchecked if
			// the user had turned it off. A new value enables and checks On and raises
			// DataFilterChanged.
			string s1 = textBoxDataFilter.Text;
			
			if ( !string.IsNullOrEmpty( s2) && s2 != s1)
			{
				textBoxDataFilter.Text = s2;
				bDataFilterOn.Enabled = true;
				bDataFilterOn.Checked = true;

				OnDataFilterChanged( EventArgs.Empty);
			}
		}

		//-----------
		public event EventHandler DataFilterChanged;
		
		//-----------
		protected virtual void OnDataFilterChanged(EventArgs e)
		{
			// Handlers may be absent, so the null-conditional call skips raising the event when
			// none are attached.
			this.DataFilterChanged?.Invoke(this, e);
		}
		
		//-----------
		private void bDataFilterOn_Click(object sender, EventArgs e)
		{
			// Toggling through the property raises DataFilterChanged, and does nothing while the
			// button is disabled.
			DataFilterOn = !DataFilterOn;
		}

		//-----------
		private void bDataFilterBrowse2_Click(object sender, EventArgs e)
		{
			// Same as the first Browse button, but it uses the second filter's browse filter and
			// root.
			string s = PathTools.BrowseFile( textBoxDataFilter2.Text, dataFilter2BrowseFileFilter, DataFilter2RootPath);

			SetDataFilter2( s);
		}

		//-----------
		private void SetDataFilter2(string s2)
		{
			// Same rules as SetDataFilter, applied to the second box and its On button.
			string s1 = textBoxDataFilter2.Text;
			
			if ( !string.IsNullOrEmpty( s2) && s2 != s1)
			{
				textBoxDataFilter2.Text = s2;
				bDataFilterOn2.Enabled = true;
				bDataFilterOn2.Checked = true;

				OnDataFilter2Changed( EventArgs.Empty);
			}
		}
		
		//-----------
		public event EventHandler DataFilter2Changed;

		//-----------
		protected virtual void OnDataFilter2Changed(EventArgs e)
		{
			this.DataFilter2Changed?.Invoke(this, e);
		}

		//-----------
		private void bDataFilterOn2_Click(object sender, EventArgs e)
		{
			// Toggling through the property raises DataFilter2Changed, and does nothing while the
			// button is disabled.
			DataFilter2On = !DataFilter2On;
		}

		//-------------
		private void bCollapseAll_Click(object sender, EventArgs e)
		{
			folderTreeView1.CollapseAll();
		}

		//-----------
		private void folderTreeView1_FileMouseDoubleClick( object sender, PathEventArgs args)
		{
			// Re-raises the tree's double-click with this control as the sender and the same
			// PathEventArgs.
			OnFileMouseDoubleClick( args); 
		}

		//-----------
		public event PathEventHandler FileMouseDoubleClick; 

		protected virtual void OnFileMouseDoubleClick(PathEventArgs e)
		{
			this.FileMouseDoubleClick?.Invoke(this, e);
		}

		//-------------
		private void bRefresh_Click(object sender, EventArgs e)
		{
			// Toggling through the property updates both the tree and the button's checked state.
			AutoRefresh = !AutoRefresh;
		}

		//-------------
		private void bUpdatePanel_Click(object sender, EventArgs e)
		{
			// Toggling through the property also raises ValueChanged.
			AutoUpdatePanel = !AutoUpdatePanel;
		}
		
		//-------------
		private void bSortSelectedNodes_Click(object sender, EventArgs e)
		{
			// Toggling through the property updates both the tree and the button's checked state.
			SortSelectedNodes = !SortSelectedNodes;
		}
		
	}
}
