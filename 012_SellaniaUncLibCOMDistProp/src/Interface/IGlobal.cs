/*
 * ChainRuleCounter can only be read, while MaxLevel can be read and set, through any instance.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    [Guid("58586ebf-71e5-4f02-9871-c5295c437856")]
    [ComVisible(true)]
    public interface IGlobal
    {
        //一些属性，COM不支持.NET的静态属性设置。
        int ChainRuleCounter { get; }
        int MaxLevel { get; set; }
   

    }
}
