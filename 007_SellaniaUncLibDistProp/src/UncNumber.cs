using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.Core.Unc.Interface;
using Sellania.UncLib.DistProp.Misc;

namespace Sellania.UncLib.DistProp
{
    /// <summary>
    /// A real number with uncertainty, held as a truncated multivariate polynomial in independent
    /// standardized (standard normal) inputs z: FcnValue + sum of Coefficients[i] * product of the
    /// z named by Terms[i]. Each operation composes the Taylor series of its function around the
    /// constant term and drops the terms above Global.MaxLevel; moments follow from the standard
    /// normal moments of z. A struct, so default(UncNumber) is the constant 0 and the Init methods
    /// change the number in place.
    /// </summary>
    [Serializable]
    public struct UncNumber : IRealNumber<UncNumber>
    {
        private double fcnValue;
        private DependsOn[] dependencies;
        private int[][] terms;
        private double[] coefficients;

        #region Constructors and operators
        /// <summary>
        /// A constant without uncertainty.
        /// </summary>
        public UncNumber(double value) : this()
        {
            fcnValue = value;
        }

        /// <summary>
        /// A new independent input: value + stdunc * z.
        /// </summary>
        public UncNumber(double value, double stdunc) : this()
        {
            Init(value, stdunc, 0);
        }

        /// <summary>
        /// The standardized input of id itself (mean 0, standard uncertainty 1).
        /// </summary>
        public UncNumber(InputId id) : this()
        {
            SetInput(new Input() { Id = id, Description = "" }, 0, 1);
        }

        public static implicit operator UncNumber(double d)
        {
            return new UncNumber(d);
        }

        public static UncNumber operator *(UncNumber a, UncNumber b)
        {
            return a.Multiply(b);
        }

        public static UncNumber operator /(UncNumber a, UncNumber b)
        {
            return a.Divide(b);
        }
        #endregion

        #region Init
        public void InitDbl(double value)
        {
            this = new UncNumber(value);
        }

        public void Init(double value)
        {
            this = new UncNumber(value);
        }

        /// <summary>
        /// A new independent input value + stdunc * z with inverse degrees of freedom idof.
        /// </summary>
        public void Init(double value, double stdunc, double idof)
        {
            SetInput(new InputIDof() { Id = InputId.NewInputId(), Description = "", IDof = idof }, value, stdunc);
        }

        /// <summary>
        /// value + sum of sysDiffs[k] * (sysInputs[k] - sysInputs[k].FcnValue): the chain rule with
        /// the given sensitivities.
        /// </summary>
        public void Init(double value, UncNumber[] sysInputs, double[] sysDiffs)
        {
            Global.IncChainRuleCounter();
            Poly[] p;
            DependsOn[] deps = Lift(sysInputs, out p);
            Poly r = new Poly();
            r[Monomial.One] = value;
            for (int k = 0; k < p.Length; k++)
            {
                p[k].Remove(Monomial.One);
                r.AddScaled(p[k], sysDiffs[k]);
            }
            this = FromPoly(r, deps);
        }

        /// <summary>
        /// An input distributed as d, taken as normal with d's mean and standard deviation.
        /// </summary>
        public void InitFromDistribution(Distribution d, InputId id, string desc)
        {
            SetInput(new Input() { Id = id, Description = desc }, d.Mean, d.Std);
        }

