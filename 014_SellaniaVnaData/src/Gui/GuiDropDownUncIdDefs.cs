/*
 * Provides a tool-strip drop-down button for picking a set of uncertainty identifiers, with an
 * "All" entry that stands for no selection. Assigning UncIdDefItems rebuilds the menu: a fixed
 * "All" item and separator come first, then one checkable item per entry, or a separator for a
 * blank entry. Each check change recomputes the checked ids, switches the button text between
 * "All" and "User" and raises CheckedUncIdDefsChanged. Clicking "All" unchecks every entry and
 * raises the event once. The handlers rely on menu positions from index 2 onward lining up
 * one-to-one with the stored entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Sellania.Vna.Data.Gui
{
  /// <summary>
  /// Describes a ToolStripDropDownButton for selecting UncIdDefs
  /// </summary>
  public class GuiDropDownUncIdDefs : ToolStripDropDownButton
  {
    /// <summary>
    /// True while item_Click unchecks entries, so each resulting m_CheckedChanged skips raising the
    /// event. A single event follows afterwards.
    /// </summary>
    bool _refresh;
    /// <summary>
    /// Keeps blank separator entries as well, so index i here matches DropDownItems[i + 2].
    /// </summary>
    List<UncIdDefItem> _items = new List<UncIdDefItem>();
    /// <summary>
    /// An empty list means nothing is selected, which the button shows as "All".
    /// </summary>
    List<ushort> _checkedIds = new List<ushort>();

    /// <summary>
    /// Constructs a new ToolStripDropDownButton with UncIdDefs in the drop down
    /// </summary>
    public GuiDropDownUncIdDefs()
    {
      // Matches the checked "All" menu item the setter creates while no entry is checked.
      this.Text = "All";
      this.DisplayStyle = ToolStripItemDisplayStyle.Text;
      // The default-constructed items (null name, zero value) become separators in the setter.
      UncIdDefItems = new UncIdDefItem[] {
        new UncIdDefItem(UncIdDefs.Unknown),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.VnaExperimentStatistical),
        new UncIdDefItem(UncIdDefs.VnaExperimentSystematic),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.VnaNoiseFloor),
        new UncIdDefItem(UncIdDefs.VnaTraceNoise),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.VnaLinearity),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.VnaDriftSwitchTerm),
        new UncIdDefItem(UncIdDefs.VnaDriftDirectivity),
        new UncIdDefItem(UncIdDefs.VnaDriftTracking),
        new UncIdDefItem(UncIdDefs.VnaDriftSymmetry),
        new UncIdDefItem(UncIdDefs.VnaDriftMatch),
        new UncIdDefItem(UncIdDefs.VnaDriftIsolation),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.CableReflection),
        new UncIdDefItem(UncIdDefs.CableTransmission),
        new UncIdDefItem(UncIdDefs.CableSymmetry),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.ConnectorReflection),
        new UncIdDefItem(UncIdDefs.ConnectorTransmission),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.DUTUncertainty),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.CalStdShort),
        new UncIdDefItem(UncIdDefs.CalStdOpen),
        new UncIdDefItem(UncIdDefs.CalStdLoad),
        new UncIdDefItem(UncIdDefs.CalStdThruDelay),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.CmcEntryRI),
        new UncIdDefItem(UncIdDefs.CmcEntryMP),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.AgilentUncCalculator),
        new UncIdDefItem(UncIdDefs.AgilentUncCITIFileRI),
        new UncIdDefItem(UncIdDefs.AgilentUncCITIFileMP),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.ElectricalResistance),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.TimeDomainUnknownDCPoint),
        new UncIdDefItem(UncIdDefs.TimeDomainUnknownFrequencyPoint),
        new UncIdDefItem(),
        new UncIdDefItem(UncIdDefs.DataSet),
      };
    }

    /// <summary>
    /// Gets or sets the UncIdDefs in the drop down
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UncIdDefItem[] UncIdDefItems
    {
      get { return _items.ToArray(); }
      set 
      {
        // Blank entries are copied too. Leaving them out would shift the index mapping that
        // m_CheckedChanged uses.
        _items = new List<UncIdDefItem>(value);
        DropDownItems.Clear();
        ToolStripMenuItem item = new ToolStripMenuItem();
        item.Text = "All";
        item.CheckState = CheckState.Checked;
        // The check mark of "All" is set only by m_CheckedChanged, checked exactly when no entry
        // is checked.
        item.CheckOnClick = false;
        item.Click += new EventHandler(item_Click);
        DropDownItems.Add(item);
        DropDownItems.Add(new ToolStripSeparator());
        foreach (UncIdDefItem i in value)
        {
          // Only a default item is treated as blank. An entry built from an id always has a
          // looked-up name, so it stays a menu item even if its value is zero.
          if (string.IsNullOrEmpty(i.name) && i.value == 0)
          {
            ToolStripSeparator sep = new ToolStripSeparator();
            DropDownItems.Add(sep);
          }
          else
          {
            ToolStripMenuItem m = new ToolStripMenuItem();
            m.Text = i.name;
            m.CheckOnClick = true;
            m.CheckedChanged += new EventHandler(m_CheckedChanged);
            DropDownItems.Add(m);
          }
        }
      }
    }

    public event EventHandler CheckedUncIdDefsChanged;

    protected virtual void OnCheckedUncIdDefsChanged(EventArgs e) { if (CheckedUncIdDefsChanged != null) CheckedUncIdDefsChanged(this, e); }

    /// <summary>
    /// Gets the selected UncIdDefs
    /// </summary>
    public ushort[] CheckedUncIdDefs { get { return _checkedIds.ToArray(); } }

    private void item_Click(object sender, EventArgs e)
    {
      _refresh = true;
      int n = DropDownItems.Count;
      // Starts after the "All" item and the first separator at indices 0 and 1.
      for (int i = 0; i < n - 2; i++)
      {
        if (DropDownItems[i + 2] is ToolStripMenuItem)
        {
          ToolStripMenuItem m = (DropDownItems[i + 2] as ToolStripMenuItem);
          // Each uncheck fires m_CheckedChanged, which rebuilds _checkedIds and resets the text.
          if (m.Checked) m.CheckState = CheckState.Unchecked;
        }
      }
      _refresh = false;
      // This is raised even if nothing was checked before the click.
      OnCheckedUncIdDefsChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Rebuilds the checked list from scratch. Menu position i + 2 maps to _items[i]. For entries
    /// [Unknown, blank, VnaExperimentStatistical], checking the menu item at index 4 adds
    /// _items[2].value.
    /// </summary>
    private void m_CheckedChanged(object sender, EventArgs e)
    {
      int n = DropDownItems.Count;
      _checkedIds = new List<ushort>(n);
      for (int i = 0; i < n - 2; i++)
        if ((DropDownItems[i + 2] is ToolStripMenuItem) && (DropDownItems[i + 2] as ToolStripMenuItem).Checked)
          _checkedIds.Add(_items[i].value);
      // This also runs when the last checked entry is cleared, so the text and the "All" check
      // mark return to their initial state.
      if (_checkedIds.Count == 0)
      {
        Text = "All";
        (DropDownItems[0] as ToolStripMenuItem).CheckState = CheckState.Checked;
      }
      else
      {
        Text = "User";
        (DropDownItems[0] as ToolStripMenuItem).CheckState = CheckState.Unchecked;
      }
      if (!_refresh) OnCheckedUncIdDefsChanged(EventArgs.Empty);
    }
  }

  /// <summary>
  /// Represents an UncIdDef item that can be used in GuiDropDownUncIdDefs
  /// </summary>
  public struct UncIdDefItem
  {
    public string name;

    public ushort value;
    /// <summary>
    /// Constructs a new GuiDropDownUncIdDefs.UncIdDefItem
    /// </summary>
    /// <param name="v">Identifier name to display and value of identifier (as defined in UncIdDefs.d)</param>
    public UncIdDefItem(ushort v)
    {
      // The displayed name comes from the lookup table indexed by the identifier value.
      this.name = UncIdDefs.LookUpName[v].Replace('\t', ' '); // DO NOT REMOVE: for yet unknown reasons it happens that UncIdDefs.LookUpName may produce '\t' in some sort of UncGui control such as the ToolStripDropDownButton!
      this.value = v;
    }
  }
}
