/*
 * Provides a dialog for remapping the ports of a VNA. A grid bound to a two-column DataTable shows
 * each original port description as read-only text next to an editable new description. The Ports
 * setter stores the original array, sizes the table to match and fills both columns, and the Ports
 * getter turns the edited column back into VnaPortDescription objects. The toolbar handlers
 * (Clear, Original, Reverse and the mixed-mode presets) all rewrite the second column from
 * portsOld, so Ports must be assigned before any of them run. Cell validation with a regular
 * expression disables OK and Cancel while an entry is invalid, and the edit begin/end handlers
 * swap the form's CancelButton.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Sellania.GuiControls;
using Sellania.Vna.Data;

namespace Sellania.Vna.Data.Gui
{
	/// <summary>
	/// GUI-Dialog to select the port description of a VNA.
	/// This class provides a DataGridView with two columns,
	/// which have the headers 'Port' (read-only) and 'New Port'
	/// (read-write). Additionaly, buttons are supllied to select
	/// the original port configuration ('Original') or a reversed
	/// port configuration ('Reverse').
	/// </summary>
	/// <include file='..\DocumentationSellaniaProduction.xml' path='doc/members/member[@name="Common_Calibration_GUI_ChangePortAssignmentDialog_DataTable"]/*'/>
	/// <include file='..\DocumentationSellaniaProduction.xml' path='doc/members/member[@name="Common_Calibration_GUI_ChangePortAssignmentDialog_PortArrangement"]/*'/>
	/// <include file='..\DocumentationSellaniaProduction.xml' path='doc/members/member[@name="Common_Calibration_GUI_ChangePortAssignmentDialog_Example"]/*'/>
	public class GuiVnaChangePortAssignmentDialog: MyForm
	{
		/// <summary>
		/// Set only by the Ports setter as portsOld.Length; every fill routine uses it to size the
		/// table and bound its loops.
		/// </summary>
		private int nports; //number of ports
		/// <summary>
		/// The array assigned through Ports, held by reference and never copied; null until Ports
		/// is set, and every toolbar handler dereferences it.
		/// </summary>
		private VnaPortDescription[] portsOld; //original port configuration
		/// <summary>
		/// False by default; besides the toolbar layout it also selects which regular expression
		/// the cell validation applies.
		/// </summary>
		private bool mixedModeVisible; //true -> Mixed-Mode-Button is visible

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private MyToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton bOriginal;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparatorClear;
    private System.Windows.Forms.ToolStripButton bReverse;
    private MySplitContainer splitContainer1;
    private AdvDataGridView dgvPorts;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPortsOld;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPortsNew;
    private System.Windows.Forms.ToolStripButton bClear;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparatorMixedMode;
    /// <summary>
    /// The main part of this split button applies the default pattern, and each drop-down item
    /// applies one fixed preset whose Enabled state depends on the port count.
    /// </summary>
    private System.Windows.Forms.ToolStripSplitButton bMixedMode;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1d1c;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1d2d1c2c;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1d1c2d2c;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1d1c2s;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1s2d2c;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1d1c2s3s;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1s2d2c3s;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1s2s3d3c;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1s2s;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1s2s3s;
    private System.Windows.Forms.ToolStripMenuItem bMixedMode_1s2s3s4s;

    /// <summary>
    /// Get and set the port configuration as array of VnaPortDescription-objects.
    /// </summary>
    public VnaPortDescription[] Ports
    {
      get
      {
        //get rows count (=count of single-ended ports)
        int n = table.Rows.Count;

        //make new array of VnaPortDescription-objects
        VnaPortDescription[] p = new VnaPortDescription[n];
        // The array length follows the table's row count, not nports, so it always matches what
        // the grid shows.
        for (int i = 0; i < n; i++) //for each row/port
        {
          // Cells emptied by Clear or SetVnaPortDescriptions hold DBNull rather than a string, so
          // those rows come back as the explicit conversion of -1.
          p[i] = (table.Rows[i][1] is string) ? //is string-object ('New Port' column)?
              new VnaPortDescription((string)table.Rows[i][1]) :
              (VnaPortDescription)(-1); //not available
        }

        return p; //return
      }
      set
      {
        // A null value throws here when Length is read, before the table is touched.
        portsOld = value;
        nports = portsOld.Length;

        // Rows are rebuilt only when the count differs; otherwise the existing rows are reused and
        // simply overwritten below.
        if (table.Rows.Count != nports)
        {
          table.Rows.Clear();
          for (int i = 0; i < nports; i++)
          {
            table.Rows.Add(table.NewRow());
          }
        }

        for (int i = 0; i < nports; i++)
        {
          // Both columns start with the same text, so reading Ports without any edits returns the
          // original descriptions.
          table.Rows[i].ItemArray = new object[] { portsOld[i].ToString(), portsOld[i].ToString() };
        }
        // The default mixed-mode pattern replaces the just-written column, so MixedModeVisible
        // must be set before Ports for that to happen and for the preset items to be enabled
        // correctly.
        if (MixedModeVisible)
        {
          EnableDisableMixedModeSubItems();
          SetDefaultMixedModeVnaPortDescriptions();
        }
      }
    }

    /// <summary>
    /// Enables only the presets whose entry count equals nports; for example, nports = 3 enables
    /// '1d, 1c, 2s', '1s, 2d, 2c' and '1s, 2s, 3s', and any count other than 2, 3 or 4 disables
    /// every preset. It is called only from the Ports setter.
    /// </summary>
    private void EnableDisableMixedModeSubItems()
    {
      bool nports2 = (nports == 2);
      bool nports3 = (nports == 3);
      bool nports4 = (nports == 4);

      bMixedMode_1d1c.Enabled = nports2;
      
      bMixedMode_1d2d1c2c.Enabled = nports4;
      bMixedMode_1d1c2d2c.Enabled = nports4;

      bMixedMode_1d1c2s.Enabled = nports3;
      bMixedMode_1s2d2c.Enabled = nports3;

      bMixedMode_1d1c2s3s.Enabled = nports4;
      bMixedMode_1s2d2c3s.Enabled = nports4;
      bMixedMode_1s2s3d3c.Enabled = nports4;

      bMixedMode_1s2s.Enabled = nports2;
      bMixedMode_1s2s3s.Enabled = nports3;
      bMixedMode_1s2s3s4s.Enabled = nports4;
    }

    /// <summary>
    /// To show (true) or hide (false) mixed-mode options.
    /// </summary>
    public bool MixedModeVisible
		{
			get { return mixedModeVisible; }
			// Only toggles toolbar visibility; it neither reapplies the default pattern nor
			// updates which presets are enabled.
			set
			{
				mixedModeVisible = value;
        EnableDisableMixedMode(value);
			}
		}

		/// <summary>
		/// Clear and the mixed-mode button are never shown together: Clear and its separator appear
		/// only when mixed mode is hidden.
		/// </summary>
		private void EnableDisableMixedMode(bool value)
		{
			bClear.Visible = !value;
			toolStripSeparatorClear.Visible = !value;
			toolStripSeparatorMixedMode.Visible = value;
			bMixedMode.Visible = value;
		}

    /// <summary>
    /// For internal use only.
    /// </summary>
		public GuiVnaChangePortAssignmentDialog()
		{
			// InitializeComponent must run first, because Init configures the grid and columns
			// that it creates.
			InitializeComponent();
			Init();
		}

    /// <summary>
    /// Initialize DataGridView an associated objects.
    /// </summary>
    private void Init()
    {
      // Turning off generated columns makes the binding use the two designer columns, matched to
      // the table through DataPropertyName.
      dgvPorts.AutoGenerateColumns = false;
      dgvPorts.AllowUserToAddRows = false;
      dgvPorts.AllowUserToDeleteRows = false;
      dgvPorts.ContextMenuStrip = null;

      //header styles
      dgvPorts.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

      //cell styles
      dgvPorts.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

      //table
      table.Columns.Clear();
      // These names must match the DataPropertyName values below; index 1 ('PortsNew') is the
      // column that the getter, validation and fill routines address.
      table.Columns.Add("PortsOld", typeof(string));
      table.Columns.Add("PortsNew", typeof(string));

      //columns
      ColumnPortsOld.DataPropertyName = "PortsOld";
      ColumnPortsOld.ReadOnly = true;
      ColumnPortsOld.DefaultCellStyle.BackColor = Color.LightGray;
      ColumnPortsNew.DataPropertyName = "PortsNew";

      //mixed mode button
      EnableDisableMixedMode(MixedModeVisible); //show?
    }

    /// <summary>
    /// Reads the grid's DataTableSource on each access; every method treats it as the table bound
    /// to the grid.
    /// </summary>
    private System.Data.DataTable table
    {
      get { return dgvPorts.DataTableSource; }
    }

    /// <summary>
    /// Clears the 'New Port' cells of the dataGridView.
    /// </summary>
    private void bClear_Click(object sender, EventArgs e)
    {
      // Each toolbar handler first resizes the table to nports rows, the same way the Ports setter
      // does.
      if (table.Rows.Count != nports)
      {
        table.Rows.Clear();
        for (int i = 0; i < nports; i++)
        {
          table.Rows.Add(table.NewRow());
        }
      }


      for (int i = 0; i < nports; i++)
      {
        // DBNull leaves the cell empty; with mixed mode hidden an empty entry passes validation,
        // and the getter later maps it to the conversion of -1.
        table.Rows[i].ItemArray = new object[] { portsOld[i].ToString(), DBNull.Value };
      }
      Validate();
    }

    /// <summary>
    /// Copies values from 'Port' column to 'New Port' column.
    /// </summary>
    private void bOriginal_Click(object sender, EventArgs e)
    {
      if (table.Rows.Count != nports)
      {
        table.Rows.Clear();
        for (int i = 0; i < nports; i++)
        {
          table.Rows.Add(table.NewRow());
        }
      }


      for (int i = 0; i < nports; i++)
      {
        table.Rows[i].ItemArray = new object[] { portsOld[i].ToString(), portsOld[i].ToString() };
      }
      Validate();
    }

    /// <summary>
    /// Inverts the port order of 'Port' and writes them to the 'New Port' column.
    /// </summary>
    private void bReverse_Click(object sender, EventArgs e)
    {
      if (table.Rows.Count != nports)
      {
        table.Rows.Clear();
        for (int i = 0; i < nports; i++)
        {
          table.Rows.Add(table.NewRow());
        }
      }


      for (int i = 0; i < nports; i++)
      {
        // Takes the port number from the mirrored index but keeps row i's own mode; with 4 ports,
        // row 0 gets portsOld[3]'s port number with portsOld[0]'s mode, and row 3 gets
        // portsOld[0]'s number with portsOld[3]'s mode.
        table.Rows[i].ItemArray = new object[] { portsOld[i].ToString(), new VnaPortDescription(portsOld[portsOld.Length - i - 1].Port, portsOld[i].Mode).ToString() };
      }
      Validate();
    }

    /// <summary>
    /// Validate user input.
    /// </summary>
    private void dgvPorts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      // The read-only 'Port' column is index 0, so only edits to index 1 are checked.
      if (e.ColumnIndex != 1) return; //only column 'New Port' is validated

      string s = e.FormattedValue.ToString();

      Regex re;
      // With mixed mode shown, an entry must be 1 to 9999 with an optional 's', 'd' or 'c', so
      // "12s" passes and an empty cell fails. With it hidden, the whole group is optional, so an
      // empty cell passes while "12s", "0" and "10000" fail.
      if (MixedModeVisible)
        re = new Regex(@"^([1-9][0-9]{0,3}[sdc]?)$"); //regular expression for number with [1,9999] and optional trailing character ('s', 'd' or 'c')
      else
        re = new Regex(@"^([1-9][0-9]{0,3})?$"); //regular expression for number with [1,9999]

      Match m = re.Match(s);
      if (!m.Success)
      {
        string examples = MixedModeVisible ? "'1', '2', '3', ..., '1s', '1d', '1c', ..." : "'1', '2', '3', ...";
        dgvPorts.Rows[e.RowIndex].ErrorText = "Unknown VNA port description.\nValid examples: " + examples;
        // Cancelling keeps the cell in edit mode until a valid value is entered; OK and Cancel
        // stay disabled until CellEndEdit runs.
        e.Cancel = true;

        buttonCancel.Enabled = false; //disable abort button
        buttonOK.Enabled = false; //disable OK button
      }

    }

    /// <summary>
    /// Disables cancel button on entering edit mode to allow changing the cell content.
    /// </summary>
    private void dgvPorts_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      // With no CancelButton set, pressing Escape reaches the grid and aborts the cell edit
      // instead of clicking Cancel and closing the dialog.
      CancelButton = null; //disable cancel button
    }

    /// <summary>
    /// Removes error-msg in case it was set during edit process and enables the cancel button
    /// after leaving edit mode.
    /// </summary>
    private void dgvPorts_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // Clears any error text left by a failed validation on this row.
      dgvPorts.Rows[e.RowIndex].ErrorText = string.Empty; //reset error message

      CancelButton = buttonCancel; //enable cancel button

      //if last value was validated successfully, enable the cancel and ok button again
      if (!buttonOK.Enabled)
      {
        buttonCancel.Enabled = true; //enable cancel button
        buttonOK.Enabled = true; //enable OK button
      }

    }

    /// <summary>
    /// Sets the values of the 'New Ports' column of the DataGridView according to the
    /// array p with VnaPortDescription objects.
    /// </summary>
    /// <param name="p">Array of VnaPortDescription objects.</param>
    private void SetVnaPortDescriptions(VnaPortDescription[] p)
    {
      // Row i gets p[i]; rows beyond p's length get DBNull, entries of p beyond nports are
      // ignored, and a null p clears every 'New Port' cell. For example, a two-entry array with
      // nports = 4 leaves rows 2 and 3 empty.
      int n=0;

      //clear/init data table
      if (table.Rows.Count != nports)
      {
        table.Rows.Clear();
        for (int i = 0; i < nports; i++)
        {
          table.Rows.Add(table.NewRow());
        }
      }
      n = (p != null) ? p.Length : 0;

      for (int i = 0; i < nports; i++)
      {
        object [] o = new object[2];
        o[0] = portsOld[i].ToString();
        if (i < n)
          o[1] = p[i].ToString();
        else
          o[1] = DBNull.Value;
        table.Rows[i].ItemArray = o;
      }
      Validate();
    }

    /// <summary>
    /// Sets the values of the 'New Ports' column of the DataGridView to the two-port, four-port or
    /// all single-ended port standard pattern.
    /// </summary>
    private void SetDefaultMixedModeVnaPortDescriptions()
    {
      // If every original port is single-ended, consecutive rows get d/c pairs and an odd leftover
      // gets mode s; for nports = 5 the result is 1d, 1c, 2d, 2c, 3s. Otherwise every row becomes
      // 1s … ns. With nports = 0 an empty array is passed on.
      VnaPortDescription[] p = new VnaPortDescription[nports];
      if (VnaPortDescription.AreAllPortsSingleEnded(portsOld))
      {
        for (int i = 0; i < nports / 2; i++)
        {
          p[2*i] = new VnaPortDescription(i+1, VnaPortMode.d);
          p[2*i + 1] = new VnaPortDescription(i+1, VnaPortMode.c);
        }
        if (nports % 2 > 0)
        {
          p[nports-1] = new VnaPortDescription(nports/2+1, VnaPortMode.s);
        }
      }
      else
      {
        for (int i = 0; i < nports; i++)
          p[i] = new VnaPortDescription(i+1, VnaPortMode.s); //s-parameter
      }
      SetVnaPortDescriptions(p);
    }

    /// <summary>
    /// Fires only for the main part of the split button, not for its drop-down items.
    /// </summary>
    private void bMixedMode_ButtonClick(object sender, EventArgs e)
    {
      SetDefaultMixedModeVnaPortDescriptions();
    }

    /// <summary>
    /// Each preset handler passes a fixed array whose length matches the port count that
    /// EnableDisableMixedModeSubItems enables it for.
    /// </summary>
    private void bMixedMode_1d1c_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.d),
        new VnaPortDescription(1, VnaPortMode.c)
      });
    }

    /// <summary>
    /// Pairs are grouped by port here (1d, 1c, 2d, 2c); the next handler groups them by mode (1d,
    /// 2d, 1c, 2c).
    /// </summary>
    private void bMixedMode_1d1c2d2c_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.d),
        new VnaPortDescription(1, VnaPortMode.c),
        new VnaPortDescription(2, VnaPortMode.d),
        new VnaPortDescription(2, VnaPortMode.c)
      });
    }

    private void bMixedMode_1d2d1c2c_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.d),
        new VnaPortDescription(2, VnaPortMode.d),
        new VnaPortDescription(1, VnaPortMode.c),
        new VnaPortDescription(2, VnaPortMode.c)
      });
    }

    private void bMixedMode_1s2d2c_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.s),
        new VnaPortDescription(2, VnaPortMode.d),
        new VnaPortDescription(2, VnaPortMode.c)
      });
    }

    private void bMixedMode_1d1c2s_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.d),
        new VnaPortDescription(1, VnaPortMode.c),
        new VnaPortDescription(2, VnaPortMode.s)
      });
    }

    private void bMixedMode_1s2s3d3c_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.s),
        new VnaPortDescription(2, VnaPortMode.s),
        new VnaPortDescription(3, VnaPortMode.d),
        new VnaPortDescription(3, VnaPortMode.c)
      });
    }

    private void bMixedMode_1s2d2c3s_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.s),
        new VnaPortDescription(2, VnaPortMode.d),
        new VnaPortDescription(2, VnaPortMode.c),
        new VnaPortDescription(3, VnaPortMode.s)
      });
    }

    private void bMixedMode_1d1c2s3s_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.d),
        new VnaPortDescription(1, VnaPortMode.c),
        new VnaPortDescription(2, VnaPortMode.s),
        new VnaPortDescription(3, VnaPortMode.s)
      });
    }

    private void bMixedMode_1s2s_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.s),
        new VnaPortDescription(2, VnaPortMode.s)
      });
    }

    private void bMixedMode_1s2s3s_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.s),
        new VnaPortDescription(2, VnaPortMode.s),
        new VnaPortDescription(3, VnaPortMode.s)
      });
    }

    private void bMixedMode_1s2s3s4s_Click(object sender, EventArgs e)
    {
      SetVnaPortDescriptions(new VnaPortDescription[] { 
        new VnaPortDescription(1, VnaPortMode.s),
        new VnaPortDescription(2, VnaPortMode.s),
        new VnaPortDescription(3, VnaPortMode.s),
        new VnaPortDescription(4, VnaPortMode.s)
      });
    }

    /// <summary>
    /// Checks all data before returning.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      // buttonOK has DialogResult OK, so the form closes after this handler runs validation on the
      // current control.
      Validate();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Disposes the container created at the start of InitializeComponent.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls, wires every click and grid event handler, and sets AcceptButton and
    /// CancelButton; the grid's edit handlers later swap CancelButton between null and
    /// buttonCancel.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.toolStrip1 = new MyToolStrip();
      this.bClear = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparatorClear = new System.Windows.Forms.ToolStripSeparator();
      this.bOriginal = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.bReverse = new System.Windows.Forms.ToolStripButton();
      this.splitContainer1 = new MySplitContainer();
      this.dgvPorts = new AdvDataGridView();
      this.ColumnPortsOld = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnPortsNew = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.toolStripSeparatorMixedMode = new System.Windows.Forms.ToolStripSeparator();
      this.bMixedMode = new System.Windows.Forms.ToolStripSplitButton();
      this.bMixedMode_1d1c = new System.Windows.Forms.ToolStripMenuItem();
      this.bMixedMode_1d2d1c2c = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.bMixedMode_1d1c2d2c = new System.Windows.Forms.ToolStripMenuItem();
      this.bMixedMode_1d1c2s = new System.Windows.Forms.ToolStripMenuItem();
      this.bMixedMode_1s2d2c = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.bMixedMode_1d1c2s3s = new System.Windows.Forms.ToolStripMenuItem();
      this.bMixedMode_1s2d2c3s = new System.Windows.Forms.ToolStripMenuItem();
      this.bMixedMode_1s2s3d3c = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.bMixedMode_1s2s = new System.Windows.Forms.ToolStripMenuItem();
      this.bMixedMode_1s2s3s = new System.Windows.Forms.ToolStripMenuItem();
      this.bMixedMode_1s2s3s4s = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvPorts)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(200, 8);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 5;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(112, 8);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 4;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.bClear,
        this.toolStripSeparatorClear,
        this.bOriginal,
        this.toolStripSeparator2,
        this.bReverse,
        this.toolStripSeparatorMixedMode,
        this.bMixedMode});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(284, 25);
      this.toolStrip1.TabIndex = 6;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // bClear
      // 
      this.bClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.bClear.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.bClear.Name = "bClear";
      this.bClear.Size = new System.Drawing.Size(38, 22);
      this.bClear.Text = "Clear";
      this.bClear.Click += new System.EventHandler(this.bClear_Click);
      // 
      // toolStripSeparatorClear
      // 
      this.toolStripSeparatorClear.Name = "toolStripSeparator1";
      this.toolStripSeparatorClear.Size = new System.Drawing.Size(6, 25);
      // 
      // bOriginal
      // 
      this.bOriginal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.bOriginal.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.bOriginal.Name = "bOriginal";
      this.bOriginal.Size = new System.Drawing.Size(53, 22);
      this.bOriginal.Text = "Original";
      this.bOriginal.Click += new System.EventHandler(this.bOriginal_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // bReverse
      // 
      this.bReverse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.bReverse.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.bReverse.Name = "bReverse";
      this.bReverse.Size = new System.Drawing.Size(51, 22);
      this.bReverse.Text = "Reverse";
      this.bReverse.Click += new System.EventHandler(this.bReverse_Click);
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainer1.IsSplitterFixed = true;
      this.splitContainer1.Location = new System.Drawing.Point(0, 25);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.dgvPorts);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.buttonOK);
      this.splitContainer1.Panel2.Controls.Add(this.buttonCancel);
      this.splitContainer1.Size = new System.Drawing.Size(284, 237);
      this.splitContainer1.SplitterDistance = 192;
      this.splitContainer1.TabIndex = 7;
      // 
      // dgvPorts
      // 
      this.dgvPorts.AllowUserToResizeColumns = false;
      this.dgvPorts.AllowUserToResizeRows = false;
      this.dgvPorts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dgvPorts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvPorts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.ColumnPortsOld,
        this.ColumnPortsNew});
      this.dgvPorts.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvPorts.Location = new System.Drawing.Point(0, 0);
      this.dgvPorts.Name = "dgvPorts";
      this.dgvPorts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.dgvPorts.Size = new System.Drawing.Size(284, 192);
      this.dgvPorts.TabIndex = 0;
      this.dgvPorts.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvPorts_CellBeginEdit);
      this.dgvPorts.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPorts_CellEndEdit);
      this.dgvPorts.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvPorts_CellValidating);
      // 
      // ColumnPortsOld
      // 
      this.ColumnPortsOld.HeaderText = "Port";
      this.ColumnPortsOld.Name = "ColumnPortsOld";
      this.ColumnPortsOld.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnPortsNew
      // 
      this.ColumnPortsNew.HeaderText = "New Port";
      this.ColumnPortsNew.Name = "ColumnPortsNew";
      this.ColumnPortsNew.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // toolStripSeparatorMixedMode
      // 
      this.toolStripSeparatorMixedMode.Name = "toolStripSeparatorMixedMode";
      this.toolStripSeparatorMixedMode.Size = new System.Drawing.Size(6, 25);
      // 
      // bMixedMode
      // 
      this.bMixedMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.bMixedMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.bMixedMode_1d1c,
        this.toolStripSeparator3,
        this.bMixedMode_1d1c2d2c,
        this.bMixedMode_1d2d1c2c,
        this.toolStripSeparator4,
        this.bMixedMode_1s2d2c,
        this.bMixedMode_1d1c2s,
        this.toolStripSeparator5,
        this.bMixedMode_1s2s3d3c,
        this.bMixedMode_1s2d2c3s,
        this.bMixedMode_1d1c2s3s,
        this.toolStripSeparator6,
        this.bMixedMode_1s2s,
        this.bMixedMode_1s2s3s,
        this.bMixedMode_1s2s3s4s});
      this.bMixedMode.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.bMixedMode.Name = "bMixedMode";
      this.bMixedMode.Size = new System.Drawing.Size(91, 22);
      this.bMixedMode.Text = "Mixed-Mode";
      this.bMixedMode.ButtonClick += new System.EventHandler(this.bMixedMode_ButtonClick);
      // 
      // bMixedMode_1d1c
      // 
      this.bMixedMode_1d1c.Name = "bMixedMode_1d1c";
      this.bMixedMode_1d1c.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1d1c.Text = "1d, 1c";
      this.bMixedMode_1d1c.Click += new System.EventHandler(this.bMixedMode_1d1c_Click);
      // 
      // bMixedMode_1d2d1c2c
      // 
      this.bMixedMode_1d2d1c2c.Name = "bMixedMode_1d2d1c2c";
      this.bMixedMode_1d2d1c2c.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1d2d1c2c.Text = "1d, 2d, 1c, 2c";
      this.bMixedMode_1d2d1c2c.Click += new System.EventHandler(this.bMixedMode_1d2d1c2c_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(149, 6);
      // 
      // bMixedMode_1d1c2d2c
      // 
      this.bMixedMode_1d1c2d2c.Name = "bMixedMode_1d1c2d2c";
      this.bMixedMode_1d1c2d2c.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1d1c2d2c.Text = "1d, 1c, 2d, 2c";
      this.bMixedMode_1d1c2d2c.Click += new System.EventHandler(this.bMixedMode_1d1c2d2c_Click);
      // 
      // bMixedMode_1d1c2s
      // 
      this.bMixedMode_1d1c2s.Name = "bMixedMode_1d1c2s";
      this.bMixedMode_1d1c2s.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1d1c2s.Text = "1d, 1c, 2s";
      this.bMixedMode_1d1c2s.Click += new System.EventHandler(this.bMixedMode_1d1c2s_Click);
      // 
      // bMixedMode_1s2d2c
      // 
      this.bMixedMode_1s2d2c.Name = "bMixedMode_1s2d2c";
      this.bMixedMode_1s2d2c.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1s2d2c.Text = "1s, 2d, 2c";
      this.bMixedMode_1s2d2c.Click += new System.EventHandler(this.bMixedMode_1s2d2c_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
      // 
      // bMixedMode_1d1c2s3s
      // 
      this.bMixedMode_1d1c2s3s.Name = "bMixedMode_1d1c2s3s";
      this.bMixedMode_1d1c2s3s.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1d1c2s3s.Text = "1d, 1c, 2s, 3s";
      this.bMixedMode_1d1c2s3s.Click += new System.EventHandler(this.bMixedMode_1d1c2s3s_Click);
      // 
      // bMixedMode_1s2d2c3s
      // 
      this.bMixedMode_1s2d2c3s.Name = "bMixedMode_1s2d2c3s";
      this.bMixedMode_1s2d2c3s.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1s2d2c3s.Text = "1s, 2d, 2c, 3s";
      this.bMixedMode_1s2d2c3s.Click += new System.EventHandler(this.bMixedMode_1s2d2c3s_Click);
      // 
      // bMixedMode_1s2s3d3c
      // 
      this.bMixedMode_1s2s3d3c.Name = "bMixedMode_1s2s3d3c";
      this.bMixedMode_1s2s3d3c.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1s2s3d3c.Text = "1s, 2s, 3d, 3c";
      this.bMixedMode_1s2s3d3c.Click += new System.EventHandler(this.bMixedMode_1s2s3d3c_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(149, 6);
      // 
      // bMixedMode_1s2s
      // 
      this.bMixedMode_1s2s.Name = "bMixedMode_1s2s";
      this.bMixedMode_1s2s.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1s2s.Text = "1s, 2s";
      this.bMixedMode_1s2s.Click += new System.EventHandler(this.bMixedMode_1s2s_Click);
      // 
      // bMixedMode_1s2s3s
      // 
      this.bMixedMode_1s2s3s.Name = "bMixedMode_1s2s3s";
      this.bMixedMode_1s2s3s.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1s2s3s.Text = "1s, 2s, 3s";
      this.bMixedMode_1s2s3s.Click += new System.EventHandler(this.bMixedMode_1s2s3s_Click);
      // 
      // bMixedMode_1s2s3s4s
      // 
      this.bMixedMode_1s2s3s4s.Name = "bMixedMode_1s2s3s4s";
      this.bMixedMode_1s2s3s4s.Size = new System.Drawing.Size(152, 22);
      this.bMixedMode_1s2s3s4s.Text = "1s, 2s, 3s, 4s";
      this.bMixedMode_1s2s3s4s.Click += new System.EventHandler(this.bMixedMode_1s2s3s4s_Click);
      // 
      // GuiVnaChangePortAssignmentDialog
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(284, 262);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.toolStrip1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GuiVnaChangePortAssignmentDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "GuiVnaChangePortAssignmentDialog";
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvPorts)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
	}
}
