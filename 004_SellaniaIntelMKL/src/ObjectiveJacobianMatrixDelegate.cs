/*
 * MKLOptimizer.Start calls this to fill fjac, allocated as [n, m], with derivatives at x.
 */
using System;

namespace Sellania.IntelMKL
{
    public delegate void ObjectiveJacobianMatrixDelegate(ref Int32 m, ref Int32 n, Double[] x, Double[,] fjac);
}
