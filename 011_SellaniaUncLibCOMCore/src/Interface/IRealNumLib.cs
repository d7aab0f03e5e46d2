/*
 * Declares real polynomial fitting, evaluation and interpolation for COM callers; unlike the
 * complex set it has no FFT members.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.Core.Interface
{
    [Guid("a1734b5e-8f87-41b5-b977-f50fd2a42339")]
    [ComVisible(true)]
    public interface IRealNumLib
    {
        RealArray PolyFit(RealArray x, RealArray y, int n);
        RealNumber PolyVal(RealArray p, RealNumber x);
        RealArray PolyVal(RealArray p, RealArray x);
        RealNumber Interpolate(double[] x, RealArray y, int n, double xx);
        RealArray Interpolate(double[] x, RealArray y, int n, double[] xx);
    }

}
