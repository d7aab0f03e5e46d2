/*
 * Declares the COM-visible shape of a result that bundles three settable RealUncArray values named
 * l, u and p; IRealUncLinAlg.Lu returns RealUncLuResult.
 */
using System;

using Sellania.UncLibCOM.Core;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [Guid("81a6dc7f-d5e3-46e9-8159-46ed2c73eb2a")]
    [ComVisible(true)]
    public interface IRealUncLuResult
    {
        RealUncArray l { get; set; }
        RealUncArray u { get; set; }
        RealUncArray p { get; set; }
    }
}
