/*
 * Defines double-precision constants that are fixed at compile time and shared across the
 * namespace.
 */
using System;

namespace Sellania.Vna.Data
{
	public static class Const
	{
		public const double c0 = 2.99792458e8;
		public const double u0 = Math.PI * 4 * 1e-7; 
		public const double E0 = 8.854187817620389e-12;
	}
}
