/*
 * Declares the COM-visible contract for an array of real values with uncertainty, extending
 * ILinProp. Setup calls fill it from values with covariances and IDof data, from a value array
 * with an input array and a difference array, from plain doubles, or from fixed named test
 * problems. Queries return values, uncertainty data and sensitivities as RealArray. Shape
 * handling, element access, serialization and element-wise arithmetic follow, returning
 * RealUncArray for transformed results. Unlike the complex array, it adds GetJacobi3 and
 * GetUncComponent2 for several other objects at once, plus Sign and Atan2.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [
        Guid("ae3c5f33-f896-4a85-8c2b-a1aaf25bd21d"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IRealUncArray : ILinProp
    {
        /// <summary>
        /// The second overload replaces the IDof array with one double.
        /// </summary>
        void Init(RealArray value, RealArray covariance, RealArray idof);
        void Init(RealArray value, RealArray covariance, double idof);
        void Init(RealArray a);
        /// <summary>
        /// Each Load method takes no arguments, so the data it loads is fixed by the
        /// implementation.
        /// </summary>
        void LoadJCGM101TestProblem1();
        void LoadJCGM101TestProblem2();
        void LoadJCGM101TestProblem3();
        void LoadJCGM101TestProblem4();
        void LoadMatlabGumLinAlgTestProblem1();
        void LoadMatlabGumLinAlgTestProblem2();
        void LoadMatlabGumLinAlgTestProblem3();
        void LoadMatlabGumLinAlgTestProblem4();
        void LoadMatlabGumLinAlgTestProblem5();
        void LoadMatlabGumNumLibPolyFitTestProblem();
        void LoadMatlabGumNumLibPolyValTestProblem();
        void LoadMatlabGumNumLibInterpolationTestProblem();
        /// <summary>
        /// This overload takes the inputs as a RealUncArray and the differences as a RealArray,
        /// whereas RealUncNumber.Init takes the differences as double[].
        /// </summary>
        void Init(RealArray value, RealUncArray sys_input, RealArray sys_diff);
        RealArray GetValue();
        RealArray GetFcnValue();
        RealArray GetStdUnc();
        RealArray GetIDof();
        RealArray GetMoment(int n);
        RealArray GetCoverageInterval(double p);
        RealArray GetJacobi();
        RealArray GetCovariance();
        RealArray GetCorrelation();
        RealArray GetJacobi2(ILinProp other);
        /// <summary>
        /// GetJacobi3 and GetUncComponent2 take an array of ILinProp, so several other objects are
        /// handled in one call.
        /// </summary>
        RealArray GetJacobi3(ILinProp[] others);
        RealArray GetUncComponent(ILinProp other);
        RealArray GetUncComponent2(ILinProp[] others);
        /// <summary>
        /// InitDbl and DblValue exchange the values as a flat double array.
        /// </summary>
        void InitDbl(double[] value);
        double[] DblValue();

        // IRealArray methods
        int ndims { get; }
        /// <summary>
        /// RealUncNumber.Init(double, RealUncArray, double[]) relies on GetItem1d accepting every
        /// index from 0 to numel - 1 to flatten an array of any shape.
        /// </summary>
        int[] size { get; }
        int numel { get; }
        bool IsMatrix { get; }
        bool IsRowVector { get; }
        bool IsColVector { get; }
        /// <summary>
        /// Element access has 1d, 2d and 3d forms, plus an Nd form that takes an int array of
        /// indices for any rank.
        /// </summary>
        RealUncNumber GetItem1d(int index1);
        RealUncNumber GetItem2d(int index1, int index2);
        RealUncNumber GetItem3d(int index1, int index2, int index3);
        RealUncNumber GetItemNd(int[] indices);
        void SetItem1d(int index1, RealUncNumber value);
        void SetItem2d(int index1, int index2, RealUncNumber value);
        void SetItem3d(int index1, int index2, int index3, RealUncNumber value);
        void SetItemNd(int[] indices, RealUncNumber value);
        /// <summary>
        /// Sizes for Init, Zeros and Ones follow the same 1d, 2d, 3d and Nd pattern. The Data forms
        /// take the elements themselves.
        /// </summary>
        void Init1d(int n1);
        void Init2d(int n1, int n2);
        void Init3d(int n1, int n2, int n3);
        void InitNd(int[] size);
        void Init1dData(RealUncNumber[] data);
        void Init2dData(RealUncNumber[,] data);
        void Init3dData(RealUncNumber[,,] data);
        void Zeros1d(int n1);
        void Zeros2d(int n1, int n2);
        void Zeros3d(int n1, int n2, int n3);
        void ZerosNd(int[] size);
        void Ones1d(int n1);
        void Ones2d(int n1, int n2);
        void Ones3d(int n1, int n2, int n3);
        void OnesNd(int[] size);
        void Reshape(int[] size);
        RealUncArray Copy();
        void Identity(int n);
        void InterchangeRows(int index_1, int index_2);
        RealUncArray Transpose();
        RealUncArray HorzCat(RealUncArray b);
        RealUncArray VertCat(RealUncArray b);

        // IRealArray methods
        new int memsize { get; }
        new void Debug();
        new void BinarySerialize(string filepath);
        new RealUncArray BinaryDeserialize(string filepath);
        new byte[] BinarySerializeToByteArray();
        new RealUncArray BinaryDeserializeFromByteArray(byte[] data);
        new void XmlSerialize(string filepath);
        new RealUncArray XmlDeserialize(string filepath);
        new string XmlSerializeToString();
        new RealUncArray XmlDeserializeFromString(string xml_string);
        /// <summary>
        /// The scalar is named b in the L forms and a in the R forms, following the a-op-b naming
        /// of Add and Subtract.
        /// </summary>
        new RealUncArray LAdd(RealUncNumber b);
        new RealUncArray LSubtract(RealUncNumber b);
        new RealUncArray LMultiply(RealUncNumber b);
        new RealUncArray LDivide(RealUncNumber b);
        new RealUncArray RAdd(RealUncNumber a);
        new RealUncArray RSubtract(RealUncNumber a);
        new RealUncArray RMultiply(RealUncNumber a);
        new RealUncArray RDivide(RealUncNumber a);
        new RealUncArray Add(RealUncArray b);
        new RealUncArray Subtract(RealUncArray b);
        new RealUncArray Negative();
        new RealUncArray Multiply(RealUncArray b);
        new RealUncArray Divide(RealUncArray b);
        new RealUncArray Exp();
        new RealUncArray Log();
        new RealUncArray Log(RealUncArray newBase);
        new RealUncArray Log10();
        new RealUncArray Pow(RealUncArray b);
        new RealUncArray Pow(int b);
        new RealUncArray Sqrt();
        new RealUncArray Sin();
        new RealUncArray Cos();
        new RealUncArray Tan();
        new RealUncArray Asin();
        new RealUncArray Acos();
        new RealUncArray Atan();
        new RealUncArray Sinh();
        new RealUncArray Cosh();
        new RealUncArray Tanh();
        new RealUncArray Asinh();
        new RealUncArray Acosh();
        new RealUncArray Atanh();
        new RealUncArray Abs();
        /// <summary>
        /// Sign and Atan2 have no counterpart in IComplexUncArray.
        /// </summary>
        new RealUncArray Sign();
        new RealUncArray Atan2(RealUncArray b);

    }
}
