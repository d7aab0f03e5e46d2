/*
 * Declares the COM contract of an array of complex uncertain values: building it from complex or
 * real data, reading results back as plain ComplexArray or RealArray, indexing and reshaping it,
 * serializing it, and elementwise arithmetic and functions. Members that produce an array return
 * the concrete ComplexUncArray, and single elements travel as ComplexUncNumber. GetJacobi2 and
 * GetUncComponent take their other operand as IDistProp, which supplies an UncList.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;

namespace Sellania.UncLibCOM.DistProp.Interface 
{
    /// <summary>
    /// COM identifies the interface by this Guid, so adding, removing, reordering or retyping
    /// members below without a new Guid changes the layout under clients built against it.
    /// </summary>
    [
        Guid("2701052a-ce7f-47fd-bb07-1624bd16c5fa"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IComplexUncArray : IDistProp
    {
        /// <summary>
        /// COM has no overloads: the type library export keeps Init for the first of these four and
        /// renames the rest Init_2, Init_3 and Init_4 in declaration order, so moving a line
        /// changes the name a client must call.
        /// </summary>
        void Init(ComplexArray value, RealArray covariance, ComplexArray idof);
        void Init(ComplexArray value, RealArray covariance, double idof);
        void Init(ComplexArray a);
        void Init(RealArray a);
        /// <summary>
        /// GetValue, GetFcnValue, GetStdUnc, GetIDof and GetMoment return ComplexArray, while
        /// GetCoverageInterval, GetJacobi, GetCovariance and GetCorrelation return RealArray even
        /// for complex data.
        /// </summary>
        ComplexArray GetValue();
        ComplexArray GetFcnValue();
        ComplexArray GetStdUnc();
        ComplexArray GetIDof();
        ComplexArray GetMoment(int n);
        RealArray GetCoverageInterval(double p);
        RealArray GetJacobi();
        RealArray GetCovariance();
        RealArray GetCorrelation();
        RealArray GetJacobi2(IDistProp other);
        RealArray GetUncComponent(IDistProp other);
        void InitReIm(RealUncArray real, RealUncArray imag);
        void InitRe(RealUncArray real);
        void InitDblReIm(double[] real, double[] imag);
        void InitDbl(double[] real);
        double[] DblRealValue();
        double[] DblImagValue();
        ComplexUncArray CTranspose();

        // IRealArray methods
        int ndims { get; }
        int[] size { get; }
        int numel { get; }
        bool IsMatrix { get; }
        bool IsRowVector { get; }
        bool IsColVector { get; }
        /// <summary>
        /// Element access has fixed-arity 1d, 2d and 3d forms plus an Nd form that takes one int
        /// array of indices for any number of dimensions.
        /// </summary>
        ComplexUncNumber GetItem1d(int index1);
        ComplexUncNumber GetItem2d(int index1, int index2);
        ComplexUncNumber GetItem3d(int index1, int index2, int index3);
        ComplexUncNumber GetItemNd(int[] indices);
        void SetItem1d(int index1, ComplexUncNumber value);
        void SetItem2d(int index1, int index2, ComplexUncNumber value);
        void SetItem3d(int index1, int index2, int index3, ComplexUncNumber value);
        void SetItemNd(int[] indices, ComplexUncNumber value);
        /// <summary>
        /// The creation families use a distinct name per dimension count rather than overloads, so
        /// each keeps its own name in the exported type library.
        /// </summary>
        void Init1d(int n1);
        void Init2d(int n1, int n2);
        void Init3d(int n1, int n2, int n3);
        void InitNd(int[] size);
        void Init1dData(ComplexUncNumber[] data);
        void Init2dData(ComplexUncNumber[,] data);
        void Init3dData(ComplexUncNumber[,,] data);
        void Zeros1d(int n1);
        void Zeros2d(int n1, int n2);
        void Zeros3d(int n1, int n2, int n3);
        void ZerosNd(int[] size);
        void Ones1d(int n1);
        void Ones2d(int n1, int n2);
        void Ones3d(int n1, int n2, int n3);
        void OnesNd(int[] size);
        void Reshape(int[] size);
        ComplexUncArray Copy();
        void Identity(int n);
        void InterchangeRows(int index_1, int index_2);
        ComplexUncArray Transpose();
        ComplexUncArray HorzCat(ComplexUncArray b);
        ComplexUncArray VertCat(ComplexUncArray b);

        // IComplexArray methods
        int memsize { get; }
        void Debug();
        void BinarySerialize(string filepath);
        ComplexUncArray BinaryDeserialize(string filepath);
        byte[] BinarySerializeToByteArray();
        ComplexUncArray BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(string filepath);
        ComplexUncArray XmlDeserialize(string filepath);
        string XmlSerializeToString();
        ComplexUncArray XmlDeserializeFromString(string xml_string);
        ComplexUncArray LAdd(ComplexUncNumber b);
        ComplexUncArray LSubtract(ComplexUncNumber b);
        ComplexUncArray LMultiply(ComplexUncNumber b);
        ComplexUncArray LDivide(ComplexUncNumber b);
        ComplexUncArray RAdd(ComplexUncNumber a);
        ComplexUncArray RSubtract(ComplexUncNumber a);
        ComplexUncArray RMultiply(ComplexUncNumber a);
        ComplexUncArray RDivide(ComplexUncNumber a);
        ComplexUncArray Add(ComplexUncArray b);
        ComplexUncArray Subtract(ComplexUncArray b);
        ComplexUncArray Negative();
        ComplexUncArray Multiply(ComplexUncArray b);
        ComplexUncArray Divide(ComplexUncArray b);
        ComplexUncArray Exp();
        ComplexUncArray Log();
        /// <summary>
        /// Log and Pow are overloaded, so COM clients see the second of each as Log_2 and Pow_2.
        /// </summary>
        ComplexUncArray Log(ComplexUncArray newBase);
        ComplexUncArray Log10();
        ComplexUncArray Pow(ComplexUncArray b);
        ComplexUncArray Pow(int b);
        ComplexUncArray Sqrt();
        ComplexUncArray Sin();
        ComplexUncArray Cos();
        ComplexUncArray Tan();
        ComplexUncArray Asin();
        ComplexUncArray Acos();
        ComplexUncArray Atan();
        ComplexUncArray Sinh();
        ComplexUncArray Cosh();
        ComplexUncArray Tanh();
        ComplexUncArray Asinh();
        ComplexUncArray Acosh();
        ComplexUncArray Atanh();
        /// <summary>
        /// Real, Imag, Abs and Angle are the only members that return a RealUncArray; Conj keeps
        /// the array complex.
        /// </summary>
        RealUncArray Real();
        RealUncArray Imag();
        RealUncArray Abs();
        RealUncArray Angle();
        ComplexUncArray Conj();

    }
}
