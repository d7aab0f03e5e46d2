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

        #region Uncertainty (read by GenericUnc, UncList and ConstHelper)
        /// <summary>
        /// The value of the function at the values of the inputs, where Value is the value the
        /// number carries (e.g. the expectation). The two differ for nonlinear results of higher
        /// order propagation; they are the same for Number and for linear propagation.
        /// </summary>
        double FcnValue { get; }

        /// <summary>
        /// Inverse of the degrees of freedom; 0 for infinitely many (and for a constant).
        /// </summary>
        double IDof { get; }

        /// <summary>
        /// The n-th central moment, E[(x - E x)^n]; 1 for n = 0, and 0 for n &gt; 0 when IsConst.
        /// </summary>
        double GetMoment(int n);

        /// <summary>
        /// Sets this number in place to a new input that follows distribution, known by id (the
        /// empty id is not given here) and described by description. Random values it draws are
        /// seeded by the id, so the same id always gives the same values. A number without
        /// uncertainty takes the distribution's mean.
        /// </summary>
        void InitFromDistribution(Unc.Distribution distribution, Unc.InputId id, string description);
        #endregion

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
