using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core.Ndims.Interface
{
    /// <summary>
    /// What generic code needs from an N-dimensional array TA of numbers T (RealNArray and
    /// ComplexNArray implement it through NArray). TA and T carry no new() constraint here, the
    /// callers add it.
    /// </summary>
    public interface INArray<TA, T> where TA : INArray<TA, T> where T : INumber<T>
    {
        /// <summary>
        /// The flat element array itself (not a copy), in column-major order.
        /// </summary>
        T[] data { get; set; }

        /// <summary>
        /// One entry per dimension; numel is the product of the entries.
        /// </summary>
        int[] size { get; }

        int ndims { get; }

        int numel { get; }

        /// <summary>
        /// True for an array of 2 dimensions.
        /// </summary>
        bool IsMatrix { get; }

        /// <summary>
        /// The matrix as jagged rows: Matrix[i][j] is row i, column j.
        /// </summary>
        T[][] Matrix { get; }

        /// <summary>
        /// Sets the shape (a copy of size) and allocates default elements.
        /// </summary>
        void InitNd(int[] size);

        /// <summary>
        /// Makes this a 1-dimensional array holding data.
        /// </summary>
        void Init1dData(T[] data);

        /// <summary>
        /// Makes this a matrix from jagged rows; the column count comes from the first row.
        /// </summary>
        void Init2dData(T[][] data);
    }
}
