/*
 * Exposes complex polynomial fitting and evaluation, interpolation, and the Fft and Ifft
 * transforms to COM clients.
 */
using System;
using System.Runtime.InteropServices;

using Sellania.UncLibCOM.Core;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    [Guid("bd476c79-2b68-495b-ad17-d980b429e6f7")]
    [ComVisible(true)]
    public interface IComplexUncNumLib
    {
        //逼近功能
        ComplexUncArray PolyFit(ComplexUncArray x, ComplexUncArray y, int n);
        ComplexUncNumber PolyVal(ComplexUncArray p, ComplexUncNumber x);
        ComplexUncArray PolyVal(ComplexUncArray p, ComplexUncArray x);
        /// <summary>
        /// Only y carries uncertainty: x and the target points xx are plain doubles, and the array
        /// overload reaches COM as Interpolation_2, as the second PolyVal does as PolyVal_2.
        /// </summary>
        ComplexUncNumber Interpolation(double[] x, ComplexUncArray y, int n, double xx);
        //因为分段多项式成员太多，无法暴露，所以没有暴露分段多项式函数功能
        ComplexUncArray Interpolation(double[] x, ComplexUncArray y, int n, double[] xx);

        //变换
        ComplexUncArray Fft(ComplexUncArray a);
        ComplexUncArray Ifft(ComplexUncArray a);
    }
}
