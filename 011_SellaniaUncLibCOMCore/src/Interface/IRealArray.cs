/*
 * Declares the COM contract of a real-valued array of any rank. It covers loading and reading a
 * flat double array, shape queries, and element access by one, two, three or N indices. It also
 * covers initializers for sizes, zeros, ones and identity, reshaping, transposition,
 * concatenation, serialization and elementwise math. The Init, Zeros, Ones, Reshape, Identity and
 * InterchangeRows groups return nothing, so any effect lands on the instance itself; the other
 * members return a result.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.Core.Interface
{
    /// <summary>
    /// The Guid fixes this interface's COM identity; altering it breaks callers built against it.
    /// </summary>
    [Guid("179fe2da-bdae-4a70-ba0a-a7dd41c52676")]
    [ComVisible(true)]
    public interface IRealArray 
    {
        #region Init Double Arrays
        /// <summary>
        /// Values cross as one flat double array; no shape argument is taken here.
        /// </summary>
        void InitDbl(double[] value);
        double[] DblValue(); 
        #endregion

        //Return Dimensions properties
        int ndims { get; }
        int[] size { get; }
        int numel { get; }
        bool IsMatrix { get; }
        bool IsRowVector { get; }
        bool IsColVector { get; }


        #region Indexing functions
        RealNumber GetItem1d(int index1);
        RealNumber GetItem2d(int index1, int index2);
        RealNumber GetItem3d(int index1, int index2, int index3);
        /// <summary>
        /// Index-array forms cover ranks past the fixed 1d, 2d and 3d overloads.
        /// </summary>
        RealNumber GetItemNd(int[] indices);

        void SetItem1d(int index1, RealNumber value);
        void SetItem2d(int index1, int index2, RealNumber value);
        void SetItem3d(int index1, int index2, int index3, RealNumber value);
        void SetItemNd(int[] indices, RealNumber value);
        #endregion

        #region Constructors
        void Init1d(int n1);
        void Init2d(int n1, int n2);
        void Init3d(int n1, int n2, int n3);
        /// <summary>
        /// Sizes for any rank come in an int array.
        /// </summary>
        void InitNd(int[] size);
        void Init1dData(RealNumber[] data);
        void Init2dData(RealNumber[,] data);
        void Init3dData(RealNumber[,,] data);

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
        RealArray Copy();
        void Identity(int n);
        void InterchangeRows(int index_1, int index_2);
        #endregion

        #region Matlab functions
        RealArray Transpose();
        RealArray HorzCat(RealArray b);
        RealArray VertCat(RealArray b);
        #endregion

        #region Serializers
        int memsize { get; }
        void Debug();
        void BinarySerialize(String filepath);
        /// <summary>
        /// Deserializers return a RealArray instead of being void, so the loaded data is taken from
        /// the return value.
        /// </summary>
        RealArray BinaryDeserialize(String filepath);
        byte[] BinarySerializeToByteArray();
        RealArray BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(String filepath);
        RealArray XmlDeserialize(String filepath);
        String XmlSerializeToString();
        RealArray XmlDeserializeFromString(string xml_string);
        #endregion

        #region Math Functions
        /// <summary>
        /// Scalar operations come in L and R pairs with parameters b and a, naming the side the
        /// scalar takes; for subtraction and division the side changes the result.
        /// </summary>
        RealArray LAdd(RealNumber b);
        RealArray LSubtract(RealNumber b);
        RealArray LMultiply(RealNumber b);
        RealArray LDivide(RealNumber b);
        RealArray RAdd(RealNumber a);
        RealArray RSubtract(RealNumber a);
        RealArray RMultiply(RealNumber a);
        RealArray RDivide(RealNumber a);
        RealArray Add(RealArray b);
        RealArray Subtract(RealArray b);
        RealArray Negative();
        RealArray Multiply(RealArray b);
        RealArray Divide(RealArray b);
        RealArray Exp();
        RealArray Log();
        RealArray Log(RealArray newBase);
        RealArray Log10();
        RealArray Pow(RealArray b);
        RealArray Pow(int b);
        RealArray Sqrt();
        RealArray Sin();
        RealArray Cos();
        RealArray Tan();
        RealArray Asin();
        RealArray Acos();
        RealArray Atan();
        RealArray Sinh();
        RealArray Cosh();
        RealArray Tanh();
        RealArray Asinh();
        RealArray Acosh();
        RealArray Atanh();
        /// <summary>
        /// Unlike the complex array, Abs returns the same RealArray type, and Sign and Atan2 appear
        /// in place of Real, Imag, Angle and Conj.
        /// </summary>
        RealArray Abs();
        RealArray Sign();
        RealArray Atan2(RealArray b);
        #endregion

    }
}
