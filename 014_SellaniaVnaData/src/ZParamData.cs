using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    /// <summary>
    /// Impedance-parameter data: one ports x ports matrix per frequency, computed from S-parameter
    /// data as Z = sqrt(Zr) (I + S)(I - S)^-1 sqrt(Zr).
    /// </summary>
    public class ZParamData<T> : ImmittanceParamData<T>, IZParamData<T>
        where T : IRealNumber<T>, new()
    {
        #region Constructors
        /// <summary>Generate an empty ZParamData.</summary>
        public ZParamData()
        {
            Init(0, 0);
        }

        /// <summary>Generate a ZParamData from S-parameter data.</summary>
        /// <param name="sdata">S-parameter data with their port reference impedances.</param>
        public ZParamData(SParamData<T> sdata)
        {
            Init(sdata);
        }
        #endregion

        protected override Complex<T>[][] FromS(Complex<T>[][] s, Complex<T>[] portZr)
        {
            return SParamTools.ToZ(s, portZr);
        }

        /// <summary>Converts to a data set whose values use another real-number type.</summary>
        public ZParamData<T2> ConvertTo<T2>()
            where T2 : IRealNumber<T2>, new()
        {
            var result = new ZParamData<T2>();
            ConvertInto(result);
            return result;
        }
    }
}
