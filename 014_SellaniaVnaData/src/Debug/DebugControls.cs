using System;
using System.Windows.Forms;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Debug
{
	// Stands in for DebugVnaData.cs and DebugSParamData.cs while the data plot control they
	// show (Gui.GuiVnaData<T>) is not in the build; those two files replace this one with it.
	internal static class DebugVnaData
	{
		public static Control DebugControl<T>(VnaData<T> data) where T : IRealNumber<T>, new()
		{
			throw new NotSupportedException("The VNA data plot control is not in this build.");
		}
	}

	internal static class DebugSParamData
	{
		public static Control DebugControl<T>(SParamData<T> data) where T : IRealNumber<T>, new()
		{
			throw new NotSupportedException("The VNA data plot control is not in this build.");
		}
	}
}
