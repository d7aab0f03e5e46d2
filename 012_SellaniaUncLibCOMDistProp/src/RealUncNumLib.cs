/*
 * Forwards polynomial fitting, evaluation and interpolation on real uncertain arrays to the
 * library for COM callers. Arguments and results are converted between the wrapper and library
 * types, and no state is kept.
 */
using System;

using System.Runtime.InteropServices;

using Sellania.UncLib.DistProp;
using Sellania.UncLib.Core.Ndims;

namespace Sellania.UncLibCOM.DistProp
{
    [ComVisible(true),
    Guid("7a384ad9-c91b-441f-9800-e8cb9e802a85"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(Interface.IRealUncNumLib))]
    public class RealUncNumLib : Interface.IRealUncNumLib
    {
        public RealUncArray PolyFit(RealUncArray x, RealUncArray y, int n)
        {
            return (RealUncArray)RealNumLib<UncNumber>.PolyFit(x, y, n);
        }

        /// <summary>
        /// PolyVal comes from the generic NumLib over RealNArray instead of RealNumLib. It has
        /// overloads for one point and for an array of points.
        /// </summary>
        public RealUncNumber PolyVal(RealUncArray p, RealUncNumber x)
        {
            return (RealUncNumber)NumLib<RealNArray<UncNumber>, UncNumber>.PolyVal(p, x);
        }

        public RealUncArray PolyVal(RealUncArray p, RealUncArray x)
        {
            return (RealUncArray)NumLib<RealNArray<UncNumber>, UncNumber>.PolyVal(p, x);
        }

        /// <summary>
        /// The positions x and the query points xx are plain doubles without uncertainty. Only y
        /// carries uncertainty, and n is passed through unchanged.
        /// </summary>
        public RealUncNumber Interpolation(double[] x, RealUncArray y, int n, double xx)
        {
            return (RealUncNumber)RealNumLib<UncNumber>.Interpolation(x, y, n, xx);
        }

        public RealUncArray Interpolation(double[] x, RealUncArray y, int n, double[] xx)
        {
            return (RealUncArray)RealNumLib<UncNumber>.Interpolation(x, y, n, xx);
        }
    }
}
