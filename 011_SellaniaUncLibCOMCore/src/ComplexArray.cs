/*
 * A COM-visible complex n-dimensional array that wraps one inner ComplexNArray held in the field i
 * and forwards every interface member to it. The two implicit conversions let this wrapper be
 * passed wherever the inner type is expected, and let inner results be handed back as
 * ComplexArray. Queries, element access and in-place setup (Init*, Zeros*, Ones*, Reshape,
 * Identity) act on i itself. Arithmetic, transcendental, transpose, copy and deserialize calls
 * return whatever the inner call yields, typed as ComplexArray. Only the Init*dData methods do
 * work here: they copy COM-side elements into inner complex arrays before forwarding.
 */
using System;
using System.Runtime.InteropServices;

using Sellania.UncLibCOM.Core.Interface;
using RealNArray = Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.Core.Number>;
using ComplexNArray = Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.Core.Number>;
using Complex = Sellania.UncLib.Core.Complex<Sellania.UncLib.Core.Number>;

namespace Sellania.UncLibCOM.Core
{
    /// <summary>
    /// ClassInterfaceType.None hides the class's own members from COM, so clients reach them only
    /// through IComplexArray. The Guid fixes the class id that registered clients look up, so
    /// changing it breaks them.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IComplexArray))]
    [Guid("609775dc-3b29-4034-a5c8-b8b9aaddb082")]
    public class ComplexArray : IComplexArray
    {
        #region C#-Stuff
        /// <summary>
        /// Wraps an inner array without copying it. The new wrapper and the caller share the same
        /// ComplexNArray instance, so changes through either are seen by both.
        /// </summary>
        public static implicit operator ComplexArray(ComplexNArray a)
        {
            // The object initializer runs after the constructor, so the empty array made there is
            // replaced by a. A null a is stored as is.
            return new ComplexArray() { i = a };
        }
        /// <summary>
        /// Hands out the very instance held in i. A null wrapper throws NullReferenceException on
        /// the field access.
        /// </summary>
        public static implicit operator ComplexNArray(ComplexArray a)
        {
            return a.i;
        }
        #endregion C#-Stuff

        #region Interface-Methods-and-Interface-Properties
        /// <summary>
        /// Gives every new wrapper a usable empty inner array, so queries and in-place Init calls
        /// never see a null i.
        /// </summary>
        public ComplexArray()
        {
            i = new ComplexNArray();
        }

        public void InitReIm(RealArray real, RealArray imag)
        {
            this.i.InitReIm(real, imag);
        }

        public void InitRe(RealArray real)
        {
            this.i.InitRe(real);
        }

        public void InitDblReIm(double[] real, double[] imag)
        {
            this.i.InitDblReIm(real, imag);
        }

        public void InitDbl(double[] real)
        {
            this.i.InitDbl(real);
        }

        public double[] DblRealValue()
        {
            return this.i.DblRealValue();
        }

        public double[] DblImagValue()
        {
            return this.i.DblImagValue();
        }

        /// <summary>
        /// Like the other ComplexArray-returning members, this hands back what the inner call
        /// yields, typed as ComplexArray through the conversion above.
        /// </summary>
        public ComplexArray CTranspose()
        {
            return i.CTranspose();
        }

        /// <summary>
        /// These properties read i on every access, so they reflect later in-place calls such as
        /// Reshape or InitNd rather than a cached shape.
        /// </summary>
        public int ndims => i.ndims;

        public int[] size => i.size;

        public int numel => i.numel;

        public bool IsMatrix => i.IsMatrix;

        public bool IsRowVector => i.IsRowVector;

        public bool IsColVector => i.IsColVector;

        /// <summary>
        /// No index checking happens here; out-of-range handling and the index base are whatever
        /// the inner array does.
        /// </summary>
        public ComplexNumber GetItem1d(int index1)
        {
            return i.GetItem1d(index1);
        }

        public ComplexNumber GetItem2d(int index1, int index2)
        {
            return i.GetItem2d(index1, index2);
        }

        public ComplexNumber GetItem3d(int index1, int index2, int index3)
        {
            return i.GetItem3d(index1, index2, index3);
        }

        public ComplexNumber GetItemNd(int[] indices)
        {
            return i.GetItemNd(indices);
        }

        public void SetItem1d(int index1, ComplexNumber value)
        {
            i.SetItem1d(index1, value);
        }

