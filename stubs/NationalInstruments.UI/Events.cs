// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the event
// arguments and handlers of axes and cursors.
using System;

namespace NationalInstruments.UI
{
    public class XAxisEventArgs : EventArgs
    {
    }

    public delegate void XAxisEventHandler(object sender, XAxisEventArgs e);

    public class AfterMoveXYCursorEventArgs : EventArgs
    {
    }

    public delegate void AfterMoveXYCursorEventHandler(object sender, AfterMoveXYCursorEventArgs e);

    public class AfterMoveIntensityCursorEventArgs : EventArgs
    {
    }

    public delegate void AfterMoveIntensityCursorEventHandler(object sender, AfterMoveIntensityCursorEventArgs e);
}
