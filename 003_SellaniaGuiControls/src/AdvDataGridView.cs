using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// A grid bound to a DataTable of its own, which copies its selected cells with the headers
    /// and saves the table, as shown, to a text or LaTeX file. Its context menu offers both.
    /// </summary>
    public class AdvDataGridView : DataGridView
    {
        private DataTable dataTableSource = new DataTable();

        /// <summary>
        /// Set by subclasses while they change the table from code.
        /// </summary>
        protected bool edit = false;

        public AdvDataGridView()
        {
            DataSource = dataTableSource;
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add("Copy", HighDPIIcons.Copy, delegate { CopyWithHeader(); });
            ContextMenuStrip.Items.Add("Save ...", HighDPIIcons.SaveAsText, delegate { Save(); });
        }

        /// <summary>
        /// The table the grid shows; never null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataTableSource
        {
            get { return dataTableSource; }
        }

        public new void BeginInit()
        {
            ((ISupportInitialize)this).BeginInit();
        }

        public new void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }

        /// <summary>
        /// Copies the selected cells to the clipboard as tab-separated text, headers included.
        /// </summary>
        public void CopyWithHeader()
        {
            DataGridViewClipboardCopyMode mode = ClipboardCopyMode;
            ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            DataObject data = GetClipboardContent();
            ClipboardCopyMode = mode;
            if (data != null)
            {
                Clipboard.SetDataObject(data);
            }
        }

        public void Save()
        {
            Save(null);
        }

        /// <summary>
        /// Asks for a text (*.txt) or LaTeX (*.tex) file, proposing fileName, and saves the table
        /// to it.
        /// </summary>
        public void Save(string fileName)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Text (*.txt)|*.txt|LaTeX (*.tex)|*.tex";
                sfd.FilterIndex = 1;
                sfd.OverwritePrompt = true;
                if (!string.IsNullOrEmpty(fileName))
                {
                    sfd.FileName = fileName;
                }
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    if (sfd.FilterIndex == 2 || Path.GetExtension(sfd.FileName).ToLower() == ".tex")
                    {
                        SaveLaTexFile(sfd.FileName);
                    }
                    else
                    {
                        SaveTextFile(sfd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the visible columns as tab-separated text: the headers, then each row as its
        /// cells are shown.
        /// </summary>
        public void SaveTextFile(string fileName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string[] line in Lines())
            {
                sb.AppendLine(string.Join("\t", line));
            }
            File.WriteAllText(fileName, sb.ToString());
        }

        /// <summary>
        /// Writes the visible columns as a LaTeX tabular, the headers in the first row.
        /// </summary>
        public void SaveLaTexFile(string fileName)
        {
            StringBuilder sb = new StringBuilder();
            bool header = true;
            foreach (string[] line in Lines())
            {
                if (header)
                {
                    sb.AppendLine("\\begin{tabular}{" + new string('r', line.Length) + "}");
                    sb.AppendLine("\\hline");
                }
                for (int i = 0; i < line.Length; i++)
                {
                    line[i] = line[i].Replace("\\", "\\textbackslash{}").Replace("&", "\\&").Replace("%", "\\%")
                        .Replace("_", "\\_").Replace("#", "\\#").Replace("$", "\\$");
                }
                sb.AppendLine(string.Join(" & ", line) + " \\\\");
                if (header)
                {
                    sb.AppendLine("\\hline");
                    header = false;
                }
            }
            sb.AppendLine("\\hline");
            sb.AppendLine("\\end{tabular}");
            File.WriteAllText(fileName, sb.ToString());
        }

        /// <summary>
        /// The header texts, then the formatted cells of every row, of the visible columns in
        /// display order.
        /// </summary>
        private List<string[]> Lines()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn c in Columns)
            {
                if (c.Visible)
                {
                    columns.Add(c);
                }
            }
            columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            List<string[]> lines = new List<string[]>();
            lines.Add(columns.ConvertAll(c => c.HeaderText).ToArray());
            for (int r = 0; r < Rows.Count; r++)
            {
                if (!Rows[r].IsNewRow)
                {
                    lines.Add(columns.ConvertAll(c => Convert.ToString(Rows[r].Cells[c.Index].FormattedValue)).ToArray());
                }
            }
            return lines;
        }
    }
}