        public void SetItem2d(int index1, int index2, ComplexNumber value)
        {
            i.SetItem2d(index1, index2, value);
        }

        public void SetItem3d(int index1, int index2, int index3, ComplexNumber value)
        {
            i.SetItem3d(index1, index2, index3, value);
        }

        public void SetItemNd(int[] indices, ComplexNumber value)
        {
            i.SetItemNd(indices, value);
        }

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
        /// Converts element by element because ComplexNumber[] and Complex[] are different array
        /// types; each assignment uses an element conversion. A null data throws at data.Length,
        /// while an empty array forwards a zero-length one.
        /// </summary>
        public void Init1dData(ComplexNumber[] data)
        {
            int n1 = data.Length;
            var data_cpp = new Complex[n1];
            for (int z1 = 0; z1 < n1; z1++)
            {
                data_cpp[z1] = data[z1];
            }
            i.Init1dData(data_cpp);
        }

        /// <summary>
        /// Copies in row-major loop order while keeping the shape. For a 2 by 3 input, n1 = 2 and
        /// n2 = 3, so six elements go from data[z1, z2] to data_cpp[z1, z2].
        /// </summary>
        public void Init2dData(ComplexNumber[,] data)
        {
            int n1 = data.GetLength(0);
            int n2 = data.GetLength(1);
            var data_cpp = new Complex[n1, n2];
            for (int z1 = 0; z1 < n1; z1++)
            {
                for (int z2 = 0; z2 < n2; z2++)
                {
                    data_cpp[z1, z2] = data[z1, z2];
                }
            }
            i.Init2dData(data_cpp);
        }

