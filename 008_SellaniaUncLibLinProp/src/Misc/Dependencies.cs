using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp.Misc
{
    /// <summary>
    /// The sparse dependency storage of an UncNumber: parallel arrays of input InternalIds, sorted
    /// ascending and unique, and the coefficients, each the sensitivity times the input's standard
    /// uncertainty (the input's component, Jacobi_InputStdUnc). Instances are never changed after
    /// construction, so numbers may share them.
    /// InternalIds are process-local: binary serialization stores the inputs and registers them
    /// again when read.
    /// </summary>
    [Serializable]
    public class Dependencies
    {
        internal readonly int count;
        internal readonly int[] internalIds;
        internal readonly double[] coeffs;

        /// <summary>
        /// The ids must be sorted ascending and unique; the arrays are kept, not copied.
        /// </summary>
        public Dependencies(int count, int[] internalIds, double[] coeffs)
        {
            this.count = count;
            this.internalIds = internalIds;
            this.coeffs = coeffs;
        }

        #region Linear combination
        /// <summary>
        /// Sum of der[k] * x[k] over the sparse lists x (null entries are constants); null when
        /// nothing remains. Global.UseChainRule4 picks how more than two terms are summed.
        /// </summary>
        internal static Dependencies Combine(double[] der, Dependencies[] x)
        {
            Global.IncChainRuleCounter();
            int n = x.Length;
            if (n == 1) return Scale(der[0], x[0]);
            if (n == 2) return Merge(der[0], x[0], der[1], x[1]);
            if (!Global.UseChainRule4)
            {
                // Pairwise: one sorted walk per further term.
                Dependencies res = Scale(der[0], x[0]);
                for (int k = 1; k < n; k++) res = Merge(1, res, der[k], x[k]);
                return res;
            }
            // UseChainRule4: all terms are summed by InternalId at once, then sorted.
            var sum = new Dictionary<int, double>();
            for (int k = 0; k < n; k++)
            {
                if (x[k] == null || der[k] == 0) continue;
                for (int i = 0; i < x[k].count; i++)
                {
                    double c;
                    sum.TryGetValue(x[k].internalIds[i], out c);
                    sum[x[k].internalIds[i]] = c + der[k] * x[k].coeffs[i];
                }
            }
            var ids = new int[sum.Count];
            var cs = new double[sum.Count];
            sum.Keys.CopyTo(ids, 0);
            sum.Values.CopyTo(cs, 0);
            Array.Sort(ids, cs);
            return Compact(ids.Length, ids, cs, Global.RemoveZeroElementsFromJacobi);
        }

        /// <summary>
        /// a * x + b * y by one walk over both sorted lists.
        /// </summary>
        internal static Dependencies Merge(double a, Dependencies x, double b, Dependencies y)
        {
            if (x == null || a == 0) return Scale(b, y);
            if (y == null || b == 0) return Scale(a, x);
            var ids = new int[x.count + y.count];
            var cs = new double[x.count + y.count];
            int i = 0, j = 0, k = 0;
            while (i < x.count || j < y.count)
            {
                if (j == y.count || (i < x.count && x.internalIds[i] < y.internalIds[j]))
                {
                    ids[k] = x.internalIds[i];
                    cs[k++] = a * x.coeffs[i++];
                }
                else if (i == x.count || y.internalIds[j] < x.internalIds[i])
                {
                    ids[k] = y.internalIds[j];
                    cs[k++] = b * y.coeffs[j++];
                }
                else
                {
                    ids[k] = x.internalIds[i];
                    cs[k++] = a * x.coeffs[i++] + b * y.coeffs[j++];
                }
            }
            return Compact(k, ids, cs, Global.RemoveZeroElementsFromJacobi);
        }

        private static Dependencies Scale(double a, Dependencies x)
        {
            if (x == null || a == 0) return null;
            if (a == 1) return x;
            var cs = new double[x.count];
            for (int i = 0; i < x.count; i++) cs[i] = a * x.coeffs[i];
            return Compact(x.count, (int[])x.internalIds.Clone(), cs, Global.RemoveZeroElementsFromJacobi);
        }

        /// <summary>
        /// Drops zero coefficients when remove is set (the chain rule follows
        /// Global.RemoveZeroElementsFromJacobi); null when nothing remains.
        /// </summary>
        private static Dependencies Compact(int n, int[] ids, double[] cs, bool remove)
        {
            int k = 0;
            for (int i = 0; i < n; i++)
            {
                if (remove && cs[i] == 0) continue;
                ids[k] = ids[i];
                cs[k++] = cs[i];
            }
            return k == 0 ? null : new Dependencies(k, ids, cs);
        }
        #endregion

        #region DependsOn
        /// <summary>
        /// One DependsOn per stored input, in InternalId order.
        /// </summary>
        public DependsOn[] ToDependsOn()
        {
            var res = new DependsOn[count];
            for (int i = 0; i < count; i++)
            {
                res[i] = new DependsOn { InternalId2 = internalIds[i], Jacobi_InputStdUnc = coeffs[i] };
            }
            return res;
        }

        /// <summary>
        /// Sorts the given links by InternalId; links to the same input are added up, zero ones
        /// dropped when removeZeros is set.
        /// </summary>
        public static Dependencies FromDependsOn(DependsOn[] d, bool removeZeros)
        {
            if (d == null || d.Length == 0) return null;
            var sum = new SortedDictionary<int, double>();
            foreach (var dep in d)
            {
                double c;
                sum.TryGetValue(dep.InternalId, out c);
                sum[dep.InternalId] = c + dep.Jacobi_InputStdUnc;
            }
            var ids = new int[sum.Count];
            var cs = new double[sum.Count];
            sum.Keys.CopyTo(ids, 0);
            sum.Values.CopyTo(cs, 0);
            return Compact(ids.Length, ids, cs, removeZeros);
        }
        #endregion

        #region Inverse degrees of freedom per input
        private static readonly Dictionary<int, double> idofs = new Dictionary<int, double>();

        /// <summary>
        /// The inverse degrees of freedom of a registered input; 0 (infinite dof) unless set.
        /// </summary>
        public static double GetIDof(int internalId)
        {
            lock (idofs)
            {
                double v;
                idofs.TryGetValue(internalId, out v);
                return v;
            }
        }

        public static void SetIDof(int internalId, double idof)
        {
            lock (idofs)
            {
                if (idof != 0) idofs[internalId] = idof;
                else idofs.Remove(internalId);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Filled only while (de)serializing: the inputs themselves and their inverse dof, since
        /// InternalIds hold only in this process.
        /// </summary>
        private InputDistribution[] inputs;
        private double[] inputIDofs;

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            inputs = new InputDistribution[count];
            inputIDofs = new double[count];
            for (int i = 0; i < count; i++)
            {
                inputs[i] = DependsOn.LookUpInput2(internalIds[i]);
                inputIDofs[i] = GetIDof(internalIds[i]);
            }
        }

        [OnSerialized]
        private void OnSerialized(StreamingContext context)
        {
            inputs = null;
            inputIDofs = null;
        }

        /// <summary>
        /// Registers the stored inputs again and sorts by the InternalIds they get here.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            var ids = DependsOn.GetInternalIds2(inputs);
            for (int i = 0; i < count; i++)
            {
                internalIds[i] = ids[i];
                if (inputIDofs[i] != 0) SetIDof(ids[i], inputIDofs[i]);
            }
            Array.Sort(internalIds, coeffs, 0, count);
            OnSerialized(context);
        }
        #endregion
    }
}
