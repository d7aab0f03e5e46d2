using System;

namespace Sellania.Vna.Data.Gui
{
	/// <summary>
	/// Part of a complex value for which covariance or correlation is shown.
	/// </summary>
	public enum VnaDataCovarianceFormat
	{
		Real, Imag, Mag, Phase
	}

	public enum VnaDataCovarianceMode
	{
		Covariance, Correlation
	}

	public enum VnaDataConv
	{
		/// <summary>
		/// None
		/// </summary>
		None,
		/// <summary>
		/// Normalize S-Parameters with square root of transmitted power
		/// </summary>
		SdivST,
		/// <summary>
		/// Calculate eigenvalues of hermetian part
		/// </summary>
		PassivityCheck,
		/// <summary>
		/// Normalize B-waves in W-Parameters with incident waves and calculate absorbed power
		/// </summary>
		AbsorbedPower,
		/// <summary>
		/// Convert to Z-Parameters
		/// </summary>
		Z_Parameter,
		/// <summary>
		/// Convert to Y-Parameters
		/// </summary>
		Y_Parameter,
		/// <summary>
		/// Convert to Input Impedance Z11
		/// </summary>
		Impedance,
		/// <summary>
		/// Convert to Input Admittance Y11
		/// </summary>
		Admittance,
		/// <summary>
		/// Convert to Time Domain.
		/// </summary>
		Time_Domain
	}

	/// <summary>
	/// Formats for showing data in a table or trace.
	/// </summary>
	public enum VnaDataFormat
	{
		Real, Imag, Mag, Mag_Log, Mag__2, VSWR, Phase, Phase_360, Phase_Unwrap, Phase_Delay, Group_Delay, Cartesian
	}

	public enum VnaDataFreqFormat
	{
		Hz, kHz, MHz, GHz, THz
	}

	public enum VnaDataGraphFormat
	{
		Real_Imag, Mag_Phase, ReIm__MP, Real, Imag, Mag, Phase, Cartesian
	}

	public enum VnaDataMagFormat
	{
		Mag_lin, Mag_log, Mag_lin__log, Mag_lin__2, VSWR__lin, VSWR__log
	}

	public enum VnaDataNormMode
	{
		Value, Value_Unc
	}

	public enum VnaDataPhaseFormat
	{
		Phase_180, Phase_360, Phase_Unwrap, Phase_Delay, Group_Delay
	}

	public enum VnaDataTableFormat
	{
		Real_Imag, Mag_Phase, ReIm__MP, Mag
	}

	/// <summary>
	/// Window functions for time-domain conversion.
	/// </summary>
	public enum VnaDataTimeDomainWindow
	{
		Rectangular, Triangle, Hann, Hamming, Blackman, Blackman_Harris, Blackman_Nuttall, Exact_Blackman, Flat_Top, Minimum_Kaiser, Normal_Kaiser, Maximum_Kaiser
	}

	public enum VnaDataTimeFormat
	{
		s, ms, us, ns, ps
	}

	/// <summary>
	/// How uncertainty is shown: none, the standard uncertainty, or the 95 % expanded uncertainty.
	/// </summary>
	public enum VnaDataUncFormat
	{
		None, Standard, U95
	}
}
