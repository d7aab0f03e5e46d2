// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the
// enumerations that 014's plots set, with the values they use.
using System;

namespace NationalInstruments.UI
{
    /// <summary>How an axis finds its range: fixed, or from the data (exactly or to round numbers).</summary>
    public enum AxisMode { Fixed, AutoScaleExact, AutoScaleLoose, AutoScaleVisibleLoose }

    public enum Border { None, Solid }

    public enum ColorPrecedence { UserDefinedColor }

    public enum CursorSnapMode { SnapToDataPoint }

    public enum FormatStringMode { Numeric }

    /// <summary>What the user may do with the mouse; here only cursor dragging is done.</summary>
    [Flags]
    public enum GraphInteractionModes
    {
        ZoomX = 1, ZoomY = 2, ZoomAroundPoint = 4, PanX = 8, PanY = 16, DragCursor = 32,
        DragAnnotationCaption = 64, EditRange = 128
    }

    public enum IntensityCursorLabelDisplay { XYAndAmplitude }

    public enum LegendItemLayoutMode { LeftToRight, TopToBottom }

    public enum LineStyle { Solid, None, Dash, Dot }

    public enum PlotFillMode { None, FillToBase }

    public enum PointStyle { None, Plus }

    public enum ScaleInteractionMode { NoChange }

    public enum ScaleType { Linear, Logarithmic }

    public enum ScrollMode { Auto }

    public enum VerticalCaptionOrientation { BottomToTop }

    public enum XAxisPosition { Bottom }

    /// <summary>What a filled plot fills to: another plot, or a fixed y value.</summary>
    public enum XYPlotFillBase { ReferenceLine, YValue }

    public enum YAxisPosition { Left, Right }
}
