using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.DistProp
{
    /// <summary>
    /// Implements uncertain complex numerical methods to be used with distribution propagation.
    /// </summary>
    [ComVisible(true)]
    [Guid("a50293a0-b631-4184-b133-6c7add2a8b4b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(Interface.IComplexUncNumLib))]
    public class ComplexUncNumLib : Interface.IComplexUncNumLib
    {
        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.PolyFit"/>
        public ComplexUncArray PolyFit(ComplexUncArray x, ComplexUncArray y, int n) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.DistProp.UncNumber>.PolyFit((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)x, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)y, n); }

        /// <see cref="Sellania.UncLib.Core.Ndims.NumLib{T1, T2}.PolyVal"/>
        public ComplexUncNumber PolyVal(ComplexUncArray p, ComplexUncNumber x) { return (ComplexUncNumber)Sellania.UncLib.Core.Ndims.NumLib<Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>, Sellania.UncLib.Core.Complex<Sellania.UncLib.DistProp.UncNumber>>.PolyVal((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)p, (Sellania.UncLib.Core.Complex<Sellania.UncLib.DistProp.UncNumber>)x); }

        /// <see cref="Sellania.UncLib.Core.Ndims.NumLib{T1, T2}.PolyVal"/>
        public ComplexUncArray PolyVal(ComplexUncArray p, ComplexUncArray x) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.NumLib<Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>, Sellania.UncLib.Core.Complex<Sellania.UncLib.DistProp.UncNumber>>.PolyVal((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)p, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)x); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Interpolation"/>
        public ComplexUncNumber Interpolation(double[] x, ComplexUncArray y, int n, double xx) { return (ComplexUncNumber)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.DistProp.UncNumber>.Interpolation(x, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)y, n, xx); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Interpolation"/>
        public ComplexUncArray Interpolation(double[] x, ComplexUncArray y, int n, double[] xx) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.DistProp.UncNumber>.Interpolation(x, (Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)y, n, xx); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Fft"/>
        public ComplexUncArray Fft(ComplexUncArray a) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.DistProp.UncNumber>.Fft((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)a); }

        /// <see cref="Sellania.UncLib.Core.Ndims.ComplexNumLib{T}.Ifft"/>
        public ComplexUncArray Ifft(ComplexUncArray a) { return (ComplexUncArray)Sellania.UncLib.Core.Ndims.ComplexNumLib<Sellania.UncLib.DistProp.UncNumber>.Ifft((Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.DistProp.UncNumber>)a); }
    }
}
