using System;

namespace Sellania.IntelMKL
{
    /// <summary>
    /// A dense matrix in one unmanaged block, which may pass 2 GB, for the native routines. The
    /// block holds NRows x NColumns row-major (leading dimension NColumns), or, when Transposed,
    /// the NColumns x NRows transpose row-major (leading dimension NRows), which is the matrix
    /// column-major. Setting Transposed reads the same block the other way.
    /// </summary>
    public unsafe class HugeMatrix<T> : IDisposable where T : unmanaged
    {
        /// <summary>Alignment of the block in bytes.</summary>
        private const int Alignment = 64;

        private IntPtr pointer;

        /// <summary>
        /// Allocates an nRows x nColumns matrix; transposed selects the storage order, and
        /// zeroInit sets every element to zero.
        /// </summary>
        public HugeMatrix(int nRows, int nColumns, bool transposed, bool zeroInit)
        {
            NRows = nRows;
            NColumns = nColumns;
            Transposed = transposed;
            long count = (long)nRows * nColumns;
            pointer = _mkl.mkl_malloc(Math.Max(count * sizeof(T), 1), Alignment);
            if (pointer == IntPtr.Zero)
                throw new OutOfMemoryException("Cannot allocate a " + nRows + "x" + nColumns + " matrix");
            if (zeroInit)
            {
                T* p = (T*)pointer;
                for (long i = 0; i < count; i++)
                {
                    p[i] = default(T);
                }
            }
        }

        /// <summary>Number of rows.</summary>
        public int NRows { get; }

        /// <summary>Number of columns.</summary>
        public int NColumns { get; }

        /// <summary>True when the block holds the transpose (the matrix column-major).</summary>
        public bool Transposed { get; set; }

        /// <summary>Address of the first element.</summary>
        public IntPtr Pointer
        {
            get { return pointer; }
        }

        /// <summary>Element at row and col.</summary>
        public T this[int row, int col]
        {
            get { return ((T*)pointer)[Offset(row, col)]; }
            set { ((T*)pointer)[Offset(row, col)] = value; }
        }

        private long Offset(int row, int col)
        {
            if (row < 0 || row >= NRows || col < 0 || col >= NColumns)
                throw new IndexOutOfRangeException();
            return Transposed ? (long)col * NRows + row : (long)row * NColumns + col;
        }

        /// <summary>Frees the block.</summary>
        public void Dispose()
        {
            _mkl.mkl_free(ref pointer);
        }
    }
}