        private void SetInput(Input input, double value, double stdunc)
        {
            this = new UncNumber(value);
            if (stdunc == 0) return;
            dependencies = new DependsOn[] { new DependsOn() { Input = input } };
            terms = new int[][] { new int[] { 0 } };
            coefficients = new double[] { stdunc };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Expected value: the constant term plus the means of the higher even terms.
        /// </summary>
        public double Value
        {
            get { return IsConst ? fcnValue : Expectation(ToPoly()); }
        }

        /// <summary>
        /// Function value at the input means: the constant term.
        /// </summary>
        public double FcnValue
        {
            get { return fcnValue; }
            set { fcnValue = value; }
        }

        public double StdUnc
        {
            get { return IsConst ? 0 : System.Math.Sqrt(Moment(new UncNumber[] { this, this })); }
        }

        public bool IsConst
        {
            get { return terms == null || terms.Length == 0; }
        }

        /// <summary>
        /// Inverse degrees of freedom (Welch-Satterthwaite over the first order terms).
        /// </summary>
        public double IDof
        {
            get
            {
                double u = StdUnc, sum = 0;
                if (u == 0) return 0;
                for (int i = 0; i < terms.Length; i++)
                {
                    IInputIDof input = dependencies[terms[i][0]].Input as IInputIDof;
                    if (terms[i].Length == 1 && input != null)
                    {
                        sum += System.Math.Pow(coefficients[i], 4) * input.IDof;
                    }
                }
                return sum / System.Math.Pow(u, 4);
            }
        }

        /// <summary>
        /// The inputs this number depends on, sorted by InternalId.
        /// </summary>
        public DependsOn[] Dependencies
        {
            get { return dependencies ?? new DependsOn[0]; }
            set { dependencies = value; }
        }

        /// <summary>
        /// Each term as ascending indices into Dependencies; an index given k times is z to the k.
        /// </summary>
        public int[][] Terms
        {
            get { return terms ?? new int[0][]; }
            set { terms = value; }
        }

        public double[] Coefficients
        {
            get { return coefficients ?? new double[0]; }
            set { coefficients = value; }
        }

        public int memsize
        {
            get
            {
                int n = 2 * sizeof(double) + 8 * Dependencies.Length;
                foreach (int[] t in Terms) n += sizeof(double) + sizeof(int) * t.Length;
                return n;
            }
        }

        public UncNumber Zero
        {
            get { return 0d; }
        }

        public UncNumber One
        {
            get { return 1d; }
        }

        public bool IsZero()
        {
            return IsConst && fcnValue == 0;
        }

        public bool IsNotZero()
        {
            return !IsZero();
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + " (" + StdUnc.ToString(CultureInfo.InvariantCulture) + ")";
        }

        public void Debug()
        {
            Console.WriteLine(ToString());
        }
        #endregion

        #region Moments
        /// <summary>
        /// Joint central moment E[(a[0] - E a[0]) * ... * (a[n-1] - E a[n-1])]; two elements give
        /// their covariance.
        /// </summary>
        public static double Moment(UncNumber[] a)
        {
            Poly[] p;
            DependsOn[] deps = Lift(a, out p);
            Poly r = new Poly();
            r[Monomial.One] = 1;
            foreach (Poly q in p)
            {
                q.AddConst(-Expectation(q));
                r = Poly.Multiply(r, q, int.MaxValue);
            }
            return Expectation(r);
        }

        /// <summary>
        /// Central moment of order n.
        /// </summary>
        public double GetMoment(int n)
        {
            UncNumber[] a = new UncNumber[n];
            for (int i = 0; i < n; i++) a[i] = this;
            return Moment(a);
        }

        /// <summary>
        /// E[z^p] of a standard normal z: 0 for odd p, (p-1)!! for even p.
        /// </summary>
        private static double NormalMoment(int p)
        {
            if (p % 2 == 1) return 0;
            double m = 1;
            for (int k = p - 1; k > 1; k -= 2) m *= k;
            return m;
        }

        private static double Expectation(Poly p)
        {
            double sum = 0;
            foreach (KeyValuePair<Monomial, double> t in p)
            {
                double m = t.Value;
                int[] idx = t.Key.idx;
                for (int i = 0, j; i < idx.Length && m != 0; i = j)
                {
                    for (j = i; j < idx.Length && idx[j] == idx[i]; j++) ;
                    m *= NormalMoment(j - i);
                }
                sum += m;
            }
            return sum;
        }
        #endregion

        #region Serialization
        public void BinaryWriteDataTo(BinaryWriter writer)
        {
            writer.Write(fcnValue);
            DependsOn[] deps = Dependencies;
            writer.Write(deps.Length);
            foreach (DependsOn d in deps)
            {
                byte[] id = d.Input.Id.ToByteArray();
                IInputIDof input = d.Input as IInputIDof;
                writer.Write(id.Length);
                writer.Write(id);
                writer.Write(d.Input.Description ?? "");
                writer.Write(input != null ? input.IDof : 0.0);
            }
            int[][] t = Terms;
            writer.Write(t.Length);
            for (int i = 0; i < t.Length; i++)
            {
                writer.Write(t[i].Length);
                foreach (int k in t[i]) writer.Write(k);
                writer.Write(coefficients[i]);
            }
        }

        public void BinarySetDataFrom(BinaryReader reader)
        {
            Poly p = new Poly();
            p[Monomial.One] = reader.ReadDouble();
            DependsOn[] deps = new DependsOn[reader.ReadInt32()];
            for (int i = 0; i < deps.Length; i++)
            {
                InputId id = new InputId(reader.ReadBytes(reader.ReadInt32()));
                string desc = reader.ReadString();
                deps[i] = new DependsOn() { Input = new InputIDof() { Id = id, Description = desc, IDof = reader.ReadDouble() } };
            }
            int n = reader.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                int[] idx = new int[reader.ReadInt32()];
                for (int k = 0; k < idx.Length; k++) idx[k] = reader.ReadInt32();
                p.Add(new Monomial(idx), reader.ReadDouble());
            }
            this = FromPoly(p, deps);
        }

