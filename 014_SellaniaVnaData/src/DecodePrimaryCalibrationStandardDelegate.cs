/*
 * Signature for turning a calibration standard's Guid into a string.
 */
using System;

namespace Sellania.Vna.Data
{
	public delegate string DecodePrimaryCalibrationStandardDelegate(Guid guid);
}
