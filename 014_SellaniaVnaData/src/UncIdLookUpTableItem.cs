/*
 * Serializable pair that links a Guid to an identification string.
 */
using System;

namespace Sellania.Vna.Data
{
	[Serializable]
	public struct UncIdLookUpTableItem
	{
		public Guid IdNumber;
		public string Identification;
	}
}
