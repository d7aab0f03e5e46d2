using Sellania.IntelMKL;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Special;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.MCProp.Interface;
using Sellania.UncLib.MCProp.Misc;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Sellania.UncLib.MCProp {
	/// <summary>
	/// Uncertain number propagated by Monte Carlo simulation: it carries Global.n samples, drawn for
	/// an input from its distribution with a seed taken from its id, so the same input always gives
	/// the same samples. Results are computed sample by sample. A constant has no samples.
	/// </summary>
	[Serializable]
	public struct UncNumber : IRealNumber<UncNumber>, IHistogram {
		/// <summary>
		/// Function value at the means of the inputs.
		/// </summary>
		private double value;
		/// <summary>
		/// The samples; null for a constant.
		/// </summary>
		public double[] values;
		/// <summary>
		/// Mean of the samples, kept beside them as UncList reads it once per sample.
		/// </summary>
		private double mean;
		private DependsOn[] dependencies;

		#region Constructors
		/// <summary>
		/// Re-creates the input: the same id and distribution give the same samples.
		/// </summary>
		public UncNumber(InputDistribution input) {
			Distribution d = input.Distribution;
			value = d.Mean;
			// Draws from samples take their seed from the distribution, which all elements of a
			// list share, so the rows stay paired.
			InputId seed = d is RandomChoicesFromSamples r ? r.Seed : input.Id;
			values = d.GenerateRandomNumbers(Global.n, seed.ToUInt32Array());
			mean = Statistics.Mean(values);
			dependencies = new[] { new DependsOn { Input = input } };
		}

		public UncNumber(Distribution d, InputId id, string desc)
			: this(new InputDistribution { Id = id, Description = desc, Distribution = d }) {
		}

		public void InitFromDistribution(Distribution d, InputId id, string desc) {
			this = new UncNumber(d, id, desc);
		}

		public void InitDbl(double value) {
			this.value = value;
			values = null;
			dependencies = null;
		}
		#endregion

		#region Operators
		public static implicit operator UncNumber(double d) {
			var a = new UncNumber();
			a.value = d;
			return a;
		}

		public static implicit operator UncNumber(Number d) {
			return d.Value;
		}

		public static UncNumber operator +(UncNumber a, UncNumber b) {
			return a.Add(b);
		}

		public static UncNumber operator *(UncNumber a, UncNumber b) {
			return a.Multiply(b);
		}

		public static UncNumber operator /(UncNumber a, UncNumber b) {
			return a.Divide(b);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The mean of the samples (of a constant its value).
		/// </summary>
		public double Value {
			get { return ExpValue; }
		}

		/// <summary>
		/// The function value at the means of the inputs.
		/// </summary>
		public double FcnValue {
			get { return value; }
		}

		/// <summary>
		/// The mean of the samples (of a constant its value).
		/// </summary>
		public double ExpValue {
			get { return IsConst ? value : mean; }
		}

		/// <summary>
		/// Population standard deviation of the samples (divided by N, as UncList's covariance).
		/// </summary>
		public double StdUnc {
			get { return System.Math.Sqrt(GetMoment(2)); }
		}

		/// <summary>
		/// 0: the samples themselves follow any t distribution of the inputs.
		/// </summary>
		public double IDof {
			get { return 0; }
		}

		/// <summary>
		/// The n-th central moment of the samples, the sum divided by N.
		/// </summary>
		public double GetMoment(int n) {
			if (n == 0)
				return 1;
			if (IsConst)
				return 0;
			double mean = ExpValue, sum = 0;
			foreach (double x in values)
				sum += System.Math.Pow(x - mean, n);
			return sum / values.Length;
		}

		/// <summary>
		/// True when the number has no samples.
		/// </summary>
		public bool IsConst {
			get { return values == null || values.Length == 0; }
		}

		/// <summary>
		/// The inputs this number depends on, sorted by InternalId.
		/// </summary>
		public DependsOn[] Dependencies {
			get { return dependencies ?? new DependsOn[0]; }
		}

		public int memsize {
			get { return sizeof(double) * (1 + (values == null ? 0 : values.Length)); }
		}

		public bool IsZero() {
			return IsConst && value == 0;
		}

		public bool IsNotZero() {
			return !IsZero();
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Writes the function value, the samples and the inputs.
		/// </summary>
		public void BinaryWriteDataTo(BinaryWriter writer) {
			writer.Write(value);
			writer.Write(values == null ? 0 : values.Length);
			if (values != null)
				foreach (double x in values)
					writer.Write(x);
			writer.Flush();
			new BinaryFormatter().Serialize(writer.BaseStream, Dependencies);
		}

		public void BinarySetDataFrom(BinaryReader reader) {
			value = reader.ReadDouble();
			int n = reader.ReadInt32();
			values = n > 0 ? new double[n] : null;
			for (int i = 0; i < n; i++)
				values[i] = reader.ReadDouble();
			mean = n > 0 ? Statistics.Mean(values) : 0;
			dependencies = (DependsOn[])new BinaryFormatter().Deserialize(reader.BaseStream);
		}
		#endregion

		#region Element-wise operations
		/// <summary>
		/// The samples, or n copies of the value of a constant.
		/// </summary>
		private double[] Samples(int n) {
			if (!IsConst)
				return values;
			var res = new double[n];
			for (int i = 0; i < n; i++)
				res[i] = value;
			return res;
		}

		private UncNumber Unary(DblUnaryOperation op, DblUnaryVectorOperation vop) {
			var res = new UncNumber();
			res.value = op(value);
			if (IsConst)
				return res;
			if (Global.UseIntelMKL && vop != null) {
				res.values = vop(values);
			} else {
				res.values = new double[values.Length];
				for (int i = 0; i < values.Length; i++)
					res.values[i] = op(values[i]);
			}
			res.mean = Statistics.Mean(res.values);
			res.dependencies = dependencies;
			return res;
		}

		private UncNumber Binary(UncNumber b, DblBinaryOperation op, DblBinaryVectorOperation vop) {
			var res = new UncNumber();
			res.value = op(value, b.value);
			if (IsConst && b.IsConst)
				return res;
			int n = IsConst ? b.values.Length : values.Length;
			double[] x = Samples(n), y = b.Samples(n);
			if (Global.UseIntelMKL) {
				res.values = vop(x, y);
			} else {
				res.values = new double[n];
				for (int i = 0; i < n; i++)
					res.values[i] = op(x[i], y[i]);
			}
			res.mean = Statistics.Mean(res.values);
			res.dependencies = DependsOn<InputDistribution>.GetCommonInputs(Dependencies, b.Dependencies);
			return res;
		}
		#endregion

		#region Arithmetic
		public UncNumber Add(UncNumber b) {
			return Binary(b, DblArithmetic.Add, MKL.Add);
		}

		public UncNumber Subtract(UncNumber b) {
			return Binary(b, DblArithmetic.Subtract, MKL.Subtract);
		}

		public UncNumber Negative() {
			return Unary(DblArithmetic.Negative, MKL.Negative);
		}

		public UncNumber Multiply(UncNumber b) {
			return Binary(b, DblArithmetic.Multiply, MKL.Multiply);
		}

		public UncNumber Divide(UncNumber b) {
			return Binary(b, DblArithmetic.Divide, MKL.Divide);
		}
		#endregion

		#region Functions
		public UncNumber Exp() {
			return Unary(System.Math.Exp, MKL.Exp);
		}

		public UncNumber Log() {
			return Unary(System.Math.Log, MKL.Log);
		}

		public UncNumber Log(UncNumber newBase) {
			return Log().Divide(newBase.Log());
		}

		public UncNumber Log10() {
			return Unary(System.Math.Log10, MKL.Log10);
		}

		public UncNumber Pow(UncNumber b) {
			return Binary(b, System.Math.Pow, MKL.Pow);
		}

		public UncNumber Pow(int b) {
			DblBinaryVectorScalarOperation vop = MKL.Pow;
			return Unary(x => System.Math.Pow(x, b), x => vop(x, b));
		}

		public UncNumber Sqrt() {
			return Unary(System.Math.Sqrt, MKL.Sqrt);
		}

		public UncNumber Sin() {
			return Unary(System.Math.Sin, MKL.Sin);
		}

		public UncNumber Cos() {
			return Unary(System.Math.Cos, MKL.Cos);
		}

		public UncNumber Tan() {
			return Unary(System.Math.Tan, MKL.Tan);
		}

		public UncNumber Asin() {
			return Unary(System.Math.Asin, MKL.Asin);
		}

		public UncNumber Acos() {
			return Unary(System.Math.Acos, MKL.Acos);
		}

		public UncNumber Atan() {
			return Unary(System.Math.Atan, MKL.Atan);
		}

		public UncNumber Sinh() {
			return Unary(System.Math.Sinh, MKL.Sinh);
		}

		public UncNumber Cosh() {
			return Unary(System.Math.Cosh, MKL.Cosh);
		}

		public UncNumber Tanh() {
			return Unary(System.Math.Tanh, MKL.Tanh);
		}

		public UncNumber Asinh() {
			return Unary(x => ((Number)x).Asinh().Value, MKL.Asinh);
		}

		public UncNumber Acosh() {
			return Unary(x => ((Number)x).Acosh().Value, MKL.Acosh);
		}

		public UncNumber Atanh() {
			return Unary(x => ((Number)x).Atanh().Value, MKL.Atanh);
		}

		public UncNumber Abs() {
			return Unary(System.Math.Abs, MKL.Abs);
		}

		/// <summary>
		/// 1, 0 or -1 per sample; MKL has no vector form, so it always runs managed.
		/// </summary>
		public UncNumber Sign() {
			return Unary(x => ((Number)x).Sign().Value, null);
		}

		public UncNumber Atan2(UncNumber b) {
			return Binary(b, System.Math.Atan2, MKL.Atan2);
		}
		#endregion

		#region Histogram
		/// <summary>
		/// Histogram of the samples between their least and greatest value: nbins columns, one per
		/// bin, on nlines lines, the highest bin filling every line.
		/// </summary>
		public string TextHistogram(int nbins = 80, int nlines = 24, char fillchar = 'X') {
			double[] x = Samples(1);
			double min = double.PositiveInfinity, max = double.NegativeInfinity;
			foreach (double v in x) {
				min = System.Math.Min(min, v);
				max = System.Math.Max(max, v);
			}
			var counts = new int[nbins];
			int top = 0;
			foreach (double v in x) {
				// Equal samples all fall in the middle bin.
				int k = max > min ? (int)((v - min) / (max - min) * nbins) : nbins / 2;
				k = System.Math.Min(k, nbins - 1);
				top = System.Math.Max(top, ++counts[k]);
			}
			var sb = new StringBuilder();
			for (int line = nlines; line > 0; line--) {
				for (int k = 0; k < nbins; k++)
					// A bin fills the lines up to its count scaled to nlines, rounded up.
					sb.Append((long)counts[k] * nlines > (long)(line - 1) * top ? fillchar : ' ');
				sb.AppendLine();
			}
			return sb.ToString();
		}
		#endregion
	}
}
