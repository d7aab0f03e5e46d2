using System;

using System.Runtime.InteropServices;

using Sellania.UncLib.LinProp.Misc;

namespace Sellania.UncLibCOM.LinProp
{
    /// <summary>
    /// COM access to process-wide propagation settings; a change here applies to every value
    /// computed afterwards, not only to one instance.
    /// </summary>
    [ComVisible(true),
    Guid("2e54cc7d-13c4-4cac-9c5b-e9122d122aa2"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(Interface.IGlobal))]
    public class Global : Interface.IGlobal
    {
    public int ChainRuleCounter { get { return Sellania.UncLib.LinProp.Misc.Global.ChainRuleCounter; } }

    /// <summary>
    /// When set, zero sensitivities are dropped from the Jacobi matrices that results carry,
    /// which saves memory without changing any uncertainty.
    /// </summary>
    public bool RemoveZeroElementsFromJacobi { get { return Sellania.UncLib.LinProp.Misc.Global.RemoveZeroElementsFromJacobi; } set { Sellania.UncLib.LinProp.Misc.Global.RemoveZeroElementsFromJacobi = value; } }
    }
}
