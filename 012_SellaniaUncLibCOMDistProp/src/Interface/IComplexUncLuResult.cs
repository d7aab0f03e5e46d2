/*
 * Holds the l, u and p complex uncertain arrays of an LU result, each readable and settable by COM
 * clients.
 */
using System;
using Sellania.UncLibCOM.Core;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    [Guid("6ced6e02-4f64-4ad5-af43-6eaaf886298b")]
    [ComVisible(true)]
    public interface IComplexUncLuResult
    {
        ComplexUncArray l { get; set; }
        ComplexUncArray u { get; set; }
        ComplexUncArray p { get; set; }
    }
}
