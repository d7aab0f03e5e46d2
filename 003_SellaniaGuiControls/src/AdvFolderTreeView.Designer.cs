using System.Windows.Forms;

namespace Sellania.GuiControls
{
	partial class AdvFolderTreeView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvFolderTreeView));
            this.toolStrip1 = new Sellania.GuiControls.MyToolStrip();
            this.bBrowseRootPath = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bRefresh = new System.Windows.Forms.ToolStripButton();
            this.bUpdatePanel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.bSortSelectedNodes = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.labelFilter = new System.Windows.Forms.ToolStripLabel();
            this.tFilter = new Sellania.GuiControls.ToolStripSpringTextBox();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.labelIcons = new System.Windows.Forms.ToolStripLabel();
            this.cIcons = new System.Windows.Forms.ToolStripComboBox();
            this.folderTreeView1 = new Sellania.GuiControls.FolderTreeView();
            this.toolStrip2 = new Sellania.GuiControls.MyToolStrip();
            this.labelDataFilter = new System.Windows.Forms.ToolStripLabel();
            this.textBoxDataFilter = new Sellania.GuiControls.ToolStripSpringTextBox();
            this.bDataFilterBrowse = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.bDataFilterOn = new System.Windows.Forms.ToolStripButton();
            this.toolStrip3 = new Sellania.GuiControls.MyToolStrip();
            this.labelDataFilter2 = new System.Windows.Forms.ToolStripLabel();
            this.textBoxDataFilter2 = new Sellania.GuiControls.ToolStripSpringTextBox();
            this.bDataFilterBrowse2 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.bDataFilterOn2 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bBrowseRootPath,
            this.toolStripSeparator1,
            this.bCollapseAll,
            this.toolStripSeparator2,
            this.bRefresh,
            this.bUpdatePanel,
            this.toolStripSeparator4,
            this.bSortSelectedNodes,
            this.toolStripSeparator6,
            this.labelFilter,
            this.tFilter,
            this.toolStripSeparator7,
            this.labelIcons,
            this.cIcons});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(320, 27);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.TextChanged += new System.EventHandler(this.tFilter_TextChanged);
            // 
            // bBrowseRootPath
            // 
            this.bBrowseRootPath.Image = ((System.Drawing.Image)(resources.GetObject("bBrowseRootPath.Image")));
            this.bBrowseRootPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bBrowseRootPath.Name = "bBrowseRootPath";
            this.bBrowseRootPath.Size = new System.Drawing.Size(77, 24);
            this.bBrowseRootPath.Text = "Browse";
            this.bBrowseRootPath.ButtonClick += new System.EventHandler(this.bBrowseRootPath_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // bCollapseAll
            // 
            this.bCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCollapseAll.Name = "bCollapseAll";
            this.bCollapseAll.Size = new System.Drawing.Size(23, 24);
            this.bCollapseAll.Text = "-";
            this.bCollapseAll.ToolTipText = "Collapse All";
            this.bCollapseAll.Click += new System.EventHandler(this.bCollapseAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // bRefresh
            // 
            this.bRefresh.Checked = true;
            this.bRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(50, 24);
            this.bRefresh.Text = "Refresh";
            this.bRefresh.ToolTipText = "Auto Refresh";
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // bUpdatePanel
            // 
            this.bUpdatePanel.Checked = true;
            this.bUpdatePanel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bUpdatePanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bUpdatePanel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bUpdatePanel.Name = "bUpdatePanel";
            this.bUpdatePanel.Size = new System.Drawing.Size(81, 24);
            this.bUpdatePanel.Text = "Update Panel";
            this.bUpdatePanel.ToolTipText = "Auto Update Panel";
            this.bUpdatePanel.Click += new System.EventHandler(this.bUpdatePanel_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // bSortSelectedNodes
            // 
            this.bSortSelectedNodes.Checked = true;
            this.bSortSelectedNodes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bSortSelectedNodes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bSortSelectedNodes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSortSelectedNodes.Name = "bSortSelectedNodes";
            this.bSortSelectedNodes.Size = new System.Drawing.Size(32, 24);
            this.bSortSelectedNodes.Text = "Sort";
            this.bSortSelectedNodes.ToolTipText = "Sort Selected Nodes";
            this.bSortSelectedNodes.Click += new System.EventHandler(this.bSortSelectedNodes_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 27);
            // 
            // labelFilter
            // 
            this.labelFilter.Image = ((System.Drawing.Image)(resources.GetObject("labelFilter.Image")));
            this.labelFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Size = new System.Drawing.Size(52, 16);
            this.labelFilter.Text = "Filter:";
            // 
            // tFilter
            // 
            this.tFilter.Name = "tFilter";
            this.tFilter.Size = new System.Drawing.Size(64, 22);
            this.tFilter.TextChanged += new System.EventHandler(this.tFilter_TextChanged);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 27);
            // 
            // labelIcons
            // 
            this.labelIcons.Name = "labelIcons";
            this.labelIcons.Size = new System.Drawing.Size(38, 15);
            this.labelIcons.Text = "Icons:";
            // 
            // cIcons
            // 
            this.cIcons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cIcons.Name = "cIcons";
            this.cIcons.Size = new System.Drawing.Size(75, 23);
            this.cIcons.SelectedIndexChanged += new System.EventHandler(this.cIcons_SelectedIndexChanged);
            // 
            // folderTreeView1
            // 
            this.folderTreeView1.AutoRefresh = true;
            this.folderTreeView1.ColoredDirNodes = false;
            this.folderTreeView1.ColoredFileNodes = false;
            this.folderTreeView1.ColoredFileSubItemNodes = false;
            this.folderTreeView1.ColoredFileWithSubItemsNodes = false;
            this.folderTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderTreeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.folderTreeView1.ExpandRootPath = false;
            this.folderTreeView1.FileFilter = "*.*";
            this.folderTreeView1.FileSubItemsSettings = new Sellania.GuiControls.FolderTreeViewFileSubItemsSettings[0];
            this.folderTreeView1.HideSelection = false;
            this.folderTreeView1.Icons = Sellania.GuiControls.FolderTreeViewIcons.Small;
            this.folderTreeView1.ImageIndex = 0;
            this.folderTreeView1.Location = new System.Drawing.Point(0, 77);
            this.folderTreeView1.Name = "folderTreeView1";
            this.folderTreeView1.SelectedImageIndex = 0;
            this.folderTreeView1.ShowFiles = true;
            this.folderTreeView1.Size = new System.Drawing.Size(320, 403);
            this.folderTreeView1.Sorted = true;
            this.folderTreeView1.TabIndex = 2;
            this.folderTreeView1.FileMouseDoubleClick += new Sellania.GuiControls.PathEventHandler(this.folderTreeView1_FileMouseDoubleClick);
            this.folderTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.folderTreeView1_AfterSelect);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelDataFilter,
            this.textBoxDataFilter,
            this.bDataFilterBrowse,
            this.toolStripSeparator3,
            this.bDataFilterOn});
            this.toolStrip2.Location = new System.Drawing.Point(0, 27);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(320, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // labelDataFilter
            // 
            this.labelDataFilter.Name = "labelDataFilter";
            this.labelDataFilter.Size = new System.Drawing.Size(63, 22);
            this.labelDataFilter.Text = "Data Filter:";
            // 
            // textBoxDataFilter
            // 
            this.textBoxDataFilter.Enabled = false;
            this.textBoxDataFilter.Name = "textBoxDataFilter";
            this.textBoxDataFilter.Size = new System.Drawing.Size(135, 25);
            // 
            // bDataFilterBrowse
            // 
            this.bDataFilterBrowse.Image = ((System.Drawing.Image)(resources.GetObject("bDataFilterBrowse.Image")));
            this.bDataFilterBrowse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bDataFilterBrowse.Name = "bDataFilterBrowse";
            this.bDataFilterBrowse.Size = new System.Drawing.Size(77, 22);
            this.bDataFilterBrowse.Text = "Browse";
            this.bDataFilterBrowse.ButtonClick += new System.EventHandler(this.bDataFilterBrowse_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // bDataFilterOn
            // 
            this.bDataFilterOn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bDataFilterOn.Enabled = false;
            this.bDataFilterOn.Image = ((System.Drawing.Image)(resources.GetObject("bDataFilterOn.Image")));
            this.bDataFilterOn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bDataFilterOn.Name = "bDataFilterOn";
            this.bDataFilterOn.Size = new System.Drawing.Size(27, 22);
            this.bDataFilterOn.Text = "On";
            this.bDataFilterOn.Click += new System.EventHandler(this.bDataFilterOn_Click);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelDataFilter2,
            this.textBoxDataFilter2,
            this.bDataFilterBrowse2,
            this.toolStripSeparator5,
            this.bDataFilterOn2});
            this.toolStrip3.Location = new System.Drawing.Point(0, 52);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(320, 25);
            this.toolStrip3.TabIndex = 4;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // labelDataFilter2
            // 
            this.labelDataFilter2.Name = "labelDataFilter2";
            this.labelDataFilter2.Size = new System.Drawing.Size(72, 22);
            this.labelDataFilter2.Text = "Data Filter 2:";
            // 
            // textBoxDataFilter2
            // 
            this.textBoxDataFilter2.Enabled = false;
            this.textBoxDataFilter2.Name = "textBoxDataFilter2";
            this.textBoxDataFilter2.Size = new System.Drawing.Size(126, 25);
            // 
            // bDataFilterBrowse2
            // 
            this.bDataFilterBrowse2.Image = ((System.Drawing.Image)(resources.GetObject("bDataFilterBrowse2.Image")));
            this.bDataFilterBrowse2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bDataFilterBrowse2.Name = "bDataFilterBrowse2";
            this.bDataFilterBrowse2.Size = new System.Drawing.Size(77, 22);
            this.bDataFilterBrowse2.Text = "Browse";
            this.bDataFilterBrowse2.ButtonClick += new System.EventHandler(this.bDataFilterBrowse2_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // bDataFilterOn2
            // 
            this.bDataFilterOn2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bDataFilterOn2.Enabled = false;
            this.bDataFilterOn2.Image = ((System.Drawing.Image)(resources.GetObject("bDataFilterOn2.Image")));
            this.bDataFilterOn2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bDataFilterOn2.Name = "bDataFilterOn2";
            this.bDataFilterOn2.Size = new System.Drawing.Size(27, 22);
            this.bDataFilterOn2.Text = "On";
            this.bDataFilterOn2.Click += new System.EventHandler(this.bDataFilterOn2_Click);
            // 
            // AdvFolderTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.folderTreeView1);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Name = "AdvFolderTreeView";
            this.Size = new System.Drawing.Size(320, 480);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private MyToolStrip toolStrip1;
		private ToolStripSeparator toolStripSeparator1;
		private FolderTreeView folderTreeView1;
		private ToolStripLabel labelIcons;
		private ToolStripComboBox cIcons;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripLabel labelFilter;
		private MyToolStrip toolStrip2;
		private ToolStripLabel labelDataFilter;
		private ToolStripSpringTextBox textBoxDataFilter;
		private ToolStripButton bDataFilterOn;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripSplitButton bDataFilterBrowse;
		private ToolStripSplitButton bBrowseRootPath;
		private ToolStripSpringTextBox tFilter;
		private ToolStripButton bCollapseAll;
		private ToolStripSeparator toolStripSeparator4;
		private MyToolStrip toolStrip3;
		private ToolStripLabel labelDataFilter2;
		private ToolStripSpringTextBox textBoxDataFilter2;
		private ToolStripSplitButton bDataFilterBrowse2;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton bDataFilterOn2;
		private ToolStripButton bSortSelectedNodes;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton bRefresh;
		private ToolStripButton bUpdatePanel;
		private ToolStripSeparator toolStripSeparator7;
	}
}
