using System;
using System.IO;

namespace Sellania.GuiControls
{
    /// <summary>
    /// The entries of a directory in the order the folder tree shows them: by name, digit runs by
    /// their value (Shlwapi.StrCmpLogicalW).
    /// </summary>
    public static class DirectoryInfoExtensions
    {
        public static DirectoryInfo[] GetDirectoriesSortedByName(this DirectoryInfo directory)
        {
            DirectoryInfo[] directories = directory.GetDirectories();
            Array.Sort(directories, (a, b) => Shlwapi.StrCmpLogicalW(a.Name, b.Name));
            return directories;
        }

        public static FileInfo[] GetFilesSortedByName(this DirectoryInfo directory, string searchPattern)
        {
            FileInfo[] files = directory.GetFiles(searchPattern);
            Array.Sort(files, (a, b) => Shlwapi.StrCmpLogicalW(a.Name, b.Name));
            return files;
        }
    }
}
