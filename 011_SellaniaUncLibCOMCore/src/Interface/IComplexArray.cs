/*
 * Declares the COM-visible contract of a complex-valued array of any rank. It covers filling the
 * array from real and imaginary parts, reading its shape, and getting and setting elements by one,
 * two, three or N indices. It also covers shaping with zeros, ones or an identity, serializing to
 * files, bytes or XML, and elementwise math. The Init, Zeros, Ones, Reshape, Identity and
 * InterchangeRows groups return nothing, so any effect they have lands on the instance they are
 * called on. Members typed ComplexArray or RealArray hand back their result instead.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.Core.Interface
{
    /// <summary>
    /// The Guid fixes the COM identity of this interface; COM callers bind to it, so changing it
    /// breaks callers built against it.
    /// </summary>
    [Guid("1b9f3753-bab5-4187-9122-38444abfa564")]
    [ComVisible(true)]
    public interface IComplexArray
    {
        #region Init Double Arrays
        /// <summary>
        /// Two ways to fill values: from wrapped RealArray parts here, or from raw double arrays
        /// through InitDblReIm and InitDbl.
        /// </summary>
        void InitReIm(RealArray real, RealArray imag);
        void InitRe(RealArray real);
        void InitDblReIm(double[] real, double[] imag);
        void InitDbl(double[] real);
        /// <summary>
        /// Real and imaginary parts come back as separate double arrays, the counterparts of
        /// InitDblReIm.
        /// </summary>
        double[] DblRealValue();
        double[] DblImagValue(); 
        #endregion

        ComplexArray CTranspose();

        //Return Dimensions properties
        int ndims { get; }
        int[] size { get; }
        int numel { get; }
        bool IsMatrix { get; }
        bool IsRowVector { get; }
        bool IsColVector { get; }


        #region Indexing functions
        ComplexNumber GetItem1d(int index1);
        ComplexNumber GetItem2d(int index1, int index2);
        ComplexNumber GetItem3d(int index1, int index2, int index3);
        /// <summary>
        /// The Nd forms take an index array, reaching ranks beyond the fixed 1d, 2d and 3d
        /// overloads.
        /// </summary>
        ComplexNumber GetItemNd(int[] indices);

        void SetItem1d(int index1, ComplexNumber value);
        void SetItem2d(int index1, int index2, ComplexNumber value);
        void SetItem3d(int index1, int index2, int index3, ComplexNumber value);
        void SetItemNd(int[] indices, ComplexNumber value);
        #endregion

        #region Constructors
        void Init1d(int n1);
        void Init2d(int n1, int n2);
        void Init3d(int n1, int n2, int n3);
        void InitNd(int[] size);
        void Init1dData(ComplexNumber[] data);
        void Init2dData(ComplexNumber[,] data);
        void Init3dData(ComplexNumber[,,] data);

        void Zeros1d(int n1);
        void Zeros2d(int n1, int n2);
        void Zeros3d(int n1, int n2, int n3);
        void ZerosNd(int[] size);

        void Ones1d(int n1);
        void Ones2d(int n1, int n2);
        void Ones3d(int n1, int n2, int n3);
        void OnesNd(int[] size);
        #endregion

        #region Methods
        void Reshape(int[] size);
        ComplexArray Copy();
        void Identity(int n);
        void InterchangeRows(int index_1, int index_2);
        #endregion

        #region Matlab functions
        ComplexArray Transpose();
        ComplexArray HorzCat(ComplexArray b);
        ComplexArray VertCat(ComplexArray b);
        #endregion

        #region Serializers
        int memsize { get; }
        void Debug();
        void BinarySerialize(String filepath);
        /// <summary>
        /// Deserializers return a ComplexArray instead of being void, so the caller takes the
        /// loaded array from the return value.
        /// </summary>
        ComplexArray BinaryDeserialize(String filepath);
        byte[] BinarySerializeToByteArray();
        ComplexArray BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(String filepath);
        ComplexArray XmlDeserialize(String filepath);
        String XmlSerializeToString();
        ComplexArray XmlDeserializeFromString(string xml_string);
        #endregion


        #region Math Functions
        /// <summary>
        /// The scalar forms come in L and R pairs whose parameter is named b and a, marking which
        /// side of the operation the scalar sits on; for LSubtract versus RSubtract and LDivide
        /// versus RDivide that side changes the result.
        /// </summary>
        ComplexArray LAdd(ComplexNumber b);
        ComplexArray LSubtract(ComplexNumber b);
        ComplexArray LMultiply(ComplexNumber b);
        ComplexArray LDivide(ComplexNumber b);
        ComplexArray RAdd(ComplexNumber a);
        ComplexArray RSubtract(ComplexNumber a);
        ComplexArray RMultiply(ComplexNumber a);
        ComplexArray RDivide(ComplexNumber a);
        ComplexArray Add(ComplexArray b);
        ComplexArray Subtract(ComplexArray b);
        ComplexArray Negative();
        ComplexArray Multiply(ComplexArray b);
        ComplexArray Divide(ComplexArray b);
        ComplexArray Exp();
        ComplexArray Log();
        ComplexArray Log(ComplexArray newBase);
        ComplexArray Log10();
        ComplexArray Pow(ComplexArray b);
        ComplexArray Pow(int b);
        ComplexArray Sqrt();
        ComplexArray Sin();
        ComplexArray Cos();
        ComplexArray Tan();
        ComplexArray Asin();
        ComplexArray Acos();
        ComplexArray Atan();
        ComplexArray Sinh();
        ComplexArray Cosh();
        ComplexArray Tanh();
        ComplexArray Asinh();
        ComplexArray Acosh();
        ComplexArray Atanh();
        /// <summary>
        /// Real, Imag, Abs and Angle yield RealArray because their values are real.
        /// </summary>
        RealArray Real();
        RealArray Imag();
        RealArray Abs();
        RealArray Angle();
        ComplexArray Conj();
        #endregion        
    }
}
