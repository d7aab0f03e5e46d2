namespace Sellania.UncLib.Core.Unc
{
    using System;
    using System.Xml.Serialization;
    using Misc;
    using RandomGenerator;
    using Special;

    /// <summary> A Distribution for selecting the value randomly from sample provided. </summary>
    [Serializable]
    [XmlType("RandomChoicesFromSamples")]
    public class RandomChoicesFromSamples : Distribution,
        Interface.IRandomChoicesFromSamples
    {
        #region Properties (2) 

        /// <summary> Gets or sets the seed. </summary>
        /// <value> The seed. </value>
        public InputId Seed { get; set; }

        /// <summary> Gets or sets the samples. </summary>
        /// <value> The samples. </value>
        [XmlArray("Samples"), XmlArrayItem("Sample")]
        public double[] Samples { get; set; }

        #endregion Properties 

        #region Constructors (2) 

        /// <summary>
        /// Initializes a new instance of the <see cref="RandomChoicesFromSamples"/> class.
        /// </summary>
        public RandomChoicesFromSamples()
            : this(InputId.NewInputId(), new double[0])
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RandomChoicesFromSamples"/> class.
        /// </summary>
        /// <param name="seed">The seed.</param>
        /// <param name="samples">The samples.</param>
        public RandomChoicesFromSamples(byte[] seed, double[] samples)
            : this(new InputId(seed), samples)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RandomChoicesFromSamples"/> class.
        /// </summary>
        /// <param name="seed">The seed.</param>
        /// <param name="samples">The samples.</param>
        public RandomChoicesFromSamples(uint[] seed, double[] samples)
            : this(new InputId(seed), samples)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RandomChoicesFromSamples"/> class.
        /// </summary>
        /// <param name="seed">The seed.</param>
        /// <param name="samples">The samples.</param>
        public RandomChoicesFromSamples(Guid seed, double[] samples)
            : this(new InputId(seed), samples)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RandomChoicesFromSamples"/> class.
        /// </summary>
        /// <param name="seed">The seed.</param>
        /// <param name="samples">The samples.</param>
        public RandomChoicesFromSamples(string seed, double[] samples)
            : this(new InputId(seed), samples)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RandomChoicesFromSamples"/> class.
        /// </summary>
        /// <param name="seed">The seed.</param>
        /// <param name="samples">The samples.</param>
        public RandomChoicesFromSamples(InputId seed, double[] samples)
        {
            // The array is stored as given rather than copied, so later changes by the caller show
            // through. A null is also kept as null.
            Seed = seed;
            Samples = samples;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RandomChoicesFromSamples"/> class.
        /// </summary>
        /// <param name="seed">The seed.</param>
        /// <param name="samples">The samples.</param>
        public RandomChoicesFromSamples(InputId seed, Number[] samples)
        {
            // Null samples give an empty array instead of null, so Samples is never null from this
            // constructor.
            var n = samples != null ? samples.Length : 0;
            var values = new double[n];
            for (int i = 0; i < n; i++)
            {
                // Only the Value of each Number is kept, and anything else the Number carries is
                // dropped.
                values[i] = samples[i].Value;
            }
			
            Seed = seed;
            Samples = values;
        }

        #endregion Constructors 

        #region Overrides of Distribution

        /// <summary> Gets the mean of the random choices from samples distribution. </summary>
        /// <value> The mean (average). </value>
        public override double Mean
        {
            // The mean is taken over the raw samples, each sample having equal weight.
            get { return Statistics.Mean(Samples); }
        }

        /// <summary> Gets the standard deviation of the random choices from samples distribution. </summary>
        /// <value> The standard deviation. </value>
        /// <remarks>The standard deviation is calculated BiasCorrected=False.</remarks>
        public override double Std
		{
			get 
			{ 
				var n = Samples != null ? Samples.Length : 0;
				// This rescales the bias-corrected deviation to the population form. For example,
				// with n = 4 the factor is sqrt(3/4) ≈ 0.866. With no samples the factor is
				// sqrt(-1/0), which is NaN.
				return Statistics.Std(Samples) * Math.Sqrt((n - 1) / (double)n);
			}
		}

        /// <summary> Gets the type of the distribution. </summary>
        /// <value> The type. </value>
        /// <returns>
        /// A DistributionType enum value with the type of distribution.
        /// </returns>
        public override Interface.DistributionType Type
        {
            get { return Interface.DistributionType.RandomChoicesFromSamples; }
        }

        /// <summary> Checks if other object is equal to this one. </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// A bool.
        /// </returns>
        public override bool Equals(Distribution other)
        {
            if (other is RandomChoicesFromSamples)
            {
                var o = other as RandomChoicesFromSamples;

                // A null sample array and an empty one count as equal, since both give a length of
                // 0.
                var n = Samples != null ? Samples.Length : 0;
                var m = o.Samples != null ? o.Samples.Length : 0;
                // Seed is dereferenced here without a check, so this instance must have a seed.
                if (Seed.Equals(o.Seed) && n == m)
                {
                    for (int i = 0; i < n; i++)
                    {
                        // Each sample is compared within a tolerance of 1e-15 rather than exactly.
                        // Equality also requires the same order, not just the same set of values.
                        if (!DoubleHelper.IsApproximatelyEqual(Samples[i], o.Samples[i], 1e-15)) { return false; }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary> Calculate hash code value of this object. </summary>
        /// <returns>
        /// The hash code value.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash covers Type, Seed and the sample count, since Equals compares samples within a
            // tolerance.
            var n = Samples != null ? Samples.Length : 0;
            return HashCode.Combine(Type, Seed, n);
        }

        /// <summary> Generate random numbers from the distribution. </summary>
        /// <param name="n">The need number of random numbers.</param>
        /// <param name="seed">Seed for random generator.</param>
        /// <returns>
        /// A list of random numbers generated from the distribution.
        /// </returns>
        public override double[] GenerateRandomNumbers(int n, uint[] seed)
        {
            // The seed given here drives the generator, not the Seed property, so the same seed
            // and samples reproduce the same draws.
            return RandomGenerator.Random.FromSamples(n, Samples, seed);
        }

        #endregion

        #region Implementation of IStorable

        /// <summary> Binary Write Data To. </summary>
        /// <param name="writer">The writer.</param>
        public override void BinaryWriteDataTo(IO.MyBinaryWriter writer)
        {
            // Version 2 saves memory space using 7-bit encoding
            var version = 2;
            var n = Samples != null ? Samples.Length : 0;
            if (version == 1)
            {
                // This branch is not reached while version is fixed at 2. It mirrors the layout
                // the reader expects for version 1, with plain 4-byte ints.
                writer.Write(version);
                writer.Write(Seed.Length);
                writer.Write(Seed.ToByteArray());
                writer.Write(n);
            }
            else if (version == 2)
            {
                // The order here (version, seed length, seed bytes, count) must match the version
                // 2 branch of BinarySetDataFrom.
                writer.Write7BitEncodedInt(version);
                // The seed length is written before the seed bytes so the reader knows how many
                // bytes to take.
                writer.Write7BitEncodedInt(Seed.Length);
                writer.Write(Seed.ToByteArray());
                writer.Write7BitEncodedInt(n);
            }

            // Both versions write the samples the same way, as n raw 8-byte doubles after the
            // header. A null array is written as a count of zero.
            for (int i = 0; i < n; i++)
                writer.Write(Samples[i]);
        }

        /// <summary> Binary Set Data From. </summary>
        /// <param name="reader">The reader.</param>
        public override void BinarySetDataFrom(IO.MyBinaryReader reader)
        {
            int n;
            // Both formats start with a version the 7-bit reader can decode. Version 2 is written
            // as the single byte 2, and version 1 is handled by skipping bytes below.
            var version = reader.Read7BitEncodedInt();
            if (version == 1 || version == 2)
            {
                if (version == 1)
                {   // Version 1 did not use 7-bit encoding
                    // Version 1 stored the version as a plain 4-byte little-endian int, so the
                    // 7-bit read above consumed only its first byte. That byte reads as 1, and
                    // these 3 skipped bytes are the rest of that int.
                    reader.ReadBytes(3); // 8*3 + 8 = 32 remain 
                    Seed = new InputId(reader.ReadBytes(reader.ReadInt32()));
                    n = reader.ReadInt32();
                }
                else
                {
                    Seed = new InputId(reader.ReadBytes(reader.Read7BitEncodedInt()));
                    n = reader.Read7BitEncodedInt();
                }

                // The count read from the stream sizes the array, so a saved null array loads back
                // as an empty array.
                Samples = new double[n];
                for (int i = 0; i < n; i++)
                    Samples[i] = reader.ReadDouble();
            }
            else
            {
                throw new Exception( "Unknown Random Choices From Samples data version: " + version);
            }
        }
        #endregion 
    }
}
