/*
 * Wraps one T so that expressions can use * and /. Each operator unwraps its operands, calls T's
 * own method, and the implicit conversion from T wraps the result again. A double operand is first
 * turned into a T through UncList<T>.Constant.
 */
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Gives operators to a real number type T, which an interface cannot declare: each operator
    /// hands on to T's methods, so uncertainties and correlations propagate as T does it.
    /// </summary>
    public class Real<T> where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// Set only in the constructor, so a Real never changes and every operator returns a new
        /// one.
        /// </summary>
        private readonly T value;

        public Real(T value)
        {
            this.value = value;
        }

        #region Conversions
        public static implicit operator Real<T>(T a)
        {
            return new Real<T>(a);
        }

        public static implicit operator T(Real<T> a)
        {
            return a.value;
        }
        #endregion

        #region Operators
        public static Real<T> operator *(Real<T> a, Real<T> b)
        {
            // Multiply returns a T; the implicit conversion from T turns it into the Real<T>
            // result.
            return a.value.Multiply(b.value);
        }

        public static Real<T> operator *(Real<T> a, double b)
        {
            return a.value.Multiply(UncList<T>.Constant(b));
        }

        public static Real<T> operator *(double a, Real<T> b)
        {
            return UncList<T>.Constant(a).Multiply(b.value);
        }

        public static Real<T> operator /(Real<T> a, Real<T> b)
        {
            return a.value.Divide(b.value);
        }

        public static Real<T> operator /(Real<T> a, double b)
        {
            return a.value.Divide(UncList<T>.Constant(b));
        }

        /// <summary>
        /// The double stays the numerator: 2 / b is Constant(2).Divide(b), not b divided by 2.
        /// </summary>
        public static Real<T> operator /(double a, Real<T> b)
        {
            return UncList<T>.Constant(a).Divide(b.value);
        }
        #endregion

        public Real<T> Pow(int b)
        {
            return value.Pow(b);
        }
    }
}
