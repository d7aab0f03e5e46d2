/*
 * Declares the COM-visible contract for one real value with uncertainty, extending ILinProp. Init
 * overloads set it from a value with standard uncertainty and IDof, from a value alone, or from a
 * value plus input objects with matching double differences. Queries return scalar results as
 * RealNumber and matrix-like results as RealArray. Serialization, zero tests, the Zero and One
 * values and scalar arithmetic follow, each arithmetic result typed RealUncNumber.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;

namespace Sellania.UncLibCOM.LinProp.Interface 
{
    [
        Guid("f94be208-1345-4874-ae36-ab140e895684"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IRealUncNumber : ILinProp
    {
        void Init(RealNumber value, double stdunc, double idof);
        void Init(RealNumber value);
        /// <summary>
        /// sys_inputs may be passed as a RealUncNumber array or as a RealUncArray. The
        /// implementation turns both into the same flat UncNumber array before use.
        /// </summary>
        void Init(double value, RealUncNumber[] sys_inputs, double[] sys_diffs);
        void Init(double value, RealUncArray sys_inputs, double[] sys_diffs);
        RealNumber GetValue();
        RealNumber GetFcnValue();
        RealNumber GetStdUnc();
        RealNumber GetIDof();
        RealNumber GetMoment(int n);
        RealArray GetCoverageInterval(double p);
        RealArray GetJacobi();
        RealArray GetCovariance();
        RealArray GetCorrelation();
        RealArray GetJacobi2(ILinProp other);
        RealArray GetUncComponent(ILinProp other);
        void InitDbl(double value);
        double DblValue();
        /// <summary>
        /// The new modifier hides any same-named member inherited from ILinProp, so calls made here
        /// bind to these RealUncNumber-typed declarations.
        /// </summary>
        new int memsize { get; }
        new void Debug();
        new void BinarySerialize(string filepath);
        new RealUncNumber BinaryDeserialize(string filepath);
        new byte[] BinarySerializeToByteArray();
        new RealUncNumber BinaryDeserializeFromByteArray(byte[] data);
        new void XmlSerialize(string filepath);
        new RealUncNumber XmlDeserialize(string filepath);
        new string XmlSerializeToString();
        new RealUncNumber XmlDeserializeFromString(string xml_string);
        new bool IsZero();
        new bool IsNotZero();

        RealUncNumber Zero { get; }
        RealUncNumber One { get; }
        RealUncNumber Add(RealUncNumber b);
        RealUncNumber Subtract(RealUncNumber b);
        RealUncNumber Negative();
        RealUncNumber Multiply(RealUncNumber b);
        RealUncNumber Divide(RealUncNumber b);
        RealUncNumber Exp();
        RealUncNumber Log();
        RealUncNumber Log(RealUncNumber newBase);
        RealUncNumber Log10();
        RealUncNumber Pow(RealUncNumber b);
        RealUncNumber Pow(int b);
        RealUncNumber Sqrt();
        RealUncNumber Sin();
        RealUncNumber Cos();
        RealUncNumber Tan();
        RealUncNumber Asin();
        RealUncNumber Acos();
        RealUncNumber Atan();
        RealUncNumber Sinh();
        RealUncNumber Cosh();
        RealUncNumber Tanh();
        RealUncNumber Asinh();
        RealUncNumber Acosh();
        RealUncNumber Atanh();
        RealUncNumber Abs();
        RealUncNumber Sign();
        RealUncNumber Atan2(RealUncNumber b);
    }
}
