using System;
using System.Collections.Generic;

namespace Sellania.GuiControls
{
    /// <summary>
    /// Display names of enumerations, for combo boxes whose index is cast back to the enum.
    /// </summary>
    public static class EnumTools
    {
        /// <summary>
        /// One name per value, in value order. In the names "__2" becomes "²", any other "__"
        /// becomes "/" and "_" a space: Mag__2 gives "Mag²", Mag_lin__log "Mag lin/log" and
        /// Band_Pass_Impulse "Band Pass Impulse".
        /// </summary>
        public static string[] GetNames(Type enumType)
        {
            List<string> names = new List<string>();
            foreach (object value in Enum.GetValues(enumType))
            {
                names.Add(Enum.GetName(enumType, value).Replace("__2", "²").Replace("__", "/").Replace("_", " "));
            }
            return names.ToArray();
        }
    }
}
