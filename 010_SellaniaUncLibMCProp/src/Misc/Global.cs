using Sellania.UncLib.MCProp.Properties;

namespace Sellania.UncLib.MCProp.Misc {
	/// <summary>
	/// Provides modes to MCProp library-wide settings.
	/// </summary>
	public static class Global {
		/// <summary>
		/// Starts from the application settings and can be changed at run time for the whole
		/// library.
		/// </summary>
		internal static int _n = Settings.Default.n;
		/// <summary>
		/// Number of Monte Carlo Simulations.
		/// </summary>
		public static int n {
			get { return _n; }
			set { _n = value; }
		}
		internal static bool _useIntelMKL = Settings.Default.UseIntelMKL;
		/// <summary>
		/// Switches the vector arithmetic path used library-wide.
		/// </summary>
		public static bool UseIntelMKL {
			get { return _useIntelMKL; }
			set { _useIntelMKL = value; }
		}
	}
}
