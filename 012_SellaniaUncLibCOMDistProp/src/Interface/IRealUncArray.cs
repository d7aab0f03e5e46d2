/*
 * Declares the COM contract of an array of real uncertain values: creating it from values with
 * covariance and idof, from doubles or by shape, reading results back as RealArray, indexing,
 * reshaping and joining it, serializing it, and elementwise math. New arrays come back as
 * RealUncArray and single elements travel as RealUncNumber. The Guid together with the order and
 * signatures of the members fixes the layout early-bound COM clients depend on.
 */
using System;

using Sellania.UncLibCOM.Core;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    /// <summary>
    /// Array counterpart of IRealUncNumber; it shares the same readout methods through IDistProp.
    /// </summary>
    [Guid("f3e6b56c-7312-44e5-aed2-a5070925a984")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IRealUncArray : IDistProp
    {
        //构造函数
        void Init(RealArray value, RealArray covariance, RealArray idof);
        /// <summary>
        /// With the Init above and below it is exported as Init, Init_2 and Init_3 in declaration
        /// order, so moving one renames it for COM clients.
        /// </summary>
        void Init(RealArray value, RealArray covariance, double idof);
        void Init(RealArray a);


        //统一的结果读出方式
        RealArray GetValue();
        /// <summary>
        /// Like GetValue, every readout here, GetMoment and GetIDof included, returns a RealArray.
        /// </summary>
        RealArray GetFcnValue();
        RealArray GetStdUnc();
        RealArray GetIDof();
        RealArray GetMoment(int n);
        RealArray GetCoverageInterval(double p);
        RealArray GetJacobi();
        RealArray GetCovariance();
        RealArray GetCorrelation();

        RealArray GetJacobi2(IDistProp other);
        RealArray GetUncComponent(IDistProp other);




        //自定义方法
        void InitDbl(double[] value);
        double[] DblValue();

        //------------------------------------------------------------
        //自定义方法
        //------------------------------------------------------------
        int ndims { get; }
        int[] size { get; }
        int numel { get; }
        bool IsMatrix { get; }

        bool IsRowVector { get; }

        bool IsColVector { get; }

        //数据访问
        RealUncNumber GetItem1d(int index1);
        /// <summary>
        /// Element access has separate 1d, 2d and 3d names and an Nd form taking an int array, so
        /// none of them are overloads.
        /// </summary>
        RealUncNumber GetItem2d(int index1, int index2);
        RealUncNumber GetItem3d(int index1, int index2, int index3);
        RealUncNumber GetItemNd(int[] indices);

        void SetItem1d(int index1, RealUncNumber value);
        void SetItem2d(int index1, int index2, RealUncNumber value);
        void SetItem3d(int index1, int index2, int index3, RealUncNumber value);
        void SetItemNd(int[] indices, RealUncNumber value);

        /// <summary>
        /// Init, Init*Data, Zeros and Ones each come in 1d, 2d and 3d forms, and all but the Data
        /// family also in an Nd form taking an int array size.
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

        /// <summary>
        /// Identity and InterchangeRows return nothing, so any effect is on this array, whereas
        /// Transpose, HorzCat and VertCat return a RealUncArray.
        /// </summary>
        void Identity(int n);
        void InterchangeRows(int index_1, int index_2);
        RealUncArray Transpose();

        RealUncArray HorzCat(RealUncArray b);
        RealUncArray VertCat(RealUncArray b);

        int memsize { get; }
        void Debug();
        /// <summary>
        /// Serialization comes in file, byte array and string pairs, and each Deserialize returns
        /// its result as a RealUncArray.
        /// </summary>
        void BinarySerialize(string filepath);
        RealUncArray BinaryDeserialize(string filepath);
        byte[] BinarySerializeToByteArray();
        RealUncArray BinaryDeserializeFromByteArray(byte[] data);
        void XmlSerialize(string filepath);
        RealUncArray XmlDeserialize(string filepath);
        string XmlSerializeToString();
        RealUncArray XmlDeserializeFromString(string xml_string);


        //------------------------------------------------------------
        //数学重载
        //------------------------------------------------------------

        RealUncArray LAdd(RealUncNumber b);
        /// <summary>
        /// The L and R forms pair every element with one RealUncNumber, named b in the L forms and
        /// a in the R forms.
        /// </summary>
        RealUncArray LSubtract(RealUncNumber b);
        RealUncArray LMultiply(RealUncNumber b);
        RealUncArray LDivide(RealUncNumber b);
        RealUncArray RAdd(RealUncNumber a);
        RealUncArray RSubtract(RealUncNumber a);
        RealUncArray RMultiply(RealUncNumber a);
        RealUncArray RDivide(RealUncNumber a);

        RealUncArray Add(RealUncArray b);
        RealUncArray Subtract(RealUncArray b);
        RealUncArray Negative();
        RealUncArray Multiply(RealUncArray b);
        RealUncArray Divide(RealUncArray b);

        RealUncArray Exp();
        /// <summary>
        /// Log and Pow are overloaded here too and reach COM clients as Log_2 and Pow_2 for the
        /// second form.
        /// </summary>
        RealUncArray Log();
        RealUncArray Log(RealUncArray newBase);
        RealUncArray Log10();
        RealUncArray Pow(RealUncArray b);
        RealUncArray Pow(int b);
        RealUncArray Sqrt();
        //三角函数
        RealUncArray Sin();
        RealUncArray Cos();
        RealUncArray Tan();
        RealUncArray Asin();
        RealUncArray Acos();
        RealUncArray Atan();
        //双曲函数
        RealUncArray Sinh();
        RealUncArray Cosh();
        RealUncArray Tanh();
        RealUncArray Asinh();
        RealUncArray Acosh();
        RealUncArray Atanh();

        //实数形式独占
        RealUncArray Abs();
        /// <summary>
        /// Sign and Atan2 have no counterpart in the complex array, and Abs here stays a
        /// RealUncArray.
        /// </summary>
        RealUncArray Sign();
        RealUncArray Atan2(RealUncArray b);



 

    }
}
