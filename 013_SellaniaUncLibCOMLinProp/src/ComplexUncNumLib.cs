using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.LinProp
{
    /// <summary>
    /// Implements uncertain complex numerical methods to be used with linear uncertainty propagation.
    /// </summary>
    [ComVisible(true)]
    [Guid("f47635d4-5615-43c7-b09a-32f2e61b2d62")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(Interface.IComplexUncNumLib))]
    public class ComplexUncNumLib : Interface.IComplexUncNumLib
    {
        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.PolyFit"/>
        public ComplexUncArray PolyFit(ComplexUncArray x, ComplexUncArray y, int n) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.LinProp.UncNumber>.PolyFit((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)x, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)y, n); }

        /// <see cref="Sellania.UncLib.Core.Ndims.NumLib{T1, T2}.PolyVal"/>
        public ComplexUncNumber PolyVal(ComplexUncArray p, ComplexUncNumber x) { return (ComplexUncNumber)Sellania.UncLib.Core.Ndims.NumLib<Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>, Sellania.UncLib.Core.Complex<Sellania.UncLib.LinProp.UncNumber>>.PolyVal((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)p, (Sellania.UncLib.Core.Complex<Sellania.UncLib.LinProp.UncNumber>)x); }

        /// <see cref="Sellania.UncLib.Core.Ndims.NumLib{T1, T2}.PolyVal"/>
        public ComplexUncArray PolyVal(ComplexUncArray p, ComplexUncArray x) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.NumLib<Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>, Sellania.UncLib.Core.Complex<Sellania.UncLib.LinProp.UncNumber>>.PolyVal((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)p, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)x); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Interpolation"/>
        public ComplexUncNumber Interpolation(double[] x, ComplexUncArray y, int n, double xx) { return (ComplexUncNumber)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.LinProp.UncNumber>.Interpolation(x, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)y, n, xx); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Interpolation"/>
        public ComplexUncArray Interpolation(double[] x, ComplexUncArray y, int n, double[] xx) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.LinProp.UncNumber>.Interpolation(x, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)y, n, xx); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Fft"/>
        public ComplexUncArray Fft(ComplexUncArray a) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.LinProp.UncNumber>.Fft((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)a); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Ifft"/>
        public ComplexUncArray Ifft(ComplexUncArray a) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.LinProp.UncNumber>.Ifft((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.LinProp.UncNumber>)a); }
    }
}
