using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;
using Interface = Sellania.UncLibCOM.LinProp.Interface;
using Sellania.UncLibCOM.LinProp.Interface;
using NArrayBase = Sellania.UncLib.Core.Ndims.NArray<Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.LinProp.UncNumber>, Sellania.UncLib.LinProp.UncNumber>;
namespace Sellania.UncLibCOM.LinProp
{
	/// <summary>
	/// The class GUID identifies this coclass to registered COM clients, so changing it breaks
	/// existing registrations. With ClassInterfaceType.None no automatic class interface is
	/// generated: COM clients see only the implemented interfaces, with IRealUncArray as the
	/// default one. New public members are therefore reachable from COM only if they are also
	/// declared on an interface.
	/// </summary>
	[Guid("0b554052-d4f1-471b-86ae-3c07875afd06")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
    [ComDefaultInterface(typeof(IRealUncArray))]
    public class RealUncArray : IRealUncArray, ILinProp
	{
		/// <summary>
		/// The wrapped uncertainty array.
		/// </summary>
		private Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.LinProp.UncNumber> i;

		/// <summary>
		/// Wraps an existing array by storing it directly as the wrapped field, with no per-element
		/// conversion. Every "(RealUncArray)" cast on a library result in this class goes through
		/// this operator, so each such call returns a new wrapper. A null argument yields a wrapper
		/// whose field is null, and any later member call on it fails.
		/// </summary>
		public static implicit operator RealUncArray(Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.LinProp.UncNumber> a)
        {
			// The parameterless constructor first builds an empty array, which is then replaced by
			// the object initializer.
			return new RealUncArray() { i = a };
        }

		/// <summary>
		/// Returns the wrapped field itself, not a copy made here. A null wrapper throws a
		/// NullReferenceException at the field access. Passing a RealUncArray where the library
		/// expects RealNArray, as in Add, HorzCat or Log(newBase), relies on this operator.
		/// </summary>
		public static implicit operator Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.LinProp.UncNumber>(RealUncArray a)
        {
			return a.i;
        }


		/// <summary>
		/// Initialize an empty RealUncArray.
		/// </summary>
		public RealUncArray()
		{
			// COM activation needs a public parameterless constructor. Setting the field here
			// means members called right after creation work on an empty array rather than on
			// null.
			i = new Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.LinProp.UncNumber>();
		}

		/// <summary>
		/// An UncList interface to this class
		/// </summary>
		public Sellania.UncLib.LinProp.UncList unclist
		{
			// An explicit cast from the wrapped array, used by GetJacobi2 and GetUncComponent when
			// this object is the "other" argument of another ILinProp.
			get { return (Sellania.UncLib.LinProp.UncList)i; }
		}

		/// <summary>
		/// Initialize a RealUncArray.
		/// </summary>
		/// <param name="value">n-dim array containing values.</param>
		/// <param name="covariance">a (n*n) x (n*n) covariance matrix.</param>
		/// <param name="idof">pointwise degree-of-freedom, one per element of <paramref name="value" />.</param>
		public void Init(RealArray value, RealArray covariance, RealArray idof)
        {
			// Replaces the wrapped array entirely, so the previous contents, shape and uncertainty
			// are dropped. The covariance is passed as a jagged Number array, so the RealArray
			// conversion determines its row layout. The idof array gives one degree of freedom per
			// element of value.
			i = Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.RealUncNArray((Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.Core.Number>)value, (Sellania.UncLib.Core.Number[][])covariance, (Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.Core.Number>)idof);
        }

		/// <summary>
		/// Initialize a RealUncArray.
		/// </summary>
		/// <param name="value">n-dim array containing values.</param>
		/// <param name="covariance">a (n*n) x (n*n) covariance matrix.</param>
		/// <param name="idof">pointwise degree-of-freedom</param>
		public void Init(RealArray value, RealArray covariance, double idof)
        {
			// Same as the array overload, but a single degree-of-freedom value is passed for all
			// elements.
			i = Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.RealUncNArray((Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.Core.Number>)value, (Sellania.UncLib.Core.Number[][])covariance, idof);
        }

		/// <summary>
		/// Initialize a RealUncArray with no uncertainty
		/// </summary>
		public void Init(RealArray a)
        {
			// Replaces the wrapped array with one built from values only. No covariance or degrees
			// of freedom are supplied here.
			i = Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.RealUncNArray((Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.Core.Number>)a);
		}

		/// <summary>
		/// Get the value component.
		/// </summary>
		public RealArray GetValue()
		{
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetValue(i);
		}

		/// <summary>
		/// Get the f(u) component.
		/// </summary>
		public RealArray GetFcnValue()
		{
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetFcnValue(i);
		}

		/// <summary>
		/// Get the n-D standard uncertainty component.
		/// </summary>
		public RealArray GetStdUnc()
		{
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetStdUnc(i);
		}


		/// <summary>
		/// Get the pointwise degree of freedom.
		/// </summary>
		public RealArray GetIDof()
		{
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetIDof(i);
		}

		/// <summary>
		/// Get the n-th moment.
		/// </summary>
		public RealArray GetMoment(int n)
		{
			// n is passed through unchanged; its valid range is decided by the library.
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetMoment(i, n);
		}

		/// <summary>
		/// Get the coverage interval for the probability <paramref name="p" />.
		/// </summary>
		public RealArray GetCoverageInterval(double p)
		{
			// p is passed through unchanged as the coverage probability, for example 0.95.
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetCoverageInterval((Sellania.UncLib.LinProp.UncList)i, p);
		}

		/// <summary>
		/// Get the jacobi matrix.
		/// </summary>
		public RealArray GetJacobi()
		{
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetJacobi((Sellania.UncLib.LinProp.UncList)i);
		}

		/// <summary>
		/// Get the covariance of this RealUncArray.
		/// </summary>
		public RealArray GetCovariance()
		{
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetCovariance((Sellania.UncLib.LinProp.UncList)i);
		}

		/// <summary>
		/// Get the correlation of this RealUncArray.
		/// </summary>
		public RealArray GetCorrelation()
		{
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetCorrelation((Sellania.UncLib.LinProp.UncList)i);
		}

		/// <summary>
		/// Secondary (jacobi-like) quantity of this RealUncArray with respect to <paramref name="other" />.
		/// </summary>
		/// <param name="other">the other random variable to be linearized to.</param>
		public RealArray GetJacobi2(ILinProp other)
		{
			// other is dereferenced for its unclist, so a null argument throws
			// NullReferenceException before the library is reached.
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetJacobi2((Sellania.UncLib.LinProp.UncList)i, other.unclist);
		}

		/// <summary>
		/// Get the linearized uncertainty component with respect to the inputs of the other variable.
		/// </summary>
		/// <param name="other">the other variable.</param>
		public RealArray GetUncComponent(ILinProp other)
		{
			// As in GetJacobi2, a null other throws at other.unclist.
			return (RealArray)Sellania.UncLib.Core.Unc.GenericUnc<Sellania.UncLib.LinProp.UncList, Sellania.UncLib.LinProp.UncNumber>.GetUncComponent((Sellania.UncLib.LinProp.UncList)i, other.unclist);
		}

		/// <summary>
		/// Input a matrix: <paramref name="value" /> and initialize the covariance to a null matrix.
		/// </summary>
		public void InitDbl(double[] value)
        {
			((NArrayBase)i).InitDbl(value);
        }

		/// <summary>
		/// Extract the double[] value of the variable
		/// </summary>
		public double[] DblValue()
        {
			// Reads the values directly from the wrapped array, not through the NArrayBase view
			// used by most other members.
			return i.DblValue();
        }

		//Indexer and useful function
		/// <summary>
		/// <para>Return number of dimensions of a matrix. </para>
		/// Returns a nonzero integer value that is the number of dimensions in the matrix.
		/// </summary>
		public int ndims
		{
			// Shape queries are forwarded through the NArrayBase view of the same wrapped object.
			get { return ((NArrayBase)i).ndims; }
		}

		/// <summary>
		/// <para>Return sizing info for all dimensions. </para>
		/// Returns the array of sizing info
		/// </summary>
		public int[] size
		{
			get { return ((NArrayBase)i).size; }
		}

		/// <summary>
		/// <para>Return number of elements in matrix a. </para>
		/// Returns an integer that is the number of elements in matrix a .
		/// </summary>
		public int numel
		{
			get { return ((NArrayBase)i).numel; }
		}

		/// <summary>
		/// <para>Determine if input matrix is a matrix: 2 dimensions. </para>Returns true if a is a matrix, and otherwise returns false.
		/// </summary>
		public bool IsMatrix
		{
			get { return ((NArrayBase)i).IsMatrix; }
		}

		/// <summary>
		/// Determine if the input matrix is a row vector. Returns true if a
		/// is a row vector, and otherwise returns false.
		/// </summary>
		public bool IsRowVector
		{
			get { return ((NArrayBase)i).IsRowVector; }
		}

		/// <summary>
		/// Determine if the input matrix is a column vector. Returns true if a
		/// is a column vector, and otherwise returns false.
		/// </summary>
		public bool IsColVector
		{
			get { return ((NArrayBase)i).IsColVector; }
		}

		/// <summary>
		/// Array indexing in 1D.
		/// </summary>
		/// <param name="index1"> Index to dimension 1 (a scalar, 0-based)</param>
		public RealUncNumber GetItem1d(int index1)
        {
			// The library element is converted to the COM-facing RealUncNumber type by an explicit
			// cast. Index checking is left to the library.
			return (RealUncNumber)((NArrayBase)i).GetItem1d(index1);
        }

		/// <summary>
		/// Array indexing in 2D.
		/// </summary>
		/// <param name="index1"> Index to dimension 1 (a scalar, 0-based)</param>
		/// <param name="index2"> Index to dimension 2 (a scalar, 0-based)</param>
		public RealUncNumber GetItem2d(int index1, int index2)
        {
			return (RealUncNumber)((NArrayBase)i).GetItem2d(index1, index2);
        }

		/// <summary>
		/// Array indexing in 3D.
		/// </summary>
		/// <param name="index1">Index to dimension 1 (a scalar, 0-based)</param>
		/// <param name="index2">Index to dimension 2 (a scalar, 0-based)</param>
		/// <param name="index3">Index to dimension 3 (a scalar, 0-based)</param>
		public RealUncNumber GetItem3d(int index1, int index2, int index3)
		{
			return (RealUncNumber)((NArrayBase)i).GetItem3d(index1, index2, index3);
		}

		/// <summary>
		/// Array indexing in ND.
		/// </summary>
		/// <param name="indices">indices (0-based)[size(1)x..xsize(n)] </param>
		public RealUncNumber GetItemNd(int[] indices)
		{
			// The length of indices is expected to match ndims; the shown code does not check it.
			return (RealUncNumber)((NArrayBase)i).GetItemNd(indices);
		}


		/// <summary>
		/// Array indexing in 1D.
		/// </summary>
		/// <param name="index1">Index to dimension 1 (a scalar, 0-based) </param>
		/// <param name="value">Right hand RealUncNumber </param>
		public void SetItem1d(int index1, RealUncNumber value)
        {
			((NArrayBase)i).SetItem1d(index1, (Sellania.UncLib.LinProp.UncNumber)value);
		}

		/// <summary>
		/// Array indexing in 2D.
		/// </summary>
		/// <param name="index1">Index to dimension 1 (a scalar, 0-based) </param>
		/// <param name="index2">Index to dimension 2 (a scalar, 0-based) </param>
		/// <param name="value">Right hand RealUncNumber </param>
		public void SetItem2d(int index1, int index2, RealUncNumber value)
        {
			((NArrayBase)i).SetItem2d(index1, index2, (Sellania.UncLib.LinProp.UncNumber)value);
		}

		/// <summary>
		/// Array indexing in 3D.
		/// </summary>
		/// <param name="index1">Index to dimension 1 (a scalar, 0-based) </param>
		/// <param name="index2">Index to dimension 2 (a scalar, 0-based) </param>
		/// <param name="index3">Index to dimension 3 (a scalar, 0-based) </param>
		/// <param name="value">Right hand RealUncNumber </param>
		public void SetItem3d(int index1, int index2, int index3, RealUncNumber value)
        {
			((NArrayBase)i).SetItem3d(index1, index2, index3, (Sellania.UncLib.LinProp.UncNumber)value);
		}

		/// <summary>
		/// Array indexing in ND.
		/// </summary>
		/// <param name="indices">indices with (0-based) { size[0] * ... * size[n] }.</param>
		/// <param name="value">Right hand RealUncNumber </param>
		public void SetItemNd(int[] indices, RealUncNumber value)
        {
			((NArrayBase)i).SetItemNd(indices, (Sellania.UncLib.LinProp.UncNumber)value);
		}

		/// <summary>
		/// <para>Primitive function. </para>
		/// Because of memory issue, we explicitly write ndims and size data.
		/// </summary>
		public void Init1d( int n1)
		{
			((NArrayBase)i).Init1d(n1);
		}

		/// <summary>
		/// <para>Primitive function. </para>
		/// Because of memory issue, we explicitly write ndims and size data.
		/// </summary>
		public void Init2d( int n1,  int n2)
		{
			((NArrayBase)i).Init2d(n1, n2);
		}

		/// <summary>
		/// <para>Primitive function. </para>
		/// Because of memory issue, we explicitly write ndims and size data.
		/// </summary>
		public void Init3d( int n1,  int n2,  int n3)
		{
			((NArrayBase)i).Init3d(n1, n2, n3);
		}

		/// <summary>
		/// Primitive function, taking size as a parameter. 
		/// </summary>
		public void InitNd( int[] size)
		{
			((NArrayBase)i).InitNd(size);
		}

		/// <summary>
		/// Primitive function, taking data as a 1 d parameter. 
		/// </summary>
		public void Init1dData(RealUncNumber[] data)
		{
			// A null data array throws here, before anything is changed. An empty array leads to
			// Init1dData being called with zero elements.
			int count = data.Length;
			var tmp = new Sellania.UncLib.LinProp.UncNumber[count];
			for (int k = 0; k < count; k++)
			{
				// Each COM-facing element is converted to the library UncNumber type before being
				// handed over, because the library expects its own element type.
				tmp[k] = (Sellania.UncLib.LinProp.UncNumber)data[k];
			}
			((NArrayBase)i).Init1dData(tmp);
		}

		/// <summary>
		/// Primitive function, taking data as a 2 d parameter. 
		/// </summary>
		public void Init2dData(RealUncNumber[,] data)
		{
			// Dimension lengths come from the rectangular array itself. A 0-by-n input produces an
			// empty buffer with no loop iterations.
			int count0 = data.GetLength(0);
			int count1 = data.GetLength(1);
			var tmp = new Sellania.UncLib.LinProp.UncNumber[count0, count1];
			for (int k = 0; k < count0; k++)
			{
				for (int j = 0; j < count1; j++)
				{
					// The element-wise copy keeps the same [k, j] layout, so row and column order
					// matches the input.
					tmp[k, j] = (Sellania.UncLib.LinProp.UncNumber)data[k, j];
				}
			}
			((NArrayBase)i).Init2dData(tmp);
		}

		/// <summary>
		/// Primitive function, taking data as a 3 d parameter. 
		/// </summary>
		public void Init3dData(RealUncNumber[,,] data)
		{
			// Same conversion as Init2dData, extended to three dimensions; the index order [m, j,
			// k] is preserved.
			int count0 = data.GetLength(0);
			int count1 = data.GetLength(1);
			int count2 = data.GetLength(2);
			var tmp = new Sellania.UncLib.LinProp.UncNumber[count0, count1, count2];
			for (int m = 0; m < count0; m++)
			{
				for (int j = 0; j < count1; j++)
				{
					for (int k = 0; k < count2; k++)
					{
						// The innermost loop runs over the last dimension, so elements are visited
						// in row-major order of the input array.
						tmp[m, j, k] = (Sellania.UncLib.LinProp.UncNumber)data[m, j, k];
					}
				}
			}
			((NArrayBase)i).Init3dData(tmp);
		}


		/// <summary>
		/// Create 1-D zero matrix of size `n1`.
		/// </summary>
		/// <param name="n1">size of the first dimension.</param>
		public void Zeros1d( int n1)
		{
			((NArrayBase)i).Zeros1d(n1);
		}

		/// <summary>
		/// Create 2-D zero matrix of size `n1`-by-`n2`.
		/// </summary>
		/// <param name="n1">size of the first dimension.</param>
		/// <param name="n2">size of the second dimesion.</param>
		public void Zeros2d( int n1,  int n2)
		{
			((NArrayBase)i).Zeros2d(n1, n2);
		}

		/// <summary>
		/// Create 3-D zero matrix of size `n1`-by-`n2`-by-`n3`.
		/// </summary>
		/// <param name="n1">size of the first dimension.</param>
		/// <param name="n2">size of the second dimension.</param>
		/// <param name="n3">size of the third dimension.</param>
		public void Zeros3d( int n1,  int n2,  int n3)
		{
			((NArrayBase)i).Zeros3d(n1, n2, n3);
		}

		/// <summary>
		/// Create N-D zero matrix. The shape of return matrix is specified as a 1-D int array
		/// </summary>
		/// <param name="size">size of the matrix.</param>
		public void ZerosNd( int[] size)
		{
			((NArrayBase)i).ZerosNd( size);
		}

		/// <summary>
		/// Create 1-D ones matrix of size `n1`.
		/// </summary>
		/// <param name="n1">size of the first dimension.</param>
		public void Ones1d( int n1)
		{
			((NArrayBase)i).Ones1d(n1);
		}

		/// <summary>
		/// Create 2-D ones matrix of size `n1`-by-`n2`.
		/// </summary>
		/// <param name="n1">size of the first dimension.</param>
		/// <param name="n2">size of the second dimesion.</param>
		public void Ones2d( int n1,  int n2)
		{
			((NArrayBase)i).Ones2d(n1, n2);
		}

		/// <summary>
		/// Create 3-D ones matrix of size `n1`-by-`n2`-by-`n3`.
		/// </summary>
		/// <param name="n1">size of the first dimension.</param>
		/// <param name="n2">size of the second dimension.</param>
		/// <param name="n3">size of the third dimension.</param>
		public void Ones3d( int n1,  int n2,  int n3)
		{
			((NArrayBase)i).Ones3d(n1, n2, n3);
		}

		/// <summary>
		/// Create N-D ones matrix. The shape of return matrix is specified as a 1-D int array
		/// </summary>
		/// <param name="size">size of the matrix.</param>
		public void OnesNd( int[] size)
		{
			((NArrayBase)i).OnesNd( size);
		}

		/// <summary>
		/// Reshaping ND matrix
		/// </summary>
		/// <param name="size">size of the matrix</param>
		public void Reshape( int[] size)
		{
			((NArrayBase)i).Reshape( size);
		}

		/// <summary>
		/// Copy a deep copy of the matrix
		/// </summary>
		public RealUncArray Copy()
		{
			// The result is wrapped anew by the implicit operator, so the returned object is
			// distinct from this wrapper.
			return (RealUncArray)((NArrayBase)i).Copy();
		}

		/// <summary>
		/// <para>Identity matrix. </para>
		/// Creates a square n × n identity matrix.
		/// </summary>
		public void Identity( int n)
		{
			((NArrayBase)i).Identity(n);
		}

		/// <summary>
		/// <para>Interchange (swap) the elements of two rows. </para>
		/// </summary>
		public void InterchangeRows( int index_1,  int index_2)
		{
			((NArrayBase)i).InterchangeRows(index_1, index_2);
		}

		/// <summary>
		/// <para>Matrix Transpose. </para> Transposes a 2-index array.
		/// </summary>
		public RealUncArray Transpose()
		{
			// The transposed result is returned as a new wrapper; this object's field is not
			// reassigned here.
			return (RealUncArray)((NArrayBase)i).Transpose();
		}

		/// <summary>
		/// <para>Horizontal concatenation. </para>Horizontally concatenate two matrices of the same height.
		/// </summary>
		public RealUncArray HorzCat(RealUncArray b)
		{
			// b is converted to the library array by the implicit operator, so a null b fails at
			// that conversion.
			return (RealUncArray)((NArrayBase)i).HorzCat(b);
		}

		/// <summary>
		/// <para>Vertical concatenation. </para>Vertically concatenate two matrices of the same width.
		/// </summary>
		public RealUncArray VertCat(RealUncArray b)
		{
			// Same conversion of b as HorzCat; the width rule is enforced by the library.
			return (RealUncArray)((NArrayBase)i).VertCat(b);
		}

		/// <summary>
		/// <para>Compute approximate memory usage of a matrix. </para>
		/// The size of matrix (in byte)
		/// </summary>
		public int memsize
		{
			// Forwarded from the library; it reports only the value given there.
			get { return ((NArrayBase)i).memsize; }
		}

		///<summary>Print some info to the console.
		///</summary>
		public void Debug()
		{
			((NArrayBase)i).Debug();
		}

		//Serialization
		/// <summary>
		/// Serialize this matrix to a file path.
		/// </summary>
		/// <param name="filepath">File path</param>
		public void BinarySerialize( string filepath)
		{
			((NArrayBase)i).BinarySerialize( filepath);
		}

		/// <summary>
		/// Deserialize this matrix from a file path.
		/// </summary>
		/// <param name="filepath">File path</param>
		public RealUncArray BinaryDeserialize( string filepath)
		{
			// The deserialized result is returned as a new wrapper; this method does not assign it
			// to this object's field.
			return (RealUncArray)((NArrayBase)i).BinaryDeserialize( filepath);
		}

		/// <summary>
		/// Serialize this matrix to a .NET byte[] object
		/// </summary>
		public byte[] BinarySerializeToByteArray()
		{
			return ((NArrayBase)i).BinarySerializeToByteArray();
		}

		/// <summary>
		/// Deserialize this matrix from a byte[] array.
		/// </summary>
		/// <param name="data">Serialized data</param>
		public RealUncArray BinaryDeserializeFromByteArray(byte[] data)
		{
			// As with BinaryDeserialize, the caller must use the returned object.
			return (RealUncArray)((NArrayBase)i).BinaryDeserializeFromByteArray(data);
		}

		/// <summary>
		/// Serialize this matrix to a xml file.
		/// </summary>
		/// <param name="filepath">File path</param>
		public void XmlSerialize( string filepath)
		{
			((NArrayBase)i).XmlSerialize( filepath);
		}

		/// <summary>
		/// Deserialize this matrix from a xml file.
		/// </summary>
		/// <param name="filepath">File path</param>
		public RealUncArray XmlDeserialize( string filepath)
		{
			// The result is returned wrapped and is not stored in this instance.
			return (RealUncArray)((NArrayBase)i).XmlDeserialize( filepath);
		}

		/// <summary>
		/// Serialize this matrix to a xml .NET string object
		/// </summary>
		public string XmlSerializeToString()
		{
			return ((NArrayBase)i).XmlSerializeToString();
		}

		/// <summary>
		/// Deserialize this matrix from a xml baesd string.
		/// </summary>
		/// <param name="xml_string">Xml string</param>
		public RealUncArray XmlDeserializeFromString(string xml_string)
		{
			// The result is returned wrapped and is not stored in this instance.
			return (RealUncArray)((NArrayBase)i).XmlDeserializeFromString(xml_string);
		}

		//Mathematical Functions that exist in .net
		/// <summary>
		/// <para>Addition: C = A + b (real) </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] + b</C>.
		/// </summary>
		public RealUncArray LAdd(RealUncNumber b)
		{
			// The "L" methods put this array on the left of the operator, for example c = a - b.
			return (RealUncArray)((NArrayBase)i).LAdd((Sellania.UncLib.LinProp.UncNumber)b);
		}

		/// <summary>
		/// <para>Substraction: C = A - b (real) </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] - b</C>.
		/// </summary>
		public RealUncArray LSubtract(RealUncNumber b)
		{
			return (RealUncArray)((NArrayBase)i).LSubtract((Sellania.UncLib.LinProp.UncNumber)b);
		}

		/// <summary>
		/// <para>Multiplication: C = A * b (real) </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] * b</C>.
		/// </summary>
		public RealUncArray LMultiply(RealUncNumber b)
		{
			return (RealUncArray)((NArrayBase)i).LMultiply((Sellania.UncLib.LinProp.UncNumber)b);
		}

		/// <summary>
		/// <para>Division: C = A / b </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] / b</C>.
		/// </summary>
		public RealUncArray LDivide(RealUncNumber b)
		{
			return (RealUncArray)((NArrayBase)i).LDivide((Sellania.UncLib.LinProp.UncNumber)b);
		}

		/// <summary>
		/// <para>Addition: C = a + B (real) </para>
		/// Matrix element of C, <C>c[i,j] = a + b[i,j]</C>.
		/// </summary>
		public RealUncArray RAdd(RealUncNumber a)
		{
			// The "R" methods put the scalar on the left, so RSubtract with a = 5 gives 5 - b[i,j]
			// for each element.
			return (RealUncArray)((NArrayBase)i).RAdd((Sellania.UncLib.LinProp.UncNumber)a);
		}

		/// <summary>
		/// <para>Substraction: C = a - B </para>
		/// Matrix element of C, <C>c[i,j] = a - b[i,j]</C>.
		/// </summary>
		public RealUncArray RSubtract(RealUncNumber a)
		{
			return (RealUncArray)((NArrayBase)i).RSubtract((Sellania.UncLib.LinProp.UncNumber)a);
		}

		/// <summary>
		/// <para>Multiplication: C = a * B </para>
		/// Matrix element of C, <C>c[i,j] = a * b[i,j]</C>.
		/// </summary>
		public RealUncArray RMultiply(RealUncNumber a)
		{
			return (RealUncArray)((NArrayBase)i).RMultiply((Sellania.UncLib.LinProp.UncNumber)a);
		}

		/// <summary>
		/// <para>Division: C = a / B </para>
		/// Matrix element of C, <C>c[i,j] = a / b[i,j]</C>.
		/// </summary>
		public RealUncArray RDivide(RealUncNumber a)
		{
			return (RealUncArray)((NArrayBase)i).RDivide((Sellania.UncLib.LinProp.UncNumber)a);
		}

		/// <summary>
		/// <para>Addition: C = A + B </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] + b[i,j]</C>.
		/// </summary>
		public RealUncArray Add(RealUncArray b)
		{
			// b goes through the implicit operator to the library type; shape agreement is decided
			// by the library.
			return (RealUncArray)((NArrayBase)i).Add(b);
		}

		/// <summary>
		/// <para>Substraction: C = A - B </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] - b[i,j]</C>.
		/// </summary>
		public RealUncArray Subtract(RealUncArray b)
		{
			return (RealUncArray)((NArrayBase)i).Subtract(b);
		}

		/// <summary>
		/// <para>Negative: C = -A </para>
		/// Matrix element of C, <C>c[i,j] = -a[i,j]</C>.
		/// </summary>
		public RealUncArray Negative()
		{
			return (RealUncArray)((NArrayBase)i).Negative();
		}

		/// <summary>
		/// <para>Multiplication: C = A * B </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] * b[i,j]</C>.
		/// </summary>
		public RealUncArray Multiply(RealUncArray b)
		{
			// Element-wise product, not a matrix product. A 2x2 array times a 2x2 array multiplies
			// each position separately.
			return (RealUncArray)((NArrayBase)i).Multiply(b);
		}

		/// <summary>
		/// <para>Division: C = A / B </para>
		/// Matrix element of C, <C>c[i,j] = a[i,j] / b[i,j]</C>.
		/// </summary>
		public RealUncArray Divide(RealUncArray b)
		{
			return (RealUncArray)((NArrayBase)i).Divide(b);
		}

		/// <summary>
		/// Exponent. C = exp(A)
		/// </summary>
		public RealUncArray Exp()
		{
			return (RealUncArray)((NArrayBase)i).Exp();
		}

		/// <summary>
		/// Natural logarithm (i.e., ln). C = log(A)
		/// </summary>
		public RealUncArray Log()
		{
			return (RealUncArray)((NArrayBase)i).Log();
		}

		/// <summary>
		/// Logarithm with new base. C = log_newBase(A)
		/// </summary>
		public RealUncArray Log(RealUncArray newBase)
		{
			// newBase is an array, so the base can differ per element; it is converted through the
			// implicit operator.
			return (RealUncArray)((NArrayBase)i).Log(newBase);
		}

		/// <summary>
		/// Logarithm, base 10. C = log10(A)
		/// </summary>
		public RealUncArray Log10()
		{
			return (RealUncArray)((NArrayBase)i).Log10();
		}

		/// <summary>
		/// Exponential: C = A^B.
		/// </summary>
		public RealUncArray Pow(RealUncArray b)
		{
			return (RealUncArray)((NArrayBase)i).Pow(b);
		}

		/// <summary>
		/// Exponential: C = A^b -- NumberPower.
		/// </summary>
		public RealUncArray Pow(int b)
		{
			// The integer exponent overload is chosen by C# overload resolution for int arguments,
			// so it is distinct from Pow(RealUncArray).
			return (RealUncArray)((NArrayBase)i).Pow(b);
		}

		/// <summary>
		/// Square root: C = sqrt(A). 
		/// </summary>
		public RealUncArray Sqrt()
		{
			return (RealUncArray)((NArrayBase)i).Sqrt();
		}

		/// <summary>
		/// Sine function. C = sin(A)
		/// </summary>
		public RealUncArray Sin()
		{
			return (RealUncArray)((NArrayBase)i).Sin();
		}

		/// <summary>
		/// Cosine function. C = cos(A)
		/// </summary>
		public RealUncArray Cos()
		{
			return (RealUncArray)((NArrayBase)i).Cos();
		}

		/// <summary>
		/// Tangent function. C = tan(A)
		/// </summary>
		public RealUncArray Tan()
		{
			return (RealUncArray)((NArrayBase)i).Tan();
		}
		///<summary>Arc-sine (inverse sine). C = asin(A)</summary>
		public RealUncArray Asin()
		{
			return (RealUncArray)((NArrayBase)i).Asin();
		}
		///<summary>Arc-cosine (inverse cosine). C = acos(A)</summary>
		public RealUncArray Acos()
		{
			return (RealUncArray)((NArrayBase)i).Acos();
		}
		///<summary>Arc-tangent (inverse tangent). C = atan(A)</summary>
		public RealUncArray Atan()
		{
			return (RealUncArray)((NArrayBase)i).Atan();
		}
		/// <summary>
		/// <para>Hyperbolic sine</para>.
		/// </summary>
		public RealUncArray Sinh()
		{
			return (RealUncArray)((NArrayBase)i).Sinh();
		}
		/// <summary>
		/// <para>Hyperbolic cosine</para>.
		/// </summary>
		public RealUncArray Cosh()
		{
			return (RealUncArray)((NArrayBase)i).Cosh();
		}
		/// <summary>
		/// <para>Hyperbolic tangent</para>.
		/// </summary>
		public RealUncArray Tanh()
		{
			return (RealUncArray)((NArrayBase)i).Tanh();
		}
		/// <summary>
		/// <para>Inverse hyperbolic sine</para>.
		/// </summary>
		public RealUncArray Asinh()
		{
			return (RealUncArray)((NArrayBase)i).Asinh();
		}
		/// <summary>
		/// <para>Inverse hyperbolic cosine</para>.
		/// </summary>
		public RealUncArray Acosh()
		{
			return (RealUncArray)((NArrayBase)i).Acosh();
		}
		/// <summary>
		/// <para>Inverse hyperbolic tangent</para>.
		/// </summary>
		public RealUncArray Atanh()
		{
			return (RealUncArray)((NArrayBase)i).Atanh();
		}

		/// <summary>
		/// Absolute value (magnitude): <C>B = |A|</C>. 
		/// </summary>
		public RealUncArray Abs()
		{
			// Called directly on the wrapped array rather than through the NArrayBase view, unlike
			// the functions above.
			return (RealUncArray)i.Abs();
		}

		/// <summary>
		/// Sign. The output `out` is given by:
		/// - 1 where `a > 0`
		/// - 0 where `a = 0`
		/// - -1 where `a < 0`
		/// </summary>
		public RealUncArray Sign()
		{
			return (RealUncArray)i.Sign();
		}
		
		/// <summary>
		/// Two-argument arctangent: <C>C = atan2(A,B)</C>.
		/// </summary>
		public RealUncArray Atan2(RealUncArray b)
		{
			// b is converted to the library array by the implicit operator before the call.
			return (RealUncArray)i.Atan2(b);
		}
	}
}
