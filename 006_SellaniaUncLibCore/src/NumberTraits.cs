using System;
using System.Reflection;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// What the linear algebra needs beyond INumber for a number type that is either real
    /// (IRealNumber) or Complex&lt;T&gt;: constants from doubles, the magnitude and the real part of
    /// the value as plain doubles (for pivoting, signs and tolerances) and the complex conjugate
    /// (the identity for reals).
    /// The per-type functions are looked up once per type.
    /// </summary>
    internal static class NumberTraits
    {
        /// <summary>
        /// A T holding the plain double d.
        /// </summary>
        public static T Dbl<T>(double d) where T : INumber<T>, new()
        {
            T a = new T();
            a.InitDbl(d);
            return a;
        }

        /// <summary>
        /// |a| of the value, without uncertainty.
        /// </summary>
        public static double Magnitude<T>(T a) where T : INumber<T>
        {
            return Functions<T>.Magnitude(a);
        }

        /// <summary>
        /// The real part of the value, without uncertainty.
        /// </summary>
        public static double RealValue<T>(T a) where T : INumber<T>
        {
            return Functions<T>.RealValue(a);
        }

        public static T Conj<T>(T a) where T : INumber<T>
        {
            return Functions<T>.Conj(a);
        }

        private static class Functions<T> where T : INumber<T>
        {
            public static readonly Func<T, double> Magnitude;
            public static readonly Func<T, double> RealValue;
            public static readonly Func<T, T> Conj;

            static Functions()
            {
                Type t = typeof(T);
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Complex<>))
                {
                    Magnitude = Make<Func<T, double>>("ComplexMagnitude", t.GetGenericArguments()[0]);
                    RealValue = Make<Func<T, double>>("ComplexRealValue", t.GetGenericArguments()[0]);
                    Conj = Make<Func<T, T>>("ComplexConj", t.GetGenericArguments()[0]);
                }
                else
                {
                    RealValue = Make<Func<T, double>>("RealNumberValue", t);
                    Magnitude = a => System.Math.Abs(RealValue(a));
                    Conj = a => a;
                }
            }

            private static F Make<F>(string name, Type r) where F : class
            {
                MethodInfo m = typeof(NumberTraits).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
                return (F)(object)m.MakeGenericMethod(r).CreateDelegate(typeof(F));
            }
        }

        private static double RealNumberValue<R>(R a) where R : IRealNumber<R>
        {
            return a.Value;
        }

        private static double ComplexRealValue<R>(Complex<R> a) where R : IRealNumber<R>, new()
        {
            return a.real.Value;
        }

        private static double ComplexMagnitude<R>(Complex<R> a) where R : IRealNumber<R>, new()
        {
            return System.Math.Sqrt(a.real.Value * a.real.Value + a.imag.Value * a.imag.Value);
        }

        private static Complex<R> ComplexConj<R>(Complex<R> a) where R : IRealNumber<R>, new()
        {
            return a.Conj();
        }
    }
}
