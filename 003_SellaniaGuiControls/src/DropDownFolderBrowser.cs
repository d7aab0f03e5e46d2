using System.Collections.Generic;
using System.IO;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Sellania.GuiControls
{
    /// <summary>
    /// Raised with event data describing the folder chosen in the drop-down.
    /// </summary>
    public delegate void DropDownFolderBrowserEventHandler(object sender, DropDownFolderBrowserEventArgs e);

    /// <summary>
    /// Supplies the folder path on demand, so the current value is read when needed.
    /// </summary>
    public delegate string DropDownFolderBrowserPathDelegate();
}

namespace Sellania.GuiControls
{
    /// <summary>
    /// Fills the drop-down of a split button with the folders, and the files matching FileFilter,
    /// of the folder the path delegate returns when the drop-down opens. Folders open their own
    /// drop-downs the same way; a click on a folder raises DirectoryClicked, on a file
    /// FileClicked, both with the full path.
    /// </summary>
    public class DropDownFolderBrowser
    {
        private ToolStripSplitButton button;
        private DropDownFolderBrowserPathDelegate rootPath;
        private string fileFilter = "*.*";
        private bool includeFiles = true;
        private bool includeParentDirectory = false;
        private bool showFileExtensions = true;

        public event DropDownFolderBrowserEventHandler DirectoryClicked;
        public event DropDownFolderBrowserEventHandler FileClicked;

        public DropDownFolderBrowser(ToolStripSplitButton button, DropDownFolderBrowserPathDelegate rootPath)
        {
            this.button = button;
            this.rootPath = rootPath;
            // A placeholder item shows the drop-down arrow before the folder is read.
            button.DropDownItems.Add(new ToolStripMenuItem());
            button.DropDownOpening += new System.EventHandler(button_DropDownOpening);
        }

        /// <summary>
        /// The wildcard pattern of the files listed, e.g. "*.xml".
        /// </summary>
        public string FileFilter
        {
            get { return fileFilter; }
            set { fileFilter = value; }
        }

        public bool IncludeFiles
        {
            get { return includeFiles; }
            set { includeFiles = value; }
        }

        /// <summary>
        /// Adds a ".." item for the parent of the root folder at the top of the drop-down.
        /// </summary>
        public bool IncludeParentDirectory
        {
            get { return includeParentDirectory; }
            set { includeParentDirectory = value; }
        }

        public bool ShowFileExtensions
        {
            get { return showFileExtensions; }
            set { showFileExtensions = value; }
        }

        private void button_DropDownOpening(object sender, System.EventArgs e)
        {
            button.DropDownItems.Clear();
            string path = rootPath();
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return;
            }
            if (includeParentDirectory)
            {
                DirectoryInfo parent = Directory.GetParent(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar));
                if (parent != null)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem("..");
                    item.Tag = parent.FullName;
                    item.Click += new System.EventHandler(directory_Click);
                    button.DropDownItems.Add(item);
                }
            }
            button.DropDownItems.AddRange(NewItems(new DirectoryInfo(path)));
        }

        private ToolStripItem[] NewItems(DirectoryInfo directory)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            try
            {
                foreach (DirectoryInfo d in directory.GetDirectoriesSortedByName())
                {
                    if (IsNotHiddenOrSystem(d.Attributes))
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(d.Name, Shell32.GetIconImage(d.FullName));
                        item.Tag = d.FullName;
                        item.Click += new System.EventHandler(directory_Click);
                        // Sub-folders are read when their drop-down opens; a placeholder shows
                        // the arrow of a folder that has entries.
                        if (HasEntries(d))
                        {
                            item.DropDownItems.Add(new ToolStripMenuItem());
                            item.DropDownOpening += new System.EventHandler(directory_DropDownOpening);
                        }
                        items.Add(item);
                    }
                }
                if (includeFiles)
                {
                    foreach (FileInfo f in directory.GetFilesSortedByName(fileFilter))
                    {
                        if (IsNotHiddenOrSystem(f.Attributes))
                        {
                            string text = showFileExtensions ? f.Name : Path.GetFileNameWithoutExtension(f.Name);
                            ToolStripMenuItem item = new ToolStripMenuItem(text, Shell32.GetIconImage(f.FullName));
                            item.Tag = f.FullName;
                            item.Click += new System.EventHandler(file_Click);
                            items.Add(item);
                        }
                    }
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                // A folder that may not be read shows no entries.
            }
            return items.ToArray();
        }

        private bool HasEntries(DirectoryInfo directory)
        {
            try
            {
                return directory.GetDirectories().Length > 0 || (includeFiles && directory.GetFiles(fileFilter).Length > 0);
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static bool IsNotHiddenOrSystem(FileAttributes a)
        {
            return (a & (FileAttributes.Hidden | FileAttributes.System)) == 0;
        }

        private void directory_DropDownOpening(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            item.DropDownItems.Clear();
            item.DropDownItems.AddRange(NewItems(new DirectoryInfo((string)item.Tag)));
        }

        private void directory_Click(object sender, System.EventArgs e)
        {
            DirectoryClicked?.Invoke(this, new DropDownFolderBrowserEventArgs((string)((ToolStripItem)sender).Tag));
        }

        private void file_Click(object sender, System.EventArgs e)
        {
            FileClicked?.Invoke(this, new DropDownFolderBrowserEventArgs((string)((ToolStripItem)sender).Tag));
        }
    }
}
