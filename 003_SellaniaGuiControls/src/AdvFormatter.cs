using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Sellania.GuiControls
{
    /// <summary>
    /// Formats numbers for display. Besides the .NET numeric format strings it knows "eeN", an
    /// engineering notation with N decimals and an exponent that is a multiple of 3
    /// (12345 as "ee3" gives "12.345e+03"), and "ffN", the same with an SI prefix in place of the
    /// exponent (12345 as "ff3" with unit "Hz" gives "12.345 kHz"). NaN gives an empty string. An
    /// invalid format throws a FormatException.
    /// </summary>
    public static class AdvFormatter
    {
        private static readonly Regex engineering = new Regex(@"^(ee|ff)(\d+)$");
        private static readonly Regex standard = new Regex(@"^([eEfFnN])(\d*)$");
        /// <summary>
        /// SI prefixes from 1e-24 to 1e24; the prefix of exponent e is prefixes[e / 3 + 8].
        /// </summary>
        private static readonly string[] prefixes = { "y", "z", "a", "f", "p", "n", "µ", "m", "", "k", "M", "G", "T", "P", "E", "Z", "Y" };

        public static string Double2String(double d, string format)
        {
            return Double2String(d, format, RoundMode.Round);
        }

        /// <summary>
        /// With Floor or Ceiling the last shown digit of fixed-point, scientific and engineering
        /// formats is rounded down or up: 2.501 as "f2" with Ceiling gives "2.51". Other formats
        /// always round to nearest.
        /// </summary>
        public static string Double2String(double d, string format, RoundMode roundMode)
        {
            return Format(d, format, roundMode, null);
        }

        /// <summary>
        /// The number followed by a space and the unit; the engineering formats put the SI prefix
        /// or exponent before the unit.
        /// </summary>
        public static string Double2String(double d, string format, string unit)
        {
            return Format(d, format, RoundMode.Round, unit);
        }

        /// <summary>
        /// A value and its uncertainty with one SI prefix, the uncertainty rounded up to the given
        /// number of significant digits and the value to the same decimal place: 0.01 and 1e-4 in
        /// "m" with 3 digits give "(10.000 ± 0.100) mm".
        /// </summary>
        public static string ValueAndUnc2String(double value, double unc, string unit, int digits)
        {
            int exponent = Exponent3(value != 0 ? value : unc);
            double scale = Math.Pow(10, exponent);
            double v = value / scale;
            double u = unc / scale;
            int decimals = digits;
            if (u > 0 && !double.IsInfinity(u))
            {
                decimals = Math.Max(0, Math.Min(15, digits - 1 - (int)Math.Floor(Math.Log10(u))));
            }
            string f = "F" + decimals;
            return "(" + Round(v, decimals, RoundMode.Round).ToString(f) + " ± " + Round(u, decimals, RoundMode.Ceiling).ToString(f) + ") " +
                Prefix(exponent) + unit;
        }

        private static string Format(double d, string format, RoundMode roundMode, string unit)
        {
            if (double.IsNaN(d))
            {
                return "";
            }
            string s;
            string suffix = string.IsNullOrEmpty(unit) ? "" : " " + unit;
            Match m = engineering.Match(format ?? "");
            if (m.Success && !double.IsInfinity(d))
            {
                int decimals = int.Parse(m.Groups[2].Value);
                int exponent = Exponent3(d);
                double mantissa = Round(d / Math.Pow(10, exponent), decimals, roundMode);
                // Rounding can carry the mantissa to 1000, which is 1 of the next exponent.
                if (Math.Abs(mantissa) >= 1000)
                {
                    exponent += 3;
                    mantissa = Round(d / Math.Pow(10, exponent), decimals, roundMode);
                }
                s = mantissa.ToString("F" + decimals);
                if (m.Groups[1].Value == "ee")
                {
                    s += "e" + (exponent < 0 ? "-" : "+") + Math.Abs(exponent).ToString("00") + suffix;
                }
                else if (Prefix(exponent) + unit != "")
                {
                    s += " " + Prefix(exponent) + unit;
                }
            }
            else
            {
                m = standard.Match(format ?? "");
                if (m.Success && roundMode != RoundMode.Round && !double.IsInfinity(d))
                {
                    char kind = char.ToLower(m.Groups[1].Value[0]);
                    string n = m.Groups[2].Value;
                    if (kind == 'e')
                    {
                        int digits = n == "" ? 6 : int.Parse(n);
                        d = Round(d, digits - (d == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(d)))), roundMode);
                    }
                    else
                    {
                        d = Round(d, n == "" ? NumberFormatInfo.CurrentInfo.NumberDecimalDigits : int.Parse(n), roundMode);
                    }
                }
                s = d.ToString(format) + suffix;
            }
            return s;
        }

        /// <summary>
        /// The largest multiple of 3 not above the decimal exponent of d, kept within the SI
        /// prefixes; 0 for 0.
        /// </summary>
        private static int Exponent3(double d)
        {
            if (d == 0 || double.IsNaN(d) || double.IsInfinity(d))
            {
                return 0;
            }
            int e = 3 * (int)Math.Floor(Math.Floor(Math.Log10(Math.Abs(d))) / 3);
            return Math.Max(-24, Math.Min(24, e));
        }

        private static string Prefix(int exponent)
        {
            return prefixes[exponent / 3 + 8];
        }

        /// <summary>
        /// d rounded at the given decimal place; a value that lies on that place already, within
        /// floating-point error, is kept as it is by Floor and Ceiling.
        /// </summary>
        private static double Round(double d, int decimals, RoundMode roundMode)
        {
            if (decimals < -15 || decimals > 15)
            {
                return d;
            }
            double scale = Math.Pow(10, decimals);
            double s = d * scale;
            double nearest = Math.Round(s);
            if (roundMode == RoundMode.Round || Math.Abs(s - nearest) <= 1e-9 * Math.Max(1, Math.Abs(s)))
            {
                s = nearest;
            }
            else
            {
                s = roundMode == RoundMode.Floor ? Math.Floor(s) : Math.Ceiling(s);
            }
            return s / scale;
        }
    }
}
