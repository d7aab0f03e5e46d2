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
        /// The limits are returned as 32-bit values, so they are only meaningful in a 32-bit process.
        /// </summary>
        internal static void GetCurrentThreadStackLimits(
         out UInt32 lowLimit,
         out UInt32 highLimit
      )
        {
            UIntPtr low, high;
            GetCurrentThreadStackLimitsNative(out low, out high);
            lowLimit = unchecked((UInt32)low.ToUInt64());
            highLimit = unchecked((UInt32)high.ToUInt64());
        }

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadStackLimits")]
        private static extern void GetCurrentThreadStackLimitsNative(out UIntPtr lowLimit, out UIntPtr highLimit);
    }
}
