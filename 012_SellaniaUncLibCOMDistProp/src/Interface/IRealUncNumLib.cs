/*
 * Exposes to COM the real counterparts of polynomial fitting, evaluation and interpolation,
 * without the transforms of the complex library.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.DistProp;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    [
        Guid("beeeddcc-f097-4fca-86e6-08024248bf1e"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IRealUncNumLib
    {
        RealUncArray PolyFit(RealUncArray x, RealUncArray y, int n);
        RealUncNumber PolyVal(RealUncArray p, RealUncNumber x);
        RealUncArray PolyVal(RealUncArray p, RealUncArray x);
        /// <summary>
        /// Only y is uncertain here; x and xx are plain doubles, and the array forms reach COM as
        /// PolyVal_2 and Interpolation_2.
        /// </summary>
        RealUncNumber Interpolation(double[] x, RealUncArray y, int n, double xx);
        RealUncArray Interpolation(double[] x, RealUncArray y, int n, double[] xx);

    }
}
