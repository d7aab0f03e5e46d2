/*
 * Exposes an n-dimensional real array and a three-part result to COM by wrapping the generic
 * RealNArray<Number> and RealLuResult<Number> in non-generic classes, because COM cannot consume
 * generic types. Each wrapper holds one private field and forwards every interface member to it.
 * At the boundary, RealNumber arguments are cast to Number going in and back coming out, and any
 * RealNArray<Number> returned is rewrapped through an implicit operator. The operators between
 * wrapper and wrapped type hand over the same instance rather than a copy, so a wrapper and the
 * generic code it is passed to share state.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;

namespace Sellania.UncLibCOM.Core
{
    namespace Interface
    {
        /// <summary>
        /// The fixed GUID keeps the interface identity stable across rebuilds and registrations.
        /// InterfaceIsDual lets COM clients bind either early through the vtable or late through
        /// IDispatch. Because the class below exposes no class interface, these members are the
        /// only ones COM clients can reach.
        /// </summary>
        [Guid("fd7ec973-c63b-4d7e-8d75-c685f390a151")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        [ComVisible(true)]
        public interface IRealArray
        {
            /// <summary>
            /// These two members exchange plain double arrays, which COM can marshal without
            /// knowing any of the library's own element types.
            /// </summary>
            void InitDbl(double[] value);
            double[] DblValue();

            int ndims { get; }
            int[] size { get; }
            int numel { get; }
            bool IsMatrix { get; }
            bool IsRowVector { get; }
            bool IsColVector { get; }

            /// <summary>
            /// Access is split by dimension count so that COM clients get fixed-arity methods.
            /// GetItemNd and SetItemNd take an index array of any length for higher ranks.
            /// </summary>
            RealNumber GetItem1d(int index1);
            RealNumber GetItem2d(int index1, int index2);
            RealNumber GetItem3d(int index1, int index2, int index3);
            RealNumber GetItemNd(int[] indices);
            void SetItem1d(int index1, RealNumber value);
            void SetItem2d(int index1, int index2, RealNumber value);
            void SetItem3d(int index1, int index2, int index3, RealNumber value);
            void SetItemNd(int[] indices, RealNumber value);

            void Init1d(int n1);
            void Init2d(int n1, int n2);
            void Init3d(int n1, int n2, int n3);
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

            void Reshape(int[] size);
            RealArray Copy();
            void Identity(int n);
            void InterchangeRows(int index_1, int index_2);

            RealArray Transpose();
            RealArray HorzCat(RealArray b);
            RealArray VertCat(RealArray b);
            
            int memsize { get; }
            void Debug();

            //binary
            void BinarySerialize(string filepath);
            RealArray BinaryDeserialize(string filepath);
            byte[] BinarySerializeToByteArray();
            RealArray BinaryDeserializeFromByteArray(byte[] data);

            //xml
            void XmlSerialize(string filepath);
            RealArray XmlDeserialize(string filepath);
            string XmlSerializeToString();
            RealArray XmlDeserializeFromString(string xml_string);

            //math
            RealArray LAdd(RealNumber b); //left
            RealArray LSubtract(RealNumber b);
            RealArray LMultiply(RealNumber b);
            RealArray LDivide(RealNumber b);

            RealArray RAdd(RealNumber a); //right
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
            /// <summary>
            /// COM type libraries have no overloading, so when this interface is exported the
            /// second Log and the second Pow reach COM clients under decorated names. .NET callers
            /// still see ordinary overloads.
            /// </summary>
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
            RealArray Abs();
            RealArray Sign();
            RealArray Atan2(RealArray b);
        }

        [Guid("5fa5da37-2428-4bfc-a479-468d65ad17d9")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        [ComVisible(true)]
        public interface IRealLuResult
        {
            RealArray l { get; set; }
            RealArray u { get; set; }
            RealArray p { get; set; }
        }
    }

    /// <summary>
    /// ClassInterfaceType.None together with ComDefaultInterface makes COM see only IRealArray.
    /// Public members outside the interface, such as the implicit operators, stay visible to .NET
    /// callers only.
    /// </summary>
    [Guid("fd875ec9-33f3-451e-a02d-8b5860f7c34c")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(Interface.IRealArray))]
    public class RealArray : Interface.IRealArray
    {
        #region class variables

        /// <summary>
        /// The single wrapped array that every member below forwards to. The constructor sets it to
        /// a fresh instance, and the operator from RealNArray&lt;Number&gt; replaces it with
        /// whatever instance is passed in, including null.
        /// </summary>
        private RealNArray<Number> i;

        #endregion

        #region constructors and implicit conversion operators

        /// <summary>
        /// Wraps without copying: the object initializer first runs the parameterless constructor,
        /// then overwrites the fresh array with a. Every cast of the form (RealArray)i.Something()
        /// below goes through here. A null a yields a wrapper whose members throw
        /// NullReferenceException once they touch the field.
        /// </summary>
        public static implicit operator RealArray(RealNArray<Number> a)
        {
            return new RealArray { i = a };
        }

        /// <summary>
        /// Returns the wrapped instance itself, so generic code that receives it reads and changes
        /// this wrapper's data. Methods taking a RealArray b pass it on through this operator. A
        /// null b therefore throws NullReferenceException here, before the wrapped method runs.
        /// </summary>
        public static implicit operator RealNArray<Number>(RealArray a)
        {
            return a.i;
        }

        /// <summary>
        /// Builds a matrix from a jagged array, taking the column count from row 0 only. Each later
        /// row needs at least that many entries or indexing throws IndexOutOfRangeException, and
        /// any extra entries are ignored. An empty outer array gives Init2d(0, 0). For example,
        /// {{1,2,3},{4,5,6}} becomes 2 by 3 with element [1,2] equal to 6.
        /// </summary>
        public static implicit operator RealArray(Number[][] a)
        {
            int n_rows = a.Length; int n_cols = 0; if (n_rows > 0) { n_cols = a[0].Length; }

            RealArray result = new RealArray();
            result.i.Init2d(n_rows, n_cols);
            // Here i is the loop counter, but result.i still names the field because it is reached
            // through member access on result.
            for (int i = 0; i < n_rows; i++)
            {
                for (int j = 0; j < n_cols; j++)
                {
                    result.i[i, j] = a[i][j];
                }
            }

            return result;
        }

        /// <summary>
        /// The inverse conversion: it requires IsMatrix and otherwise throws a plain Exception. The
        /// row count comes from size[0] and the column count from size[1], so size {3, 2} gives
        /// three inner arrays of two entries each. A null a throws NullReferenceException at the
        /// IsMatrix check.
        /// </summary>
        public static implicit operator Number[][](RealArray a)
        {
            if (!a.IsMatrix) { throw new Exception("Array must be a matrix"); }

            int n_rows = a.size[0];
            int n_cols = a.size[1];

            Number[][] result = new Number[n_rows][];
            for (int i = 0; i < n_rows; i++)
            {
                result[i] = new Number[n_cols];
                for (int j = 0; j < n_cols; j++)
                {
                    result[i][j] = a.i[i, j];
                }
            }

            return result;
        }

        /// <summary>
        /// COM activation needs a public parameterless constructor. It also keeps the field
        /// non-null for wrappers created directly, so forwarding calls have a target.
        /// </summary>
        public RealArray()
        {
            i = new RealNArray<Number>();
        }

        #endregion

        #region Methods

        public void InitDbl(double[] value)
        {
            this.i.InitDbl(value);
        }

        public double[] DblValue()
        {
            return i.DblValue();
        }

        public int ndims
        {
            get
            {
                return this.i.ndims;
            }
        }

        public int[] size
        {
            get
            {
                return this.i.size;
            }
        }

        public int numel
        {
            get
            {
                return this.i.numel;
            }
        }

        public bool IsMatrix
        {
            get
            {
                return this.i.IsMatrix;
            }
        }

        public bool IsRowVector
        {
            get
            {
                return this.i.IsRowVector;
            }
        }
        public bool IsColVector
        {
            get
            {
                return this.i.IsColVector;
            }
        }

        /// <summary>
        /// Each getter converts the stored element to RealNumber with an explicit cast, and each
        /// setter below casts the incoming RealNumber back to Number. Both conversions are defined
        /// outside this class.
        /// </summary>
        public RealNumber GetItem1d(int index1)
        {
            return (RealNumber)i.GetItem1d(index1);
        }

        public RealNumber GetItem2d(int index1, int index2)
        {
            return (RealNumber)i.GetItem2d(index1, index2);
        }

        public RealNumber GetItem3d(int index1, int index2, int index3)
        {
            return (RealNumber)i.GetItem3d(index1, index2, index3);
        }

        public RealNumber GetItemNd(int[] indices)
        {
            return (RealNumber)i.GetItemNd(indices);
        }

        public void SetItem1d(int index1, RealNumber value)
        {
            i.SetItem1d(index1, (Number)value);
        }

        public void SetItem2d(int index1, int index2, RealNumber value)
        {
            i.SetItem2d(index1, index2, (Number)value);
        }

        public void SetItem3d(int index1, int index2, int index3, RealNumber value)
        {
            i.SetItem3d(index1, index2, index3, (Number)value);
        }

        public void SetItemNd(int[] indices, RealNumber value)
        {
            i.SetItemNd(indices, (Number)value);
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
        /// Converts element by element into a new Number array of the same length before handing it
        /// to the wrapped array. The loop counter shadows the field, which is why the call needs
        /// this.i. A null data throws at data.Length.
        /// </summary>
        public void Init1dData(RealNumber[] data)
        {
            int n1 = data.Length;

            Number[] indata = new Number[n1];
            for (int i = 0; i < n1; i++)
            {
                indata[i] = (Number)data[i];
            }
            this.i.Init1dData(indata);
        }

        /// <summary>
        /// Keeps both extents, GetLength(0) and GetLength(1), so a 2 by 4 input becomes a 2 by 4
        /// Number array converted element by element. The loop counter again shadows the field.
        /// </summary>
        public void Init2dData(RealNumber[,] data)
        {
            int n1 = data.GetLength(0);
            int n2 = data.GetLength(1);

            Number[,] indata = new Number[n1,n2];
            for (int i = 0; i < n1; i++)
            {
                for (int j = 0; j < n2; j++)
                {
                    indata[i,j] = (Number)data[i,j];
                }
            }
            this.i.Init2dData(indata);
        }

        /// <summary>
        /// The same conversion for three extents: a 2 by 3 by 4 input yields 24 converted elements
        /// in a Number array of the same shape.
        /// </summary>
        public void Init3dData(RealNumber[,,] data)
        {
            int n1 = data.GetLength(0);
            int n2 = data.GetLength(1);
            int n3 = data.GetLength(2);

            Number[,,] indata = new Number[n1,n2,n3];
            for (int i = 0; i < n1; i++)
            {
                for (int j = 0; j < n2; j++)
                {
                    for (int k = 0; k < n3; k++)
                    {
                        indata[i,j,k] = (Number)data[i,j,k];
                    }
                }
            }
            this.i.Init3dData(indata);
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

        public void Reshape(int[] size)
        {
            i.Reshape(size);
        }

        /// <summary>
        /// Whatever the wrapped Copy returns is wrapped in a new RealArray through the operator
        /// from RealNArray&lt;Number&gt;.
        /// </summary>
        public RealArray Copy()
        {
            return (RealArray)i.Copy();
        }

        public void Identity(int n)
        {
            i.Identity(n);
        }

        public void InterchangeRows(int index_1, int index_2)
        {
            i.InterchangeRows(index_1, index_2);
        }

        public RealArray Transpose()
        {
            return (RealArray)i.Transpose();
        }

        /// <summary>
        /// b is unwrapped through the operator to RealNArray&lt;Number&gt;, so the wrapped array
        /// sees b's own instance. The result comes back rewrapped.
        /// </summary>
        public RealArray HorzCat(RealArray b)
        {
            return (RealArray)i.HorzCat(b);
        }

        public RealArray VertCat(RealArray b)
        {
            return (RealArray)i.VertCat(b);
        }

        #endregion

        #region memsize/debug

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

        #endregion
        #region Serialization

        public void BinarySerialize(string filepath)
        {
            this.i.BinarySerialize(filepath);
        }

        /// <summary>
        /// These loaders are instance methods, and their result is delivered as the return value
        /// wrapped in a new RealArray. A COM client therefore needs an existing instance to call
        /// them on and must use what they return.
        /// </summary>
        public RealArray BinaryDeserialize(string filepath)
        {
            return (RealArray)this.i.BinaryDeserialize(filepath);
        }

        public byte[] BinarySerializeToByteArray()
        {
            return this.i.BinarySerializeToByteArray();
        }

        public RealArray BinaryDeserializeFromByteArray(byte[] data)
        {
            return (RealArray)this.i.BinaryDeserializeFromByteArray(data);
        }

        public void XmlSerialize(string filepath)
        {
            this.i.XmlSerialize(filepath);
        }

        public RealArray XmlDeserialize(string filepath)
        {
            return (RealArray)this.i.XmlDeserialize(filepath);
        }

        public string XmlSerializeToString()
        {
            return this.i.XmlSerializeToString();
        }

        public RealArray XmlDeserializeFromString(string xml_string)
        {
            return (RealArray)this.i.XmlDeserializeFromString(xml_string);
        }

        #endregion
        #region Math operations

        /// <summary>
        /// The scalar forms cast the RealNumber argument to Number and wrap the returned array. The
        /// L and R variants forward to the wrapped methods of the same name.
        /// </summary>
        public RealArray LAdd(RealNumber b) { return (RealArray)this.i.LAdd((Number)b); }
        public RealArray LSubtract(RealNumber b) { return (RealArray)this.i.LSubtract((Number)b); }
        public RealArray LMultiply(RealNumber b) { return (RealArray)this.i.LMultiply((Number)b); }
        public RealArray LDivide(RealNumber b) { return (RealArray)this.i.LDivide((Number)b); }

        public RealArray RAdd(RealNumber a) { return (RealArray)this.i.RAdd((Number)a); }
        public RealArray RSubtract(RealNumber a) { return (RealArray)this.i.RSubtract((Number)a); }
        public RealArray RMultiply(RealNumber a) { return (RealArray)this.i.RMultiply((Number)a); }
        public RealArray RDivide(RealNumber a) { return (RealArray)this.i.RDivide((Number)a); }

        /// <summary>
        /// The element-wise array forms unwrap b through the conversion operator, so a null b fails
        /// before the wrapped operation is reached.
        /// </summary>
        public RealArray Add(RealArray b) { return (RealArray)this.i.Add(b); }
        public RealArray Subtract(RealArray b) { return (RealArray)this.i.Subtract(b); }
        public RealArray Negative() { return (RealArray)this.i.Negative(); }
        public RealArray Multiply(RealArray b) { return (RealArray)this.i.Multiply(b); }
        public RealArray Divide(RealArray b) { return (RealArray)this.i.Divide(b); }

        /// <summary>
        /// Unary functions take no argument and only rewrap the wrapped result. Log(newBase),
        /// Pow(RealArray) and Atan2 unwrap their array argument in the same way as Add.
        /// </summary>
        public RealArray Exp() { return (RealArray)this.i.Exp(); }
        public RealArray Log() { return (RealArray)this.i.Log(); }
        public RealArray Log(RealArray newBase) { return (RealArray)this.i.Log(newBase); }
        public RealArray Log10() { return (RealArray)this.i.Log10(); }
        public RealArray Pow(RealArray b) { return (RealArray)this.i.Pow(b); }
        public RealArray Pow(int b) { return (RealArray)this.i.Pow(b); }
        public RealArray Sqrt() { return (RealArray)this.i.Sqrt(); }
        public RealArray Sin() { return (RealArray)this.i.Sin(); }
        public RealArray Cos() { return (RealArray)this.i.Cos(); }
        public RealArray Tan() { return (RealArray)this.i.Tan(); }
        public RealArray Asin() { return (RealArray)this.i.Asin(); }
        public RealArray Acos() { return (RealArray)this.i.Acos(); }
        public RealArray Atan() { return (RealArray)this.i.Atan(); }
        public RealArray Sinh() { return (RealArray)this.i.Sinh(); }
        public RealArray Cosh() { return (RealArray)this.i.Cosh(); }
        public RealArray Tanh() { return (RealArray)this.i.Tanh(); }
        public RealArray Asinh() { return (RealArray)this.i.Asinh(); }
        public RealArray Acosh() { return (RealArray)this.i.Acosh(); }
        public RealArray Atanh() { return (RealArray)this.i.Atanh(); }
        public RealArray Abs() { return (RealArray)this.i.Abs(); }
        public RealArray Sign() { return (RealArray)this.i.Sign(); }
        public RealArray Atan2(RealArray b) { return (RealArray)this.i.Atan2(b); }
        
        #endregion
    }

    /// <summary>
    /// The same wrapper pattern for a result with three array members: COM sees only IRealLuResult.
    /// </summary>
    [Guid("551a6d9f-0b8c-4b4d-ab3c-d5f26dc0125b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(Interface.IRealLuResult))]
    public class RealLuResult : Interface.IRealLuResult
    {
        #region class variables

        /// <summary>
        /// The wrapped generic result. It is replaced wholesale by the operator from
        /// RealLuResult&lt;Number&gt;, and the constructor at the end gives it a fresh instance.
        /// </summary>
        private RealLuResult<Number> i;

        #endregion

        #region implicit conversion operators

        /// <summary>
        /// Wraps without copying, in the same way as the RealArray operator. The object initializer
        /// discards the instance the constructor created.
        /// </summary>
        public static implicit operator RealLuResult(RealLuResult<Number> a)
        {
            return new RealLuResult { i = a };
        }

        public static implicit operator RealLuResult<Number>(RealLuResult a)
        {
            return a.i;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each get wraps the wrapped member in a new RealArray, so two reads give two distinct
        /// wrappers over one array. Each set unwraps value through the operator to
        /// RealNArray&lt;Number&gt;, and a null value throws NullReferenceException there.
        /// </summary>
        public RealArray l
        {
            get { return (RealArray)i.l; }
            set { i.l = value; }
        }
        public RealArray u
        {
            get { return (RealArray)i.u; }
            set { i.u = value; }
        }
        public RealArray p
        {
            get { return (RealArray)i.p; }
            set { i.p = value; }
        }

        #endregion

        /// <summary>
        /// COM clients create instances through this parameterless constructor, so it starts with an
        /// empty wrapped result rather than a null field.
        /// </summary>
        public RealLuResult() { i = new RealLuResult<Number>(); }
    }
}
