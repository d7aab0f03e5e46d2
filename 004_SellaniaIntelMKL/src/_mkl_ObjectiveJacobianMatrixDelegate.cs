/*
 * Call that fills fjac at x using the callback fcn and eps. It takes n before m, the reverse of
 * the objective delegates.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    internal unsafe delegate Int32 _mkl_ObjectiveJacobianMatrixDelegate(_mkl_ObjectiveFunctionDelegate
        fcn, ref Int32 n, ref Int32 m, IntPtr fjac, IntPtr x, [In] Double[] eps);
}
