/*
 * Signature for a call that takes a length n and inputs a and b, and writes into y.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    internal unsafe delegate Int32 DblBinaryVectorOperation(Int32 n, [In] Double[] a, [In] Double[] b,
        [In, Out] Double[] y);
}
