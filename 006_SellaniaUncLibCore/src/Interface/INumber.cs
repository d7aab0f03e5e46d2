using System.IO;

namespace Sellania.UncLib.Core.Interface
{
    /// <summary>
    /// What generic code (Complex&lt;T&gt;, the N-dimensional arrays, Math and Array) needs from a
    /// number, real or complex. Results are new values; only InitDbl and BinarySetDataFrom change
    /// the number they are called on. T carries no new() constraint here, the callers add it.
    /// </summary>
    public interface INumber<T> where T : INumber<T>
    {
        #region Init and storage
        /// <summary>
        /// Sets this number in place to a plain double without uncertainty.
        /// </summary>
        void InitDbl(double value);

        /// <summary>
        /// Approximate memory usage in byte.
        /// </summary>
        int memsize { get; }

        /// <summary>
        /// Writes this number to a binary stream, read back by BinarySetDataFrom.
        /// </summary>
        void BinaryWriteDataTo(BinaryWriter writer);

        /// <summary>
        /// Sets this number in place from data written by BinaryWriteDataTo.
        /// </summary>
        void BinarySetDataFrom(BinaryReader reader);
        #endregion

        #region Tests
        bool IsZero();
        bool IsNotZero();
        #endregion

        #region Arithmetic
        T Add(T b);
        T Subtract(T b);
        T Negative();
        T Multiply(T b);
        T Divide(T b);
        #endregion

        #region Functions
        T Exp();
        T Log();
        /// <summary>
        /// Logarithm to the base newBase.
        /// </summary>
        T Log(T newBase);
        T Log10();
        T Pow(T b);
        T Pow(int b);
        T Sqrt();
        T Sin();
        T Cos();
        T Tan();
        T Asin();
        T Acos();
        T Atan();
        T Sinh();
        T Cosh();
        T Tanh();
        T Asinh();
        T Acosh();
        T Atanh();
        #endregion
    }
}
