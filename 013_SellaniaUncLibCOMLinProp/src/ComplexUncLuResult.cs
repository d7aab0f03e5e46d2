using System;

using System.Runtime.InteropServices;

using Sellania.UncLib.LinProp;
using Sellania.UncLib.Core.Ndims;

namespace Sellania.UncLibCOM.LinProp
{
    /// <summary>
    /// COM wrapper around a complex LU result; the implicit conversions let library results pass
    /// straight out to COM callers and back in without copying.
    /// </summary>
    [ComVisible(true),
    Guid("91d9eb70-5f75-42b1-b67c-169dec63d3b4"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(Interface.IComplexUncLuResult))]
    public class ComplexUncLuResult : Interface.IComplexUncLuResult
    {
        /// <summary>
        /// Starts as an empty result, so an instance created through COM can be set; the implicit
        /// conversion gives a wrapper of the converted result.
        /// </summary>
        ComplexLuResult<UncNumber> i = new ComplexLuResult<UncNumber>();

        public static implicit operator ComplexUncLuResult(ComplexLuResult<UncNumber> a)
        {
            return new ComplexUncLuResult { i = a };
        }

        public static implicit operator ComplexLuResult<UncNumber>(ComplexUncLuResult a)
        {
            return a.i;
        }

        public ComplexUncArray l
        {
            // Reads and writes go to the wrapped result, so setting l, u or p changes the object
            // every other holder of it sees.
            get { return (ComplexUncArray)i.l; }
            set { i.l = value; }
        }

        public ComplexUncArray u
        {
            get { return (ComplexUncArray)i.u; }
            set { i.u = value; }
        }

        public ComplexUncArray p
        {
            get { return (ComplexUncArray)i.p; }
            set { i.p = value; }
        }
    }
}
