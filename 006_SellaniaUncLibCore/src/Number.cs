/*
 * Wraps one double as an IRealNumber<Number>, so that the generic arrays, linear algebra and
 * NumLib code can run on plain values. Each arithmetic and function member computes on the double
 * and returns a new Number through the implicit conversion from double, leaving the receiver
 * unchanged. Only InitDbl, the Value setter, InitFromDistribution and BinarySetDataFrom write into
 * an existing Number. The serialization members hand the whole struct to SerializationHelper.
 */
using System;
using System.Globalization;
using System.IO;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// A real number without uncertainty: a double behind the IRealNumber interface, so generic
    /// code runs on it as on the UncNumber types. StdUnc is 0 and IsConst is true. A struct, so
    /// default(Number) is 0 and InitDbl changes the value in place.
    /// </summary>
    [Serializable]
    public struct Number : IRealNumber<Number>
    {
        /// <summary>
        /// The whole state of the struct; the binary members read and write exactly this one
        /// double.
        /// </summary>
        private double value;

        #region Operators
        /// <summary>
        /// Every member below that returns a double expression as a Number goes through this
        /// conversion; for example, Add returns value + b.value, which becomes a new Number.
        /// </summary>
        public static implicit operator Number(double d)
        {
            Number a = new Number();
            a.value = d;
            return a;
        }

        /// <summary>
        /// Gives the same result as Multiply.
        /// </summary>
        public static Number operator *(Number a, Number b)
        {
            return a.value * b.value;
        }
        #endregion

        #region Init and properties
        /// <summary>
        /// Writes through this, so it only has an effect when called on a variable;
        /// NumberTraits.Dbl calls it on a local made with new T().
        /// </summary>
        public void InitDbl(double value)
        {
            this.value = value;
        }

        /// <summary>
        /// The value; settable so that XmlSerializer stores it.
        /// </summary>
        public double Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public double StdUnc
        {
            get { return 0; }
        }

        public bool IsConst
        {
            get { return true; }
        }

        public double FcnValue
        {
            get { return value; }
        }

        public double IDof
        {
            get { return 0; }
        }

        public double GetMoment(int n)
        {
            // Gives 1 for n = 0 and 0 for every other n, including n = 1, whatever the value.
            return n == 0 ? 1 : 0;
        }

        /// <summary>
        /// A number without uncertainty takes the distribution's mean; id and description are
        /// not kept.
        /// </summary>
        public void InitFromDistribution(Unc.Distribution distribution, Unc.InputId id, string description)
        {
            // Only the distribution's mean is read.
            value = distribution.Mean;
        }

        public int memsize
        {
            // Eight bytes, the size of the single double field.
            get { return sizeof(double); }
        }

        /// <summary>
        /// Zero and One are constants that do not depend on this instance's value.
        /// </summary>
        public Number Zero
        {
            get { return 0d; }
        }

        public Number One
        {
            get { return 1d; }
        }

        public bool IsZero()
        {
            return value == 0;
        }

        public bool IsNotZero()
        {
            return value != 0;
        }

        public override string ToString()
        {
            // The invariant culture keeps the decimal point as '.' whatever the current thread
            // culture is.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public void Debug()
        {
            Console.WriteLine(ToString());
        }
        #endregion

        #region Serialization
        public void BinaryWriteDataTo(BinaryWriter writer)
        {
            // Writes eight bytes; BinarySetDataFrom reads them back, so the two must be used in
            // the same stream order.
            writer.Write(value);
        }

        public void BinarySetDataFrom(BinaryReader reader)
        {
            value = reader.ReadDouble();
        }

        public void BinarySerialize(string filepath)
        {
            SerializationHelper.BinarySerialize(this, filepath);
        }

        public Number BinaryDeserialize(string filepath)
        {
            // The deserialize members return a new Number and leave this one unchanged.
            return SerializationHelper.BinaryDeserialize<Number>(filepath);
        }

        public byte[] BinarySerializeToByteArray()
        {
            return SerializationHelper.BinarySerializeToByteArray(this);
        }

        public Number BinaryDeserializeFromByteArray(byte[] data)
        {
            return SerializationHelper.BinaryDeserializeFromByteArray<Number>(data);
        }

        public void XmlSerialize(string filepath)
        {
            SerializationHelper.XmlSerialize(this, filepath);
        }

        public Number XmlDeserialize(string filepath)
        {
            return SerializationHelper.XmlDeserialize<Number>(filepath);
        }

        public string XmlSerializeToString()
        {
            return SerializationHelper.XmlSerializeToString(this);
        }

        public Number XmlDeserializeFromString(string xml)
        {
            return SerializationHelper.XmlDeserializeFromString<Number>(xml);
        }
        #endregion

        #region Arithmetic
        public Number Add(Number b)
        {
            return value + b.value;
        }

        public Number Subtract(Number b)
        {
            return value - b.value;
        }

        public Number Negative()
        {
            return -value;
        }

        public Number Multiply(Number b)
        {
            return value * b.value;
        }

        public Number Divide(Number b)
        {
            return value / b.value;
        }
        #endregion

        #region Functions
        public Number Exp()
        {
            return System.Math.Exp(value);
        }

        public Number Log()
        {
            return System.Math.Log(value);
        }

        public Number Log(Number newBase)
        {
            // Change of base: 8 with base 2 gives ln 8 / ln 2, about 3.
            return System.Math.Log(value) / System.Math.Log(newBase.value);
        }

        public Number Log10()
        {
            return System.Math.Log10(value);
        }

        public Number Pow(Number b)
        {
            return System.Math.Pow(value, b.value);
        }

        public Number Pow(int b)
        {
            // The int exponent is widened to double for Math.Pow.
            return System.Math.Pow(value, b);
        }

        public Number Sqrt()
        {
            return System.Math.Sqrt(value);
        }

        public Number Sin()
        {
            return System.Math.Sin(value);
        }

        public Number Cos()
        {
            return System.Math.Cos(value);
        }

        public Number Tan()
        {
            return System.Math.Tan(value);
        }

        public Number Asin()
        {
            return System.Math.Asin(value);
        }

        public Number Acos()
        {
            return System.Math.Acos(value);
        }

        public Number Atan()
        {
            return System.Math.Atan(value);
        }

        public Number Sinh()
        {
            return System.Math.Sinh(value);
        }

        public Number Cosh()
        {
            return System.Math.Cosh(value);
        }

        public Number Tanh()
        {
            return System.Math.Tanh(value);
        }

        /// <summary>
        /// ln(x + sqrt(x^2 + 1)), taken on |x| and signed, so large negative x keeps its digits
        /// (.NET Framework has no Math.Asinh).
        /// </summary>
        public Number Asinh()
        {
            // Example: for -1000 this gives x = 1000 and y = ln(2000.0005), about 7.6009, which is
            // returned as -7.6009. Taken directly, -1000 + sqrt(1000001) is only about 0.0005, and
            // most of its digits would be lost to cancellation.
            double x = System.Math.Abs(value);
            double y = System.Math.Log(x + System.Math.Sqrt(x * x + 1));
            return value < 0 ? -y : y;
        }

        /// <summary>
        /// ln(x + sqrt(x^2 - 1)); NaN below 1.
        /// </summary>
        public Number Acosh()
        {
            // At 1 the square root is 0, so the result is ln 1 = 0.
            return System.Math.Log(value + System.Math.Sqrt(value * value - 1));
        }

        /// <summary>
        /// ln((1 + x) / (1 - x)) / 2; NaN outside [-1, 1].
        /// </summary>
        public Number Atanh()
        {
            // At 1 the quotient is 2 / 0 = +Infinity, so the result is +Infinity. At -1 the
            // quotient is 0, so the result is -Infinity.
            return 0.5 * System.Math.Log((1 + value) / (1 - value));
        }

        public Number Abs()
        {
            return System.Math.Abs(value);
        }

        /// <summary>
        /// 1, 0 or -1; NaN stays NaN.
        /// </summary>
        public Number Sign()
        {
            // NaN fails both comparisons and is returned as it is. Zero also comes back as value
            // itself, so -0.0 stays -0.0.
            return value > 0 ? 1d : value < 0 ? -1d : value;
        }

        public Number Atan2(Number b)
        {
            // This number is the y argument and b is the x argument. The result is an angle in
            // [-pi, pi].
            return System.Math.Atan2(value, b.value);
        }
        #endregion
    }
}
