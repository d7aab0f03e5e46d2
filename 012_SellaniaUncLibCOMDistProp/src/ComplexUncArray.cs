/*
 * Wraps a complex N-dimensional array of uncertain numbers so COM clients can build, reshape,
 * combine and query it. Every member forwards to the single field i. The Init overloads that take
 * values and covariance replace i with an array built by the DistPropUnc helper. The shape, item
 * and arithmetic members work on the current i. Uncertainty queries pass i, or its UncList form,
 * to static DistPropUnc methods and cast the result to the COM array types ComplexArray or
 * RealArray. Members that return an array give a new ComplexUncArray or RealUncArray and leave i
 * as it is, so callers must keep the returned object.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.DistProp;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.DistProp.Interface;
using System;
using System.Runtime.InteropServices;
using DistPropUnc = Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.DistProp.UncList, Sellania.UncLib.DistProp.UncNumber>;

namespace Sellania.UncLibCOM.DistProp
{

    /// <summary>
    /// ClassInterfaceType.None stops .NET from generating a class interface, so COM clients see
    /// IComplexUncArray as the default interface; the fixed Guid keeps the class identity stable
    /// across registrations.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("f87210f9-d352-4987-b851-390065ea8713")]
    [ComDefaultInterface(typeof(IComplexUncArray))]
    public class ComplexUncArray : IComplexUncArray, IDistProp
    {
        /// <summary>
        /// Holds all of this object's state; every member reads or calls through it, and the Init
        /// overloads that use DistPropUnc reassign it.
        /// </summary>
        private ComplexNArray<UncNumber> i;

        /// <summary>
        /// Wraps an existing ComplexNArray by storing it in i as given, without converting its
        /// elements; the casts to ComplexUncArray used below rely on conversions like this one.
        /// </summary>
        public static implicit operator ComplexUncArray(ComplexNArray<UncNumber> a)
        {
            return new ComplexUncArray
            {
                i = a
            };
        }

        /// <summary>
        /// Hands back the stored field itself, so a wrapper can be passed wherever a
        /// ComplexNArray&lt;UncNumber&gt; is expected, as HorzCat, Add and the other binary
        /// operations do with their argument.
        /// </summary>
        public static implicit operator ComplexNArray<UncNumber>(ComplexUncArray a)
        {
            return a.i;
        }

        /// <summary>
        /// Starts from an empty ComplexNArray so that members called before any Init still have an
        /// instance to forward to.
        /// </summary>
        public ComplexUncArray()
        {
            i = new ComplexNArray<UncNumber>();
        }

        /// <summary>
        /// Gives the list form of the array, which GetJacobi2 and GetUncComponent read from the
        /// other operand through the IDistProp interface.
        /// </summary>
        public UncList unclist
        {
            get
            {
                return (UncList)i;
            }
        }

        /// <summary>
        /// Builds a fresh array from nominal values, a covariance matrix and a per-element complex
        /// idof array. The RealArray covariance is converted to jagged Number rows first, and the
        /// previous i is replaced rather than updated.
        /// </summary>
        public void Init(ComplexArray value, RealArray covariance, ComplexArray idof)
        {
            i = DistPropUnc.ComplexUncNArray((ComplexNArray<Number>)value, (Number[][])covariance, (ComplexNArray<Number>)idof);
        }

        /// <summary>
        /// Same as the overload above, but one scalar idof is passed for the whole array instead of
        /// a per-element array.
        /// </summary>
        public void Init(ComplexArray value, RealArray covariance, double idof)
        {
            i = DistPropUnc.ComplexUncNArray((ComplexNArray<Number>)value, (Number[][])covariance, idof);
        }

        /// <summary>
        /// Replaces i with an array built from complex values alone, with no covariance or idof
        /// arguments given.
        /// </summary>
        public void Init(ComplexArray a)
        {
            i = DistPropUnc.ComplexUncNArray((ComplexNArray<Number>)a);
        }

        /// <summary>
        /// Replaces i with an array built from real values only, which DistPropUnc turns into a
        /// complex uncertain array.
        /// </summary>
        public void Init(RealArray a)
        {
            i = DistPropUnc.ComplexUncNArray((RealNArray<Number>)a);
        }

        /// <summary>
        /// GetValue and the three getters below pass i directly to DistPropUnc and convert the
        /// complex result to the COM ComplexArray type.
        /// </summary>
        public ComplexArray GetValue()
        {
            return (ComplexArray)DistPropUnc.GetValue(i);
        }

        public ComplexArray GetFcnValue()
        {
            return (ComplexArray)DistPropUnc.GetFcnValue(i);
        }

        public ComplexArray GetStdUnc()
        {
            return (ComplexArray)DistPropUnc.GetStdUnc(i);
        }

        public ComplexArray GetIDof()
        {
            return (ComplexArray)DistPropUnc.GetIDof(i);
        }

        /// <summary>
        /// The order n is passed through to DistPropUnc.GetMoment unchecked; any range rule for n
        /// is enforced there.
        /// </summary>
        public ComplexArray GetMoment(int n)
        {
            return (ComplexArray)DistPropUnc.GetMoment(i, n);
        }

        /// <summary>
        /// This query and the ones below convert i to its UncList form before calling DistPropUnc,
        /// and return a RealArray rather than a complex one.
        /// </summary>
        public RealArray GetCoverageInterval(double p)
        {
            return (RealArray)DistPropUnc.GetCoverageInterval((UncList)i, p);
        }

        public RealArray GetJacobi()
        {
            return (RealArray)DistPropUnc.GetJacobi((UncList)i);
        }

        public RealArray GetCovariance()
        {
            return (RealArray)DistPropUnc.GetCovariance((UncList)i);
        }

        public RealArray GetCorrelation()
        {
            return (RealArray)DistPropUnc.GetCorrelation((UncList)i);
        }

        /// <summary>
        /// Reads the second operand through IDistProp.unclist, so any IDistProp implementation can
        /// be passed; a null argument throws before DistPropUnc is called.
        /// </summary>
        public RealArray GetJacobi2(IDistProp other)
        {
            return (RealArray)DistPropUnc.GetJacobi2((UncList)i, other.unclist);
        }

        /// <summary>
        /// Like GetJacobi2, pairs this array's list with the other operand's list and returns the
        /// result as a RealArray.
        /// </summary>
        public RealArray GetUncComponent(IDistProp other)
        {
            return (RealArray)DistPropUnc.GetUncComponent((UncList)i, other.unclist);
        }

        /// <summary>
        /// Unlike the Init overloads above, this and the next three calls are made on the current
        /// i, and the field is not reassigned here.
        /// </summary>
        public void InitReIm(RealUncArray real, RealUncArray imag)
        {
            // Each RealUncArray is cast to RealNArray<UncNumber> before being passed in.
            i.InitReIm((RealNArray<UncNumber>)real, (RealNArray<UncNumber>)imag);
        }

        public void InitRe(RealUncArray real)
        {
            i.InitRe((RealNArray<UncNumber>)real);
        }

        public void InitDblReIm(double[] real, double[] imag)
        {
            i.InitDblReIm(real, imag);
        }

        public void InitDbl(double[] real)
        {
            i.InitDbl(real);
        }

        /// <summary>
        /// Returns plain doubles, dropping the uncertainty information; DblImagValue does the same
        /// for the imaginary parts.
        /// </summary>
        public double[] DblRealValue()
        {
            return i.DblRealValue();
        }

        public double[] DblImagValue()
        {
            return i.DblImagValue();
        }

        /// <summary>
        /// The result of i is cast back to ComplexUncArray, so the caller receives a new wrapper
        /// and this object keeps its own i.
        /// </summary>
        public ComplexUncArray CTranspose()
        {
            return (ComplexUncArray)i.CTranspose();
        }

        public int ndims
        {
            get
            {
                return i.ndims;
            }
        }

        public int[] size
        {
            get
            {
                return i.size;
            }
        }

        public int numel
        {
            get
            {
                return i.numel;
            }
        }

        public bool IsMatrix
        {
            get
            {
                return i.IsMatrix;
            }
        }

        public bool IsRowVector
        {
            get
            {
                return i.IsRowVector;
            }
        }

        public bool IsColVector
        {
            get
            {
                return i.IsColVector;
            }
        }

        /// <summary>
        /// The getters cast the stored Complex&lt;UncNumber&gt; to ComplexUncNumber, and the
        /// setters below cast in the other direction; index checks happen inside the inner array.
        /// </summary>
        public ComplexUncNumber GetItem1d(int index1)
        {
            return (ComplexUncNumber)i.GetItem1d(index1);
        }

        public ComplexUncNumber GetItem2d(int index1, int index2)
        {
            return (ComplexUncNumber)i.GetItem2d(index1, index2);
        }

        public ComplexUncNumber GetItem3d(int index1, int index2, int index3)
        {
            return (ComplexUncNumber)i.GetItem3d(index1, index2, index3);
        }

        public ComplexUncNumber GetItemNd(int[] indices)
        {
            return (ComplexUncNumber)i.GetItemNd(indices);
        }

        public void SetItem1d(int index1, ComplexUncNumber value)
        {
            i.SetItem1d(index1, (Complex<UncNumber>)value);
        }

        public void SetItem2d(int index1, int index2, ComplexUncNumber value)
        {
            i.SetItem2d(index1, index2, (Complex<UncNumber>)value);
        }

        public void SetItem3d(int index1, int index2, int index3, ComplexUncNumber value)
        {
            i.SetItem3d(index1, index2, index3, (Complex<UncNumber>)value);
        }

        public void SetItemNd(int[] indices, ComplexUncNumber value)
        {
            i.SetItemNd(indices, (Complex<UncNumber>)value);
        }

        /// <summary>
        /// The Init, Zeros and Ones sizing calls act on the current i and return nothing.
        /// </summary>
        public void Init1d(int n1)
        {
            i.Init1d(n1);
        }

        public void Init2d(int n1, int n2)
        {
            i.Init2d(n1, n2);
        }

        public void Init3d(int n1, int n2, int n3)
        {
            i.Init3d(n1, n2, n3);
        }

        public void InitNd(int[] size)
        {
            i.InitNd(size);
        }

        /// <summary>
        /// Converts each COM element into a Complex&lt;UncNumber&gt; array of the same length
        /// before passing it on. An empty input skips the loop and passes an empty array.
        /// </summary>
        public void Init1dData(ComplexUncNumber[] data)
        {
            int index_1;
            int n_1 = data.Length;
            Complex<UncNumber>[] tmp = new Complex<UncNumber>[n_1];
            for (index_1 = 0; index_1 < n_1; index_1++) tmp[index_1] = (Complex<UncNumber>)data[index_1];
            i.Init1dData(tmp);
        }

        /// <summary>
        /// Copies in row-major order with the second index innermost. For a 2-by-3 input, n_1 is 2
        /// and n_2 is 3, giving six casts from [0,0] through [1,2], and tmp keeps the same 2-by-3
        /// shape.
        /// </summary>
        public void Init2dData(ComplexUncNumber[,] data)
        {
            int index_1;
            int index_2;
            int n_1 = data.GetLength(0);
            int n_2 = data.GetLength(1);
            Complex<UncNumber>[,] tmp = new Complex<UncNumber>[n_1, n_2];
            for (index_1 = 0; index_1 < n_1; index_1++)
                for (index_2 = 0; index_2 < n_2; index_2++)
                    tmp[index_1, index_2] = (Complex<UncNumber>)data[index_1, index_2];
            i.Init2dData(tmp);
        }

        /// <summary>
        /// Same element-by-element conversion as Init2dData, extended to three dimensions with the
        /// third index innermost.
        /// </summary>
        public void Init3dData(ComplexUncNumber[,,] data)
        {
            int index_1;
            int index_2;
            int index_3;
            int n_1 = data.GetLength(0);
            int n_2 = data.GetLength(1);
            int n_3 = data.GetLength(2);
            Complex<UncNumber>[,,] tmp = new Complex<UncNumber>[n_1, n_2, n_3];
            for (index_1 = 0; index_1 < n_1; index_1++)
                for (index_2 = 0; index_2 < n_2; index_2++)
                    for (index_3 = 0; index_3 < n_3; index_3++)
                        tmp[index_1, index_2, index_3] = (Complex<UncNumber>)data[index_1, index_2, index_3];
            i.Init3dData(tmp);
        }

        public void Zeros1d(int n1)
        {
            i.Zeros1d(n1);
        }

        public void Zeros2d(int n1, int n2)
        {
            i.Zeros2d(n1, n2);
        }

        public void Zeros3d(int n1, int n2, int n3)
        {
            i.Zeros3d(n1, n2, n3);
        }

        public void ZerosNd(int[] size)
        {
            i.ZerosNd(size);
        }

        public void Ones1d(int n1)
        {
            i.Ones1d(n1);
        }

        public void Ones2d(int n1, int n2)
        {
            i.Ones2d(n1, n2);
        }

        public void Ones3d(int n1, int n2, int n3)
        {
            i.Ones3d(n1, n2, n3);
        }

        public void OnesNd(int[] size)
        {
            i.OnesNd(size);
        }

        /// <summary>
        /// Reshape changes i in place; Copy, Transpose, HorzCat and VertCat below return new
        /// wrappers instead.
        /// </summary>
        public void Reshape(int[] size)
        {
            i.Reshape(size);
        }

        public ComplexUncArray Copy()
        {
            return (ComplexUncArray)i.Copy();
        }

        public void Identity(int n)
        {
            i.Identity(n);
        }

        public void InterchangeRows(int index_1, int index_2)
        {
            i.InterchangeRows(index_1, index_2);
        }

        public ComplexUncArray Transpose()
        {
            return (ComplexUncArray)i.Transpose();
        }

        public ComplexUncArray HorzCat(ComplexUncArray b)
        {
            return (ComplexUncArray)i.HorzCat((ComplexNArray<UncNumber>)b);
        }

        public ComplexUncArray VertCat(ComplexUncArray b)
        {
            return (ComplexUncArray)i.VertCat((ComplexNArray<UncNumber>)b);
        }

        public int memsize
        {
            get
            {
                return i.memsize;
            }
        }

        public void Debug()
        {
            i.Debug();
        }

        public void BinarySerialize(string filepath)
        {
            i.BinarySerialize(filepath);
        }

        /// <summary>
        /// The deserialized array is only returned and i is not reassigned, so the caller must use
        /// the return value; the same holds for the other Deserialize methods below.
        /// </summary>
        public ComplexUncArray BinaryDeserialize(string filepath)
        {
            return (ComplexUncArray)i.BinaryDeserialize(filepath);
        }

        public byte[] BinarySerializeToByteArray()
        {
            return i.BinarySerializeToByteArray();
        }

        public ComplexUncArray BinaryDeserializeFromByteArray(byte[] data)
        {
            return (ComplexUncArray)i.BinaryDeserializeFromByteArray(data);
        }

        public void XmlSerialize(string filepath)
        {
            i.XmlSerialize(filepath);
        }

        public ComplexUncArray XmlDeserialize(string filepath)
        {
            return (ComplexUncArray)i.XmlDeserialize(filepath);
        }

        public string XmlSerializeToString()
        {
            return i.XmlSerializeToString();
        }

        public ComplexUncArray XmlDeserializeFromString(string xml_string)
        {
            return (ComplexUncArray)i.XmlDeserializeFromString(xml_string);
        }

        /// <summary>
        /// The L methods pass the scalar under the parameter name b and the R methods under a;
        /// which side of the operation this array takes is decided inside ComplexNArray.
        /// </summary>
        public ComplexUncArray LAdd(ComplexUncNumber b)
        {
            return (ComplexUncArray)i.LAdd((Complex<UncNumber>)b);
        }

        public ComplexUncArray LSubtract(ComplexUncNumber b)
        {
            return (ComplexUncArray)i.LSubtract((Complex<UncNumber>)b);
        }

        public ComplexUncArray LMultiply(ComplexUncNumber b)
        {
            return (ComplexUncArray)i.LMultiply((Complex<UncNumber>)b);
        }

        public ComplexUncArray LDivide(ComplexUncNumber b)
        {
            return (ComplexUncArray)i.LDivide((Complex<UncNumber>)b);
        }

        public ComplexUncArray RAdd(ComplexUncNumber a)
        {
            return (ComplexUncArray)i.RAdd((Complex<UncNumber>)a);
        }

        public ComplexUncArray RSubtract(ComplexUncNumber a)
        {
            return (ComplexUncArray)i.RSubtract((Complex<UncNumber>)a);
        }

        public ComplexUncArray RMultiply(ComplexUncNumber a)
        {
            return (ComplexUncArray)i.RMultiply((Complex<UncNumber>)a);
        }

        public ComplexUncArray RDivide(ComplexUncNumber a)
        {
            return (ComplexUncArray)i.RDivide((Complex<UncNumber>)a);
        }

        /// <summary>
        /// Add, Subtract, Multiply and Divide convert the other wrapper back to
        /// ComplexNArray&lt;UncNumber&gt; through the implicit operator before calling i.
        /// </summary>
        public ComplexUncArray Add(ComplexUncArray b)
        {
            return (ComplexUncArray)i.Add((ComplexNArray<UncNumber>)b);
        }

        public ComplexUncArray Subtract(ComplexUncArray b)
        {
            return (ComplexUncArray)i.Subtract((ComplexNArray<UncNumber>)b);
        }

        public ComplexUncArray Negative()
        {
            return (ComplexUncArray)i.Negative();
        }

        public ComplexUncArray Multiply(ComplexUncArray b)
        {
            return (ComplexUncArray)i.Multiply((ComplexNArray<UncNumber>)b);
        }

        public ComplexUncArray Divide(ComplexUncArray b)
        {
            return (ComplexUncArray)i.Divide((ComplexNArray<UncNumber>)b);
        }

        public ComplexUncArray Exp()
        {
            return (ComplexUncArray)i.Exp();
        }

        public ComplexUncArray Log()
        {
            return (ComplexUncArray)i.Log();
        }

        /// <summary>
        /// Passes the base as a whole array rather than a scalar, unlike the one-argument Log and
        /// Log10 above.
        /// </summary>
        public ComplexUncArray Log(ComplexUncArray newBase)
        {
            return (ComplexUncArray)i.Log((ComplexNArray<UncNumber>)newBase);
        }

        public ComplexUncArray Log10()
        {
            return (ComplexUncArray)i.Log10();
        }

        public ComplexUncArray Pow(ComplexUncArray b)
        {
            return (ComplexUncArray)i.Pow((ComplexNArray<UncNumber>)b);
        }

        /// <summary>
        /// Takes an int exponent, unlike the overload above, which takes an array of uncertain
        /// complex exponents.
        /// </summary>
        public ComplexUncArray Pow(int b)
        {
            return (ComplexUncArray)i.Pow(b);
        }

        public ComplexUncArray Sqrt()
        {
            return (ComplexUncArray)i.Sqrt();
        }

        public ComplexUncArray Sin()
        {
            return (ComplexUncArray)i.Sin();
        }

        public ComplexUncArray Cos()
        {
            return (ComplexUncArray)i.Cos();
        }

        public ComplexUncArray Tan()
        {
            return (ComplexUncArray)i.Tan();
        }

        public ComplexUncArray Asin()
        {
            return (ComplexUncArray)i.Asin();
        }

        public ComplexUncArray Acos()
        {
            return (ComplexUncArray)i.Acos();
        }

        public ComplexUncArray Atan()
        {
            return (ComplexUncArray)i.Atan();
        }

        public ComplexUncArray Sinh()
        {
            return (ComplexUncArray)i.Sinh();
        }

        public ComplexUncArray Cosh()
        {
            return (ComplexUncArray)i.Cosh();
        }

        public ComplexUncArray Tanh()
        {
            return (ComplexUncArray)i.Tanh();
        }

        public ComplexUncArray Asinh()
        {
            return (ComplexUncArray)i.Asinh();
        }

        public ComplexUncArray Acosh()
        {
            return (ComplexUncArray)i.Acosh();
        }

        public ComplexUncArray Atanh()
        {
            return (ComplexUncArray)i.Atanh();
        }

        /// <summary>
        /// Real, Imag, Abs and Angle change the element type and return a RealUncArray; Conj stays
        /// complex.
        /// </summary>
        public RealUncArray Real()
        {
            return (RealUncArray)i.Real();
        }

        public RealUncArray Imag()
        {
            return (RealUncArray)i.Imag();
        }

        public RealUncArray Abs()
        {
            return (RealUncArray)i.Abs();
        }

        public RealUncArray Angle()
        {
            return (RealUncArray)i.Angle();
        }

        public ComplexUncArray Conj()
        {
            return (ComplexUncArray)i.Conj();
        }
    }
}
