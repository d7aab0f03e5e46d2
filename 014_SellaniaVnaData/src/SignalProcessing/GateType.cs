/*
 * Enumerations and a settings struct that describe the time-domain mode and a band-pass or notch
 * time gate.
 */
namespace Sellania.Vna.Data.SignalProcessing
{
	public enum GateType
	{
		Band_Pass,
		Notch
	}
	public enum Mode
	{
		Low_Pass_Step,
		Low_Pass_Impulse,
		Band_Pass_Impulse
	}
	public struct TimeGatingSettings
	{
		public Mode TimeDomainMode;
		public double CenterTime;
		public double TimeSpan;
		public double DeltaTime;
		public GateType GateType;
	}
}
