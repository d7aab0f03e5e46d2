/*
 * Implements IRealUncNumLib for COM by forwarding each call to a static routine of the generic
 * library. PolyFit and both Interpolation overloads go to RealNumLib<UncNumber>. Both PolyVal
 * overloads go to NumLib over RealNArray<UncNumber>. The class keeps no state, so calls may come
 * in any order.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.LinProp.Interface;
using Sellania.UncLib.LinProp;
using Sellania.UncLibCOM.LinProp;
using Sellania.UncLibCOM.Core;
using Sellania.UncLib.Core.Ndims;

namespace Sellania.UncLibCOM.LinProp
{
    [
        Guid("d972ee2e-c4cc-4da4-a267-cb2306b5a932"), //identifies the class
        ClassInterface(ClassInterfaceType.None), //do not generate class interface
        ComVisible(true), //visible in COM
        ComDefaultInterface(typeof(IRealUncNumLib)), //default interface
    ]
    public class RealUncNumLib : IRealUncNumLib
    {
        public RealUncArray PolyFit(RealUncArray x, RealUncArray y, int n)
        {
            return RealNumLib<UncNumber>.PolyFit(x, y, n);
        }
        /// <summary>
        /// The scalar overload takes one RealUncNumber x and returns one RealUncNumber. The array
        /// overload takes x as a RealUncArray and returns a RealUncArray.
        /// </summary>
        public RealUncNumber PolyVal(RealUncArray p, RealUncNumber x)
        {
            return NumLib< RealNArray<UncNumber>, UncNumber>.PolyVal(p, x);
        }
        public RealUncArray PolyVal(RealUncArray p, RealUncArray x)
        {
            return  NumLib<RealNArray<UncNumber>, UncNumber>.PolyVal(p, x);
        }
        public RealUncNumber Interpolation(double[] x, RealUncArray y, int n, double xx)
        {
            return RealNumLib<UncNumber>.Interpolation(x, y, n, xx);
        }
        public RealUncArray Interpolation(double[] x, RealUncArray y, int n, double[] xx)
        {
            return RealNumLib<UncNumber>.Interpolation(x, y, n, xx);
        }

    }
}
