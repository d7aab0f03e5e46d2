/*
 * Lets the user edit one complex reference impedance per port in a grid whose rows live in the
 * grid's DataTableSource. Setting PortZr keeps the given array as the original values, resizes the
 * table to one row per port and fills each row with the port label and the real and imaginary
 * parts. Ports must be set first, because every row's label is read from Ports[n]. The toolbar
 * buttons refill all rows with the originals, with 50 + j0 or with 75 + j0, and reading PortZr
 * builds a new array from whatever the rows hold.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using Sellania.UncLib.Optimization;
using Sellania.UncLib.Core;
using Sellania.GuiControls;

namespace Sellania.Vna.Data.Gui
{
    public partial class GuiVnaChangePortZrDialog : MyForm
    {
        /// <summary>
        /// Port count taken from the last array given to PortZr; the toolbar buttons rebuild this
        /// many rows.
        /// </summary>
        private int nports;
        /// <summary>
        /// The array reference passed to the PortZr setter, which the Original button restores
        /// from.
        /// </summary>
        private Complex<Number>[] oldPortZr;

        public GuiVnaChangePortZrDialog()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Must have at least as many entries as the array assigned to PortZr, or filling rows
        /// indexes past its end.
        /// </summary>
        public VnaPortDescription[] Ports { get; set; }

        public Complex<Number>[] PortZr
        {
            get
            {
                int rows = table.Rows.Count;
                Complex<Number>[] result = new Complex<Number>[rows];

                for (int rowIndex = 0; rowIndex < rows; rowIndex++)
                {
                    // A cell that is not a double, such as an emptied cell, falls back to the
                    // grid's displayed defaults of 50 for the real part and 0 for the imaginary
                    // part. For example, an empty real cell with 12.5 in the imaginary cell yields
                    // 50 + j12.5.
                    double Zr = (table.Rows[rowIndex][1] is double) ? (double)table.Rows[rowIndex][1] : 50.0;
                    double Zi = (table.Rows[rowIndex][2] is double) ? (double)table.Rows[rowIndex][2] : 0.0;
                    result[rowIndex] = new Complex<Number>(Zr, Zi);
                }

                return result;
            }
            set
            {
                oldPortZr = value;
                nports = oldPortZr.Length;
                // Rows are only rebuilt when the count differs; otherwise the existing rows are
                // overwritten in place.
                if (table.Rows.Count != nports)
                {
                    table.Rows.Clear();

                    for (int n = 0; n < nports; n++)
                    {
                        table.Rows.Add(table.NewRow());
                    }
                }

                for (int n = 0; n < nports; n++)
                {
                    table.Rows[n].ItemArray = new object[] { Ports[n].ToString(), oldPortZr[n].real.Value, oldPortZr[n].imag.Value };
                }
            }
        }

        /// <summary>
        /// Runs after InitializeComponent so the designer's grid columns exist to be bound to the
        /// three table columns by name.
        /// </summary>
        private void Init()
        {
            dgvPortZr.AutoGenerateColumns = false;

            dgvPortZr.AllowUserToAddRows = false;
            dgvPortZr.AllowUserToDeleteRows = false;

            dgvPortZr.ContextMenuStrip = null;

            dgvPortZr.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvPortZr.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            table.Columns.Clear();
            table.Columns.Add("PortsOld", typeof(string));
            table.Columns.Add("ZrReal", typeof(double));
            table.Columns.Add("ZrImag", typeof(double));

            ColumnPortsOld.DataPropertyName = "PortsOld";
            ColumnPortsOld.ReadOnly = true;
            ColumnPortsOld.DefaultCellStyle.BackColor = Color.LightGray;

            ColumnZrReal.DataPropertyName = "ZrReal";
            ColumnZrImag.DataPropertyName = "ZrImag";

            ColumnPortsOld.Width = HighDPI.ScaleValueX(50);
        }

        /// <summary>
        /// Every member reads and writes rows through this table, so grid edits are what PortZr
        /// returns.
        /// </summary>
        private DataTable table
        {
            get
            {
                return dgvPortZr.DataTableSource;
            }
        }

        private void bOriginal_Click(object sender, EventArgs e)
        {
            nports = oldPortZr.Length;
            if (table.Rows.Count != nports)
            {
                table.Rows.Clear();

                for (int n = 0; n < nports; n++)
                {
                    table.Rows.Add(table.NewRow());
                }
            }

            for (int n = 0; n < nports; n++)
            {
                table.Rows[n].ItemArray = new object[] { Ports[n], oldPortZr[n].real.Value, oldPortZr[n].imag.Value };
            }

            this.Validate();
        }

        private void b50Ohm_Click(object sender, EventArgs e)
        {
            nports = oldPortZr.Length;
            if (table.Rows.Count != nports)
            {
                table.Rows.Clear();

                for (int n = 0; n < nports; n++)
                {
                    table.Rows.Add(table.NewRow());
                }
            }

            for (int n = 0; n < nports; n++)
            {
                // Resets every port to 50 + j0 while keeping each port label.
                table.Rows[n].ItemArray = new object[] { Ports[n].ToString(), 50, 0 };
            }

            this.Validate();
        }

        private void b75Ohm_Click(object sender, EventArgs e)
        {
            nports = oldPortZr.Length;
            if (table.Rows.Count != nports)
            {
                table.Rows.Clear();

                for (int n = 0; n < nports; n++)
                {
                    table.Rows.Add(table.NewRow());
                }
            }

            for (int n = 0; n < nports; n++)
            {
                // Same as the 50 Ohm button but with 75 + j0.
                table.Rows[n].ItemArray = new object[] { Ports[n].ToString(), 75, 0 };
            }

            this.Validate();
        }

        private void dgvPortZr_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        /// <summary>
        /// Detaching the Cancel button while a cell is edited keeps Escape from pressing Cancel
        /// mid-edit.
        /// </summary>
        private void dgvPortZr_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            this.CancelButton = null;
        }

        private void dgvPortZr_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Clears any error text left on the row once its edit finishes.
            dgvPortZr.Rows[e.RowIndex].ErrorText = string.Empty;

            this.CancelButton = buttonCancel;

            // If OK had been disabled, both buttons are enabled again.
            if (!buttonOK.Enabled)
            {
                buttonCancel.Enabled = true;
                buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes after this Validate call.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Validate();
        }
    }
}
