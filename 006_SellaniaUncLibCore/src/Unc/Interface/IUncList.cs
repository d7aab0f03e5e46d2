namespace Sellania.UncLib.Core.Unc.Interface
{
    /// <summary>
    /// A list of uncertain numbers and the matrices that relate them: rows are the elements of
    /// data.
    /// </summary>
    public interface IUncList<T>
    {
        T[] data { get; set; }

        /// <summary>
        /// The N x N covariance matrix of the elements.
        /// </summary>
        Number[][] GetCovariance();

        /// <summary>
        /// Sensitivities of the elements (rows) to the inputs they depend on (columns, the union
        /// of their inputs sorted by InternalId).
        /// </summary>
        Number[][] GetJacobi();

        /// <summary>
        /// Sensitivities of the elements (rows) to the elements of other (columns):
        /// cov(this, other) times the inverse of cov(other).
        /// </summary>
        Number[][] GetJacobi2(IUncList<T> other);

        /// <summary>
        /// Uncertainty components: GetJacobi2(other)[i][k] times the standard uncertainty of
        /// other's element k.
        /// </summary>
        Number[][] GetUncComponent(IUncList<T> other);
    }
}
