using System;
using System.Xml.Serialization;
using Sellania.UncLib.Core.Interface.Serialization;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// The distribution of an input's values. Every derived class draws reproducibly: the same
    /// seed words give the same numbers.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(StandardNormalDistribution))]
    [XmlInclude(typeof(NormalDistribution))]
    [XmlInclude(typeof(ChiSquaredDistribution))]
    [XmlInclude(typeof(RandomChoicesFromSamples))]
    public abstract class Distribution : IEquatable<Distribution>, IStorable
    {
        #region Properties

        /// <summary> Gets the mean (expected value). </summary>
        public abstract double Mean { get; }

        /// <summary> Gets the standard deviation. </summary>
        public abstract double Std { get; }

        /// <summary> Gets the type of the distribution. </summary>
        public abstract Interface.DistributionType Type { get; }

        #endregion

        #region Methods

        /// <summary> Checks if other object is equal to this one. </summary>
        public abstract bool Equals(Distribution other);

        public override bool Equals(object obj)
        {
            return Equals(obj as Distribution);
        }

        public override int GetHashCode()
        {
            return Type.GetHashCode();
        }

        /// <summary> Generate n random numbers from the distribution, seeded by seed. </summary>
        public abstract double[] GenerateRandomNumbers(int n, uint[] seed);

        #endregion

        #region Implementation of IStorable

        public abstract void BinaryWriteDataTo(IO.MyBinaryWriter writer);

        public abstract void BinarySetDataFrom(IO.MyBinaryReader reader);

        #endregion
    }
}
