/*
 * A WinForms user control shows a square covariance matrix as a table of numbers, either as
 * covariance or as correlation, next to an intensity graph of the correlation. ShowCovariance
 * stores the labels and the covariance and derives the correlation. UpdateView then rebuilds the
 * per-cell background colors, fills the numeric table and replots the graph. The toolbar's mode,
 * format and color settings call back into UpdateView or UpdateNumericFormat. The table's current
 * cell and the graph cursor follow each other, and the updateCursor flag guards the
 * cursor-to-table direction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sellania.GuiControls;
using Sellania.UncLib.Core;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace Sellania.Vna.Data.Gui
{
	public class GuiCovarianceViewer : UserControl
	{
		/// <summary>
		/// A null desc throws on desc.Length, and a covar that is not square throws in
		/// Covariance2Correlation. The correlation must be stored before UpdateView runs, because
		/// UpdateView reads it for the cell colors and the plot.
		/// </summary>
		public void ShowCovariance(string[] desc, double[,] covar)
		{
			int headerLength = header.Length;
			int descLength = desc.Length;

			// With equal lengths the existing array keeps its identity and only differing labels
			// are overwritten. Otherwise the field simply takes the caller's array reference.
			if (headerLength == descLength)
			{
				for (int i = 0; i < headerLength; i++)
					if (header[i] != desc[i])
						header[i] = desc[i];
			}
			else
				header = desc;

			covarianceMatrix = covar;
			correlationMatrix = Covariance2Correlation(covar);

			UpdateView();
		}

		public void ClearData()
		{
			// An empty 0x0 matrix yields an empty correlation, so UpdateView hides the color scale
			// and clears the plot.
			ShowCovariance(new string[0], new double[0, 0]);
		}

		/// <summary>
		/// Each entry is cov[r,c] / sqrt(cov[r,r]·cov[c,c]), and the diagonal is fixed to 1. For
		/// example, variances 4 and 9 with covariance 3 give 3/6 = 0.5. Only the lower triangle of
		/// the input is read and mirrored, so the input's upper triangle never affects the result.
		/// A zero variance gives an infinite or NaN entry.
		/// </summary>
		private double[,] Covariance2Correlation(double[,] a)
		{
			int numberOfRows = a.GetLength(0);
			int numberOfColumns = a.GetLength(1);

			if (numberOfRows != numberOfColumns)
				throw new Exception("Matrix must be square");

			double[,] correlation = new double[numberOfRows, numberOfColumns];

			for (int r = 0; r < numberOfRows; r++)
			{
				correlation[r, r] = 1.0;
				for (int c = 0; c < r; c++)
				{
					correlation[r, c] = a[r, c] / System.Math.Sqrt(a[r, r] * a[c, c]);
					correlation[c, r] = correlation[r, c];
				}
			}
			return correlation;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public VnaDataCovarianceMode Mode
		{
			// This relies on Init filling cMode with Enum.GetNames in declaration order, so each
			// index equals the enum value.
			get { return (VnaDataCovarianceMode)cMode.SelectedIndex; }
			set
			{
				// Changing SelectedIndex also raises SelectedIndexChanged, whose handler calls
				// UpdateView too.
				if (cMode.SelectedIndex != (int)value)
				{
					cMode.SelectedIndex = (int)value;
					UpdateView();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string NumericFormat
		{
			get { return cNumericFormat.Text; }
			// Setting Text raises TextChanged as well, which applies the format a second time.
			set { cNumericFormat.Text = value; UpdateNumericFormat(); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowColor
		{
			get { return bColor.Checked; }
			set
			{
				if (bColor.Checked != value)
				{
					bColor.Checked = value;
					UpdateView();
				}
			}
		}

		#region data
		/// <summary>
		/// The combo box stays editable, so a typed format string not in this list is also passed
		/// to the table.
		/// </summary>
		static string[] NumericFormats
			= new[] { "f2", "f3", "f6", "f9",
				"e3", "e6", "e9",
				"ee3",
				"g5",
				"0.000", "0.000e+00"};

		/// <summary>
		/// The labels for both rows and columns. UpdateView writes one row header per entry, so the
		/// count must match the matrix size.
		/// </summary>
		string[] header = new string[0];
		double[,] covarianceMatrix = new double[0, 0];
		double[,] correlationMatrix = new double[0, 0];
		/// <summary>
		/// Filled by UpdateView and read cell by cell in numericTable1_CellFormatting.
		/// </summary>
		Color[,] cellBackColors = new Color[0, 0];

		/// <summary>
		/// Created once for all instances from a fresh MyForm and used only for the color scale
		/// caption.
		/// </summary>
		static readonly System.Drawing.Font font = (new Sellania.GuiControls.MyForm()).Font;
		#endregion

		#region gui
		public GuiCovarianceViewer()
		{
			InitializeComponent();
			Init();
		}

		private void Init()
		{
			cMode.Items.Clear();
			cMode.Items.AddRange(Enum.GetNames(typeof(VnaDataCovarianceMode)));
			// SelectedIndex is still -1 here, so the setter assigns it and runs UpdateView on the
			// empty matrices.
			Mode = VnaDataCovarianceMode.Covariance;

			cNumericFormat.Items.Clear();
			cNumericFormat.Items.AddRange(NumericFormats);
			cNumericFormat.Text = "e3";

			// The button starts unchecked, so this assignment passes the setter's guard and
			// switches the graph panel on.
			ShowColor = true;

			numericTable1.RowHeadersVisible = true;
			numericTable1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;

			// Akquirierung des Farbspektrums hinter dem Color Ramp
			int numberOfColors = 201;
			// Uses 201 points from -1 to 1 in steps of 0.01. Each color is lightened with the same
			// ControlPaint.LightLight(Colormap.Jet(...)) call that UpdateView uses for cells, so
			// the graph and the table share one palette.
			double[] values = NumLib.Linspace(-1, 1, numberOfColors);
			for (int k = 0; k < numberOfColors; k++)
			{
				Color color = ControlPaint.LightLight(Colormap.Jet(values[k]));
				intensityGraph1.ColorScales[0].ColorMap.Add(values[k], color);
				// The end colors also serve as the low and high colors for values outside the
				// range.
				if (k == 0)
					intensityGraph1.ColorScales[0].LowColor = color;
				else if (k == numberOfColors - 1)
					intensityGraph1.ColorScales[0].HighColor = color;
			}

			intensityGraph1.ColorScales[0].CaptionFont = font;

			bSaveTable.Image = HighDPIIcons.SaveAsText;
			bCopyTable.Image = HighDPIIcons.Copy;
			bSaveImage.Image = HighDPIIcons.Save;
			bCopyImage.Image = HighDPIIcons.Copy;

			InitToolTips();
		}

		void UpdateView()
		{
			if (ShowColor)
			{
				numericTable1.DefaultCellStyle.SelectionBackColor = Color.LightGray;
				numericTable1.DefaultCellStyle.SelectionForeColor = Color.Black;
				splitContainer1.Panel2Collapsed = false;
				splitContainer1.Panel2.Show();
				bSaveImage.Enabled = true;
				bCopyImage.Enabled = true;
			}
			else
			{
				numericTable1.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
				numericTable1.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
				splitContainer1.Panel2Collapsed = true;
				splitContainer1.Panel2.Hide();
				bSaveImage.Enabled = false;
				bCopyImage.Enabled = false;
			}

			// The headers are switched off while the data and row-header cells are replaced, and
			// switched back on after the refill.
			numericTable1.ColumnHeadersVisible = false;
			numericTable1.RowHeadersVisible = false;

			// Colors are always sized and derived from the correlation, even when covariance is
			// displayed.
			int n = correlationMatrix.GetLength(0);
			int m = correlationMatrix.GetLength(1);
			cellBackColors = new Color[n, m];

			for (int r = 0; r < n; r++)
			{
				for (int c = 0; c < m; c++)
				{
					var backgroundColor = Color.White;
					if (ShowColor)
					{
						double rcorr = correlationMatrix[r, c];
						// Clamping catches rounding beyond the range, so 1.0000000002 becomes 1. A
						// NaN passes through Math.Min and Math.Max unchanged and fails the check
						// below, so that cell stays white.
						rcorr = Math.Min(rcorr, 1);
						rcorr = Math.Max(rcorr, -1);
						if (rcorr >= -1 && rcorr <= 1)
						{
							Color colorFactor = ControlPaint.LightLight(Colormap.Jet(rcorr));
							backgroundColor = colorFactor;
						}
					}
					else if (r == c)
					{
						backgroundColor = Color.LightGray;

					}
					cellBackColors[r, c] = backgroundColor;
				}
			}

			// copy to data table
			if (Mode == VnaDataCovarianceMode.Covariance)
				numericTable1.Data = covarianceMatrix;
			else
				numericTable1.Data = correlationMatrix;
			numericTable1.Header = header;

			if (header != null)
			{
				// Rows[r] assumes the table already holds at least header.Length rows.
				for (int r = 0; r < header.Length; r++)
				{
					numericTable1.Rows[r].HeaderCell.Value = header[r];
				}
			}

			numericTable1.ColumnHeadersVisible = true;
			numericTable1.RowHeadersVisible = true;

			// color plot
			if (header != null && header.Length > 0)
			{
				colorScale1.Visible = true;
				intensityPlot1.Plot(correlationMatrix, 0, 1, 0, 1, false);
			}
			else
			{
				colorScale1.Visible = false;
				intensityPlot1.ClearData();
			}

		}

		void UpdateNumericFormat()
		{
			numericTable1.NumericFormat = NumericFormat;
		}

		private void cMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateView();
		}

		private void cNumericFormat_TextChanged(object sender, EventArgs e)
		{
			UpdateNumericFormat();
		}

		private void bColor_Click(object sender, EventArgs e)
		{
			ShowColor = !ShowColor;
		}
		#endregion

		bool updateCursor = false;
		/// <summary>
		/// The cursor position is truncated to an integer and clamped into the table. For example,
		/// X = 7.8 with 5 columns gives 7, which becomes 4. The flag skips this path while
		/// numericTable1_CurrentCellChanged is the one moving the cursor.
		/// </summary>
		private void intensityCursor1_AfterMove(object sender, AfterMoveIntensityCursorEventArgs e)
		{
			if (!updateCursor)
			{
				int c = (int)intensityCursor1.XPosition;
				int r = (int)intensityCursor1.YPosition;
				if (numericTable1.ColumnCount > 0 && numericTable1.RowCount > 0)
				{
					c = Math.Max(c, 0);
					c = Math.Min(c, numericTable1.ColumnCount - 1);
					r = Math.Max(r, 0);
					r = Math.Min(r, numericTable1.RowCount - 1);
					numericTable1.CurrentCell = numericTable1.Rows[r].Cells[c];
				}
			}
		}

		private void numericTable1_CurrentCellChanged(object sender, EventArgs e)
		{
			// The flag is set around both position writes so that any AfterMove they cause does
			// not reselect a cell.
			updateCursor = true;
			// With no current cell, the address is (-1, -1), and that value is copied to the
			// cursor as is.
			intensityCursor1.XPosition = numericTable1.CurrentCellAddress.X;
			intensityCursor1.YPosition = numericTable1.CurrentCellAddress.Y;
			updateCursor = false;
		}

		private void intensityGraph1_KeyDown(object sender, KeyEventArgs e)
		{
			// Arrow keys combined with Ctrl or Shift leave the cursor untouched.
			if (e.Control || e.Shift)
				return;
			switch (e.KeyCode)
			{
				case Keys.Left:
					intensityCursor1.MovePreviousX();
					break;
				case Keys.Right:
					intensityCursor1.MoveNextX();
					break;
				case Keys.Up:
					intensityCursor1.MovePreviousY();
					break;
				case Keys.Down:
					intensityCursor1.MoveNextY();
					break;
			}
		}

		/// <summary>
		/// The cursor is hidden so that it is not captured. Panel2, the graph panel, is rendered to
		/// a bitmap in the format picked by the filter.
		/// </summary>
		public void SaveImage()
		{
			// hide cursor
			intensityCursor1.Visible = false;

			var panel = splitContainer1.Panel2;
			System.IO.Stream saveTo;
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png";
			// FilterIndex is 1-based and follows the filter order, so 3 picks PNG as the default.
			// The switch below uses the same numbering.
			sfd.FilterIndex = 3;
			sfd.DefaultExt = "png";
			sfd.RestoreDirectory = true;
			sfd.OverwritePrompt = true;
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				if ((saveTo = sfd.OpenFile()) != null)
				{
					Rectangle rect = new Rectangle(0, 0, panel.Width, panel.Height);
					Bitmap memoryImage = new Bitmap(panel.Width, panel.Height);
					panel.DrawToBitmap(memoryImage, rect);

					switch (sfd.FilterIndex)
					{
						case 1:
							memoryImage.Save(saveTo, System.Drawing.Imaging.ImageFormat.Bmp);
							break;
						case 2:
							memoryImage.Save(saveTo, System.Drawing.Imaging.ImageFormat.Jpeg);
							break;
						case 3:
							memoryImage.Save(saveTo, System.Drawing.Imaging.ImageFormat.Png);
							break;
					}
					saveTo.Close();
				}
			}
			// show cursor
			intensityCursor1.Visible = true;
		}

		/// <summary>
		/// Same capture as SaveImage, with the cursor hidden, but the bitmap goes to the clipboard.
		/// </summary>
		public void CopyImage()
		{
			// hide cursor
			intensityCursor1.Visible = false;

			var panel = splitContainer1.Panel2;
			Rectangle rect = new Rectangle(0, 0, panel.Width, panel.Height);
			Bitmap memoryImage = new Bitmap(panel.Width, panel.Height);
			panel.DrawToBitmap(memoryImage, rect);
			System.Windows.Forms.Clipboard.SetImage(memoryImage);

			// show cursor
			intensityCursor1.Visible = true;
		}

		/// <summary>
		/// Table export is allowed only while labels exist, which is the same condition that shows
		/// the graph.
		/// </summary>
		private bool ExportEnabled
		{
			get { return header != null && header.Length > 0; }
		}

		private void bSaveTable_Click(object sender, EventArgs e)
		{
			if (ExportEnabled) numericTable1.Save();
		}

		/// <summary>
		/// The current selection is saved and every cell is selected so that CopyWithHeader takes
		/// the whole table. The earlier selection is then restored cell by cell.
		/// </summary>
		private void bCopyTable_Click(object sender, EventArgs e)
		{
			if (ExportEnabled)
			{
				int numberOfRows = numericTable1.RowCount;
				int numberOfColumns = numericTable1.ColumnCount;
				bool[,] selected = new bool[numberOfRows, numberOfColumns];

				for (int r = 0; r < numberOfRows; r++)
				{
					for (int c = 0; c < numberOfColumns; c++)
					{
						selected[r, c] = numericTable1.Rows[r].Cells[c].Selected;
						numericTable1.Rows[r].Cells[c].Selected = true;
					}
				}
				numericTable1.CopyWithHeader();
				for (int r = 0; r < numberOfRows; r++)
				{
					for (int c = 0; c < numberOfColumns; c++)
					{
						numericTable1.Rows[r].Cells[c].Selected = selected[r, c];
					}
				}
			}
		}

		private void bSaveImage_Click(object sender, EventArgs e)
		{
			SaveImage();
		}

		private void bCopyImage_Click(object sender, EventArgs e)
		{
			CopyImage();
		}

		private void numericTable1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Header cells arrive with index -1, and the table can hold more cells than
			// cellBackColors while it is being rebuilt. Those cells keep their default color.
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < cellBackColors.GetLength(0) && e.ColumnIndex < cellBackColors.GetLength(1))
				e.CellStyle.BackColor = cellBackColors[e.RowIndex, e.ColumnIndex];
		}

		#region GUI generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStrip1 = new Sellania.GuiControls.MyToolStrip();
			this.labelMode = new System.Windows.Forms.ToolStripLabel();
			this.cMode = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.labelNumericFormat = new System.Windows.Forms.ToolStripLabel();
			this.cNumericFormat = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.bColor = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.bSaveTable = new System.Windows.Forms.ToolStripButton();
			this.bCopyTable = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.bSaveImage = new System.Windows.Forms.ToolStripButton();
			this.bCopyImage = new System.Windows.Forms.ToolStripButton();
			this.numericTable1 = new Sellania.GuiControls.NumericTable();
			this.splitContainer1 = new Sellania.GuiControls.MySplitContainer();
			this.intensityGraph1 = new NationalInstruments.UI.WindowsForms.IntensityGraph();
			this.colorScale1 = new NationalInstruments.UI.ColorScale();
			this.intensityCursor1 = new NationalInstruments.UI.IntensityCursor();
			this.intensityPlot1 = new NationalInstruments.UI.IntensityPlot();
			this.intensityXAxis1 = new NationalInstruments.UI.IntensityXAxis();
			this.intensityYAxis1 = new NationalInstruments.UI.IntensityYAxis();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericTable1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.intensityGraph1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityCursor1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelMode,
            this.cMode,
            this.toolStripSeparator1,
            this.labelNumericFormat,
            this.cNumericFormat,
            this.toolStripSeparator2,
            this.bColor,
            this.toolStripSeparator3,
            this.bSaveTable,
            this.bCopyTable,
            this.toolStripSeparator4,
            this.bSaveImage,
            this.bCopyImage});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(800, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// labelMode
			// 
			this.labelMode.Name = "labelMode";
			this.labelMode.Size = new System.Drawing.Size(41, 22);
			this.labelMode.Text = "Mode:";
			// 
			// cMode
			// 
			this.cMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cMode.Name = "cMode";
			this.cMode.Size = new System.Drawing.Size(121, 25);
			this.cMode.SelectedIndexChanged += new System.EventHandler(this.cMode_SelectedIndexChanged);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// labelNumericFormat
			// 
			this.labelNumericFormat.Name = "labelNumericFormat";
			this.labelNumericFormat.Size = new System.Drawing.Size(97, 22);
			this.labelNumericFormat.Text = "Numeric Format:";
			// 
			// cNumericFormat
			// 
			this.cNumericFormat.Name = "cNumericFormat";
			this.cNumericFormat.Size = new System.Drawing.Size(80, 25);
			this.cNumericFormat.TextChanged += new System.EventHandler(this.cNumericFormat_TextChanged);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// bColor
			// 
			this.bColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.bColor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bColor.Name = "bColor";
			this.bColor.Size = new System.Drawing.Size(40, 22);
			this.bColor.Text = "Color";
			this.bColor.Click += new System.EventHandler(this.bColor_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// bSaveTable
			// 
			this.bSaveTable.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bSaveTable.Name = "bSaveTable";
			this.bSaveTable.Size = new System.Drawing.Size(67, 22);
			this.bSaveTable.Text = "Save Table";
			this.bSaveTable.Click += new System.EventHandler(this.bSaveTable_Click);
			// 
			// bCopyTable
			// 
			this.bCopyTable.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bCopyTable.Name = "bCopyTable";
			this.bCopyTable.Size = new System.Drawing.Size(71, 22);
			this.bCopyTable.Text = "Copy Table";
			this.bCopyTable.Click += new System.EventHandler(this.bCopyTable_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// bSaveImage
			// 
			this.bSaveImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bSaveImage.Name = "bSaveImage";
			this.bSaveImage.Size = new System.Drawing.Size(71, 22);
			this.bSaveImage.Text = "Save Image";
			this.bSaveImage.Click += new System.EventHandler(this.bSaveImage_Click);
			// 
			// bCopyImage
			// 
			this.bCopyImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bCopyImage.Name = "bCopyImage";
			this.bCopyImage.Size = new System.Drawing.Size(75, 22);
			this.bCopyImage.Text = "Copy Image";
			this.bCopyImage.Click += new System.EventHandler(this.bCopyImage_Click);
			// 
			// numericTable1
			// 
			this.numericTable1.AllowUserToResizeColumns = false;
			this.numericTable1.AllowUserToResizeRows = false;
			this.numericTable1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.numericTable1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.numericTable1.Header = new string[0];
			this.numericTable1.Location = new System.Drawing.Point(0, 0);
			this.numericTable1.Name = "numericTable1";
			this.numericTable1.NumericFormat = "";
			this.numericTable1.ReadOnly = true;
			this.numericTable1.RoundModes = new Sellania.GuiControls.RoundMode[0];
			this.numericTable1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.numericTable1.Size = new System.Drawing.Size(800, 400);
			this.numericTable1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.numericTable1.TabIndex = 1;
			this.numericTable1.VirtualMode = true;
			this.numericTable1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.numericTable1_CellFormatting);
			this.numericTable1.CurrentCellChanged += new System.EventHandler(this.numericTable1_CurrentCellChanged);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 25);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.numericTable1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.intensityGraph1);
			this.splitContainer1.Size = new System.Drawing.Size(800, 575);
			this.splitContainer1.SplitterDistance = 400;
			this.splitContainer1.TabIndex = 2;
			// 
			// intensityGraph1
			// 
			this.intensityGraph1.ColorScales.AddRange(new NationalInstruments.UI.ColorScale[] {
			this.colorScale1});
			this.intensityGraph1.Cursors.AddRange(new NationalInstruments.UI.IntensityCursor[] {
			this.intensityCursor1});
			this.intensityGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.intensityGraph1.Location = new System.Drawing.Point(0, 0);
			this.intensityGraph1.Name = "intensityGraph1";
			this.intensityGraph1.PlotAreaColor = System.Drawing.Color.White;
			this.intensityGraph1.Plots.AddRange(new NationalInstruments.UI.IntensityPlot[] {
			this.intensityPlot1});
			this.intensityGraph1.Size = new System.Drawing.Size(800, 171);
			this.intensityGraph1.TabIndex = 1;
			this.intensityGraph1.XAxes.AddRange(new NationalInstruments.UI.IntensityXAxis[] {
			this.intensityXAxis1});
			this.intensityGraph1.YAxes.AddRange(new NationalInstruments.UI.IntensityYAxis[] {
			this.intensityYAxis1});
			this.intensityGraph1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.intensityGraph1_KeyDown);
			// 
			// colorScale1
			// 
			this.colorScale1.Caption = "Correlation";
			this.colorScale1.CaptionBackColor = System.Drawing.Color.Transparent;
			this.colorScale1.Range = new NationalInstruments.UI.Range(-1D, 1D);
			this.colorScale1.RightCaptionOrientation = NationalInstruments.UI.VerticalCaptionOrientation.BottomToTop;
			// 
			// intensityCursor1
			// 
			this.intensityCursor1.Color = System.Drawing.Color.Gray;
			this.intensityCursor1.LabelDisplay = NationalInstruments.UI.IntensityCursorLabelDisplay.XYAndAmplitude;
			this.intensityCursor1.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
			this.intensityCursor1.LabelYFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
			this.intensityCursor1.LabelZFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F3");
			this.intensityCursor1.Plot = this.intensityPlot1;
			this.intensityCursor1.XPosition = 0;
			this.intensityCursor1.YPosition = 0;
			this.intensityCursor1.AfterMove += new NationalInstruments.UI.AfterMoveIntensityCursorEventHandler(this.intensityCursor1_AfterMove);
			// 
			// intensityPlot1
			// 
			this.intensityPlot1.ColorScale = this.colorScale1;
			this.intensityPlot1.XAxis = this.intensityXAxis1;
			this.intensityPlot1.YAxis = this.intensityYAxis1;
			// 
			// intensityXAxis1
			// 
			this.intensityXAxis1.CaptionPosition = NationalInstruments.UI.XAxisPosition.Bottom;
			this.intensityXAxis1.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("F0");
			this.intensityXAxis1.Position = NationalInstruments.UI.XAxisPosition.Bottom;
			this.intensityXAxis1.Visible = false;
			// 
			// intensityYAxis1
			// 
			this.intensityYAxis1.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("F0");
			this.intensityYAxis1.Inverted = true;
			this.intensityYAxis1.Visible = false;
			// 
			// GuiCovarianceViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "GuiCovarianceViewer";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Size = new System.Drawing.Size(800, 600);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericTable1)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.intensityGraph1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityCursor1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private Sellania.GuiControls.MyToolStrip toolStrip1;
		private Sellania.GuiControls.NumericTable numericTable1;
		private System.Windows.Forms.ToolStripComboBox cMode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel labelNumericFormat;
		private System.Windows.Forms.ToolStripComboBox cNumericFormat;
		private Sellania.GuiControls.MySplitContainer splitContainer1;
		private NationalInstruments.UI.WindowsForms.IntensityGraph intensityGraph1;
		private NationalInstruments.UI.ColorScale colorScale1;
		private NationalInstruments.UI.IntensityPlot intensityPlot1;
		private NationalInstruments.UI.IntensityXAxis intensityXAxis1;
		private NationalInstruments.UI.IntensityYAxis intensityYAxis1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton bColor;
		private NationalInstruments.UI.IntensityCursor intensityCursor1;
		private System.Windows.Forms.ToolStripLabel labelMode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton bSaveTable;
		private System.Windows.Forms.ToolStripButton bCopyTable;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton bSaveImage;
		private System.Windows.Forms.ToolStripButton bCopyImage;

		#endregion

		#region Tool-Tips

		/// <summary>
		/// The table tooltip lists TXT and TEX as the save formats, and the image tooltips list the
		/// BMP, JPG and PNG filters that SaveImage offers.
		/// </summary>
		void InitToolTips()
		{
			cMode.ToolTipText = "Mode sets the mode to covariance or correlation.";
			cNumericFormat.ToolTipText = "Numeric Format sets the numeric format.";
			bColor.ToolTipText = "Color shows or hides the graphical representation of the correlation matrix.";
			bSaveTable.ToolTipText = "Save Table saves the current formatted covariance in a file. \r\n\r\nSupported file formats are:\r\n  - Text (*.txt)\r\n  - LaTeX (*.tex)";
			bCopyTable.ToolTipText = "Copy Table copies the current formatted covariance to the clipboard as text.";
			bSaveImage.ToolTipText = "Save Image saves the current covariance to a bitmap file. \r\n\r\nSupported file formats are BMP, JPG and PNG.";
			bCopyImage.ToolTipText = "Copy Image copies the current covariance to the clipboard as bitmap.";
		}

		#endregion
	}
}
