/*
 * A reusable WinForms editor shell with a New/Open/Save toolbar, a status strip and a content
 * panel; subclasses override NewItem, LoadItem, LoadTemplateItem and SaveItem to do the real work.
 * Every toolbar action, dropdown pick and shortcut follows the same order: show a status message,
 * commit pending edits, ask whether to save unsaved changes, run the virtual method with refresh
 * set, then record the path and clean state through SetFileInfo. filePath and changed together
 * drive FileInfo and the FileInfoChanged event, so a host can show the current file.
 * EditorStartCancelBW runs its Start work on a BackgroundWorker and reports progress and the
 * outcome through the inherited Status.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Sellania.GuiControls
{
    public class Editor : UserControl, IShortCuts
    {
        /// <summary>
        /// Shared by every instance and exposed through ShortCuts; ProcessShortCut handles these
        /// four combinations.
        /// </summary>
        private static readonly List<Keys> shortcuts = new List<Keys>() { Keys.N | Keys.Control, Keys.O | Keys.Control, Keys.S | Keys.Control, Keys.S | Keys.Shift | Keys.Control };

        private DropDownFolderBrowser configBrowser;
        private DropDownFolderBrowser configBrowserTemplates;

        /// <summary>
        /// While true, setting UnsavedChanges does not raise FileInfoChanged, so the Load and New
        /// paths report their result only once, through the SetFileInfo call that follows them.
        /// </summary>
        protected internal bool refresh = false;
        private bool changed = false;

        private string rootPath = "";
        private string rootPathTemplates = "";
        private string fileDescription = "Description";
        private string fileExtension = "*.*";
        private string labelNewLoadSave = "Item";

        /// <summary>
        /// Empty means the current item has no file yet; SaveItem() then falls through to the Save
        /// As dialog.
        /// </summary>
        private string filePath = "";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RootPath { get { return rootPath; } set { rootPath = value; SetRootPathToChildControls(value); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RootPathTemplates { get { return rootPathTemplates; } set { rootPathTemplates = value;
            if (string.IsNullOrEmpty(value)){
                bNewItem.Visible = true;
                bNewItem2.Visible = false;
            } else {
                bNewItem.Visible = false;
                bNewItem2.Visible = true;
            }
        } }        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileDescription { get { return fileDescription; } set { fileDescription = value; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileExtension { get { return fileExtension; } set { fileExtension = value; configBrowser.FileFilter = fileExtension; configBrowserTemplates.FileFilter = fileExtension; } }

        /// <summary>
        /// Example: description "Config" and extension "*.xml" give "Config files (*.xml)|*.xml|All
        /// files (*.*)|*.*", so the typed filter comes first and FilterIndex 1 selects it.
        /// </summary>
        private string fileFilter{get{ return fileDescription + " files (" + fileExtension + ")|" + fileExtension + "|All files (*.*)|*.*";}}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool NewLoadSaveEnabled { 
            // Reads only bNewItem, while the setter writes all five buttons, so the value matches
            // as long as nothing else changes them one by one.
            get { return bNewItem.Enabled; } 
            set { bNewItem.Enabled = value; bNewItem2.Enabled = value; bLoadItem.Enabled = value; bSaveItem.Enabled = value; bSaveItemAs.Enabled = value; } 
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NewLoadSaveLabel { 
            get { return labelNewLoadSave; } 
            // Example: "Config" yields "New Config", "Open Config", "Save Config" and "Save Config
            // As ..".
            set { labelNewLoadSave = value; bNewItem.Text = "New " + value; bNewItem2.Text = "New " + value; bLoadItem.Text = "Open " + value; bSaveItem.Text = "Save " + value; bSaveItemAs.Text = "Save " + value + " As .."; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UnsavedChanges
        {
            get { return changed; }
            // The event fires only on a real change, and not while refresh is set.
            set { if (changed != value){ changed = value; if (!refresh) OnFileInfoChanged(new EventArgs());  } }
        }

        public string FilePath
        {
            get { return filePath; }
        }

        public string FileInfo
        {
            get { 
                // Shows the path relative to RootPath; when that comes back empty, the description
                // is shown instead, and "*" marks unsaved changes, e.g. "sub/a.xml*".
                string relFile = PathTools.MakeRelativePath(RootPath, filePath);
                if (string.IsNullOrEmpty(relFile)) relFile = fileDescription;
                return relFile + (changed ? "*" : ""); 
            }
        }

        public event EventHandler FileInfoChanged;
        protected virtual void OnFileInfoChanged(EventArgs e)
        {
            EventHandler handler = FileInfoChanged;
            if (handler != null) handler(this, e);
        }        


        public Editor()
        {
            InitializeComponent();
            Init();
        }

        private void Init() { 
            bNewItem.Image=HighDPIIcons.New;
            bNewItem.Visible=true;
            bNewItem2.Image = HighDPIIcons.New;
            bNewItem2.Visible = false;
            bLoadItem.Image=HighDPIIcons.Open;
            bSaveItem.Image=HighDPIIcons.Save;

            // The getter delegate returns RootPath whenever it is invoked, so later changes to
            // RootPath still reach the browser.
            configBrowser = new DropDownFolderBrowser(bLoadItem, GetRootPath);
            configBrowser.ShowFileExtensions = false;
            configBrowser.FileFilter = fileExtension;
            configBrowser.FileClicked += configBrowser_FileClicked;

            configBrowserTemplates = new DropDownFolderBrowser(bNewItem2, GetRootPathTemplates);
            configBrowserTemplates.ShowFileExtensions = false;
            configBrowserTemplates.FileFilter = fileExtension;
            configBrowserTemplates.FileClicked += configBrowserTemplates_FileClicked;
            Status();
        }

        private void configBrowser_FileClicked(object sender, DropDownFolderBrowserEventArgs e)
        {
            Status("Loading " + fileDescription.ToLower() + " ...");
            // Moving focus to this control and validating it makes the child editor commit its
            // pending input before changed is checked and the save prompt is shown.
            this.Focus(); this.Validate();
            // SaveChangesDialog returning true means the user cancelled, so the current item is
            // kept.
            if (!SaveChangesDialog())
            {
                refresh = true;
                LoadItem(e.Path);
                refresh = false;
                SetFileInfo(e.Path, false);
            }
            Status();
        }

        private void configBrowserTemplates_FileClicked(object sender, DropDownFolderBrowserEventArgs e)
        {
            Status("Loading " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();
            if (!SaveChangesDialog())
            {
                refresh = true;
                LoadTemplateItem(e.Path); 
                refresh = false;
                // The template's contents are loaded, but no path is recorded, so the item is
                // untitled and the next Save asks for a file name.
                SetFileInfo("", false);
            }
            Status();
        }

        private string GetRootPath() { return RootPath; }
        private string GetRootPathTemplates() { return RootPathTemplates; }

        public void Status() { Status(null); }
        public void Status(string s) { Status(s, 0); }
        public void Status(string s, int p)
        {
            // A percentage of 0 hides the progress bar; any other value shows it with that value.
            toolStripProgressBar1.Visible = (p != 0);
            if (p != 0) toolStripProgressBar1.Value = p;
            toolStripStatusLabel1.Text = string.IsNullOrEmpty(s) ? "Ready" : s;
            // Repaints at once, so the text appears even while the UI thread stays busy with the
            // load or save that follows.
            statusStrip1.Refresh();
        }

        /// <summary>
        /// Acts only when the path or the changed flag differs from the arguments; it then stores
        /// the path, sets changed to false and raises FileInfoChanged. Example: path "a.xml" with
        /// changed true, then SetFileInfo("a.xml", false) clears the flag and raises the event
        /// once; a second identical call does nothing.
        /// </summary>
        protected void SetFileInfo(string fp, bool c)
        {
            if (filePath != fp || changed != c)
            {
                filePath = fp;
                changed = false;
                OnFileInfoChanged(new EventArgs());
            }
        }


        public virtual void SetRootPathToChildControls(string path)
        {
        }

        public virtual void NewItem()
        {
        }

        public virtual void LoadItem(string fp)
        {
        }

        /// <summary>
        /// By default a template is loaded like any other file; LoadItemTemplate's caller then
        /// drops its path.
        /// </summary>
        public virtual void LoadTemplateItem(string fp)
        {
            LoadItem(fp);
        }

        public virtual void SaveItem(string fp)
        {
        }

        public bool SaveChangesDialog()
        {
            string relFile = PathTools.MakeRelativePath(RootPath, filePath);
            if (string.IsNullOrEmpty(relFile)) relFile = "Untitled";
            // Passes the relative name, or "Untitled", together with the current changed flag, and
            // hands over SaveItem so the prompt can store the item before the caller continues.
            return PathTools.SaveChangesDialog(fileDescription, relFile, changed, SaveItem);
        }

        public bool NewItemWithSaveChangesDialog()
        {
            Status("New " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();
            bool cancel = SaveChangesDialog();
            if (!cancel)
            {
                // The path is cleared before NewItem runs, so the new item never inherits the
                // previous file name; the second SetFileInfo clears any changed flag NewItem set
                // while events were suppressed.
                SetFileInfo("", false);
                refresh = true;
                NewItem();
                refresh = false;
                SetFileInfo(filePath, false);                
            }
            Status();
            return cancel;
        }

        /// <summary>
        /// Same steps as NewItemWithSaveChangesDialog but without the prompt, so unsaved changes
        /// are dropped.
        /// </summary>
        public void NewItemWithoutSaveChangesDialog()
        {
            Status("New " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();
            SetFileInfo("", false);
            refresh = true;
            NewItem();
            refresh = false;
            SetFileInfo(filePath, false);
            Status();
        }

        public bool LoadItemWithSaveChangesDialog(string fp)
        {
            Status("Loading " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();
            bool cancel = SaveChangesDialog();
            if (!cancel)
            {
                refresh = true;
                LoadItem(fp);
                refresh = false;
                SetFileInfo(fp, false);
            }
            Status();
            return cancel;
        }


        private void bNewItem_Click(object sender, EventArgs e)
        {
            Status("New " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();            
            if (!SaveChangesDialog())
            {
                SetFileInfo("", false);
                refresh = true;
                NewItem();
                refresh = false;
                SetFileInfo(filePath,false);
            }
            Status();
        }

        private void bLoadItem_Click(object sender, EventArgs e)
        {
            Status("Loading " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();
            if (!SaveChangesDialog())
            {
                // The dialog opens in RootPath, and RestoreDirectory puts the process working
                // directory back after it closes.
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.InitialDirectory = RootPath;
                ofd.Filter = fileFilter;
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    refresh = true;
                    LoadItem(ofd.FileName);
                    refresh = false;
                    SetFileInfo(ofd.FileName,false);
                }
            }
            Status();
        }

        private void bSaveItem_Click(object sender, EventArgs e)
        {
            Status("Saving " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();
            SaveItem();
            Status();
        }

        private void bSaveItemAs_Click(object sender, EventArgs e)
        {
            Status("Saving " + fileDescription.ToLower() + " ...");
            this.Focus(); this.Validate();
            SaveItemDialog();
            Status();
        }

        /// <summary>
        /// Returns true only when it had to ask for a file name and the user cancelled; with a
        /// known path it saves in place and returns false.
        /// </summary>
        private bool SaveItem()
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return SaveItemDialog();
            }
            else
            {
               SaveItem(filePath);
               SetFileInfo(filePath, false);
               return false;
            }
        }

        private bool SaveItemDialog()
        {

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = RootPath;
            sfd.Filter = fileFilter;
            sfd.FilterIndex = 1;
            // Example: "*.xml" becomes "xml"; the catch-all "*.*" gives no default extension.
            sfd.DefaultExt = fileExtension == "*.*" ? "" : fileExtension.Replace("*.", ""); ;
            sfd.RestoreDirectory = true;
            sfd.OverwritePrompt = true;
            // When a file is already known, its folder and name replace RootPath as the starting
            // point.
            if (!string.IsNullOrEmpty(filePath))
            {
                FileInfo fi = new FileInfo(filePath);
                sfd.InitialDirectory = fi.DirectoryName;
                sfd.FileName = fi.Name;
            }

            bool ok = (sfd.ShowDialog() == DialogResult.OK);
            if (ok){
               SaveItem(sfd.FileName);
               SetFileInfo(sfd.FileName, false);
            }
            // Inverted so that true means cancelled, matching SaveChangesDialog.
            return !ok;
        }

        #region Shortcuts

        public List<Keys> ShortCuts { get { return shortcuts; } }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Routes every command key through ProcessShortCut, which is public so a host can also
            // forward keys to it.
            return ProcessShortCut(ref msg, keyData);
        }

        public bool ProcessShortCut(ref Message msg, Keys keyData)
        {
            switch (keyData)
             {
                case Keys.Control | Keys.N:
                    // Goes to whichever New button is visible; PerformButtonClick on the split
                    // button fires its ButtonClick, i.e. a plain New, not the template dropdown.
                    if (bNewItem.Visible)
                        bNewItem.PerformClick();
                    else
                        bNewItem2.PerformButtonClick();
                    return true;
                 case Keys.Control | Keys.O:
                     // Fires ButtonClick, which opens the file dialog rather than the folder
                     // dropdown.
                     bLoadItem.PerformButtonClick();
                     return true;
                 case Keys.Control | Keys.S:
                     bSaveItem.PerformButtonClick();
                     return true;
                 case Keys.Control | Keys.Shift | Keys.S:
                     bSaveItemAs.PerformClick();
                     return true;
                 // Returning false leaves these keys unhandled here and skips the base class, so
                 // normal key processing continues.
                 case Keys.Control | Keys.R: case Keys.Control | Keys.T:
                     return false;
            }

            // If we got this far, the key wasn't a shortcut key for this class, so pass it to the base class.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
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

		/// <summary>
		/// Designer layout: toolbar at the top, status strip at the bottom and panel1 filling the
		/// space between them; "Save As" lives in the Save button's dropdown, not on the toolbar.
		/// </summary>
		private void InitializeComponent()
		{
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new Sellania.GuiControls.MyToolStrip();
            this.bNewItem = new System.Windows.Forms.ToolStripButton();
            this.bNewItem2 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bLoadItem = new System.Windows.Forms.ToolStripSplitButton();
            this.bSaveItem = new System.Windows.Forms.ToolStripSplitButton();
            this.bSaveItemAs = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();

            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1, this.toolStripStatusLabel2, this.toolStripProgressBar1 });
            this.statusStrip1.Location = new System.Drawing.Point(0, 458);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(640, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";

            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);

            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(625, 17);
            this.toolStripStatusLabel2.Spring = true;

            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Visible = false;

            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(640, 433);
            this.panel1.TabIndex = 1;

            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.bNewItem, this.bNewItem2, this.toolStripSeparator1, this.bLoadItem, this.bSaveItem });
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(640, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";

            this.bNewItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bNewItem.Name = "bNewItem";
            this.bNewItem.Size = new System.Drawing.Size(62, 22);
            this.bNewItem.Text = "New Item";
            this.bNewItem.Click += new System.EventHandler(this.bNewItem_Click);

            this.bNewItem2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bNewItem2.Name = "bNewItem2";
            this.bNewItem2.Size = new System.Drawing.Size(74, 22);
            this.bNewItem2.Text = "New Item";
            this.bNewItem2.ToolTipText = "New Item";
            this.bNewItem2.ButtonClick += new System.EventHandler(this.bNewItem_Click);

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);

            this.bLoadItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bLoadItem.Name = "bLoadItem";
            this.bLoadItem.Size = new System.Drawing.Size(76, 22);
            this.bLoadItem.Text = "Load Item";
            this.bLoadItem.ButtonClick += new System.EventHandler(this.bLoadItem_Click);

            this.bSaveItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.bSaveItemAs });
            this.bSaveItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSaveItem.Name = "bSaveItem";
            this.bSaveItem.Size = new System.Drawing.Size(74, 22);
            this.bSaveItem.Text = "Save Item";
            this.bSaveItem.ButtonClick += new System.EventHandler(this.bSaveItem_Click);

            this.bSaveItemAs.Name = "bSaveItemAs";
            this.bSaveItemAs.Size = new System.Drawing.Size(165, 22);
            this.bSaveItemAs.Text = "Save Config As ...";
            this.bSaveItemAs.Click += new System.EventHandler(this.bSaveItemAs_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "Editor";
            this.Size = new System.Drawing.Size(640, 480);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Protected so subclasses can add their own toolbar items and put their editing controls
        /// into panel1.
        /// </summary>
        protected MyToolStrip toolStrip1;
        protected ToolStripButton bNewItem;
        private ToolStripSeparator toolStripSeparator1;
        protected ToolStripSplitButton bLoadItem;
        protected ToolStripSplitButton bSaveItem;
        protected ToolStripMenuItem bSaveItemAs;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private IContainer components;
        private ToolStripProgressBar toolStripProgressBar1;
        protected Panel panel1;
        protected ToolStripSplitButton bNewItem2;
    }

    public class EditorStartCancelBW : EditorStartCancel
    {
        public EditorStartCancelBW()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sealed, so subclasses prepare in BackgroundWorkerInit and work in
        /// BackgroundWorkerDoWork; RunWorkerAsync throws InvalidOperationException if the worker is
        /// still busy.
        /// </summary>
        public sealed override void Start()
        {
            BackgroundWorkerInit();
            backgroundWorker1.RunWorkerAsync();
        }

        public sealed override void Cancel()
        {
            // CancelAsync only sets CancellationPending; DoWork has to check it and set e.Cancel
            // for the completion handler to report "Canceled!".
            backgroundWorker1.CancelAsync();
        }

        public virtual void BackgroundWorkerInit()
        {
        }

        /// <summary>
        /// Runs on the worker thread, so an override must not touch controls directly and should
        /// report progress through worker.ReportProgress.
        /// </summary>
        public virtual void BackgroundWorkerDoWork(BackgroundWorker worker, DoWorkEventArgs e)
        {
        }

        public virtual void BackgroundWorkerProgressChanged(BackgroundWorker worker, ProgressChangedEventArgs e)
        {
            // A string UserState becomes the status text, and the percentage drives the progress
            // bar; 0 hides it.
            Status(e.UserState as string, e.ProgressPercentage);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorkerDoWork(sender as BackgroundWorker, e); 
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BackgroundWorkerProgressChanged(sender as BackgroundWorker, e); 
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation is checked first, then an exception thrown from DoWork, otherwise the
            // run counts as successful.
            if (e.Cancelled)
            {
                Status("Canceled!");
            }
            else if (e.Error != null)
            {
                Status("Error: " + e.Error.Message); 
                Console.WriteLine(e.Error.ToString());
                // The caption is built from StartStatusDescription and the lowercased
                // FileDescription, e.g. "<StartStatusDescription> config ...".
                MessageBox.Show(this, e.Error.Message, StartStatusDescription + " " + FileDescription.ToLower() + " ...", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                Status("Done!");
            }
            // Blocks the UI thread for half a second so the final status stays visible before it
            // resets to "Ready".
            System.Threading.Thread.Sleep(500);            
            // Calls the inherited implementation directly, since this class's own override is
            // empty.
            base.AfterStartOrCancel();
            Status();
        }

        /// <summary>
        /// Emptied so that virtual calls do nothing; the inherited behaviour runs only when the
        /// worker finishes.
        /// </summary>
        protected internal override void AfterStartOrCancel()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // EditorStartCancelBW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "EditorStartCancelBW";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }

}
