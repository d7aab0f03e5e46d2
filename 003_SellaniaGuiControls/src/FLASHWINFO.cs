/*
 * Matches the Win32 FLASHWINFO layout; cbSize must hold the structure's byte size.
 */
using System;

namespace Sellania.GuiControls
{
    internal struct FLASHWINFO
    {
        public uint cbSize;
        public IntPtr hwnd;
        public uint dwFlags;
        public uint uCount;
        public uint dwTimeout;
    }
}
