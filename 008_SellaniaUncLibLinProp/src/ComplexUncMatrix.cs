/*
 * Holds a complex matrix of uncertain numbers as nominal complex values plus one complex
 * sensitivity matrix per input ID, so propagation can work on plain arrays. Instances come from a
 * real UncMatrix through the implicit conversion, from jagged UncNumber arrays by way of
 * UncMatrix, or from jagged Complex<UncNumber> arrays. In that last case the real and imaginary
 * parts are flattened and passed to HighPerformance.Jacobi. CovertToComplexUncNumber turns the
 * arrays back into Complex<UncNumber> entries. The three fields must stay consistent: jacobi[k]
 * has the shape of values and belongs to inputIds[k].
 */
using Sellania.IntelMKL;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp.Misc;
using System;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Matrix containing unc numbers.
    /// </summary>
    internal class ComplexUncMatrix
    {
        /// <summary>
        /// NRows (1st dim)
        /// </summary>
        public int NRows
        {
            // The fields are public and may be set to null, so this reports 0 rather than
            // throwing.
            get {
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
            // This count also sizes jacobi's outer array, one slice per input ID.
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
        public ComplexDouble[,] values= new ComplexDouble[0, 0];

        /// <summary>
        /// Input IDs of the matirx.
        /// InputIds.Length is 3rd dimension size.
        /// </summary>
        public int[] inputIds = new int[0];

        /// <summary>
        /// Jacobi matrix w.r.t. inputIDs.
        /// </summary>
        public ComplexDouble[][,] jacobi = new ComplexDouble[0][,];

        /// <summary>
        /// Default constructor
        /// </summary>
        public ComplexUncMatrix()
        {

        }

        /// <summary>
        /// Constructor with specified size
        /// </summary>
        /// <param name="nRows"></param>
        /// <param name="nColumns"></param>
        public ComplexUncMatrix(int nRows, int nColumns, int nInputIds)
        {
            // All arrays start zeroed, and every input ID reads 0 until the caller fills inputIds.
            // Each Jacobi slice has the same shape as values.
            this.values = new ComplexDouble[nRows, nColumns];
            this.inputIds = new int[nInputIds];
            this.jacobi = new ComplexDouble[nInputIds][,];
            for (int i = 0; i<nInputIds; i++)
            {
                this.jacobi[i] = new ComplexDouble[nRows, nColumns];
            }
        }

        /// <summary>
        /// Constructor With values;
        /// </summary>
        /// <param name="values"></param>
        public ComplexUncMatrix(double[,] values)
        {
            // Only values is set, so inputIds and jacobi keep their empty defaults and converted
            // entries depend on no input.
            this.values = ComplexDouble.FromDoubleArray(values);
        }

        /// <summary>
        /// Constructor With values;
        /// </summary>
        /// <param name="values"></param>
        public ComplexUncMatrix(ComplexDouble[,] values)
        {
            // The caller's array is kept by reference, so later writes to it show up in this
            // matrix.
            this.values = values;
        }

        /// <summary>
        /// Converts the values and each Jacobi slice with ComplexDouble.FromDoubleArray. The
        /// inputIds array is shared with a, not copied.
        /// </summary>
        public ComplexUncMatrix(UncMatrix a)
        {
            this.values = ComplexDouble.FromDoubleArray(a.values);
            this.inputIds = a.inputIds;
            this.jacobi = new ComplexDouble[a.NInputIds][,];
            for (int i = 0; i<a.NInputIds; i++)
            {
                this.jacobi[i] = ComplexDouble.FromDoubleArray(a.jacobi[i]);
            }
        }

        /// <summary>
        /// Lets a UncMatrix be passed wherever a ComplexUncMatrix is expected, at the cost of a
        /// full conversion.
        /// </summary>
        public static implicit operator ComplexUncMatrix(UncMatrix a)
        {
            return new ComplexUncMatrix(a);
        }

        /// <summary>
        /// Constructor for UncNumber[][]
        /// </summary>
        public ComplexUncMatrix(UncNumber[][] a)
            : this(new UncMatrix(a))
        {
        }


        //The serialized complex number format is as follows (matlab save/load):
        //A(1,1).real; A(1,1).imag; A(2,1).real; A(2,1).imag;A(1,2).real; A(1,2).imag;A(2,2).real;A(2,2).imag

        public ComplexUncMatrix(Complex<UncNumber>[][] a)
        {
             // The column count is taken from the first row, so every row must be at least that
             // long. Any extra entries in longer rows are ignored.
             var nRows = a.Length;
            var nColumns = a.Length > 0 ? a[0].Length : 0;
            
            this.values = new ComplexDouble[nRows, nColumns];
            // Each element takes two column-major slots, real first and then imaginary. For
            // example, in a 2×3 matrix element (1,2) has flat index 1+2*2=5, so its real part goes
            // to slot 10 and its imaginary part to slot 11.
            UncNumber[] aArray = new UncNumber[2*nRows*nColumns];

            for (int i = 0; i < nRows; i++)
            {
                for (int j = 0; j < nColumns; j++)
                {
                    this.values[i, j] = new ComplexDouble(a[i][j].real.Value, a[i][j].imag.Value);
                    aArray[2*(i + j * nRows)] = a[i][j].real;
                    aArray[2 * (i + j * nRows)+1] = a[i][j].imag;
                }
            }
            // jTmp is read with one row per flat slot and one column per input. The position of
            // that column in inputIds gives its ID.
            var jTmp = LinProp.Misc.HighPerformance.Jacobi(aArray, out this.inputIds);
            this.jacobi = new ComplexDouble[this.NInputIds][,];
            for (int k = 0; k < this.NInputIds; k++)
            {
                this.jacobi[k] = new ComplexDouble[nRows, nColumns];
                for(int i =0; i < nRows; i++)
                {
                    for(int j = 0; j < nColumns; j++)
                    {
                        // Rejoins the even (real) and odd (imaginary) rows of jTmp into one
                        // complex sensitivity, using the same indexing that filled aArray.
                        this.jacobi[k][i, j] = new ComplexDouble(jTmp[2*(i+j*nRows),k], jTmp[2 * (i + j * nRows) +1, k]);
                    }
                }
            }
        }

        /// <summary>
        /// Convert to UncNumber
        /// </summary>
        /// <returns></returns>
        public Complex<UncNumber>[][] CovertToComplexUncNumber()
        {
            // For each entry this builds two separate dependency lists, one for the real part and
            // one for the imaginary part. Each list holds one DependsOn per input ID, carrying
            // that part of the Jacobi entry.
            var res = new Complex<UncNumber>[this.NRows][];
            for (int i = 0; i < this.NRows; i++)
            {
                res[i] = new Complex<UncNumber>[this.NColumns];
                for (int j = 0; j < this.NColumns; j++)
                {
                    var ds = new DependsOn[this.NInputIds];
                    var di = new DependsOn[this.NInputIds];
                    for (int k = 0; k < this.NInputIds; k++)
                    {
                        ds[k] = new DependsOn() { InternalId2 = this.inputIds[k], Jacobi = this.jacobi[k][i, j].real };
                        di[k] = new DependsOn() { InternalId2 = this.inputIds[k], Jacobi = this.jacobi[k][i, j].imag };
                    }

                    res[i][j] = new Complex<UncNumber>(new UncNumber(this.values[i, j].real, ds, false),
                                                        new UncNumber(this.values[i, j].imag, di, false));
                }
            }
            return res;
        }
    }
}
