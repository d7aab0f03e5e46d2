using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Numerical functions whose results carry the uncertainty of their arguments.
    /// </summary>
    public static class UncNumLib
    {
        /// <summary>
        /// Discrete Fourier transform X[k] = sum of a[j] exp(-2 pi i j k / n), any length n, with
        /// the uncertainties carried through. realTimeDomainData: the time-domain input is real,
        /// so only the real parts of a are transformed.
        /// </summary>
        public static Complex<T>[] Dft<T>(Complex<T>[] a, bool realTimeDomainData = false) where T : IRealNumber<T>, new()
        {
            return NumLib.Fft(realTimeDomainData ? RealParts(a) : a, false);
        }

        /// <summary>
        /// Inverse of Dft: a[j] = sum of X[k] exp(2 pi i j k / n) / n. realTimeDomainData: the
        /// time-domain result is real, so only its real parts are returned.
        /// </summary>
        public static Complex<T>[] Idft<T>(Complex<T>[] a, bool realTimeDomainData = false) where T : IRealNumber<T>, new()
        {
            var result = NumLib.Ifft(a, false);
            return realTimeDomainData ? RealParts(result) : result;
        }

        private static Complex<T>[] RealParts<T>(Complex<T>[] a) where T : IRealNumber<T>, new()
        {
            return a.Select(x => (Complex<T>)x.real).ToArray();
        }
    }
}
