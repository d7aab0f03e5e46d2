namespace Sellania.UncLib.Core.RandomGenerator
{
    /// <summary>
    /// Random numbers drawn reproducibly: the same seed words always give the same numbers.
    /// </summary>
    public static class Random
    {
        /// <summary>
        /// n values picked from samples with replacement, each sample equally likely.
        /// </summary>
        public static double[] FromSamples(int n, double[] samples, uint[] seed)
        {
            var rnd = new MersenneTwister(seed);
            var res = new double[n];
            for (int i = 0; i < n; i++)
                res[i] = samples[rnd.Next(samples.Length)];
            return res;
        }

        /// <summary>
        /// n normally distributed values.
        /// </summary>
        public static double[] Normal(int n, double mean, double std, uint[] seed)
        {
            var res = new double[n];
            MathNet.Numerics.Distributions.Normal.Samples(new MersenneTwister(seed), res, mean, std);
            return res;
        }

        /// <summary>
        /// n chi-squared distributed values with dof degrees of freedom.
        /// </summary>
        public static double[] ChiSquared(int n, int dof, uint[] seed)
        {
            var res = new double[n];
            MathNet.Numerics.Distributions.ChiSquared.Samples(new MersenneTwister(seed), res, dof);
            return res;
        }
    }
}
