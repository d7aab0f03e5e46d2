/*
 * BigShaker merges several objective functions into one least-squares problem for Optimizer.Start.
 * It flattens their start values, parameters, weights and bounds into single vectors. It passes
 * the optimizer one delegate that splits the flat x and p back into per-function slices, calls
 * each function and concatenates the residuals, and the optimized vector is split the same way
 * before return. In the id overload, x entries sharing a nonzero id become one optimized variable,
 * and compress callbacks are routed back to the owning function through index tables. Each flatten
 * helper and its matching split helper must walk entries in the same order so positions line up.
 */
using System;
using System.ComponentModel;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Optimization
{
    /// <summary>
    /// BigShaker combines several objective functions into one optimization problem
    /// by flattening their start values, parameters, weights and bounds into single vectors.
    /// </summary>
    public static class BigShaker
    {
        #region Functions without IDs

        /// <summary>
        /// Optimizes several objective functions together.
        /// </summary>
        /// <typeparam name="T">Type of the elements of the vectors</typeparam>
        /// <param name="func">Objective functions</param>
        /// <param name="xStart">Start values for each function</param>
        /// <param name="p">Parameters for each function</param>
        /// <param name="weights">Weights of the residuals</param>
        /// <param name="bndL">Lower bounds</param>
        /// <param name="bndU">Upper bounds</param>
        /// <param name="epsx">Accuracy for termination</param>
        /// <param name="worker">BackgroundWorker instance</param>
        /// <param name="e">DoWorkEventArgs event argument</param>
        /// <param name="largeProblem">Report progress of every computation step</param>
        /// <param name="covarianceWeighting">Weight the residuals with their covariance</param>
        /// <param name="statusText">Additional status text for the worker</param>
        /// <param name="statusProgress">Status progress info for the worker</param>
        /// <returns>Optimized values for each function</returns>
        public static T[][] Start<T>(ObjectiveFunction<T>[] func,
            T[][] xStart, T[][] p,
            double[][] weights, double[][] bndL, double[][] bndU,
            double epsx,
            BackgroundWorker worker, DoWorkEventArgs e,
            Boolean largeProblem, Boolean covarianceWeighting,
            String statusText, int statusProgress,
            Algorithm algorithm = Algorithm.LevenbergMarquardt)
            where T : IRealNumber<T>
        {
            // Flatten
            T[] xFlat = MakeFlat(xStart);
            // Weights are flattened in function order, matching the residual order that f
            // produces, so the flat array needs one entry per concatenated residual.
            double[] weightsFlat = MakeFlat(weights);
            double[] bndLFlat = MakeFlat(bndL);
            double[] bndUFlat = MakeFlat(bndU);
            T[] pFlat = MakeFlat(p);

            // Lengths
            int n = func.Length;
            // Captured by the delegate below and reused after optimization to cut the flat x back
            // into per-function pieces.
            int[] xLengths = GetLengths(xStart);
            int[] pLengths = GetLengths(p);

            // Function
            ObjectiveFunction<T> f = delegate (T[] _x, T[] _p, Boolean _debug)
            {
                // Make2D copies into new arrays, so a function that writes into its slice does not
                // change the optimizer's _x.
                T[][] x2 = Make2D(_x, xLengths);
                T[][] p2 = Make2D(_p, pLengths);

                T[][] fs = new T[n][];
                for (int idF = 0; idF < n; idF++)
                {
                    // Function idF receives slice idF of x and p, so func, xStart and p must all
                    // have n entries in the same order.
                    fs[idF] = func[idF](x2[idF], p2[idF], _debug);
                }

                // Residuals are concatenated in function order: with two residuals from function 0
                // and three from function 1, flat positions 0-1 belong to function 0 and 2-4 to
                // function 1.
                return MakeFlat(fs);
            };

            // Optimizer
            T[] xOut = Optimizer.Start(f, xFlat, pFlat, weightsFlat, bndLFlat, bndUFlat, epsx, worker, e, largeProblem, covarianceWeighting, statusText, statusProgress, algorithm);

            // Return Make 2D
            return xOut == null ? null : Make2D(xOut, xLengths);
        }

        /// <summary>
        /// Records each inner length so a flat vector can later be split back into the same shape.
        /// </summary>
        private static int[] GetLengths<T>(T[][] x)
        {
            int n = x.Length;
            int[] lengths = new int[n];
            for (int i = 0; i < n; i++)
            {
                lengths[i] = x[i].Length;
            }
            return lengths;
        }

        /// <summary>
        /// Uses two passes: first it sums the inner lengths to size the result, then copies each
        /// row after the previous one. For example, {{1,2},{3}} becomes {1,2,3}, and an empty outer
        /// array gives an empty result.
        /// </summary>
        private static T[] MakeFlat<T>(T[][] x)
        {
            // Length
            int n = x.Length;
            int length = 0;
            for (int i = 0; i < n; i++)
            {
                length += x[i].Length;
            }
            T[] x2 = new T[length];

            // Copy
            length = 0;
            for (int i = 0; i < n; i++)
            {
                int nc = x[i].Length;
                Array.Copy(x[i], 0, x2, length, nc);
                length += nc;
            }

            return x2;
        }

        /// <summary>
        /// Inverse of MakeFlat: with lengths {2,1}, {1,2,3} becomes {{1,2},{3}}. Elements beyond
        /// the summed lengths are ignored, while a shorter x makes Array.Copy throw.
        /// </summary>
        private static T[][] Make2D<T>(T[] x, int[] lengths)
        {
            // Length
            int n = lengths.Length;
            T[][] x2 = new T[n][];

            // Copy
            int length = 0;
            for (int i = 0; i < n; i++)
            {
                x2[i] = new T[lengths[i]];
                Array.Copy(x, length, x2[i], 0, lengths[i]);
                length += lengths[i];
            }

            return x2;
        }
        #endregion

        #region Functions with IDs

        /// <summary>
        /// Same flow as the overload above, but x entries with equal nonzero ids in xIds are
        /// optimized as one shared variable, and per-function compress, init and debug callbacks
        /// are combined into single delegates.
        /// </summary>
        public static T[][] Start<T>(ObjectiveFunction<T>[] func,
            T[][] xStart, int[][] xIds,
            T[][] p,
            double[][] weights, double[][] bndL, double[][] bndU,
            double epsx,
            InitCompressFunction[] initCompress, CompressFunction[] compress,
            BackgroundWorker worker, DoWorkEventArgs e,
            Boolean largeProblem, Boolean covarianceWeighting,
            String statusText, int statusProgress,
            Algorithm algorithm = Algorithm.LevenbergMarquardt,
            String fpRecoveryState = null,
            StoreTempDebugInfoFunction[] storeTempDebugInfo = null)
            where T : IRealNumber<T>
        {
            // Flatten
            T[] xFlat = MakeFlatWithIds(xStart, xIds);
            // Residuals are never shared, so weights use plain flattening, while the bounds below
            // use the id rule so they stay aligned with the shared x entries; a shared variable
            // takes the bound of its first occurrence.
            double[] weightsFlat = MakeFlat(weights);
            double[] bndLFlat = MakeFlatWithIds(bndL, xIds);
            double[] bndUFlat = MakeFlatWithIds(bndU, xIds);
            T[] pFlat = MakeFlat(p);

            // Lengths
            int n = func.Length;
            int[] pLengths = GetLengths(p);
            // For every original x entry, these tables record the owning function and the index
            // within that function. Flattening them with the same id rule gives, for each flat x
            // position, the function and local index of that variable's first occurrence.
            int[][] compressFunctionIndices = new int[n][];
            int[][] xIndices = new int[n][];
            for (int iFunc = 0; iFunc < n; iFunc++)
            {
                int nx = xStart[iFunc].Length;
                compressFunctionIndices[iFunc] = new int[nx];
                xIndices[iFunc] = new int[nx];
                for (int i = 0; i < xStart[iFunc].Length; i++)
                {
                    compressFunctionIndices[iFunc][i] = iFunc;
                    xIndices[iFunc][i] = i;
                }
            }
            int[] compressFunctionIndices2 = MakeFlatWithIds(compressFunctionIndices, xIds);
            int[] xIndices2 = MakeFlatWithIds(xIndices, xIds);

            // Function
            ObjectiveFunction<T> f = delegate (T[] _x, T[] _p, Boolean _debug)
            {
                // Each function receives its own full x slice, with a shared value copied into
                // every position carrying that id.
                T[][] x2 = Make2DWithIds(_x, xIds);
                T[][] p2 = Make2D(_p, pLengths);

                T[][] fs = new T[n][];
                for (int idF = 0; idF < n; idF++)
                {
                    fs[idF] = func[idF](x2[idF], p2[idF], _debug);
                }

                return MakeFlat(fs);
            };

            // Init Compress Function (called before jacobi is computed at algorithm level)
            InitCompressFunction InitCompressFunction_All = delegate (int[] _ids)
            {
                if (initCompress != null)
                {
                    // Every non-null init callback receives the same id array; the loop runs to n,
                    // so initCompress needs at least n entries.
                    for (int iCompress = 0; iCompress < n; iCompress++)
                    {
                        InitCompressFunction initCompressFunction = initCompress[iCompress];
                        if (initCompressFunction != null)
                        {
                            initCompressFunction(_ids);
                        }
                    }
                }
            };

            // Compress Function should be Safe also when Bounds are violated
            CompressFunction CompressFunction_All = delegate (ref int[] _ids, ref double[] _jacobi, int _xi)
            {
                // _xi is a position in the flat x vector. It is translated to the owning function
                // and that function's local index, so a shared variable is compressed only by the
                // function where its id first appears.
                int _i = compressFunctionIndices2[_xi];
                int _j = xIndices2[_xi];
                CompressFunction CompressFunction = (compress == null) ? null : compress[_i];

                // Filter
                if (CompressFunction != null)
                {
                    CompressFunction(ref _ids, ref _jacobi, _j);
                }
            };

            // Calls every non-null per-function debug callback with the optimizer's worker and
            // event arguments.
            StoreTempDebugInfoFunction StoreTempDebugInfoFunction_All = delegate (BackgroundWorker _worker, DoWorkEventArgs _e)
            {
                if (storeTempDebugInfo != null)
                {
                    for (int iDebug = 0; iDebug < n; iDebug++)
                    {
                        StoreTempDebugInfoFunction storeTempDebugInfoFunction = storeTempDebugInfo[iDebug];
                        if (storeTempDebugInfoFunction != null)
                        {
                            storeTempDebugInfoFunction(_worker, _e);
                        }
                    }
                }
            };

            // Optimizer
            T[] xOut = Optimizer.Start(f, xFlat, pFlat, weightsFlat, bndLFlat, bndUFlat, epsx, InitCompressFunction_All, CompressFunction_All, worker, e, largeProblem, covarianceWeighting, statusText, statusProgress, algorithm, fpRecoveryState, StoreTempDebugInfoFunction_All);

            // Return Make 2D
            return xOut == null ? null : Make2DWithIds(xOut, xIds);
        }

        /// <summary>
        /// Id 0 marks an unshared entry, which is always kept. A nonzero id is kept only at its
        /// first occurrence in row-major order. For example, x {{a,b},{c,d}} with xIds
        /// {{0,5},{5,0}} gives {a,b,d}. xIds[i] must be at least as long as x[i].
        /// </summary>
        private static T[] MakeFlatWithIds<T>(T[][] x, int[][] xIds)
        {
            // Length
            int n = x.Length;
            int oldLength = 0;
            for (int i = 0; i < n; i++)
            {
                oldLength += x[i].Length;
            }
            // The capacity is the count without sharing, which is an upper bound on the result
            // length.
            System.Collections.Generic.List<T> x2 = new System.Collections.Generic.List<T>(oldLength);
            System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();

            // Copy
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < x[i].Length; j++)
                {
                    if (xIds[i][j] != 0)
                    {
                        if (!ids.Contains(xIds[i][j]))
                        {
                            ids.Add(xIds[i][j]);
                            x2.Add(x[i][j]);
                        }
                    }
                    else
                    {
                        x2.Add(x[i][j]);
                    }
                }
            }

            // Return
            return x2.ToArray();
        }

        /// <summary>
        /// Inverse of MakeFlatWithIds: iOld walks the flat vector and advances only for unshared
        /// entries and first occurrences of an id, while later occurrences reuse the remembered
        /// value. For example, {a,b,d} with xIds {{0,5},{5,0}} gives {{a,b},{b,d}}.
        /// </summary>
        private static T[][] Make2DWithIds<T>(T[] x, int[][] xIds)
        {
            // initalize
            int n = xIds.Length;
            T[][] x2 = new T[n][];

            int iOld = 0;
            System.Collections.Generic.Dictionary<int, T> idsDict = new System.Collections.Generic.Dictionary<int, T>();

            // Copy
            for (int i = 0; i < n; i++)
            {
                x2[i] = new T[xIds[i].Length];
                for (int j = 0; j < x2[i].Length; j++)
                {
                    if (xIds[i][j] != 0)
                    {
                        // Known?
                        if (idsDict.ContainsKey(xIds[i][j]))
                        {
                            x2[i][j] = idsDict[xIds[i][j]];
                        }
                        else
                        {
                            // This first occurrence consumes the next flat value and stores it
                            // under its id for later positions with the same id.
                            x2[i][j] = x[iOld++];
                            idsDict[xIds[i][j]] = x2[i][j];
                        }
                    }
                    else
                    {
                        x2[i][j] = x[iOld++];
                    }
                }
            }

            return x2;
        }

        #endregion
    }
}
