/*
 * Signature for a call that takes a length n and input a, and writes into y.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    internal unsafe delegate Int32 DblUnaryVectorOperation(Int32 n, 
        [In] Double[] a,
        [In, Out] Double[] y);
}
