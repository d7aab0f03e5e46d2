/*
 * Gives COM callers polynomial fitting, evaluation and interpolation on real arrays. Each method
 * casts its wrappers to Number-based real arrays, calls a static generic routine and casts the
 * result back, keeping no state between calls.
 */
using Sellania.UncLib.Core;
using Sellania.UncLibCOM.Core.Interface;
using System;
using System.Runtime.InteropServices;
using Ndims = Sellania.UncLib.Core.Ndims;


namespace Sellania.UncLibCOM.Core
{
[Guid("c50cf83f-750e-46ad-9ef3-023ac39a9a2e")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(IRealNumLib))]
public class RealNumLib : IRealNumLib
{
    public RealArray PolyFit(RealArray x, RealArray y, int n)
        {return (RealArray)Ndims.RealNumLib<Number>.PolyFit((Ndims.RealNArray<Number>)x,(Ndims.RealNArray<Number>)y,n);}
    public RealNumber PolyVal(RealArray p, RealNumber x)
        {return (RealNumber)Ndims.NumLib<Ndims.RealNArray<Number>,Number>.PolyVal((Ndims.RealNArray<Number>)p,(Number)x);}
    public RealArray PolyVal(RealArray p, RealArray x)
        {return (RealArray)Ndims.NumLib<Ndims.RealNArray<Number>,Number>.PolyVal((Ndims.RealNArray<Number>)p,(Ndims.RealNArray<Number>)x);}
    /// <summary>
    /// Interpolate takes the x points as plain doubles while y stays a wrapped array; the two
    /// overloads differ only in taking a single xx or an array of them.
    /// </summary>
    public RealNumber Interpolate(double[] x, RealArray y, int n, double xx)
        {return (RealNumber)Ndims.RealNumLib<Number>.Interpolation(x,(Ndims.RealNArray<Number>)y,n,xx);}
    public RealArray Interpolate(double[] x, RealArray y, int n, double[] xx)
        {return (RealArray)Ndims.RealNumLib<Number>.Interpolation(x,(Ndims.RealNArray<Number>)y,n,xx);}
}
}
