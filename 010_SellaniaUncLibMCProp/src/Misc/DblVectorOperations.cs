/*
 * Delegate types for double-array operations: unary, array with array, and array with scalar.
 */
namespace Sellania.UncLib.MCProp.Misc {
	internal delegate double[] DblUnaryVectorOperation(double[] a);
	internal delegate double[] DblBinaryVectorOperation(double[] a, double[] b);
	internal delegate double[] DblBinaryVectorScalarOperation(double[] a, double b);
}
