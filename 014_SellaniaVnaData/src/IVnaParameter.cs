namespace Sellania.Vna.Data
{
	/// <summary>
	/// Describes a VNA measurement as a ratio of two receivers, numerator over denominator, with
	/// the port that drives the source.
	/// </summary>
	public interface IVnaParameter
	{
		/// <summary>
		/// Receiver of ratio numerator.
		/// </summary>
		VnaReceiverType NumRcv { get; set; }
		/// <summary>
		/// Port of ratio numerator.
		/// </summary>
		VnaPortDescription NumPort { get; set; }
		/// <summary>
		/// Receiver of ratio denominator.
		/// </summary>
		VnaReceiverType DenRcv { get; set; }
		/// <summary>
		/// Port of ratio denominator.
		/// </summary>
		VnaPortDescription DenPort { get; set; }
		/// <summary>
		/// Drive port.
		/// </summary>
		VnaPortDescription SrcPort { get; set; }


		/// <summary>
		/// Parammeter name
		/// </summary>
		string Name { get; }
		/// <summary>
		/// Returns wether the parameter is a regular S-Parameter
		/// </summary>
		bool IsSParameter { get; }
		/// <summary>
		/// Returns wether the parameter is either a regular S-Parameter or a switch term parameter.
		/// </summary>
		bool IsRatio { get; }
		/// <summary>
		/// Indicates wether this parameter is a parameter with the same source and numerator port and numerator and receiver type A.
		/// </summary>
		bool IsReflectionSParameter { get; }
		/// <summary>
		/// Indicates wether this parameter is a parameter with different source and numerator port and numerator receiver types B and A.
		/// </summary>
		bool IsTransmissionSParameter { get; }
		/// <summary>
		/// Indicates wether this parameter is a parameter with the same source and numerator port and numerator and receiver type B.
		/// </summary>
		bool IsSwitchTerm { get; }
		/// <summary>
		/// Indicates wether this parameter has the same numerator and denominator ports.
		/// </summary>
		/// <returns></returns>
		bool IsSingleReceiver { get; }
		/// <summary>
		/// Indicates wether this parameter is a transmission parameter or single receiver measurement. 
		/// </summary>
		/// <returns></returns>
		bool IsSingleReceiverOrTransmissionSParameter { get; }
	}
}
