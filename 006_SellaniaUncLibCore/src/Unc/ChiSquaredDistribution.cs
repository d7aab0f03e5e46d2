/*
 * The chi-squared distribution fixed by its degrees of freedom Dof. Its mean is Dof and its
 * standard deviation is sqrt(2 Dof), and random draws come from RandomGenerator.Random.ChiSquared.
 * Equality looks at Dof only, and the hash combines the type with Dof. The binary form is a
 * version tag followed by Dof.
 */
using System;
using System.Xml.Serialization;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary> The chi-squared distribution with Dof degrees of freedom. </summary>
    [Serializable]
    [XmlType("ChiSquaredDistribution")]
    public class ChiSquaredDistribution : Distribution
    {
        #region Properties

        /// <summary> Gets or sets the degrees of freedom. </summary>
        public int Dof { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless constructor, which XmlSerializer needs, defaults to one degree of
        /// freedom.
        /// </summary>
        public ChiSquaredDistribution()
            : this(1)
        {
        }

        public ChiSquaredDistribution(int dof)
        {
            Dof = dof;
        }

        #endregion

        #region Overrides of Distribution

        public override double Mean
        {
            get { return Dof; }
        }

        public override double Std
        {
            // Example: a Dof of 8 gives sqrt(16) = 4.
            get { return System.Math.Sqrt(2.0 * Dof); }
        }

        public override Interface.DistributionType Type
        {
            get { return Interface.DistributionType.ChiSquared; }
        }

        public override bool Equals(Distribution other)
        {
            var o = other as ChiSquaredDistribution;
            // A null other, or a distribution of another type, compares unequal.
            return o != null && o.Dof == Dof;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Type, Dof);
        }

        public override double[] GenerateRandomNumbers(int n, uint[] seed)
        {
            return RandomGenerator.Random.ChiSquared(n, Dof, seed);
        }

        #endregion

        #region Implementation of IStorable

        public override void BinaryWriteDataTo(IO.MyBinaryWriter writer)
        {
            // The version tag 1 is written first so that BinarySetDataFrom can reject data written
            // in another layout.
            writer.Write7BitEncodedInt(1);
            writer.Write7BitEncodedInt(Dof);
        }

        public override void BinarySetDataFrom(IO.MyBinaryReader reader)
        {
            var version = reader.Read7BitEncodedInt();
            if (version != 1)
                throw new Exception("Unknown Chi-Squared Distribution data version: " + version);
            // Dof is read in the order it was written, right after the version.
            Dof = reader.Read7BitEncodedInt();
        }

        #endregion
    }
}
