using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;

namespace Sellania.Vna.Data.FileIO
{
	public static partial class DataCovarText
	{
		/// <summary>
		/// Reads a file written by Save. Lines starting with % are comments; the first other line
		/// must start with fileDescription; the header lines run up to the column title line,
		/// which starts with xDescription (or xDescriptionLong). Every data row holds x, the n
		/// values and their covariance matrix (lower triangle or full, told by the column count).
		/// The values are rebuilt with that covariance: with C = V D V^T, value i depends on n
		/// standard inputs with the contributions V[i][k] sqrt(D[k]); their ids are made from
		/// the file's content (as CITI.Load does), the row and k, so loading the same file again
		/// gives the same inputs and two different files share none.
		/// </summary>
		/// <returns>values [row][column]</returns>
		public static T[][] Load<T>(Stream fs, string uncDescription, string fileDescription, string xDescription, string xDescriptionLong,
			out string[] headerLines, out string[] dataDescription, out double[] x)
			where T : IRealNumber<T>, new()
		{
			Guid guid = GuidTools.CreateFromStream(fs);
			StreamReader sr = new StreamReader(fs);
			List<string> header = new List<string>();
			string[] titles = null;
			List<double[]> rows = new List<double[]>();
			string line;
			while ((line = sr.ReadLine()) != null) {
				if (line.StartsWith("%") || string.IsNullOrEmpty(line.Trim())) { continue; }
				if (titles == null) {
					if (header.Count == 0 && !line.ToUpper().StartsWith(fileDescription.ToUpper())) {
						sr.Close();
						fs.Close();
						throw new Exception("Unknown data format");
					}
					if (line.ToUpper().StartsWith(xDescription.ToUpper()) || line.ToUpper().StartsWith(xDescriptionLong.ToUpper())) {
						titles = line.Split('\t');
					} else {
						header.Add(line);
					}
				} else {
					string[] cells = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
					double[] row = new double[cells.Length];
					for (int i = 0; i < cells.Length; i++) {
						row[i] = double.Parse(cells[i], CultureInfo.InvariantCulture);
					}
					rows.Add(row);
				}
			}
			sr.Close();
			fs.Close();
			if (titles == null) { throw new Exception("Unknown data format"); }

			// Columns: x, n values, then n(n+1)/2 (triangle) or n*n covariance columns.
			int n = 0;
			while (n + 1 < titles.Length && !titles[n + 1].StartsWith("CV[")) { n++; }
			int ncov = titles.Length - 1 - n;
			bool triangle = ncov == n * (n + 1) / 2;
			if (!triangle && ncov != n * n) { throw new Exception("Unknown data format"); }
			headerLines = header.ToArray();
			dataDescription = new string[n];
			System.Array.Copy(titles, 1, dataDescription, 0, n);

			int nrows = rows.Count;
			x = new double[nrows];
			T[][] data = new T[nrows][];
			for (int r = 0; r < nrows; r++) {
				double[] row = rows[r];
				if (row.Length != titles.Length) { throw new Exception("Unknown data format"); }
				x[r] = row[0];
				Number[][] cov = new Number[n][];
				for (int i = 0; i < n; i++) { cov[i] = new Number[n]; }
				int c = 1 + n;
				for (int j = 0; j < n; j++) {
					for (int k = triangle ? j : 0; k < n; k++) {
						cov[k][j] = row[c];
						cov[j][k] = row[c];
						c++;
					}
				}
				Number[][] eig = n > 0 ? UncHelper.ComputeJacobiEig(cov) : new Number[1][];
				T[] inputs = new T[n];
				for (int k = 0; k < n; k++) {
					inputs[k] = UncHelper.CreateUncObject<T>(0, 1, UncIdDefs.ComputeId(guid, UncIdDefs.Unknown, 0, (uint)r, (uint)k));
				}
				data[r] = new T[n];
				for (int i = 0; i < n; i++) {
					T v = Convert.ToReal<T>(row[1 + i]);
					for (int k = 0; k < n; k++) {
						double l = eig[k + 1][i].Value * Math.Sqrt(Math.Max(eig[0][k].Value, 0));
						if (l != 0) { v = v.Add(inputs[k].Multiply(Convert.ToReal<T>(l))); }
					}
					data[r][i] = v;
				}
			}
			return data;
		}
	}
}
