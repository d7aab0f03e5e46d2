/*
 * Holds two public arrays of complex uncertain values, Z0 and g, with no behaviour of its own.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Misc;

namespace Sellania.Vna.Data
{
    public class Z0_Gamma<T> where T : IRealNumber<T>, new()
    {
        public Complex<T>[] Z0;
        public Complex<T>[] g;
    }
}
