using System;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.LinProp;

namespace Sellania.Vna.Data.Gui
{
    public partial class GuiVnaPoint<T>
    {
        /// <summary>
        /// Shows the uncertainty budget of the selected parameter at the selected frequency or
        /// time point, in the selected conversion and format (in time domain, magnitude linear or
        /// in dB). With <paramref name="rebuild"/> false only the point changed, so the values
        /// formatted last are reused. Values that carry no budget (any T but UncNumber) and a
        /// missing selection show an empty budget.
        /// </summary>
        private void UpdateTable(bool rebuild)
        {
            int p = cParameter.SelectedIndex;
            if (rebuild || formattedData == null)
            {
                formattedData = new T[0];
                if (data != null && data.ParameterData != null && 0 <= p && p < data.ParameterData.Length && (int)Conv >= 0)
                {
                    VnaDataFormat format = Format;
                    if (Conv == VnaDataConv.Time_Domain)
                    {
                        format = TimeDomainMagLog ? VnaDataFormat.Mag_Log : VnaDataFormat.Mag;
                    }
                    var math = new VnaDataMath(data.ParameterData[p].Parameter, Conv, format, VnaDataUncFormat.Standard,
                        null, TimeDomainMode, TimeDomainWindow);
                    formattedData = math.FormatData(data);
                }
            }
            int i = cFreq.SelectedIndex;
            if (guiUncBudget1.UnknownIdDecoder == null)
            {
                guiUncBudget1.UnknownIdDecoder = UncIdDefs.GetInfluenceInfo2;
            }
            if (0 <= i && i < formattedData.Length && formattedData[i] is UncNumber value)
            {
                guiUncBudget1.Value = value;
            }
            else
            {
                guiUncBudget1.Value = new UncNumber();
            }
        }
    }
}
