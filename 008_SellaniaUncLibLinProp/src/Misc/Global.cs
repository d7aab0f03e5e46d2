/*
 * Holds process-wide switches and a counter for the linear-propagation code in static fields
 * behind properties, so a change applies to every later call in the process and is not tied to any
 * instance. The defaults are: Intel MKL off, chain rule 4 on, legacy file format off, zero Jacobi
 * elements removed, Welch-Satterthwaite degrees of freedom, and expansion of the input covariance
 * for samples.
 */
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp.Misc
{
    public static class Global
    {
        private static bool _useIntelMKL = false;
        public static bool UseIntelMKL { get { return _useIntelMKL; } set { _useIntelMKL = value; } }
        private static bool _useChainRule4 = true;
        public static bool UseChainRule4 { get { return _useChainRule4; } set { _useChainRule4 = value; } }
        private static bool _legacyFileFormat = false;
        public static bool LegacyFileFormat { get { return _legacyFileFormat; } set { _legacyFileFormat = value; } }
        private static int _chainrulecounter = 0;
        /// <summary>
        /// Callers can only read this value. Only IncChainRuleCounter, inside this assembly,
        /// increases it, and nothing here resets it.
        /// </summary>
        public static int ChainRuleCounter { get { return _chainrulecounter; } }
        internal static void IncChainRuleCounter() { _chainrulecounter++; }
        private static bool _removezeroelementsfromjacobi = true;
        public static bool RemoveZeroElementsFromJacobi { get { return _removezeroelementsfromjacobi; } set { _removezeroelementsfromjacobi = value; } }


        // DofMode
        private static DofModeType _dofmode = DofModeType.WelchSatterthwaite;
        public static DofModeType DofMode { get { return _dofmode; } set { _dofmode = value; } }

        // FromSampleMode
        private static FromSamplesModeType _fromsamplemode = FromSamplesModeType.ExpandInputCovariance;
        public static FromSamplesModeType FromSamplesMode { get { return _fromsamplemode; } set { _fromsamplemode = value; } }
    }
}
