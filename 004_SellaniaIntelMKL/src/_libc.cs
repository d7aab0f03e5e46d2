/*
 * Detects macOS by calling the C library's uname and comparing the string at the start of its
 * result with "Darwin". Any failure, including an exception from a missing libc, gives false.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    static class _libc
    {
        [DllImport("libc", EntryPoint = "uname")]
        static extern int uname(IntPtr buf);

        internal static bool IsRunningOnMac()
        {
            IntPtr buf = IntPtr.Zero;
            try
            {
                buf = Marshal.AllocHGlobal(8192);
                if (uname(buf) == 0)
                {
                    // POSIX uname puts sysname first in its structure, so reading the buffer from
                    // its start gets that name.
                    string os = Marshal.PtrToStringAnsi(buf);
                    if (os == "Darwin")
                        return true;
                }
            }
            catch
            {
            }
            finally
            {
                if (buf != IntPtr.Zero)
                    Marshal.FreeHGlobal(buf);
            }

            return false;
        }
    }
}
