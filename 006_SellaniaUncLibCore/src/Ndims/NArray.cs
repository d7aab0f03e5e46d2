using System;
using System.Linq;
using System.Xml.Serialization;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Ndims.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// N-dimensional array of numbers T, the common base of RealNArray and ComplexNArray; TA is
    /// the derived array type, which every array result has. Elements are stored flat in
    /// column-major order (the first index runs fastest, as in MATLAB) and indices are 0-based.
    /// Init, Zeros, Ones, Reshape, Identity and InterchangeRows change this array in place; the
    /// other methods return new arrays and leave their operands unchanged.
    /// </summary>
    [Serializable]
    public abstract class NArray<TA, T> : INArray<TA, T>
        where TA : NArray<TA, T>, new()
        where T : INumber<T>, new()
    {
        #region class variables

        private T[] _data = new T[0];
        private int[] _size = new int[] { 0, 0 };

        #endregion

        #region Shape

        /// <summary>
        /// The flat element array itself (not a copy), in column-major order.
        /// </summary>
        public T[] data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// One entry per dimension; numel is the product of the entries.
        /// </summary>
        public int[] size
        {
            get { return _size; }
            set { _size = value; }
        }

        public int ndims
        {
            get { return _size.Length; }
        }

        public int numel
        {
            get { return Numel(_size); }
        }

        private static int Numel(int[] size)
        {
            int n = 1;
            foreach (int s in size)
            {
                n *= s;
            }
            return n;
        }

        public bool IsMatrix
        {
            get { return ndims == 2; }
        }

        public bool IsRowVector
        {
            get { return ndims == 2 && _size[0] == 1; }
        }

        /// <summary>
        /// True for an n by 1 matrix and for a 1-dimensional array.
        /// </summary>
        public bool IsColVector
        {
            get { return ndims == 1 || (ndims == 2 && _size[1] == 1); }
        }

        /// <summary>
        /// Number of rows (size[0]) and columns (size[1], 1 for a 1-dimensional array) of an
        /// array of at most 2 dimensions.
        /// </summary>
        private void RowsCols(string method, out int rows, out int cols)
        {
            if (ndims > 2)
            {
                throw new Exception(method + " needs an array of at most 2 dimensions");
            }
            rows = _size[0];
            cols = ndims == 2 ? _size[1] : 1;
        }

        /// <summary>
        /// The matrix as jagged rows, a copy: Matrix[i][j] is row i, column j.
        /// </summary>
        [XmlIgnore]
        public T[][] Matrix
        {
            get
            {
                if (!IsMatrix) throw new Exception("Array must be a matrix");
                T[][] rows = new T[_size[0]][];
                for (int i = 0; i < _size[0]; i++)
                {
                    rows[i] = new T[_size[1]];
                    for (int j = 0; j < _size[1]; j++)
                    {
                        rows[i][j] = _data[i + j * _size[0]];
                    }
                }
                return rows;
            }
        }

        #endregion

        #region Indexing

        /// <summary>
        /// Flat position of one index per dimension: i0 + size[0] * (i1 + size[1] * (i2 + ...)).
        /// </summary>
        private int Index(params int[] indices)
        {
            if (indices.Length != ndims)
            {
                throw new IndexOutOfRangeException("Array has " + ndims + " dimensions, not " + indices.Length);
            }
            int index = 0;
            for (int k = ndims - 1; k >= 0; k--)
            {
                if (indices[k] < 0 || indices[k] >= _size[k])
                {
                    throw new IndexOutOfRangeException("Index exceeds array dimensions");
                }
                index = index * _size[k] + indices[k];
            }
            return index;
        }

        /// <summary>
        /// Element at flat (column-major) position i.
        /// </summary>
        public T this[int i]
        {
            get { return _data[i]; }
            set { _data[i] = value; }
        }

        /// <summary>
        /// Element at row i, column j of a matrix.
        /// </summary>
        public T this[int i, int j]
        {
            get { return _data[Index(i, j)]; }
            set { _data[Index(i, j)] = value; }
        }

        public T GetItem1d(int index1)
        {
            return _data[index1];
        }

        public T GetItem2d(int index1, int index2)
        {
            return _data[Index(index1, index2)];
        }

        public T GetItem3d(int index1, int index2, int index3)
        {
            return _data[Index(index1, index2, index3)];
        }

        public T GetItemNd(int[] indices)
        {
            return _data[Index(indices)];
        }

        public void SetItem1d(int index1, T value)
        {
            _data[index1] = value;
        }

        public void SetItem2d(int index1, int index2, T value)
        {
            _data[Index(index1, index2)] = value;
        }

        public void SetItem3d(int index1, int index2, int index3, T value)
        {
            _data[Index(index1, index2, index3)] = value;
        }

        public void SetItemNd(int[] indices, T value)
        {
            _data[Index(indices)] = value;
        }

        #endregion

        #region Init

        public void Init1d(int n1)
        {
            InitNd(new int[] { n1 });
        }

        public void Init2d(int n1, int n2)
        {
            InitNd(new int[] { n1, n2 });
        }

        public void Init3d(int n1, int n2, int n3)
        {
            InitNd(new int[] { n1, n2, n3 });
        }

        /// <summary>
        /// Sets the shape (a copy of size) and allocates default elements.
        /// </summary>
        public void InitNd(int[] size)
        {
            _size = (int[])size.Clone();
            _data = new T[Numel(_size)];
        }

        /// <summary>
        /// Makes this a 1-dimensional array holding a copy of data.
        /// </summary>
        public void Init1dData(T[] data)
        {
            Init1d(data.Length);
            data.CopyTo(_data, 0);
        }

        /// <summary>
        /// Makes this a matrix with data[i, j] at row i, column j.
        /// </summary>
        public void Init2dData(T[,] data)
        {
            Init2d(data.GetLength(0), data.GetLength(1));
            for (int i = 0; i < _size[0]; i++)
            {
                for (int j = 0; j < _size[1]; j++)
                {
                    _data[Index(i, j)] = data[i, j];
                }
            }
        }

        /// <summary>
        /// Makes this a matrix from jagged rows; the column count comes from the first row.
        /// </summary>
        public void Init2dData(T[][] data)
        {
            Init2d(data.Length, data.Length > 0 ? data[0].Length : 0);
            for (int i = 0; i < _size[0]; i++)
            {
                for (int j = 0; j < _size[1]; j++)
                {
                    _data[Index(i, j)] = data[i][j];
                }
            }
        }

        public void Init3dData(T[,,] data)
        {
            Init3d(data.GetLength(0), data.GetLength(1), data.GetLength(2));
            for (int i = 0; i < _size[0]; i++)
            {
                for (int j = 0; j < _size[1]; j++)
                {
                    for (int k = 0; k < _size[2]; k++)
                    {
                        _data[Index(i, j, k)] = data[i, j, k];
                    }
                }
            }
        }

        /// <summary>
        /// Makes this a 3-dimensional array with data[i][j][k] at (i, j, k); the sizes come from
        /// the first entries.
        /// </summary>
        public void Init3dData(T[][][] data)
        {
            int n2 = data.Length > 0 ? data[0].Length : 0;
            Init3d(data.Length, n2, n2 > 0 ? data[0][0].Length : 0);
            for (int i = 0; i < _size[0]; i++)
            {
                for (int j = 0; j < _size[1]; j++)
                {
                    for (int k = 0; k < _size[2]; k++)
                    {
                        _data[Index(i, j, k)] = data[i][j][k];
                    }
                }
            }
        }

        /// <summary>
        /// Allocates n default elements: the shape stays when it holds n elements (set it
        /// before through Init, or after through Reshape), else this becomes 1-dimensional.
        /// </summary>
        protected void InitFlat(int n)
        {
            if (n == numel)
            {
                _data = new T[n];
            }
            else
            {
                Init1d(n);
            }
        }

        /// <summary>
        /// Takes a flat double array as values without uncertainty; see InitFlat for the shape.
        /// </summary>
        public void InitDbl(double[] value)
        {
            InitFlat(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                _data[i] = new T();
                _data[i].InitDbl(value[i]);
            }
        }

        private void Fill(double value)
        {
            for (int i = 0; i < _data.Length; i++)
            {
                _data[i] = new T();
                _data[i].InitDbl(value);
            }
        }

        public void Zeros1d(int n1)
        {
            Init1d(n1);
            Fill(0);
        }

        public void Zeros2d(int n1, int n2)
        {
            Init2d(n1, n2);
            Fill(0);
        }

        public void Zeros3d(int n1, int n2, int n3)
        {
            Init3d(n1, n2, n3);
            Fill(0);
        }

        public void ZerosNd(int[] size)
        {
            InitNd(size);
            Fill(0);
        }

        public void Ones1d(int n1)
        {
            Init1d(n1);
            Fill(1);
        }

        public void Ones2d(int n1, int n2)
        {
            Init2d(n1, n2);
            Fill(1);
        }

        public void Ones3d(int n1, int n2, int n3)
        {
            Init3d(n1, n2, n3);
            Fill(1);
        }

        public void OnesNd(int[] size)
        {
            InitNd(size);
            Fill(1);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives this array a new shape with the same number of elements; the flat data stays.
        /// </summary>
        public void Reshape(int[] size)
        {
            if (Numel(size) != numel) throw new Exception("Reshape must not change the number of elements");
            _size = (int[])size.Clone();
        }

        /// <summary>
        /// A deep copy.
        /// </summary>
        public TA Copy()
        {
            TA result = new TA();
            result._size = (int[])_size.Clone();
            result._data = (T[])_data.Clone();
            return result;
        }

        /// <summary>
        /// Makes this the n by n identity matrix.
        /// </summary>
        public void Identity(int n)
        {
            Zeros2d(n, n);
            for (int i = 0; i < n; i++)
            {
                _data[i + i * n].InitDbl(1);
            }
        }

        /// <summary>
        /// Swaps two rows (first index) in place, across all other dimensions.
        /// </summary>
        public void InterchangeRows(int index_1, int index_2)
        {
            int rows = _size[0];
            if (index_1 < 0 || index_1 >= rows || index_2 < 0 || index_2 >= rows)
            {
                throw new IndexOutOfRangeException("Index exceeds array dimensions");
            }
            for (int k = 0; k < numel; k += rows)
            {
                T swap = _data[k + index_1];
                _data[k + index_1] = _data[k + index_2];
                _data[k + index_2] = swap;
            }
        }

        /// <summary>
        /// The transposed matrix, values unconjugated; a 1-dimensional array counts as a column.
        /// </summary>
        public TA Transpose()
        {
            int rows, cols;
            RowsCols("Transpose", out rows, out cols);
            TA result = new TA();
            result.Init2d(cols, rows);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    result._data[j + i * cols] = _data[i + j * rows];
                }
            }
            return result;
        }

        /// <summary>
        /// [this, b]: b's columns to the right; both need the same height.
        /// </summary>
        public TA HorzCat(TA b)
        {
            int rows, cols, rowsB, colsB;
            RowsCols("HorzCat", out rows, out cols);
            b.RowsCols("HorzCat", out rowsB, out colsB);
            if (rows != rowsB) throw new Exception("HorzCat needs arrays of the same height");
            TA result = new TA();
            result.Init2d(rows, cols + colsB);
            // Column-major order: b's columns follow this array's columns in the flat data.
            _data.CopyTo(result._data, 0);
            b._data.CopyTo(result._data, _data.Length);
            return result;
        }

        /// <summary>
        /// [this; b]: b's rows below; both need the same width.
        /// </summary>
        public TA VertCat(TA b)
        {
            int rows, cols, rowsB, colsB;
            RowsCols("VertCat", out rows, out cols);
            b.RowsCols("VertCat", out rowsB, out colsB);
            if (cols != colsB) throw new Exception("VertCat needs arrays of the same width");
            TA result = new TA();
            result.Init2d(rows + rowsB, cols);
            for (int j = 0; j < cols; j++)
            {
                System.Array.Copy(_data, j * rows, result._data, j * (rows + rowsB), rows);
                System.Array.Copy(b._data, j * rowsB, result._data, j * (rows + rowsB) + rows, rowsB);
            }
            return result;
        }

        #endregion

        #region memsize/debug

        /// <summary>
        /// Approximate memory usage of the elements and the size in byte.
        /// </summary>
        public int memsize
        {
            get
            {
                int bytes = sizeof(int) * ndims;
                foreach (T a in _data)
                {
                    bytes += a.memsize;
                }
                return bytes;
            }
        }

        /// <summary>
        /// Prints the size and the elements to the console: a matrix (or 1-dimensional array) row
        /// by row, a larger array element by element with its indices.
        /// </summary>
        public void Debug()
        {
            Console.WriteLine(GetType().Name.Split('`')[0] + " " + string.Join("x", _size));
            if (ndims <= 2)
            {
                int rows, cols;
                RowsCols("Debug", out rows, out cols);
                for (int i = 0; i < rows; i++)
                {
                    Console.WriteLine(string.Join("\t", Enumerable.Range(0, cols).Select(j => _data[i + j * rows].ToString())));
                }
                return;
            }
            int[] indices = new int[ndims];
            for (int n = 0; n < numel; n++)
            {
                Console.WriteLine("(" + string.Join(",", indices) + ")\t" + _data[n]);
                for (int k = 0; k < ndims && ++indices[k] == _size[k]; k++)
                {
                    indices[k] = 0;
                }
            }
        }

        #endregion

        #region Serialization

        public void BinarySerialize(string filepath)
        {
            SerializationHelper.BinarySerialize(this, filepath);
        }

        public TA BinaryDeserialize(string filepath)
        {
            return SerializationHelper.BinaryDeserialize<TA>(filepath);
        }

        public byte[] BinarySerializeToByteArray()
        {
            return SerializationHelper.BinarySerializeToByteArray(this);
        }

        public TA BinaryDeserializeFromByteArray(byte[] data)
        {
            return SerializationHelper.BinaryDeserializeFromByteArray<TA>(data);
        }

        public void XmlSerialize(string filepath)
        {
            SerializationHelper.XmlSerialize((TA)this, filepath);
        }

        public TA XmlDeserialize(string filepath)
        {
            return SerializationHelper.XmlDeserialize<TA>(filepath);
        }

        public string XmlSerializeToString()
        {
            return SerializationHelper.XmlSerializeToString((TA)this);
        }

        public TA XmlDeserializeFromString(string xml_string)
        {
            return SerializationHelper.XmlDeserializeFromString<TA>(xml_string);
        }

        #endregion

        #region Math operations

        /// <summary>
        /// A new array of this shape with f applied to each element.
        /// </summary>
        protected TA Map(Func<T, T> f)
        {
            TA result = new TA();
            result.InitNd(_size);
            for (int i = 0; i < _data.Length; i++)
            {
                result._data[i] = f(_data[i]);
            }
            return result;
        }

        /// <summary>
        /// A new array with f applied to each pair of elements; both arrays need the same size.
        /// </summary>
        protected TA Zip(TA b, Func<T, T, T> f)
        {
            if (!_size.SequenceEqual(b._size)) throw new Exception("Array sizes must agree");
            TA result = new TA();
            result.InitNd(_size);
            for (int i = 0; i < _data.Length; i++)
            {
                result._data[i] = f(_data[i], b._data[i]);
            }
            return result;
        }

        /// <summary>
        /// The L forms take the array as left operand (array - b), the R forms as right operand
        /// (a - array).
        /// </summary>
        public TA LAdd(T b) { return Map(x => x.Add(b)); }
        public TA LSubtract(T b) { return Map(x => x.Subtract(b)); }
        public TA LMultiply(T b) { return Map(x => x.Multiply(b)); }
        public TA LDivide(T b) { return Map(x => x.Divide(b)); }

        public TA RAdd(T a) { return Map(x => a.Add(x)); }
        public TA RSubtract(T a) { return Map(x => a.Subtract(x)); }
        public TA RMultiply(T a) { return Map(x => a.Multiply(x)); }
        public TA RDivide(T a) { return Map(x => a.Divide(x)); }

        /// <summary>
        /// Element-wise operations; matrix products belong to the linear algebra classes.
        /// </summary>
        public TA Add(TA b) { return Zip(b, (x, y) => x.Add(y)); }
        public TA Subtract(TA b) { return Zip(b, (x, y) => x.Subtract(y)); }
        public TA Negative() { return Map(x => x.Negative()); }
        public TA Multiply(TA b) { return Zip(b, (x, y) => x.Multiply(y)); }
        public TA Divide(TA b) { return Zip(b, (x, y) => x.Divide(y)); }

        public TA Exp() { return Map(x => x.Exp()); }
        public TA Log() { return Map(x => x.Log()); }
        /// <summary>
        /// log to the base newBase, element by element.
        /// </summary>
        public TA Log(TA newBase) { return Zip(newBase, (x, y) => x.Log(y)); }
        public TA Log10() { return Map(x => x.Log10()); }
        public TA Pow(TA b) { return Zip(b, (x, y) => x.Pow(y)); }
        public TA Pow(int b) { return Map(x => x.Pow(b)); }
        public TA Sqrt() { return Map(x => x.Sqrt()); }
        public TA Sin() { return Map(x => x.Sin()); }
        public TA Cos() { return Map(x => x.Cos()); }
        public TA Tan() { return Map(x => x.Tan()); }
        public TA Asin() { return Map(x => x.Asin()); }
        public TA Acos() { return Map(x => x.Acos()); }
        public TA Atan() { return Map(x => x.Atan()); }
        public TA Sinh() { return Map(x => x.Sinh()); }
        public TA Cosh() { return Map(x => x.Cosh()); }
        public TA Tanh() { return Map(x => x.Tanh()); }
        public TA Asinh() { return Map(x => x.Asinh()); }
        public TA Acosh() { return Map(x => x.Acosh()); }
        public TA Atanh() { return Map(x => x.Atanh()); }

        #endregion
    }
}
