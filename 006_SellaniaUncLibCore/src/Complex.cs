using System;
using System.IO;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Complex number with real and imaginary parts of a real number type T (Number or an
    /// UncNumber). Every operation is written on T's own arithmetic, so an uncertainty carried by
    /// T goes through. A struct: default(Complex&lt;T&gt;) holds default parts and the Init methods
    /// change the value in place; arithmetic returns new values.
    /// </summary>
    [Serializable]
    public struct Complex<T> : INumber<Complex<T>> where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// Real part.
        /// </summary>
        public T real;

        /// <summary>
        /// Imaginary part.
        /// </summary>
        public T imag;

        public Complex(T re, T im)
        {
            real = re;
            imag = im;
        }

        /// <summary>
        /// A T holding the plain double d.
        /// </summary>
        private static T Dbl(double d)
        {
            T a = new T();
            a.InitDbl(d);
            return a;
        }

        /// <summary>
        /// This number times the real factor k.
        /// </summary>
        private Complex<T> Scale(T k)
        {
            return new Complex<T>(real.Multiply(k), imag.Multiply(k));
        }

        /// <summary>
        /// This number times the imaginary unit.
        /// </summary>
        private Complex<T> TimesJ()
        {
            return new Complex<T>(imag.Negative(), real);
        }

        #region Operators
        public static implicit operator Complex<T>(double d)
        {
            return new Complex<T>(Dbl(d), Dbl(0));
        }

        public static implicit operator Complex<T>(T d)
        {
            return new Complex<T>(d, Dbl(0));
        }

        public static Complex<T> operator +(Complex<T> a, Complex<T> b)
        {
            return a.Add(b);
        }

        public static Complex<T> operator -(Complex<T> a, Complex<T> b)
        {
            return a.Subtract(b);
        }

        public static Complex<T> operator -(Complex<T> a)
        {
            return a.Negative();
        }

        public static Complex<T> operator *(Complex<T> a, Complex<T> b)
        {
            return a.Multiply(b);
        }

        public static Complex<T> operator /(Complex<T> a, Complex<T> b)
        {
            return a.Divide(b);
        }
        #endregion

        #region Init
        public void InitReIm(T real, T imag)
        {
            this.real = real;
            this.imag = imag;
        }

        /// <summary>
        /// Sets the real part; the imaginary part becomes zero.
        /// </summary>
        public void InitRe(T real)
        {
            this.real = real;
            this.imag = Dbl(0);
        }

        public void InitDblReIm(double real, double imag)
        {
            this.real = Dbl(real);
            this.imag = Dbl(imag);
        }

        public void InitDbl(double real)
        {
            InitDblReIm(real, 0);
        }
        #endregion

        #region Parts and properties
        public double DblRealValue()
        {
            return real.Value;
        }

        public double DblImagValue()
        {
            return imag.Value;
        }

        public T Real()
        {
            return real;
        }

        public T Imag()
        {
            return imag;
        }

        /// <summary>
        /// Modulus sqrt(re^2 + im^2).
        /// </summary>
        public T Abs()
        {
            return real.Multiply(real).Add(imag.Multiply(imag)).Sqrt();
        }

        /// <summary>
        /// Argument in (-pi, pi].
        /// </summary>
        public T Angle()
        {
            return imag.Atan2(real);
        }

        public Complex<T> Conj()
        {
            return new Complex<T>(real, imag.Negative());
        }

        /// <summary>
        /// The imaginary unit; read on any instance, a default one included.
        /// </summary>
        public Complex<T> J
        {
            get { return new Complex<T>(Dbl(0), Dbl(1)); }
        }

        public Complex<T> Zero
        {
            get { return new Complex<T>(Dbl(0), Dbl(0)); }
        }

        public Complex<T> One
        {
            get { return new Complex<T>(Dbl(1), Dbl(0)); }
        }

        public bool IsZero()
        {
            return real.IsZero() && imag.IsZero();
        }

        public bool IsNotZero()
        {
            return !IsZero();
        }

        public int memsize
        {
            get { return real.memsize + imag.memsize; }
        }

        public override string ToString()
        {
            return imag.Value < 0 ? real + " - " + imag.Negative() + "i" : real + " + " + imag + "i";
        }

        public void Debug()
        {
            Console.WriteLine(ToString());
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Writes the real part, then the imaginary part, each in T's own binary layout.
        /// </summary>
        public void BinaryWriteDataTo(BinaryWriter writer)
        {
            real.BinaryWriteDataTo(writer);
            imag.BinaryWriteDataTo(writer);
        }

        public void BinarySetDataFrom(BinaryReader reader)
        {
            real = new T();
            real.BinarySetDataFrom(reader);
            imag = new T();
            imag.BinarySetDataFrom(reader);
        }

        public void BinarySerialize(string filepath)
        {
            SerializationHelper.BinarySerialize(this, filepath);
        }

        public Complex<T> BinaryDeserialize(string filepath)
        {
            return SerializationHelper.BinaryDeserialize<Complex<T>>(filepath);
        }

        public byte[] BinarySerializeToByteArray()
        {
            return SerializationHelper.BinarySerializeToByteArray(this);
        }

        public Complex<T> BinaryDeserializeFromByteArray(byte[] data)
        {
            return SerializationHelper.BinaryDeserializeFromByteArray<Complex<T>>(data);
        }

        public void XmlSerialize(string filepath)
        {
            SerializationHelper.XmlSerialize(this, filepath);
        }

        public Complex<T> XmlDeserialize(string filepath)
        {
            return SerializationHelper.XmlDeserialize<Complex<T>>(filepath);
        }

        public string XmlSerializeToString()
        {
            return SerializationHelper.XmlSerializeToString(this);
        }

        public Complex<T> XmlDeserializeFromString(string xml)
        {
            return SerializationHelper.XmlDeserializeFromString<Complex<T>>(xml);
        }
        #endregion

        #region Arithmetic
        public Complex<T> Add(Complex<T> b)
        {
            return new Complex<T>(real.Add(b.real), imag.Add(b.imag));
        }

        public Complex<T> Subtract(Complex<T> b)
        {
            return new Complex<T>(real.Subtract(b.real), imag.Subtract(b.imag));
        }

        public Complex<T> Negative()
        {
            return new Complex<T>(real.Negative(), imag.Negative());
        }

        public Complex<T> Multiply(Complex<T> b)
        {
            return new Complex<T>(real.Multiply(b.real).Subtract(imag.Multiply(b.imag)),
                                  real.Multiply(b.imag).Add(imag.Multiply(b.real)));
        }

        /// <summary>
        /// (a + ib) / (c + id) = ((ac + bd) + i(bc - ad)) / (c^2 + d^2).
        /// </summary>
        public Complex<T> Divide(Complex<T> b)
        {
            T d = b.real.Multiply(b.real).Add(b.imag.Multiply(b.imag));
            return new Complex<T>(real.Multiply(b.real).Add(imag.Multiply(b.imag)).Divide(d),
                                  imag.Multiply(b.real).Subtract(real.Multiply(b.imag)).Divide(d));
        }
        #endregion

        #region Functions
        /// <summary>
        /// e^re (cos im + i sin im).
        /// </summary>
        public Complex<T> Exp()
        {
            T e = real.Exp();
            return new Complex<T>(e.Multiply(imag.Cos()), e.Multiply(imag.Sin()));
        }

        /// <summary>
        /// Principal logarithm ln|z| + i angle(z).
        /// </summary>
        public Complex<T> Log()
        {
            return new Complex<T>(Abs().Log(), Angle());
        }

        public Complex<T> Log(Complex<T> newBase)
        {
            return Log().Divide(newBase.Log());
        }

        public Complex<T> Log10()
        {
            return Log().Scale(Dbl(1 / System.Math.Log(10)));
        }

        /// <summary>
        /// Principal value exp(b ln z); 0^b is 1 for b = 0 and 0 otherwise.
        /// </summary>
        public Complex<T> Pow(Complex<T> b)
        {
            if (IsZero())
            {
                return b.IsZero() ? One : Zero;
            }
            return b.Multiply(Log()).Exp();
        }

        /// <summary>
        /// Repeated squaring; a negative exponent gives the reciprocal.
        /// </summary>
        public Complex<T> Pow(int b)
        {
            Complex<T> result = One;
            Complex<T> factor = this;
            for (int n = System.Math.Abs(b); n > 0; n >>= 1)
            {
                if ((n & 1) == 1)
                {
                    result = result.Multiply(factor);
                }
                factor = factor.Multiply(factor);
            }
            return b < 0 ? One.Divide(result) : result;
        }

        /// <summary>
        /// Principal square root sqrt|z| e^(i angle(z) / 2).
        /// </summary>
        public Complex<T> Sqrt()
        {
            T half = Angle().Multiply(Dbl(0.5));
            T r = Abs().Sqrt();
            return new Complex<T>(r.Multiply(half.Cos()), r.Multiply(half.Sin()));
        }

        public Complex<T> Sin()
        {
            return new Complex<T>(real.Sin().Multiply(imag.Cosh()), real.Cos().Multiply(imag.Sinh()));
        }

        public Complex<T> Cos()
        {
            return new Complex<T>(real.Cos().Multiply(imag.Cosh()), real.Sin().Multiply(imag.Sinh()).Negative());
        }

        public Complex<T> Tan()
        {
            return Sin().Divide(Cos());
        }

        /// <summary>
        /// -i ln(iz + sqrt(1 - z^2)).
        /// </summary>
        public Complex<T> Asin()
        {
            return TimesJ().Add(One.Subtract(Multiply(this)).Sqrt()).Log().TimesJ().Negative();
        }

        /// <summary>
        /// -i ln(z + i sqrt(1 - z^2)).
        /// </summary>
        public Complex<T> Acos()
        {
            return Add(One.Subtract(Multiply(this)).Sqrt().TimesJ()).Log().TimesJ().Negative();
        }

        /// <summary>
        /// (i / 2) (ln(1 - iz) - ln(1 + iz)).
        /// </summary>
        public Complex<T> Atan()
        {
            Complex<T> iz = TimesJ();
            return One.Subtract(iz).Log().Subtract(One.Add(iz).Log()).TimesJ().Scale(Dbl(0.5));
        }

        public Complex<T> Sinh()
        {
            return new Complex<T>(real.Sinh().Multiply(imag.Cos()), real.Cosh().Multiply(imag.Sin()));
        }

        public Complex<T> Cosh()
        {
            return new Complex<T>(real.Cosh().Multiply(imag.Cos()), real.Sinh().Multiply(imag.Sin()));
        }

        public Complex<T> Tanh()
        {
            return Sinh().Divide(Cosh());
        }

        /// <summary>
        /// ln(z + sqrt(z^2 + 1)).
        /// </summary>
        public Complex<T> Asinh()
        {
            return Add(Multiply(this).Add(One).Sqrt()).Log();
        }

        /// <summary>
        /// ln(z + sqrt(z + 1) sqrt(z - 1)).
        /// </summary>
        public Complex<T> Acosh()
        {
            return Add(Add(One).Sqrt().Multiply(Subtract(One).Sqrt())).Log();
        }

        /// <summary>
        /// (ln(1 + z) - ln(1 - z)) / 2.
        /// </summary>
        public Complex<T> Atanh()
        {
            return One.Add(this).Log().Subtract(One.Subtract(this).Log()).Scale(Dbl(0.5));
        }
        #endregion
    }
}
