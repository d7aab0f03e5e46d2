/*
 * Turns one selected parameter of a VNA data set into real plot values. The conversion setting
 * picks one complex value per point: the stored parameter, its time-domain transform, or a
 * quantity derived from the S-parameter data. The format setting then maps each complex value to a
 * real number. Phases are computed for the whole trace first, so unwrapping and group delay see
 * every point.
 */
using System;

using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
{
	internal partial class VnaDataMath
	{
		/// <summary>
		/// The values of parameter idx in the selected conversion (DataConv) and format
		/// (DataFormat): magnitudes linear, squared or in dB (20 log10, 10 log10 for the absorbed
		/// power), VSWR, phases in degrees and delays in seconds. An index below 0 gives no values.
		/// </summary>
		public T[] FormatData<T>(VnaData<T> vna_data, int idx) where T: IRealNumber<T>, new()
		{
			if (idx < 0)
			{
				return new T[0];
			}

			double[] freq = vna_data.Frequency;
			Complex<T>[] c;
			if (DataConv == VnaDataConv.None)
			{
				c = vna_data.ParameterData[idx].Data;
			}
			else if (DataConv == VnaDataConv.Time_Domain)
			{
				c = VnaDataTimeDomain.ComputeTimeDomain(vna_data._VData.Frequency, vna_data._VData.ParameterData[idx].Data, TimeDomainMode, TimeDomainWindow, DataUnc != VnaDataUncFormat.None);
			}
			else
			{
				SParamData<T> s = vna_data._SData;
				int i = s.FindPortIndex(Parameter.NumPort);
				int j = s.FindPortIndex(Parameter.DenPort);
				// Derived quantities use the S-parameter frequencies, so delay formats divide by
				// frequencies that match these values.
				freq = s.Frequency;
				c = new Complex<T>[s.NFreq];
				for (int f = 0; f < s.NFreq; f++)
				{
					switch (DataConv)
					{
						case VnaDataConv.SdivST:
							c[f] = vna_data._Reciprocity_Check[f, i, j];
							break;
						case VnaDataConv.PassivityCheck:
							c[f] = vna_data._Passivity_Check[f, i, i];
							break;
						case VnaDataConv.AbsorbedPower:
							// Absorbed power is looked up by the numerator port's position in the
							// port list of _Power.
							c[f] = vna_data._Power.Item1[f][System.Array.IndexOf(vna_data._Power.Item2, Parameter.NumPort)];
							break;
						case VnaDataConv.Z_Parameter:
							c[f] = vna_data._ZData[f, i, j];
							break;
						case VnaDataConv.Y_Parameter:
							c[f] = vna_data._YData[f, i, j];
							break;
						case VnaDataConv.Impedance:
							// Z = Zr (1 + S11) / (1 - S11); for example, S11 = 0 gives Zr.
							c[f] = s.PortZr[i] * (1.0 + s[f, i, i]) / (1.0 - s[f, i, i]);
							break;
						case VnaDataConv.Admittance:
							c[f] = (1.0 - s[f, i, i]) / ((1.0 + s[f, i, i]) * s.PortZr[i]);
							break;
					}
				}
			}

			int n = c.Length;
			T[] d = new T[n];
			T[] phase = new T[n];
			T deg = Convert.ToReal<T>(180.0 / Math.PI);
			for (int k = 0; k < n; k++)
			{
				phase[k] = c[k].Angle();
			}
			// Plain Phase and Phase_360 keep the wrapped angle.
			if (DataFormat == VnaDataFormat.Phase_Unwrap || DataFormat == VnaDataFormat.Phase_Delay)
			{
				phase = PhaseTools.Unwrap(phase);
			}
			if (DataFormat == VnaDataFormat.Group_Delay)
			{
				// Group delay is returned directly, with the phase unwrapped again inside
				// GroupDelay.
				return PhaseTools.GroupDelay(freq, phase, true);
			}
			for (int k = 0; k < n; k++)
			{
				T mag = c[k].Abs();
				switch (DataFormat)
				{
					case VnaDataFormat.Real:
					case VnaDataFormat.Cartesian:
						d[k] = c[k].real;
						break;
					case VnaDataFormat.Imag:
						d[k] = c[k].imag;
						break;
					case VnaDataFormat.Mag:
						d[k] = mag;
						break;
					case VnaDataFormat.Mag_Log:
						// Absorbed power is a power quantity, so 10 log10 applies; a magnitude of
						// 0.1 gives -10 dB rather than -20 dB.
						d[k] = mag.Log10().Multiply(Convert.ToReal<T>(DataConv == VnaDataConv.AbsorbedPower ? 10.0 : 20.0));
						break;
					case VnaDataFormat.Mag__2:
						d[k] = mag.Multiply(mag);
						break;
					case VnaDataFormat.VSWR:
						// For example, |c| = 0.5 gives (1 + 0.5) / (1 - 0.5) = 3.
						d[k] = Convert.ToReal<T>(1).Add(mag).Divide(Convert.ToReal<T>(1).Subtract(mag));
						break;
					case VnaDataFormat.Phase:
					case VnaDataFormat.Phase_Unwrap:
						d[k] = phase[k].Multiply(deg);
						break;
					case VnaDataFormat.Phase_360:
						// Negative angles are shifted by 2 pi, so -90 degrees becomes 270.
						d[k] = phase[k].Value < 0 ? phase[k].Add(Convert.ToReal<T>(2 * Math.PI)).Multiply(deg) : phase[k].Multiply(deg);
						break;
					case VnaDataFormat.Phase_Delay:
						// Phase delay is -phi / (2 pi f) in seconds.
						d[k] = phase[k].Negative().Divide(Convert.ToReal<T>(2 * Math.PI * freq[k]));
						break;
				}
			}
			return d;
		}
	}
}
