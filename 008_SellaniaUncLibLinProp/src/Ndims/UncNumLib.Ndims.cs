/*
 * Provides N-dimensional wrappers for discrete Fourier transforms on complex arrays; the generic
 * and real classes declare no members. Dft and Idft accept only row or column vectors. They hand
 * the flat data to the non-generic UncNumLib routine with realTimeDomainData passed through, and
 * return a 1-D array.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Ndims.Interface;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.LinProp.Ndims
{
    public class UncNumLib<T, D> where T : INArray<T, D>, new() where D : INumber<D>, new()
    {
    }
    public class RealUncNumLib<D> : UncNumLib<RealNArray<D>, D> where D : IRealNumber<D>, new()
    {
    }
    public class ComplexUncNumLib<D> : UncNumLib<ComplexNArray<D>, Complex<D>> where D : IRealNumber<D>, new()
    {

        public static ComplexNArray<D> Dft(ComplexNArray<D> a, bool realTimeDomainData = false)
        {
            if (!(a.IsColVector || a.IsRowVector)) throw new System.Exception("Array must be a vector");
            var m = a.numel;
            var result = new ComplexNArray<D>();
            // Init1d sizes the result to the input's element count, and then the transform output
            // replaces its data array as a whole.
            result.Init1d(m);
            result.data = UncNumLib.Dft(a.data, realTimeDomainData);
            return result;
        }

        public static ComplexNArray<D> Idft(ComplexNArray<D> a, bool realTimeDomainData = false)
        {
            if (!(a.IsColVector || a.IsRowVector)) throw new System.Exception("Array must be a vector");
            var m = a.numel;
            var result = new ComplexNArray<D>();
            result.Init1d(m);
            result.data = UncNumLib.Idft(a.data, realTimeDomainData);
            return result;
        }
    }
}
