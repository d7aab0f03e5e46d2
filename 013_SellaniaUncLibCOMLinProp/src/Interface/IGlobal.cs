/*
 * Exposes to COM a read-only ChainRuleCounter and a settable RemoveZeroElementsFromJacobi switch
 * as instance properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [Guid("c95ce5f5-cc5b-4aa3-8adb-e5d5b6598196")]
    [ComVisible(true)]
    public interface IGlobal
    {
        //一些属性，COM不支持.NET的静态属性设置。
        int ChainRuleCounter { get; }
        bool RemoveZeroElementsFromJacobi { get; set; }
   

    }
}
