/*
 * Delegate types for unary and binary double operations, plus plain arithmetic functions that
 * match them.
 */
namespace Sellania.UncLib.MCProp.Misc {
	internal delegate double DblBinaryOperation(double a, double b);
	internal delegate double DblUnaryOperation(double a);
	internal static class DblArithmetic {
		public static double Add(double a, double b) => a + b;

		public static double Subtract(double a, double b) => a - b;

		public static double Negative(double a) => -a;

		public static double Multiply(double a, double b) => a * b;

		/// <summary>
		/// IEEE double division does not throw, so dividing by zero gives infinity or NaN.
		/// </summary>
		public static double Divide(double a, double b) => a / b;
	}
}
