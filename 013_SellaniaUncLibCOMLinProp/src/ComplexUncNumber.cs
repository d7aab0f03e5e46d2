/*
 * Wraps a complex value with uncertainty in the field i so COM clients can build, query, combine
 * and serialize it. Implicit conversions in both directions turn library results into wrappers and
 * wrapper arguments back into library values. The Init overloads replace i with a value built by
 * GenericUnc, while the InitRe-style members work on the existing i. Query methods hand i, or its
 * UncList view, to GenericUnc; arithmetic and functions call i's own methods and wrap what they
 * return.
 */
using System;

using System.Runtime.InteropServices;

using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;

namespace Sellania.UncLibCOM.LinProp
{
    /// <summary>
    /// COM wrapper for a complex value with uncertainty; it also implements ILinProp so other
    /// wrappers can read its unclist for cross-quantity results such as GetJacobi2 and
    /// GetUncComponent.
    /// </summary>
    [ComVisible(true)]
    [Guid("93d09add-cf43-41d5-99e7-70371a73918e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(Interface.IComplexUncNumber))]
    public class ComplexUncNumber : Interface.IComplexUncNumber, Interface.ILinProp
    {
        /// <summary>
        /// Assigned only by the Init overloads and by the conversion from the library type. Every
        /// other member reads it, including the InitRe-style members, which call methods on the
        /// existing value instead of replacing it.
        /// </summary>
        Sellania.UncLib.Core.Complex<UncNumber> i;

        /// <summary>
        /// Wraps a library result; every method below that casts a library return value to
        /// ComplexUncNumber goes through here.
        /// </summary>
        public static implicit operator ComplexUncNumber(Sellania.UncLib.Core.Complex<UncNumber> a)
        {
            return new ComplexUncNumber { i = a };
        }

        /// <summary>
        /// Unwraps a wrapper, which is how a ComplexUncNumber argument such as b in Add reaches i's
        /// methods.
        /// </summary>
        public static implicit operator Complex<UncNumber>(ComplexUncNumber a)
        {
            return a.i;
        }

        /// <summary>
        /// Exposes the propagation list so another ILinProp can relate its own inputs to this
        /// value.
        /// </summary>
        public UncList unclist { get { return (UncList)i; } }

        /// <summary>
        /// Each Init overload discards the value previously held in i by assigning a fresh one from
        /// GenericUnc; idof is given either as a complex number or as a single double.
        /// </summary>
        public void Init(Core.ComplexNumber value, Core.RealArray covariance, Core.ComplexNumber idof)
        {
            i = GenericUnc<UncList, UncNumber>.ComplexUncNumber(value, covariance, idof);
        }

        public void Init(Core.ComplexNumber value, Core.RealArray covariance, double idof)
        {
            i = GenericUnc<UncList, UncNumber>.ComplexUncNumber(value, covariance, idof);
        }

        public void Init(Core.ComplexNumber value)
        {
            i = GenericUnc<UncList, UncNumber>.ComplexUncNumber(value);
        }

        /// <summary>
        /// Takes a real value but still stores a complex uncertain number, since that is the type
        /// of i.
        /// </summary>
        public void Init(Core.RealNumber value)
        {
            i = GenericUnc<UncList, UncNumber>.ComplexUncNumber(value);
        }

        /// <summary>
        /// These five getters pass the complex value itself to GenericUnc, whereas the coverage,
        /// Jacobi, covariance and correlation queries below pass its UncList view.
        /// </summary>
        public Core.ComplexNumber GetValue()
        {
            return GenericUnc<UncList, UncNumber>.GetValue(i);
        }

        public Core.ComplexNumber GetFcnValue()
        {
            return GenericUnc<UncList, UncNumber>.GetFcnValue(i);
        }

        public Core.ComplexNumber GetStdUnc()
        {
            return GenericUnc<UncList, UncNumber>.GetStdUnc(i);
        }

        public Core.ComplexNumber GetIDof()
        {
            return GenericUnc<UncList, UncNumber>.GetIDof(i);
        }

        public Core.ComplexNumber GetMoment(int n)
        {
            return GenericUnc<UncList, UncNumber>.GetMoment(i, n);
        }

        /// <summary>
        /// p is the coverage probability, handed to GenericUnc together with the UncList view of i.
        /// </summary>
        public Core.RealArray GetCoverageInterval(double p)
        {
            return GenericUnc<UncList, UncNumber>.GetCoverageInterval((UncList)i, p);
        }

        public Core.RealArray GetJacobi()
        {
            return GenericUnc<UncList, UncNumber>.GetJacobi((UncList)i);
        }

        public Core.RealArray GetCovariance()
        {
            return GenericUnc<UncList, UncNumber>.GetCovariance((UncList)i);
        }

        public Core.RealArray GetCorrelation()
        {
            return GenericUnc<UncList, UncNumber>.GetCorrelation((UncList)i);
        }

        /// <summary>
        /// Both operands must be ILinProp so that the Jacobian can be formed with respect to the
        /// inputs of the other value.
        /// </summary>
        public Core.RealArray GetJacobi2(Interface.ILinProp other)
        {
            // other may be any ILinProp, such as a RealUncArray or another ComplexUncNumber. Its
            // unclist is read at call time, and a null other throws NullReferenceException on that
            // read.
            return GenericUnc<UncList, UncNumber>.GetJacobi2((UncList)i, other.unclist);
        }

        /// <summary>
        /// Like GetJacobi2, this pairs this value's UncList view with other's unclist, here to get
        /// the uncertainty component with respect to other's inputs.
        /// </summary>
        public Core.RealArray GetUncComponent(Interface.ILinProp other)
        {
            return GenericUnc<UncList, UncNumber>.GetUncComponent((UncList)i, other.unclist);
        }

        /// <summary>
        /// The four Init* methods starting here change i in place through its own methods. Unlike
        /// the Init overloads, they act on whatever value i already holds.
        /// </summary>
        public void InitReIm(RealUncNumber real, RealUncNumber imag)
        {
            i.InitReIm(real, imag);
        }

        public void InitRe(RealUncNumber real)
        {
            i.InitRe(real);
        }

        public void InitDblReIm(double real, double imag)
        {
            i.InitDblReIm(real, imag);
        }

        public void InitDbl(double real)
        {
            i.InitDbl(real);
        }

        public double DblRealValue() { return i.DblRealValue(); }

        public double DblImagValue() { return i.DblImagValue(); }

        public int memsize { get { return i.memsize; } }

        public void Debug()
        {
            i.Debug();
        }

        public void BinarySerialize(string filepath)
        {
            i.BinarySerialize(filepath);
        }

        /// <summary>
        /// The deserialized value is returned as a new wrapper and this object's i is not
        /// reassigned, so callers must use the return value. The same holds for the other three
        /// deserialize methods.
        /// </summary>
        public ComplexUncNumber BinaryDeserialize(string filepath)
        {
            return (ComplexUncNumber)i.BinaryDeserialize(filepath);
        }

        public byte[] BinarySerializeToByteArray()
        {
            return i.BinarySerializeToByteArray();
        }

        public ComplexUncNumber BinaryDeserializeFromByteArray(byte[] data)
        {
            return (ComplexUncNumber)i.BinaryDeserializeFromByteArray(data);
        }

        public void XmlSerialize(string filepath)
        {
            i.XmlSerialize(filepath);
        }

        public ComplexUncNumber XmlDeserialize(string filepath)
        {
            return (ComplexUncNumber)i.XmlDeserialize(filepath);
        }

        public string XmlSerializeToString()
        {
            return i.XmlSerializeToString();
        }

        public ComplexUncNumber XmlDeserializeFromString(string xml_string)
        {
            return (ComplexUncNumber)i.XmlDeserializeFromString(xml_string);
        }

        public bool IsZero()
        {
            return i.IsZero();
        }

        public bool IsNotZero()
        {
            return i.IsNotZero();
        }

        /// <summary>
        /// Zero and One are produced by methods of the current i and returned as new wrappers.
        /// </summary>
        public ComplexUncNumber Zero { get { return (ComplexUncNumber)i.Zero; } }

        public ComplexUncNumber One { get { return (ComplexUncNumber)i.One; } }

        /// <summary>
        /// Each operation calls the matching method on i, passing a ComplexUncNumber operand
        /// through the implicit unwrap, and wraps the library result as a new ComplexUncNumber.
        /// </summary>
        public ComplexUncNumber Add(ComplexUncNumber b) { return (ComplexUncNumber)i.Add(b); }

        public ComplexUncNumber Subtract(ComplexUncNumber b) { return (ComplexUncNumber)i.Subtract(b); }

        public ComplexUncNumber Negative() { return (ComplexUncNumber)i.Negative(); }

        public ComplexUncNumber Multiply(ComplexUncNumber b) { return (ComplexUncNumber)i.Multiply(b); }

        public ComplexUncNumber Divide(ComplexUncNumber b) { return (ComplexUncNumber)i.Divide(b); }

        public ComplexUncNumber Exp() { return (ComplexUncNumber)i.Exp(); }

        public ComplexUncNumber Log() { return (ComplexUncNumber)i.Log(); }

        public ComplexUncNumber Log(ComplexUncNumber newBase) { return (ComplexUncNumber)i.Log(newBase); }

        public ComplexUncNumber Log10() { return (ComplexUncNumber)i.Log10(); }

        public ComplexUncNumber Pow(ComplexUncNumber b) { return (ComplexUncNumber)i.Pow(b); }

        public ComplexUncNumber Pow(int b) { return (ComplexUncNumber)i.Pow(b); }

        public ComplexUncNumber Sqrt() { return (ComplexUncNumber)i.Sqrt(); }

        public ComplexUncNumber Sin() { return (ComplexUncNumber)i.Sin(); }

        public ComplexUncNumber Cos() { return (ComplexUncNumber)i.Cos(); }

        public ComplexUncNumber Tan() { return (ComplexUncNumber)i.Tan(); }

        public ComplexUncNumber Asin() { return (ComplexUncNumber)i.Asin(); }

        public ComplexUncNumber Acos() { return (ComplexUncNumber)i.Acos(); }

        public ComplexUncNumber Atan() { return (ComplexUncNumber)i.Atan(); }

        public ComplexUncNumber Sinh() { return (ComplexUncNumber)i.Sinh(); }

        public ComplexUncNumber Cosh() { return (ComplexUncNumber)i.Cosh(); }

        public ComplexUncNumber Tanh() { return (ComplexUncNumber)i.Tanh(); }

        public ComplexUncNumber Asinh() { return (ComplexUncNumber)i.Asinh(); }

        public ComplexUncNumber Acosh() { return (ComplexUncNumber)i.Acosh(); }

        public ComplexUncNumber Atanh() { return (ComplexUncNumber)i.Atanh(); }

        /// <summary>
        /// Real, Imag, Abs and Angle give real-valued results, so they are wrapped as RealUncNumber
        /// instead of ComplexUncNumber.
        /// </summary>
        public RealUncNumber Real() { return (RealUncNumber)i.Real(); }

        public RealUncNumber Imag() { return (RealUncNumber)i.Imag(); }

        public RealUncNumber Abs() { return (RealUncNumber)i.Abs(); }

        public RealUncNumber Angle() { return (RealUncNumber)i.Angle(); }

        /// <summary>
        /// Returns a complex wrapper, unlike the four real-valued members above.
        /// </summary>
        public ComplexUncNumber Conj() { return (ComplexUncNumber)i.Conj(); }
    }
}
