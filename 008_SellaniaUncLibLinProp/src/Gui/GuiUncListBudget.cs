using System.ComponentModel;
using System.Windows.Forms;
using Sellania.UncLib.LinProp.Gui.AdvDataGridView;

namespace Sellania.UncLib.LinProp.Gui
{
    /// <summary>
    /// Shows the uncertainty budgets of several UncNumbers side by side: a row per input of any
    /// of them, with its component and percentage for each value, headed by its info.
    /// </summary>
    public class GuiUncListBudget : UserControl
    {
        private readonly TreeGridView grid = new TreeGridView();
        private string[] infos = new string[0];
        private UncNumber[] values = new UncNumber[0];
        private UnknownIdDecoderDelegate unknownIdDecoder;

        public GuiUncListBudget()
        {
            grid.Dock = DockStyle.Fill;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            grid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // Mono does not size the headers to their lines; UpdateBudget sets the height.
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            Controls.Add(grid);
        }

        /// <summary>
        /// One header per value, put before its column titles.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] Infos
        {
            get { return infos; }
            set
            {
                infos = value;
                UpdateBudget();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UncNumber[] Values
        {
            get { return values; }
            set
            {
                values = value;
                UpdateBudget();
            }
        }

        /// <summary>
        /// Gives the description of an input that has none.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnknownIdDecoderDelegate UnknownIdDecoder
        {
            get { return unknownIdDecoder; }
            set
            {
                unknownIdDecoder = value;
                UpdateBudget();
            }
        }

        private void UpdateBudget()
        {
            int n = values.Length;
            grid.Nodes.Clear();
            grid.Columns.Clear();
            GuiUncBudget.AddColumn(grid, "Description", null);
            for (int i = 0; i < n; i++)
            {
                string info = i < infos.Length ? infos[i] : "";
                GuiUncBudget.AddColumn(grid, info + "Unc. Component", "g4");
                GuiUncBudget.AddColumn(grid, info + "Percentage (%)", "f2");
            }
            GuiUncBudget.AddColumn(grid, "ID", null);
            int lines = 1;
            foreach (DataGridViewColumn c in grid.Columns)
            {
                lines = System.Math.Max(lines, c.HeaderText.Split('\n').Length);
            }
            grid.ColumnHeadersHeight = lines * grid.Font.Height + 8;
            foreach (var item in ((UncList)values).GetFlatUncListBudget())
            {
                var cells = new object[1 + 2 * n];
                for (int i = 0; i < n; i++)
                {
                    cells[2 * i] = item.UncComponent[i];
                    cells[1 + 2 * i] = item.UncPercentage[i];
                }
                cells[2 * n] = item.ID.ToString();
                grid.AddNode(null, GuiUncBudget.Describe(unknownIdDecoder, item.ID, item.Description), cells);
            }
            grid.ShowNodes();
        }
    }
}
