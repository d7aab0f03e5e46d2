/*
 * Helpers for uncertain numbers that work on each value's list of inputs, where every input has an
 * id and a Jacobi coefficient. Standard uncertainties and covariance matrices can be limited to
 * chosen influence codes, which are read from two bytes of each input id; the covariance itself is
 * computed by UncList. Pruning either drops small influences below a shared relative limit held in
 * a static setting, or zeroes their coefficients in raw id and coefficient arrays. Compression
 * moves small influences that belong to another frequency index or journal onto new ids and merges
 * them by root-sum-square. In the pruning and compression paths, values that are not UncNumber
 * come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Misc;
using System.Reflection;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    public static partial class UncHelper
    {
        #region mass creators

        /// <summary>
        /// Creates an Uncertain object with an assigned gaussian uncertainty.
        /// </summary>
        /// <param name="value">The mean value.</param>
        /// <param name="stdunc">The standard uncertainty.</param>
        /// <param name="id">The id of the influence quantity.</param>
        /// <returns>Gaussian Uncertain object.</returns>
        public static T CreateUncObject<T>(Double value, Double stdunc, InputId id) where T : IRealNumber<T>, new()
        {
            return CreateUncObject<T>(value, stdunc, id, null);
        }

        #endregion

        /// <summary>
        /// Total standard uncertainty over every influence; the overload below narrows it to chosen
        /// influence codes.
        /// </summary>
        public static double GetStdUnc<T>(T d) where T : IRealNumber<T>, new()
        {
            return d.StdUnc;
        }

        /// <summary>
        /// Returns the root-sum-square of just those Jacobi coefficients whose input id carries one
        /// of the given influence codes, e.g. matching coefficients 0.3 and 0.4 give
        /// sqrt(0.09+0.16) = 0.5. An empty influences array falls back to the full StdUnc, and a T
        /// without a public Dependencies property of type DependsOn[] yields 0.
        /// </summary>
        public static double GetStdUnc<T>(T d, UInt16[] influences) where T : IRealNumber<T>, new()
        {
            int n = influences.Length;
            if (n > 0)
            {
                double uncsq = 0.0;
                var propDependencies = typeof(T).GetProperty("Dependencies", typeof(DependsOn[]));
                if (propDependencies != null)
                {
                    DependsOn[] dep = (DependsOn[])propDependencies.GetValue(d, null);
                    Int32 dn = dep.Length;
                    for (int di = 0; di < dn; di++)
                    {
                        UInt16 quantity = 0;
                        // The code is read only from 28-byte ids; other lengths leave quantity at
                        // 0, which still matches an influence code of 0.
                        Byte[] b = dep[di].Input.Id.ToByteArray();
                        if (b.Length == 28)
                        {
                            // Bytes 16 and 17 are swapped before BitConverter, so on a
                            // little-endian machine b[16]=0x01 and b[17]=0x02 give 0x0102 = 258,
                            // i.e. the pair is read high byte first.
                            byte[] c = new byte[2];
                            c[0] = b[17];
                            c[1] = b[16];
                            quantity = BitConverter.ToUInt16(c, 0);
                        }
                        for (int q = 0; q < n; q++)
                        {
                            if (quantity == influences[q])
                            {
                                // The break makes each dependency count at most once, even if the
                                // influences array lists its code twice.
                                uncsq += dep[di].Jacobi * dep[di].Jacobi;
                                break;
                            }
                        }
                    }
                }
                return Math.Sqrt(uncsq);
            }
            else
            {
                return d.StdUnc;
            }
        }


        /// <summary>
        /// Returns the n×n covariance of v as plain doubles. With a non-empty influence list and a
        /// Dependencies property, each element is first replaced by a number carrying only the
        /// matching dependencies, so only those influences feed the covariance; otherwise v is used
        /// as is.
        /// </summary>
        public static double[,] GetCovariance<T>(T[] v, UInt16[] influences) where T : IRealNumber<T>, new()
        {
            int n = v.Length;
            double[,] res = new Double[n, n];
            int niuncs = influences.Length;
            var pi = typeof(T).GetProperty("Dependencies", typeof(DependsOn[]));
            T[] v1;
            if (niuncs > 0 && pi != null)
            {
                v1 = new T[n];
                for (int i = 0; i < n; i++)
                {
                    DependsOn[] dep = (DependsOn[])pi.GetValue(v[i], null);
                    int depn = dep.Length;
                    var l = new List<DependsOn>(depn);
                    for (int j = 0; j < depn; j++)
                    {
                        UInt16 quantity = 0;
                        Byte[] b = dep[j].Input.Id.ToByteArray();
                        if (b.Length == 28)
                        {
                            byte[] c = new byte[2];
                            c[0] = b[17];
                            c[1] = b[16];
                            quantity = BitConverter.ToUInt16(c, 0);
                        }
                        for (int ii = 0; ii < niuncs; ii++)
                        {
                            if (quantity == influences[ii])
                            {
                                l.Add(dep[j]);
                                break;
                            }
                        }
                    }
                    // The value 0 does not affect the covariance, which comes from the
                    // dependencies. The cast back to T through object succeeds only when T is
                    // UncNumber.
                    UncNumber k = new UncNumber(0);
                    k.Dependencies = l.ToArray();
                    v1[i] = (T)(object)k;
                }
            }
            else
            {
                v1 = v;
            }
            var cov = ComputeCovariance(v1);
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    // Each entry of the jagged Number result is reduced to its Value.
                    res[i, j] = cov[i][j].Value;
                }
            }
            return res;
        }


        #region RemoveSmallUncInfluences



        /// <summary>
        /// All S-parameters will have their influences whose contribution to the total uncertainty is below the uncinflimit removed.
        /// </summary>
        /// <typeparam name="T">The type of the uncertain number.</typeparam>
        /// <param name="a">The S-parameter data.</param>
        /// <returns>Returns a copy of the original Sparamdata where all small influences are removed.</returns>
        public static SParamData<T> RemoveSmallUncInfluences<T>(SParamData<T> a) where T : IRealNumber<T>, new()
        {
            // The copy keeps the frequency grid, the port list and the port reference impedances;
            // every frequency and every port pair (j,k) is pruned on its own.
            SParamData<T> b = new SParamData<T>(a.Frequency, a.Ports, a.PortZr);
            int nf = a.NFreq;
            int np = a.NPorts;
            for (int i = 0; i < nf; i++)
            {
                for (int j = 0; j < np; j++)
                {
                    for (int k = 0; k < np; k++)
                    {
                        b[i, j, k] = RemoveSmallUncInfluences<T>(a[i, j, k]);
                    }
                }
            }
            return b;
        }


        /// <summary>
        /// All influences whose contribution to the total uncertainty is below the uncinflimit 
        /// are removed from the real and the imaginary part.
        /// </summary>
        /// <param name="d">The complex Uncnumber whose small influences shall be removed.</param>
        /// <returns>Returns a copy of the original Uncnumber where all small influences are removed.</returns>
        internal static Complex<T> RemoveSmallUncInfluences<T>(Complex<T> d) where T : IRealNumber<T>, new()
        {
            // Real and imaginary parts are pruned independently.
            return new Complex<T>(RemoveSmallUncInfluences<T>(d.real), RemoveSmallUncInfluences<T>(d.imag));
        }


        /// <summary>
        /// Returns a new array holding each element pruned in turn.
        /// </summary>
        internal static T[] RemoveSmallUncInfluences<T>(T[] d) where T : IRealNumber<T>, new()
        {
            int n = d.Length;
            T[] res = new T[n];
            for (int i = 0; i < n; i++)
            {
                res[i] = RemoveSmallUncInfluences(d[i]);
            }
            return res;
        }

        /// <summary>
        /// A limit of zero or below turns pruning off, and only UncNumber values are pruned; any
        /// other T is returned untouched.
        /// </summary>
        internal static T RemoveSmallUncInfluences<T>(T d) where T : IRealNumber<T>, new()
        {
            double uncinflimit = RemoveSmallUncInfluencesLimit;
            if (uncinflimit <= 0)
            {
                return d;
            }
            else if (d is UncNumber)
            {
                return (T)(object)((UncNumber)(object)d).RemoveSmallUncInfluences(uncinflimit);
            }
            else return d;
        }
        /// <summary>
        /// Process-wide limit, seeded from the application settings. Setting it through the
        /// property changes every later call of both pruning paths, including
        /// RemoveSmallInfluencesSub.
        /// </summary>
        static double removeSmallUncInfluencesLimit = Properties.Settings.Default.RemoveSmallUncInfluencesLimit;


        public static double RemoveSmallUncInfluencesLimit
        {
            get { return UncHelper.removeSmallUncInfluencesLimit; }
            set { UncHelper.removeSmallUncInfluencesLimit = value; }
        }
        #endregion




        /// <summary>
        /// Computes the covariance matrix of the uncnumbers in an unclist.
        /// </summary>
        /// <param name="v">An unclist.</param>
        /// <returns></returns>
        public static Number[][] ComputeCovariance<T>(T[] v) where T : IRealNumber<T>, new()
        {
            int n = v.Length;
            // Any element that is not an UncNumber is replaced by an UncNumber converted from 0.0,
            // so positions in the list stay aligned with v.
            UncNumber[] uv = new UncNumber[n];
            for (int i = 0; i < n; i++)
            {
                if (v[i] is UncNumber)
                {
                    uv[i] = (UncNumber)(object)v[i];
                }
                else
                {
                    uv[i] = (UncNumber)0.0;
                }
            }
            return ((UncList)uv).GetCovariance();
        }


        /// <summary>
        /// Computes the covariance matrix of the uncnumbers in an unclist.
        /// </summary>
        /// <param name="v">An unclist.</param>
        /// <returns></returns>
        public static Number[][] ComputeCovariance<T>(Complex<T>[] v) where T : IRealNumber<T>, new()
        {
            int n = v.Length;
            Complex<UncNumber>[] uv = new Complex<UncNumber>[n];
            for (int i = 0; i < n; i++)
            {
                // Same substitution for complex elements, using a complex UncNumber converted from
                // 0.0.
                if ((object)v[i] is Complex<UncNumber>)
                {
                    uv[i] = (Complex<UncNumber>)(object)v[i];
                }
                else
                {
                    uv[i] = (Complex<UncNumber>)0.0;
                }
            }
            return ((UncList)uv).GetCovariance();
        }


        public static T[][] ComputeJacobiEig<T>(T[][] m) where T : IRealNumber<T>, new()
        {
            return LinAlg.ComputeJacobiEig(m);
        }

        /// <summary>
        /// Real and imaginary parts are compressed separately, with the same journal and frequency
        /// index.
        /// </summary>
        public static Complex<T> CompressOtherFrequencyInfluences<T>(Complex<T> d, Guid journalId, int findex) where T : IRealNumber<T>, new()
        {
            return new Complex<T>(CompressOtherFrequencyInfluences(d.real, journalId, findex), CompressOtherFrequencyInfluences(d.imag, journalId, findex));
        }
        /// <summary>
        /// Works on the flat internal-id and coefficient arrays from HighPerformance, then rebuilds
        /// an UncNumber with the unchanged value from the compressed arrays.
        /// </summary>
        public static T CompressOtherFrequencyInfluences<T>(T d, Guid journalId, int findex) where T : IRealNumber<T>, new()
        {
            if (d is UncNumber)
            {
                var value = d.Value;

                double[] jacobi;
                var internalIds = HighPerformance.GetInternalIdAndJacobi((UncNumber)(object)d, out jacobi);
                CompressOtherFrequencyInfluencesSub(ref internalIds, ref jacobi, journalId, findex);

                return (T)(object)HighPerformance.CreateUncNumber(value, internalIds, jacobi);
            }
            else
            {

                return d;
            }
        }

        /// <summary>
        /// Sorts each coefficient by its share of the total squared uncertainty. Below 1e-15 of the
        /// total the influence is dropped, from there up to 1e-6 it is a candidate for an
        /// other-frequency id, and anything larger is kept with its coefficient. Candidates that
        /// land on the same id merge by root-sum-square: coefficients 0.0005 and 0.0003 beside a 1
        /// become one entry sqrt(2.5e-7+9e-8) ≈ 0.000583 if both map to one id. Both ref arrays are
        /// replaced by new ones.
        /// </summary>
        public static void CompressOtherFrequencyInfluencesSub(ref int[] internalIds, ref double[] jacobi, Guid journalId, int findex)
        {
            var uncsqtotlimit = 1e-15;
            var uncsqlimit = 1e-6;
            int n = internalIds.Length;
            var uncsq = new double[n];

            double uncsqtot = 0;
            for (int i = 0; i < n; i++)
            {
                uncsq[i] = jacobi[i] * jacobi[i];
                uncsqtot += uncsq[i];
            }
            // Both limits scale with the total, so an all-zero input gives zero limits and every
            // entry falls into the keep branch with coefficient 0.
            var uncsqtotlim = uncsqtot * uncsqtotlimit;
            var uncsqlim = uncsqtot * uncsqlimit;


            var resusq = new System.Collections.Generic.Dictionary<int, double>(n);
            for (int i = 0; i < n; i++)
            {
                var id = internalIds[i];
                // The negated less-than means a NaN square is not dropped.
                if (!(uncsq[i] < uncsqtotlim))
                {
                    if (uncsq[i] < uncsqlim)
                    {
                        InputId id2;
                        // When no new id is produced the original id stays, so a small entry can
                        // still merge with an earlier small entry under that same id.
                        if (CreateNewInputIdForOtherFrequencies(HighPerformance.GetInputId(id), journalId, findex, out id2))
                        {
                            id = HighPerformance.GetInternalId(id2);
                        }


                        if (resusq.ContainsKey(id))
                        {
                            // resusq holds coefficients, not squares: v0 is squared again before
                            // the new squared contribution is added, so a merged entry is
                            // non-negative.
                            var v0 = resusq[id];
                            var v1 = Math.Sqrt(v0 * v0 + uncsq[i]);
                            resusq[id] = v1;
                        }
                        else
                        {
                            resusq[id] = jacobi[i];
                        }
                    }
                    else
                    {
                        // Large contributions overwrite whatever is already stored under their id.
                        resusq[id] = jacobi[i];
                    }
                }
            }
            // Dictionary keys and values enumerate in matching order, so the copied arrays stay
            // paired index by index.
            internalIds = new int[resusq.Count];
            jacobi = new double[resusq.Count];
            resusq.Keys.CopyTo(internalIds, 0);
            resusq.Values.CopyTo(jacobi, 0);
            return;
        }

        /// <summary>
        /// Builds a replacement id only for a decodable id whose top frequency-field bit is still
        /// clear, whose quantity is one of the listed VNA, cable, connector and DUT codes, and
        /// which belongs to another frequency index or another journal. The new id carries the
        /// current findex, so such influences collapse onto ids at this frequency. In every other
        /// case, including a negative findex, newId is the input id and false is returned.
        /// </summary>
        private static bool CreateNewInputIdForOtherFrequencies(InputId id, Guid journalId, int findex, out InputId newId)
        {
            if (findex >= 0)
            {

                Guid jid = new Guid();
                UInt16 quantity = 0;
                Byte correlationFlag = 0;
                UInt32 extInput = 0;
                UInt16 sideInfo1 = 0;
                Byte sideInfo2 = 0;
                Byte sideInfo3 = 0;

                UInt32 findexpart = 0;
                // Only the top bit; it is set on every id produced here and checked before
                // decoding goes further, so a rewritten id is not rewritten again.
                UInt32 channelFlag = 0b1000_0000_0000_0000_0000_0000_0000_0000;
                if (UncIdDefs.DecodeId(id, out jid, out quantity, out correlationFlag, out extInput, out sideInfo1, out sideInfo2, out sideInfo3, out findexpart) && (findexpart & channelFlag) == 0)
                {
                    var sameJournal = journalId == jid;
                    // The field holds the index shifted left by one; the low bit is separate and
                    // is carried over on rewrite.
                    var findexRaw = (int)findexpart >> 1;
                    var findexDiff = (findex != findexRaw || !sameJournal);
                    switch (quantity)
                    {
                        case UncIdDefs.VnaExperimentStatistical:
                        case UncIdDefs.VnaExperimentSystematic:
                        case UncIdDefs.VnaNoiseFloor:
                        case UncIdDefs.VnaTraceNoise:
                        case UncIdDefs.VnaDriftSwitchTerm:
                        case UncIdDefs.VnaDriftDirectivity:
                        case UncIdDefs.VnaDriftTracking:
                        case UncIdDefs.VnaDriftMatch:
                        case UncIdDefs.VnaDriftIsolation:
                        case UncIdDefs.VnaDriftSymmetry:
                        case UncIdDefs.CableTransmission:
                        case UncIdDefs.CableReflection:
                        case UncIdDefs.CableSymmetry:
                        case UncIdDefs.ConnectorReflection:
                        case UncIdDefs.ConnectorTransmission:
                        case UncIdDefs.DUTUncertainty:
                            if (findexDiff)
                            {
                                // E.g. findex 5 with an odd old field gives (5<<1)+1 = 11, and
                                // adding the top bit gives 0x8000000B. The journal, quantity,
                                // correlation flag and side-info fields come from the decoded id.
                                uint findexpartnew = (uint)findex << 1;
                                if (findexpart % 2 != 0)
                                {
                                    findexpartnew++;
                                }
                                findexpartnew = findexpartnew | channelFlag;
                                newId = UncIdDefs.ComputeId(jid, quantity, correlationFlag, sideInfo1, sideInfo2, sideInfo3, findexpartnew);
                                return true;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            newId = id;
            return false;
        }

        /// <summary>
        /// Unlike the compression above, nothing is removed: each coefficient whose square is below
        /// the limit times the total squared uncertainty is set to zero in place, and internalIds
        /// is left alone. A limit of zero or less zeroes nothing, since no square is below zero;
        /// with limit 0.01 and coefficients 1 and 0.05, the second is zeroed because 0.0025 &lt;
        /// 0.010025.
        /// </summary>
        public static void RemoveSmallInfluencesSub(ref int[] internalIds, ref double[] jacobi)
        {
            double uncsqlimit = RemoveSmallUncInfluencesLimit;
            var n = internalIds.Length;
            var uncsq = new double[n];
            double uncsqtot = 0;
            for (int i = 0; i < n; i++)
            {
                uncsq[i] = jacobi[i] * jacobi[i];
                uncsqtot += uncsq[i];
            }

            double uncsqlim = uncsqtot * uncsqlimit;

            for (int i = 0; i < n; i++)
            {
                if (uncsq[i] < uncsqlim)
                {
                    jacobi[i] = 0;
                }
            }
        }

    }
}