        public void BinarySerialize(string filepath)
        {
            File.WriteAllBytes(filepath, BinarySerializeToByteArray());
        }

        public UncNumber BinaryDeserialize(string filepath)
        {
            return BinaryDeserializeFromByteArray(File.ReadAllBytes(filepath));
        }

        public byte[] BinarySerializeToByteArray()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, this);
                return stream.ToArray();
            }
        }

        public UncNumber BinaryDeserializeFromByteArray(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return Sorted((UncNumber)new BinaryFormatter().Deserialize(stream));
            }
        }

        public void XmlSerialize(string filepath)
        {
            File.WriteAllText(filepath, XmlSerializeToString());
        }

        public UncNumber XmlDeserialize(string filepath)
        {
            return XmlDeserializeFromString(File.ReadAllText(filepath));
        }

        public string XmlSerializeToString()
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(UncNumber)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        public UncNumber XmlDeserializeFromString(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return Sorted((UncNumber)new XmlSerializer(typeof(UncNumber)).Deserialize(reader));
            }
        }

        /// <summary>
        /// a with its inputs sorted by the InternalIds they were given in this process.
        /// </summary>
        private static UncNumber Sorted(UncNumber a)
        {
            return FromPoly(a.ToPoly(), a.Dependencies);
        }
        #endregion

        #region Arithmetic
        public UncNumber Add(UncNumber b)
        {
            return Sum(b, 1);
        }

        public UncNumber Subtract(UncNumber b)
        {
            return Sum(b, -1);
        }

        public UncNumber Negative()
        {
            return new UncNumber(0).Sum(this, -1);
        }

        public UncNumber Multiply(UncNumber b)
        {
            if (IsConst && b.IsConst) return fcnValue * b.fcnValue;
            Global.IncChainRuleCounter();
            Poly[] p;
            DependsOn[] deps = Lift(new UncNumber[] { this, b }, out p);
            return FromPoly(Poly.Multiply(p[0], p[1], Global.MaxLevel), deps);
        }

        public UncNumber Divide(UncNumber b)
        {
            if (IsConst && b.IsConst) return fcnValue / b.fcnValue;
            return Multiply(b.Pow(-1.0));
        }

        /// <summary>
        /// this + s * b.
        /// </summary>
        private UncNumber Sum(UncNumber b, double s)
        {
            if (IsConst && b.IsConst) return fcnValue + s * b.fcnValue;
            Global.IncChainRuleCounter();
            Poly[] p;
            DependsOn[] deps = Lift(new UncNumber[] { this, b }, out p);
            p[0].AddScaled(p[1], s);
            return FromPoly(p[0], deps);
        }
        #endregion

        #region Functions
        public UncNumber Exp()
        {
            double[] s = Series(), f = Factorials();
            for (int k = 0; k < s.Length; k++) s[k] = System.Math.Exp(fcnValue) / f[k];
            return Apply(s);
        }

        public UncNumber Log()
        {
            double[] s = Series();
            s[0] = System.Math.Log(fcnValue);
            for (int k = 1; k < s.Length; k++) s[k] = (k % 2 == 1 ? 1 : -1) / (k * System.Math.Pow(fcnValue, k));
            return Apply(s);
        }

        public UncNumber Log(UncNumber newBase)
        {
            return Log().Divide(newBase.Log());
        }

        public UncNumber Log10()
        {
            return Log().Divide(System.Math.Log(10));
        }

        /// <summary>
        /// this^b; a constant b also allows a negative base.
        /// </summary>
        public UncNumber Pow(UncNumber b)
        {
            if (b.IsConst) return Pow(b.fcnValue);
            return b.Multiply(Log()).Exp();
        }

        public UncNumber Pow(int b)
        {
            return Pow((double)b);
        }

        public UncNumber Sqrt()
        {
            return Pow(0.5);
        }

        /// <summary>
        /// (c + t)^alpha = sum of binomial(alpha, k) * c^(alpha - k) * t^k.
        /// </summary>
        private UncNumber Pow(double alpha)
        {
            double[] s = Series();
            double binomial = 1;
            for (int k = 0; k < s.Length; k++)
            {
                s[k] = binomial == 0 ? 0 : binomial * System.Math.Pow(fcnValue, alpha - k);
                binomial *= (alpha - k) / (k + 1);
            }
            return Apply(s);
        }

        public UncNumber Sin()
        {
            return Apply(SinCos(0));
        }

        public UncNumber Cos()
        {
            return Apply(SinCos(1));
        }

        public UncNumber Tan()
        {
            return Apply(Multiply(SinCos(0), Power(SinCos(1), -1)));
        }

        public UncNumber Asin()
        {
            double c = fcnValue;
            return Apply(Integral(Power(Quadratic(1 - c * c, -2 * c, -1), -0.5), System.Math.Asin(c)));
        }

        public UncNumber Acos()
        {
            double c = fcnValue;
            return Apply(Integral(Power(Quadratic(1 - c * c, -2 * c, -1), -0.5), -1, System.Math.Acos(c)));
        }

        public UncNumber Atan()
        {
            double c = fcnValue;
            return Apply(Integral(Power(Quadratic(1 + c * c, 2 * c, 1), -1), System.Math.Atan(c)));
        }

        public UncNumber Sinh()
        {
            return Apply(SinhCosh(0));
        }

        public UncNumber Cosh()
        {
            return Apply(SinhCosh(1));
        }

        public UncNumber Tanh()
        {
            return Apply(Multiply(SinhCosh(0), Power(SinhCosh(1), -1)));
        }

        public UncNumber Asinh()
        {
            double c = fcnValue;
            return Apply(Integral(Power(Quadratic(1 + c * c, 2 * c, 1), -0.5), ((Number)c).Asinh().Value));
        }

        public UncNumber Acosh()
        {
            double c = fcnValue;
            return Apply(Integral(Power(Quadratic(c * c - 1, 2 * c, 1), -0.5), ((Number)c).Acosh().Value));
        }

        public UncNumber Atanh()
        {
            double c = fcnValue;
            return Apply(Integral(Power(Quadratic(1 - c * c, -2 * c, -1), -1), ((Number)c).Atanh().Value));
        }

        public UncNumber Abs()
        {
            double[] s = Series();
            s[0] = System.Math.Abs(fcnValue);
            if (s.Length > 1) s[1] = System.Math.Sign(fcnValue);
            return Apply(s);
        }

        /// <summary>
        /// 1, 0 or -1 of the function value, without uncertainty.
        /// </summary>
        public UncNumber Sign()
        {
            return ((Number)fcnValue).Sign().Value;
        }

        /// <summary>
        /// Four-quadrant arc tangent of this / b: the series of atan(this / b) (or of -atan(b /
        /// this) where |b| is the smaller) with the constant term of the right quadrant.
        /// </summary>
        public UncNumber Atan2(UncNumber b)
        {
            UncNumber r = System.Math.Abs(b.fcnValue) >= System.Math.Abs(fcnValue) ? Divide(b).Atan() : b.Divide(this).Atan().Negative();
            r.fcnValue = System.Math.Atan2(fcnValue, b.fcnValue);
            return r;
        }
        #endregion

        #region Series
        /// <summary>
        /// The composition f(this) from the Taylor coefficients s[k] of f around the constant term:
        /// the sum of s[k] * (this - FcnValue)^k, truncated at Global.MaxLevel.
        /// </summary>
        private UncNumber Apply(double[] s)
        {
            if (IsConst) return s[0];
            Global.IncChainRuleCounter();
            Poly d = ToPoly();
            d.Remove(Monomial.One);
            Poly r = new Poly();
            r[Monomial.One] = s[s.Length - 1];
            for (int k = s.Length - 2; k >= 0; k--)
            {
                r = Poly.Multiply(r, d, Global.MaxLevel);
                r.AddConst(s[k]);
            }
            return FromPoly(r, dependencies);
        }

        /// <summary>
        /// Zero Taylor coefficients of orders 0 to Global.MaxLevel.
        /// </summary>
        private static double[] Series()
        {
            return new double[System.Math.Max(Global.MaxLevel, 0) + 1];
        }

        private static double[] Factorials()
        {
            double[] f = Series();
            f[0] = 1;
            for (int k = 1; k < f.Length; k++) f[k] = f[k - 1] * k;
            return f;
        }

        /// <summary>
        /// Series of sin (shift 0) or cos (shift 1) around the constant term.
        /// </summary>
        private double[] SinCos(int shift)
        {
            double[] s = Series(), f = Factorials();
            double[] d = { System.Math.Sin(fcnValue), System.Math.Cos(fcnValue), -System.Math.Sin(fcnValue), -System.Math.Cos(fcnValue) };
            for (int k = 0; k < s.Length; k++) s[k] = d[(k + shift) % 4] / f[k];
            return s;
        }

        /// <summary>
        /// Series of sinh (shift 0) or cosh (shift 1) around the constant term.
        /// </summary>
        private double[] SinhCosh(int shift)
        {
            double[] s = Series(), f = Factorials();
            double[] d = { System.Math.Sinh(fcnValue), System.Math.Cosh(fcnValue) };
            for (int k = 0; k < s.Length; k++) s[k] = d[(k + shift) % 2] / f[k];
            return s;
        }

        /// <summary>
        /// The series a0 + a1 t + a2 t^2.
        /// </summary>
        private static double[] Quadratic(double a0, double a1, double a2)
        {
            double[] s = Series();
            double[] a = { a0, a1, a2 };
            for (int k = 0; k < s.Length && k < 3; k++) s[k] = a[k];
            return s;
        }

        private static double[] Multiply(double[] a, double[] b)
        {
            double[] s = Series();
            for (int k = 0; k < s.Length; k++)
                for (int j = 0; j <= k; j++) s[k] += a[j] * b[k - j];
            return s;
        }

        /// <summary>
        /// u^alpha of a series with u[0] != 0 (J.C.P. Miller's recurrence).
        /// </summary>
        private static double[] Power(double[] u, double alpha)
        {
            double[] p = Series();
            p[0] = System.Math.Pow(u[0], alpha);
            for (int n = 1; n < p.Length; n++)
            {
                double sum = 0;
                for (int k = 1; k <= n; k++) sum += ((alpha + 1) * k - n) * u[k] * p[n - k];
                p[n] = sum / (n * u[0]);
            }
            return p;
        }

        /// <summary>
        /// The series with derivative sign * d and constant term c.
        /// </summary>
        private static double[] Integral(double[] d, double c)
        {
            return Integral(d, 1, c);
        }

        private static double[] Integral(double[] d, double sign, double c)
        {
            double[] s = Series();
            s[0] = c;
            for (int k = 1; k < s.Length; k++) s[k] = sign * d[k - 1] / k;
            return s;
        }
        #endregion

        #region Polynomials
        /// <summary>
        /// This number as a polynomial over its own Dependencies.
        /// </summary>
        private Poly ToPoly()
        {
            int[] map = new int[Dependencies.Length];
            for (int i = 0; i < map.Length; i++) map[i] = i;
            return ToPoly(map);
        }

        /// <summary>
        /// This number as a polynomial whose input indices are map[own index].
        /// </summary>
        private Poly ToPoly(int[] map)
        {
            Poly p = new Poly();
            p[Monomial.One] = fcnValue;
            for (int i = 0; i < Terms.Length; i++)
            {
                int[] idx = new int[terms[i].Length];
                for (int k = 0; k < idx.Length; k++) idx[k] = map[terms[i][k]];
                p[new Monomial(idx)] = coefficients[i];
            }
            return p;
        }

        /// <summary>
        /// The numbers a as polynomials p over the common inputs, which are returned sorted by
        /// InternalId.
        /// </summary>
        private static DependsOn[] Lift(UncNumber[] a, out Poly[] p)
        {
            DependsOn[] deps = new DependsOn[0];
            foreach (UncNumber x in a) deps = DependsOn<Input>.GetCommonInputs(deps, x.Dependencies);
            p = new Poly[a.Length];
            for (int j = 0; j < a.Length; j++)
            {
                DependsOn[] own = a[j].Dependencies;
                int[] map = new int[own.Length];
                for (int i = 0, k = 0; i < own.Length; i++)
                {
                    while (deps[k].InternalId != own[i].InternalId) k++;
                    map[i] = k;
                }
                p[j] = a[j].ToPoly(map);
            }
            return deps;
        }

        /// <summary>
        /// The number of polynomial p over the inputs deps: zero terms and unused inputs dropped,
        /// inputs sorted by InternalId, terms by order.
        /// </summary>
        private static UncNumber FromPoly(Poly p, DependsOn[] deps)
        {
            UncNumber r = new UncNumber();
            double c;
            p.TryGetValue(Monomial.One, out c);
            r.fcnValue = c;
            p.Remove(Monomial.One);
            bool[] used = new bool[deps.Length];
            List<KeyValuePair<Monomial, double>> t = new List<KeyValuePair<Monomial, double>>();
            foreach (KeyValuePair<Monomial, double> m in p)
            {
                if (m.Value == 0) continue;
                t.Add(m);
                foreach (int i in m.Key.idx) used[i] = true;
            }
            if (t.Count == 0) return r;
            List<int> order = new List<int>();
            for (int i = 0; i < deps.Length; i++) if (used[i]) order.Add(i);
            order.Sort((x, y) => deps[x].InternalId.CompareTo(deps[y].InternalId));
            int[] map = new int[deps.Length];
            r.dependencies = new DependsOn[order.Count];
            for (int k = 0; k < order.Count; k++)
            {
                map[order[k]] = k;
                r.dependencies[k] = deps[order[k]];
            }
            t.Sort((x, y) => x.Key.idx.Length != y.Key.idx.Length ? x.Key.idx.Length.CompareTo(y.Key.idx.Length) : Monomial.Compare(x.Key.idx, y.Key.idx, map));
            r.terms = new int[t.Count][];
            r.coefficients = new double[t.Count];
            for (int i = 0; i < t.Count; i++)
            {
                r.terms[i] = new int[t[i].Key.idx.Length];
                for (int k = 0; k < r.terms[i].Length; k++) r.terms[i][k] = map[t[i].Key.idx[k]];
                System.Array.Sort(r.terms[i]);
                r.coefficients[i] = t[i].Value;
            }
            return r;
        }

        /// <summary>
        /// A product of inputs as ascending input indices; an index given k times is z to the k.
        /// </summary>
        private struct Monomial : IEquatable<Monomial>
        {
            public static readonly Monomial One = new Monomial(new int[0]);
            public readonly int[] idx;

            public Monomial(int[] idx)
            {
                this.idx = idx;
            }

            public bool Equals(Monomial other)
            {
                if (idx.Length != other.idx.Length) return false;
                for (int i = 0; i < idx.Length; i++) if (idx[i] != other.idx[i]) return false;
                return true;
            }

            public override bool Equals(object obj)
            {
                return obj is Monomial && Equals((Monomial)obj);
            }

            public override int GetHashCode()
            {
                int h = idx.Length;
                foreach (int i in idx) h = h * 31 + i;
                return h;
            }

            /// <summary>
            /// The product of a and b (indices merged in order).
            /// </summary>
            public static Monomial operator *(Monomial a, Monomial b)
            {
                int[] r = new int[a.idx.Length + b.idx.Length];
                for (int i = 0, j = 0, k = 0; k < r.Length; k++)
                {
                    r[k] = j == b.idx.Length || (i < a.idx.Length && a.idx[i] <= b.idx[j]) ? a.idx[i++] : b.idx[j++];
                }
                return new Monomial(r);
            }

            /// <summary>
            /// Lexicographic order of two index lists of equal length after mapping.
            /// </summary>
            public static int Compare(int[] a, int[] b, int[] map)
            {
                int[] x = new int[a.Length], y = new int[b.Length];
                for (int i = 0; i < a.Length; i++) { x[i] = map[a[i]]; y[i] = map[b[i]]; }
                System.Array.Sort(x);
                System.Array.Sort(y);
                for (int i = 0; i < x.Length; i++) if (x[i] != y[i]) return x[i].CompareTo(y[i]);
                return 0;
            }
        }

        /// <summary>
        /// Working form of a number: coefficient per monomial, the constant under Monomial.One.
        /// </summary>
        private sealed class Poly : Dictionary<Monomial, double>
        {
            public void AddConst(double c)
            {
                double v;
                TryGetValue(Monomial.One, out v);
                this[Monomial.One] = v + c;
            }

            /// <summary>
            /// this += s * a.
            /// </summary>
            public void AddScaled(Poly a, double s)
            {
                foreach (KeyValuePair<Monomial, double> t in a)
                {
                    double v;
                    TryGetValue(t.Key, out v);
                    this[t.Key] = v + s * t.Value;
                }
            }

            /// <summary>
            /// a * b without the terms of order above maxLevel.
            /// </summary>
            public static Poly Multiply(Poly a, Poly b, int maxLevel)
            {
                Poly r = new Poly();
                foreach (KeyValuePair<Monomial, double> x in a)
                {
                    foreach (KeyValuePair<Monomial, double> y in b)
                    {
                        if (x.Key.idx.Length + y.Key.idx.Length > maxLevel) continue;
                        Monomial m = x.Key * y.Key;
                        double v;
                        r.TryGetValue(m, out v);
                        r[m] = v + x.Value * y.Value;
                    }
                }
                return r;
            }
        }
        #endregion
    }
}
