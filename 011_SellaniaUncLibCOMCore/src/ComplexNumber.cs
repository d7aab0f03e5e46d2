/*
 * Wraps a single Number-based complex value so COM clients can build, combine, transform and
 * serialize it. Two implicit operators convert between the wrapper and Complex<Number>. Every
 * method that yields a complex result uses the first operator to return a new wrapper, and methods
 * that take a ComplexNumber argument use the second to unwrap it. The Init methods instead act on
 * the value held by the current instance.
 */
using Sellania.UncLib.Core;
using Sellania.UncLibCOM.Core.Interface;
using System;
using System.Runtime.InteropServices;


namespace Sellania.UncLibCOM.Core
{
[Guid("5ec05170-2d4f-46d8-bfd8-a32ca8b123e9")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(IComplexNumber))]
public class ComplexNumber : IComplexNumber
{
    /// <summary>
    /// The only state, and every public member reads it or acts on it; it is assigned only inside
    /// the conversion from Complex&lt;Number&gt;, and the Init methods call into it rather than
    /// replacing it.
    /// </summary>
    private Complex<Number> i;

    /// <summary>
    /// Builds a fresh wrapper on each conversion, so a result never shares a wrapper with the
    /// operand that produced it.
    /// </summary>
    public static implicit operator ComplexNumber(Complex<Number> a) 
                     { return new ComplexNumber() {i=a}; }

    public static implicit operator Complex<Number>(ComplexNumber a) 
                     { return a.i; }

    /// <summary>
    /// The Init methods return nothing and work on the value held by this instance, unlike the
    /// arithmetic methods, which hand back their result as a new wrapper.
    /// </summary>
    public void    InitReIm(RealNumber real, RealNumber imag) {this.i.InitReIm(real,imag);}
    public void    InitRe(RealNumber real) {this.i.InitRe(real);}
    public void    InitDblReIm(double real, double imag) {this.i.InitDblReIm(real,imag);}
    public void    InitDbl(double real) {this.i.InitDbl(real);}
    public double  DblRealValue() {return this.i.DblRealValue();}
    public double  DblImagValue() {return this.i.DblImagValue();}
    public int      memsize{get{return i.memsize;}}

    public void Debug() {i.Debug();}

    public void           BinarySerialize(string filepath) {i.BinarySerialize(filepath);}
    /// <summary>
    /// Each deserialize method returns the loaded value in a new wrapper; this code does not assign
    /// it to the current instance, so callers must use the return value.
    /// </summary>
    public ComplexNumber BinaryDeserialize(string filepath){ return (ComplexNumber)i.BinaryDeserialize(filepath);}
    public byte[]         BinarySerializeToByteArray() { return i.BinarySerializeToByteArray();}
    public ComplexNumber BinaryDeserializeFromByteArray(byte[] data){ return (ComplexNumber)i.BinaryDeserializeFromByteArray(data);}
    public void           XmlSerialize(string filepath) {i.XmlSerialize(filepath);}
    public ComplexNumber XmlDeserialize(string filepath){ return (ComplexNumber)i.XmlDeserialize(filepath);}
    public string         XmlSerializeToString() { return i.XmlSerializeToString();}
    public ComplexNumber XmlDeserializeFromString(string xml_string){ return (ComplexNumber)i.XmlDeserializeFromString(xml_string);}

    public bool IsZero(     ) {return i.IsZero(     );}
    public bool IsNotZero(  ) {return i.IsNotZero(  );}
    public ComplexNumber Zero                {get {return (ComplexNumber)i.Zero;}}
    public ComplexNumber One                 {get {return (ComplexNumber)i.One;}}
    /// <summary>
    /// Operand b reaches the underlying Add as a Complex&lt;Number&gt; through the implicit unwrap
    /// operator above; the other two-operand methods and Log with a base work the same way.
    /// </summary>
    public ComplexNumber Add(ComplexNumber b){return (ComplexNumber)i.Add(b);}
    public ComplexNumber Subtract(ComplexNumber b) {return (ComplexNumber)i.Subtract(b);}
    public ComplexNumber Negative(   ) {return (ComplexNumber)i.Negative(   );}
    public ComplexNumber Multiply(ComplexNumber b) {return (ComplexNumber)i.Multiply(b);}
    public ComplexNumber Divide(ComplexNumber b) {return (ComplexNumber)i.Divide(b);}
    public ComplexNumber Exp(        ) {return (ComplexNumber)i.Exp(        );}
    public ComplexNumber Log(        ) {return (ComplexNumber)i.Log(        );}
    public ComplexNumber Log(ComplexNumber newBase) {return (ComplexNumber)i.Log(newBase);}
    public ComplexNumber Log10(      ) {return (ComplexNumber)i.Log10(      );}
    public ComplexNumber Pow(ComplexNumber b) {return (ComplexNumber)i.Pow(b);}
    public ComplexNumber Pow(int b) {return (ComplexNumber)i.Pow(b);}
    public ComplexNumber Sqrt() {return (ComplexNumber)i.Sqrt();}
    public ComplexNumber Sin(        ) {return (ComplexNumber)i.Sin(        );}
    public ComplexNumber Cos(        ) {return (ComplexNumber)i.Cos(        );}
    public ComplexNumber Tan(        ) {return (ComplexNumber)i.Tan(        );}
    public ComplexNumber Asin(       ) {return (ComplexNumber)i.Asin(       );}
    public ComplexNumber Acos(       ) {return (ComplexNumber)i.Acos(       );}
    public ComplexNumber Atan(       ) {return (ComplexNumber)i.Atan(       );}
    public ComplexNumber Sinh(       ) {return (ComplexNumber)i.Sinh(       );}
    public ComplexNumber Cosh(       ) {return (ComplexNumber)i.Cosh(       );}
    public ComplexNumber Tanh(       ) {return (ComplexNumber)i.Tanh(       );}
    public ComplexNumber Asinh(      ) {return (ComplexNumber)i.Asinh(      );}
    public ComplexNumber Acosh(      ) {return (ComplexNumber)i.Acosh(      );}
    public ComplexNumber Atanh(      ) {return (ComplexNumber)i.Atanh(      );}
    /// <summary>
    /// Real, Imag, Abs and Angle give real-valued results, so they are wrapped as RealNumber rather
    /// than ComplexNumber.
    /// </summary>
    public RealNumber Real() {return (RealNumber)i.Real();}
    public RealNumber Imag() {return (RealNumber)i.Imag();}
    public RealNumber Abs  () {return (RealNumber)i.Abs  ();}
    public RealNumber Angle() {return (RealNumber)i.Angle();}
    public ComplexNumber Conj() {return (ComplexNumber)i.Conj();}
}
}
