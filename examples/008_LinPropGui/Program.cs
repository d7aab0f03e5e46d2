using System;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Gui;

// Prints y = a*b for two measured inputs and shows its uncertainty budget in the UncNumber
// debugger visualizer, outside the debugger, until the window is closed.
// Usage: mono LinPropGuiExample.exe
class Program
{
    [STAThread]
    static void Main()
    {
        UncNumber a = new UncNumber(), b = new UncNumber();
        a.InitFromDistribution(new NormalDistribution(2.0, 0.1), InputId.NewInputId(), "Length a");
        b.InitFromDistribution(new NormalDistribution(3.0, 0.2), InputId.NewInputId(), "Length b");
        UncNumber y = a * b;
        Console.WriteLine("y = a*b = " + y.Value + ", u(y) = " + y.StdUnc);
        VisualizerUncNumber.TestShowVisualizer(y);
    }
}
