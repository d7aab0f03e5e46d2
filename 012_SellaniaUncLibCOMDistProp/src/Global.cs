/*
 * Lets COM clients read and set static settings of the propagation library.
 */
using System;

using System.Runtime.InteropServices;

using Sellania.UncLib.DistProp.Misc;

namespace Sellania.UncLibCOM.DistProp
{
    [ComVisible(true),
    Guid("2555c77e-0e0d-43a0-acf4-4d5dcc8e0a13"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(Interface.IGlobal))]
    public class Global : Interface.IGlobal
    {
    /// <summary>
    /// Every instance reads the same static counter, and it cannot be set here.
    /// </summary>
    public int ChainRuleCounter { get { return Sellania.UncLib.DistProp.Misc.Global.ChainRuleCounter; } }

    /// <summary>
    /// A value set through one instance applies to all instances and to all library use.
    /// </summary>
    public int MaxLevel { get { return Sellania.UncLib.DistProp.Misc.Global.MaxLevel; } set { Sellania.UncLib.DistProp.Misc.Global.MaxLevel = value; } }
    }
}
