/*
 * Describes one displayed VNA trace as a parameter, an optional conversion, a display format and
 * an uncertainty format. From these it derives the labels, units, axis scaling and data used by
 * graphs and tables. IsValid gates Name, Format, Unit, the headers and FormatData, which all
 * return empty results for a rejected combination. The headers are composed from Name (or
 * NameNonBreakingSpace), TableZrInfo, Format and Unit, so changing one of those changes every
 * label. The static uncertainty helpers scale UncHelper results according to the uncertainty
 * format.
 */
using System;

using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Optimization.Numeric;
using Sellania.UncLib.Optimization.Core;
using Sellania.UncLib.LinProp;

using Sellania.Vna.Data.SignalProcessing;

namespace Sellania.Vna.Data.Gui
{
	internal partial class VnaDataMath
	{
		/// <summary>
		/// The constructor does no combination check, so an unsupported trace is only detected
		/// later through IsValid.
		/// </summary>
		public VnaDataMath(VnaParameter parameter, VnaDataConv conv, VnaDataFormat format, VnaDataUncFormat unc, string zrInfo = null, Mode timeDomainMode = Mode.Band_Pass_Impulse, VnaDataTimeDomainWindow timeDomainWindow = VnaDataTimeDomainWindow.Normal_Kaiser)
		{
			Parameter = parameter;
			DataConv = conv;
			DataFormat = format;
			DataUnc = unc;
			ZrInfo = zrInfo;
			TimeDomainMode = timeDomainMode;
			TimeDomainWindow = timeDomainWindow;
		}
		

		public VnaParameter Parameter { get; set; }


		public VnaDataConv DataConv { get; set; }
		public VnaDataFormat DataFormat { get; set; }
		public VnaDataUncFormat DataUnc { get; set; }

		
		/// <summary>
		/// Optional text shown after "Zr:" in table headers, but only for unconverted or
		/// time-domain traces (see TableZrInfo).
		/// </summary>
		public string ZrInfo { get; set; }


		public Mode TimeDomainMode { get; set; }
		public VnaDataTimeDomainWindow TimeDomainWindow { get; set; }


		/// <summary>
		/// Each rule rejects a conversion applied to the wrong kind of parameter or shown in an
		/// unsupported format. For example, Z_Parameter on a non-S parameter, or with VSWR, is
		/// invalid, while Impedance additionally needs a reflection S-parameter. Combinations that
		/// no rule matches are accepted.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// With no conversion, VSWR is the only restricted format, and it needs a
				// reflection S-parameter.
				if (DataConv == VnaDataConv.None && (!Parameter.IsReflectionSParameter && DataFormat == VnaDataFormat.VSWR)) return false;

				if (DataConv == VnaDataConv.SdivST && (!Parameter.IsSParameter || DataFormat == VnaDataFormat.VSWR)) return false;

				// PassivityCheck needs a reflection S-parameter and accepts only Real format.
				if (DataConv == VnaDataConv.PassivityCheck && (!Parameter.IsReflectionSParameter || DataFormat != VnaDataFormat.Real)) return false;

				if (DataConv == VnaDataConv.AbsorbedPower && (!Parameter.IsReflectionSParameter || DataFormat == VnaDataFormat.VSWR)) return false;

				if (DataConv == VnaDataConv.Z_Parameter && (!Parameter.IsSParameter || DataFormat == VnaDataFormat.VSWR)) return false;

				if (DataConv == VnaDataConv.Y_Parameter && (!Parameter.IsSParameter || DataFormat == VnaDataFormat.VSWR)) return false;

				if (DataConv == VnaDataConv.Impedance && (!Parameter.IsReflectionSParameter || DataFormat == VnaDataFormat.VSWR)) return false;

				if (DataConv == VnaDataConv.Admittance && (!Parameter.IsReflectionSParameter || DataFormat == VnaDataFormat.VSWR)) return false;

				// Time domain needs an S-parameter and accepts only Mag and Mag_Log.
				if (DataConv == VnaDataConv.Time_Domain && (!Parameter.IsSParameter || (DataFormat != VnaDataFormat.Mag && DataFormat != VnaDataFormat.Mag_Log))) return false;

