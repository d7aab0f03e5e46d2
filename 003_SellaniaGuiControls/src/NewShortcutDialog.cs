/*
 * A Windows Forms dialog that creates a .lnk shortcut inside RootPath pointing at a chosen file or
 * folder. The target path can come from typing, the two browse dialogs or a drag-drop. Each target
 * change proposes a shortcut name, and each name change re-checks NewShortcutPath to enable or
 * disable OK. Clicking OK writes the shortcut through the WSH COM object. The caller must set
 * RootPath before showing the dialog, or OK stays disabled.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IWshRuntimeLibrary;

namespace Sellania.GuiControls
{
  public class NewShortcutDialog : MyForm
  {
    private System.ComponentModel.IContainer components;
    private TextBox textBoxShortcutName;
    private Button buttonCancel;
    private Button buttonOK;
    private Label labelShortcutName;
    private TextBox textBoxTargetPath;
    private Label labelTargetPath;
    private Button buttonBrowseForFiles;
    private Button buttonBrowseForFolders;

    public NewShortcutDialog()
    {
      InitializeComponent();
      Icon = Properties.Resources.Shortcut1;
    }

    private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
    {
    }

    /// <summary>
    /// The folder that receives the new shortcut. It must name an existing directory before
    /// NewShortcutPath can return a value.
    /// </summary>
    public string RootPath { get; set; }

    public string NewShortcutPath
    {
      get
      {
        // Null unless RootPath exists, the name is non-empty and valid in a file name, and no such
        // .lnk exists yet. For example, RootPath "C:\Links" and name "Docs" give "C:\Links\Docs.lnk".
        return !string.IsNullOrEmpty(RootPath) && Directory.Exists(RootPath) &&
               !string.IsNullOrEmpty(textBoxShortcutName.Text) &&
               ShortcutName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && !File.Exists(
          RootPath + Path.DirectorySeparatorChar + ShortcutName + ".lnk")
          ? RootPath + Path.DirectorySeparatorChar + ShortcutName + ".lnk"
          : null;
      }
    }

    public string ShortcutName
    {
      get { return textBoxShortcutName.Text; }
      set { textBoxShortcutName.Text = value; }
    }

    public string TargetPath
    {
      get { return textBoxTargetPath.Text; }
      set { textBoxTargetPath.Text = value; }
    }

    /// <summary>
    /// Proposes a shortcut name from the target path. Setting ShortcutName raises the name box's
    /// TextChanged, which re-evaluates OK. A file keeps its full name ("a.txt"), but a .lnk file
    /// loses its extension ("Docs.lnk" gives "Docs"). A path that does not exist clears the name,
    /// which disables OK.
    /// </summary>
    private void textBoxTargetPath_TextChanged(object sender, EventArgs e)
    {
      if (File.Exists(TargetPath))
      {
        FileInfo fileInfo = new FileInfo(TargetPath);
        if (fileInfo.Extension.EndsWith(".lnk", StringComparison.InvariantCultureIgnoreCase))
        {
          ShortcutName = fileInfo.Name.Remove(fileInfo.Name.Length - fileInfo.Extension.Length);
        }
        else
        {
          ShortcutName = fileInfo.Name;
        }
      }
      else if (Directory.Exists(TargetPath))
      {
        DirectoryInfo directoryInfo = new DirectoryInfo(TargetPath);
        // A drive root such as "C:\" has no parent, and its name ends in ":\".
        if (directoryInfo.Parent == null && directoryInfo.Name.EndsWith(@":\"))
        {
          DriveInfo driveInfo = new DriveInfo(directoryInfo.Name);
          // A labelled fixed drive "System" gives "System (C)". An unlabelled or non-fixed drive
          // uses its type instead, for example "Removable (E)".
          if (string.IsNullOrEmpty(driveInfo.VolumeLabel) || driveInfo.DriveType != DriveType.Fixed)
          {
            ShortcutName = driveInfo.DriveType + " (" + driveInfo.Name.Substring(0, 1).ToUpper() + ")";
          }
          else
          {
            ShortcutName = driveInfo.VolumeLabel + " (" + driveInfo.Name.Substring(0, 1).ToUpper() + ")";
          }
        }
        else
        {
          ShortcutName = directoryInfo.Name;
        }
      }
      else
      {
        ShortcutName = "";
      }
    }

    private void textBoxShortcutName_TextChanged(object sender, EventArgs e)
    {
      buttonOK.Enabled = NewShortcutPath != null;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      var wshShell = new WshShellClass();

      // NewShortcutPath is evaluated again here. Because buttonOK has DialogResult OK, the form
      // closes after this handler returns.
      IWshShortcut shortcut = (IWshShortcut) wshShell.CreateShortcut(NewShortcutPath);
      shortcut.TargetPath = TargetPath;
      shortcut.Save();
    }

    private void buttonBrowseForFiles_Click(object sender, EventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.Title = "Browse for Files";
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        TargetPath = openFileDialog.FileName;
    }

    private void buttonBrowseForFolders_Click(object sender, EventArgs e)
    {
      FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
      folderBrowserDialog.ShowNewFolderButton = false;
      if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        TargetPath = folderBrowserDialog.SelectedPath;
    }

    private void textBoxTargetPath_DragEnter(object sender, DragEventArgs e)
    {
      // The Link effect is set only for file drops. Any other data keeps the default effect, so
      // the drop is refused.
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
        e.Effect = DragDropEffects.Link;
    }

    private void textBoxTargetPath_DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        // Only the first of several dropped paths is used.
        Array data = (Array) e.Data.GetData(DataFormats.FileDrop);
        if (data.Length > 0)
          TargetPath = ((string[]) data)[0];
      }
    }

    #region Generated Code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. OK starts disabled. OK and Cancel are the Accept and Cancel buttons, so
    /// Enter and Escape trigger them.
    /// </summary>
    private void InitializeComponent()
    {
    this.textBoxShortcutName = new System.Windows.Forms.TextBox();
    this.buttonCancel = new System.Windows.Forms.Button();
    this.buttonOK = new System.Windows.Forms.Button();
    this.labelShortcutName = new System.Windows.Forms.Label();
    this.textBoxTargetPath = new System.Windows.Forms.TextBox();
    this.labelTargetPath = new System.Windows.Forms.Label();
    this.buttonBrowseForFiles = new System.Windows.Forms.Button();
    this.buttonBrowseForFolders = new System.Windows.Forms.Button();
    this.SuspendLayout();
    // 
    // textBoxShortcutName
    // 
    this.textBoxShortcutName.Location = new System.Drawing.Point(8, 112);
    this.textBoxShortcutName.Name = "textBoxShortcutName";
    this.textBoxShortcutName.Size = new System.Drawing.Size(560, 20);
    this.textBoxShortcutName.TabIndex = 3;
    this.textBoxShortcutName.TextChanged += new System.EventHandler(this.textBoxShortcutName_TextChanged);
    this.textBoxShortcutName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxName_KeyPress);
    // 
    // buttonCancel
    // 
    this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.buttonCancel.Location = new System.Drawing.Point(488, 160);
    this.buttonCancel.Name = "buttonCancel";
    this.buttonCancel.Size = new System.Drawing.Size(75, 23);
    this.buttonCancel.TabIndex = 7;
    this.buttonCancel.Text = "Cancel";
    this.buttonCancel.UseVisualStyleBackColor = true;
    // 
    // buttonOK
    // 
    this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
    this.buttonOK.Enabled = false;
    this.buttonOK.Location = new System.Drawing.Point(400, 160);
    this.buttonOK.Name = "buttonOK";
    this.buttonOK.Size = new System.Drawing.Size(75, 23);
    this.buttonOK.TabIndex = 6;
    this.buttonOK.Text = "OK";
    this.buttonOK.UseVisualStyleBackColor = true;
    this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
    // 
    // labelShortcutName
    // 
    this.labelShortcutName.AutoSize = true;
    this.labelShortcutName.Location = new System.Drawing.Point(8, 96);
    this.labelShortcutName.Name = "labelShortcutName";
    this.labelShortcutName.Size = new System.Drawing.Size(78, 13);
    this.labelShortcutName.TabIndex = 2;
    this.labelShortcutName.Text = "Shortcut Name";
    // 
    // textBoxTargetPath
    // 
    this.textBoxTargetPath.AllowDrop = true;
    this.textBoxTargetPath.Location = new System.Drawing.Point(8, 24);
    this.textBoxTargetPath.Multiline = true;
    this.textBoxTargetPath.Name = "textBoxTargetPath";
    this.textBoxTargetPath.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
    this.textBoxTargetPath.Size = new System.Drawing.Size(560, 64);
    this.textBoxTargetPath.TabIndex = 1;
    this.textBoxTargetPath.TextChanged += new System.EventHandler(this.textBoxTargetPath_TextChanged);
    this.textBoxTargetPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxTargetPath_DragDrop);
    this.textBoxTargetPath.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxTargetPath_DragEnter);
    // 
    // labelTargetPath
    // 
    this.labelTargetPath.AutoSize = true;
    this.labelTargetPath.Location = new System.Drawing.Point(8, 8);
    this.labelTargetPath.Name = "labelTargetPath";
    this.labelTargetPath.Size = new System.Drawing.Size(63, 13);
    this.labelTargetPath.TabIndex = 0;
    this.labelTargetPath.Text = "Target Path";
    // 
    // buttonBrowseForFiles
    // 
    this.buttonBrowseForFiles.Location = new System.Drawing.Point(8, 160);
    this.buttonBrowseForFiles.Name = "buttonBrowseForFiles";
    this.buttonBrowseForFiles.Size = new System.Drawing.Size(120, 23);
    this.buttonBrowseForFiles.TabIndex = 4;
    this.buttonBrowseForFiles.Text = "Browse for Files";
    this.buttonBrowseForFiles.UseVisualStyleBackColor = true;
    this.buttonBrowseForFiles.Click += new System.EventHandler(this.buttonBrowseForFiles_Click);
    // 
    // buttonBrowseForFolders
    // 
    this.buttonBrowseForFolders.Location = new System.Drawing.Point(144, 160);
    this.buttonBrowseForFolders.Name = "buttonBrowseForFolders";
    this.buttonBrowseForFolders.Size = new System.Drawing.Size(120, 23);
    this.buttonBrowseForFolders.TabIndex = 5;
    this.buttonBrowseForFolders.Text = "Browse for Folders";
    this.buttonBrowseForFolders.UseVisualStyleBackColor = true;
    this.buttonBrowseForFolders.Click += new System.EventHandler(this.buttonBrowseForFolders_Click);
    // 
    // NewShortcutDialog
    // 
    this.AcceptButton = this.buttonOK;
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.CancelButton = this.buttonCancel;
    this.ClientSize = new System.Drawing.Size(578, 196);
    this.Controls.Add(this.buttonBrowseForFolders);
    this.Controls.Add(this.buttonBrowseForFiles);
    this.Controls.Add(this.textBoxTargetPath);
    this.Controls.Add(this.labelTargetPath);
    this.Controls.Add(this.textBoxShortcutName);
    this.Controls.Add(this.buttonCancel);
    this.Controls.Add(this.buttonOK);
    this.Controls.Add(this.labelShortcutName);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "NewShortcutDialog";
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = "New Shortcut";
    this.ResumeLayout(false);
    this.PerformLayout();

    }
    #endregion
  }
}
