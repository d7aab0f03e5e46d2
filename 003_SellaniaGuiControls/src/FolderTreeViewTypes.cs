/*
 * Declares icon size choices, delegates for listing, loading and streaming named sub-items of a
 * file, and a native string compare.
 */
using System.Drawing.Design;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Sellania.GuiControls
{
    public enum FolderTreeViewIcons
    {
        None,
        Small,
        Large
    }

    public delegate string[] ListFileSubItemsDelegate(string file_path);

    public delegate object LoadFileSubItemDelegate(string file_path, string sub_item);

    public delegate Stream GetStreamOfFileSubItem(string file_path, string sub_item);

    internal static class Shlwapi
    {
        /// <summary>
        /// Compares with digit runs read as numbers, so "file2" sorts before "file10".
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(string psz1, string psz2);
    }
}
