/*
 * Builds Jacobian data for an array of UncNumber from each number's dependency list, either as a
 * dense matrix or as a one-based CSR sparse matrix. The CSR form, scaled by each input's standard
 * uncertainty, is multiplied by its transpose through MKL wrappers to produce covariance matrices.
 * Columns stand for the distinct input internal ids in ascending order, which are returned through
 * common_inputs. The class also creates UncNumber values whose dependencies are sorted by id and
 * unique, and it passes id lookups and the input-updated flag on to DependsOn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellania.IntelMKL;
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp.Misc
{
    public static class HighPerformance
    {
        //Return a double jacobi matrix for a vector of UncNumber ignoring common_inputs that are
        //outputs in the array
        public static double[,] Jacobi(UncNumber[] x, out int[] common_inputs)
        {
            // Determine number of inputs
            int rows = x.Length;
            DependsOn[][] ids = new DependsOn[rows][];

            // Compute row dependencies
            for (int i = 0; i < rows; i++)
            {
                ids[i] = x[i].Dependencies;
            }

            //Compute common non-output inputs of all t[i]
            common_inputs = DependsOn.BuildCommonInputIds(ids);

            int cols = common_inputs.Length;
            var dlist = new double[rows, cols];

            // Compute Jacobi matrix at point p
            for (int i = 0; i < rows; i++)
            {
                // k walks ids[i] while j walks common_inputs, and k advances only on a match, so
                // both lists are read as ascending by InternalId. Example: a row with ids {3,7}
                // against common {3,5,7} gives Jacobi(3), 0, Jacobi(7).
                int k = 0;
                for (int j = 0; j < cols; j++)
                {
                    if (k < ids[i].Length)
                    {
                        if (ids[i][k].InternalId == common_inputs[j])
                        {
                            dlist[i, j] = ids[i][k].Jacobi;
                            k++;
                        }
                        else dlist[i, j] = 0;
                    }
                    else dlist[i, j] = 0;
                }
            }
            return dlist;
        }

        public static MKLSparseMatrixCSR CSRJacobi(UncNumber[] x, out int[] common_inputs)
        {
            return CSRJacobi(x, out common_inputs, false);
        }

        public static MKLSparseMatrixCSR CSRJacobiStdUnc(UncNumber[] x, out int[] common_inputs)
        {
            return CSRJacobi(x, out common_inputs, true);
        }

        // input_stdunc = true returns the input component of the Jacobi matrix 
        // multiplied by the stdunc of each input.
        private static MKLSparseMatrixCSR CSRJacobi(UncNumber[] x, out int[] common_inputs, bool input_stdunc)
        {
            // Determine number of inputs
            int rows = x.Length;
            DependsOn[][] ids = new DependsOn[rows][];

            // Determine number of non-zero elements in the 2d Jacobi matrix
            int totsize = 0; 
            // totsize is the dependency count summed over all rows. It is the exact number of
            // stored CSR values, because every dependency is stored, including any whose Jacobi is
            // zero.
            for (int i = 0; i < rows; i++)
            {
                ids[i] = x[i].Dependencies;
                totsize += ids[i].Length;
            }
            var jac_data = new double[totsize];
            var jac_columns = new int[totsize];
            var jac_rowIndex = new int[rows + 1];

            int nzeros = 0;
            for (int i = 0; i < rows; i++) {
                // Row pointers are one-based: row i starts at nzeros + 1, and the final entry is
                // one past the last value. Example: rows with 2 and 1 dependencies give rowIndex
                // {1, 3, 4}.
                jac_rowIndex[i] = nzeros + 1;  
                for (int j = 0; j < ids[i].Length; j++) {
                    // This choice is the only difference between the two public wrappers; the row
                    // and column layout is identical.
                    jac_data[nzeros] = input_stdunc ? ids[i][j].Jacobi_InputStdUnc : ids[i][j].Jacobi;
                    jac_columns[nzeros++] = ids[i][j].InternalId;                    
                }
            }
            jac_rowIndex[rows] = nzeros + 1;
            // The distinct InternalIds across all rows, sorted ascending, become the columns, and
            // the dictionary maps each id to its one-based column. Example: ids {4,9,9} give
            // common_inputs {4,9} and columns {1,2,2}.
            var set = new HashSet<int>(jac_columns);
            common_inputs = set.ToArray();
            Array.Sort(common_inputs);

            // Transform jac_columns from InternalId to one-based column index
            var map = new System.Collections.Generic.Dictionary<int, int>(common_inputs.Length);
            for (int j = 0; j < common_inputs.Length; j++) map.Add(common_inputs[j], j + 1);
            var jac_columns_mkl = new int[jac_columns.Length];
            for (int j = 0; j < jac_columns.Length; j++) jac_columns_mkl[j] = map[jac_columns[j]];

            return new MKLSparseMatrixCSR
            {
                values = jac_data,
                columns = jac_columns_mkl,
                rowIndex = jac_rowIndex,
                nColumns = common_inputs.Length
            };
        }

        public static double[,] ComputeCovariance(UncNumber[] x, bool upper)
        {
            int[] common_inputs;
            // With the stdunc-scaled values J, entry (i,j) of the returned J·Jᵀ sums products over
            // the inputs that outputs i and j share, so the rows of x form both dimensions of the
            // result.
            var csr = CSRJacobiStdUnc(x, out common_inputs);
            // A NaN anywhere in the Jacobi data stops the method before any MKL call.
            if (csr.ContainsNaN())
            {
                throw new Exception("Covariance matrix contains NaN");
            }
            var tcsr = MKL.CSRTranspose(csr);
            return MKL.CSRDot(csr, tcsr);
        }

        public static void HugeComputeCovariance(UncNumber[] x, HugeMatrix<double> cv, bool upper)
        {
            int[] common_inputs;
            var csr = CSRJacobiStdUnc(x, out common_inputs);
            if (csr.ContainsNaN())
            {
                throw new Exception("Covariance matrix contains NaN");
            }
            // Writes the J·Jᵀ product into the caller-supplied cv instead of returning a new
            // array, and passes upper through to MKL.
            MKL.HugeCSRDot_A_At(csr, cv, upper);
        }

        public static UncNumber CreateUncNumber(double value, int internalId, double jacobi_stdunc)
        {
            // A zero sensitivity yields a plain value with no dependencies, so that input
            // contributes no Jacobi entry.
            if (jacobi_stdunc != 0)
            {
                return new UncNumber(value, new Dependencies(1, new[] { internalId }, new[] { jacobi_stdunc }));
            }
            return new UncNumber(value);
        }

        public static UncNumber CreateUncNumber(double value, int[] internalId, double[] jacobi_stdunc, bool removeZeros)
        {
            // Works in two passes: the first counts the nonzero entries to size the arrays
            // exactly, and the second copies them in their original order. The recursive call with
            // removeZeros false then sorts them and checks uniqueness. If every entry is zero,
            // empty arrays reach the Dependencies constructor.
            if (removeZeros)
            {
                int n = internalId.Length;
                int k = 0;
                for (int i = 0; i < n; i++)
                {
                    if (jacobi_stdunc[i] != 0) k++;
                }
                int[] jid = new int[k];
                double[] jvl = new double[k];
                k = 0;
                for (int i = 0; i < n; i++)
                {
                    if (jacobi_stdunc[i] != 0)
                    {
                        jid[k] = internalId[i];
                        jvl[k++] = jacobi_stdunc[i];
                    }
                }
                return CreateUncNumber(value, jid, jvl, false);
            }
            // Array.Sort reorders internalId and jacobi_stdunc in place as key/value pairs. When
            // removeZeros is false these are the caller's own arrays, so the arguments themselves
            // end up reordered.
            int len = internalId.Length;
            // Order dependencies based on internalId, least first
            Array.Sort(internalId, jacobi_stdunc);

            // Require that the id of each Dependency is unique (vital)
            if (internalId.Distinct().Count() != len) throw new Exception("Fatal error: same internal uncertainty id");
            return new UncNumber(value, new Dependencies(len, internalId, jacobi_stdunc));
        }
        public static UncNumber CreateUncNumber(double value, int[] internalId, double[] jacobi_stdunc)
        {
            return CreateUncNumber(value, internalId, jacobi_stdunc, true);
        }

        internal static UncNumber CreateUncNumberNoSort(double value, int[] internalId, double[] jacobi_stdunc)
        {
            // Skips sorting, zero removal and the duplicate check, so callers must pass ids that
            // are already ascending and unique, with one Jacobi value per id.
            int len = internalId.Length;
            return new UncNumber(value, new Dependencies(len, internalId, jacobi_stdunc));
        }

        public static int[] GetInternalIdAndJacobi(UncNumber u, out double[] jacobi)
        {
            // Copies the ids and Jacobi values into parallel arrays in stored dependency order, so
            // index i refers to the same dependency in both.
            int len = u.Dependencies.Length;
            int[] internalid = new int[len];
            jacobi = new double[len];
            for (int i = 0; i < len; i++)
            {
                internalid[i] = u.Dependencies[i].InternalId;
                jacobi[i] = u.Dependencies[i].Jacobi;
            }
            return internalid;
        }
        public static int GetInternalId(InputId id)
        {
            // Wraps the id in an InputDistribution with a standard normal distribution and no
            // description, then lets DependsOn return the internal id for it.
            var iu = new InputDistribution
            {
                Id = id,
                Description = null,
                Distribution = new StandardNormalDistribution()
            };
            return DependsOn.GetInternalId2(iu);
        }
        public static int GetInternalId(double value, double stdunc, InputId id)
        {
            var iu = new InputDistribution
            {
                Id = id,
                Description = null,
                Distribution = new NormalDistribution(value, stdunc)
            };
            return DependsOn.GetInternalId2(iu);
        }
        public static int[] GetInternalIds(InputId[] ids)
        {
            int n = ids.Length;
            var lx = new InputDistribution[n];
            // Builds one standard-normal InputDistribution per id and resolves all of them in a
            // single DependsOn call.
            for (int i = 0; i < n; i++)
            {
                lx[i] = new InputDistribution
                {
                    Id = ids[i],
                    Description = null,
                    Distribution = new StandardNormalDistribution()
                };
            }
            return DependsOn.GetInternalIds2(lx);
        }
        public static InputId GetInputId(int id)
        {
            // Works in the reverse direction: looks the internal id up in DependsOn and returns
            // the InputId of the stored distribution.
            return DependsOn.LookUpInput2(id).Id;
        }
        public static bool InputUpdated
        {
            // Reads and writes DependsOn.InputUpdated2 directly, so this class keeps no copy of
            // the flag.
            get { return DependsOn.InputUpdated2; }
            set { DependsOn.InputUpdated2 = value; }
        }
    }
}
