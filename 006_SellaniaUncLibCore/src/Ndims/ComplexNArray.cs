using System;
using System.Linq;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// N-dimensional array of complex numbers whose parts are of the real type T. Real, Imag, Abs
    /// and Angle return real arrays; the other functions stay complex. A new array is empty
    /// (0 by 0).
    /// </summary>
    [Serializable]
    public class ComplexNArray<T> : NArray<ComplexNArray<T>, Complex<T>> where T : IRealNumber<T>, new()
    {
        #region Init

        /// <summary>
        /// Takes the shape of re and im, which must agree, and their values as parts.
        /// </summary>
        public void InitReIm(RealNArray<T> re, RealNArray<T> im)
        {
            if (!re.size.SequenceEqual(im.size)) throw new Exception("Array sizes must agree");
            InitNd(re.size);
            for (int i = 0; i < numel; i++)
            {
                data[i].InitReIm(re.data[i], im.data[i]);
            }
        }

        /// <summary>
        /// Takes the shape and values of re; the imaginary parts are zero.
        /// </summary>
        public void InitRe(RealNArray<T> re)
        {
            InitNd(re.size);
            for (int i = 0; i < numel; i++)
            {
                data[i].InitRe(re.data[i]);
            }
        }

        /// <summary>
        /// Plain doubles carry no uncertainty; the shape follows InitDbl.
        /// </summary>
        public void InitDblReIm(double[] real, double[] imag)
        {
            if (real.Length != imag.Length) throw new Exception("Array sizes must agree");
            InitFlat(real.Length);
            for (int i = 0; i < real.Length; i++)
            {
                data[i].InitDblReIm(real[i], imag[i]);
            }
        }

        #endregion

        #region Parts

        /// <summary>
        /// A real array of this shape with f applied to each element.
        /// </summary>
        private RealNArray<T> MapReal(Func<Complex<T>, T> f)
        {
            RealNArray<T> result = new RealNArray<T>();
            result.InitNd(size);
            for (int i = 0; i < numel; i++)
            {
                result.data[i] = f(data[i]);
            }
            return result;
        }

        public double[] DblRealValue()
        {
            return MapReal(x => x.real).DblValue();
        }

        public double[] DblImagValue()
        {
            return MapReal(x => x.imag).DblValue();
        }

        public RealNArray<T> Real() { return MapReal(x => x.Real()); }
        public RealNArray<T> Imag() { return MapReal(x => x.Imag()); }
        public RealNArray<T> Abs() { return MapReal(x => x.Abs()); }
        public RealNArray<T> Angle() { return MapReal(x => x.Angle()); }
        public ComplexNArray<T> Conj() { return Map(x => x.Conj()); }

        /// <summary>
        /// The conjugate transpose; Transpose leaves the values unconjugated.
        /// </summary>
        public ComplexNArray<T> CTranspose()
        {
            return Transpose().Conj();
        }

        #endregion
    }
}
