/*
 * Wraps a generic RealLuResult<UncNumber> for COM. Implicit conversions move a result into and out
 * of the wrapper. The l, u and p properties read and write the fields of the wrapped result
 * directly, so a change made through the wrapper is a change to i.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.LinProp.Interface;
using Sellania.UncLibCOM.LinProp;
using Sellania.UncLibCOM.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.LinProp;

namespace Sellania.UncLibCOM.LinProp
{
    [
        Guid("d61a4fbd-aa05-4b5c-aa50-8b34a585f611"), //identifies the class
        ClassInterface(ClassInterfaceType.None), //do not generate class interface
        ComVisible(true), //visible in COM
        ComDefaultInterface(typeof(IRealUncLuResult)), //default interface
    ]
    public class RealUncLuResult : IRealUncLuResult
    {
        /// <summary>
        /// Holds the wrapped result; an empty one until set through the implicit conversion.
        /// </summary>
        private RealLuResult<UncNumber> i = new RealLuResult<UncNumber>();

        #region methods to convert between Sellania.UncLibCOM.LinProp and Sellania.UncLib.LinProp

        /// <summary>
        /// Creates a fresh wrapper and replaces its default empty result with a.
        /// </summary>
        public static implicit operator RealUncLuResult(RealLuResult<UncNumber> a)
        {
            RealUncLuResult b = new RealUncLuResult();
            b.i = a;
            return b;
        }
        /// <summary>
        /// Returns i itself. A null wrapper throws NullReferenceException here.
        /// </summary>
        public static implicit operator RealLuResult<UncNumber>(RealUncLuResult a)
        {
            return a.i;
        }

        #endregion

        /// <summary>
        /// Each property reads or writes the matching field of i, converting between RealUncArray
        /// and that field's type implicitly.
        /// </summary>
        public RealUncArray l
        {
            get { return i.l; }
            set { i.l = value; }
        }
        public RealUncArray u
        {
            get { return i.u; }
            set { i.u = value; }
        }
        public RealUncArray p
        {
            get { return i.p; }
            set { i.p = value; }
        }

    }
}
