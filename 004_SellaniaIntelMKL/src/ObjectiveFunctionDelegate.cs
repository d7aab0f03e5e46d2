/*
 * MKLOptimizer.Start calls this on request 1 to fill fvec with m residuals at the n-component
 * point x.
 */
using System;

namespace Sellania.IntelMKL
{
    public delegate void ObjectiveFunctionDelegate(ref Int32 m, ref Int32 n, Double[] x, Double[] fvec);
}
