using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    public static partial class Convert
    {
        #region Real number convert functions

        /// <summary>
        /// Converts one real number to another number type. The same type is passed on as it is,
        /// with its uncertainty; any other target gets the value only.
        /// </summary>
        public static T2 Real<T1, T2>(T1 v)
            where T1 : IRealNumber<T1>, new()
            where T2 : IRealNumber<T2>, new()
        {
            if (v is T2)
                return (T2)(object)v;
            return ToReal<T2>(v.Value);
        }

        /// <summary>A number of type T holding the plain double v, without uncertainty.</summary>
        public static T ToReal<T>(double v)
            where T : IRealNumber<T>, new()
        {
            T d = new T();
            d.InitDbl(v);
            return d;
        }
        #endregion
    }
}
