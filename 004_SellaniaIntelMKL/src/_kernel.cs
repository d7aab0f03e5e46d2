using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    /// <summary>
    /// Windows-only imports, which fail to load on other platforms.
    /// </summary>
    static class _kernel
    {
        [DllImport("kernel32.dll", EntryPoint = "RtlZeroMemory")]
        internal static extern void RtlZeroMemory(IntPtr dst, UIntPtr length);

        /// <summary>
        /// The limits are 32-bit values, so they are only meaningful in a 32-bit process.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern void GetCurrentThreadStackLimits(
         out UInt32 lowLimit,
         out UInt32 highLimit
      );
    }
}
