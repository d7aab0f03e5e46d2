namespace Sellania.Vna.Data
{
	/// <summary>
	/// Receiver types; None marks a parameter with no receiver, as in a non-ratio
	/// measurement.
	/// </summary>
	public enum VnaReceiverType
	{
		// Summary:
		//     The receiver type is undefined (a parameter is missing). 
		None,
		// Summary:
		//     The receiver type is B or Ref2 (in reflectometer systems).
		//     <para>Ref2</para> is the signal from the coupler in the transmission section.
		b,
		// Summary:
		//     The receiver type is A or Ref1 (in reflectometer systems).
		//     <para>Ref1</para> is the signal from the coupler in the reflection section.
		a
	}
}
