/*
 * Formats Y-axis numbers through the base FormatString and can append a fixed suffix text to every
 * formatted value.
 */
using System;
using NationalInstruments.UI;

namespace Sellania.Vna.Data.Gui
{
    internal class FormatStringLabelY : FormatString
    {
        /// <summary>
        /// Suffix added after each formatted number. Only the three-argument constructor sets it,
        /// so the other two constructors leave it null.
        /// </summary>
        private string _trace;

        public FormatStringLabelY(FormatStringMode mode, string format)
            : base(mode, format)
        {
        }

        public FormatStringLabelY(IFormatProvider provider, FormatStringMode mode, string format)
            : base(provider, mode, format)
        {
        }

        public FormatStringLabelY(FormatStringMode mode, string format, string trace)
            : base(mode, format)
        {
            _trace = trace;
        }

        /// <summary>
        /// A null or empty _trace falls back to the plain base output. Otherwise the suffix is
        /// appended directly, so base text "1.5" with _trace " dB" gives "1.5 dB".
        /// </summary>
        public override string FormatDouble(double value)
        {
            if (String.IsNullOrEmpty(_trace))
            {
                return base.FormatDouble(value);
            }
            else
            {
                return base.FormatDouble(value) + _trace;
            }
        }
    }
}
