/*
 * Wraps one generic UncNumber in the private field i so that a real value with uncertainty can be
 * used from COM. Implicit conversions move values into and out of the wrapper. Almost every member
 * forwards to i or to static GenericUnc routines, placing any UncNumber result in a fresh
 * RealUncNumber on the way out. The unclist property exposes i as UncList, which is how GetJacobi2
 * and GetUncComponent reach the other object's data through ILinProp. Init calls act on i in
 * place, while arithmetic and deserialize methods never reassign i and instead return their
 * result.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.LinProp.Interface;
using Sellania.UncLibCOM.LinProp;
using Sellania.UncLibCOM.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;

namespace Sellania.UncLibCOM.LinProp
{
    [
        Guid("b64bcd8c-c1d4-4bc1-962f-3038d11e6f15"), //identifies the class
        ClassInterface(ClassInterfaceType.None), //do not generate class interface
        ComVisible(true), //visible in COM
        ComDefaultInterface(typeof(IRealUncNumber)), //default interface
    ]
    public class RealUncNumber : IRealUncNumber, ILinProp
    {
        /// <summary>
        /// A wrapper made with new RealUncNumber() holds default(UncNumber) here until the implicit
        /// conversion from UncNumber assigns a value.
        /// </summary>
        private UncNumber i;

        #region methods to convert between Sellania.UncLibCOM.LinProp and Sellania.UncLib.LinProp

        /// <summary>
        /// Every method below that returns RealUncNumber passes through this conversion, so each
        /// UncNumber result is placed in a new wrapper.
        /// </summary>
        public static implicit operator RealUncNumber(UncNumber a)
        {
            RealUncNumber b = new RealUncNumber();
            b.i = a;
            return b;
        }
        /// <summary>
        /// Returns i itself. A null RealUncNumber throws NullReferenceException here, which also
        /// applies to null elements handed to the array-based Init overload.
        /// </summary>
        public static implicit operator UncNumber(RealUncNumber a)
        {
            return a.i;
        }

        /// <summary>
        /// GetJacobi2 and GetUncComponent read this property on the other object through ILinProp,
        /// so any ILinProp implementation supplies its own data here.
        /// </summary>
        public UncList unclist { get { return i; } }

        #endregion

        public bool IsConst { get { return i.IsConst; } }

        public void Init(RealNumber value, double stdunc, double idof)
        {
            // The RealNumber is reduced to a double with DblValue before it is handed to i.
            i.Init(value.DblValue(), stdunc, idof);
        }
        public void Init(RealNumber value)
        {
            i.Init(value.DblValue());
        }
        /// <summary>
        /// Unwraps each element into a new UncNumber array of the same length; for example, three
        /// inputs fill elements 0 to 2. sys_diffs is passed on unchanged. A null array throws at
        /// Length, and a null element throws in the implicit conversion.
        /// </summary>
        public void Init(double value, RealUncNumber[] sys_inputs, double[] sys_diffs)
        {
            int n = sys_inputs.Length;
            UncNumber[] sys_inputs_temp = new UncNumber[n];
            for(int j = 0; j < n; j++)
            {
                sys_inputs_temp[j] = sys_inputs[j];
            }
            i.Init(value, sys_inputs_temp, sys_diffs);
        }
        /// <summary>
        /// Flattens the array with GetItem1d over indices 0 to numel - 1, so a 2 by 3 array yields
        /// six inputs in the order GetItem1d visits them. Each element is converted from
        /// RealUncNumber to UncNumber.
        /// </summary>
        public void Init(double value, RealUncArray sys_inputs, double[] sys_diffs)
        {
            int n = sys_inputs.numel;
            UncNumber[] sys_inputs_temp = new UncNumber[n];
            for (int j = 0; j < n; j++)
            {
                sys_inputs_temp[j] = sys_inputs.GetItem1d(j);
            }
            i.Init(value, sys_inputs_temp, sys_diffs);
        }

        /// <summary>
        /// GetValue through GetMoment pass i directly to GenericUnc, while the methods from
        /// GetCoverageInterval onward pass unclist. Both come from the same field i.
        /// </summary>
        public RealNumber GetValue()
        {
            return GenericUnc<UncList, UncNumber>.GetValue(i);
        }
        public RealNumber GetFcnValue()
        {
            return GenericUnc<UncList, UncNumber>.GetFcnValue(i);
        }
        public RealNumber GetStdUnc()
        {
            return GenericUnc<UncList, UncNumber>.GetStdUnc(i);
        }
        public RealNumber GetIDof()
        {
            return GenericUnc<UncList, UncNumber>.GetIDof(i);
        }
        public RealNumber GetMoment(int n)
        {
            return GenericUnc<UncList, UncNumber>.GetMoment(i, n);
        }
        public RealArray GetCoverageInterval(double p)
        {
            return GenericUnc<UncList, UncNumber>.GetCoverageInterval(unclist, p);
        }
        public RealArray GetJacobi()
        {
            return GenericUnc<UncList, UncNumber>.GetJacobi(unclist);
        }
        public RealArray GetCovariance()
        {
            return GenericUnc<UncList, UncNumber>.GetCovariance(unclist);
        }
        public RealArray GetCorrelation()
        {
            return GenericUnc<UncList, UncNumber>.GetCorrelation(unclist);
        }
        /// <summary>
        /// The other object's data is taken through ILinProp.unclist, so other may be any ILinProp
        /// implementation. A null other throws NullReferenceException.
        /// </summary>
        public RealArray GetJacobi2(ILinProp other)
        {
            return GenericUnc<UncList, UncNumber>.GetJacobi2(unclist, other.unclist);
        }
        public RealArray GetUncComponent(ILinProp other)
        {
            return GenericUnc<UncList, UncNumber>.GetUncComponent(unclist, other.unclist);
        }
        public void InitDbl(double value)
        {
            i.InitDbl(value);
        }
        /// <summary>
        /// Returns the Value property of i as a plain double.
        /// </summary>
        public double DblValue()
        {
            return i.Value;
        }
        public int memsize { get { return i.memsize; } }
        public void Debug() { i.Debug(); }
        public void BinarySerialize(string filepath) { i.BinarySerialize(filepath); }
        /// <summary>
        /// The result comes back as a new wrapper through the implicit conversion. This method does
        /// not assign it to i.
        /// </summary>
        public RealUncNumber BinaryDeserialize(string filepath)
        {
            return i.BinaryDeserialize(filepath);
        }
        public byte[] BinarySerializeToByteArray() { return i.BinarySerializeToByteArray(); }
        public RealUncNumber BinaryDeserializeFromByteArray(byte[] data)
        {
            return i.BinaryDeserializeFromByteArray(data);
        }
        public void XmlSerialize(string filepath) { i.XmlSerialize(filepath); }
        public RealUncNumber XmlDeserialize(string filepath)
        {
            return i.XmlDeserialize(filepath);
        }
        public string XmlSerializeToString() { return i.XmlSerializeToString(); }
        public RealUncNumber XmlDeserializeFromString(string xml_string)
        {
            return i.XmlDeserializeFromString(xml_string);
        }
        public bool IsZero() { return i.IsZero(); }
        public bool IsNotZero() { return i.IsNotZero(); }

        /// <summary>
        /// Zero and One are read from i and wrapped anew on each access.
        /// </summary>
        public RealUncNumber Zero { get { return i.Zero; } }
        public RealUncNumber One { get { return i.One; } }
        /// <summary>
        /// Each arithmetic method returns i's result in a new wrapper and leaves this wrapper's
        /// field i as it was.
        /// </summary>
        public RealUncNumber Add(RealUncNumber b) { return i.Add(b); }
        public RealUncNumber Subtract(RealUncNumber b) { return i.Subtract(b); }
        public RealUncNumber Negative() { return i.Negative(); }
        public RealUncNumber Multiply(RealUncNumber b) { return i.Multiply(b); }
        public RealUncNumber Divide(RealUncNumber b) { return i.Divide(b); }
        public RealUncNumber Exp() { return i.Exp(); }
        public RealUncNumber Log() { return i.Log(); }
        public RealUncNumber Log(RealUncNumber newBase) { return i.Log(newBase); }
        public RealUncNumber Log10() { return i.Log10(); }
        public RealUncNumber Pow(RealUncNumber b) { return i.Pow(b); }
        public RealUncNumber Pow(int b) { return i.Pow(b); }
        public RealUncNumber Sqrt() { return i.Sqrt(); }
        public RealUncNumber Sin() { return i.Sin(); }
        public RealUncNumber Cos() { return i.Cos(); }
        public RealUncNumber Tan() { return i.Tan(); }
        public RealUncNumber Asin() { return i.Asin(); }
        public RealUncNumber Acos() { return i.Acos(); }
        public RealUncNumber Atan() { return i.Atan(); }
        public RealUncNumber Sinh() { return i.Sinh(); }
        public RealUncNumber Cosh() { return i.Cosh(); }
        public RealUncNumber Tanh() { return i.Tanh(); }
        public RealUncNumber Asinh() { return i.Asinh(); }
        public RealUncNumber Acosh() { return i.Acosh(); }
        public RealUncNumber Atanh() { return i.Atanh(); }
        public RealUncNumber Abs() { return i.Abs(); }
        public RealUncNumber Sign() { return i.Sign(); }
        public RealUncNumber Atan2(RealUncNumber b) { return i.Atan2(b); }

    }
}
