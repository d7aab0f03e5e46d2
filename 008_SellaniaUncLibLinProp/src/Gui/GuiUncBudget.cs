using System.ComponentModel;
using System.Windows.Forms;
using Sellania.UncLib.LinProp.Gui.AdvDataGridView;

namespace Sellania.UncLib.LinProp.Gui
{
    /// <summary>
    /// Shows the uncertainty budget of one UncNumber: a row per input with the columns of
    /// FlatUncBudgetItem, or, when Flat is false, the tree of TreeUncBudgetItem, whose nodes
    /// expand and collapse with a click on their description.
    /// </summary>
    public class GuiUncBudget : UserControl
    {
        private readonly TreeGridView grid = new TreeGridView();
        private UncNumber value;
        private bool flat = true;
        private UnknownIdDecoderDelegate unknownIdDecoder;

        public GuiUncBudget()
        {
            grid.Dock = DockStyle.Fill;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            AddColumn(grid, "Description", null);
            AddColumn(grid, "Distribution", null);
            AddColumn(grid, "Value", "g6");
            AddColumn(grid, "Std. Unc.", "g4");
            AddColumn(grid, "Sensitivity", "g4");
            AddColumn(grid, "Unc. Component", "g4");
            AddColumn(grid, "Percentage (%)", "f2");
            AddColumn(grid, "Dof", "g4");
            // The long ids come last, so the numbers stay in view.
            AddColumn(grid, "ID", null);
            Controls.Add(grid);
        }

        /// <summary>
        /// The number whose budget is shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UncNumber Value
        {
            get { return value; }
            set
            {
                this.value = value;
                UpdateBudget();
            }
        }

        /// <summary>
        /// True shows one row per input; false the budget grouped by the tab-separated parts of
        /// the input descriptions.
        /// </summary>
        public bool Flat
        {
            get { return flat; }
            set
            {
                flat = value;
                UpdateBudget();
            }
        }

        public bool ShowIdColumn
        {
            get { return grid.Columns[8].Visible; }
            set { grid.Columns[8].Visible = value; }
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
            grid.Nodes.Clear();
            foreach (var item in flat ? value.GetFlatUncBudget() : value.GetTreeUncBudget())
            {
                AddItem(null, item);
            }
            grid.ShowNodes();
        }

        /// <summary>
        /// Adds a budget item below parent: a group node (the sub-items below it) shows only its
        /// component and percentage.
        /// </summary>
        private void AddItem(TreeGridNode parent, FlatUncBudgetItem item)
        {
            var tree = item as TreeUncBudgetItem;
            if (tree != null && tree.SubItems != null && tree.SubItems.Length > 0)
            {
                var node = grid.AddNode(parent, tree.ShortDescription, null, null, null, null, item.UncComponent, item.UncPercentage, null, null);
                foreach (var sub in tree.SubItems)
                {
                    AddItem(node, sub);
                }
            }
            else
            {
                string text = tree != null && !string.IsNullOrEmpty(tree.ShortDescription) ? tree.ShortDescription : Describe(unknownIdDecoder, item.ID, item.Description);
                grid.AddNode(parent, text, item.Distribution, item.InputValue, item.InputStdUnc, item.Sensitivity,
                    item.UncComponent, item.UncPercentage, item.Dof, item.ID.ToString());
            }
        }

        /// <summary>
        /// The description on one line (its tab-separated parts joined by ", "); the decoder names
        /// an input without one.
        /// </summary>
        internal static string Describe(UnknownIdDecoderDelegate decoder, Sellania.UncLib.Core.Unc.InputId id, string description)
        {
            if (string.IsNullOrEmpty(description) && decoder != null)
            {
                description = decoder(id);
            }
            return description?.Replace("\t", ", ");
        }

        /// <summary>
        /// Adds a read-only column; format is the number format of its cells.
        /// </summary>
        internal static void AddColumn(DataGridView grid, string header, string format)
        {
            int i = grid.Columns.Add("c" + grid.Columns.Count, header);
            grid.Columns[i].DefaultCellStyle.Format = format;
            grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
        }
    }
}
