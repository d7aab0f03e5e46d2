/*
 * Declares the COM-visible l, u and p arrays of an LU factorization result, each readable and
 * writable. RealUncLuResult implements them over the generic result type.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [
        Guid("90793171-15ca-4786-89ef-431d4421ddf2"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IRealUncLuResult
    {
        RealUncArray l { get; set; }
        RealUncArray u { get; set; }
        RealUncArray p { get; set; }

    }
}
