using System;
using System.Runtime.InteropServices;

namespace Sellania.GuiControls
{
    /// <summary>
    /// The file information SHGetFileInfo fills in. iIcon, an int in the native struct, is
    /// declared as IntPtr because Shell32 keys its icon table with it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public IntPtr iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
