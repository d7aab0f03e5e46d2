/*
 * Cdecl callback that reads n doubles at pointer x and writes m doubles at pointer f.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal unsafe delegate void _mkl_ObjectiveFunctionDelegate(ref Int32 m, ref Int32 n, [In] IntPtr x, [In, Out] IntPtr f);
}
