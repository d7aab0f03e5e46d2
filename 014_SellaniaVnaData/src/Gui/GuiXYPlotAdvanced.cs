/*
 * Draws traces of real numbers that carry uncertainty, either against plain double x values (XY
 * mode) or as x/y pairs of such numbers (Cartesian mode), with optional uncertainty bars or
 * covariance regions. The UncPlotXY and UncPlotCartesian overloads store data, format strings and
 * the mode in fields, then call UpdatePlot to rebuild the plot from them. The Norm, NormMode,
 * UncFormat and CheckedUncIdDefs setters call UpdatePlot again when their value changes. In XY
 * mode UpdatePlot keeps the normalized values in _yNormalized, and a double-click reads them back
 * through the cursors to open an uncertainty budget dialog.
 */
using System;
using System.Windows.Forms;

using Sellania.UncLib.Core.Interface;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Gui;
using Sellania.UncLib.Core.Gui;
using Sellania.GuiControls;

namespace Sellania.Vna.Data.Gui {
  public class GuiXYPlotAdvanced<T> : GuiXYPlot
      where T : IRealNumber<T>, new() {

    /// <summary>
    /// Selects the branch in UpdatePlot: UncPlotXY sets it false and UncPlotCartesian sets it true,
    /// so before any data the XY branch runs with zero traces.
    /// </summary>
    private bool _cartesian;

    /// <summary>
    /// Used only in XY mode; row i is the x axis for row i of _y, and it is also read back when a
    /// cursor is turned into a budget.
    /// </summary>
    private double[][] _xdouble;
    private T[][] _x;
    private T[][] _y;
    /// <summary>
    /// Filled only at the end of the XY branch of UpdatePlot and reset to null by both plot
    /// methods, so a budget lookup finds data only after an XY plot has been drawn.
    /// </summary>
    private T[][] _yNormalized;
    /// <summary>
    /// Cartesian mode only: one number per point, shown as that point's label text.
    /// </summary>
    private double[][] _z;

    private string _xformat;
    private string _xunit;
    private string _ydesc;

    private string _zlabel;
    private string _zformat;
    private string _zunit;

    private VnaDataUncFormat uncformat;

    [System.ComponentModel.DesignerSerializationVisibility
      (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public int Norm {
      get {
        return norm;
      }
      set {
        // Replots only on an actual change, so assigning the same value does not redraw.
        if (norm != value) {
          norm = value;
          UpdatePlot();
        }
      }
    }
    private int norm;

    [System.ComponentModel.DesignerSerializationVisibility
      (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public VnaDataNormMode NormMode {
      get {
        return normMode;
      }
      set {
        if (normMode != value) {
          normMode = value;
          UpdatePlot();
        }
      }
    }
    private VnaDataNormMode normMode;

    [System.ComponentModel.DesignerSerializationVisibility
      (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public VnaDataUncFormat UncFormat {
      get {
        return uncformat;
      }
      set {
        if (uncformat != value) {
          uncformat = value;
          UpdatePlot();
        }
      }
    }

    [System.ComponentModel.DesignerSerializationVisibility
      (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public ushort[] CheckedUncIdDefs {
      get { return checkedUncIdDefs; }
      set {
        if (checkedUncIdDefs != value) {
          checkedUncIdDefs = value;
          // The IDs only affect the GetUncertainty and GetCovariance calls, so no redraw is needed
          // while no uncertainty is shown; the comparison is by reference, so a new array with
          // equal contents still counts as a change.
          if (UncFormat != VnaDataUncFormat.None) UpdatePlot();
        }
      }
    }
    private ushort[] checkedUncIdDefs = new ushort[0];


    // Konstruktor

    public GuiXYPlotAdvanced() {

      Init();
    }


    // Zusammenbauen

    private void Init() {
      // Double-clicking the plot opens the uncertainty budget for the point under the active
      // cursor or cursors.
      PlotControl.MouseDoubleClick +=
          new MouseEventHandler(PlotControl_MouseDoubleClick);

      Cursor1 = false;
      Cursor2 = false;
      AutoScaleX = true;
      AutoScaleY = true;
    }

    public void UncPlotXY(double[] x, T[] y,
      string xformat = "ff3", string xunit = "", string ydesc = "") {

      // Single-trace form: wraps both arrays as one-row jagged arrays.
      UncPlotXY(new double[][] { x }, new T[][] { y },
        xformat, xunit, ydesc);
    }

    public void UncPlotXY(double[][] x, T[][] y,
      string xformat = "ff3", string xunit = "", string ydesc = "") {

      _xdouble = x;
      _x = null;
      _y = y;
      _yNormalized = null;
      _z = null;

      _xformat = xformat;
      _xunit = xunit;
      _ydesc = ydesc;

      _zlabel = null;
      _zformat = null;
      _zunit = null;

      _cartesian = false;

      UpdatePlot();
    }

    public void UncPlotCartesian(T[] x, T[] y, double[] z = null,
      string zlabel = "", string zformat = "ff3", string zunit = "") {

      // A null z becomes a one-row array holding null, so _z is non-null but that row yields empty
      // labels.
      UncPlotCartesian(new T[][] { x }, new T[][] { y }, new double[][] { z },
        zlabel, zformat, zunit);

    }

    public void UncPlotCartesian(T[][] x, T[][] y, double[][] z = null,
      string zlabel = "", string zformat = "ff3", string zunit = "") {

      _xdouble = null;
      _x = x;
      _y = y;
      _yNormalized = null;
      _z = z;

      _xformat = null;
      _xunit = null;
      _ydesc = null;

      _zlabel = zlabel;
      _zformat = zformat;
      _zunit = zunit;

      _cartesian = true;

      UpdatePlot();

    }

    /// <summary>
    /// Clears the plot and rebuilds every trace from the stored fields, adding uncertainty data
    /// whenever UncFormat is not None.
    /// </summary>
    private void UpdatePlot() {
      PlotControl.ClearData();

      // The trace count comes from _y; with no data n is 0 and the plot is just cleared.
      int n = _y != null ? _y.Length : 0;
      bool hasUnc = (uncformat != VnaDataUncFormat.None);

      if (!_cartesian) {
        // X plots

        T[][] tmp = _y != null ? _y : new T[n][];

        T[][] y = new T[n][];
        double[][] x = new double[n][];
        double[][] ymeas = new double[n][];
        double[][] delta = new double[n][];
        // The drawn values are the normalized ones returned by VnaDataNorm.Norm for the current
        // norm and normMode, not the raw _y.
        y = VnaDataNorm.Norm<T>(tmp, norm, normMode);

        for (int i = 0; i < n; i++) {
          if (y[i] != null) {
            T[] y_i = y[i];
            int m = y_i.Length;

            // An empty trace gets an empty x row, so no x values are paired with zero y values.
            if (m > 0) x[i] = _xdouble[i];
            else x[i] = new double[0];

            if (hasUnc == true) {
              ymeas[i] = new double[m];
              delta[i] = new double[m];
              for (int j = 0; j < m; j++) {
                ymeas[i][j] = y_i[j].Value;
                // One uncertainty value per point, computed for the current format and limited to
                // the checked IDs.
                delta[i][j] = VnaDataMath.GetUncertainty(y_i[j], uncformat,
                  checkedUncIdDefs);
              }
            }
            else {
              ymeas[i] = new double[m];
              delta[i] = new double[0];
              for (int j = 0; j < m; j++) {
                ymeas[i][j] = y_i[j].Value;
              }
            }

          }
          else {
            // A null trace becomes empty arrays instead of being skipped, so trace positions keep
            // matching row indices.
            x[i] = new double[0];
            ymeas[i] = new double[0];
            delta[i] = new double[0];
          }
        }

        if (hasUnc == true) PlotXY(x, ymeas, delta);
        else PlotXY(x, ymeas);

        // Saved so a cursor's trace and point index can be mapped back to the plotted number.
        _yNormalized = y;

      }
      else {
        // Cartesian plots

        double[][] x = new double[n][];
        double[][] y = new double[n][];
        double[][][,] deltaxy = new double[n][][,];
        string[][] cs = new string[n][];

        for (int i = 0; i < n; i++) {
          // A point is drawn only if both rows exist; m comes from the y row, so the x row and any
          // z row must hold at least m entries.
          if (_x[i] != null && _y[i] != null) {
            T[] xi = _x[i];
            T[] yi = _y[i];
            double[] zi = _z != null ? _z[i] : null;
            int m = yi.Length;

            if (hasUnc == true) {
              x[i] = new double[m];
              y[i] = new double[m];
              deltaxy[i] = new double[m][,];
              cs[i] = new string[m];
              for (int j = 0; j < m; j++) {
                x[i][j] = xi[j].Value;
                y[i][j] = yi[j].Value;
                // The covariance of each x/y pair, used by PlotCartesian for the point's
                // uncertainty region.
                deltaxy[i][j] = VnaDataMath.GetCovariance<T>(new T[] { xi[j], yi[j] },
                  uncformat, checkedUncIdDefs);
                cs[i][j] = zi != null ? _zlabel + AdvFormatter.Double2String(zi[j], _zformat, _zunit) : string.Empty;
              }
            }
            else {
              x[i] = new double[m];
              y[i] = new double[m];
              deltaxy[i] = new double[0][,];
              cs[i] = new string[m];
              for (int j = 0; j < m; j++) {
                x[i][j] = xi[j].Value;
                y[i][j] = yi[j].Value;
                cs[i][j] = zi != null ? _zlabel + AdvFormatter.Double2String(zi[j], _zformat, _zunit) : string.Empty;
              }
            }

          }
          else {
            x[i] = new double[0];
            y[i] = new double[0];
            deltaxy[i] = new double[0][,];
            cs[i] = new string[0];
          }
        }

        if (hasUnc == true) PlotCartesian(x, y, deltaxy, cs);
        else PlotCartesian(x, y, cs);

      }
    }

    private void PlotControl_MouseDoubleClick(object sender,
      MouseEventArgs e) {

      // One active cursor shows a single budget, two show both side by side, and with no cursor
      // nothing happens.
      if (Cursor1 == true && Cursor2 == false) {
        UncNumberAndDescription d =
          GetUncNumberAndDescription(Cursor1TraceIndex, Cursor1Index);
        ShowUncBudget(d);
      }
      else if (Cursor1 == false && Cursor2 == true) {
        UncNumberAndDescription d =
          GetUncNumberAndDescription(Cursor2TraceIndex, Cursor2Index);
        ShowUncBudget(d);
      }
      else if (Cursor1 == true && Cursor2 == true) {
        UncNumberAndDescription d1 =
          GetUncNumberAndDescription(Cursor1TraceIndex, Cursor1Index);
        UncNumberAndDescription d2 =
          GetUncNumberAndDescription(Cursor2TraceIndex, Cursor2Index);
        ShowUncBudget(d1, d2);
      }

    }

    private UncNumberAndDescription GetUncNumberAndDescription(int cursorTraceIndex, int index) {

      // Only frequency plots can show a budget; _yNormalized holds the values that were plotted,
      // so the dialog shows what the cursor points at.
      if (_cartesian == false && _xdouble != null && _yNormalized != null) {
        // returns null on failure!

        int length = _xdouble.Length;
        int subset = -1;
        // When the graph has a Y-axis count other than one, the cursor's trace index is lowered by
        // one before it is mapped to a data row.
        int traceIndex = ((XYGraph)PlotControl).YAxes.Count == 1 ? cursorTraceIndex : cursorTraceIndex - 1;
        if (UncFormat != VnaDataUncFormat.None) {
          // With uncertainty shown, the first 2*length traces map two per row and the next length
          // traces one per row; with length 3, trace 4 gives row 2 and trace 7 gives 7 - 6 = 1,
          // while trace 9 or more leaves subset at -1.
          if (0 <= traceIndex && traceIndex < 2 * length) {
            subset = traceIndex / 2;
          }
          else if (2 * length <= traceIndex && traceIndex < 3 * length) {
            subset = traceIndex - 2 * length;
          }
        }
        else subset = traceIndex;


        // Every index is checked against both arrays; any miss falls through to null, and the
        // dialog is then skipped.
        if (0 <= subset && subset < _xdouble.Length &&
            subset < _yNormalized.Length &&
            _xdouble[subset] != null && _yNormalized[subset] != null &&
            0 <= index && index < _xdouble[subset].Length &&
            index < _yNormalized[subset].Length) {
          double xi = _xdouble[subset][index];
          T yi = _yNormalized[subset][index];

          return GetUncNumberAndDescription(xi, yi);
        }
      }

      return null;
    }

    /// <summary>
    /// Builds the caption as _ydesc with line breaks turned into spaces, then ", @ " and the
    /// formatted x value; a T that is not UncNumber yields null.
    /// </summary>
    private UncNumberAndDescription GetUncNumberAndDescription(double xi, T yi) {
      if (yi is UncNumber) {
        string desc = _ydesc.Replace('\n', ' ');
        // T cannot be cast to UncNumber directly, so the cast goes through object.
        UncNumber un = (UncNumber)(object)yi;
        string cn = desc + ", @ " + AdvFormatter.Double2String(xi,
          _xformat, _xunit);

        return new UncNumberAndDescription() {
          Value = un,
          Description = cn
        };
      }

      return null;

    }

    /// <summary>
    /// Shows a modal budget dialog for one value; a null argument does nothing.
    /// </summary>
    private void ShowUncBudget(UncNumberAndDescription d) {

      if (d != null) {
        MyForm f = new MyForm();
        GuiUncBudget gb = new GuiUncBudget();

        gb.UnknownIdDecoder =
          new UnknownIdDecoderDelegate(UncIdDefs.GetInfluenceInfo2);
        gb.Value = d.Value;

        gb.Dock = DockStyle.Fill;
        f.Controls.Add(gb);
        f.Controls.Add(gb);

        // The ", @ " separator becomes " @ " and one pass of double-space removal tidies the
        // window title.
        f.Text = d.Description.Replace(", ", " ")
                              .Replace("  ", " "); ;
        f.Size = new System.Drawing.Size(HighDPI.ScaleValueX(640),
                                        HighDPI.ScaleValueY(480));
        f.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        f.MinimizeBox = false;
        f.ShowIcon = true;
        f.Icon = Sellania.GuiControls.Properties.Resources.ShowDetails1;
        f.ShowInTaskbar = false;

        f.ShowDialog();
      }
    }

    /// <summary>
    /// Two budgets side by side when both lookups succeeded, a single budget when only one did, and
    /// nothing when neither did.
    /// </summary>
    private void ShowUncBudget(UncNumberAndDescription d1, UncNumberAndDescription d2) {

      if (d1 != null && d2 != null) {
        MyForm f = new MyForm();
        GuiUncListBudget gb = new GuiUncListBudget();

        gb.UnknownIdDecoder =
          new UnknownIdDecoderDelegate(UncIdDefs.GetInfluenceInfo2);

        // Each caption is split into lines at ", ", so "desc, @ x" becomes "desc", then "@ x",
        // then a trailing line break.
        gb.Infos = new string[] { 
          d1.Description.Replace(", ", "\n") + "\n", 
          d2.Description.Replace(", ", "\n") + "\n" };
        gb.Values = new UncNumber[] { d1.Value, d2.Value };

        gb.Dock = DockStyle.Fill;
        f.Controls.Add(gb);

        f.Text = d1.Description.Replace(", ", " ").Replace("  ", " ") + ", " +
                 d2.Description.Replace(", ", " ").Replace("  ", " ");
        f.Size = new System.Drawing.Size(HighDPI.ScaleValueX(880),
                                        HighDPI.ScaleValueY(480));
        f.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        f.MinimizeBox = false;
        f.ShowIcon = true;
        f.Icon = Sellania.GuiControls.Properties.Resources.ShowDetails1;
        f.ShowInTaskbar = false;

        f.ShowDialog();
      }
      else if (d1 != null && d2 == null) {
        ShowUncBudget(d1);
      }
      else if (d1 == null && d2 != null) {
        ShowUncBudget(d2);
      }
    }

  }

  /// <summary>
  /// Pairs an UncNumber with the caption text shown in the budget dialog.
  /// </summary>
  internal class UncNumberAndDescription {
    public UncNumber Value { get; set; }
    public string Description { get; set; }
  }
}
