/*
 * Models the normal distribution with mean fixed at 0 and standard deviation fixed at 1; it holds
 * no state, so its binary record is only a version number.
 */
using System;
using System.Xml.Serialization;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary> The normal distribution with mean 0 and standard deviation 1. </summary>
    [Serializable]
    [XmlType("StandardNormalDistribution")]
    public class StandardNormalDistribution : Distribution
    {
        #region Overrides of Distribution

        public override double Mean
        {
            get { return 0; }
        }

        public override double Std
        {
            get { return 1; }
        }

        public override Interface.DistributionType Type
        {
            get { return Interface.DistributionType.StandardNormal; }
        }

        public override bool Equals(Distribution other)
        {
            // With no parameters, any two instances are equal; a NormalDistribution(0, 1) still is
            // not.
            return other is StandardNormalDistribution;
        }

        public override double[] GenerateRandomNumbers(int n, uint[] seed)
        {
            // This is the same call NormalDistribution makes, with Mu 0 and Sigma 1.
            return RandomGenerator.Random.Normal(n, 0, 1, seed);
        }

        #endregion

        #region Implementation of IStorable

        public override void BinaryWriteDataTo(IO.MyBinaryWriter writer)
        {
            // The version marker is the whole record that BinarySetDataFrom reads back.
            writer.Write7BitEncodedInt(1);
        }

        public override void BinarySetDataFrom(IO.MyBinaryReader reader)
        {
            var version = reader.Read7BitEncodedInt();
            // Any version other than 1 raises an exception instead of being read.
            if (version != 1)
                throw new Exception("Unknown Standard Normal Distribution data version: " + version);
        }

        #endregion
    }
}
