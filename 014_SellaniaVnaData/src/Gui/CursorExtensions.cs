using System;
using NationalInstruments.UI;

namespace Sellania.Vna.Data.Gui
{
	/// <summary>
	/// Adds safe calls which do not raise exceptions
	/// </summary>
	internal static class CursorExtensions
	{
		/// <summary>
		/// Any exception is swallowed, so the caller gets no signal whether the cursor moved.
		/// </summary>
		public static void MoveCursorSafe(this XYCursor cursor, int index)
		{
			try
			{
				// Note: exceptions may well be thrown in case
				// * Cursor not visible
				// * Index not in cursor's range
				// * Cursor not in plot area
				cursor.MoveCursor(index); 
			}
			catch (Exception)
			{ }
		}
	}
}
