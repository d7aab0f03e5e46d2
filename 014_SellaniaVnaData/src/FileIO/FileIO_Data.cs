/*
 * Reads and writes VNA measurement data as text in three layouts: CITI files with optional
 * uncertainty blocks, tab-delimited tables of values with covariance matrix entries, and plain
 * frequency lists. CITI.Save writes S-parameter real and imaginary parts, plus a U block of
 * doubled standard uncertainties when any value carries uncertainty. CITI.Load first collects
 * header descriptions and numeric blocks into two lists matched by index, then builds parameters,
 * ports and reference impedances, halving U blocks back into standard uncertainties. The methods
 * that read or write a stream close it when done, so a caller cannot reuse the stream afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Globalization;
using Sellania.UncLib.Core.Interface;
using System.Collections.Generic;
using Sellania.UncLib.Core.Unc;
using Al=Sellania.UncLib.Core;
using System.Reflection;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;
using Sellania.Vna.Data;

namespace Sellania.Vna.Data.FileIO
{
	/// <summary>
	/// CITI text format: headers name each variable and data set, and each set's numbers sit
	/// between BEGIN and END in the same order as the headers.
	/// </summary>
	public static class CITI
	{
		/// <summary>
		/// Writes one frequency VAR block, then one block per parameter in ParameterData order;
		/// S-parameters with uncertainty get a second block right after their value block.
		/// </summary>
		public static void Save<T>(Stream fs, VnaData<T> data)
			where T : IRealNumber<T>, new()
		{
			if (!VnaPortDescription.AreAllPortsSingleEnded(data.Ports)) {
				// A file-backed stream is closed and its file deleted before throwing, so no
				// half-written file is left behind; other stream types are only closed.
				string filename = null;
				if (fs is FileStream)
					filename = (fs as FileStream).Name;
				fs.Close();
				if (filename != null)
					File.Delete(filename);
				throw new Exception("CITI file format doesn't support mixed-mode S-parameters.");
			}

			string newline = "\r\n";
			string results_format = "e10";
			StreamWriter sw = new StreamWriter(fs);
			sw.NewLine = newline;
			int freqnum = data.Frequency.Length;
            bool all_values_const = true;
            double cov_factor = 2;
            // compute uncertainities if S-params have non-zero uncertainties
            foreach (VnaParameterData<T> pd in data.ParameterData) {
                Complex<T>[] d = pd.Data;
			    for (int i = 0; i < freqnum; i++) {
			        // The scan stops at the first real or imaginary part that is not IsConst; only
			        // if every value of every parameter is const are the U headers and blocks left
			        // out.
			        all_values_const = all_values_const && d[i].real.IsConst && d[i].imag.IsConst;
				    if (!all_values_const) break;
			    }
			    if (!all_values_const) break;
			}
			bool compute_uncertainties = !all_values_const;

			sw.WriteLine("CITIFILE A.01.01");
			sw.WriteLine("NAME DATA");
			sw.WriteLine("VAR FREQ MAG " + freqnum.ToString());
			foreach (VnaParameterData<T> pd in data.ParameterData) {
				VnaParameter p = pd.Parameter;
				if(p.IsSParameter) {
					// For example NumPort 2 and DenPort 1 give "DATA S[2,1] RI"; a matching "DATA
					// U[2,1] RI" header follows only when uncertainties are written.
					sw.WriteLine("DATA S[" + p.NumPort.ToString() + "," + p.DenPort.ToString() + "] RI");
                    if (compute_uncertainties)
                        sw.WriteLine("DATA U[" + p.NumPort.ToString() + "," + p.DenPort.ToString() + "] RI");
				} else {
					// Non-S parameters are named by their own name upper-cased with "_p" turned
					// into a comma, and never get an uncertainty block.
					sw.WriteLine("DATA " + p.Name.Replace("_p", ",").ToUpper() + " RI");
				}
			}
			sw.WriteLine("VAR_LIST_BEGIN");
			for (int i = 0; i < freqnum; i++)
				sw.WriteLine(data.Frequency[i].ToString(results_format,CultureInfo.InvariantCulture));
			sw.WriteLine("VAR_LIST_END");
			foreach (VnaParameterData<T> pd in data.ParameterData) {
				VnaParameter p = pd.Parameter;
				Complex<T>[] d = pd.Data;
				// Blocks must come in the same order as the DATA headers above, because Load pairs
				// them by position.
				sw.WriteLine("BEGIN");
				for (int i = 0; i < freqnum; i++)
					sw.WriteLine(d[i].real.Value.ToString(results_format,CultureInfo.InvariantCulture) + "," + d[i].imag.Value.ToString(results_format,CultureInfo.InvariantCulture));
				sw.WriteLine("END");
				// The U block holds twice the standard uncertainty (cov_factor 2), so a standard
				// uncertainty of 0.001 is written as 2.0000000000e-003; Load divides by the same
				// 2.
				if (compute_uncertainties && p.IsSParameter) {
					sw.WriteLine("BEGIN");
					for (int i = 0; i < freqnum; i++)
						sw.WriteLine((d[i].real.StdUnc * cov_factor).ToString(results_format,CultureInfo.InvariantCulture) + "," + (d[i].imag.StdUnc * cov_factor).ToString(results_format,CultureInfo.InvariantCulture));
					sw.WriteLine("END");
				}
			}
			sw.Close();
			fs.Close();
		}

		/// <summary>
		/// Works in two passes: the first pass turns lines into a list of descriptions (from DATA
		/// and VAR) and a list of number blocks (from BEGIN/END pairs); the second pass pairs
		/// description j with block j.
		/// </summary>
		public static VnaData<T> Load<T>(Stream fs)
			where T : IRealNumber<T>, new()
		{
			Guid id = GuidTools.CreateFromStream(fs);
			// try to read the citi    
			List<string> data_description = new List<string>();  //Data file headers (Time, Freq, S_1_1 ...
			List<double[]> freq_data = new List<double[]>();  //Numerical data frome file
			bool inside_dataformat = false;  //Flag, true when reading data
			List<double> data_list = null;
            Regex re = new Regex ("^[_#A-Za-z]+");

			StreamReader sr = new StreamReader(fs);
			string line;
			while ((line = sr.ReadLine()) != null) {
                // remove invalid characters
                line = Regex.Replace(line, "[^\\u0020-\\u007F]", "");
                // A line starting with letters, '_' or '#' is a keyword line; anything else counts
                // as numbers, and only inside a BEGIN/END block.
                Match m = re.Match(line);
				 if (m.Success) {	
					string datatype = m.Value.ToUpper();
					string name = "";
					// The description is the rest of the line after the keyword and one separator,
					// so "DATA S[1,1] RI" gives "S[1,1] RI".
					if (line.Length >m.Length)
						name = line.Substring(m.Length + 1);
					switch (datatype) {
							case "CITIFILE": //Ignore
								break;
							case "NAME"://Ignore
								break;
							case "DATA":
							case "VAR":
								data_description.Add(name); //Read  
								break;
							case "BEGIN":
							case "SEG_LIST_BEGIN":
							case "VAR_LIST_BEGIN":
								inside_dataformat = true;
								data_list = new List<double>();
								break;
							case "END":
							case "SEG_LIST_END":
							case "VAR_LIST_END":		//finished with reading ?
								// Each closing keyword adds exactly one block, so block j only
								// lines up with description j when every DATA and VAR has exactly
								// one block, in header order.
								freq_data.Add(data_list.ToArray());
								inside_dataformat = false;
								data_list = null;
								break;
							// SEG expands start, stop and count into evenly spaced points; "SEG
							// 1e9 3e9 3" gives step 1e9 and the points 1e9, 2e9, 3e9.
							case "SEG": {
									string[] segs = line.Split(' ');
									double start = double.Parse(segs[1], CultureInfo.InvariantCulture);
									double stop = double.Parse(segs[2], CultureInfo.InvariantCulture);
									int num = int.Parse(segs[3]);
									double step = (stop - start) / (num - 1);
									for (int k = 0; k < num; k++)
										data_list.Add(start + step * k);


								}
								break;
						}
				} else if (line.Length > 0 && inside_dataformat) {
					// Every comma-separated field becomes its own number, so an RI line "0.1,-0.2"
					// adds two entries and a block of N points holds 2N values.
					foreach (string dataElem in line.Split(',')) {  //data vector elements separated by comma with the citi format
						data_list.Add(double.Parse(dataElem, CultureInfo.InvariantCulture)); //comma in the numbers

					}
				}
			}
			sr.Close();
			fs.Close();
			if (inside_dataformat)
				throw new Exception("Unknown CITI file structure");
			double[] frequency = new double[0];
			List<VnaPortDescription> ports = new List<VnaPortDescription>();
			List<VnaParameterData<T>> parameterData = new List<VnaParameterData<T>>();
			for (int j = 0; j < data_description.Count; j++) {
				// A VAR line such as "FREQ MAG 201" has a description containing FREQ; if several
				// are present, the last one read sets the frequency.
				string datatype = data_description[j].ToUpper();
				// Only descriptions starting with 1, A to P, R or S, and carrying a known format
				// suffix, are read as parameter values.
				Regex re2 = new Regex("^[1A-PRS]");
				//Convert file data to internal data file
				if (datatype.Contains("FREQ")) { // frequency information in file
					frequency = freq_data[j];
					
				} else if (re2.Match(datatype).Success
				           && (datatype.Contains("RI") || datatype.Contains("MP") || datatype.EndsWith("MA") || datatype.EndsWith("MAGANGLE")  || datatype.EndsWith("DBANGLE"))) {
				    VnaParameter param = VnaParameter.FromString(datatype);
					if (param == null)
					    throw new Exception("Unknown data format: " + datatype);
				    // Ports are collected from numerator and denominator (when their receiver
				    // index is non-zero) and from the source, with no duplicates; they are sorted
				    // at the end.
				    if ((param.NumRcv != 0) && !ports.Contains(param.NumPort))  ports.Add(param.NumPort);
				    if ((param.DenRcv != 0) && !ports.Contains(param.DenPort))  ports.Add(param.DenPort);
				    if (!ports.Contains(param.SrcPort)) ports.Add(param.SrcPort);

					// S-parameters in file
					int num = freq_data[j].Length / 2;
					Complex<T>[] param_data = new Complex<T>[num];
					// RI blocks hold real and imaginary pairs, so point i uses values 2i and 2i+1.
					if (datatype.Contains("RI")) {
						for (int i = 0; i < num; i++) {
                            param_data[i] = default(Complex<T>);
							param_data[i].InitDblReIm(freq_data[j][2 * i], freq_data[j][2 * i + 1]);
						}
					} else {
						Complex<T> zero = default(Complex<T>);
						Complex<T> j_ = zero.J;
						// Magnitude and angle in degrees give mag·exp(j·angle·π/180); for example
						// 0.5 and 90 give about 0.5j.
						if (datatype.Contains("MP") || datatype.EndsWith("MA") || datatype.EndsWith("MAGANGLE")) {
							for (int i = 0; i < num; i++) {
								param_data[i] = (Complex<T>)freq_data[j][2 * i] * Al.Math.Exp(
									j_ * (Complex<T>)freq_data[j][2 * i + 1] / (Complex<T>)180.0 * (Complex<T>)System.Math.PI
								);
							}
						} else if (datatype.EndsWith("DBANGLE")) {
							for (int i = 0; i < num; i++) {
								// dB magnitude becomes linear as 10^(dB/20), so -6.0206 dB gives
								// about 0.5 before the angle is applied the same way.
								double mag = System.Math.Pow(10.0, freq_data[j][2 * i] / 20.0);
								param_data[i] = (Complex<T>)mag * Al.Math.Exp(
									j_ * (Complex<T>)freq_data[j][2 * i + 1] / (Complex<T>)180.0 * (Complex<T>)System.Math.PI
								);
							}
						}

					}
					parameterData.Add(new VnaParameterData<T>(param,param_data));
				} else if (datatype.StartsWith("U") 
				           && (datatype.Contains("RI") || datatype.EndsWith("MAG") || datatype.Contains("MP") || datatype.EndsWith("MA") || datatype.EndsWith("MAGANGLE"))) {
						// U blocks hold uncertainties at coverage factor 2, the same factor Save
						// uses, so each value is halved to get a standard uncertainty.
						int unc_coverage_factor = 2;
				    // The U header is mapped to the matching S-parameter name, which must already
				    // be in parameterData, so its DATA header has to come earlier in the file.
				    VnaParameter param = VnaParameter.FromString(datatype.Replace('U','S'));
					if (param == null)
					    throw new Exception("Unknown uncertainty format: " + datatype);
				    if ((param.NumRcv != 0) && !ports.Contains(param.NumPort))  ports.Add(param.NumPort);
				    if ((param.DenRcv != 0) && !ports.Contains(param.DenPort))  ports.Add(param.DenPort);
				    if (!ports.Contains(param.SrcPort)) ports.Add(param.SrcPort);


				    int param_index = parameterData.FindIndex(delegate(VnaParameterData<T> pd) { return pd.Parameter.Name == param.Name; });
				    if (param_index < 0) 
					    throw new Exception("Unknown uncertainty format");
				    // Uncertainties in file
				    InputId id_reim = UncIdDefs.ComputeId(id, UncIdDefs.AgilentUncCITIFileRI, 0, 0, param.NumPort.ToByte(), param.DenPort.ToByte(), 0);
				    InputId id_polar = UncIdDefs.ComputeId(id, UncIdDefs.AgilentUncCITIFileMP, 0, 0, param.NumPort.ToByte(), param.DenPort.ToByte(), 0);

					if (datatype.Contains("RI")) {
						int num = freq_data[j].Length / 2;
						for (int i = 0; i < num; i++) {

							// Zero-mean uncertainty terms are added to real and imaginary parts,
							// so the loaded values keep their means and only gain uncertainty.
							T unc_r = UncHelper.CreateUncObject<T>(0, freq_data[j][2 * i] / unc_coverage_factor, id_reim++);
							T unc_j = UncHelper.CreateUncObject<T>(0, freq_data[j][2 * i + 1] / unc_coverage_factor, id_reim++);
						    parameterData[param_index].Data[i] += new Complex<T>(unc_r, unc_j);
						}
					} else if (datatype.EndsWith("MAG")) {
						int num = freq_data[j].Length;
						for (int i = 0; i < num; i++) {
							// A MAG block has one value per point, and it is used as the
							// uncertainty of both the real and the imaginary part.
							T unc_r = UncHelper.CreateUncObject<T>(0, freq_data[j][i] / unc_coverage_factor, id_reim++);
							T unc_j = UncHelper.CreateUncObject<T>(0, freq_data[j][i] / unc_coverage_factor, id_reim++);
							parameterData[param_index].Data[i] += new Complex<T>(unc_r, unc_j);
						}
					} else if (datatype.Contains("MP") || datatype.EndsWith("MA") || datatype.EndsWith("MAGANGLE")) {
						int num = freq_data[j].Length / 2;
						for (int i = 0; i < num; i++) {
							// Polar uncertainties become a factor with mean 1+0j; the magnitude
							// part is relative (for example 0.01 / 2 / |S| 0.5 = 0.01) and the
							// angle part is converted from degrees to radians, so multiplying
							// applies both to first order.
							T unc_m = UncHelper.CreateUncObject<T>(1, freq_data[j][2 * i] / unc_coverage_factor / parameterData[param_index].Data[i].Abs().Value,  id_polar++);
							T unc_a = UncHelper.CreateUncObject<T>(0, freq_data[j][2 * i + 1] / unc_coverage_factor * System.Math.PI / 180, id_polar++);
							parameterData[param_index].Data[i] *= new Complex<T>(unc_m,unc_a);
						}
					}
				}
			}
			ports.Sort();

			VnaPortDescription[] portArray = ports.ToArray();
			int portnum = portArray.Length;
			VnaData<T> data = new VnaData<T>();
			data.Frequency = frequency;
			data.Ports = portArray;
			data.PortZr = new Complex<T>[portnum];
			for (int i = 0; i < portnum; i++) 
                switch(data.Ports[i].Mode) {
                    // Ports of mode s, or any mode not listed, get 50 as reference impedance, d
                    // gets 100, c gets 25.
                    case VnaPortMode.s:
                    default:
                        data.PortZr[i] = (Complex<T>)50.0; break;
                    case VnaPortMode.d:
                        data.PortZr[i] = (Complex<T>)100.0; break;
                    case VnaPortMode.c:
                        data.PortZr[i] = (Complex<T>)25.0; break;
                }
            data.ParameterData = parameterData.ToArray();
            return data;
		}

        /// <summary>
        /// Joins a value file and an uncertainty file into one in-memory CITI text and parses it
        /// with the one-stream Load.
        /// </summary>
        public static VnaData<T> Load<T>(Stream fs_dat, Stream fs_unc)
            where T : IRealNumber<T>, new()
        {
            // merge files and load
            MemoryStream merge_fs = new MemoryStream();
            StreamWriter merge_sw = new StreamWriter(merge_fs);

            StreamReader sr_dat = new StreamReader(fs_dat);
            string line_dat;
            while ((line_dat=sr_dat.ReadLine()) != null) {
                merge_sw.WriteLine(line_dat);
            }
            sr_dat.Close(); fs_dat.Close();
            StreamReader sr_unc = new StreamReader(fs_unc);
            string line_unc;
            while ((line_unc=sr_unc.ReadLine()) != null) {
                // Renaming "DATA S" headers to "DATA U" in the second file makes its blocks load
                // as uncertainties for the S-parameters of the first file, which come earlier.
                if(line_unc.StartsWith("DATA S")) {
                    line_unc = line_unc.Replace("DATA S","DATA U");
                }
                merge_sw.WriteLine(line_unc);
            }
            sr_unc.Close(); fs_unc.Close();

            merge_sw.Flush();
            // The merged stream is rewound first; otherwise Load would start at the end and read
            // nothing.
            merge_fs.Position = 0;
            return Load<T>(merge_fs);
        }
	}

    // In this file format, each line comprises an x value (e.g. frequency or power)
    // followed by data and covariance matrix values in a tab-delimited manner.
	public static partial class DataCovarText
	{
        /// <summary>
        /// Writes '%' comment lines (program signatures, UTC timestamp), then the caller's header
        /// lines, a column header row, and one tab-separated row per x value.
        /// </summary>
        public static void Save<T>(Stream fs, string[] headerLines, string xDescription, string[] dataDescription,
        					double[] x, T[][] data, bool triangleCovarMatrix)
        	where T : IRealNumber<T>, new()
        {
            string newline = "\r\n";
            string results_format = "e10";
            string datatab = "\t";
            StreamWriter sw = new StreamWriter(fs);
            sw.NewLine = newline;

            // signature comment
            Assembly entry;
            entry = Assembly.GetEntryAssembly();
            if (entry!=null) {
                // The entry assembly can be null (for example when called from unmanaged code), so
                // its signature line is written only if one exists.
                string main_prog_signature = "% " + entry.GetName().Name + ", " + entry.GetName().Version.ToString();
                sw.WriteLine(main_prog_signature);
            }
            Assembly vna;
            vna = Assembly.GetExecutingAssembly();
            string vna_signature = "% " + vna.GetName().Name + ", " + vna.GetName().Version.ToString();
            sw.WriteLine(vna_signature);

            // time stamp
            string timestamp_line = "% Created: UTC " 
            + DateTime.Now.ToUniversalTime().ToString("yyyy.MM.dd HH:mm:ss");
            sw.WriteLine(timestamp_line);

            // write custom header lines as comments
            int numHeaderLines = (headerLines!=null ? headerLines.Length : 0);
            for (int i=0; i<numHeaderLines; i++)
                sw.WriteLine(headerLines[i]);

            // size and description of data table
            int numData = (data!=null ? data.Length : 0), numDataCol = (dataDescription!=null ? dataDescription.Length : 0);
            int numCovMatCol = triangleCovarMatrix ? (numDataCol*numDataCol + numDataCol)/2 : numDataCol*numDataCol;  // lower/upper triangle or all covariance columns
            int numCol = 1 + numDataCol + numCovMatCol;
			string[] tableDescriptions = new string[numCol];
			int iCol = 0;
            tableDescriptions[iCol++] = xDescription;
            for (int j = 0; j < numDataCol; j++)
                tableDescriptions[iCol++] = dataDescription[j];
            for (int j = 0; j < numDataCol; j++) {
                // With triangleCovarMatrix, k starts at j, so only the lower triangle is written:
                // n=3 gives (9+3)/2 = 6 columns CV[1,1], CV[2,1], CV[3,1], CV[2,2], CV[3,2],
                // CV[3,3].
                for (int k = triangleCovarMatrix ? j : 0; k < numDataCol; k++)
                    tableDescriptions[iCol++] = "CV[" + (k+1).ToString() + "," + (j+1).ToString() + "]";
            }
            sw.WriteLine(string.Join(datatab, tableDescriptions)); 
            
            // data
            for (int i = 0; i < numData; i++) {
				string[] tableData = new string[numCol];
				int iCol2 = 0;
				// x must have at least data.Length entries and each data row at least
				// dataDescription.Length values, or indexing fails.
				tableData[iCol2++] = x[i].ToString(results_format,CultureInfo.InvariantCulture);
	            for (int j = 0; j < numDataCol; j++) {
					tableData[iCol2++] = data[i][j].Value.ToString(results_format,CultureInfo.InvariantCulture);
				}
				
				// covariance matrix
				var covmat = UncHelper.ComputeCovariance(data[i]);
				for (int j = 0; j < numDataCol; j++) {
				    for (int k = triangleCovarMatrix ? j : 0; k < numDataCol; k++)
	                    tableData[iCol2++] = covmat[k][j].Value.ToString(results_format,CultureInfo.InvariantCulture);
	            }
				sw.WriteLine(string.Join(datatab, tableData)); 
			}
			
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Returns the non-comment lines from the format line up to, but not including, the column
        /// header line that starts with xDescription.
        /// </summary>
        public static string[] LoadHeaderLines(Stream fs, string fileDescription, string xDescription) {
            StreamReader sr = new StreamReader(fs);
            string newline = "\r\n";

            string meta_information = "";                   //Meta information in file (begining with "%")

            bool header_read = true;                //Header/Data reading flag
            bool check_format = true;               //File format check flag

            List<string> headerLines = new List<string>();

            string line;
            while ((line = sr.ReadLine()) != null) {
                if (line.StartsWith("%")) {           //Meta-Information ("%" at line start)
                    // Every line starting with '%' is skipped as meta information and is never
                    // added to the returned header lines.
                    string[] comment = line.Split('%');

                    //Restore former line structure and save meta information
                    meta_information = meta_information + comment[0] + newline;
                } else if (!string.IsNullOrEmpty(line.Trim())) {       //Ignore emptylines
                    if (!header_read) {
                        break; //Header is finished, so stop reading here
                    } else {
                        if (check_format) {
                            // The first non-empty, non-comment line must start with
                            // fileDescription (case-insensitive), or the stream is closed and an
                            // exception is thrown.
                            if (!line.ToUpper().StartsWith(fileDescription.ToUpper())) { //Thrown:This is not the correct data format for this application
                                sr.Close();
                                fs.Close();
                                throw new Exception("Unknown data format");
                            } else {
                                check_format = false;
                            }
                        }

                        // The format line itself is also returned, unless it already starts with
                        // xDescription.
                        if (!line.ToUpper().StartsWith(xDescription.ToUpper())) { //First field contains xDescription
                            headerLines.Add(line); //Read/ignore (is comment)
                        } else {
                            // After the column header, the next non-empty data line stops reading,
                            // so data rows are not scanned.
                            header_read = false;
                        }
                    }
                }
            }
            sr.Close();
            fs.Close();
            return headerLines.ToArray();
        }
	}

    // Data and covariance text file with the frequency as x value.
	public static class FreqDataCovarText
	{
        /// <summary>
        /// Same table layout as DataCovarText, with "Freq" as the header of the x column.
        /// </summary>
        public static void Save<T>(Stream fs, string[] headerLines, string[] dataDescription,
        					double[] freq, T[][] data, bool triangleCovarMatrix)
        	where T : IRealNumber<T>, new()
        {
            DataCovarText.Save<T>(fs, headerLines, freqDescription, dataDescription, freq, data, triangleCovarMatrix);
        }

        /// <summary>
        /// Passes both the short and the long frequency header names, so the loader is given both
        /// spellings of the x column.
        /// </summary>
        public static T[][] Load<T>(Stream fs, string uncDescription, string fileDescription,
        				out string[] headerLines, out string[] dataDescription, out double[] freq)
        	where T : IRealNumber<T>, new()
        {
            return DataCovarText.Load<T>(fs, uncDescription, fileDescription, freqDescription, freqDescriptionLong,
                                         out headerLines, out dataDescription, out freq);
        }

        public static string[] LoadHeaderLines(Stream fs, string fileDescription) {
            return DataCovarText.LoadHeaderLines(fs, fileDescription, freqDescription);
        }

        private static string freqDescription = "Freq";
        private static string freqDescriptionLong = "Frequency";
	}

    // In this file format, each line contains one x value (e.g. frequency or power).
	public static class FreqList
	{
    	/// <summary>
    	/// Writes only the frequency points of the data, one per line.
    	/// </summary>
    	public static void Save<T>(Stream fs, SParamData<T> data)
           	where T : IRealNumber<T>, new()
        {
            Save(fs, data.Frequency);
        }

    	public static void Save<T>(Stream fs, VnaData<T> data)
           	where T : IRealNumber<T>, new()
        {
            Save(fs, data.Frequency);
        }

        /// <summary>
        /// One value per line in e10 format with the invariant culture.
        /// </summary>
        public static void Save(Stream fs, double[] data) {
            string newline = "\r\n";
            string results_format = "e10";
            StreamWriter sw = new StreamWriter(fs);
            sw.NewLine = newline;
            foreach (double d in data)
                sw.WriteLine(d.ToString(results_format, CultureInfo.InvariantCulture));
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Splits the whole text on spaces, tabs, line breaks, commas and semicolons, keeps every
        /// token that parses as a number, and returns the values sorted ascending with an empty
        /// parameter array.
        /// </summary>
        public static SParamData<T> Load<T>(Stream fs)
        	where T : IRealNumber<T>, new()
        {
            StreamReader sr = new StreamReader(fs);
            string contents = sr.ReadToEnd();
            sr.Close();
            fs.Close();

            string[] tokens = contents.Split(new char[]{' ', '\t', '\r', '\n', ',', ';'}, StringSplitOptions.RemoveEmptyEntries);
            int numTokens = tokens.Length;
            List<double> xList = new List<double>(numTokens);
            for (int i=0; i<numTokens; i++) {
                // Tokens that do not parse are skipped, so headers or stray words do not stop the
                // load.
                double value = double.NaN;
                if (double.TryParse(tokens[i], System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    xList.Add(value);
            }
            xList.Sort();
            return new SParamData<T>(xList.ToArray(), new Complex<T>[0]);
        }
	}
}
