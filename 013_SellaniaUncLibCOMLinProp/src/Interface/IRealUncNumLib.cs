/*
 * Declares COM-visible polynomial fitting, polynomial evaluation and interpolation on uncertain
 * real data.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.LinProp;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [
        Guid("6b92e380-c37b-4fb2-8b67-c2e8c4d87e4f"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IRealUncNumLib
    {
        RealUncArray PolyFit(RealUncArray x, RealUncArray y, int n);
        RealUncNumber PolyVal(RealUncArray p, RealUncNumber x);
        RealUncArray PolyVal(RealUncArray p, RealUncArray x);
        /// <summary>
        /// Interpolation takes the x positions and the query points as plain doubles, so only y
        /// carries uncertainty.
        /// </summary>
        RealUncNumber Interpolation(double[] x, RealUncArray y, int n, double xx);
        RealUncArray Interpolation(double[] x, RealUncArray y, int n, double[] xx);

    }
}
