/*
 * Declares the COM contract of a single complex uncertain value: initializing it, reading results
 * back, serializing it, and complex arithmetic and elementary functions. The math members return a
 * ComplexUncNumber, or a RealUncNumber for the real-valued parts, and IDistProp adds access to the
 * UncList behind the value.
 */
using System;

using Sellania.UncLibCOM.Core;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [Guid("3feec8b3-d6e4-4b3b-9413-4d7b13d9b309")]
    public interface IComplexUncNumber : IDistProp
    {

        /// <summary>
        /// Exported as Init, Init_2, Init_3 and Init_4 in this order; covariance is a RealArray
        /// even though the value is complex.
        /// </summary>
        void Init(ComplexNumber value, RealArray covariance, ComplexNumber idof);
        void Init(ComplexNumber value, RealArray covariance, double idof);
        void Init(ComplexNumber value);
        void Init(RealNumber value);

        
        /// <summary>
        /// Point readouts come back as ComplexNumber, while the coverage interval, Jacobi,
        /// covariance and correlation come back as RealArray.
        /// </summary>
        ComplexNumber GetValue();
        ComplexNumber GetFcnValue();
        ComplexNumber GetStdUnc();
        ComplexNumber GetIDof();
        ComplexNumber GetMoment(int n);
        RealArray GetCoverageInterval(double p);
        RealArray GetJacobi();
        RealArray GetCovariance();
        RealArray GetCorrelation();

        /// <summary>
        /// Takes an IDistProp so that real and complex uncertain values can be mixed in one call.
        /// </summary>
        RealArray GetJacobi2(IDistProp other);
        RealArray GetUncComponent(IDistProp other);






        //自身的特殊功能
        void InitReIm(RealUncNumber real, RealUncNumber imag);
        /// <summary>
        /// InitReIm above and InitRe take RealUncNumber parts, InitDblReIm and InitDbl plain
        /// doubles; DblRealValue and DblImagValue return the parts as doubles.
        /// </summary>
        void InitRe(RealUncNumber real);
        void InitDblReIm(double real, double imag);
        void InitDbl(double real);
        double DblRealValue();
        double DblImagValue();

//-----------------------------------------------------------------------------------------
        //MatObject
        int memsize { get; }
        void Debug();
        void BinarySerialize(string filepath);
        ComplexUncNumber BinaryDeserialize(string filepath);
        byte[] BinarySerializeToByteArray();
        ComplexUncNumber BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(string filepath);
        ComplexUncNumber XmlDeserialize(string filepath);
        string XmlSerializeToString();
        ComplexUncNumber XmlDeserializeFromString(string xml_string);

        //------------------------------------------------------------
        //数学重载
        //------------------------------------------------------------
        bool IsZero();
        bool IsNotZero();

        /// <summary>
        /// Zero and One have only getters, so COM clients can read them but not assign them.
        /// </summary>
        ComplexUncNumber Zero { get; }
        ComplexUncNumber One { get; }

        ComplexUncNumber Add(ComplexUncNumber b);
        ComplexUncNumber Subtract(ComplexUncNumber b);
        ComplexUncNumber Negative();
        ComplexUncNumber Multiply(ComplexUncNumber b);
        ComplexUncNumber Divide(ComplexUncNumber b);

        ComplexUncNumber Exp();
        /// <summary>
        /// Log and Pow are overloaded, so COM clients call the second of each as Log_2 and Pow_2.
        /// </summary>
        ComplexUncNumber Log();
        ComplexUncNumber Log(ComplexUncNumber newBase);
        ComplexUncNumber Log10();
        ComplexUncNumber Pow(ComplexUncNumber b);
        ComplexUncNumber Pow(int b);
        ComplexUncNumber Sqrt();
        //三角函数
        ComplexUncNumber Sin();
        ComplexUncNumber Cos();
        ComplexUncNumber Tan();
        ComplexUncNumber Asin();
        ComplexUncNumber Acos();
        ComplexUncNumber Atan();
        //双曲函数
        ComplexUncNumber Sinh();
        ComplexUncNumber Cosh();
        ComplexUncNumber Tanh();
        ComplexUncNumber Asinh();
        ComplexUncNumber Acosh();
        ComplexUncNumber Atanh();
        //复数形式独占
        RealUncNumber Real();
        /// <summary>
        /// Real above, Imag, Abs and Angle are the only members returning a RealUncNumber; Conj
        /// stays complex.
        /// </summary>
        RealUncNumber Imag();
        RealUncNumber Abs();
        RealUncNumber Angle();
        ComplexUncNumber Conj();





    }
}
