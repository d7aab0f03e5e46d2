/*
 * Plain holder for two arrays of complex uncertain values, Z and Y.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    public class Z_Y_Polynom<T> where T : IRealNumber<T>, new()
    {
        public Complex<T>[] Z;
        public Complex<T>[] Y;
    }
}
