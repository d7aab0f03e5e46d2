/*
 * Declares the COM contract of a single complex number: setting it from RealNumber parts or
 * doubles, reading its parts back as doubles, serialization, zero tests and scalar math.
 * Deserializers and math members hand back their result as a return value instead of being void.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.Core.Interface
{
    /// <summary>
    /// The Guid fixes the COM identity of this interface; changing it breaks callers built against
    /// it.
    /// </summary>
    [Guid("32025b7e-ed76-438d-ae70-08e0126d6501")]
    [ComVisible(true)]
    public interface IComplexNumber 
    {
        //constructors
        void InitReIm(RealNumber real, RealNumber imag);
        /// <summary>
        /// Takes the real part alone, with no imaginary argument.
        /// </summary>
        void InitRe(RealNumber real);
        /// <summary>
        /// Raw double overloads for callers that hold no RealNumber wrappers.
        /// </summary>
        void InitDblReIm(double real, double imag);
        void InitDbl(double real);

        //returns real and imaginary parts as doubles
        double DblRealValue();
        double DblImagValue();

        //Serializers
        int memsize { get; }
        void Debug();
        void BinarySerialize(String filepath);
        ComplexNumber BinaryDeserialize(String filepath);
        byte[] BinarySerializeToByteArray();
        ComplexNumber BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(String filepath);
        ComplexNumber XmlDeserialize(String filepath);
        string XmlSerializeToString();
        ComplexNumber XmlDeserializeFromString(string xml_string);

        //returns true if the number is zero
        bool IsZero();
        bool IsNotZero();
        /// <summary>
        /// Zero and One are read from an instance, not static members, since a COM interface
        /// carries only instance members.
        /// </summary>
        ComplexNumber Zero { get; }
        ComplexNumber One { get; }



        ComplexNumber Add(ComplexNumber b);
        ComplexNumber Subtract(ComplexNumber b);
        ComplexNumber Negative();
        ComplexNumber Multiply(ComplexNumber b);
        ComplexNumber Divide(ComplexNumber b);
        ComplexNumber Exp();
        ComplexNumber Log();
        ComplexNumber Log(ComplexNumber newBase);
        ComplexNumber Log10();
        ComplexNumber Pow(ComplexNumber b);
        ComplexNumber Pow(int b);
        ComplexNumber Sqrt();
        ComplexNumber Sin();
        ComplexNumber Cos();
        ComplexNumber Tan();
        ComplexNumber Asin();
        ComplexNumber Acos();
        ComplexNumber Atan();
        ComplexNumber Sinh();
        ComplexNumber Cosh();
        ComplexNumber Tanh();
        ComplexNumber Asinh();
        ComplexNumber Acosh();
        ComplexNumber Atanh();
        /// <summary>
        /// The part, magnitude and angle queries return RealNumber because their values are real.
        /// </summary>
        RealNumber Real();
        RealNumber Imag();
        RealNumber Abs();
        RealNumber Angle();
        ComplexNumber Conj();
    }
}
