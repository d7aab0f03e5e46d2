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
        /// True for an array of 2 dimensions.
        /// </summary>
        bool IsMatrix { get; }

        /// <summary>
        /// The matrix as jagged rows: Matrix[i][j] is row i, column j.
        /// </summary>
        T[][] Matrix { get; }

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
