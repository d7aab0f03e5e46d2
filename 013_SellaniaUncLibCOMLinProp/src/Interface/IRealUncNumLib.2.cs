/*
 * Exposes to COM polynomial fitting, evaluation and interpolation over uncertain real arrays.
 */
using System;

using Sellania.UncLibCOM.Core;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [Guid("a18363cd-64c5-42d5-a143-2436a9c2bb52")]
    [ComVisible(true)]
    public interface IRealUncNumLib
    {
        //逼近功能
        RealUncArray PolyFit(RealUncArray x, RealUncArray y, int n);
        /// <summary>
        /// PolyVal maps a single RealUncNumber to one result and a RealUncArray to an array. In
        /// Interpolation, x and xx are plain doubles while y is uncertain.
        /// </summary>
        RealUncNumber PolyVal(RealUncArray p, RealUncNumber x);
        RealUncArray PolyVal(RealUncArray p, RealUncArray x);
        RealUncNumber Interpolation(double[] x, RealUncArray y, int n, double xx);
        //因为分段多项式成员太多，无法暴露，所以没有暴露分段多项式函数功能
        RealUncArray Interpolation(double[] x, RealUncArray y, int n, double[] xx);
    }
}
