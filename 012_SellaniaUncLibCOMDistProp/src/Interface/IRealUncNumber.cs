/*
 * Declares the COM contract for a real number with uncertainty: initialising it, reading its
 * value, uncertainty and derived arrays, serializing it, and computing with it. The arithmetic,
 * function and deserialize members return RealUncNumber, so each step of a calculation yields
 * another object with the same contract.
 */
using System;

using Sellania.UncLibCOM.Core;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    /// <summary>
    /// COM clients bind to this interface by the GUID below, so changing it breaks clients built
    /// against it. Inheriting IDistProp lets any implementer be passed as the operand of GetJacobi2
    /// and GetUncComponent.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [Guid("c942a9cb-3547-421b-9945-9ef89deb8717")]
    public interface IRealUncNumber : IDistProp
    {
        bool IsConst { get; }

        //构造函数
        void Init(RealNumber value, double stdunc, double idof);
        /// <summary>
        /// Supplies a value only, with no standard uncertainty or idof.
        /// </summary>
        void Init(RealNumber value);
        /// <summary>
        /// These two overloads take the same systematic inputs, either as an array of wrappers or
        /// as a RealUncArray. In both, sys_diffs is passed alongside the inputs.
        /// </summary>
        void Init(double value, RealUncNumber[] sys_inputs, double[] sys_diffs);
        void Init(double value, RealUncArray sys_inputs, double[] sys_diffs);

        //统一的结果读出方式
        RealNumber GetValue();
        RealNumber GetFcnValue();
        RealNumber GetStdUnc();
        RealNumber GetIDof();
        RealNumber GetMoment(int n);
        RealArray GetCoverageInterval(double p);
        RealArray GetJacobi();
        RealArray GetCovariance();
        RealArray GetCorrelation();

        /// <summary>
        /// Taking IDistProp rather than RealUncNumber means the other operand can be any IDistProp
        /// implementation.
        /// </summary>
        RealArray GetJacobi2(IDistProp other);
        RealArray GetUncComponent(IDistProp other);




        //特殊处理
        void InitDbl(double value);
        /// <summary>
        /// InitDbl and DblValue use a plain double and bypass RealNumber.
        /// </summary>
        double DblValue();

//-----------------------------------------------------------------------------------------
        //MatObject
        int memsize { get; }
        void Debug();
        void BinarySerialize(string filepath);
        RealUncNumber BinaryDeserialize(string filepath);
        byte[] BinarySerializeToByteArray();
        RealUncNumber BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(string filepath);
        RealUncNumber XmlDeserialize(string filepath);
        string XmlSerializeToString();
        RealUncNumber XmlDeserializeFromString(string xml_string);

        //------------------------------------------------------------
        //数学重载
        //------------------------------------------------------------
        bool IsZero();
        bool IsNotZero();

        /// <summary>
        /// Zero and One are instance properties, so a client reads them from an existing number.
        /// </summary>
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
        /// <summary>
        /// A separate overload, so an integer exponent binds here rather than to
        /// Pow(RealUncNumber).
        /// </summary>
        RealUncNumber Pow(int b);
        RealUncNumber Sqrt();
        //三角函数
        RealUncNumber Sin();
        RealUncNumber Cos();
        RealUncNumber Tan();
        RealUncNumber Asin();
        RealUncNumber Acos();
        RealUncNumber Atan();
        //双曲函数
        RealUncNumber Sinh();
        RealUncNumber Cosh();
        RealUncNumber Tanh();
        RealUncNumber Asinh();
        RealUncNumber Acosh();
        RealUncNumber Atanh();

        //实数形式独占
        RealUncNumber Abs();
        RealUncNumber Sign();
        RealUncNumber Atan2(RealUncNumber b);




    }
}
