/*
 * Routes VNA and S-parameter data files to format-specific readers and writers chosen by file
 * extension, and wraps them in Windows Forms open and save dialogs. Loading goes through LoadData,
 * which tests the extension against patterns in a fixed order and opens a read stream if the
 * caller gave none. It returns an untyped object, and the typed wrappers convert that object to
 * SParamData or VnaData. Saving goes through SaveVnaDataDialog, where the filter index picked in
 * the dialog, not the typed extension, selects the writer; the S-parameter overloads convert to
 * VnaData first. Collection files are listed and loaded by item name through a second extension
 * dispatch, and the GZip helpers detect compressed input by a trial read.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sellania.Vna;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core;

namespace Sellania.Vna.Data.FileIO
{

	/// <summary>
	/// Contains generic methods for loading and saving VNA datafiles
	/// </summary>
	public static class Generic
	{
		/// <summary>
		/// Lists the one- and two-port Touchstone extensions and also a wildcard for any port
		/// count; it is used twice in the filter below, once in the label and once in the pattern.
		/// </summary>
		private const string snp = "*.s1p;*.s2p;*.s*p";
		/// <summary>
		/// Holds five label/pattern pairs (binary, Xml, covariance text, Touchstone, Touchstone
		/// 2.0); together with the four VNA pairs, one frequency pair and one all-files pair it
		/// yields the eleven open-dialog entries.
		/// </summary>
		public const string SPARAMDATA_FILTER = @"S-Parameter Data Binary files (*.sdatb)|*.sdatb|S-Parameter Data Xml files (*.sdatx)|*.sdatx|S-Parameter Data Covariance Text files (*.sdatcv)|*.sdatcv|S-Parameter Data Touchstone files (" + snp + @")|" + snp + "|S-Parameter Data Touchstone V2.0 files (*.ts)|*.ts";
		public const string VNADATA_FILTER = @"VNA Data Binary files (*.vdatb)|*.vdatb|VNA Data Xml files (*.vdatx)|*.vdatx|VNA Data Covariance Text files (*.vdatcv)|*.vdatcv|VNA Data CITI files (*.cti;*.citi)|*.cti;*.citi";
		public const string FREQ_FILTER = @"Frequency List files (*.fl)|*.fl";
		public const string ALL_FILTER = @"All files (*.*)|*.*";


		/// <summary>
		/// Loads either binary or Xml file as SParamData
		/// </summary>
		public static SParamData<T> LoadSParamData<T>(string f) where T : IRealNumber<T>, new()
		{
			// Passes a null stream so LoadData opens the file itself; whichever data type the
			// matched reader returns is handed to the converter.
			return Convert.Object2SParamData<T>(LoadData<T>(f, null));
		}

		/// <summary>
		/// Loads data file as SParamData, with option of switch term 1 and term 2
		/// </summary>
		public static SParamData<T> LoadSParamData<T>(string f, bool switchTerms) where T : IRealNumber<T>, new()
		{
			// The extension test is case-insensitive through ToLower, and only .vdatb takes the
			// switch-term path; for example "m.VDATB" with true is converted by
			// SwitchTerms2SParamData, while "m.vdatx" with true loads normally and the flag has no
			// effect.
			if (switchTerms && f.ToLower().EndsWith(".vdatb"))
				return Convert.SwitchTerms2SParamData(LoadVnaData<T>(f));
			else
				return LoadSParamData<T>(f);
		}

		/// <summary>
		/// Loads either binary or Xml file as VnadData
		/// </summary>
		public static VnaData<T> LoadVnaData<T>(string f) where T : IRealNumber<T>, new()
		{
			return LoadVnaData<T>(f, null);
		}

		/// <summary>
		/// Lets a caller supply an already open stream; the name f is still needed because its
		/// extension picks the format.
		/// </summary>
		internal static VnaData<T> LoadVnaData<T>(string f, Stream fs) where T : IRealNumber<T>, new()
		{
			return Convert.Object2VnaData<T>(LoadData<T>(f, fs));
		}

		public static object LoadData<T>(string f) where T : IRealNumber<T>, new()
		{
			return LoadData<T>(f, null);
		}

		/// <summary>
		/// Each pattern begins with the dot and has no end anchor, so it acts as a case-insensitive
		/// prefix test on the extension. The first matching branch wins: ".SDATB" and ".sdatb" take
		/// the same branch.
		/// </summary>
		internal static object LoadData<T>(string f, Stream fs) where T : IRealNumber<T>, new()
		{
			FileInfo fInfo = new FileInfo(f);
			if (Regex.Match(fInfo.Extension, @"\.[Ss][Dd][Aa][Tt][Bb]").Success)
			{
				// In every branch a stream is opened from f only when none was passed in, and that
				// stream is then handed to the reader.
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return Binary.LoadSParamData<T>(fs);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Ss][Dd][Aa][Tt][Xx]").Success ||
				Regex.Match(fInfo.Extension, @"\.[Ss][Dd][Aa][Tt][Aa]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				// Both the .sdatx and .sdata extensions are read by the S-parameter Xml reader.
				return Xml.LoadSParamData<T>(fs);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Ss][Dd][Aa][Tt][Cc][Vv]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return SParamDataCovarText.Load<T>(fs, fInfo.Name);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Dd][Ss][Dd]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return MMS4.LoadDSD<T>(fs, fInfo.Name);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Ss][0-9]+[Pp]").Success ||
				Regex.Match(fInfo.Extension, @"\.[Tt][Ss]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				// Any ".s<digits>p" extension, such as ".s4p", and ".ts" go to the same Touchstone
				// reader, which works from the stream alone.
				return Touchstone.Load<T>(fs);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Vv][Dd][Aa][Tt][Bb]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return Binary.LoadVnaData<T>(fs);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Vv][Dd][Aa][Tt][Xx]").Success ||
				Regex.Match(fInfo.Extension, @"\.[Vv][Dd][Aa][Tt][Aa]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return Xml.LoadVnaData<T>(fs);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Vv][Dd][Aa][Tt][Cc][Vv]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return VnaDataCovarText.Load<T>(fs, fInfo.Name);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Cc][Ii][Tt][Ii]").Success ||
				Regex.Match(fInfo.Extension, @"\.[Cc][Tt][Ii]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return CITI.Load<T>(fs);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Dd][Aa][Tt]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				// Looks for a companion uncertainty file next to a .dat file; for example
				// "C:\m\a.dat" becomes "C:\m\a.unc", and if that file exists it is opened and
				// passed to the CITI reader as a second stream.
				string fUnc = Path.ChangeExtension(fInfo.FullName, ".unc");
				if (File.Exists(fUnc))
				{
					Stream fsUnc = new FileStream(fUnc, FileMode.Open, FileAccess.Read);
					return CITI.Load<T>(fs, fsUnc);
				}
				else
					return CITI.Load<T>(fs);
			}
			else if (Regex.Match(fInfo.Extension, @"\.[Ff][Ll]").Success)
			{
				if (fs == null)
					fs = new FileStream(f, FileMode.Open, FileAccess.Read);
				return FreqList.Load<T>(fs);
			}
			else if (fs != null)
				fs.Close();

			// Reached only for an unrecognised extension: a stream the caller supplied has just
			// been closed, and when none was supplied nothing was opened.
			return null;
		}

		/// <summary>
		/// Loads either binary or Xml file as VnaData
		/// </summary>
		/// <param name="rootPath"></param>
		public static VnaData<T> LoadVnaDataDialog<T>(string rootPath) where T : IRealNumber<T>, new()
		{
			// Choosing Cancel returns null; any file the user picks is loaded without switching
			// terms.
			OpenFileDialog d = DataOpenFileDialog(rootPath);
			if (d.ShowDialog() == DialogResult.OK)
				return LoadVnaData<T>(d.FileName);
			else
				return null;
		}

		/// <summary>
		/// Loads either binary or Xml file as SParamData
		/// </summary>
		/// <param name="rootPath"></param>
		public static SParamData<T> LoadSParamDataDialog<T>(string rootPath) where T : IRealNumber<T>, new()
		{
			OpenFileDialog d = DataOpenFileDialog(rootPath);
			if (d.ShowDialog() == DialogResult.OK)
				return LoadSParamData<T>(d.FileName);
			else
				return null;
		}

		public static OpenFileDialog DataOpenFileDialog(string rootPath)
		{
			// Combines the four filter constants into eleven entries, and index 1 preselects
			// S-parameter binary; the dialog only picks a name, and loading dispatches on the
			// extension.
			return new OpenFileDialog() { InitialDirectory = rootPath, Filter = SPARAMDATA_FILTER + "|" + VNADATA_FILTER + "|" + FREQ_FILTER + "|" + ALL_FILTER, FilterIndex = 1 };
		}

		/// <summary>
		/// Saves SParamData to a file as Xml or binary, as chosen by user in SaveFileDialog
		/// </summary>
		/// <param name="data">Data to save</param>
		/// <param name="rootPath">Path at which to open SaveFileDialog</param>
		/// <returns>File name as chosen in SaveFileDialog</returns>
		public static string SaveSParamDataDialog<T>(SParamData<T> data, string rootPath, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
		{
			// Converts to VnaData so that both data types share one save routine; that routine
			// converts back for the S-parameter formats.
			return SaveVnaDataDialog<T>(Convert.SParamData2VnaData<T>(data), rootPath, removeSmallUncInfluences);
		}

		/// <summary>
		/// Saves SParamData to a file as Xml or binary, as chosen by user in SaveFileDialog, with a start-file name
		/// </summary>
		/// <param name="data">Data to save</param>
		/// <param name="rootPath">Path at which to open SaveFileDialog</param>
		/// <param name="startFileName">File name to show in SaveFileDialog</param>
		/// <returns>File name as chosen in SaveFileDialog</returns>
		public static string SaveSParamDataDialog<T>(SParamData<T> data, string rootPath, string startFileName, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
		{
			return SaveVnaDataDialog<T>(Convert.SParamData2VnaData<T>(data), rootPath, startFileName, removeSmallUncInfluences);
		}

		/// <summary>
		/// Saves VnaData to a file as Xml or binary, as chosen by user in SaveFileDialog
		/// </summary>
		/// <param name="data">Data to save</param>
		/// <param name="rootPath">Path at which to open SaveFileDialog</param>
		/// <returns>File name as chosen in SaveFileDialog</returns>
		public static string SaveVnaDataDialog<T>(VnaData<T> data, string rootPath, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
		{
			return SaveVnaDataDialog<T>(data, rootPath, null, removeSmallUncInfluences);
		}

		/// <summary>
		/// Saves VnaData to a file as Xml or binary, as chosen by user in SaveFileDialog, with a start filename.
		/// </summary>
		/// <param name="data">Data to save</param>
		/// <param name="rootPath">Path at which to open SaveFileDialog</param>
		/// <param name="startFileName">File name to show in SaveFileDialog</param>
		/// <returns>File name as chosen in SaveFileDialog</returns>
		public static string SaveVnaDataDialog<T>(VnaData<T> data, string rootPath, string startFileName, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
		{
			// IsSParamData decides whether the S-parameter formats are offered at all, and
			// IsOnlySParamData decides whether they are the default.
			bool isSParamData = data.IsSParamData;
			bool isOnlySParamData = data.IsOnlySParamData;

			int nPorts = data.Ports.Length;
			// Builds the Touchstone pattern for this data's port count; for example, two ports
			// gives "*.s2p".
			string sNp = @"*.s" + nPorts.ToString() + @"p";

			string sparamFilter = @"S-Parameter Data Binary files (*.sdatb)|*.sdatb|S-Parameter Data Xml files (*.sdatx)|*.sdatx|S-Parameter Data Covariance Text files (*.sdatcv)|*.sdatcv|S-Parameter Data Touchstone files (" + sNp + @")|" + sNp + "|S-Parameter Data Touchstone V2.0 files (*.ts)|*.ts";

			string fName = null;
			Stream fs;

			SaveFileDialog d = new SaveFileDialog();
			d.InitialDirectory = rootPath;
			if (isSParamData)
			{
				// The dialog's filter indices follow this string's order: 1–5 are S-parameter
				// formats, 6–9 are VNA formats, 10 is the frequency list and 11 is all files. The
				// switch below depends on this numbering, so reordering the entries changes which
				// writer runs.
				d.Filter = sparamFilter + "|VNA Data Binary files (*.vdatb)|*.vdatb|VNA Data Xml files (*.vdatx)|*.vdatx|VNA Data Covariance Text files (*.vdatcv)|*.vdatcv|VNA Data CITI files (*.cti;*.citi)|*.cti;*.citi|Frequency List files (*.fl)|*.fl|All files (*.*)|*.*";
				if (isOnlySParamData)
				{
					d.DefaultExt = @"sdatb";
					d.FilterIndex = 1;
				}
				else
				{
					d.DefaultExt = @"vdatb";
					// Index 6 is VNA binary; it is chosen when the data holds more than
					// S-parameters, so the extra content is kept by default.
					d.FilterIndex = 6;
				}
			}
			else
			{
				// Without S-parameter data the indices shift to 1–4 for VNA formats, 5 for the
				// frequency list and 6 for all files, which matches the second switch.
				d.Filter = @"VNA Data Binary files (*.vdatb)|*.vdatb|VNA Data Xml files (*.vdatx)|*.vdatx|VNA Data Covariance Text files (*.vdatcv)|*.vdatcv|VNA Data CITI files (*.cti;*.citi)|*.cti;*.citi|Frequency List files (*.fl)|*.fl|All files (*.*)|*.*";
				d.DefaultExt = @"vdatb";
				d.FilterIndex = 1;
			}
			d.RestoreDirectory = true;
			d.OverwritePrompt = true;
			if (!string.IsNullOrEmpty(startFileName))
				d.FileName = startFileName;
			if (d.ShowDialog() == DialogResult.OK)
			{
				// OpenFile creates or overwrites the chosen file; the returned stream goes to the
				// chosen writer.
				if ((fs = d.OpenFile()) != null)
				{
					// The file name is set only once a stream is open, so Cancel or a failed open
					// returns null.
					fName = d.FileName;
					if (isSParamData)
						switch (d.FilterIndex)
						{
							// The all-files entry (index 11) reaches the default case and is saved
							// as S-parameter binary whatever extension was typed.
							case 1: //SDATB
							default:
								// Only the binary writers receive removeSmallUncInfluences; the
								// other formats ignore it.
								Binary.SaveSParamData<T>(fs, Convert.VnaData2SParamData(data), removeSmallUncInfluences);
								break;
							case 2: //SDATX
								Xml.SaveSParamData<T>(fs, Convert.VnaData2SParamData(data));
								break;
							case 3: //SDATCV
								SParamDataCovarText.Save<T>(fs, Convert.VnaData2SParamData(data));
								break;
							case 4: //S2P Touchstone
								// The last argument selects the Touchstone version: 1 for .sNp and
								// 2 for .ts.
								Touchstone.Save<T>(fs, Convert.VnaData2SParamData(data), 1);
								break;
							case 5: //S2P Touchstone 2.0
								Touchstone.Save<T>(fs, Convert.VnaData2SParamData(data), 2);
								break;
							case 6: //VDATB
								Binary.SaveVnaData<T>(fs, data, removeSmallUncInfluences);
								break;
							case 7: //VDATX
								Xml.SaveVnaData<T>(fs, data);
								break;
							case 8: //VDATCV
								VnaDataCovarText.Save<T>(fs, data);
								break;
							case 9: //CITI
								CITI.Save<T>(fs, data);
								break;
							case 10: //Save freq-list only
								// In this branch the frequency list is written from the converted
								// SParamData, while the VNA-only branch passes the VnaData itself.
								FreqList.Save<T>(fs, Convert.VnaData2SParamData(data));
								break;
						}
					else
						switch (d.FilterIndex)
						{
							// Here the all-files entry is index 6, and it falls to the default
							// case, which is VNA binary.
							case 1: //VDATB
							default:
								Binary.SaveVnaData<T>(fs, data, removeSmallUncInfluences);
								break;
							case 2: //VDATX
								Xml.SaveVnaData<T>(fs, data);
								break;
							case 3: //VDATCV
								VnaDataCovarText.Save<T>(fs, data);
								break;
							case 4: //CITI
								CITI.Save<T>(fs, data);
								break;
							case 5: //Save freq-list only
								FreqList.Save<T>(fs, data);
								break;
						}
				}
			}
			return fName;
		}

		/// <summary>
		/// An unrecognised extension gives an empty array, whereas LoadCollectionItem gives null
		/// for the same input.
		/// </summary>
		public static string[] ListCollectionItems(string f)
		{
			FileInfo fInfo = new FileInfo(f);
			if (Regex.Match(fInfo.Extension, @"\.[Pp][Dd][Ff]").Success)
				return PDF.ListEmbeddedFileNames(f);
			else if (Regex.Match(fInfo.Extension, @"\.[Zz][Ii][Pp]").Success)
				return Zip.ListEmbeddedFileNames(f);
			else if (Regex.Match(fInfo.Extension, @"\.[Ss][Cc][Oo][Ll][Bb]").Success)
				return SParamDataCollectionBinary.ListItemNames(f);
			else if (Regex.Match(fInfo.Extension, @"\.[Vv][Cc][Oo][Ll][Bb]").Success)
				return VnaDataCollectionBinary.ListItemNames(f);
			else if (Regex.Match(fInfo.Extension, @"\.[Ss][Cc][Oo][Ll][Cc][Vv]").Success)
				return SParamDataCollectionCovarText.ListItemNames(f);
			else if (Regex.Match(fInfo.Extension, @"\.[Vv][Cc][Oo][Ll][Cc][Vv]").Success)
				return VnaDataCollectionCovarText.ListItemNames(f);
			else
				return new string[0];
		}

		/// <summary>
		/// Accepts an item stored in either data type and converts a VnaData item; any other
		/// result, including null, gives null.
		/// </summary>
		public static SParamData<T> LoadCollectionItemAsSParamData<T>(string f, string item) where T : IRealNumber<T>, new()
		{
			object oItem = LoadCollectionItem<T>(f, item);
			if (oItem is SParamData<T>)
				return oItem as SParamData<T>;
			else if (oItem is VnaData<T>)
				return Convert.VnaData2SParamData(oItem as VnaData<T>);
			else
				return null;
		}

		public static VnaData<T> LoadCollectionItemAsVnaData<T>(string f, string item) where T : IRealNumber<T>, new()
		{
			object oItem = LoadCollectionItem<T>(f, item);
			if (oItem is VnaData<T>)
				return oItem as VnaData<T>;
			else if (oItem is SParamData<T>)
				return Convert.SParamData2VnaData(oItem as SParamData<T>);
			else
				return null;
		}

		internal static object LoadCollectionItem<T>(string f, string item) where T : IRealNumber<T>, new()
		{
			FileInfo fInfo = new FileInfo(f);
			if (Regex.Match(fInfo.Extension, @"\.[Pp][Dd][Ff]").Success)
				return PDF.LoadPdfSubItem<T>(f, item);
			else if (Regex.Match(fInfo.Extension, @"\.[Zz][Ii][Pp]").Success)
				return Zip.LoadZipSubItem<T>(f, item);
			else if (Regex.Match(fInfo.Extension, @"\.[Ss][Cc][Oo][Ll][Bb]").Success)
				return SParamDataCollectionBinary.LoadItem<T>(f, item);
			else if (Regex.Match(fInfo.Extension, @"\.[Vv][Cc][Oo][Ll][Bb]").Success)
				return VnaDataCollectionBinary.LoadItem<T>(f, item);
			else if (Regex.Match(fInfo.Extension, @"\.[Ss][Cc][Oo][Ll][Cc][Vv]").Success)
				return SParamDataCollectionCovarText.LoadItem<T>(f, item);
			else if (Regex.Match(fInfo.Extension, @"\.[Vv][Cc][Oo][Ll][Cc][Vv]").Success)
				return VnaDataCollectionCovarText.LoadItem<T>(f, item);
			else
				return null;
		}

		public static string SaveVnaDataCollectionDialog<T>(VnaData<T>[] data, string[] itemNames, string rootPath) where T : IRealNumber<T>, new()
		{
			// Starts at true and is cleared by any item that is not S-parameter data, so an empty
			// array counts as S-parameter data.
			bool isSParamData = true;
			foreach (VnaData<T> vd in data)
				isSParamData = isSParamData && vd.IsSParamData;

			string sparamFilter = @"S-Parameter Data Collection Binary files (*.scolb)|*.scolb|S-Parameter Data Collection Covariance Text files (*.scolcv)|*.scolcv";
			string vnaDataFilter = @"VNA Data Collection Binary files (*.vcolb)|*.vcolb|VNA Data Collection Covariance Text files (*.vcolcv)|*.vcolcv";

			string startFileName = null;
			string fName = null;
			Stream fs;

			SaveFileDialog d = new SaveFileDialog();
			d.InitialDirectory = rootPath;
			if (isSParamData)
			{
				// With S-parameter data, indices 1–2 are S-parameter collections, 3–4 are VNA
				// collections and 5 is all files; otherwise 1–2 are VNA collections and 3 is all
				// files.
				d.Filter = sparamFilter + "|" + vnaDataFilter + "|All files (*.*)|*.*";
				d.DefaultExt = @"scolb";
			}
			else
			{
				d.Filter = vnaDataFilter + "|All files (*.*)|*.*";
				d.DefaultExt = @"vcolb";
			}
			d.FilterIndex = 1;
			d.RestoreDirectory = true;
			d.OverwritePrompt = true;
			if (!string.IsNullOrEmpty(startFileName))
				d.FileName = startFileName;
			if (d.ShowDialog() == DialogResult.OK)
			{
				if ((fs = d.OpenFile()) != null)
				{
					fName = d.FileName;
					if (isSParamData)
						switch (d.FilterIndex)
						{
							case 1:
							default:
								// The S-parameter writers receive the whole array converted in one
								// call, and itemNames is passed along unchanged.
								SParamDataCollectionBinary.Save<T>(fs, Convert.VnaData2SParamData(data), itemNames);
								break;
							case 2:
								SParamDataCollectionCovarText.Save<T>(fs, Convert.VnaData2SParamData(data), itemNames);
								break;
							case 3:
								VnaDataCollectionBinary.Save<T>(fs, data, itemNames);
								break;
							case 4:
								VnaDataCollectionCovarText.Save<T>(fs, data, itemNames);
								break;
						}
					else
						switch (d.FilterIndex)
						{
							case 1:
							default:
								VnaDataCollectionBinary.Save<T>(fs, data, itemNames);
								break;
							case 2:
								VnaDataCollectionCovarText.Save<T>(fs, data, itemNames);
								break;
						}
				}
			}
			return fName;
		}
	}

	public static class GZip
	{
		/// <summary>
		/// Caps the buffer size at 1 MiB (1024 × 1024 bytes).
		/// </summary>
		public const int MaxBufferSize = 1024 * 1024;

		public static Stream CompressStream(Stream fs)
		{
			// Writes reach the GZipStream only when the buffer fills or is flushed, and the gzip
			// footer is written when the GZipStream is disposed, so the returned stream must be
			// disposed to complete the output.
			return new BufferedStream(new System.IO.Compression.GZipStream(fs, System.IO.Compression.CompressionMode.Compress), MaxBufferSize);
		}

		public static Stream DecompressStream(Stream fs)
		{
			// Needs a seekable stream because it reads Length and later resets Position. The
			// buffer is the smaller of the stream length and 1 MiB; for example, a 300 KB stream
			// gets a 300 KB buffer and a 5 GB stream gets 1 MiB.
			long len = fs.Length;
			int bufLen = len > int.MaxValue ? int.MaxValue : (int)len;
			BufferedStream bs = new BufferedStream(fs, Math.Min(bufLen, MaxBufferSize));
			try
			{
				System.IO.Compression.GZipStream gzs = new System.IO.Compression.GZipStream(bs, System.IO.Compression.CompressionMode.Decompress);
				// A trial read of one byte through a decompressor throws on data that is not gzip,
				// and that exception sends control to the catch.
				gzs.ReadByte();
				bs.Position = 0;
				// The trial decompressor has already consumed input, so after rewinding, a fresh
				// decompressor is built to read from the start.
				return new System.IO.Compression.GZipStream(bs, System.IO.Compression.CompressionMode.Decompress);
			}
			catch
			{
				bs.Position = 0;
				// Input that is not gzip is returned as the rewound buffered raw stream, so
				// callers read plain and compressed files the same way.
				return bs;
			}
		}

		public static Stream ResetDecompressStream(Stream fs)
		{
			// A GZipStream cannot seek, so it is reset by rewinding its base stream and wrapping
			// that in a new decompressor; any other stream is simply rewound.
			if (fs is System.IO.Compression.GZipStream)
			{
				Stream baseStream = (fs as System.IO.Compression.GZipStream).BaseStream;
				baseStream.Position = 0;
				return new System.IO.Compression.GZipStream(baseStream, System.IO.Compression.CompressionMode.Decompress);
			}
			else
			{
				fs.Position = 0;
				return fs;
			}
		}
	}

	public static class SParamDataCollectionBinary
	{
		/// <summary>
		/// Writes a zip archive with one binary .sdatb entry per item, named from itemNames, which
		/// needs at least as many names as there are items. Null data gives an empty archive.
		/// </summary>
		public static void Save<T>(Stream fs, SParamData<T>[] data, string[] itemNames) where T : IRealNumber<T>, new()
		{
			int cnt = data != null ? data.Length : 0;

			// Disposing the archive finishes its entries before the stream is closed below.
			using (System.IO.Compression.ZipArchive zipFile = new System.IO.Compression.ZipArchive(fs, System.IO.Compression.ZipArchiveMode.Create))
				for (int i = 0; i < cnt; i++)
					using (Stream iOut = zipFile.CreateEntry(@"" + itemNames[i] + @".sdatb").Open())
						Binary.SaveSParamData<T>(iOut, data[i], false);
			fs.Close();
		}

		public static string[] ListItemNames(string fileName)
		{
			return Zip.ListEmbeddedFileNames(fileName);
		}

		public static Stream GetItemFileStream(string fileName, string itemName)
		{
			return Zip.GetEmbeddedFileStream(fileName, itemName);
		}

		public static SParamData<T> LoadItem<T>(string fileName, string itemName) where T : IRealNumber<T>, new()
		{
			// The item is read through the zip loader and converted to SParamData.
			return Convert.VnaData2SParamData(Zip.LoadZipSubItem<T>(fileName, itemName));
		}
	}

	public static class SParamDataCollectionCovarText
	{
		public static void Save<T>(Stream fs, SParamData<T>[] data, string[] itemNames) where T : IRealNumber<T>, new()
		{
			VnaData<T>[] items = Convert.SParamData2VnaData(data);
			// Reuses the VNA collection text writer with the "SCOLCV" tag; ListItemNames, LoadItem
			// and Load pass the same tag to read these files back.
			VnaDataCollectionCovarText.Save<T>(fs, items, itemNames, @"SCOLCV", true);
		}

		public static string[] ListItemNames(string fileName)
		{
			return VnaDataCollectionCovarText.ListItemNames(fileName, @"SCOLCV");
		}

		public static SParamData<T> LoadItem<T>(string fileName, string itemName) where T : IRealNumber<T>, new()
		{
			return Convert.VnaData2SParamData(VnaDataCollectionCovarText.LoadItem<T>(fileName, itemName, @"SCOLCV"));
		}

		public static SParamData<T>[] Load<T>(Stream fs, string description, out string[] itemNames) where T : IRealNumber<T>, new()
		{
			return Convert.VnaData2SParamData(VnaDataCollectionCovarText.Load<T>(fs, description, @"SCOLCV", out itemNames));
		}
	}

	public static class SParamDataCovarText
	{
		/// <summary>
		/// Saves an VNA-data object to a CSV-file without a header (pure CV-Files)
		/// </summary>
		public static void Save<T>(Stream fs, SParamData<T> data) where T : IRealNumber<T>, new()
		{
			VnaData<T> tmp = Convert.SParamData2VnaData(data);
			// Data with more than two ports is written with the triangle of the covariance matrix,
			// while one- and two-port data keeps the full matrix.
			bool triangleCovarMatrix = data.NPorts > 2;
			VnaDataCovarText.Save<T>(fs, tmp, @"SDATCV", triangleCovarMatrix);
		}

		/// <summary>
		/// Loads an VNA-data object from a CSV-file without a header (pure CV-File) and assigns meta-data to the class variables
		/// </summary>
		public static SParamData<T> Load<T>(Stream fs, string description) where T : IRealNumber<T>, new()
		{
			// Uses the "SDATCV" tag to match Save, then converts the loaded VnaData back to
			// SParamData.
			return Convert.VnaData2SParamData(VnaDataCovarText.Load<T>(fs, description, @"SDATCV"));
		}
	}
}
