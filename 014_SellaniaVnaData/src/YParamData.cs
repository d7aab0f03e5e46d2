using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    /// <summary>
    /// Admittance-parameter data: one ports x ports matrix per frequency, computed from S-parameter
    /// data as Y = sqrt(Zr)^-1 (I - S)(I + S)^-1 sqrt(Zr)^-1.
    /// </summary>
    public class YParamData<T> : ImmittanceParamData<T>, IYParamData<T>
        where T : IRealNumber<T>, new()
    {
        #region Constructors
        /// <summary>Generate an empty YParamData.</summary>
        public YParamData()
        {
            Init(0, 0);
        }

        /// <summary>Generate a YParamData from S-parameter data.</summary>
        /// <param name="sdata">S-parameter data with their port reference impedances.</param>
        public YParamData(SParamData<T> sdata)
        {
            Init(sdata);
        }
        #endregion

        protected override Complex<T>[][] FromS(Complex<T>[][] s, Complex<T>[] portZr)
        {
            return SParamTools.ToY(s, portZr);
        }

        /// <summary>Converts to a data set whose values use another real-number type.</summary>
        public YParamData<T2> ConvertTo<T2>()
            where T2 : IRealNumber<T2>, new()
        {
            var result = new YParamData<T2>();
            ConvertInto(result);
            return result;
        }
    }
}
