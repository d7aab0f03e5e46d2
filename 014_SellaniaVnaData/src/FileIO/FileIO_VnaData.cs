/*
 * Reads and writes VNA measurement data in several formats: Touchstone text for S-parameter
 * matrices, ZIP archives and tab-separated text with covariance columns for collections of
 * measurements, the same text form for single measurements, gzip-compressed XML, and lookup of
 * embedded files in ZIP and PDF containers. The Touchstone loader first parses line by line into
 * per-frequency value lists, and only afterwards sizes the port matrix and reorders the values
 * into it. The text writers flatten everything into header lines, column names and a
 * frequency-by-column value table, which they hand to FreqDataCovarText. The matching readers get
 * those pieces back from FreqDataCovarText and rebuild VnaData objects from a fixed header layout.
 * Several load and save methods close the stream they are given, so callers cannot reuse it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Sellania.UncLib;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.FileIO {
	/// <summary>
	/// Statische Klasse für Routinen zum Lesen und Schreiben von VnaDaten
	/// im Touchstone-File-Format
	/// </summary>
	public static partial class Touchstone {
		/// <summary>
		/// Abspeichern einer SParameterMatrix im Touchstone Format 1.0
		/// </summary>
		/// <param name="fs">Stream in den die Daten geschrieben werden</param>
		/// <param name="data">Abzuspeichernde Daten</param>
		/// <param name="version">Version des Touchstone-Formarts. Aktuell wird nur Version 1 unterstützt.</param> 
		public static void Save<T>(Stream fs, SParamData<T> data, int version = 1) where T : IRealNumber<T>, new() {
			// Abspeichern der Daten im Touchstone-Format
			// Die Referenzimpedanz wird nur übernommen, wenn sie bei allen Ports gleich und reell ist.
			double tsRefImp = 50D;
			// Starts from 50 and keeps port 0's real part only if every port has that same real
			// part and a zero imaginary part. For example, ports of 50+0j and 75+0j leave 50, and
			// with no ports the value also stays 50.
			if (data.NPorts > 0) {
				bool isReal = (data.PortZr[0].imag.Value == 0);
				double refImp = data.PortZr[0].real.Value;
				for (int i = 1; i < data.NPorts; i++) {
					isReal &= (data.PortZr[i].real.Value == refImp) & (data.PortZr[i].imag.Value == 0);
				}
				if (isReal) {
					tsRefImp = refImp;
				}
			}
			// Hands the chosen single reference impedance and the unchanged version to the
			// overload that takes the impedance explicitly.
			Save<T>(fs, data, tsRefImp, version);
		}

		/// <summary>
		/// Laden einer SParameterMatrix im Touchstone Format 1.x
		/// </summary>
		/// <param name="fs">Stream aus dem die Daten gelesen werden</param>
		/// <returns>SParameterMatrix</returns>
		public static SParamData<T> Load<T>(Stream fs) where T: IRealNumber<T>, new() {
			bool optionLineRead = false;
			// Once a frequency fails to rise above the largest one so far, this flag stops all
			// further data lines, continuation lines included.
			bool disableLoading = false;
			Format format = Format.real_imag;
			double freqUnit = 1e9;
			// Stays 0 only when no option line appears, and in that case every line is skipped, so
			// the result has no frequency points.
			double refImpedance = 0.0;
			double freqValue = 0.0;
			double freqValueMax = -1;
			List<double> frequencies = new List<double>();
			List<Complex<T>> reference = new List<Complex<T>>();
			// True keeps the column order handled in the reordering step below. A [Two-Port Data
			// Order] line containing 12_21 switches two-port data to row order.
			bool mdif_1_2Format = true;
			List<VnaParameter> parameters = new List<VnaParameter>();
			// Holds one list per frequency point, with all complex values of that point in file
			// order and continuation lines appended to it.
			List<List<Complex<T>>> samp = new List<List<Complex<T>>>();
			// Einlesen der Daten aus dem File
			StreamReader sr = new StreamReader(fs);
			string line;
			while ((line = sr.ReadLine()) != null) {
				// replace tabs with spaces
				line = line.Replace('\t', ' ');
				// remove characters outside 20..7F ascii range
				line = Regex.Replace(line, @"[^\u0020-\u007F]", "");
				line = line.Trim();
				// skip empty lines
				if (line.Length == 0) { continue; }
				if (!optionLineRead) {
					// lines until option line
					if (line[0] == '#') {
						// A header written as "#GHZ" is turned into "# GHZ" so the split below
						// still gives separate fields.
						if (!line.StartsWith ("# ")) {
							line = line.Replace("#", "# ");
						}
						// is option line; a trailing comment after "!" is ignored
						string[] param = line.ToUpper().Split('!')[0].Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						// Fields may appear in any order and may be omitted, as in "# GHz S RI R 50";
						// omitted fields keep the defaults GHz, S, MA and R 50.
						format = Format.mag_phase;
						refImpedance = 50.0;
						for (int i = 1; i < param.Length; i++) {
							if (param[i] == "GHZ") {
								freqUnit = 1.0e9;
							} else if (param[i] == "MHZ") {
								freqUnit = 1.0e6;
							} else if (param[i] == "KHZ") {
								freqUnit = 1.0e3;
							} else if (param[i] == "HZ") {
								freqUnit = 1.0;
							} else if (param[i] == "S") {
								// S-Parameter
							} else if ((param[i] == "Y") || (param[i] == "Z") || (param[i] == "H") || (param[i] == "G")) {
								// Only S-parameter files are accepted; Y, Z, H and G headers
								// throw.
								throw new Exception ("Unknown parameter");
							} else if (param[i] == "RI") {
								format = Format.real_imag;
							} else if (param[i] == "MA") {
								format = Format.mag_phase;
							} else if (param[i] == "DB") {
								format = Format.magdb_phase;
							} else if ((param[i] == "R") && (i + 1 < param.Length)) {
								// Consumes the next token as the value. An R given as the last
								// field therefore reaches the else branch and throws.
								refImpedance = double.Parse(param[++i],CultureInfo.InvariantCulture);
							} else {
								throw new Exception("Unknown option line");
							}
						}
						// Only the first line starting with # counts; later # lines match no
						// branch below and are skipped.
						optionLineRead = true;
					}
					// Every line before the option line, comments included, is ignored.
					continue;
				} else {
					// nach option line
					if (line[0] == '!') {
						// Parameter in der alten Touchstone-Schreibweise
						string[] param = line.ToUpper().Split(new string[] { "!", " ", "RE:", "IM:" }, StringSplitOptions.RemoveEmptyEntries);
						// Splitting on "!", spaces and the RE:/IM: labels leaves only the names.
						// For example, "! FREQ RE:S11 IM:S11" gives FREQ, S11, S11.
						if (param.Length == 0) { continue; }
						// die erste muss FREQ sein, die letzte muss ein Parameter sein.
						if ((parameters.Count == 0) && (!param[0].StartsWith("FREQ") || (VnaParameter.FromString(param[param.Length - 1]) == null))) { continue; }
						// bei weiteren müssen alle lesbar sein.
						if ((parameters.Count > 0) && ((VnaParameter.FromString(param[0]) == null) || (VnaParameter.FromString(param[param.Length - 1]) == null))) { continue; }
						// alle gehen los.
						for (int i = (param[0].StartsWith("FREQ") ? 1 : 0); i < param.Length; i++) {
							VnaParameter p = VnaParameter.FromString(param[i]);
							// Parameters are collected without duplicates, in order of first
							// appearance, so the real and imaginary labels of one parameter add it
							// only once. This list later supplies the port order.
							if ((p != null) && (!parameters.Contains(p))) { parameters.Add(p); }
						}
						continue;
					} else if (line[0] == '[') {
						// new style parameters
						if (line.ToUpper().StartsWith("[REFERENCE]")) {
							// The values may follow the tag on the same line. If nothing follows
							// the tag, they are read from the next line, which this branch then
							// consumes.
							string[] param = line.ToUpper().Split(new string[] { "[REFERENCE]", " " }, StringSplitOptions.RemoveEmptyEntries);
							if (param.Length == 0) {
								line = sr.ReadLine();
								if (line != null) {
									param = line.ToUpper().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
								}
							}
							for (int i = 0; i < param.Length; i++) {
								// Each value is taken as a real impedance. The list is used only
								// if its length matches the port count found later.
								reference.Add((Complex<T>)double.Parse(param[i], CultureInfo.InvariantCulture));
							}
							continue;
						} else if (line.ToUpper().StartsWith("[TWO-PORT DATA ORDER]")) {
							mdif_1_2Format = !line.Contains("12_21");
							continue;
						}
						// Any other bracketed keyword line is skipped.
						continue;
					} else if ((line[0] != '#') && (!disableLoading)) {
						// read data lines
						if (line.Contains("!")) {
							// remove comments
							line = line.Split(new char[] { '!' })[0];
						}
						string[] param = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						// Bei einer ungeraden Anzahl Einträge beginnt die Zeile mit der Frequenz,
						// sonst ist sie die Fortsetzung der vorhergehenden Zeile.
						bool frequencyPresent = ((param.Length % 2) == 1);
						// For example, a 2-port line with a frequency and 8 numbers has 9 fields,
						// so it carries a frequency and 4 values. A 3-port point spans a 7-field
						// line (frequency plus 3 pairs) and two 6-field continuation lines.
						int parameterCount = (param.Length - (frequencyPresent ? 1 : 0)) / 2;
						Complex<T>[] spar = new Complex<T>[parameterCount];
						for (int i = 0; i < parameterCount; i++) {
							// The field offset skips the frequency when it is present; each pair
							// is read as the two numbers of the selected format.
							double p1 = double.Parse(param[2*i + (frequencyPresent ? 1 : 0)],CultureInfo.InvariantCulture);
							double p2 = double.Parse(param[2*i + 1 + (frequencyPresent ? 1 : 0)],CultureInfo.InvariantCulture);
							spar[i] = new Complex<T>();
							switch (format) {
							case Format.real_imag:
								spar[i].InitDblReIm(p1,p2);
								break;
							// The dB value is turned into a linear magnitude (for example, -20 dB
							// gives 0.1) and then combined with exp(j·phase), as in the MA case.
							case Format.magdb_phase:
								// convert into Magnitude 
								p1 = Math.Pow(10.0,p1/20.0);
								// convert degree in rad
								p2 = p2 * Math.PI / 180.0;
								Complex<T> phase = new Complex<T>();
								phase.InitDblReIm(0,p2);
								spar[i] = (Complex<T>)p1 * phase.Exp();
								break;
							case Format.mag_phase:
								// convert degree in rad
								p2 = p2 * Math.PI / 180.0;
								Complex<T> ph = new Complex<T>();
								ph.InitDblReIm(0,p2);
								spar[i] = (Complex<T>)p1 * ph.Exp();
								break;							
							}
						}
						if (frequencyPresent) {
							freqValue = double.Parse(param[0],CultureInfo.InvariantCulture) * freqUnit;
							// Points are accepted only with strictly rising frequency. The first
							// equal or lower frequency stops loading for the rest of the file.
							if (freqValue > freqValueMax) {
								freqValueMax = freqValue;
								frequencies.Add(freqValue);
								// Copies spar into a new list so continuation lines can extend it.
								samp.Add(new List<Complex<T>>(spar));
							} else {
								// non ascending frequency points, i.e. not a valid Touchstone file
								disableLoading = true;
							}
						} else {
							if (samp.Count == 0) { 
								throw new Exception("Unknown data format");
							}
							// A continuation line extends the most recent point and needs an
							// earlier point to exist.
							samp[samp.Count - 1].AddRange(spar);
						}
						continue;
					}
				}
			}
			// Closing both the reader and the passed stream leaves the caller's stream unusable.
			sr.Close();
			fs.Close();
			// Daten decodieren
			int pointCount = frequencies.Count;
			int portCount = 0;
			if (pointCount > 0) {
				// The port count comes from the first point's value count, so 9 values give 3
				// ports. A count that is not a square is truncated by the int cast, so 5 values
				// give 2 ports.
				portCount = (int)Math.Sqrt(samp[0].Count);
			}
			// All ports start with the option-line impedance; a [REFERENCE] list of matching
			// length overrides it below.
			SParamData<T> result = new SParamData<T>(frequencies.ToArray(), portCount, (Complex<T>)refImpedance);
			// Die Ports ordnen
			if (parameters.Count == (portCount * portCount)) {
				// Runs only when the header named exactly portCount² parameters. Index
				// i*portCount+i lies on the diagonal in both row and column order, so with 2 ports
				// entries 0 and 3 are read.
				for (int i = 0; i < portCount; i++) {
					// Die Parameter müssen auf der Diagonale stehen (können sonst rechnerisch nicht ergänzt werden können)
					// zudem auch immer S-Parameter sein
					VnaParameter p = parameters[i * portCount + i];
					result.Ports[i] = p.NumPort;
				}
			}
			// Die Referenzimpedanzen der Ports ordnen
			if (reference.Count == portCount) {
				for (int i = 0; i < portCount; i++) {
					result.PortZr[i] = reference[i];
				}
			}
			// Daten innerhalb der Matrixstruktur ordnen
			for (int i = 0; i < pointCount; i++) {
				// cnt walks through the values of point i in file order.
				int cnt = 0;
				for (int j = 0; j < portCount; j++) {
					for (int k = 0; k < portCount; k++) {
						// For two ports in the default order, j selects the column, so values 0..3
						// land at matrix positions (0,0), (1,0), (0,1), (1,1). All other cases
						// fill the matrix row by row.
						if ((portCount == 2) && mdif_1_2Format) {
							result[i, k, j] = samp[i][cnt];
						} else {
							result[i, j, k] = samp[i][cnt];
						}
						cnt++;
					}
				}
			}
			return result;
		}

		#region localised enumerator
		/// <summary>
		/// Value-pair formats selected by the RI, MA and DB option fields.
		/// </summary>
		private enum Format {
			real_imag,
			mag_phase,
			magdb_phase
		};
		#endregion
	}

	/// <summary>
	/// Lesen und Schreiben einer Mehrfachmessung im ZIP-Archiv.
	/// </summary>
	public static class VnaDataCollectionBinary {
		/// <summary>
		/// Speichern einer Liste von VnaDaten im ZIP-Format.
		/// </summary>
		public static void Save<T>(Stream fs, VnaData<T>[] data, string[] itemNames) where T : IRealNumber<T>, new() {
			// A null array writes an empty archive; itemNames needs at least as many entries as
			// data.
			int n = ((data != null) ? data.Length : 0);
			using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create)) {
				for (int i = 0; i < n; i++) {
					// Each measurement becomes its own entry, named after its item name plus
					// ".vdatb". Each entry is written and closed before the next one is created.
					using (Stream fsItem = zip.CreateEntry(itemNames[i] + ".vdatb").Open()) {
						Binary.SaveVnaData<T>(fsItem, data[i], false);
					}
				}
			}
			// The archive is disposed first so its central directory is written before the stream
			// is closed.
			fs.Close();
		}
		/// <summary>
		/// Listet die Elemente einer Liste von VnaDaten innerhalb des ZIP-Archivs auf.
		/// </summary>
		public static string[] ListItemNames(string fileName) {
			return Zip.ListEmbeddedFileNames(fileName);
		}
		/// <summary>
		/// Erlaubt das Öffnen einzelner Dateien aus der Liste der VnaDaten im ZIP-Format.
		/// </summary>
		public static Stream GetItemFileStream(string fileName, string itemName) {
			return Zip.GetEmbeddedFileStream(fileName, itemName);
		}
		/// <summary>
		/// Laden eines einzelnen Elements aus der Liste der VnaDaten im ZIP-Format.
		/// </summary>
		public static VnaData<T> LoadItem<T>(string fileName, string itemName) where T : IRealNumber<T>, new() {
			// The item name selects the archive entry and is also passed to the generic loader.
			return Zip.LoadZipSubItem<T>(fileName, itemName);
		}
	}
	/// <summary>
	/// Lesen und Schreiben einer Mehrfachmessung im TXT-Format.
	/// </summary>
	public static class VnaDataCollectionCovarText {
		/// <summary>
		/// The public form uses the VCOLCV file description and passes true for the
		/// covariance-matrix flag.
		/// </summary>
		public static void Save<T>(Stream fs, VnaData<T>[] data, string[] itemNames) where T : IRealNumber<T>, new() {
			Save(fs, data, itemNames, "VCOLCV", true);
		}
		internal static void Save<T>(Stream fs, VnaData<T>[] data, string[] itemNames, string fileDescription, bool triangleCovarMatrix) where T : IRealNumber<T>, new() {
			const string dblFormat = "e10";
			const string splitter = "\t";
			const string bar = "--------------------------------------------------------------------------------";

			// n counts the items, and p totals the parameter count over all items; p sizes the
			// column arrays.
			int n = ((data != null) ? data.Length : 0);
			int p = 0;
			// Daten TXT
			int frqCnt = 0;
			double[] frqData = new double[0];
			// All items must share their frequency points, because a single frequency column is
			// written for all of them. Otherwise the stream is closed and an exception is thrown
			// before anything is written.
			if (!Sellania.Vna.Data.Gui.VnaDataNorm.SameFrequencyPoints(data)) {
				// Abbruch
				fs.Close();
				throw new Exception("Frequency points must agree");
			}
			// The header holds the description and a separator line, then 9 lines per item:
			// Number, index, Name, name, Ports, port list, Zr column names, Zr values, separator.
			// So 2 items give 20 lines, and the readers below rely on this layout.
			string[] txtDataHdr = new string[2 + 9 * n];
			txtDataHdr[0] = fileDescription;
			txtDataHdr[1] = bar;
			for (int i = 0; i < n; i++) {
				txtDataHdr[9 * i + 2] = "Number";
				txtDataHdr[9 * i + 3] = (i + 1).ToString();
				txtDataHdr[9 * i + 4] = "Name";
				txtDataHdr[9 * i + 5] = itemNames[i];
				txtDataHdr[9 * i + 6] = "Ports";
				int portCnt = data[i].Ports.Length;
				// Frequency count and values are overwritten by each item in turn; after the check
				// above they all agree, so the last item's values stand for all.
				frqCnt = data[i].Frequency.Length;
				frqData = data[i].Frequency;
				p += data[i].ParameterData.Length;
				string[] strPort = new string[portCnt];
				string[] strDataName = new string[2 * portCnt];
				string[] strDataPort = new string[2 * portCnt];
				for (int j = 0; j < portCnt; j++) {
					strPort[j] = data[i].Ports[j].ToString();
					strDataName[2 * j] = "Zr[" + strPort[j] + "]re";
					strDataName[2 * j + 1] = "Zr[" + strPort[j] + "]im";
					// Impedances are written in scientific notation with ten decimals, using the
					// invariant culture.
					strDataPort[2 * j] = data[i].PortZr[j].real.Value.ToString(dblFormat, CultureInfo.InvariantCulture);
					strDataPort[2 * j + 1] = data[i].PortZr[j].imag.Value.ToString(dblFormat, CultureInfo.InvariantCulture);
				}
				txtDataHdr[9 * i + 7] = String.Join(splitter, strPort);
				txtDataHdr[9 * i + 8] = String.Join(splitter, strDataName);
				txtDataHdr[9 * i + 9] = String.Join(splitter, strDataPort);
				txtDataHdr[9 * i + 10] = bar;
			}
			// Each parameter gets two column names prefixed with the 1-based item number. For
			// example, item 2's "S21" becomes "2:S[21]re" and "2:S[21]im"; in other names "_p" is
			// replaced by a comma.
			string[] txtCovarHdr = new string[2 * p];
			int term = 0;
			for (int i = 0; i < n; i++) {
				string strNum = (i + 1).ToString() + ":";
				int cnt = data[i].ParameterData.Length;
				for (int j = 0; j < cnt; j++) {
					string strName;
					if (data[i].ParameterData[j].Parameter.IsSParameter) {
						strName = data[i].ParameterData[j].Parameter.Name.Replace("S", "S[") + "]";
					} else {
						strName = data[i].ParameterData[j].Parameter.Name.Replace("_p", ",");
					}
					txtCovarHdr[term++] = strNum + strName + "re";
					txtCovarHdr[term++] = strNum + strName + "im";
				}
			}
			// One row per frequency, with columns in the same order as txtCovarHdr: real then
			// imaginary part of each parameter of each item.
			T[][] txtData = new T[frqCnt][];
			for (int i = 0; i < frqCnt; i++) {
				txtData[i] = new T[2 * p];
				term = 0;
				for (int j = 0; j < n; j++) {
					int cnt = data[j].ParameterData.Length;
					for (int k = 0; k < cnt; k++) {
						txtData[i][term++] = data[j].ParameterData[k].Data[i].real;
						txtData[i][term++] = data[j].ParameterData[k].Data[i].imag;
					}
				}
			}
			FreqDataCovarText.Save<T>(fs, txtDataHdr, txtCovarHdr, frqData, txtData, triangleCovarMatrix);
		}
		public static string[] ListItemNames(string fileName) {
			return ListItemNames(fileName, "VCOLCV");
		}
		/// <summary>
		/// Reads only the header lines and checks each item block. A null header gives n = 0, and
		/// (0 - 2) % 9 is -2 in C#, so it throws like any other length not of the form 2 + 9k.
		/// </summary>
		internal static string[] ListItemNames(string fileName, string fileDescription) {
			string[] hdr = FreqDataCovarText.LoadHeaderLines(File.OpenRead(fileName), fileDescription);
			int n = ((hdr != null) ? hdr.Length : 0);
			if ((n - 2) % 9 != 0) { throw new Exception("Unknown data format"); }
			int itemCount = (n - 2) / 9;
			string[] retVal = new string[itemCount];
			for (int itemIdx = 0; itemIdx < itemCount; itemIdx++) {
				if (!hdr[9 * itemIdx + 2].ToUpper().StartsWith("NUMBER")) { throw new Exception("Unknown data format"); }
				// The index line must start with the 1-based item number.
				if (!hdr[9 * itemIdx + 3].StartsWith((itemIdx + 1).ToString())) { throw new Exception("Unknown data format"); }
				if (!hdr[9 * itemIdx + 4].ToUpper().StartsWith("NAME")) { throw new Exception("Unknown data format"); }
				retVal[itemIdx] = hdr[9 * itemIdx + 5];
			}
			return retVal;
		}
		public static VnaData<T> LoadItem<T>(string fileName, string itemName) where T : IRealNumber<T>, new() {
			return LoadItem<T>(fileName, itemName, "VCOLCV");
		}
		internal static VnaData<T> LoadItem<T>(string fileName, string itemName, string fileDescription) where T : IRealNumber<T>, new() {
			FileStream fs = File.OpenRead(fileName);
			string[] itemNames;
			FileInfo fi = new FileInfo(fileName);
			// Loads the whole collection, passing the file's name as the description argument. It
			// returns the first item whose name matches exactly, or null if none does.
			VnaData<T>[] coll = Load<T>(fs, fi.Name, fileDescription, out itemNames);
			int n = ((itemNames != null) ? itemNames.Length : 0);
			for (int i = 0; i < n; i++) {
				if (itemNames[i] == itemName) { return coll[i]; }
			}
			return null;
		}
		public static VnaData<T>[] Load<T>(Stream fs, string description, out string[] itemNames) where T : IRealNumber<T>, new() {
			return Load<T>(fs, description, "VCOLCV", out itemNames);
		}
		internal static VnaData<T>[] Load<T>(Stream fs, string uncDescription, string fileDescription, out string[] itemNames) where T : IRealNumber<T>, new() {
			const char splitter = '\t';
			string[] txtDataHdr = null;
			string[] txtCovarHdr = null;
			double[] frqData = null;
			// The value table comes back as the result; the header lines, column names and
			// frequencies come back through the out parameters.
			T[][] txtData = FreqDataCovarText.Load<T>(fs, uncDescription, fileDescription, out txtDataHdr, out txtCovarHdr, out frqData);
			int n = ((txtDataHdr != null) ? txtDataHdr.Length : 0);
			// Anzahl der Hearderzeilen muss immer vorhanden sein
			if ((n - 2) % 9 != 0) { throw new Exception("Unknown data format"); }
			int itemCount = (n - 2) / 9;
			itemNames = new string[itemCount];
			VnaData<T>[] retVal = new VnaData<T>[itemCount];
			// Counts column pairs across all items; each item picks out its own pairs by prefix
			// below.
			int parameterCount = ((txtCovarHdr != null) ? txtCovarHdr.Length / 2 : 0);
			// für jedes Item ein neues VnaData erzeugen.
			for (int itemIdx = 0; itemIdx < itemCount; itemIdx++) {
				// die definierten Overheads müssen in der Datei richtig beschrieben sein.
				if (!txtDataHdr[9 * itemIdx + 2].ToUpper().StartsWith("NUMBER")) { throw new Exception("Unknown data format"); }
				if (!txtDataHdr[9 * itemIdx + 3].StartsWith((itemIdx + 1).ToString())) { throw new Exception("Unknown data format"); }
				if (!txtDataHdr[9 * itemIdx + 4].ToUpper().StartsWith("NAME")) { throw new Exception("Unknown data format"); }
				itemNames[itemIdx] = txtDataHdr[9 * itemIdx + 5];
				// Port Beschreibungen Lesen und Initialisieren
				if (!txtDataHdr[9 * itemIdx + 6].ToUpper().StartsWith("PORTS")) { throw new Exception("Unknown data format"); }
				// Block offset 7 holds the ports and offset 9 the impedance values. The Zr
				// column-name line at offset 8 is not checked.
				string[] psplit = txtDataHdr[9 * itemIdx + 7].Split(new char[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
				int portCount = psplit.Length;
				VnaPortDescription[] ports = new VnaPortDescription[portCount];
				for (int i = 0; i < portCount; i++) {
					ports[i] = new VnaPortDescription(psplit[i]);
				}
				// Die Referenzimpedanzen sind als Real- und Imaginärteil gegeben.
				string[] porteRef = txtDataHdr[9 * itemIdx + 9].Split(new char[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
				// Needs exactly one real and one imaginary value per port, so 2 ports need 4
				// fields.
				if (porteRef.Length != portCount * 2) { throw new Exception("Number of ports of reference impedance must agree"); }
				Complex<T>[] portsRef = new Complex<T>[portCount];
				for (int i = 0; i < portCount; i++) {
					T re = Convert.ToReal<T>(Double.Parse(porteRef[2 * i], CultureInfo.InvariantCulture));
					T im = Convert.ToReal<T>(Double.Parse(porteRef[2 * i + 1], CultureInfo.InvariantCulture));
					portsRef[i] = new Complex<T>(re, im);
				}
				// Daten Lesen und Initialisieren
				int pointCount = ((frqData != null) ? frqData.Length : 0);
				retVal[itemIdx] = new VnaData<T>();
				// Every item is given the same frequency array instance.
				retVal[itemIdx].Frequency = frqData;
				retVal[itemIdx].Ports = ports;
				retVal[itemIdx].PortZr = portsRef;
				List<VnaParameterData<T>> parData = new List<VnaParameterData<T>>();
				string hdrItemNr = (itemIdx + 1).ToString();
				for (int i = 0; i < parameterCount; i++) {
					// Both columns of the pair must carry this item's prefix, for example "1:" for
					// the first item. Since "11:" does not start with "1:", items 1 and 11 stay
					// apart.
					if (txtCovarHdr[2 * i].StartsWith(hdrItemNr + ":") && txtCovarHdr[2 * i + 1].StartsWith(hdrItemNr + ":")) {
						// Realteil Datei zu Messwert zuordnen
						bool hdrReOk = txtCovarHdr[2 * i].ToLower().EndsWith("re");
						// Imaginärteil
						bool hdrImOk = txtCovarHdr[2 * i + 1].ToLower().EndsWith("im");
						if (!hdrReOk) { throw new Exception("Real part of parameter " + txtCovarHdr[2 * i] + " not found"); }
						if (!hdrImOk) { throw new Exception("Imaginary part of parameter " + txtCovarHdr[2 * i + 1] + " not found"); }
						// Strips the "k:" prefix but keeps the "re" suffix, so FromString receives
						// the name with its suffix. The error message drops the last two
						// characters.
						string str = txtCovarHdr[2 * i].Substring(hdrItemNr.Length + 1);
						VnaParameter par = VnaParameter.FromString(str);
						if (par == null) {
							throw new Exception("Unknown parameter " + str.Substring(0, str.Length - 2));
						}
						Complex<T>[] data = new Complex<T>[pointCount];
						for (int j = 0; j < pointCount; j++) {
							// Column index 2i counts across all items, matching the writer's
							// layout.
							data[j] = new Complex<T>(txtData[j][2 * i], txtData[j][2 * i + 1]);
						}
						parData.Add(new VnaParameterData<T>(par, data));
					}
				}
				retVal[itemIdx].ParameterData = parData.ToArray();
			}
			return retVal;
		}
	}
	/// <summary>
	/// Text-Import- und Export-Methoden für VNA-Messungen. Das Textformat besteht aus einem
	/// Header mit den Ports und ihren Referenzimpedanzen sowie den Messdaten je Frequenzpunkt.
	/// Die Kovarianzdaten der Messungen werden ebenfalls im txt-File abgespeichert und geladen.
	/// </summary>
	public static class VnaDataCovarText {
		/// <summary>
		/// The public form uses the VDATCV description and passes true for the covariance-matrix
		/// flag.
		/// </summary>
		public static void Save<T>(Stream fs, VnaData<T> data) where T : IRealNumber<T>, new() {
			Save(fs, data, "VDATCV", true);
		}
		internal static void Save<T>(Stream fs, VnaData<T> data, string fileDescription, bool triangleCovarMatrix) where T : IRealNumber<T>, new() {
			const string dblFormat = "e10";
			const string splitter = "\t";
			// A single measurement has a 5-line header: description, "Ports", port list, Zr column
			// names, Zr values. It has no separator lines and no item blocks.
			string[] txtDataHdr = new string[5];
			txtDataHdr[0] = fileDescription;
			txtDataHdr[1] = "Ports";
			int portCnt = data.Ports.Length;
			string[] strPort = new string[portCnt];
			int frqCnt = data.Frequency.Length;
			int parCnt = data.ParameterData.Length;
			string[] strDataName = new string[2 * portCnt];
			string[] strDataPort = new string[2 * portCnt];
			for (int i = 0; i < portCnt; i++) {
				strPort[i] = data.Ports[i].ToString();
				strDataName[2 * i] = "Zr[" + strPort[i] + "]re";
				strDataName[2 * i + 1] = "Zr[" + strPort[i] + "]im";
				strDataPort[2 * i] = data.PortZr[i].real.Value.ToString(dblFormat, CultureInfo.InvariantCulture);
				strDataPort[2 * i + 1] = data.PortZr[i].imag.Value.ToString(dblFormat, CultureInfo.InvariantCulture);
			}
			txtDataHdr[2] = String.Join(splitter, strPort);
			txtDataHdr[3] = String.Join(splitter, strDataName);
			txtDataHdr[4] = String.Join(splitter, strDataPort);
			// Column names carry no item prefix, so "S21" becomes "S[21]re" and "S[21]im".
			string[] txtCovarHdr = new string[2 * parCnt];
			for (int i = 0; i < parCnt; i++) {
				string strName;
				if (data.ParameterData[i].Parameter.IsSParameter) {
					strName = data.ParameterData[i].Parameter.Name.Replace("S", "S[") + "]";
				} else {
					strName = data.ParameterData[i].Parameter.Name.Replace("_p", ",");
				}
				txtCovarHdr[2 * i] = strName + "re";
				txtCovarHdr[2 * i + 1] = strName + "im";
			}
			T[][] txtData = new T[frqCnt][];
			for (int i = 0; i < frqCnt; i++) {
				txtData[i] = new T[2 * parCnt];
				for (int j = 0; j < parCnt; j++) {
					txtData[i][2 * j] = data.ParameterData[j].Data[i].real;
					txtData[i][2 * j + 1] = data.ParameterData[j].Data[i].imag;
				}
			}
			FreqDataCovarText.Save<T>(fs, txtDataHdr, txtCovarHdr, data.Frequency, txtData, triangleCovarMatrix);
		}
		public static VnaData<T> Load<T>(Stream fs, string description) where T : IRealNumber<T>, new() {
			return Load<T>(fs, description, "VDATCV");
		}
		internal static VnaData<T> Load<T>(Stream fs, string uncDescription, string fileDescription) where T : IRealNumber<T>, new() {
			const char splitter = '\t';
			string[] txtDataHdr = null;
			string[] txtCovarHdr = null;
			double[] frqData = null;
			T[][] txtData = FreqDataCovarText.Load<T>(fs, uncDescription, fileDescription, out txtDataHdr, out txtCovarHdr, out frqData);
			// A null header, or one with fewer than 5 lines, is rejected.
			if (((txtDataHdr != null) ? txtDataHdr.Length : 0) < 5) { throw new Exception("Unknown data format"); }
			// Only the file's line is upper-cased before comparison, so the description must
			// itself be upper case to match.
			if (!txtDataHdr[0].ToUpper().StartsWith(fileDescription)) { throw new Exception("Unknown data format"); }
			if (!txtDataHdr[1].ToUpper().StartsWith("PORTS")) { throw new Exception("Unknown data format"); }
			string[] psplit = txtDataHdr[2].Split(new char[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
			int portCount = psplit.Length;
			VnaPortDescription[] ports = new VnaPortDescription[portCount];
			for (int i = 0; i < portCount; i++) {
				ports[i] = new VnaPortDescription(psplit[i]);
			}
			// Die Referenzimpedanzen sind als Real- und Imaginärteil gegeben.
			string[] porteRef = txtDataHdr[4].Split(new char[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
			// Needs exactly one real and one imaginary value per port.
			if (porteRef.Length != portCount * 2) { throw new Exception("Number of ports of reference impedance must agree"); }
			Complex<T>[] portsRef = new Complex<T>[portCount];
			for (int i = 0; i < portCount; i++) {
				T re = Convert.ToReal<T>(Double.Parse(porteRef[2 * i], CultureInfo.InvariantCulture));
				T im = Convert.ToReal<T>(Double.Parse(porteRef[2 * i + 1], CultureInfo.InvariantCulture));
				portsRef[i] = new Complex<T>(re, im);
			}
			// A null frequency array gives zero points, so every parameter's data array is empty.
			int pointCount = ((frqData != null) ? frqData.Length : 0);
			int parameterCount = ((txtCovarHdr != null) ? txtCovarHdr.Length / 2 : 0);
			VnaData<T> retVal = new VnaData<T>();
			retVal.Frequency = frqData;
			retVal.Ports = ports;
			retVal.PortZr = portsRef;
			retVal.ParameterData = new VnaParameterData<T>[parameterCount];
			for (int i = 0; i < parameterCount; i++) {
				// Realteil Datei zu Messwert zuordnen
				bool hdrReOk = txtCovarHdr[2 * i].ToLower().EndsWith("re");
				// Imaginärteil
				bool hdrImOk = txtCovarHdr[2 * i + 1].ToLower().EndsWith("im");
				if (!hdrReOk) { throw new Exception("Real part of parameter " + txtCovarHdr[2 * i] + " not found"); }
				if (!hdrImOk) { throw new Exception("Imaginary part of parameter " + txtCovarHdr[2 * i + 1] + " not found"); }
				// The full column name, suffix included, goes to FromString.
				VnaParameter par = VnaParameter.FromString(txtCovarHdr[2 * i]);
				if (par == null) {
					throw new Exception("Unknown parameter " + txtCovarHdr[2 * i].Substring(0, txtCovarHdr[2 * i].Length - 2));
				}
				Complex<T>[] data = new Complex<T>[pointCount];
				for (int j = 0; j < pointCount; j++) {
					data[j] = new Complex<T>(txtData[j][2 * i], txtData[j][2 * i + 1]);
				}
				retVal.ParameterData[i] = new VnaParameterData<T>(par, data);
			}
			return retVal;
		}
	}
	/// <summary>
	/// Stores data as gzip-compressed XML. Saving and loading wrap the given stream in the GZip
	/// helpers, and the XML helpers close the wrapped stream when done.
	/// </summary>
	public static class Xml {
		public static void SaveSParamData<T>(Stream fs, SParamData<T> data) where T : IRealNumber<T>, new() {
			XmlSerialize(GZip.CompressStream(fs), data);
		}

		public static SParamData<T> LoadSParamData<T>(Stream fs) where T : IRealNumber<T>, new() {
			// Files of the requested numeric type load directly; files stored as
			// SParamData<Number> are converted.
			return XmlDeserialize<SParamData<T>, SParamData<Number>>(GZip.DecompressStream(fs), Convert.ToSParamData<T>);
		}

		public static void SaveVnaData<T>(Stream fs, VnaData<T> data) where T : IRealNumber<T>, new() {
			XmlSerialize(GZip.CompressStream(fs), data);
		}

		public static VnaData<T> LoadVnaData<T>(Stream fs) where T : IRealNumber<T>, new() {
			return XmlDeserialize<VnaData<T>, VnaData<Number>>(GZip.DecompressStream(fs), Convert.ToVnaData<T>);
		}
		public static void XmlSerialize<T>(Stream fs, T a) {
			System.Xml.Serialization.XmlSerializer xs;
			// Uses the runtime type of the object, so the element names written follow the actual
			// class.
			xs = new System.Xml.Serialization.XmlSerializer(a.GetType());
			xs.Serialize(fs, a);
			fs.Close();
		}

		public static T XmlDeserialize<T>(Stream fs) {
			try {
				System.Xml.Serialization.XmlSerializer xs;
				xs = new System.Xml.Serialization.XmlSerializer(typeof(T));
				return (T)xs.Deserialize(fs);
			} finally {
				fs.Close();
			}
		}

		/// <summary>
		/// Converts a value of the fallback stored type into the requested type.
		/// </summary>
		public delegate T1 ConvertHandler<T1, T2>(T2 x);

		public static T1 XmlDeserialize<T1, T2>(Stream fs, ConvertHandler<T1, T2> c) {
			System.Xml.Serialization.XmlSerializer xs1;
			System.Xml.Serialization.XmlSerializer xs2;
			xs1 = new System.Xml.Serialization.XmlSerializer(typeof(T1));
			xs2 = new System.Xml.Serialization.XmlSerializer(typeof(T2));
			try {
				System.Xml.XmlTextReader xr = new System.Xml.XmlTextReader(fs);
				// Stops the reader from resolving external resources, such as DTDs, that the
				// document references.
				xr.XmlResolver = null;
				// CanDeserialize tests whether the current root element fits the type. The first
				// type that fits is read from the same reader; if neither fits, the file is
				// rejected.
				if (xs1.CanDeserialize(xr)) {
					return (T1)xs1.Deserialize(xr);
				} else if (xs2.CanDeserialize(xr)) {
					return c((T2)xs2.Deserialize(xr));
				} else {
					throw new Exception("Unknown data format");
				}
			} finally {
				fs.Close();
			}
		}
	}
	/// <summary>
	/// Lesen von Dateien aus Archiven vom Typ "ZIP".
	/// </summary>
	public static class Zip {
		public static string[] ListEmbeddedFileNames(string zipFileName) {
			List<string> retVal = new List<string>();
			using (FileStream fs = new FileStream(zipFileName, FileMode.Open, FileAccess.Read)) {
				using (ZipArchive zip = new ZipArchive(fs)) {
					foreach (ZipArchiveEntry item in zip.Entries) {
						// Entries with an empty Name are directory entries and are skipped. Only
						// the bare file name is returned, without its folder path.
						if (!String.IsNullOrEmpty(item.Name)) {
							retVal.Add(item.Name);
						}
					}
				}
			}
			return retVal.ToArray();
		}
		public static Stream GetEmbeddedFileStream(string zipFileName, string embeddedFileName) {
			Stream retVal = null;
			using (FileStream fs = new FileStream(zipFileName, FileMode.Open, FileAccess.Read)) {
				using (ZipArchive zip = new ZipArchive(fs)) {
					foreach (ZipArchiveEntry item in zip.Entries) {
						if (!String.IsNullOrEmpty(item.Name)) {
							if (item.Name == embeddedFileName) {
								// Copies the entry into memory so the returned stream stays
								// readable after the archive and file are closed. The first entry
								// whose bare name matches wins, and null is returned when none
								// does.
								retVal = new MemoryStream((int)item.Length);
								using (Stream fsItem = item.Open()) {
									fsItem.CopyTo(retVal);
									// Rewinds so the caller reads from the start.
									retVal.Position = 0;
									break;
								}
							}
						}
					}
				}
			}
			return retVal;
		}
		public static VnaData<T> LoadZipSubItem<T>(string filepath, string subitem) where T : IRealNumber<T>, new() {
			Stream fs = GetEmbeddedFileStream(filepath, subitem);
			// The entry name is passed to the generic loader together with the in-memory stream.
			return Generic.LoadVnaData<T>(subitem, fs);
		}
	}
	/// <summary>
	/// Offers the same list, open and load operations as Zip, but for files embedded in a PDF,
	/// using the PDF tool library.
	/// </summary>
	public static class PDF {
		public static string[] ListEmbeddedFileNames(string pdfFileName) {
			return Sellania.Pdf.PdfTools.ListEmbeddedFileNames(pdfFileName);
		}
		public static Stream GetEmbeddedFileStream(string pdfFileName, string embeddedFileName) {
			return Sellania.Pdf.PdfTools.GetEmbeddedFileStream(pdfFileName, embeddedFileName);
		}
		public static VnaData<T> LoadPdfSubItem<T>(string filepath, string subitem) where T : IRealNumber<T>, new() {
			Stream fs = GetEmbeddedFileStream(filepath, subitem);
			return Generic.LoadVnaData<T>(subitem, fs);
		}
	}
}
