// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): number
// formats of cursor labels and axis range editors.
using System;
using System.Globalization;

namespace NationalInstruments.UI
{
    /// <summary>Formats a number with a .NET numeric format string.</summary>
    public class FormatString
    {
        private readonly IFormatProvider provider;
        private readonly string format;

        public FormatString(FormatStringMode mode, string format)
            : this(null, mode, format)
        {
        }

        public FormatString(IFormatProvider provider, FormatStringMode mode, string format)
        {
            this.provider = provider ?? CultureInfo.CurrentCulture;
            this.format = format;
        }

        public virtual string FormatDouble(double value)
        {
            return value.ToString(format, provider);
        }
    }

    /// <summary>The number format of an axis range editor; there is no editor here, so it holds nothing.</summary>
    public class NumericFormatMode
    {
        private NumericFormatMode()
        {
        }

        public static NumericFormatMode CreateEngineeringMode(string format, bool siPrefix)
        {
            return new NumericFormatMode();
        }

        public static NumericFormatMode CreateGenericMode(string format)
        {
            return new NumericFormatMode();
        }
    }
}
