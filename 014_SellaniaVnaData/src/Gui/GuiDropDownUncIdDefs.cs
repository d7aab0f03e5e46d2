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
    bool _refresh;
    List<UncIdDefItem> _items = new List<UncIdDefItem>();
    List<ushort> _b = new List<ushort>();

    /// <summary>
    /// Constructs a new ToolStripDropDownButton with UncIdDefs in the drop down
    /// </summary>
    public GuiDropDownUncIdDefs()
    {
      this.Text = "All";
      this.DisplayStyle = ToolStripItemDisplayStyle.Text;
      // Order here is display order, and each parameterless entry becomes a separator between
      // groups.
      UncIdDefItems = new UncIdDefItem[] {
        new UncIdDefItem(0),
        new UncIdDefItem(),
        new UncIdDefItem(8),
        new UncIdDefItem(9),
        new UncIdDefItem(),
        new UncIdDefItem(17),
        new UncIdDefItem(18),
        new UncIdDefItem(),
        new UncIdDefItem(32),
        new UncIdDefItem(),
        new UncIdDefItem(49),
        new UncIdDefItem(50),
        new UncIdDefItem(51),
        new UncIdDefItem(54),
        new UncIdDefItem(52),
        new UncIdDefItem(53),
        new UncIdDefItem(),
        new UncIdDefItem(65),
        new UncIdDefItem(64),
        new UncIdDefItem(66),
        new UncIdDefItem(),
        new UncIdDefItem(80),
        new UncIdDefItem(81),
        new UncIdDefItem(),
        new UncIdDefItem(88),
        new UncIdDefItem(),
        new UncIdDefItem(97),
        new UncIdDefItem(98),
        new UncIdDefItem(99),
        new UncIdDefItem(100),
        new UncIdDefItem(),
        new UncIdDefItem(1),
        new UncIdDefItem(2),
        new UncIdDefItem(),
        new UncIdDefItem(113),
        new UncIdDefItem(114),
        new UncIdDefItem(115),
        new UncIdDefItem(),
        new UncIdDefItem(147),
        new UncIdDefItem(),
        new UncIdDefItem(256),
        new UncIdDefItem(257),
        new UncIdDefItem(),
        new UncIdDefItem(512),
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
        // _items must keep the separator entries, because m_CheckedChanged maps drop-down position
        // i + 2 to _items[i] one-to-one.
        _items = new List<UncIdDefItem>(value);
        DropDownItems.Clear();
        // The "All" entry and the separator after it always take positions 0 and 1, which is the
        // offset of 2 used in the handlers.
        ToolStripMenuItem item = new ToolStripMenuItem();
        item.Text = "All";
        item.CheckState = CheckState.Checked;
        // "All" is checked only by code, when no category is picked.
        item.CheckOnClick = false;
        item.Click += new EventHandler(item_Click);
        DropDownItems.Add(item);
        DropDownItems.Add(new ToolStripSeparator());
        foreach (UncIdDefItem i in value)
        {
          // Only a default item (null or empty name and value 0) is a separator. An item built
          // from a code, including 0, normally carries a looked-up name and so stays a menu entry.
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
    public ushort[] CheckedUncIdDefs { get { return _b.ToArray(); } }

    private void item_Click(object sender, EventArgs e)
    {
      // Each uncheck below raises m_CheckedChanged. The flag stops those from raising the public
      // event, so one change is reported after the loop instead of one per item.
      _refresh = true;
      int n = DropDownItems.Count;
      for (int i = 0; i < n - 2; i++)
      {
        if (DropDownItems[i + 2] is ToolStripMenuItem)
        {
          ToolStripMenuItem m = (DropDownItems[i + 2] as ToolStripMenuItem);
          if (m.Checked) m.CheckState = CheckState.Unchecked;
        }
      }
      _refresh = false;
      OnCheckedUncIdDefsChanged(EventArgs.Empty);
    }

    private void m_CheckedChanged(object sender, EventArgs e)
    {
      int n = DropDownItems.Count;
      // The list is rebuilt from scratch on each change, so codes come in drop-down order, not
      // click order. For example, checking 54 and then 51 gives { 51, 54 }.
      _b = new List<ushort>(n);
      for (int i = 0; i < n - 2; i++)
        if ((DropDownItems[i + 2] is ToolStripMenuItem) && (DropDownItems[i + 2] as ToolStripMenuItem).Checked)
          _b.Add(_items[i].value);
      // When nothing is checked, the button shows "All" and re-checks the "All" entry, which is
      // also how clearing through "All" ends up checked.
      if (_b.Count == 0)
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
      this.name = UncIdDefs.LookUpName[v].Replace('\t', ' '); // DO NOT REMOVE: for yet unknown reasons it happens that UncIdDefs.LookUpName may produce '\t' in some sort of UncGui control such as the ToolStripDropDownButton!
      this.value = v;
    }
  }
}
