using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp.Misc;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// A real number with linear (first-order, GUM) uncertainty propagation: a value plus the
    /// sparse, sorted components it has on registered inputs. Arithmetic and functions pass the
    /// components on by the chain rule; StdUnc is the root sum of squares and the covariance of two
    /// numbers the sum of products over their common inputs. A struct: default(UncNumber) is the
    /// constant 0 and the Init methods change the number in place.
    /// </summary>
    [Serializable]
    public struct UncNumber : IRealNumber<UncNumber>
    {
        private double value;
        private Dependencies deps;

        #region Constructors
        /// <summary>
        /// A constant without uncertainty.
        /// </summary>
        public UncNumber(double value)
        {
            this.value = value;
            this.deps = null;
        }

        /// <summary>
        /// A new independent input with the given standard uncertainty.
        /// </summary>
        public UncNumber(double value, double stdunc)
        {
            this.value = 0;
            this.deps = null;
            Init(value, stdunc, 0);
        }

        /// <summary>
        /// A number with the given dependency storage (InternalIds sorted and unique).
        /// </summary>
        public UncNumber(double value, Dependencies dependencies)
        {
            this.value = value;
            this.deps = dependencies != null && dependencies.count > 0 ? dependencies : null;
        }

        /// <summary>
        /// A number from dependency links in any order; links to one input are added up.
        /// </summary>
        public UncNumber(double value, DependsOn[] dependencies, bool removeZeros)
        {
            this.value = value;
            this.deps = Misc.Dependencies.FromDependsOn(dependencies, removeZeros);
        }
        #endregion

        #region Init
        public void InitDbl(double value)
        {
            Init(value);
        }

        public void Init(double value)
        {
            this.value = value;
            this.deps = null;
        }

        /// <summary>
        /// Makes this number a new input (normal distribution, fresh id) with the given standard
        /// uncertainty and inverse degrees of freedom; a zero stdunc gives a constant.
        /// </summary>
        public void Init(double value, double stdunc, double idof)
        {
            if (stdunc == 0)
            {
                Init(value);
                return;
            }
            InitFromDistribution(new NormalDistribution(value, stdunc), InputId.NewInputId(), null);
            if (idof != 0) Misc.Dependencies.SetIDof(deps.internalIds[0], idof);
        }

        /// <summary>
        /// Chain rule: this number gets the given value and the sum of sysDiffs[k] times the
        /// dependencies of sysInputs[k].
        /// </summary>
        public void Init(double value, UncNumber[] sysInputs, double[] sysDiffs)
        {
            int n = sysInputs.Length;
            var x = new Dependencies[n];
            for (int k = 0; k < n; k++) x[k] = sysInputs[k].deps;
            this.value = value;
            this.deps = Misc.Dependencies.Combine(sysDiffs, x);
        }

        /// <summary>
        /// Makes this number a new input following the distribution; an empty id gets a new one.
        /// The input is registered by its id, so an id used before refers to the same input.
        /// </summary>
        public void InitFromDistribution(Distribution distribution, InputId id, string description)
        {
            var input = new InputDistribution
            {
                Id = id.Length > 0 ? id : InputId.NewInputId(),
                Description = description,
                Distribution = distribution
            };
            int internalId = DependsOn.GetInternalId2(input);
            this.value = distribution.Mean;
            this.deps = distribution.Std != 0 ? new Dependencies(1, new[] { internalId }, new[] { distribution.Std }) : null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The value; settable so that XmlSerializer stores it.
        /// </summary>
        public double Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// The function value; with first-order propagation the same as Value.
        /// </summary>
        [XmlIgnore]
        public double FcnValue
        {
            get { return value; }
        }

        /// <summary>
        /// The links to the inputs, sorted by InternalId. Setting them sorts the given links and
        /// keeps zero components (XmlSerializer stores the number through this property).
        /// </summary>
        public DependsOn[] Dependencies
        {
            get { return deps != null ? deps.ToDependsOn() : new DependsOn[0]; }
            set { deps = Misc.Dependencies.FromDependsOn(value, false); }
        }

        public double StdUnc
        {
            get
            {
                double s = 0;
                if (deps != null)
                {
                    for (int i = 0; i < deps.count; i++) s += deps.coeffs[i] * deps.coeffs[i];
                }
                return System.Math.Sqrt(s);
            }
        }

        /// <summary>
        /// Inverse effective degrees of freedom. Welch-Satterthwaite: the sum of
        /// component^4 * idof(input), divided by StdUnc^4.
        /// </summary>
        public double IDof
        {
            get
            {
                if (deps == null) return 0;
                double u2 = 0, s = 0;
                for (int i = 0; i < deps.count; i++)
                {
                    double c2 = deps.coeffs[i] * deps.coeffs[i];
                    u2 += c2;
                    s += c2 * c2 * Misc.Dependencies.GetIDof(deps.internalIds[i]);
                }
                return u2 > 0 ? s / (u2 * u2) : 0;
            }
        }

        public bool IsConst
        {
            get { return deps == null; }
        }

        public int memsize
        {
            get { return sizeof(double) + IntPtr.Size + (deps != null ? 2 * sizeof(int) + deps.count * (sizeof(int) + sizeof(double)) : 0); }
        }

        public UncNumber Zero
        {
            get { return new UncNumber(0); }
        }

        public UncNumber One
        {
            get { return new UncNumber(1); }
        }

        /// <summary>
        /// Central moment of order n of the normal distribution the number follows: StdUnc^n times
        /// (n-1)!! for even n, 0 for odd n.
        /// </summary>
        public double GetMoment(int n)
        {
            UncLookUp.Compute(n);
            return UncLookUp.normal_dist[n] * System.Math.Pow(StdUnc, n);
        }

        /// <summary>
        /// Covariance of two numbers: the sum of component products over their common inputs.
        /// </summary>
        public static double Covariance(UncNumber a, UncNumber b)
        {
            if (a.deps == null || b.deps == null) return 0;
            Dependencies x = a.deps, y = b.deps;
            double s = 0;
            int i = 0, j = 0;
            while (i < x.count && j < y.count)
            {
                if (x.internalIds[i] < y.internalIds[j]) i++;
                else if (x.internalIds[i] > y.internalIds[j]) j++;
                else s += x.coeffs[i++] * y.coeffs[j++];
            }
            return s;
        }

        /// <summary>
        /// A copy without the inputs whose squared component is below relLimit times the
        /// variance.
        /// </summary>
        public UncNumber RemoveSmallUncInfluences(double relLimit)
        {
            if (deps == null) return this;
            double lim = relLimit * StdUnc * StdUnc;
            var ids = new int[deps.count];
            var cs = new double[deps.count];
            int k = 0;
            for (int i = 0; i < deps.count; i++)
            {
                if (deps.coeffs[i] * deps.coeffs[i] < lim) continue;
                ids[k] = deps.internalIds[i];
                cs[k++] = deps.coeffs[i];
            }
            return new UncNumber(value, new Dependencies(k, ids, cs));
        }

        public bool IsZero()
        {
            return value == 0 && deps == null;
        }

        public bool IsNotZero()
        {
            return !IsZero();
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture) + " ± " + StdUnc.ToString(CultureInfo.InvariantCulture);
        }

        public void Debug()
        {
            Console.WriteLine(ToString());
            foreach (var d in Dependencies)
            {
                Console.WriteLine("  " + d.InternalId + " " + d.Input.Description + ": " + d.Jacobi_InputStdUnc.ToString(CultureInfo.InvariantCulture));
            }
        }
        #endregion

        #region Budget
        /// <summary>
        /// One row per input: its value, standard uncertainty, the sensitivity, the magnitude of
        /// the component and its share of the variance in percent.
        /// </summary>
        public FlatUncBudgetItem[] GetFlatUncBudget()
        {
            return GetBudgetRows<FlatUncBudgetItem>();
        }

        /// <summary>
        /// The budget grouped by the tab-separated parts of the input descriptions: a node per
        /// part, whose component is the root sum of squares and whose percentage the sum of the
        /// rows below it.
        /// </summary>
        public TreeUncBudgetItem[] GetTreeUncBudget()
        {
            return BuildTree(GetBudgetRows<TreeUncBudgetItem>().ToList(), 0, r => r.Description, (r, s) => r.ShortDescription = s,
                (desc, shortDesc, sub) => new TreeUncBudgetItem
                {
                    Description = desc,
                    ShortDescription = shortDesc,
                    SubItems = sub,
                    UncComponent = System.Math.Sqrt(sub.Sum(s => s.UncComponent * s.UncComponent)),
                    UncPercentage = sub.Sum(s => s.UncPercentage)
                });
        }

        private T[] GetBudgetRows<T>() where T : FlatUncBudgetItem, new()
        {
            var d = Dependencies;
            double u2 = StdUnc * StdUnc;
            var res = new T[d.Length];
            for (int i = 0; i < d.Length; i++)
            {
                var input = d[i].Input;
                double idof = Misc.Dependencies.GetIDof(d[i].InternalId);
                res[i] = new T
                {
                    ID = input.Id,
                    Description = input.Description,
                    Distribution = input.Distribution != null ? input.Distribution.GetType().Name : null,
                    InputValue = input.Distribution != null ? input.Distribution.Mean : 0,
                    InputStdUnc = input.Distribution != null ? input.Distribution.Std : 1,
                    Sensitivity = d[i].Jacobi,
                    UncComponent = System.Math.Abs(d[i].Jacobi_InputStdUnc),
                    UncPercentage = u2 > 0 ? 100 * d[i].Jacobi_InputStdUnc * d[i].Jacobi_InputStdUnc / u2 : 0,
                    Dof = idof != 0 ? 1 / idof : double.PositiveInfinity
                };
            }
            return res;
        }

        /// <summary>
        /// Groups rows by the tab-separated description part at the given level. A row whose
        /// description ends at this level stays a leaf (its ShortDescription the last part); rows
        /// sharing a further part become the SubItems of makeNode(path, part, subItems).
        /// </summary>
        private static T[] BuildTree<T>(List<T> rows, int level, Func<T, string> description, Action<T, string> setShortDescription, Func<string, string, T[], T> makeNode)
        {
            Func<T, string[]> parts = r => (description(r) ?? "").Split('\t');
            var res = new List<T>();
            foreach (var g in rows.GroupBy(r => parts(r)[System.Math.Min(level, parts(r).Length - 1)]))
            {
                var deeper = new List<T>();
                foreach (var r in g)
                {
                    if (parts(r).Length > level + 1) deeper.Add(r);
                    else
                    {
                        setShortDescription(r, g.Key);
                        res.Add(r);
                    }
                }
                if (deeper.Count > 0)
                {
                    string path = string.Join("\t", parts(deeper[0]).Take(level + 1));
                    res.Add(makeNode(path, g.Key, BuildTree(deeper, level + 1, description, setShortDescription, makeNode)));
                }
            }
            return res.ToArray();
        }
        #endregion

        #region Operators
        public static implicit operator UncNumber(double d)
        {
            return new UncNumber(d);
        }

        public static UncNumber operator +(UncNumber a, UncNumber b)
        {
            return a.Add(b);
        }

        public static UncNumber operator -(UncNumber a, UncNumber b)
        {
            return a.Subtract(b);
        }

        public static UncNumber operator -(UncNumber a)
        {
            return a.Negative();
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

        #region Chain rule
        /// <summary>
        /// f(this) with the derivative d: value f, components d times those of this.
        /// </summary>
        private UncNumber Chain(double f, double d)
        {
            if (deps == null) return new UncNumber(f);
            return new UncNumber(f, Misc.Dependencies.Combine(new[] { d }, new[] { deps }));
        }

        /// <summary>
        /// f(this, b) with the partial derivatives da and db.
        /// </summary>
        private UncNumber Chain(double f, double da, UncNumber b, double db)
        {
            if (deps == null && b.deps == null) return new UncNumber(f);
            return new UncNumber(f, Misc.Dependencies.Combine(new[] { da, db }, new[] { deps, b.deps }));
        }
        #endregion

        #region Arithmetic
        public UncNumber Add(UncNumber b)
        {
            return Chain(value + b.value, 1, b, 1);
        }

        public UncNumber Subtract(UncNumber b)
        {
            return Chain(value - b.value, 1, b, -1);
        }

        public UncNumber Negative()
        {
            return Chain(-value, -1);
        }

        public UncNumber Multiply(UncNumber b)
        {
            return Chain(value * b.value, b.value, b, value);
        }

        public UncNumber Divide(UncNumber b)
        {
            return Chain(value / b.value, 1 / b.value, b, -value / (b.value * b.value));
        }
        #endregion

        #region Functions
        public UncNumber Exp()
        {
            double f = System.Math.Exp(value);
            return Chain(f, f);
        }

        public UncNumber Log()
        {
            return Chain(System.Math.Log(value), 1 / value);
        }

        public UncNumber Log(UncNumber newBase)
        {
            return Log().Divide(newBase.Log());
        }

        public UncNumber Log10()
        {
            return Chain(System.Math.Log10(value), 1 / (value * System.Math.Log(10)));
        }

        /// <summary>
        /// this^b; the derivative by b (f * ln this) is taken only when b is uncertain.
        /// </summary>
        public UncNumber Pow(UncNumber b)
        {
            double f = System.Math.Pow(value, b.value);
            double da = deps != null ? b.value * System.Math.Pow(value, b.value - 1) : 0;
            double db = b.deps != null ? f * System.Math.Log(value) : 0;
            return Chain(f, da, b, db);
        }

        public UncNumber Pow(int b)
        {
            if (b == 0) return new UncNumber(1);
            return Chain(System.Math.Pow(value, b), b * System.Math.Pow(value, b - 1));
        }

        public UncNumber Sqrt()
        {
            double f = System.Math.Sqrt(value);
            return Chain(f, 0.5 / f);
        }

        public UncNumber Sin()
        {
            return Chain(System.Math.Sin(value), System.Math.Cos(value));
        }

        public UncNumber Cos()
        {
            return Chain(System.Math.Cos(value), -System.Math.Sin(value));
        }

        public UncNumber Tan()
        {
            double c = System.Math.Cos(value);
            return Chain(System.Math.Tan(value), 1 / (c * c));
        }

        public UncNumber Asin()
        {
            return Chain(System.Math.Asin(value), 1 / System.Math.Sqrt(1 - value * value));
        }

        public UncNumber Acos()
        {
            return Chain(System.Math.Acos(value), -1 / System.Math.Sqrt(1 - value * value));
        }

        public UncNumber Atan()
        {
            return Chain(System.Math.Atan(value), 1 / (1 + value * value));
        }

        public UncNumber Sinh()
        {
            return Chain(System.Math.Sinh(value), System.Math.Cosh(value));
        }

        public UncNumber Cosh()
        {
            return Chain(System.Math.Cosh(value), System.Math.Sinh(value));
        }

        public UncNumber Tanh()
        {
            double c = System.Math.Cosh(value);
            return Chain(System.Math.Tanh(value), 1 / (c * c));
        }

        public UncNumber Asinh()
        {
            return Chain(((Number)value).Asinh().Value, 1 / System.Math.Sqrt(value * value + 1));
        }

        public UncNumber Acosh()
        {
            return Chain(((Number)value).Acosh().Value, 1 / System.Math.Sqrt(value * value - 1));
        }

        public UncNumber Atanh()
        {
            return Chain(((Number)value).Atanh().Value, 1 / (1 - value * value));
        }

        public UncNumber Abs()
        {
            return value < 0 ? Negative() : this;
        }

        /// <summary>
        /// 1, 0 or -1 without uncertainty (the derivative is 0).
        /// </summary>
        public UncNumber Sign()
        {
            return new UncNumber(((Number)value).Sign().Value);
        }

        public UncNumber Atan2(UncNumber b)
        {
            double r2 = value * value + b.value * b.value;
            return Chain(System.Math.Atan2(value, b.value), b.value / r2, b, -value / r2);
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Writes the value and, per input, its record (Misc.Input: id, description, inverse dof),
        /// mean, standard deviation and component; counts as 7-bit encoded ints.
        /// </summary>
        public void BinaryWriteDataTo(BinaryWriter writer)
        {
            writer.Flush();
            var w = new MyBinaryWriter(writer.BaseStream);
            w.Write(value);
            var d = Dependencies;
            w.Write7BitEncodedInt(d.Length);
            foreach (var dep in d)
            {
                var input = new Misc.Input { Id = dep.Input.Id, Description = dep.Input.Description, IDof = dep.IDof };
                byte[] id = input.Id.ToByteArray();
                w.Write7BitEncodedInt(id.Length);
                w.Write(id);
                w.Write(input.Description ?? "");
                w.Write(input.IDof);
                w.Write(dep.Input.Distribution.Mean);
                w.Write(dep.Input.Distribution.Std);
                w.Write(dep.Jacobi_InputStdUnc);
            }
            w.Flush();
        }

        /// <summary>
        /// Reads what BinaryWriteDataTo wrote and registers the inputs again (as normal
        /// distributions).
        /// </summary>
        public void BinarySetDataFrom(BinaryReader reader)
        {
            var r = new MyBinaryReader(reader.BaseStream);
            value = r.ReadDouble();
            int n = r.Read7BitEncodedInt();
            var ids = new int[n];
            var cs = new double[n];
            for (int i = 0; i < n; i++)
            {
                var input = new Misc.Input { Id = new InputId(r.ReadBytes(r.Read7BitEncodedInt())), Description = r.ReadString(), IDof = r.ReadDouble() };
                double mean = r.ReadDouble(), std = r.ReadDouble();
                ids[i] = DependsOn.GetInternalId2(new InputDistribution
                {
                    Id = input.Id,
                    Description = input.Description,
                    Distribution = new NormalDistribution(mean, std)
                });
                if (input.IDof != 0) Misc.Dependencies.SetIDof(ids[i], input.IDof);
                cs[i] = r.ReadDouble();
            }
            System.Array.Sort(ids, cs);
            deps = n > 0 ? new Dependencies(n, ids, cs) : null;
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
            using (var stream = new MemoryStream())
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, this);
                return stream.ToArray();
            }
        }

        public UncNumber BinaryDeserializeFromByteArray(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return (UncNumber)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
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
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(UncNumber)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        public UncNumber XmlDeserializeFromString(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (UncNumber)new XmlSerializer(typeof(UncNumber)).Deserialize(reader);
            }
        }
        #endregion
    }
}
