/*
 * Exposes the factors of a complex LU decomposition as settable ComplexArray properties l, u and
 * p.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core;

namespace Sellania.UncLibCOM.Core.Interface
{
    [Guid("3f7a9b5a-6f50-4f74-8e01-cb7d5aaf21f6")]
    [ComVisible(true)]
    public interface IComplexLuResult
    {
        ComplexArray l { get; set; }
        ComplexArray u { get; set; }
        ComplexArray p { get; set; }
    }
}
