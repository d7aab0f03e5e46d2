/*
 * Maps GUI-level choices onto the data enums. It builds readable display names for the conversion
 * list and turns magnitude and phase display choices into VnaDataFormat values. Reflection and
 * transmission magnitudes are mapped separately, and the transmission mapping never yields VSWR.
 */
using System;

namespace Sellania.Vna.Data.Gui
{
    internal class VnaDataFormatHelper
    {
        /// <summary>
        /// Starts from the raw enum names and overwrites a few with readable labels. It indexes the
        /// array by each member's numeric value, which matches the name position only while
        /// VnaDataConv values are contiguous from 0, because Enum.GetNames returns names sorted by
        /// value.
        /// </summary>
        public static string[] GetVnaDataConvNames()
        {
            string[] ret = Enum.GetNames(typeof(VnaDataConv));
            ret[(int)VnaDataConv.SdivST] = "S / S\'";
            ret[(int)VnaDataConv.PassivityCheck] = "Passivity Check";
            ret[(int)VnaDataConv.AbsorbedPower] = "Absorbed Power";
            ret[(int)VnaDataConv.Z_Parameter] = "Z-Parameter";
            ret[(int)VnaDataConv.Y_Parameter] = "Y-Parameter";
            ret[(int)VnaDataConv.Time_Domain] = "Time Domain";
            return ret;
        }

        public static VnaDataFormat GetReflectionFormat(VnaDataMagFormat f)
        {
            // Both VSWR scales collapse into the single VSWR format. Mag_lin and any value not
            // listed fall through to linear Mag.
            if (f == VnaDataMagFormat.VSWR__lin || f == VnaDataMagFormat.VSWR__log)
            {
                return VnaDataFormat.VSWR;
            }
            else if (f == VnaDataMagFormat.Mag_log)
            {
                return VnaDataFormat.Mag_Log;
            }
            else if (f == VnaDataMagFormat.Mag_lin__2)
            {
                return VnaDataFormat.Mag__2;
            }
            else
            {
                return VnaDataFormat.Mag;
            }
        }

        /// <summary>
        /// VSWR is never produced here. VSWR__lin becomes linear Mag, while VSWR__log, Mag_log and
        /// any value not listed become Mag_Log.
        /// </summary>
        public static VnaDataFormat GetTransmissionFormat(VnaDataMagFormat f)
        {
            if (f == VnaDataMagFormat.Mag_lin__2)
            {
                return VnaDataFormat.Mag__2;
            }
            else if (f == VnaDataMagFormat.VSWR__lin || f == VnaDataMagFormat.Mag_lin)
            {
                return VnaDataFormat.Mag;
            }
            else
            {
                return VnaDataFormat.Mag_Log;
            }
        }

        /// <summary>
        /// Each named phase choice maps to the format of the same name. Any other value falls back
        /// to plain Phase.
        /// </summary>
        public static VnaDataFormat GetPhaseFormat(VnaDataPhaseFormat f)
        {
            if (f == VnaDataPhaseFormat.Phase_360)
            {
                return VnaDataFormat.Phase_360;
            }
            else if (f == VnaDataPhaseFormat.Phase_Unwrap)
            {
                return VnaDataFormat.Phase_Unwrap;
            }
            else if (f == VnaDataPhaseFormat.Phase_Delay)
            {
                return VnaDataFormat.Phase_Delay;
            }
            else if (f == VnaDataPhaseFormat.Group_Delay)
            {
                return VnaDataFormat.Group_Delay;
            }
            else
            {
                return VnaDataFormat.Phase;
            }
        }
    }
}
