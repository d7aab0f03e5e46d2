/*
 * Shows a table with the name, size in KB, last-write time and hash of each given FileInfo.
 * Setting FileInfos, or picking another hash algorithm in the tool strip combo box, makes
 * UpdateTable clear and refill the DataTable that the grid exposes through DataTableSource,
 * hashing every entry again. A path that does not exist as a file is treated as an item inside the
 * file named by its directory path, and FileSubItemsSettings decide by extension whether that
 * item's content comes from a stream supplier. The toolbar handlers toggle the size and date
 * columns, and save or copy the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Sellania.GuiControls;

namespace Sellania.Vna.Data.Gui
{
	/// <summary>
	/// The control elements that shows different file information.
	/// </summary>
	public partial class GuiFileInfo : UserControl
	{
		private FileInfo[] fileInfos = new System.IO.FileInfo[0];

		/// <summary>
		/// Get or set an array of the shown FileInfo objects.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FileInfo[] FileInfos {
			get { return fileInfos; }
			// Setting the array rebuilds and rehashes every row at once, on the calling thread.
			set {
				fileInfos = value;
				UpdateTable();
			}
		}

		private FolderTreeViewFileSubItemsSettings[] fileSubItemsSettings = new FolderTreeViewFileSubItemsSettings[0];

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FolderTreeViewFileSubItemsSettings[] FileSubItemsSettings {
			get {
				return fileSubItemsSettings;
			}
			set {
				// Only UpdateTable reads these settings and setting them does not refresh the
				// table, so assign them before FileInfos.
				fileSubItemsSettings = value;
			}
		}


		/// <summary>
		/// Constructor of the GuiFileInfo class.
		/// </summary>
		public GuiFileInfo()
		{
			InitializeComponent();
			// Init needs the controls that InitializeComponent creates.
			Init();
			
		}


		private void Init() {
			toolStripComboBoxHashAlgorithm.Items.Clear();
			// The items are the enum names in declaration order, and Algorithm casts the selected
			// index straight to HashAlgorithms, so each enum value must equal its position.
			toolStripComboBoxHashAlgorithm.Items.AddRange(Enum.GetNames(typeof(HashAlgorithms)));

			bSaveTable.Image = Sellania.GuiControls.HighDPIIcons.SaveAsText;
			bCopyTable.Image = Sellania.GuiControls.HighDPIIcons.Copy;

			// These column names must match the DataPropertyName values set below for the grid to
			// bind to them.
			table.Columns.Clear();
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Size", typeof(int));
			table.Columns.Add("Date", typeof(DateTime));
			table.Columns.Add("Hash", typeof(string));

			ColumnName.DataPropertyName = "Name";
			ColumnSize.DataPropertyName = "Size";
			ColumnDate.DataPropertyName = "Date";
			ColumnHash.DataPropertyName = "Hash";

			ColumnSize.Width = HighDPI.ScaleValueX(80);
			ColumnDate.Width = HighDPI.ScaleValueX(120);
			ColumnHash.Width = HighDPI.ScaleValueX(216);

			// This fires SelectedIndexChanged, which sets the hash header and width and runs
			// UpdateTable on the still empty list, which only disables Save and Copy.
			Algorithm = HashAlgorithms.MD5;

			InitToolTips();
		}


        private void InitToolTips() {
			toolStripButtonSize.ToolTipText =       "Size shows or hides the file sizes.";
			toolStripButtonDate.ToolTipText =       "Data modified shows or hides the file dates.";
			toolStripComboBoxHashAlgorithm.ToolTipText = "Hash Algorithm specifies the used hash algorithm to compute the checksum.";
			bSaveTable.ToolTipText = "Save Table saves the current information in a file.\r\n\r\n" +
				"Supported file formats are:\r\n"+
				"  - Text (*.txt)\r\n"+
				"  - LaTeX (*.tex)";
			bCopyTable.ToolTipText = "Copy Table copies the current information to the clipboard.";
        }


		private void UpdateTable() {
			table.Rows.Clear();
			int N = fileInfos.Length;
			bSaveTable.Enabled = N > 0;
			bCopyTable.Enabled = N > 0;
			for (int i = 0; i < N; i++) {
				FileInfo fi = fileInfos[i];

				if (fi.Exists) {			// if is a normal file add it
					DataRow row = table.NewRow();	
					// Sizes are rounded up to whole KB, so 1500 bytes gives 1500 / 1024 = 1.46,
					// shown as 2, and an empty file gives 0.
					int size = (int)Math.Ceiling(fi.Length / 1024.0);
					row[0] = fi.Name;
					row[1] = size;
					row[2] = fi.LastWriteTime;
					row[3] = ComputeHash(fi);
					table.Rows.Add(row);
					// Repainting after each row keeps the grid updating while later files are
					// still being hashed.
					this.Update();
				}
				else {
					// For a missing path such as "C:\d\pack.x\item", the parent path "C:\d\pack.x"
					// is tried as a file. If it does not exist either, the entry is skipped.
					FileInfo fiF = new FileInfo(fi.DirectoryName);
					if (fiF.Exists) {
						bool dynamic = false;
						for (int j = 0; j < FileSubItemsSettings.Length; j++) {
							// Extensions are compared ignoring case, and the first matching
							// setting with a stream supplier is used.
							if (fiF.Extension.ToLower() == FileSubItemsSettings[j].Extension.ToLower() && FileSubItemsSettings[j].GetStreamOfFileSubItem != null) {
								dynamic = true;
								Stream stream = FileSubItemsSettings[j].GetStreamOfFileSubItem(fiF.FullName, fi.Name);
								DataRow row = table.NewRow();
								// Size and hash come from the item's stream, but the date is that
								// of the containing file.
								int size = (int)Math.Ceiling(stream.Length / 1024.0);
								row[0] = fiF.Name + System.IO.Path.DirectorySeparatorChar + fi.Name;
								row[1] = size;
								row[2] = fiF.LastWriteTime;
								row[3] = ComputeHash(stream);
								table.Rows.Add(row);
								this.Update();
								break;
							}
						}
						// With no matching supplier, the row shows the item's path but the size,
						// date and hash of the containing file.
						if (!dynamic) {			// if it is a static file
							DataRow row = table.NewRow();
							int size = (int)Math.Ceiling(fiF.Length / 1024.0);
							row[0] = fiF.Name + System.IO.Path.DirectorySeparatorChar + fi.Name;
							row[1] = size;
							row[2] = fiF.LastWriteTime;
							row[3] = ComputeHash(fiF);
							table.Rows.Add(row);
							this.Update();
						}
					}


				}
			}
		}

		private HashAlgorithms Algorithm {
			get { return (HashAlgorithms)toolStripComboBoxHashAlgorithm.SelectedIndex; }
			set { toolStripComboBoxHashAlgorithm.SelectedIndex = (int)value; }
		}

		private string ComputeHash(FileInfo fi) {
			FileStream fs = File.OpenRead(fi.FullName);
			return ComputeHash(fs);
		}

		/// <summary>
		/// A new algorithm object is made on each call. Each hash byte becomes two lowercase hex
		/// digits, so MD5 gives 32 characters, and the finally block closes the stream even when
		/// hashing throws.
		/// </summary>
		private string ComputeHash(Stream fs) {
			HashAlgorithm algorithm = null;
			switch (Algorithm) {
				case HashAlgorithms.MD5:
					algorithm = new MD5CryptoServiceProvider();
					break;
				case HashAlgorithms.SHA1:
					algorithm = new SHA1CryptoServiceProvider();
					break;
				case HashAlgorithms.SHA256:
					algorithm = new SHA256CryptoServiceProvider();
					break;
			}
			try {
				byte[] b = algorithm.ComputeHash(fs);

				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < b.Length; i++) {
					sb.Append(b[i].ToString("x2"));
				}
				return sb.ToString();
			} finally {
				fs.Close();
			}
		}

		private DataTable table {
			get { return dgvFileInfo.DataTableSource; }
		}

		private void toolStripButtonSize_Click(object sender, EventArgs e) {
			toolStripButtonSize.Checked = !toolStripButtonSize.Checked;
			// Columns are addressed by index, which follows the designer's order: Name, Size,
			// Date, Hash.
			dgvFileInfo.Columns[1].Visible = toolStripButtonSize.Checked;
		}

		private void toolStripButtonDate_Click(object sender, EventArgs e) {
			toolStripButtonDate.Checked = !toolStripButtonDate.Checked;
			dgvFileInfo.Columns[2].Visible = toolStripButtonDate.Checked;
		}

		private void toolStripComboBoxHashAlgorithm_SelectedIndexChanged(object sender, EventArgs e) {
			switch (Algorithm) {
				case HashAlgorithms.MD5:
					dgvFileInfo.Columns[3].HeaderText = "MD5 Checksum";
					// The widths follow the digest length: 32, 40 and 64 hex digits.
					dgvFileInfo.Columns[3].Width = HighDPI.ScaleValueX(216);
					break;
				case HashAlgorithms.SHA1:
					dgvFileInfo.Columns[3].HeaderText = "SHA-1 Checksum";
					dgvFileInfo.Columns[3].Width = HighDPI.ScaleValueX(270);
					break;
				case HashAlgorithms.SHA256:
					dgvFileInfo.Columns[3].HeaderText = "SHA-256 Checksum";
					dgvFileInfo.Columns[3].Width = HighDPI.ScaleValueX(432);
					break;
			}
			UpdateTable();
		}

		private void bSaveTable_Click(object sender, EventArgs e) {
			dgvFileInfo.Save();
		}

		/// <summary>
		/// Every row is selected for the moment so that CopyWithHeader copies them all, and then
		/// each row's earlier selection is put back.
		/// </summary>
		private void bCopyTable_Click(object sender, EventArgs e) {
			int N = dgvFileInfo.RowCount;
			bool[] b = new bool[N];
			for (int i = 0; i < N; i++) {
				b[i] = dgvFileInfo.Rows[i].Selected;
				dgvFileInfo.Rows[i].Selected = true;
			}
			dgvFileInfo.CopyWithHeader();
			for (int i = 0; i < N; i++) {				
				dgvFileInfo.Rows[i].Selected = b[i];
			}
		}
	}
}
