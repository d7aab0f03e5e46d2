/*
 * Gives COM callers polynomial fitting and evaluation, interpolation, and forward and inverse FFT
 * on complex arrays. Each method casts its COM wrappers to Number-based complex arrays, calls a
 * static generic routine and casts the result back, keeping no state between calls.
 */
using Sellania.UncLib.Core;
using Sellania.UncLibCOM.Core.Interface;
using System;
using System.Runtime.InteropServices;
using Ndims = Sellania.UncLib.Core.Ndims;


namespace Sellania.UncLibCOM.Core
{
[Guid("a50293a0-b631-4184-b133-6c7add2a8b4b")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(IComplexNumLib))]
public class ComplexNumLib : IComplexNumLib
{
    public ComplexArray PolyFit(ComplexArray x, ComplexArray y, int n)
        {return (ComplexArray)Ndims.ComplexNumLib<Number>.PolyFit((Ndims.ComplexNArray<Number>)x,(Ndims.ComplexNArray<Number>)y,n);}
    /// <summary>
    /// PolyVal goes through the shared NumLib generic, instantiated with complex array and element
    /// types, while the other methods use ComplexNumLib&lt;Number&gt;; the two overloads differ
    /// only in taking one point or an array of points.
    /// </summary>
    public ComplexNumber PolyVal(ComplexArray p, ComplexNumber x)
        {return (ComplexNumber)Ndims.NumLib<Ndims.ComplexNArray<Number>,Complex<Number>>.PolyVal((Ndims.ComplexNArray<Number>)p,(Complex<Number>)x);}
    public ComplexArray PolyVal(ComplexArray p, ComplexArray x)
        {return (ComplexArray)Ndims.NumLib<Ndims.ComplexNArray<Number>,Complex<Number>>.PolyVal((Ndims.ComplexNArray<Number>)p,(Ndims.ComplexNArray<Number>)x);}
    public ComplexNumber Interpolate(double[] x, ComplexArray y, int n, double xx)
        {return (ComplexNumber)Ndims.ComplexNumLib<Number>.Interpolation(x,(Ndims.ComplexNArray<Number>)y,n,xx);}
    public ComplexArray Interpolate(double[] x, ComplexArray y, int n, double[] xx)
        {return (ComplexArray)Ndims.ComplexNumLib<Number>.Interpolation(x,(Ndims.ComplexNArray<Number>)y,n,xx);}

    public ComplexArray Fft(ComplexArray a)
        {return (ComplexArray)Ndims.ComplexNumLib<Number>.Fft((Ndims.ComplexNArray<Number>)a);}
    public ComplexArray Ifft(ComplexArray a)
        {return (ComplexArray)Ndims.ComplexNumLib<Number>.Ifft((Ndims.ComplexNArray<Number>)a);}

}
}