        /// <summary>
        /// Same shape-preserving copy as the 2-d case. For example, 2 by 2 by 4 gives n1 = 2, n2 =
        /// 2 and n3 = 4, so 16 elements are converted before the inner call.
        /// </summary>
        public void Init3dData(ComplexNumber[,,] data)
        {
            int n1 = data.GetLength(0);
            int n2 = data.GetLength(1);
            int n3 = data.GetLength(2);
            var data_cpp = new Complex[n1, n2, n3];
            for (int z1 = 0; z1 < n1; z1++)
            {
                for (int z2 = 0; z2 < n2; z2++)
                {
                    for (int z3 = 0; z3 < n3; z3++)
                    {
                        data_cpp[z1, z2, z3] = data[z1, z2, z3];
                    }
                }
            }
            i.Init3dData(data_cpp);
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
        /// Acts on i in place. Whether the element count must match the old shape is up to the
        /// inner array.
        /// </summary>
        public void Reshape(int[] size)
        {
            i.Reshape(size);
        }

        /// <summary>
        /// The returned wrapper holds whatever instance the inner Copy returns, not the instance
        /// held in i.
        /// </summary>
        public ComplexArray Copy()
        {
            return i.Copy();
        }

        public void Identity(int n)
        {
            i.Identity(n);
        }

        public void InterchangeRows(int index_1, int index_2)
        {
            i.InterchangeRows(index_1, index_2);
        }

        public ComplexArray Transpose()
        {
            return i.Transpose();
        }

        /// <summary>
        /// The argument b passes through the conversion to ComplexNArray, so a null b throws
        /// NullReferenceException before the inner call runs. The same holds for VertCat, Add,
        /// Subtract, Multiply, Divide, Pow and Log with an array argument.
        /// </summary>
        public ComplexArray HorzCat(ComplexArray b)
        {
            return i.HorzCat(b);
        }

        public ComplexArray VertCat(ComplexArray b)
        {
            return i.VertCat(b);
        }

        public int memsize => i.memsize;

        public void Debug()
        {
            i.Debug();
        }

        /// <summary>
        /// The file path is passed through unchanged, and all file handling and format choices stay
        /// with the inner array.
        /// </summary>
        public void BinarySerialize(string filepath)
        {
            i.BinarySerialize(filepath);
        }

        public ComplexArray BinaryDeserialize(string filepath)
        {
            return i.BinaryDeserialize(filepath);
        }

        public byte[] BinarySerializeToByteArray()
        {
            return i.BinarySerializeToByteArray();
        }

        public ComplexArray BinaryDeserializeFromByteArray(byte[] data)
        {
            return i.BinaryDeserializeFromByteArray(data);
        }

        public void XmlSerialize(string filepath)
        {
            i.XmlSerialize(filepath);
        }

        public ComplexArray XmlDeserialize(string filepath)
        {
            return i.XmlDeserialize(filepath);
        }

        public string XmlSerializeToString()
        {
            return i.XmlSerializeToString();
        }

        public ComplexArray XmlDeserializeFromString(string xml_string)
        {
            return i.XmlDeserializeFromString(xml_string);
        }

        /// <summary>
        /// These L* and R* members take a single ComplexNumber, unlike Add and the related members
        /// below, which take a whole ComplexArray.
        /// </summary>
        public ComplexArray LAdd(ComplexNumber b)
        {
            return i.LAdd(b);
        }

        public ComplexArray LSubtract(ComplexNumber b)
        {
            return i.LSubtract(b);
        }

        public ComplexArray LMultiply(ComplexNumber b)
        {
            return i.LMultiply(b);
        }

        public ComplexArray LDivide(ComplexNumber b)
        {
            return i.LDivide(b);
        }

        public ComplexArray RAdd(ComplexNumber a)
        {
            return i.RAdd(a);
        }

        public ComplexArray RSubtract(ComplexNumber a)
        {
            return i.RSubtract(a);
        }

        public ComplexArray RMultiply(ComplexNumber a)
        {
            return i.RMultiply(a);
        }

        public ComplexArray RDivide(ComplexNumber a)
        {
            return i.RDivide(a);
        }

        public ComplexArray Add(ComplexArray b)
        {
            return i.Add(b);
        }

        public ComplexArray Subtract(ComplexArray b)
        {
            return i.Subtract(b);
        }

        public ComplexArray Negative()
        {
            return i.Negative();
        }

        public ComplexArray Multiply(ComplexArray b)
        {
            return i.Multiply(b);
        }

        public ComplexArray Divide(ComplexArray b)
        {
            return i.Divide(b);
        }

        public ComplexArray Exp()
        {
            return i.Exp();
        }

        public ComplexArray Log()
        {
            return i.Log();
        }

        /// <summary>
        /// This overload of Log is picked when a ComplexArray is passed. The one without arguments
        /// forwards to the inner one-argument-free Log.
        /// </summary>
        public ComplexArray Log(ComplexArray newBase)
        {
            return i.Log(newBase);
        }

        public ComplexArray Log10()
        {
            return i.Log10();
        }

        public ComplexArray Pow(ComplexArray b)
        {
            return i.Pow(b);
        }

        /// <summary>
        /// C# picks this overload for an int argument and the ComplexArray overload above for an
        /// array. Each one forwards to the matching inner overload.
        /// </summary>
        public ComplexArray Pow(int b)
        {
            return i.Pow(b);
        }

        public ComplexArray Sqrt()
        {
            return i.Sqrt();
        }

        public ComplexArray Sin()
        {
            return i.Sin();
        }

        public ComplexArray Cos()
        {
            return i.Cos();
        }

        public ComplexArray Tan()
        {
            return i.Tan();
        }

        public ComplexArray Asin()
        {
            return i.Asin();
        }

        public ComplexArray Acos()
        {
            return i.Acos();
        }

        public ComplexArray Atan()
        {
            return i.Atan();
        }

        public ComplexArray Sinh()
        {
            return i.Sinh();
        }

        public ComplexArray Cosh()
        {
            return i.Cosh();
        }

        public ComplexArray Tanh()
        {
            return i.Tanh();
        }

        public ComplexArray Asinh()
        {
            return i.Asinh();
        }

        public ComplexArray Acosh()
        {
            return i.Acosh();
        }

        public ComplexArray Atanh()
        {
            return i.Atanh();
        }

        /// <summary>
        /// Real, Imag, Abs and Angle leave the complex type and return RealArray.
        /// </summary>
        public RealArray Real()
        {
            return i.Real();
        }

        public RealArray Imag()
        {
            return i.Imag();
        }

        public RealArray Abs()
        {
            return i.Abs();
        }

        public RealArray Angle()
        {
            return i.Angle();
        }

        public ComplexArray Conj()
        {
            return i.Conj();
        }
        #endregion Interface-Methods-and-Interface-Properties

        /// <summary>
        /// The wrapped array. It is set by the constructor, or replaced through the implicit
        /// conversion, and every member reads it.
        /// </summary>
        private ComplexNArray i;
    }
}
