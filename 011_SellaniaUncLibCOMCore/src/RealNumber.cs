/*
 * Wraps a single library Number for COM, storing it in the private field i and forwarding every
 * IRealNumber member to it. RealNumber arguments are unwrapped with the (Number) cast, and Number
 * results are rewrapped with the (RealNumber) cast. Both casts are served by the two implicit
 * conversion operators, which let the wrapper and the library type stand in for each other. The
 * class adds no checks of its own, so the behaviour on input such as a zero divisor is whatever
 * Number does.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core;
using Sellania.UncLibCOM.Core.Interface;

namespace Sellania.UncLibCOM.Core
{
	/// <summary>
	/// With ClassInterfaceType.None, COM sees only IRealNumber, named default by
	/// ComDefaultInterface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("7d7d18ed-410e-458d-ac7e-cd6ca2bc39ab")]
	[ComVisible(true)]
    [ComDefaultInterface(typeof(IRealNumber))]
    public class RealNumber : IRealNumber
    {
        #region RealNumber operators
        /// <summary>
        /// Builds a fresh wrapper and stores a in i; each conversion allocates a new RealNumber,
        /// which is how every math result below comes back.
        /// </summary>
        public static implicit operator RealNumber(Number a)
        {
            RealNumber ret = new RealNumber();
            ret.i = a;
            return ret;
        }

        /// <summary>
        /// Unwraps to the stored Number; a null a makes the a.i access throw
        /// NullReferenceException.
        /// </summary>
        public static implicit operator Number(RealNumber a)
        {
            return a.i;
        }
        #endregion RealNumber operators

        /// <summary>
        /// Only state of the wrapper, assigned solely by the conversion from Number; a RealNumber
        /// made with new holds the field's default value.
        /// </summary>
        private Number i;

        #region IRealNumber Members

        public void InitDbl(double value)
        {
            // Sets the value on the wrapped Number rather than replacing i.
            i.InitDbl(value);
        }
        public double DblValue()
        {
            return i.Value;
        }
        public int memsize
        {
            get { return i.memsize; }
        }
        public void Debug()
        {
            i.Debug();
        }
        public void BinarySerialize(string filepath)
        {
            i.BinarySerialize(filepath);
        }
        public RealNumber BinaryDeserialize(string filepath)
        {
            // Calls deserialization on i and wraps the returned Number; this method never assigns
            // i, and the loaded value reaches the caller through the return value.
            return (RealNumber)i.BinaryDeserialize(filepath);
        }
        public byte[] BinarySerializeToByteArray()
        {
            return i.BinarySerializeToByteArray();
        }
        public RealNumber BinaryDeserializeFromByteArray(byte[] data)
        {
            return (RealNumber)i.BinaryDeserializeFromByteArray(data);
        }
        public void XmlSerialize(string filepath)
        {
            i.XmlSerialize(filepath);
        }
        public RealNumber XmlDeserialize(string filepath)
        {
            return (RealNumber)i.XmlDeserialize(filepath);
        }
        public string XmlSerializeToString()
        {
            return i.XmlSerializeToString();
        }
        public RealNumber XmlDeserializeFromString(string xml_string)
        {
            return (RealNumber)i.XmlDeserializeFromString(xml_string);
        }
        public bool IsZero()
        {
            return i.IsZero();
        }
        public bool IsNotZero()
        {
            return i.IsNotZero();
        }
        public RealNumber Zero
        {
            // A property, so each read wraps i.Zero in a new RealNumber.
            get { return (RealNumber)i.Zero; }
        }

        public RealNumber One
        {
            get { return (RealNumber)i.One; }
        }


        public RealNumber Add(RealNumber b)
        {
            // For x.Add(y): y is unwrapped to its Number, x's i.Add runs, and the returned Number
            // passes through the implicit operator into a new RealNumber; a null b throws in the
            // unwrapping.
            return (RealNumber)i.Add((Number)b); 
        }

        public RealNumber Subtract(RealNumber b)
        {
            return (RealNumber)i.Subtract((Number)b); 
        }

        public RealNumber Negative()
        {
            return (RealNumber)i.Negative(); 
        }

        public RealNumber Multiply(RealNumber b)
        {
            return (RealNumber)i.Multiply((Number)b); 
        }

        public RealNumber Divide(RealNumber b)
        {
            return (RealNumber)i.Divide((Number)b); 
        }

        public RealNumber Exp()
        {
            return (RealNumber)i.Exp(); 
        }

        public RealNumber Log()
        {
            return (RealNumber)i.Log(); 
        }

        public RealNumber Log(RealNumber newBase)
        {
            return (RealNumber)i.Log((Number)newBase); 
        }

        public RealNumber Log10()
        {
            return (RealNumber)i.Log10(); 
        }

        public RealNumber Pow(RealNumber b)
        {
            return (RealNumber)i.Pow((Number)b); 
        }

        public RealNumber Pow(int b)
        {
            // The int exponent goes straight to Number.Pow(int) with no conversion.
            return (RealNumber)i.Pow(b); 
        }

        public RealNumber Sqrt()
        {
            return (RealNumber)i.Sqrt(); 
        }

        public RealNumber Sin()
        {
            return (RealNumber)i.Sin(); 
        }

        public RealNumber Cos()
        {
            return (RealNumber)i.Cos(); 
        }

        public RealNumber Tan()
        {
            return (RealNumber)i.Tan(); 
        }

        public RealNumber Asin()
        {
            return (RealNumber)i.Asin(); 
        }

        public RealNumber Acos()
        {
            return (RealNumber)i.Acos(); 
        }

        public RealNumber Atan()
        {
            return (RealNumber)i.Atan(); 
        }

        public RealNumber Sinh()
        {
            return (RealNumber)i.Sinh(); 
        }

        public RealNumber Cosh()
        {
            return (RealNumber)i.Cosh(); 
        }

        public RealNumber Tanh()
        {
            return (RealNumber)i.Tanh(); 
        }

        public RealNumber Asinh()
        {
            return (RealNumber)i.Asinh(); 
        }

        public RealNumber Acosh()
        {
            return (RealNumber)i.Acosh(); 
        }

        public RealNumber Atanh()
        {
            return (RealNumber)i.Atanh(); 
        }

        public RealNumber Abs()
        {
            return (RealNumber)i.Abs(); 
        }

        public RealNumber Sign()
        {
            return (RealNumber) i.Sign();
        }

        public RealNumber Atan2(RealNumber b)
        {
            // Forwards as i.Atan2(b), so this number is the receiver and b the argument; which one
            // plays y and which x is set by Number.
            return (RealNumber)i.Atan2((Number)b); 
        }


        #endregion
    }
}
