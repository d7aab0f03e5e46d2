namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Condition at one end of a cubic spline (NumLib.SplineInterpolation2). The default is
    /// Natural.
    /// </summary>
    public enum SplineBoundary
    {
        /// <summary>
        /// Second derivative zero at the end.
        /// </summary>
        Natural = 0,

        /// <summary>
        /// First derivative at the end given by the derivative value passed with it.
        /// </summary>
        Clamped = 1
    }
}
