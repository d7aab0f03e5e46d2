using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLibCOM.Core.Interface;
using System;
using System.Runtime.InteropServices;


namespace Sellania.UncLibCOM.Core
{
/// <summary>
/// COM wrapper around a generic LU result. The l, u and p factors are read and written through
/// ComplexArray, converting to and from the generic array type on each access.
/// </summary>
[Guid("f731f5fe-dcec-46a3-9b09-13743215d14d")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(IComplexLuResult))]
public class ComplexLuResult : IComplexLuResult
{
    /// <summary>
    /// Starts as an empty result, so a wrapper that COM creates can be set; the implicit
    /// conversion gives a wrapper of the converted result.
    /// </summary>
    private ComplexLuResult<Number> i = new ComplexLuResult<Number>();

    public static implicit operator ComplexLuResult(ComplexLuResult<Number> a) 
                     { return new ComplexLuResult() {i=a}; }

    public static implicit operator ComplexLuResult<Number>(ComplexLuResult a) 
                     { return a.i; }

    public ComplexArray l {
        get{ return (ComplexArray)i.l;} 
        set{ i.l=(ComplexNArray<Number>)value;}}
    public ComplexArray u {
        get{ return (ComplexArray)i.u;} 
        set{ i.u=(ComplexNArray<Number>)value;}}
    public ComplexArray p {
        get{ return (ComplexArray)i.p;} 
        set{ i.p=(ComplexNArray<Number>)value;}}

}
}
