/*
 * Stores a real matrix of uncertain numbers as nominal values plus one sensitivity matrix per
 * input ID. Jagged UncNumber arrays are flattened column-major and passed to
 * HighPerformance.Jacobi, which fills inputIds and jacobi. CovertToUncNumber rebuilds UncNumber
 * entries from these arrays. A complex entry is embedded as a 2×2 real block, so a complex n×m
 * matrix becomes a real 2n×2m one. ConvertToComplexUncNumber reverses this, and it only gives
 * meaningful results for matrices in that block layout.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp.Misc;
using System;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Matrix containing unc numbers.
    /// </summary>
    internal class UncMatrix
    {
        /// <summary>
        /// NRows (1st dim)
        /// </summary>
        public int NRows
        {
            get {
                // The public field may be null, so this returns 0 instead of throwing.
                if (this.values != null)
                {
                    return this.values.GetLength(0);
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// NColumns (2nd dim)
        /// </summary>
        public int NColumns
        {
            get {
                if (this.values != null)
                {
                    return this.values.GetLength(1);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// NInputIds (3rd dim)
        /// </summary>
        public int NInputIds
        {
            get
            {
                if (this.inputIds != null)
                {
                    return this.inputIds.Length;
                }
                else
                {
                    return 0;
                }
            }
        }

    
        /// <summary>
        /// Values of the matrix
        /// </summary>
        public double[,] values = new double[0, 0];

        /// <summary>
        /// Input IDs of the matirx.
        /// InputIds.Length is 3rd dimension size.
        /// </summary>
        public int[] inputIds = new int[0];

        /// <summary>
        /// Jacobi matrix w.r.t. inputIDs.
        /// </summary>
        public double[][,] jacobi = new double[0][,];

        /// <summary>
        /// Default constructor
        /// </summary>
        public UncMatrix()
        {

        }

        /// <summary>
        /// Constructor with specified size
        /// </summary>
        /// <param name="nRows"></param>
        /// <param name="nColumns"></param>
        public UncMatrix(int nRows, int nColumns, int nInputIds)
        {
            // All arrays start zeroed, so every input ID reads 0 until the caller fills inputIds.
            this.values = new double[nRows, nColumns];
            this.inputIds = new int[nInputIds];
            this.jacobi = new double[nInputIds][,];
            for (int i = 0; i<nInputIds; i++)
            {
                this.jacobi[i] = new double[nRows, nColumns];
            }
        }

        /// <summary>
        /// Constructor With values;
        /// </summary>
        /// <param name="values"></param>
        public UncMatrix(double[,] values)
        {
            // The array is kept by reference. inputIds and jacobi stay empty, so converted entries
            // carry no dependencies.
            this.values = values;
        }

        /// <summary>
        /// Constructor for UncNumber[][]
        /// </summary>
        public UncMatrix(UncNumber[][] a)
        {
            // The column count comes from the first row, so shorter later rows throw and longer
            // ones are truncated.
            var nRows = a.Length;
            var nColumns = a.Length>0? a[0].Length:0;
            this.values = new double[nRows, nColumns];
            // The flat index is i+j*nRows, which is column-major. For example, in a 2×3 matrix
            // element (1,2) sits at 1+2*2=5, and jacobi is read back with the same index.
            UncNumber[] aArray = new UncNumber[nRows*nColumns];

            for (int i = 0; i < nRows; i++)
            {
                for (int j = 0; j < nColumns; j++)
                {
                    this.values[i, j] = a[i][j].Value;
                    aArray[i + j * nRows] = a[i][j];
                }
            }
            // jTmp has one row per flat position and one column per input. The k-th column belongs
            // to inputIds[k].
            var jTmp = LinProp.Misc.HighPerformance.Jacobi(aArray, out this.inputIds);
            this.jacobi = new double[this.NInputIds][,];
            for (int k = 0; k < this.NInputIds; k++)
            {
                this.jacobi[k] = new double[nRows, nColumns];
                for(int i =0; i < nRows; i++)
                {
                    for(int j = 0; j < nColumns; j++)
                    {
                        this.jacobi[k][i, j] = jTmp[i+j*nRows, k];
                    }
                }
            }
        }

        /// <summary>
        /// First builds the 2n×2m real block form, then runs the UncNumber[][] constructor on it.
        /// As a result, values and jacobi here are real and twice the complex size in each
        /// dimension.
        /// </summary>
        public UncMatrix(Complex<UncNumber>[][] a)
            : this(ConvertComplexMatrixToRealMatrix(a))
        {
        }


        /// <summary>
        /// Convert to UncNumber
        /// </summary>
        /// <returns></returns>
        public UncNumber[][] CovertToUncNumber()
        {
            // Each entry gets one DependsOn per input ID holding that ID's Jacobi entry. With no
            // input IDs, the entries depend on nothing.
            var res = new UncNumber[this.NRows][];
            for (int i = 0; i < this.NRows; i++)
            {
                res[i] = new UncNumber[this.NColumns];
                for (int j = 0; j < this.NColumns; j++)
                {
                    var ds = new DependsOn[this.NInputIds];
                    for (int k = 0; k < this.NInputIds; k++)
                    {
                        ds[k] = new DependsOn() { InternalId2 = this.inputIds[k], Jacobi = this.jacobi[k][i, j] };
                    }
                    res[i][j] = new UncNumber(this.values[i, j], ds, false);
                }
            }
            return res;
        }


        public Complex<UncNumber>[][] ConvertToComplexUncNumber()
        {
            // Expects the 2×2 block layout produced by ConvertComplexMatrixToRealMatrix.
            return ConvertRealMatrixToComplexMatrix(CovertToUncNumber());
        }

        private static UncNumber[][] ConvertComplexMatrixToRealMatrix(Complex<UncNumber>[][] a)
        {
            var nRows= a.Length;
            var nColumns = a.Length > 0 ? a[0].Length : 0;
            // Entry a+bi becomes the block [[a,-b],[b,a]], so real matrix products of such blocks
            // match complex products. For example, complex entry (0,1) fills rows 0–1 and columns
            // 2–3.
            var res = new UncNumber[2*nRows][];
            for (int i = 0; i < nRows; i++)
            {
                res[2*i]= new UncNumber[2 * nColumns];
                res[2*i+1] = new UncNumber[2*nColumns];
                for (int j = 0; j < nColumns; j++)
                {
                    res[2 * i][2 * j] = a[i][j].Real();
                    res[2 * i+1][2 * j] = a[i][j].Imag();
                    res[2 * i][2 * j+1] = a[i][j].Imag().Negative();
                    res[2 * i + 1][2 * j + 1] = a[i][j].Real();
                }
            }
            return res;
        }



        private static Complex<UncNumber>[][] ConvertRealMatrixToComplexMatrix(UncNumber[][] a)
        {
            // Integer division means an odd row or column count drops the last one. a[0] is read
            // only when at least two rows exist.
            var nRows = a.Length/2;
            var nColumns = nRows > 0 ? a[0].Length/2 : 0;
            var res = new Complex<UncNumber>[nRows][];
            for (int i = 0; i < nRows; i++)
            {
                res[i] = new Complex<UncNumber>[ nColumns];
                
                for (int j = 0; j < nColumns; j++)
                {
                    // Only the left column of each block is read, real part from the top cell and
                    // imaginary part from the bottom cell. The right column repeats them and is
                    // ignored.
                    res[i][j] =new Complex<UncNumber>(a[2 * i][2 * j], a[2 * i + 1][2 * j]);
                }
            }
            return res;
        }

    }
}
