using System.IO;
using System.Globalization;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.FileIO {
	public static partial class Touchstone {
		/// <summary>
		/// Writes S-parameters in the Touchstone format (values only, real and imaginary parts,
		/// frequencies in Hz), referenced to refImpedance: ports with another reference impedance
		/// are renormalised first (<see cref="SParamTools.ChangeZr"/>). Version 1 writes the
		/// option line with refImpedance and a comment naming the parameters; version 2 adds the
		/// keyword lines, among them [Reference] with the real part of every port's reference
		/// impedance. Two-port data are written in the order S11 S21 S12 S22, larger ones row by
		/// row, one matrix row per line. The stream is closed.
		/// </summary>
		/// <param name="fs">Stream to write to</param>
		/// <param name="data">S-parameter data</param>
		/// <param name="refImpedance">Reference impedance of the option line</param>
		/// <param name="version">Touchstone version, 1 or 2</param>
		public static void Save<T>(Stream fs, SParamData<T> data, double refImpedance, int version) where T : IRealNumber<T>, new() {
			CultureInfo ci = CultureInfo.InvariantCulture;
			int n = data.NPorts;
			Complex<T>[] refZr = new Complex<T>[n];
			bool renormalise = false;
			for (int i = 0; i < n; i++) {
				refZr[i] = refImpedance;
				renormalise |= data.PortZr[i].real.Value != refImpedance || data.PortZr[i].imag.Value != 0;
			}
			if (renormalise) { data = SParamTools.ChangeZr(data, refZr); }
			StreamWriter sw = new StreamWriter(fs);
			sw.NewLine = "\r\n";
			if (version == 2) {
				sw.WriteLine("[Version] 2.0");
			}
			sw.WriteLine("# Hz S RI R " + refImpedance.ToString("R", ci));
			if (version == 2) {
				sw.WriteLine("[Number of Ports] " + n.ToString(ci));
				if (n == 2) { sw.WriteLine("[Two-Port Data Order] 21_12"); }
				sw.WriteLine("[Number of Frequencies] " + data.NFreq.ToString(ci));
				string[] zr = new string[n];
				for (int i = 0; i < n; i++) { zr[i] = data.PortZr[i].real.Value.ToString("R", ci); }
				sw.WriteLine("[Reference] " + string.Join(" ", zr));
				sw.WriteLine("[Network Data]");
			}
			// Element order: column by column for two ports, row by row otherwise.
			int[][] order = new int[n * n][];
			for (int j = 0; j < n; j++) {
				for (int k = 0; k < n; k++) {
					order[j * n + k] = (n == 2) ? new int[] { k, j } : new int[] { j, k };
				}
			}
			string comment = "! FREQ";
			foreach (int[] ij in order) {
				comment += " " + VnaParameter.SParameter(data.Ports[ij[0]], data.Ports[ij[1]]).Name;
			}
			sw.WriteLine(comment);
			for (int f = 0; f < data.NFreq; f++) {
				string line = data.Frequency[f].ToString("R", ci);
				for (int m = 0; m < order.Length; m++) {
					// Beyond two ports every matrix row starts a new line.
					if (n > 2 && m > 0 && m % n == 0) {
						sw.WriteLine(line);
						line = "";
					}
					Complex<T> v = data[f, order[m][0], order[m][1]];
					line += (line.Length > 0 ? " " : "") + v.real.Value.ToString("R", ci) + " " + v.imag.Value.ToString("R", ci);
				}
				sw.WriteLine(line);
			}
			if (version == 2) {
				sw.WriteLine("[End]");
			}
			sw.Close();
			fs.Close();
		}
	}
}
