using System.Configuration;

namespace Sellania.UncLib.MCProp.Properties {
	/// <summary>
	/// Application settings of the library, read-only defaults that an application's config file
	/// can override (section Sellania.UncLib.MCProp.Properties.Settings).
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase {
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default {
			get { return defaultInstance; }
		}

		/// <summary>
		/// Number of Monte Carlo samples.
		/// </summary>
		[ApplicationScopedSetting]
		[DefaultSettingValue("100000")]
		public int n {
			get { return (int)this["n"]; }
		}

		/// <summary>
		/// Whether sample arithmetic runs on the Intel MKL vector functions.
		/// </summary>
		[ApplicationScopedSetting]
		[DefaultSettingValue("True")]
		public bool UseIntelMKL {
			get { return (bool)this["UseIntelMKL"]; }
		}
	}
}
