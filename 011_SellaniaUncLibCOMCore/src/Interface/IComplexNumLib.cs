/*
 * Declares complex numeric routines for COM: polynomial fitting and evaluation, interpolation
 * against real sample positions, and forward and inverse FFT.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core;

namespace Sellania.UncLibCOM.Core.Interface
{
    [Guid("6b1404f4-8acb-4ce0-a87f-c204c33d69a8")]
    [ComVisible(true)]
    public interface IComplexNumLib
    {
        ComplexArray PolyFit(ComplexArray x, ComplexArray y, int n);
        ComplexNumber PolyVal(ComplexArray p, ComplexNumber x);
        ComplexArray PolyVal(ComplexArray p, ComplexArray x);
        /// <summary>
        /// Interpolate takes real double sample points while the sampled values stay complex; one
        /// overload evaluates a single point, the other an array.
        /// </summary>
        ComplexNumber Interpolate(double[] x, ComplexArray y, int n, double xx);
        ComplexArray Interpolate(double[] x, ComplexArray y, int n, double[] xx);
        ComplexArray Fft(ComplexArray a);
        ComplexArray Ifft(ComplexArray a);
    }

}
