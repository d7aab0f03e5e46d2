namespace Sellania.UncLib.DistProp.Misc
{
    /// <summary>
    /// Provides DistProp library-wide settings.
    /// </summary>
    public static class Global
    {
        private static int _chainrulecounter = 0;
        /// <summary>
        /// Number of chain rule evaluations (operations on numbers with uncertainty) so far.
        /// </summary>
        public static int ChainRuleCounter { get { return _chainrulecounter; } }
        internal static void IncChainRuleCounter() { _chainrulecounter++; }
        private static int _maxlevel = 3;
        /// <summary>
        /// Highest total order of the input terms an UncNumber keeps; higher orders of each
        /// result's series are dropped. The default is 3.
        /// </summary>
        public static int MaxLevel { get { return _maxlevel; } set { _maxlevel = value; } }
    }
}