				return true;
			}
		}

		public bool IsUncFormat
		{
			get
			{
				return IsValid && DataUnc != VnaDataUncFormat.None;
			}
		}


		/// <summary>
		/// Builds the trace label from the port numbers. If the ports print as 1 and 2, SdivST
		/// gives "S1,2 / S2,1". Time_Domain prefixes "TDT" for transmission and "TDR" otherwise. An
		/// invalid combination gives "".
		/// </summary>
		public string Name
		{
			get
			{
				string s = "";

				if (IsValid)
				{
					switch (DataConv)
					{
						case VnaDataConv.None:
							s = Parameter.Name;
							break;
						case VnaDataConv.SdivST:
							s = "S" + Parameter.NumPort.ToString() + "," + Parameter.DenPort.ToString() + " / S" + Parameter.DenPort.ToString() + "," + Parameter.NumPort.ToString();
							break;
						case VnaDataConv.PassivityCheck:
							s = "Eigenvalue " + Parameter.NumPort.ToString();
							break;
						case VnaDataConv.AbsorbedPower:
							s = "Absorbed Power " + Parameter.NumPort.ToString();
							break;
						case VnaDataConv.Z_Parameter:
							s = "Z" + Parameter.NumPort.ToString() + "," + Parameter.DenPort.ToString();
							break;
						case VnaDataConv.Y_Parameter:
							s = "Y" + Parameter.NumPort.ToString() + "," + Parameter.DenPort.ToString();
							break;
						case VnaDataConv.Impedance:
							s = "Z Port " + Parameter.NumPort.ToString();
							break;
						case VnaDataConv.Admittance:
							s = "Y Port " + Parameter.NumPort.ToString();
							break;
						case VnaDataConv.Time_Domain:
							s = Parameter.IsTransmissionSParameter ? "TDT " + Parameter.Name : "TDR " + Parameter.Name;
							break;
					}
				}

				return s;
			}
		}

		/// <summary>
		/// Table headers use this form so that multi-word names such as "Absorbed Power 1" do not
		/// wrap inside a column.
		/// </summary>
		public string NameNonBreakingSpace
		{
			get
			{
				return Name.Replace(" ", "\u00A0");
			}
		}
		

		/// <summary>
		/// Log and linear magnitude share the label "Mag" and are told apart only by Unit. The
		/// three plain phase variants all share "Phase".
		/// </summary>
		public string Format
		{
			get
			{
				string s = "";

				if (IsValid)
				{
					switch (DataFormat)
					{
						case VnaDataFormat.Real:
							s = "Real";
							break;
						case VnaDataFormat.Imag:
							s = "Imag";
							break;
						case VnaDataFormat.Mag:
						case VnaDataFormat.Mag_Log:
							s = "Mag";
							break;
						case VnaDataFormat.Mag__2:
							s = "Mag²";
							break;
						case VnaDataFormat.VSWR:
							s = "VSWR";
							break;
						case VnaDataFormat.Phase:
						case VnaDataFormat.Phase_360:
						case VnaDataFormat.Phase_Unwrap:
							s = "Phase";
							break;
						case VnaDataFormat.Phase_Delay:
							s = "Phase\u00A0Delay";
							break;
						case VnaDataFormat.Group_Delay:
							s = "Group\u00A0Delay";
							break;
					}
				}

				return s;
			}
		}

		/// <summary>
		/// Chooses three candidate units from the conversion and the parameter kind, and the
		/// display format then picks one. For example, an unconverted parameter with no denominator
		/// receiver gives "(mW)" as Mag__2 and "(dBm)" as Mag_Log.
		/// </summary>
		public string Unit
		{
			get
			{
				string s = "";

				if (IsValid)
				{
					string meterFormat = "";
					string dBmFormat = "";
					string squareFormat = "";

					// diff. units for DataConv
					switch (DataConv)
					{
						// Ratios and parameters with both receivers are dimensionless. A parameter
						// missing its denominator or its numerator receiver gets power-based
						// units.
						case VnaDataConv.None:
							if (Parameter.IsRatio)
							{
								meterFormat = "";
								dBmFormat = "(dB)";
								squareFormat = "";
							}
							else if (Parameter.DenRcv == VnaReceiverType.None)
							{
								meterFormat = "(V/sqrt(kΩ))"; // this is full power not RMS
								dBmFormat = "(dBm)";
								squareFormat = "(mW)";
							}
							else if (Parameter.NumRcv == VnaReceiverType.None)
							{
								meterFormat = "(sqrt(kΩ)/V)";
								dBmFormat = "(dBm)";
								squareFormat = "(1/(mW))";
							}
							else
							{
								meterFormat = "";
								dBmFormat = "(dB)";
								squareFormat = "";
							}
							break;
						// dBmFormat stays empty for SdivST, so SdivST shown as Mag_Log has an
						// empty unit. PassivityCheck behaves the same way.
						case VnaDataConv.SdivST:
							meterFormat = "";
							squareFormat = "";
							break;
						case VnaDataConv.PassivityCheck:
							meterFormat = "";
							squareFormat = "";
							break;
						case VnaDataConv.AbsorbedPower:
							meterFormat = "(sqrt(kΩ)/V)";
							dBmFormat = "(dBm)";
							squareFormat = "(mW)";
							break;
						case VnaDataConv.Z_Parameter:
							meterFormat = "(Ω)";
							squareFormat = "(Ω²)";
							break;
						case VnaDataConv.Y_Parameter:
							meterFormat = "(S)";
							squareFormat = "(S²)";
							break;
						case VnaDataConv.Impedance:
							meterFormat = "(Ω)";
							squareFormat = "(Ω²)";
							break;
						case VnaDataConv.Admittance:
							meterFormat = "(S)";
							squareFormat = "(S²)";
							break;
						case VnaDataConv.Time_Domain:
							meterFormat = "";
							squareFormat = "";
							break;
					}

					switch (DataFormat)
					{
						case VnaDataFormat.Real:
						case VnaDataFormat.Imag:
						case VnaDataFormat.Mag:
							s = meterFormat;
							break;
						case VnaDataFormat.Mag__2:
							s = squareFormat;
							break;
						// Only the conversions in this list use the dB-type unit. The others keep
						// their linear unit, and GraphYScaleLog puts exactly those others on a
						// logarithmic axis instead.
						case VnaDataFormat.Mag_Log:
							if (DataConv == VnaDataConv.None ||
								DataConv == VnaDataConv.SdivST ||
								DataConv == VnaDataConv.AbsorbedPower ||
								DataConv == VnaDataConv.Time_Domain)
							{
								s = dBmFormat;
							}
							else
							{
								s = meterFormat;
							}
							break;
						case VnaDataFormat.VSWR:
							s = meterFormat;
							break;
						case VnaDataFormat.Phase:
						case VnaDataFormat.Phase_360:
						case VnaDataFormat.Phase_Unwrap:
							s = "(°)";
							break;
						case VnaDataFormat.Phase_Delay:
						case VnaDataFormat.Group_Delay:
							s = "(s)";
							break;
					}
				}

				return s;
			}
		}


		/// <summary>
		/// Time-domain and passivity traces in Mag format drop the Format word, giving Name plus
		/// Unit. Every other valid trace gets Format, Name and Unit separated by spaces.
		/// </summary>
		public string GraphYLabel
		{
			get
			{
				if (IsValid)
				{
					if (DataConv == VnaDataConv.Time_Domain && DataFormat == VnaDataFormat.Mag)
					{
						return Name + " " + Unit;
					}
					if (DataConv == VnaDataConv.PassivityCheck && DataFormat == VnaDataFormat.Mag)
					{
						return Name + " " + Unit;
					}
					return Format + " " + Name + " " + Unit;
				}
				return "";
			}
		}

		/// <summary>
		/// This check does not consult IsValid, so it can return true for a combination whose
		/// labels are all empty.
		/// </summary>
		public bool GraphYScaleLog
		{
			get
			{
				return DataConv != VnaDataConv.None &&
					   DataConv != VnaDataConv.SdivST &&
					   DataConv != VnaDataConv.AbsorbedPower &&
					   DataConv != VnaDataConv.Time_Domain &&
					   DataFormat == VnaDataFormat.Mag_Log;
			}
		}

		/// <summary>
		/// Returns "" unless ZrInfo is set and the trace is unconverted or time-domain. The
		/// non-breaking space keeps "Zr:" together with its value.
		/// </summary>
		public string TableZrInfo
		{
			get
			{
				if (!String.IsNullOrEmpty(ZrInfo)
					&& (DataConv == VnaDataConv.None || DataConv == VnaDataConv.Time_Domain))
				{
					return "Zr:\u00A0" + ZrInfo;
				}

				return "";
			}
		}

		/// <summary>
		/// The header has three lines: the name, the Zr text (possibly an empty line), and the
		/// format with its unit. The Time_Domain and PassivityCheck Mag cases put "Value" in place
		/// of the format word.
		/// </summary>
		public string TableColumnHeader
		{
			get
			{
				if (IsValid)
				{
					if (DataConv == VnaDataConv.Time_Domain && DataFormat == VnaDataFormat.Mag)
					{
						return NameNonBreakingSpace + "\n" + TableZrInfo + "\nValue\u00A0" + Unit;
					}
					if (DataConv == VnaDataConv.PassivityCheck && DataFormat == VnaDataFormat.Mag)
					{
						return NameNonBreakingSpace + "\n" + TableZrInfo + "\nValue\u00A0" + Unit;
					}
					return NameNonBreakingSpace + "\n" + TableZrInfo + "\n" + Format + "\u00A0" + Unit;
				}
				return "";
			}
		}

		/// <summary>
		/// Uses "U" for U95 and "u" for standard uncertainty. The format is wrapped as u(Format),
		/// except in the same two Mag cases as TableColumnHeader. Returns "" when there is no
		/// uncertainty format or the trace is invalid.
		/// </summary>
		public string TableUncColumnHeader
		{
			get
			{
				if (IsUncFormat)
				{
					string u = (DataUnc == VnaDataUncFormat.U95) ? "U" : "u";

					if (DataConv == VnaDataConv.Time_Domain && DataFormat == VnaDataFormat.Mag)
					{
						return NameNonBreakingSpace + "\n" + TableZrInfo + "\n" + u + "\u00A0" + Unit;
					}
					if (DataConv == VnaDataConv.PassivityCheck && DataFormat == VnaDataFormat.Mag)
					{
						return NameNonBreakingSpace + "\n" + TableZrInfo + "\n" + u + "\u00A0" + Unit;
					}
					return NameNonBreakingSpace + "\n" + TableZrInfo + "\n" + u + "(" + Format + ")\u00A0" + Unit;

				}
				return "";
			}
		}


		/// <summary>
		/// Returns an empty array for an invalid combination. Unconverted traces look up the
		/// parameter index in vna_data itself, while any conversion looks it up in vna_data._VData.
		/// The index-based FormatData overload then produces the values.
		/// </summary>
		public T[] FormatData<T>(VnaData<T> vna_data) where T: IRealNumber<T>, new()
		{
			T[] d = new T[0];

			if (IsValid)
			{
				int idx = (DataConv == VnaDataConv.None) ? vna_data.FindParameterIndex(Parameter) : vna_data._VData.FindParameterIndex(Parameter);

				d = FormatData(vna_data, idx);
			}

			return d;
		}


		/// <summary>
		/// Standard returns UncHelper's standard uncertainty, and U95 doubles it, so u = 0.01 gives
		/// 0.02. None or any other format gives 0.
		/// </summary>
		public static double GetUncertainty<T>(T d, VnaDataUncFormat format, ushort[] checkedUncIdDefs) where T: IRealNumber<T>, new()
		{
			double u = UncHelper.GetStdUnc(d, checkedUncIdDefs);
			if (format == VnaDataUncFormat.Standard)
			{
				return u;
			}
			if (format == VnaDataUncFormat.U95)
			{
				return (2.0 * u);
			}
			return 0.0;
		}

		/// <summary>
		/// U95 multiplies every covariance entry by 2.45² = 6.0025, so a variance of 1e-4 becomes
		/// 6.0025e-4. None or any other format gives an all-zero n×n matrix sized from v.
		/// </summary>
		public static double[,] GetCovariance<T>(T[] v, VnaDataUncFormat format, ushort[] checkedUncIdDefs) where T: IRealNumber<T>, new()
		{
			if (format == VnaDataUncFormat.Standard)
			{
				return UncHelper.GetCovariance(v, checkedUncIdDefs);
			}

			if (format == VnaDataUncFormat.U95)
			{
				double f = 2.45 * 2.45;
				double[,] cov = UncHelper.GetCovariance(v, checkedUncIdDefs);
				int n = v.Length;
				double[,] ncov = new double[n, n];
				for (int i = 0; i < n; ++i)
				{
					for (int j = 0; j < n; ++j)
					{
						ncov[i, j] = f * cov[i, j];
					}
				}
				return ncov;
			}

			int nm = v.Length;
			return new double[nm, nm];
		}

		/// <summary>
		/// True only when both the numerator and the denominator port equal p.
		/// </summary>
		private bool IsReflectionPort<T>(VnaPortDescription p) where T: IRealNumber<T>, new()
		{
			return p == Parameter.NumPort && p == Parameter.DenPort;
		}
	}
}
