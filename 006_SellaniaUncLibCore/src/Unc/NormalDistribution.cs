/*
 * Models a normal distribution by its two parameters: it reports them as Mean and Std, draws
 * seeded values through RandomGenerator.Random.Normal, and stores them as a versioned binary
 * record. BinaryWriteDataTo writes version 1, then Mu, then Sigma, and BinarySetDataFrom reads
 * them back in that order, so the two methods must change together.
 */
using System;
using System.Xml.Serialization;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary> The normal distribution with mean Mu and standard deviation Sigma. </summary>
    [Serializable]
    [XmlType("NormalDistribution")]
    public class NormalDistribution : Distribution
    {
        #region Properties

        /// <summary> Gets or sets the mean; settable so that XmlSerializer stores it. </summary>
        public double Mu { get; set; }

        /// <summary> Gets or sets the standard deviation; settable so that XmlSerializer stores it. </summary>
        public double Sigma { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless form gives mean 0 and standard deviation 1; XmlSerializer needs such a
        /// constructor before it sets Mu and Sigma.
        /// </summary>
        public NormalDistribution()
            : this(0, 1)
        {
        }

        public NormalDistribution(double mean, double std)
        {
            Mu = mean;
            Sigma = std;
        }

        #endregion

        #region Overrides of Distribution

        public override double Mean
        {
            get { return Mu; }
        }

        public override double Std
        {
            get { return Sigma; }
        }

        public override Interface.DistributionType Type
        {
            get { return Interface.DistributionType.Normal; }
        }

        /// <summary>
        /// Both parameters are compared exactly and the class must match, so a
        /// StandardNormalDistribution never equals NormalDistribution(0, 1).
        /// </summary>
        public override bool Equals(Distribution other)
        {
            var o = other as NormalDistribution;
            return o != null && o.Mu == Mu && o.Sigma == Sigma;
        }

        public override int GetHashCode()
        {
            // Hashes the fields Equals compares, plus Type, so equal distributions hash alike.
            return HashCode.Combine(Type, Mu, Sigma);
        }

        public override double[] GenerateRandomNumbers(int n, uint[] seed)
        {
            return RandomGenerator.Random.Normal(n, Mu, Sigma, seed);
        }

        #endregion

        #region Implementation of IStorable

        public override void BinaryWriteDataTo(IO.MyBinaryWriter writer)
        {
            // The leading 1 is the record version that BinarySetDataFrom checks before it reads
            // the two doubles.
            writer.Write7BitEncodedInt(1);
            writer.Write(Mu);
            writer.Write(Sigma);
        }

        public override void BinarySetDataFrom(IO.MyBinaryReader reader)
        {
            var version = reader.Read7BitEncodedInt();
            if (version != 1)
                throw new Exception("Unknown Normal Distribution data version: " + version);
            Mu = reader.ReadDouble();
            Sigma = reader.ReadDouble();
        }

        #endregion
    }
}
