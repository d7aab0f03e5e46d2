namespace Sellania.UncLib.Core.Interface
{
    /// <summary>
    /// A real number, with or without uncertainty: Number and the UncNumber types of the
    /// propagation libraries. T carries no new() constraint here (the optimizer declares
    /// where T : IRealNumber&lt;T&gt; alone).
    /// </summary>
    public interface IRealNumber<T> : INumber<T> where T : IRealNumber<T>
    {
        /// <summary>
        /// The value as plain double.
        /// </summary>
        double Value { get; }

        /// <summary>
        /// Standard uncertainty; 0 for a number without uncertainty.
        /// </summary>
        double StdUnc { get; }

        /// <summary>
        /// True when the number carries no uncertainty.
        /// </summary>
        bool IsConst { get; }

        T Abs();

        /// <summary>
        /// 1 where the value is positive, 0 where it is zero, -1 where it is negative.
        /// </summary>
        T Sign();

        /// <summary>
        /// Four-quadrant arc tangent of this / b.
        /// </summary>
        T Atan2(T b);
    }
}
