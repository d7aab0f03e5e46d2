/*
 * Builds a compressed sparse row matrix with one-based indices, from a dense two-dimensional array
 * or from a vector of diagonal entries. It stores the nonzero values, the column number of each
 * value, and the position where each row starts. nRows, PointerB and PointerE are all derived from
 * rowIndex, so rowIndex must hold one more entry than there are rows.
 */
using System;

namespace Sellania.IntelMKL
{
	/// <summary>
	/// Represents an MKL sparse matrix in CSR format
	/// </summary>
	public class MKLSparseMatrixCSR
	{
		public Double[] values;
        public Int32[] columns;
        public Int32[] rowIndex;
        public Int32 nColumns;
		
		public MKLSparseMatrixCSR()
		{ }
		
		/// <summary>
		/// Counts the nonzeros first so the arrays have exact sizes, then fills them row by row;
		/// for example, [[0,5],[7,0]] gives values {5,7}, columns {2,1} and rowIndex {1,2,3}.
		/// </summary>
		public MKLSparseMatrixCSR(Double[,] m)
		{
			int rows = m.GetLength(0);
			int cols = m.GetLength(1);
			
			int len = 0;
			foreach (double val in m)
			{
				if (val != 0.0) len++;
			}
			
			this.values = new Double[len];
			this.columns = new Int32[len];
			this.rowIndex = new Int32[rows + 1];
			this.nColumns = cols;
			
			//create matrix in CSR
			int k = 0;
			
			for (int i = 0; i < rows; i++)
			{
				// An empty row gets the same start as the following row, so it spans zero entries.
				rowIndex[i] = k + 1;       // first idx is 1
				for (int j = 0; j < cols; j++)
				{
					if (m[i, j] != 0.0)
					{
						values[k] = m[i, j];
						columns[k++] = j + 1;   // first idx is 1
					}
				}
			}
	        rowIndex[rows] = k + 1;        // length + first idx is 1
		}
		
		//static constructors
		public static MKLSparseMatrixCSR FromDiagMatrix(double[] mdiag)
		{
			MKLSparseMatrixCSR mat = new MKLSparseMatrixCSR();
			int rows = mdiag.Length;
			int cols = mdiag.Length;
			
			int len = 0;
			foreach (double val in mdiag)
			{
				if (val != 0.0) len++;
			}
			
			mat.values = new Double[len];
			mat.columns = new Int32[len];
			mat.rowIndex = new Int32[rows + 1];
			mat.nColumns = cols;
			
			//create matrix in CSR
			int k = 0;
			
			for (int i = 0; i < rows; i++)
			{
				mat.rowIndex[i] = k + 1;               // first idx is 1
				if (mdiag[i] != 0.0)
				{
					mat.values[k] = mdiag[i];
					mat.columns[k++] = i + 1;          // first idx is 1
				}
			}
			mat.rowIndex[rows] = k + 1;               // length + first idx is 1
			return mat;
		}
		
		public bool ContainsNaN()
		{
            // A null values array counts as empty, so the method returns false.
            int len = values != null ? values.Length : 0;
            for (int i = 0; i < len; i++)
            {
                if (Double.IsNaN(values[i]))
                    return true;
            }
			return false;
		}
		
		public Int32 nRows
		{
			// A null rowIndex gives zero rows; a rowIndex of length 3 gives 2 rows.
			get { return rowIndex == null ? 0 : rowIndex.Length - 1; }
		}
		
		/// <summary>
		/// Returns a fresh array holding each row's start, the first nRows entries of rowIndex; for
		/// rowIndex {1,2,3} it gives {1,2}.
		/// </summary>
		public Int32[] PointerB
		{
			get
			{
				if (rowIndex == null) return null;
				Int32[] pointerB = new Int32[nRows];
				Array.Copy(rowIndex, 0, pointerB, 0, nRows);
				return pointerB;
			}
		}

		/// <summary>
		/// Returns the same entries shifted by one, so each row's end is one past its last entry;
		/// for rowIndex {1,2,3} it gives {2,3}.
		/// </summary>
		public Int32[] PointerE
		{
			get
			{
				if (rowIndex == null) return null;
				Int32[] pointerE = new Int32[nRows];
				Array.Copy(rowIndex, 1, pointerE, 0, nRows);
				return pointerE;
			}
		}
	}
}
