namespace Sellania.Vna.Data
{
	/// <summary>
	/// Port modes: single-ended, differential or common.
	/// </summary>
	public enum VnaPortMode
	{
		//   The port mode is single-ended.
		s,
		// Summary:
		//     The port mode is differential.
		d,
		// Summary:
		//     The port mode is common.
		c
	}
}
