using System;
using System.IO;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// Paths kept relative to a root folder, and the file dialogs that go with them.
    /// </summary>
    public static class PathTools
    {
        /// <summary>
        /// The full path of a path relative to rootPath. An absolute path is returned as it is, an
        /// empty one stays empty.
        /// </summary>
        public static string MakeAbsolutePath(string rootPath, string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return "";
            }
            if (Path.IsPathRooted(relativePath) || string.IsNullOrEmpty(rootPath))
            {
                return relativePath;
            }
            return Path.GetFullPath(Path.Combine(rootPath, relativePath));
        }

        /// <summary>
        /// The path relative to rootPath when it lies below it; otherwise the path as it is, so
        /// that MakeAbsolutePath gives it back. An empty path gives an empty string.
        /// </summary>
        public static string MakeRelativePath(string rootPath, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            if (string.IsNullOrEmpty(rootPath))
            {
                return path;
            }
            string root = Path.GetFullPath(rootPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return full.Substring(root.Length);
            }
            return path;
        }

        /// <summary>
        /// Lets the user pick a file, starting beside the current one, and returns it relative to
        /// rootPath; an empty string when the dialog is cancelled.
        /// </summary>
        public static string BrowseFile(string currentRelativePath, string fileFilter, string rootPath)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                string current = MakeAbsolutePath(rootPath, currentRelativePath);
                ofd.InitialDirectory = string.IsNullOrEmpty(current) ? rootPath : Path.GetDirectoryName(current);
                if (!string.IsNullOrEmpty(fileFilter))
                {
                    ofd.Filter = fileFilter;
                }
                ofd.RestoreDirectory = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    return MakeRelativePath(rootPath, ofd.FileName);
                }
            }
            return "";
        }

        /// <summary>
        /// Asks whether to save unsaved changes first. Returns true when the caller must stop: the
        /// user cancelled, or Yes was chosen and save returned true. Without changes nothing is
        /// asked and false is returned.
        /// </summary>
        public static bool SaveChangesDialog(string fileDescription, string relativeFilePath, bool changed, SaveChangesDialogAction save)
        {
            if (!changed)
            {
                return false;
            }
            DialogResult result = MessageBox.Show("Save changes to " + relativeFilePath + "?", fileDescription,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                return save();
            }
            return result != DialogResult.No;
        }
    }
}
