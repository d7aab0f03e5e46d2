/*
 * Exposes the l, u and p factors of a real LU decomposition as settable RealArray properties.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core;

namespace Sellania.UncLibCOM.Core.Interface
{
    [Guid("48f00275-529c-4657-8fee-7a87251c17de")]
    [ComVisible(true)]
    public interface IRealLuResult
    {
        RealArray l { get; set; }
        RealArray u { get; set; }
        RealArray p { get; set; }
    }
}
