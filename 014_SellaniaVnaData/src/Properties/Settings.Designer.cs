namespace Sellania.Vna.Data.Properties {
    /// <summary>
    ///   The application settings of the VNA data library (user scope, saved by the framework's
    ///   settings provider).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        ///   Relative share of the variance below which an uncertainty influence is dropped when
        ///   data are saved; zero or below keeps every influence.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double RemoveSmallUncInfluencesLimit {
            get {
                return ((double)(this["RemoveSmallUncInfluencesLimit"]));
            }
            set {
                this["RemoveSmallUncInfluencesLimit"] = value;
            }
        }
        
        /// <summary>
        ///   Whether uncertainty budgets show the journal (Guid) part of an influence id.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UncBudgetShowJournalInfo {
            get {
                return ((bool)(this["UncBudgetShowJournalInfo"]));
            }
            set {
                this["UncBudgetShowJournalInfo"] = value;
            }
        }
    }
}
