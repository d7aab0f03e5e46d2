/*
 * Declares the COM contract of a single real number: setting and reading it as a double,
 * serialization to files, bytes and XML, zero tests, and scalar math returning RealNumber results.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.Core.Interface
{
    /// <summary>
    /// The Guid fixes the COM identity of this interface; changing it breaks callers built against
    /// it.
    /// </summary>
    [Guid("35d28f12-65ab-485a-9017-2f8921791530")]
    [ComVisible(true)]
    public interface IRealNumber 
    {
        //constructors
        void InitDbl(double value);

        //returns the value as double
        double DblValue();

        //Serializers
        int memsize { get; }
        void Debug();
        void BinarySerialize(String filepath);
        /// <summary>
        /// Deserializers return the loaded number rather than being void.
        /// </summary>
        RealNumber BinaryDeserialize(String filepath);
        byte[] BinarySerializeToByteArray();
        RealNumber BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(String filepath);
        RealNumber XmlDeserialize(String filepath);
        string XmlSerializeToString();
        RealNumber XmlDeserializeFromString(string xml_string);

        //returns true if the number is zero
        bool IsZero();
        bool IsNotZero();
        /// <summary>
        /// Zero and One are instance properties because a COM interface carries no static members.
        /// </summary>
        RealNumber Zero { get; }
        RealNumber One { get; }

        RealNumber Add(RealNumber b);
        RealNumber Subtract(RealNumber b);
        RealNumber Negative();
        RealNumber Multiply(RealNumber b);
        RealNumber Divide(RealNumber b);
        RealNumber Exp();
        RealNumber Log();
        RealNumber Log(RealNumber newBase);
        RealNumber Log10();
        RealNumber Pow(RealNumber b);
        /// <summary>
        /// Pow has an integer-exponent overload next to the RealNumber one.
        /// </summary>
        RealNumber Pow(int b);
        RealNumber Sqrt();
        RealNumber Sin();
        RealNumber Cos();
        RealNumber Tan();
        RealNumber Asin();
        RealNumber Acos();
        RealNumber Atan();
        RealNumber Sinh();
        RealNumber Cosh();
        RealNumber Tanh();
        RealNumber Asinh();
        RealNumber Acosh();
        RealNumber Atanh();
        RealNumber Abs();
        RealNumber Sign();
        /// <summary>
        /// Sign and Atan2 exist here but not on the complex number interface.
        /// </summary>
        RealNumber Atan2(RealNumber b);
    }
}
