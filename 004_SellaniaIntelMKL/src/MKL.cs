using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    public static class MKL
    {
        private static int N_AllocatedBuffers;

        public static string DLLPath
        {
            get
            {
                return _mkl_helper.DLLPath;
            }
        }

        /// <summary>
        /// Take a copy of a matrix and transpose it
        /// </summary>
        public static double[,] Transpose(double[,] a)
        {
            int N = a.GetLength(0);
            int P = a.GetLength(1);

            double[,] res = new double[P, N];
            for (int i = 0; i < N; i++)
            {
                for (int j = 0; j < P; j++)
                {
                    res[j, i] = a[i, j];
                }
            }
            return res;
        }

        public static ComplexDouble[,] Transpose(ComplexDouble[,] a)
        {
            int N = a.GetLength(0);
            int P = a.GetLength(1);

            ComplexDouble[,] res = new ComplexDouble[P, N];
            for (int i = 0; i < N; i++)
            {
                for (int j = 0; j < P; j++)
                {
                    res[j, i] = a[i, j];
                }
            }
            return res;
        }

        /// <summary>
        /// Take a copy of a matrix, transpose it and complex conjugate all its elements
        /// </summary>
        public static ComplexDouble[,] CTranspose(ComplexDouble[,] a)
        {
            int N = a.GetLength(0);
            int P = a.GetLength(1);

            ComplexDouble[,] res = new ComplexDouble[P, N];
            for (int i = 0; i < N; i++)
            {
                for (int j = 0; j < P; j++)
                {
                    res[j, i] = new ComplexDouble(a[i, j].real, -a[i, j].imag);
                }
            }
            return res;
        }

        /// <summary>
        /// This returns a new array with the same dimensions and a shallow copy of the elements.
        /// </summary>
        public static T[,] Copy<T>(T[,] a) where T : new()
        {
            long N = a.GetLongLength(0);
            long P = a.GetLongLength(1);
            long srcIndex = 0;
            long remain = N * P;
            // Array.Copy with long arguments is still limited to int.MaxValue elements per call,
            // so larger arrays are copied in chunks. Indices run over the flattened row-major
            // data.
            const long CHUNK_MAX_SIZE = int.MaxValue;
            T[,] res = new T[N, P];
            while (remain > CHUNK_MAX_SIZE)
            {
                Array.Copy(a, srcIndex, res, srcIndex, CHUNK_MAX_SIZE);
                srcIndex += CHUNK_MAX_SIZE;
                remain -= CHUNK_MAX_SIZE;
            }
            // This copies the remaining tail, which can be the whole array when it has at most
            // int.MaxValue elements, or nothing when the array is empty.
            Array.Copy(a, srcIndex, res, srcIndex, remain);
            return res;
        }

        /// <summary>
        /// Scales a vector by a constant: x = ax
        /// </summary>
        public static void Scale(double a, double[] x)
        {
            int N = x.Length;
            int incx = 1;
            _mkl.cblas_dscal(N, a, x, incx);
        }

        /// <summary>
        /// Takes a copy of a vector, and then scales that by a constant
        /// </summary>
        public static double[] CopyAndScale(double a, double[] x)
        {
            return MKL.CopyAndScale(a, x, x.Length);
        }

        public static double[] CopyAndScale(double a, double[] x, int n)
        {
            int incx = 1;
            double[] Res = new double[n];
            // Only the first n elements of x are copied and scaled. n must not exceed x.Length.
            Array.Copy(x, Res, n);
            _mkl.cblas_dscal(n, a, Res, incx);
            return Res;
        }

        /// <summary>
        /// Scales a vector by a constant: x = ax
        /// </summary>
        public static void Scale(ComplexDouble a, ComplexDouble[] x)
        {
            int N = x.Length;
            int incx = 1;
            _mkl.cblas_zscal(N, ref a, x, incx);
        }

        /// <summary>
        /// Takes a copy of a vector, and then scales that by a constant
        /// </summary>
        public static ComplexDouble[] CopyAndScale(ComplexDouble a, ComplexDouble[] x)
        {
            return MKL.CopyAndScale(a, x, x.Length);
        }

        public static ComplexDouble[] CopyAndScale(ComplexDouble a, ComplexDouble[] x, int n)
        {
            int incx = 1;
            ComplexDouble[] Res = new ComplexDouble[n];
            // Only the first n elements are copied, so n must be at most x.Length.
            Array.Copy(x, Res, n);
            _mkl.cblas_zscal(n, ref a, Res, incx);
            return Res;
        }

        /// <summary>
        /// Multiplies two matrices: c = alpha*a*b + beta*c
        /// </summary>
        public static void Dot(double[,] a, double[,] b, ref double[,] c, double alpha, double beta)
        {
            int M = a.GetLength(0);
            int K = a.GetLength(1);
            int K2 = b.GetLength(0);
            int N = b.GetLength(1);
            if (K != K2)
                throw new Exception("Inner matrix dimensions must agree");
            // These are CBLAS enum values: 101 is row major and 111 is no transpose. Both operands
            // are used untransposed.
            int Row = 101;
            int transA = 111;
            int transB = 111;
            int m = M;
            int n = N;
            int k = K;
            // In row-major layout, the leading dimension is the row length: k for a (M x K), and n
            // for b and c.
            int lda = k;
            int ldb = n;
            int ldc = n;
            // When beta is nonzero, c must already be M x N and hold valid data. It is both read
            // and overwritten.
            _mkl.cblas_dgemm(Row, transA, transB, m, n, k, alpha, a, lda, b, ldb, beta, c, ldc);
        }

        /// <summary>
        /// Multiplies two complex matrices: c = alpha*a*b + beta*c
        /// </summary>
        public static void Dot(ComplexDouble[,] a, ComplexDouble[,] b, ref ComplexDouble[,] c, ComplexDouble alpha, ComplexDouble beta)
        {
            int M = a.GetLength(0);
            int K = a.GetLength(1);
            int K2 = b.GetLength(0);
            int N = b.GetLength(1);
            if (K != K2)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            int transA = 111;
            int transB = 111;
            int m = M;
            int n = N;
            int k = K;
            int lda = k;
            int ldb = n;
            int ldc = n;
            _mkl.cblas_zgemm(Row, transA, transB, m, n, k, ref alpha, a, lda, b, ldb, ref beta, c, ldc);
        }

        /// <summary>
        /// Multiplies two matrices: Returns res = a*b
        /// </summary>
        public static double[,] Dot(double[,] a, double[,] b)
        {
            int M = a.GetLength(0);
            int K = a.GetLength(1);
            int K2 = b.GetLength(0);
            int N = b.GetLength(1);
            if (K != K2)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            int transA = 111;
            int transB = 111;
            int m = M;
            int n = N;
            int k = K;
            int lda = k;
            int ldb = n;
            int ldc = n;
            double alpha = 1.0d;
            double beta = 0.0d;
            double[,] res = new double[M, N];
            _mkl.cblas_dgemm(Row, transA, transB, m, n, k, alpha, a, lda, b, ldb, beta, res, ldc);
            return res;
        }

        /// <summary>
        /// Multiplies two matrices where one is a huge matrix.
        /// Returns res = a*b
        /// </summary>
        public static double[,] HugeDot(HugeMatrix<double> a, double[,] b)
        {
            int M = a.NRows;
            int K = a.NColumns;
            int K2 = b.GetLength(0);
            int N = b.GetLength(1);
            if (K != K2)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            // A transposed huge matrix is stored as its untransposed form, so CBLAS is told to
            // transpose it (112). Its stored row length then becomes m instead of k.
            int transA = a.Transposed ? 112 : 111;
            int transB = 111;
            int m = M;
            int n = N;
            int k = K;
            int lda = a.Transposed ? m : k;
            int ldb = n;
            int ldc = n;
            double alpha = 1.0d;
            double beta = 0.0d;
            double[,] res = new double[M, N];
            _mkl.cblas_dgemm(Row, transA, transB, m, n, k, alpha, a.Pointer, lda, b, ldb, beta, res, ldc);
            return res;
        }

        /// <summary>
        /// Multiplies two matrices where one is a huge matrix.
        /// Returns res = a*b
        /// </summary>
        public static double[,] HugeDot(double[,] a, HugeMatrix<double> b)
        {
            int M = a.GetLength(0);
            int K = a.GetLength(1);
            int K2 = b.NRows;
            int N = b.NColumns;
            if (K != K2)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            int transA = 111;
            // When b is transposed, its storage is N x K, so the leading dimension becomes k and
            // CBLAS transposes it back.
            int transB = b.Transposed ? 112 : 111;
            int m = M;
            int n = N;
            int k = K;
            int lda = k;
            int ldb = b.Transposed ? k : n;
            int ldc = n;
            double alpha = 1.0d;
            double beta = 0.0d;
            double[,] res = new double[M, N];
            _mkl.cblas_dgemm(Row, transA, transB, m, n, k, alpha, a, lda, b.Pointer, ldb, beta, res, ldc);
            return res;
        }

        /// <summary>
        /// Multiplies two complex matrices: Returns res = a*b
        /// </summary>
        public static ComplexDouble[,] Dot(ComplexDouble[,] a, ComplexDouble[,] b)
        {
            int M = a.GetLength(0);
            int K = a.GetLength(1);
            int K2 = b.GetLength(0);
            int N = b.GetLength(1);
            if (K != K2)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            int transA = 111;
            int transB = 111;
            int m = M;
            int n = N;
            int k = K;
            int lda = k;
            int ldb = n;
            int ldc = n;
            ComplexDouble alpha = (ComplexDouble)1.0;
            ComplexDouble beta = (ComplexDouble)0.0;
            ComplexDouble[,] res = new ComplexDouble[M, N];
            _mkl.cblas_zgemm(Row, transA, transB, m, n, k, ref alpha, a, lda, b, ldb, ref beta, res, ldc);
            return res;
        }

        /// <summary>
        /// Multiplies a vector and a matrix: res = x*a
        /// </summary>
        public static double[] Dot(double[] x, double[,] a)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            int K = x.Length;
            if (M != K)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            // x*a is computed as a^T*x with dgemv, where 112 is CBLAS transpose. m and n stay the
            // stored dimensions of a.
            int Trans = 112;
            int m = M;
            int n = N;
            int k = K;
            int lda = n;
            int incx = 1;
            int incy = 1;
            double alpha = 1.0;
            double beta = 0.0;
            double[] res = new double[N];
            _mkl.cblas_dgemv(Row, Trans, m, n, alpha, a, lda, x, incx, beta, res, incy);
            return res;
        }

        /// <summary>
        /// Multiplies a vector and a huge matrix: res = x*a
        /// </summary>
        public static double[] HugeDot(double[] x, HugeMatrix<double> a)
        {
            int M = a.NRows;
            int N = a.NColumns;
            int K = x.Length;
            if (M != K)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            // A transposed huge matrix is already stored as N x M, so x*a is a plain product over
            // that storage, with m and n swapped to the stored shape.
            int Trans = a.Transposed ? 111 : 112;
            int m = a.Transposed ? N : M;
            int n = a.Transposed ? M : N;
            int k = K;
            int lda = n;
            int incx = 1;
            int incy = 1;
            double alpha = 1.0;
            double beta = 0.0;
            double[] res = new double[N];
            _mkl.cblas_dgemv(Row, Trans, m, n, alpha, a.Pointer, lda, x, incx, beta, res, incy);
            return res;
        }

        
        /// <summary>
        /// Multiplies a vector and a matrix: res = x*a
        /// </summary>
        public static ComplexDouble[] Dot(ComplexDouble[] x, ComplexDouble[,] a)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            int K = x.Length;
            if (M != K)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            int Trans = 112;
            int m = M;
            int n = N;
            int k = K;
            int lda = n;
            int incx = 1;
            int incy = 1;
            ComplexDouble alpha = (ComplexDouble)1.0;
            ComplexDouble beta = (ComplexDouble)0.0;
            ComplexDouble[] res = new ComplexDouble[N];
            _mkl.cblas_zgemv(Row, Trans, m, n, ref alpha, a, lda, x, incx, ref beta, res, incy);
            return res;
        }

        /// <summary>
        /// Multiplies a matrix and a vector: res = a*x
        /// </summary>
        public static double[] Dot(double[,] a, double[] x)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            int K = x.Length;
            if (N != K)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            int NoTrans = 111;
            int m = M;
            int n = N;
            int k = K;
            int lda = n;
            int incx = 1;
            int incy = 1;
            double alpha = 1.0;
            double beta = 0.0;
            double[] res = new double[M];
            _mkl.cblas_dgemv(Row, NoTrans, m, n, alpha, a, lda, x, incx, beta, res, incy);
            return res;
        }

        /// <summary>
        /// Multiplies a matrix by a vector: res = a*x
        /// </summary>
        public static ComplexDouble[] Dot(ComplexDouble[,] a, ComplexDouble[] x)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            int K = x.Length;
            if (N != K)
                throw new Exception("Inner matrix dimensions must agree");
            int Row = 101;
            int NoTrans = 111;
            int m = M;
            int n = N;
            int k = K;
            int lda = n;
            int incx = 1;
            int incy = 1;
            ComplexDouble alpha = (ComplexDouble)1.0;
            ComplexDouble beta = (ComplexDouble)0.0;
            ComplexDouble[] res = new ComplexDouble[M];
            _mkl.cblas_zgemv(Row, NoTrans, m, n, ref alpha, a, lda, x, incx, ref beta, res, incy);
            return res;
        }

        /// <summary>
        /// Multiplies two matrices
        /// </summary>
        public static double[][,] BatchDot(double[][,] a, double[][,] b)
        {
            int G = a.Length;
            // Each pair is multiplied independently, and the result count equals the group size.
            if(b.Length != G)
            {
                throw new Exception("Group size must be the same");
            }
            double[][,] results = new double[G][,];
            for (int g = 0; g < G; g++)
            {
                results[g] = MKL.Dot(a[g], b[g]);
            }
            return results;
        }

        /// <summary>
        /// Multiplies two matrices
        /// </summary>
        public static double[][,] BatchDot(double[,] a, double[][,] b)
        {
            int G = b.Length;
            double[][,] aa = new double[G][,];
            for (int g = 0; g < G; g++)
            {
                // Every slot references the same matrix a, not a copy, which is safe because Dot
                // does not modify its inputs.
                aa[g] = a;
            }
            return MKL.BatchDot(aa, b);
        }

        /// <summary>
        /// Multiplies two matrices
        /// </summary>
        public static double[][,] BatchDot(double[][,] a, double[,] b)
        {
            int G = a.Length;
            double[][,] bb = new double[G][,];
            for (int g = 0; g < G; g++)
            {
                bb[g] = b;
            }
            return BatchDot(a, bb);
        }

        /// <summary>
        /// Multiplies two complex matrices
        /// </summary>
        public static ComplexDouble[][,] BatchDot(ComplexDouble[][,] a, ComplexDouble[][,] b)
        {
            int G = a.Length;
            if (b.Length != G)
            {
                throw new Exception("Group size must be the same");
            }
            ComplexDouble[][,] results = new ComplexDouble[G][,];
            for (int g = 0; g < G; g++)
            {
                results[g] = MKL.Dot(a[g], b[g]);
            }
            return results;
        }

        /// <summary>
        /// Multiplies two complex matrices
        /// </summary>
        public static ComplexDouble[][,] BatchDot(ComplexDouble[,] a, ComplexDouble[][,] b)
        {
            int G = b.Length;
            ComplexDouble[][,] aa = new ComplexDouble[G][,];
            for (int g = 0; g < G; g++)
            {
                aa[g] = a;
            }
            return MKL.BatchDot(aa, b);
        }

        /// <summary>
        /// Multiplies two complex matrices
        /// </summary>
        public static ComplexDouble[][,] BatchDot(ComplexDouble[][,] a, ComplexDouble[,] b)
        {
            int G = a.Length;
            ComplexDouble[][,] bb = new ComplexDouble[G][,];
            for (int g = 0; g < G; g++)
            {
                bb[g] = b;
            }
            return MKL.BatchDot(a, bb);
        }

        /// <summary>
        /// Computes the LU factorisation of a matrix
        /// </summary>
        public static double[,] LU(double[,] a, out int[] ipiv)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            // getrf overwrites its input with the L and U factors, so it works on a copy. ipiv
            // holds one-based row interchanges.
            double[,] AResult = MKL.Copy(a);
            int order = 101;
            int m = M;
            int n = N;
            int lda = n;
            ipiv = new int[n];
            _mkl.LAPACKE_dgetrf(order, m, n, AResult, lda, ipiv);
            return AResult;
        }

        /// <summary>
        /// Computes the LU factorisation of a matrix
        /// </summary>
        public static ComplexDouble[,] LU(ComplexDouble[,] a, out int[] ipiv)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            ComplexDouble[,] AResult = MKL.Copy(a);
            int order = 101;
            int m = M;
            int n = N;
            int lda = n;
            ipiv = new int[n];
            _mkl.LAPACKE_zgetrf(order, m, n, AResult, lda, ipiv);
            return AResult;
        }

        /// <summary>
        /// Computes the inverse of a matrix
        /// </summary>
        public static double[,] Inv(double[,] a)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            double[,] AResult = MKL.Copy(a);
            int order = 101;
            int m = M;
            int n = N;
            int lda = n;
            int[] ipiv = new int[n];

            //do LU factorisation
            _mkl.LAPACKE_dgetrf(order, m, n, AResult, lda, ipiv);
            //then do the inverse
            _mkl.LAPACKE_dgetri(order, n, AResult, lda, ipiv);
            return AResult;
        }

        /// <summary>
        /// Computes the inverse of a matrix
        /// </summary>
        public static ComplexDouble[,] Inv(ComplexDouble[,] a)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            ComplexDouble[,] AResult = MKL.Copy(a);
            int order = 101;
            int m = M;
            int n = N;
            int lda = n;
            int[] ipiv = new int[n];

            //do LU factorisation
            _mkl.LAPACKE_zgetrf(order, m, n, AResult, lda, ipiv);
            //then do the inverse
            _mkl.LAPACKE_zgetri(order, n, AResult, lda, ipiv);
            return AResult;
        }

        /// <summary>
        /// Solves a system of simultaneous linear equations using LU factorisation
        /// </summary>
        public static double[] Solve(double[,] a, double[] b)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            int B = b.Length;
            if (M != N)
                throw new Exception("Matrix must be square");
            double[,] AResult = MKL.Copy(a);
            // getrs overwrites the right-hand side with the solution, so b is copied first.
            double[] BResult = new double[B];
            Array.Copy(b, BResult, B);
            int order = 101;
            int m = M;
            int n = N;
            int lda = n;
            char trans = 'N';
            int[] ipiv = new int[n];
            int nRhs = 1;
            // With row-major storage and a single right-hand side, each row of b has one element,
            // so ldb = 1.
            int ldb = 1;

            _mkl.LAPACKE_dgetrf(order, m, n, AResult, lda, ipiv);
            _mkl.LAPACKE_dgetrs(order, trans, n, nRhs, AResult, lda, ipiv, BResult, ldb);
            return BResult;
        }

        /// <summary>
        /// Solves a system of simultaneous linear equations using LU factorisation
        /// </summary>
        public static ComplexDouble[] Solve(ComplexDouble[,] a, ComplexDouble[] b)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            int B = b.Length;
            if (M != N)
                throw new Exception("Matrix must be square");
            ComplexDouble[,] AResult = MKL.Copy(a);
            ComplexDouble[] BResult = new ComplexDouble[B];
            Array.Copy(b, BResult, B);
            int order = 101;
            int m = M;
            int n = N;
            int lda = n;
            char trans = 'N';
            int[] ipiv = new int[n];
            int nRhs = 1;
            int ldb = 1;

            _mkl.LAPACKE_zgetrf(order, m, n, AResult, lda, ipiv);
            _mkl.LAPACKE_zgetrs(order, trans, n, nRhs, AResult, lda, ipiv, BResult, ldb);
            return BResult;
        }

        /// <summary>
        /// Computes the Moore-Penrose pseudo-inverse of a matrix
        /// </summary>
        public static double[,] PseudoInv(double[,] a)
        {
            int m = a.GetLength(0);
            int n = a.GetLength(1);
            double[,] Res = MKL.Copy(a);

            int order = 101;
            int mn = Math.Max(m, n);
            ulong typeSize = sizeof(double);
            ulong rowSize = (ulong)mn * typeSize;
            // The right-hand side is an mn x mn identity held in unmanaged memory, where mn =
            // max(m, n). gelss overwrites it with the least-squares solution, and its first n rows
            // by m columns are pinv(a). For a 2x3 matrix, mn = 3 and a 3x3 block is allocated.
            IntPtr iden = Marshal.AllocHGlobal((IntPtr)(mn * (long)rowSize));
            for (int i = 0; i < mn; i++)
            {
                ulong rowAddress = (ulong)(long)iden + rowSize * (ulong)i;
                for (int j = 0; j < mn; j++)
                {
                    IntPtr elementPtr = (IntPtr)((long)rowAddress + (long)typeSize * j);
                    Marshal.StructureToPtr(i == j ? 1.0 : 0.0, elementPtr, true);
                }
            }

            int M = m;
            int N = n;
            int NRHS = mn;
            int LDA = Math.Max(1, N);
            int LDB = Math.Max(1, mn);
            double[] S = new double[Math.Max(1, Math.Min(M, N))];
            // Singular values below rcond times the largest one are treated as zero, which fixes
            // the effective rank returned in rank.
            double rcond = 1.0e-15;
            int rank = 0;
            _mkl.LAPACKE_dgelss(order, M, N, NRHS, Res, LDA, iden, LDB, S, rcond, ref rank);

            // The solution is read back as n x m, the shape of the pseudo-inverse, skipping the
            // padding rows and columns of the mn x mn buffer.
            double[,] Out = new double[n, m];
            for (int i = 0; i < n; i++)
            {
                ulong rowAddress = (ulong)(long)iden + rowSize * (ulong)i;
                for (int j = 0; j < m; j++)
                {
                    IntPtr elementPtr = (IntPtr)((long)rowAddress + (long)typeSize * j);
                    Out[i, j] = (double)Marshal.PtrToStructure(elementPtr, typeof(double));
                }
            }
            // The unmanaged buffer is only freed on this path. An exception thrown between
            // allocation and here would leak it.
            Marshal.FreeHGlobal(iden);
            return Out;
        }

        /// <summary>
        /// Computes the Moore-Penrose pseudo-inverse of a matrix
        /// </summary>
        public static ComplexDouble[,] PseudoInv(ComplexDouble[,] a)
        {
            int m = a.GetLength(0);
            int n = a.GetLength(1);
            ComplexDouble[,] Res = MKL.Copy(a);

            int order = 101;
            int mn = Math.Max(m, n);
            ulong typeSize = (ulong)Marshal.SizeOf(typeof(ComplexDouble));
            ulong rowSize = (ulong)mn * typeSize;
            // This allocates the same mn x mn identity buffer as the real version, sized with the
            // marshalled size of ComplexDouble.
            IntPtr iden = Marshal.AllocHGlobal((IntPtr)(mn * (long)rowSize));
            for (int i = 0; i < mn; i++)
            {
                ulong rowAddress = (ulong)(long)iden + rowSize * (ulong)i;
                for (int j = 0; j < mn; j++)
                {
                    IntPtr elementPtr = (IntPtr)((long)rowAddress + (long)typeSize * j);
                    Marshal.StructureToPtr((ComplexDouble)(i == j ? 1.0 : 0.0), elementPtr, true);
                }
            }

            int M = m;
            int N = n;
            int NRHS = mn;
            int LDA = Math.Max(1, N);
            int LDB = Math.Max(1, mn);
            double[] S = new double[Math.Max(1, Math.Min(M, N))];
            double rcond = 1.0e-15;
            int rank = 0;
            _mkl.LAPACKE_zgelss(order, M, N, NRHS, Res, LDA, iden, LDB, S, rcond, ref rank);

            // Only the leading n x m block of the solution is copied out as the pseudo-inverse.
            ComplexDouble[,] Out = new ComplexDouble[n, m];
            for (int i = 0; i < n; i++)
            {
                ulong rowAddress = (ulong)(long)iden + rowSize * (ulong)i;
                for (int j = 0; j < m; j++)
                {
                    IntPtr elementPtr = (IntPtr)((long)rowAddress + (long)typeSize * j);
                    Out[i, j] = (ComplexDouble)Marshal.PtrToStructure(elementPtr, typeof(ComplexDouble));
                }
            }
            // The buffer is freed only after the copy-out completes.
            Marshal.FreeHGlobal(iden);
            return Out;
        }

        /// <summary>
        /// Computes the eigen-decomposition of a symmetric matrix
        /// </summary>
        public static double[,] SymmetricEig(double[,] a, out double[] w)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            double[,] AResult = MKL.Copy(a);
            int order = 101;
            char jobz = 'V';    //eigenvalues and eigenvectors computed
            char uplo = 'U';      //upper triangle of A is stored
            int n = N;
            int lda = n;
            w = new double[n];
            // With jobz 'V', the copy of a is overwritten by the eigenvectors, which are returned
            // as columns, while w receives the eigenvalues in ascending order.
            _mkl.LAPACKE_dsyevd(order, jobz, uplo, n, AResult, lda, w);
            return AResult;
        }

        /// <summary>
        /// Computes the eigen-decomposition of a huge symmetric matrix
        /// </summary>
        public static void HugeSymmetricEig(HugeMatrix<double> a, out double[] w)
        {
            int M = a.NRows;
            int N = a.NColumns;
            if (M != N)
                throw new Exception("Matrix must be square");
            // The column-major flag 102 reinterprets the stored data without copying. The
            // eigenvectors overwrite a in place in that layout.
            int order = a.Transposed ? 102 : 101;
            char jobz = 'V';    //eigenvalues and eigenvectors computed
            char uplo = 'U';      //upper triangle of A is stored
            int n = N;
            int lda = n;
            w = new double[n];
            _mkl.LAPACKE_dsyevd(order, jobz, uplo, n, a.Pointer, lda, w);
        }

        /// <summary>
        /// Computes the eigen-decomposition of a symmetric matrix
        /// </summary>
        public static double[,] SymmetricEigRelativelyRobustRepresentations(double[,] a, out double[] w)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            double[,] AResult = MKL.Copy(a);
            int order = 101;
            char jobz = 'V';    //eigenvalues and eigenvectors computed
            char range = 'A'; //all eigenvalues are found
            char uplo = 'U';      //upper triangle of A is stored
            int n = N;
            int lda = n;
            int vl = 0;
            int vu = 0;
            int il = 0;
            int iu = 0;
            double abstol = 0;
            int mEigenFound = n;

            w = new double[n];
            double[,] z = new double[n, n];
            int ldz = n;

            // isuppz needs 2*n entries, holding one support range per eigenvector.
            int[] isuppz = new int[2 * n];
            // With range 'A', every eigenvalue is returned, and vl, vu, il and iu are ignored. The
            // eigenvectors go to z, while AResult is overwritten and discarded.
            _mkl.LAPACKE_dsyevr(order, jobz, range, uplo, n, AResult, lda, vl, vu, il, iu, abstol, ref mEigenFound, w, z, ldz, isuppz);
            return z;
        }

        /// <summary>
        /// Computes the eigen-decomposition of a symmetric huge matrix
        /// </summary>
        public static void HugeSymmetricEigRelativelyRobustRepresentations(HugeMatrix<double> a, HugeMatrix<double> z, out double[] w)
        {
            int M = a.NRows;
            int N = a.NColumns;
            if (M != N)
                throw new Exception("Matrix must be square");
            int order = a.Transposed ? 102 : 101;
            char jobz = 'V';    //eigenvalues and eigenvectors computed
            char range = 'A'; //all eigenvalues are found
            char uplo = 'U';      //upper triangle of A is stored
            int n = N;
            int lda = n;
            int vl = 0;
            int vu = 0;
            int il = 0;
            int iu = 0;
            double abstol = 0;
            int mEigenFound = n;

            w = new double[n];
            int ldz = n;

            int[] isuppz = new int[2 * n];
            // z receives the eigenvectors in the same storage order as a, so its Transposed flag
            // is set to match.
            _mkl.LAPACKE_dsyevr(order, jobz, range, uplo, n, a.Pointer, lda, vl, vu, il, iu, abstol, ref mEigenFound, w, z.Pointer, ldz, isuppz);
            z.Transposed = a.Transposed;
        }

        /// <summary>
        /// Computes the eigen-decomposition of a Hermitian matrix
        /// </summary>
        public static ComplexDouble[,] SymmetricEig(ComplexDouble[,] a, out double[] w)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            ComplexDouble[,] AResult = MKL.Copy(a);
            int order = 101;
            char jobz = 'V';    //eigenvalues and eigenvectors computed
            char uplo = 'U';      //upper triangle of A is stored
            int n = N;
            int lda = n;
            w = new double[n];
            _mkl.LAPACKE_zheevd(order, jobz, uplo, n, AResult, lda, w);
            return AResult;
        }

        /// <summary>
        /// Computes the eigen-decomposition of a non-symmetric matrix
        /// </summary>
        public static void NonsymmetricEig(double[,] a, out double[] w, out double[,] vl, out double[,] vr)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            double[,] AResult = MKL.Copy(a);
            int order = 101;
            char jobz = 'V';    //eigenvalues and eigenvectors computed for both vl and vr
            int n = N;
            int lda = n;
            int ldvl = n;
            int ldvr = n;
            w = new double[n];
            vl = new double[n, n];
            vr = new double[n, n];
            // Real matrices can have complex eigenvalue pairs. This call receives only the real
            // parts in w.
            _mkl.LAPACKE_dgeev(order, jobz, jobz, n, AResult, lda, w, new double[n], vl, ldvl, vr, ldvr);
        }

        /// <summary>
        /// Computes the eigen-decomposition of a non-symmetric complex matrix
        /// </summary>
        public static void NonsymmetricEig(ComplexDouble[,] a, out ComplexDouble[] w, out ComplexDouble[,] vl, out ComplexDouble[,] vr)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            ComplexDouble[,] AResult = MKL.Copy(a);
            int order = 101;
            char jobz = 'V';    //eigenvalues and eigenvectors computed for both vl and vr
            int n = N;
            int lda = n;
            int ldvl = n;
            int ldvr = n;
            w = new ComplexDouble[n];
            vl = new ComplexDouble[n, n];
            vr = new ComplexDouble[n, n];
            _mkl.LAPACKE_zgeev(order, jobz, jobz, n, AResult, lda, w, vl, ldvl, vr, ldvr);
        }

        /// <summary>
        /// Performs the CholeskyDecomposition on the matrix
        /// </summary>
        public static double[,] Cholesky(double[,] a, bool isupper)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            double[,] AResult = MKL.Copy(a);
            int n = M;
            int res = MKL.Cholesky(ref AResult, n, isupper);
            // A positive LAPACK info value is the order of the leading minor that is not positive
            // definite. A negative value identifies a bad argument.
            if (res > 0)
                throw new Exception("Matrix must be symmetric positive-definite");
            if (res < 0)
                throw new Exception("Parameter " + (-res) + " had an illegal value");
            // potrf leaves the unused triangle holding the original input, so it is cleared to
            // zero to return a true triangular factor.
            if (isupper)
            {
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < i; j++)
                    {
                        AResult[i, j] = 0.0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < n; i++)
                {
                    for (int j = i + 1; j < n; j++)
                    {
                        AResult[i, j] = 0.0;
                    }
                }
            }
            return AResult;
        }

        public static int Cholesky(ref double[,] a, int n, bool isupper)
        {
            int order = 101;
            char uplo = isupper ? 'U' : 'L';
            int lda = Math.Max(1, n);
            return _mkl.LAPACKE_dpotrf(order, uplo, n, a, lda);
        }

        /// <summary>
        /// Performs the CholeskyDecomposition on the matrix
        /// </summary>
        public static int HugeCholesky(HugeMatrix<double> a, bool isupper)
        {
            int M = a.NRows;
            int N = a.NColumns;
            if (M != N)
                throw new Exception("Matrix must be square");
            int order = a.Transposed ? 102 : 101;
            char uplo = isupper ? 'U' : 'L';
            int lda = Math.Max(1, M);

            // The factor overwrites a in place. The opposite triangle is left as it was, unlike
            // the managed overload.
            int res = _mkl.LAPACKE_dpotrf(order, uplo, M, a.Pointer, lda);
            if (res > 0)
                throw new Exception("Matrix must be symmetric positive-definite");
            if (res < 0)
                throw new Exception("Parameter " + (-res) + " had an illegal value");
            return res;
        }

        /// <summary>
        /// Performs the CholeskyDecomposition on the Hermitian complex matrix
        /// </summary>
        public static ComplexDouble[,] Cholesky(ComplexDouble[,] a, bool isupper)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            ComplexDouble[,] AResult = MKL.Copy(a);
            int n = M;
            int res = MKL.Cholesky(ref AResult, n, isupper);
            if (res > 0)
                throw new Exception("Matrix must be Hermitian positive-definite");
            if (res < 0)
                throw new Exception("Parameter " + (-res) + " had an illegal value");
            if (isupper)
            {
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < i; j++)
                    {
                        AResult[i, j] = (ComplexDouble)0.0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < n; i++)
                {
                    for (int j = i + 1; j < n; j++)
                    {
                        AResult[i, j] = (ComplexDouble)0.0;
                    }
                }
            }
            return AResult;
        }

        public static int Cholesky(ref ComplexDouble[,] a, int n, bool isupper)
        {
            int order = 101;
            char uplo = isupper ? 'U' : 'L';
            int lda = Math.Max(1, n);
            return _mkl.LAPACKE_zpotrf(order, uplo, n, a, lda);
        }

        /// <summary>
        /// Computes the inverse of a triangular matrix
        /// </summary>
        public static double[,] InvTriangularMatrix(double[,] a, bool isupper)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            double[,] AResult = MKL.Copy(a);
            int order = 101;
            char uplo = isupper ? 'U' : 'L';
            char diag = 'N';
            int n = M;
            int lda = Math.Max(1, n);
            // The inverse overwrites the copy. The triangle not named by uplo is not referenced
            // and is returned unchanged.
            int res = _mkl.LAPACKE_dtrtri(order, uplo, diag, n, AResult, lda);
            if (res > 0)
                throw new Exception("The " + res + "-th diagonal element of A is zero, A is singular, and the inversion could not be completed");
            if (res < 0)
                throw new Exception("Parameter " + (-res) + " had an illegal value");
            return AResult;
        }

        /// <summary>
        /// Computes the inverse of a huge triangular matrix
        /// </summary>
        public static int HugeInvTriangularMatrix(HugeMatrix<double> a, bool isupper)
        {
            int M = a.NRows;
            int N = a.NColumns;
            if (M != N)
                throw new Exception("Matrix must be square");
            int order = a.Transposed ? 102 : 101;
            char uplo = isupper ? 'U' : 'L';
            char diag = 'N';
            int lda = Math.Max(1, M);
            // The inverse overwrites the huge matrix in place.
            int res = _mkl.LAPACKE_dtrtri(order, uplo, diag, M, a.Pointer, lda);
            if (res > 0)
                throw new Exception("The " + res + "-th diagonal element of A is zero, A is singular, and the inversion could not be completed");
            if (res < 0)
                throw new Exception("Parameter " + (-res) + " had an illegal value");
            return res;
        }

        /// <summary>
        /// Computes the inverse of a complex triangular matrix
        /// </summary>
        public static ComplexDouble[,] InvTriangularMatrix(ComplexDouble[,] a, bool isupper)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            ComplexDouble[,] AResult = MKL.Copy(a);
            int order = 101;
            char uplo = isupper ? 'U' : 'L';
            char diag = 'N';
            int n = M;
            int lda = Math.Max(1, n);
            int res = _mkl.LAPACKE_ztrtri(order, uplo, diag, n, AResult, lda);
            if (res > 0)
                throw new Exception("The " + res + "-th diagonal element of A is zero, A is singular, and the inversion could not be completed");
            if (res < 0)
                throw new Exception("Parameter " + (-res) + " had an illegal value");
            return AResult;
        }

        /// <summary>
        /// Solve a triangular linear system of equations
        /// </summary>
        public static double[] Dot_invTriagA_B(double[,] a, bool isaupper, double[] b)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            // These are CBLAS enum values: 121 is upper, 122 is lower, and 131 is a non-unit
            // diagonal.
            int Uplo = isaupper ? 121 : 122;
            int Trans = 111;
            int Diag = 131;
            int K = b.Length;
            int lda = Math.Max(1, K);
            double[] Res = new double[K];
            Array.Copy(b, Res, K);
            int incx = 1;
            _mkl.cblas_dtrsv(101, Uplo, Trans, Diag, K, a, lda, Res, incx);
            return Res;
        }

        /// <summary>
        /// Solve a triangular linear system of equations
        /// </summary>
        public static double[] HugeDot_invTriagA_B(HugeMatrix<double> a, bool isaupper, double[] b)
        {
            int M = a.NRows;
            int N = a.NColumns;
            if (M != N)
                throw new Exception("Matrix must be square");
            int Uplo = isaupper ? 121 : 122;
            int Trans = a.Transposed ? 112 : 111;
            int Diag = 131;
            int K = b.Length;
            int lda = Math.Max(1, K);
            double[] Res = new double[K];
            Array.Copy(b, Res, K);
            int incx = 1;
            _mkl.cblas_dtrsv(101, Uplo, Trans, Diag, K, a.Pointer, lda, Res, incx);
            return Res;
        }

        /// <summary>
        /// Solve a system of equations with an triangular matrix and save the solution to a provided matrix
        /// </summary>
        public static double[,] Dot_invTriagA_B(double[,] a, bool isaupper, double[,] b)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            int Order = 101;
            // Side 141 (left) solves a*X = b. Side 142, used below, solves X*a = b.
            int Side = 141;
            int Uplo = isaupper ? 121 : 122;
            int Trans = 111;
            int Diag = 131;
            int M2 = b.GetLength(0);
            int N2 = b.GetLength(1);
            double alpha = 1;
            int lda = Math.Max(1, M2);
            int ldb = Math.Max(1, N2);
            // trsm overwrites its right-hand side, so b is copied first.
            double[,] Res = MKL.Copy(b);
            _mkl.cblas_dtrsm(Order, Side, Uplo, Trans, Diag, M2, N2, alpha, a, lda, Res, ldb);
            return Res;
        }

        /// <summary>
        /// Solve a system of equations with an triangular matrix and save the solution to a provided matrix
        /// </summary>
        public static double[,] HugeDot_invTriagA_B(HugeMatrix<double> a, bool isaupper, double[,] b)
        {
            int M = a.NRows;
            int N = a.NColumns;
            if (M != N)
                throw new Exception("Matrix must be square");
            int Order = 101;
            int Side = 141;
            int Uplo = isaupper ? 121 : 122;
            int Trans = a.Transposed ? 112 : 111;
            int Diag = 131;
            int M2 = b.GetLength(0);
            int N2 = b.GetLength(1);
            double alpha = 1;
            int lda = Math.Max(1, M2);
            int ldb = Math.Max(1, N2);
            double[,] Res = MKL.Copy(b);
            _mkl.cblas_dtrsm(Order, Side, Uplo, Trans, Diag, M2, N2, alpha, a.Pointer, lda, Res, ldb);
            return Res;
        }

        /// <summary>
        /// Solve a triangular linear system of equations
        /// </summary>
        public static double[,] Dot_B_invTriagA(double[,] b, double[,] a, bool isaupper)
        {
            int M = a.GetLength(0);
            int N = a.GetLength(1);
            if (M != N)
                throw new Exception("Matrix must be square");
            int Order = 101;
            int Side = 142;
            int Uplo = isaupper ? 121 : 122;
            int Trans = 111;
            int Diag = 131;
            int M2 = b.GetLength(0);
            int N2 = b.GetLength(1);
            double alpha = 1;
            int lda = Math.Max(1, N2);
            int ldb = Math.Max(1, N2);
            double[,] Res = MKL.Copy(b);
            _mkl.cblas_dtrsm(Order, Side, Uplo, Trans, Diag, M2, N2, alpha, a, lda, Res, ldb);
            return Res;
        }

        /// <summary>
        /// Solve a triangular linear system of equations
        /// </summary>
        public static double[,] HugeDot_B_invTriagA(double[,] b, HugeMatrix<double> a, bool isaupper)
        {
            int M = a.NRows;
            int N = a.NColumns;
            if (M != N)
                throw new Exception("Matrix must be square");
            int Order = 101;
            int Side = 142;
            int Uplo = isaupper ? 121 : 122;
            int Trans = a.Transposed ? 112 : 111;
            int Diag = 131;
            int M2 = b.GetLength(0);
            int N2 = b.GetLength(1);
            double alpha = 1;
            int lda = Math.Max(1, N2);
            int ldb = Math.Max(1, N2);
            double[,] Res = MKL.Copy(b);
            _mkl.cblas_dtrsm(Order, Side, Uplo, Trans, Diag, M2, N2, alpha, a.Pointer, lda, Res, ldb);
            return Res;
        }

        /// <summary>
        /// Converts a csr matrix to a csc matrix, and vice-versa
        /// </summary>
        public static MKLSparseMatrixCSR CSRTranspose(MKLSparseMatrixCSR a)
        {
            // The job array selects CSR-to-CSC conversion with one-based indexing for both input
            // and output.
            int[] job = { 0, 1, 1, 0, 0, 1 };
            int m = Math.Max(a.nRows, a.nColumns);

            int[] rowCSR;
            if (m == a.nRows)
                rowCSR = a.rowIndex;
            else
            {
                // mkl_dcsrcsc works on a square m x m shape. When there are more columns than
                // rows, the row index is padded with the final offset, which adds empty rows. For
                // example, a 2x4 matrix with rowIndex {1,3,5} becomes {1,3,5,5,5}.
                rowCSR = new int[m + 1];
                int last = a.rowIndex[a.nRows];
                for (int i = 0; i < rowCSR.Length; i++)
                {
                    if (i < a.rowIndex.Length)
                        rowCSR[i] = a.rowIndex[i];
                    else
                        rowCSR[i] = last;
                }
            }

            double[] newVal = new double[a.values.Length];
            int[] newColumn = new int[a.values.Length];
            int[] newRow = new int[m + 1];
            int info = 0;
            _mkl.mkl_dcsrcsc(job, ref m, a.values, a.columns, rowCSR, newVal, newColumn, newRow, ref info);
            MKLSparseMatrixCSR res = new MKLSparseMatrixCSR();
            res.values = newVal;
            res.columns = newColumn;
            res.rowIndex = newRow;
            res.nColumns = a.nRows;

            return res;
        }

        /// <summary>
        /// Multiplies a vector by a sparse csr matrix
        /// </summary>
        public static double[] CSRDot(double[] x, MKLSparseMatrixCSR a)
        {
            // The 'T' option computes y = A^T * x, which equals x * A, so y has one entry per
            // column of A.
            char trans = 'T';
            int m = a.nRows;
            int k = a.nColumns;
            double alpha = 1.0;
            double beta = 0.0;
            //descra: general matrix, one-based indexing
            char[] descra = { 'G', ' ', ' ', 'F', ' ', ' ' };
            double[] val = a.values;
            int[] ptB = a.PointerB;
            int[] indx = a.columns;
            int[] ptE = a.PointerE;
            double[] y = new double[k];
            //y = alpha * op(A)*x + beta * y  where A is a sparse MxK matrix, op is either normal or transpose, x and y are dense vectors, 
            //alpha and beta are scalars
            //values contains the components of A, indx contains the column values in A, ptB and ptE are two arrays of length m, one-based indexing because of mkl, where
            //ptB[i] is the first index of the values and indx arrays in row i, ptE[i] is the last index of the values and indx arrays in row i
            _mkl.mkl_dcsrmv(ref trans, ref m, ref k, ref alpha, descra, val, indx, ptB, ptE, x, ref beta, y);
            return y;
        }

        /// <summary>
        /// Multiplies a sparse csr matrix by a vector
        /// </summary>
        public static double[] CSRDot(MKLSparseMatrixCSR a, double[] x)
        {
            char trans = 'N';
            int m = a.nRows;
            int k = a.nColumns;
            double alpha = 1.0;
            double beta = 0.0;
            //descra: general matrix, one-based indexing
            char[] descra = { 'G', ' ', ' ', 'F', ' ', ' ' };
            double[] val = a.values;
            int[] ptB = a.PointerB;
            int[] indx = a.columns;
            int[] ptE = a.PointerE;
            double[] y = new double[m];
            //y = alpha * op(A)*x + beta * y  where A is a sparse MxK matrix, op is either normal or transpose, x and y are dense vectors, 
            //alpha and beta are scalars
            //values contains the components of A, indx contains the column values in A, ptB and ptE are two arrays of length m, one-based indexing because of mkl, where
            //ptB[i] is the first index of the values and indx arrays in row i, ptE[i] is the last index of the values and indx arrays in row i
            _mkl.mkl_dcsrmv(ref trans, ref m, ref k, ref alpha, descra, val, indx, ptB, ptE, x, ref beta, y);
            return y;
        }

        /// <summary>
        /// Multiplies a sparse csr matrix by a dense matrix
        /// </summary>
        public static double[,] CSRDot(MKLSparseMatrixCSR a, double[,] b)
        {
            // mkl_dcsrmm with one-based indexing treats dense matrices as column major. A
            // row-major b transposed in memory is b in column-major form, and c comes back column
            // major, so it is transposed at the end.
            double[,] bt = Transpose(b);
            char trans = 'N';
            int m = a.nRows;
            int n = b.GetLength(1);
            int k = a.nColumns;
            int ldb = k;
            int ldc = m;
            double alpha = 1.0;
            double beta = 0.0;
            //descra: general matrix, one-based indexing
            char[] descra = { 'G', ' ', ' ', 'F', ' ', ' ' };
            double[] val = a.values;
            int[] ptB = a.PointerB;
            int[] indx = a.columns;
            int[] ptE = a.PointerE;
            // c is allocated as n x m so that its row-major storage is the m x n column-major
            // result with ldc = m.
            double[,] c = new double[n, m];
            //c = alpha * op(A)*B + beta * c  where A is a sparse MxK matrix, op is either normal or transpose, B and C are dense matrices, 
            //alpha and beta are scalars

            //values contains the components of A, indx contains the column values in A, ptB and ptE are two arrays of length m, one-based indexing because of mkl, where
            //ptB[i] is the first index of the values and indx arrays in row i, ptE[i] is the last index of the values and indx arrays in row i
            //with one-based indexing the dense matrices are column major, so b is passed transposed and c is transposed back
            _mkl.mkl_dcsrmm(ref trans, ref m, ref n, ref k, ref alpha, descra, val, indx, ptB, ptE, bt, ref ldb, ref beta, c, ref ldc);
            return Transpose(c);
        }

        /// <summary>
        /// Multiplies a dense matrix by a sparse csr matrix
        /// </summary>
        public static double[,] CSRDot(double[,] a, MKLSparseMatrixCSR b)
        {
            // The 'T' option multiplies by the transpose of b. The dense matrix a is passed row
            // major, which one-based column-major indexing reads as a^T, so the result c is in
            // effect (a*b)^T, handled with ldc = k.
            char trans = 'T';
            int m = b.nRows;
            int n = a.GetLength(0);
            int k = b.nColumns;
            int ldb = m;
            int ldc = k;
            double alpha = 1.0;
            double beta = 0.0;
            //descra: general matrix, one-based indexing
            char[] descra = { 'G', ' ', ' ', 'F', ' ', ' ' };
            double[] val = b.values;
            int[] ptB = b.PointerB;
            int[] indx = b.columns;
            int[] ptE = b.PointerE;
            double[,] c = new double[n, k];
            //c = alpha * op(A)*B + beta * c  where A is a sparse MxK matrix, op is either normal or transpose, B and C are dense matrices, 
            //alpha and beta are scalars

            //values contains the components of A, indx contains the column values in A, ptB and ptE are two arrays of length m, one-based indexing because of mkl, where
            //ptB[i] is the first index of the values and indx arrays in row i, ptE[i] is the last index of the values and indx arrays in row i
            _mkl.mkl_dcsrmm(ref trans, ref m, ref n, ref k, ref alpha, descra, val, indx, ptB, ptE, a, ref ldb, ref beta, c, ref ldc);
            return c;
        }

        /// <summary>
        /// Multiplies two sparse csr matrices and returns a sparse csr matrix
        /// </summary>
        public static MKLSparseMatrixCSR CSRDotCSR(MKLSparseMatrixCSR a, MKLSparseMatrixCSR b)
        {
            int m = a.nRows;
            int k = a.nColumns;
            int n = b.nColumns;
            double[] aValues = a.values;
            int[] aColumns = a.columns;
            int[] aRowIndex = a.rowIndex;
            double[] bValues = b.values;
            int[] bColumns = b.columns;
            int[] bRowIndex = b.rowIndex;
            char trans = 'n';
            // With request 1, MKL only fills cRowIndex. Request 2 then fills the values and
            // columns into arrays sized from it. The two calls must stay in this order.
            int request = 1;
            int sort = 0;
            int cValLen = 0;
            int info = 0;
            double[] cValues = new double[0];
            int[] cColumns = new int[cValLen];
            int[] cRowIndex = new int[m + 1];
            //fist pass to calculate vector cRowIndex
            _mkl.mkl_dcsrmultcsr(ref trans, ref request, ref sort, ref m, ref k, ref n, aValues, aColumns, aRowIndex, bValues, bColumns, bRowIndex, cValues, cColumns, cRowIndex, ref cValLen, ref info);
            // cRowIndex is one-based, so its last entry is nnz + 1. For example, a 2-row result
            // with entries in rows of sizes 3 and 2 ends with cRowIndex[2] = 6, which gives nnz =
            // 5.
            int nnz = cRowIndex[m] - 1;//number of non-zero elements of c, cRowIndex is one-based
            cValues = new double[nnz];
            cColumns = new int[nnz];
            request = 2;
            //second pass to get the matrix
            _mkl.mkl_dcsrmultcsr(ref trans, ref request, ref sort, ref m, ref k, ref n, aValues, aColumns, aRowIndex, bValues, bColumns, bRowIndex, cValues, cColumns, cRowIndex, ref cValLen, ref info);
            return new MKLSparseMatrixCSR()
            {
                values = cValues,
                columns = cColumns,
                rowIndex = cRowIndex,
                nColumns = n
            };
        }

        /// <summary>
        /// Multiplies two sparse csr matrices and returns a dense matrix
        /// </summary>
        public static double[,] CSRDot(MKLSparseMatrixCSR a, MKLSparseMatrixCSR b)
        {
            int m = a.nRows;
            int k = a.nColumns;
            int n = b.nColumns;
            double[] aValues = a.values;
            int[] aColumns = a.columns;
            int[] aRowIndex = a.rowIndex;
            double[] bValues = b.values;
            int[] bColumns = b.columns;
            int[] bRowIndex = b.rowIndex;
            char trans = 'n';
            // mkl_dcsrmultd writes C column major with ldc = m, so an n x m row-major buffer holds
            // it and is then transposed to m x n.
            double[,] cValues = new double[n, m];
            int ldc = m;
            _mkl.mkl_dcsrmultd(ref trans, ref m, ref k, ref n, aValues, aColumns, aRowIndex, bValues, bColumns, bRowIndex, cValues, ref ldc);
            return Transpose(cValues);
        }

        /// <summary>
        /// Multiplies two sparse csr matrices into a huge dense matrix
        /// </summary>
        public static void HugeCSRDot(MKLSparseMatrixCSR a, MKLSparseMatrixCSR b, HugeMatrix<double> c)
        {
            int m = a.nRows;
            int k = a.nColumns;
            int n = b.nColumns;
            double[] aValues = a.values;
            int[] aColumns = a.columns;
            int[] aRowIndex = a.rowIndex;
            double[] bValues = b.values;
            int[] bColumns = b.columns;
            int[] bRowIndex = b.rowIndex;
            char trans = 'n';
            // The huge output receives the product column major with leading dimension m, which is
            // the layout the caller must read.
            int ldc = m;
            _mkl.mkl_dcsrmultd(ref trans, ref m, ref k, ref n, aValues, aColumns, aRowIndex, bValues, bColumns, bRowIndex, c.Pointer, ref ldc);
        }

        /// <summary>
        /// Computes A*At
        /// </summary>
        public static double[,] CSRDot_A_At(MKLSparseMatrixCSR a, bool upper)
        {
            //create the handle
            IntPtr aHandle = new IntPtr();

            /* 
                 * Create matrix A in the CSR format, one based indexed
                 * rows start at rowIndex, rows end at rowIndex + 1
                 * the arrays stay pinned until the handle is destroyed
                 */
            int sparseIndexBase = 1;
            // The arrays are pinned because MKL keeps raw pointers into them inside the handle.
            // They are only unpinned after mkl_sparse_destroy succeeds, so an exception thrown
            // before that leaves them pinned.
            GCHandle rowHandle = GCHandle.Alloc(a.rowIndex, GCHandleType.Pinned);
            IntPtr bPtr = rowHandle.AddrOfPinnedObject();
            // The end-of-row pointer is the row index array shifted by one int (4 bytes), so row i
            // ends where row i+1 begins. Both pointers share one pinned buffer, which must stay
            // pinned until the handle is destroyed.
            IntPtr ePtr = IntPtr.Add(bPtr, 4);//has to be a 4 bytes for sizeof(int)
            GCHandle columnsHandle = GCHandle.Alloc(a.columns, GCHandleType.Pinned);
            IntPtr columnsIntPtr = columnsHandle.AddrOfPinnedObject();
            GCHandle valuesHandle = GCHandle.Alloc(a.values, GCHandleType.Pinned);
            IntPtr valuesIntPtr = valuesHandle.AddrOfPinnedObject();
            int nRows = a.nRows;
            int nColumns = a.nColumns;
            int res = _mkl.mkl_sparse_d_create_csr(
                ref aHandle,
                sparseIndexBase,
                nRows,
                nColumns,
                bPtr,
                ePtr,
                columnsIntPtr,
                valuesIntPtr
                );
            if (res != 0)
                throw new Exception("Error " + res + " in mkl_sparse_d_create_csr");
            double alpha = 1.0, beta = 0.0;
            // The operation value selects the non-transposed operation, which gives A*A^T. The
            // result is nRows x nRows.
            int Operation = 10;
            // In this wrapper, the upper flag is expressed through the layout value passed to
            // syrkd: 101 for row major, 102 for column major.
            int order = upper ? 101 : 102;
            int ldc = Math.Max(1, nRows);
            /*there is no way to marshal a double** so we need to create a dense matrix*/
            double[,] Result = new double[nRows, nRows];
            res = _mkl.mkl_sparse_d_syrkd(
                    Operation,
                    aHandle,
                    alpha,
                    beta,
                    Result,
                    order,
                    ldc
                    );
            if (res != 0)
                throw new Exception("Error " + res + " in mkl_sparse_d_syrkd");
            res = _mkl.mkl_sparse_destroy(aHandle);
            if (res != 0)
                throw new Exception("Error " + res + " in mkl_sparse_destroy");
            rowHandle.Free();
            columnsHandle.Free();
            valuesHandle.Free();
            return Result;
        }

        /// <summary>
        /// Computes A*At for sparse A
        /// </summary>
        public static void HugeCSRDot_A_At(MKLSparseMatrixCSR a, HugeMatrix<double> c, bool upper)
        {
            //create the handle
            IntPtr aHandle = new IntPtr();

            /* 
                 * Create matrix A in the CSR format, one based indexed
                 * rows start at rowIndex, rows end at rowIndex + 1
                 * the arrays stay pinned until the handle is destroyed
                 */
            int sparseIndexBase = 1;
            // The arrays are pinned because the sparse handle holds raw pointers into them until
            // mkl_sparse_destroy is called.
            GCHandle rowHandle = GCHandle.Alloc(a.rowIndex, GCHandleType.Pinned);
            IntPtr bPtr = rowHandle.AddrOfPinnedObject();
            // The end-of-row pointer is the same pinned row index array shifted by one 4-byte int,
            // so the end of row i is the start of row i+1.
            IntPtr ePtr = IntPtr.Add(bPtr, 4);//has to be a 4 bytes for sizeof(int)
            GCHandle columnsHandle = GCHandle.Alloc(a.columns, GCHandleType.Pinned);
            IntPtr columnsIntPtr = columnsHandle.AddrOfPinnedObject();
            GCHandle valuesHandle = GCHandle.Alloc(a.values, GCHandleType.Pinned);
            IntPtr valuesIntPtr = valuesHandle.AddrOfPinnedObject();
            int nRows = a.nRows;
            int nColumns = a.nColumns;
            int res = _mkl.mkl_sparse_d_create_csr(
                ref aHandle,
                sparseIndexBase,
                nRows,
                nColumns,
                bPtr,
                ePtr,
                columnsIntPtr,
                valuesIntPtr
                );
            if (res != 0)
                throw new Exception("Error " + res + " in mkl_sparse_d_create_csr");
            double alpha = 1.0, beta = 0.0;
            int Operation = 10;
            int order = upper ? 101 : 102;
            int ldc = Math.Max(1, nRows);
            res = _mkl.mkl_sparse_d_syrkd(
                    Operation,
                    aHandle,
                    alpha,
                    beta,
                    c.Pointer,
                    order,
                    ldc
                    );
            if (res != 0)
                throw new Exception("Error " + res + " in mkl_sparse_d_syrkd");
            res = _mkl.mkl_sparse_destroy(aHandle);
            if (res != 0)
                throw new Exception("Error " + res + " in mkl_sparse_destroy");
            rowHandle.Free();
            columnsHandle.Free();
            valuesHandle.Free();
        }

        /// <summary>
        /// Computes the dicrete Fourier transform
        /// </summary>
        public static ComplexDouble[] FFT(ComplexDouble[] a)
        {
            return FFT(a, false);
        }

        /// <summary>
        /// Computes the dicrete inverse Fourier transform
        /// </summary>
        public static ComplexDouble[] IFFT(ComplexDouble[] a)
        {
            return FFT(a, true);
        }

        private static ComplexDouble[] FFT(ComplexDouble[] a, bool inverse)
        {
            int n = a.Length;
            ComplexDouble[] Result = new ComplexDouble[n];
            IntPtr descriptor = new IntPtr();

            int precision = DFTI.DOUBLE;
            int domain = DFTI.COMPLEX;
            int dim = 1;
            int length = n;
            // An empty input would create a descriptor of length 0.
            _mkl.DftiCreateDescriptor(ref descriptor, precision, domain, dim, length);
            // Out-of-place placement keeps the input array a unchanged.
            _mkl.DftiSetValue(descriptor, DFTI.PLACEMENT, DFTI.NOT_INPLACE);
            _mkl.DftiSetValue(descriptor, DFTI.PACKED_FORMAT, DFTI.PACK_FORMAT);
            _mkl.DftiCommitDescriptor(descriptor);
            if (inverse)
            {
                _mkl.DftiComputeBackward(descriptor, a, Result);
                // The MKL backward transform is unnormalised, so the result is divided by n to
                // make IFFT invert FFT exactly.
                Scale((ComplexDouble)(1.0 / n), Result);
            }
            else
                _mkl.DftiComputeForward(descriptor, a, Result);
            // The descriptor is only freed on this path. It is not released if a compute call
            // throws.
            _mkl.DftiFreeDescriptor(ref descriptor);
            return Result;
        }

        /// <summary>
        /// Computes the chain rule for edf 
        /// </summary>
        public static double[] ChainRule(double[] jacobiA, int[] idsA, double diffA, double[] jacobiB, int[] idsB, double diffB, out int[] idsC)
        {
            // With diffA zero, the result is just diffB*jacobiB. This also avoids the diffB/diffA
            // division below.
            if (diffA == 0)
            {
                // idsC shares the caller's idsB array rather than a copy.
                idsC = idsB;
                return CopyAndScale(diffB, jacobiB);//jacobiC = diffA * jacobiA + diffB * jacobiB but diffA = 0
            }
            else
            {
                // The sum is formed as jacobiA + (diffB/diffA)*jacobiB and then scaled by diffA,
                // giving diffA*jacobiA + diffB*jacobiB with one sparse add. For example, diffA = 2
                // and diffB = 6 give beta = 3.
                double beta = diffB / diffA;
                char trans = 'N';
                int request = 1;
                int sort = 0;
                int m = 1;
                int k = idsA.Length;
                int[] ptrA = new int[] { 1, idsA.Length + 1 };
                int[] ptrB = new int[] { 1, idsB.Length + 1 };
                double[] values = new double[0];
                idsC = new int[0];
                int[] rowIndex = new int[m + 1];
                int info = 0, nzmax = 0;
                //first pass to calculate vector rowIndex
                _mkl.mkl_dcsradd(ref trans, ref request, ref sort, ref m, ref k, jacobiA, idsA, ptrA,
                    ref beta, jacobiB, idsB, ptrB, values, idsC, rowIndex, ref nzmax, ref info);
                // For a single row, rowIndex is {1, len + 1}. For example, merged ids {2,5,7} give
                // rowIndex[1] = 4 and len = 3.
                int len = rowIndex[m] - 1;// rowIndex[1]=len+1
                values = new double[len];
                idsC = new int[len];
                request = 2;
                //second pass to get the vector
                _mkl.mkl_dcsradd(ref trans, ref request, ref sort, ref m, ref k, jacobiA, idsA, ptrA,
                    ref beta, jacobiB, idsB, ptrB, values, idsC, rowIndex, ref nzmax, ref info);
                _mkl.cblas_dscal(len, diffA, values, 1);
                return values;
            }
        }

        /// <summary>
        /// Computes the chain rule for edf 
        /// </summary>
        public static double[] ChainRule(double[] jacobiA, int[] idsA, int nA, double diffA, double[] jacobiB, int[] idsB, int nB, double diffB, out int[] idsC, out int nC)
        {
            if (diffA != 0 && nA > 0)
            {
                if (diffB != 0 && nB > 0)
                {
                    // The result is computed as diffA*(jacobiA + (diffB/diffA)*jacobiB), so only
                    // one sparse add plus one scale is needed. diffA is nonzero on this branch, so
                    // the division is defined.
                    double beta = diffB / diffA;
                    byte trans = (byte)'N';
                    // Request 0 makes MKL fill the output arrays in one pass, bounded by nzmax. nA
                    // + nB is the largest possible union of the two id sets, so the arrays are
                    // always big enough.
                    int request = 0;
                    int sort = 0;
                    int m = 1;
                    int[] ptrA = new int[] { 1, nA + 1 };
                    int[] ptrB = new int[] { 1, nB + 1 };
                    int[] rowIndex = new int[m + 1];
                    int nzmax = nA + nB;
                    int info = 0;
                    double[] jacobiC = new double[nzmax];
                    idsC = new int[nzmax];

                    _mkl.mkl_dcsradd(ref trans, ref request, ref sort, ref m, ref nA, jacobiA, idsA, ptrA,
                        ref beta, jacobiB, idsB, ptrB, jacobiC, idsC, rowIndex, ref nzmax, ref info);
                    // Only the first nC entries of jacobiC and idsC are meaningful. The arrays
                    // keep the nA + nB capacity, so callers must use nC rather than Length.
                    nC = rowIndex[1] - 1;
                    // Scaling by 1 is skipped because it would leave the values unchanged.
                    if (diffA != 1.0)
                        _mkl.cblas_dscal(nC, diffA, jacobiC, 1);
                    return jacobiC;
                }
                else
                    return ChainRule(jacobiA, idsA, nA, diffA, out idsC, out nC);
            }
            else if (diffA == 0 || nA == 0)
                return ChainRule(jacobiB, idsB, nB, diffB, out idsC, out nC);
            else
                return ChainRule(jacobiA, idsA, nA, diffA, out idsC, out nC);
        }

        /// <summary>
        /// Scales a sparse matrix stored in coordiante format by a scalar
        /// </summary>
        public static double[] ChainRule(double[] jacobi, int[] ids, int n, double diff, out int[] idsRes, out int nRes)
        {
            // With a factor of exactly 1, the input arrays are returned as-is rather than copied,
            // so the caller shares them with the result.
            if (diff == 1)
            {
                idsRes = ids;
                nRes = n;
                return jacobi;
            }
            if (diff != 0 && n > 0)
            {
                idsRes = ids;
                nRes = n;
                return CopyAndScale(diff, jacobi, n);
            }
            else
            {
                // A zero factor or an empty vector yields an empty sparse vector with nRes = 0.
                idsRes = new int[0];
                nRes = 0;
                return new double[0];
            }
        }

        /// <summary>
        /// Computes the chain rule for edf 
        /// </summary>
        public static ComplexDouble[] ChainRule(ComplexDouble[] jacobiA, int[] idsA, int nA, ComplexDouble diffA, ComplexDouble[] jacobiB, int[] idsB, int nB, ComplexDouble diffB, out int[] idsC, out int nC)
        {
            if ((diffA.real != 0 || diffA.imag != 0) && nA > 0)
            {
                if ((diffB.real != 0 || diffB.imag != 0) && nB > 0)
                {
                    // The combined vector is diffA*(jacobiA + (diffB/diffA)*jacobiB). diffA is
                    // nonzero here, so the complex division is defined.
                    ComplexDouble beta = diffB / diffA;
                    byte trans = (byte)'N';
                    int request = 0;
                    int sort = 0;
                    int m = 1;
                    int[] ptrA = new int[] { 1, nA + 1 };
                    int[] ptrB = new int[] { 1, nB + 1 };
                    int[] rowIndex = new int[m + 1];
                    int nzmax = nA + nB;
                    int info = 0;
                    ComplexDouble[] jacobiC = new ComplexDouble[nzmax];
                    idsC = new int[nzmax];

                    _mkl.mkl_zcsradd(ref trans, ref request, ref sort, ref m, ref nA, jacobiA, idsA, ptrA,
                        ref beta, jacobiB, idsB, ptrB, jacobiC, idsC, rowIndex, ref nzmax, ref info);
                    // nC counts the merged nonzeros. The output arrays are sized nA + nB, so only
                    // their first nC entries are valid.
                    nC = rowIndex[1] - 1;
                    if (diffA.real != 1.0 || diffA.imag != 0)
                        _mkl.cblas_zscal(nC, ref diffA, jacobiC, 1);
                    return jacobiC;
                }
                else
                    return ChainRule(jacobiA, idsA, nA, diffA, out idsC, out nC);
            }
            else if ((diffA.real == 0 && diffA.imag == 0) || nA == 0)
                return ChainRule(jacobiB, idsB, nB, diffB, out idsC, out nC);
            else
                return ChainRule(jacobiA, idsA, nA, diffA, out idsC, out nC);
        }

        /// <summary>
        /// Scales a sparse a vector by a complex scalar
        /// </summary>
        public static ComplexDouble[] ChainRule(ComplexDouble[] jacobi, int[] ids, int n, ComplexDouble diff, out int[] idsRes, out int nRes)
        {
            // With a factor of exactly 1 + 0i, the same arrays are returned, not copies.
            if (diff.real == 1.0 && diff.imag == 0)
            {
                idsRes = ids;
                nRes = n;
                return jacobi;
            }
            if ((diff.real != 0 || diff.imag != 0) && n > 0)
            {
                idsRes = ids;
                nRes = n;
                return CopyAndScale(diff, jacobi, n);
            }
            else
            {
                // A zero factor or an empty vector gives an empty result.
                idsRes = new int[0];
                nRes = 0;
                return new ComplexDouble[0];
            }
        }

        /// <summary>
        /// Initialises a new random number generator
        /// </summary>
        public static IntPtr InitRng(uint seed)
        {
            IntPtr stream = new IntPtr();
            int brng = InitBrng();
            // The caller owns the returned stream and must release it with DeleteRng.
            _mkl.vslNewStream(ref stream, brng, seed);
            return stream;
        }

        /// <summary>
        /// Initialises a new random number generator
        /// </summary>
        public static IntPtr InitRng(uint[] paramters)
        {
            IntPtr stream = new IntPtr();
            int brng = InitBrng();
            _mkl.vslNewStreamEx(ref stream, brng, paramters.Length, paramters);
            return stream;
        }

        /// <summary>
        /// Sets the Basic random number generator method
        /// </summary>
        private static int InitBrng()
        {
            const int BRNG_SHIFT = 20;
            const int BRNG_INC = 1 << BRNG_SHIFT;
            // MT19937 is selected in the VSL encoding, where each basic generator id is a multiple
            // of 1 << 20.
            const int BRNG_MT19937 = 8 * BRNG_INC;

            return BRNG_MT19937;
        }

        /// <summary>
        /// Generates an array of Gaussian distributed random numbers
        /// </summary>
        public static double[] RngGaussian(IntPtr p, int n, double mean, double sigma)
        {
            const int RNG_METHOD_GAUSSIAN_BOXMULLER2 = 1;

            double[] rnd = new double[n];
            _mkl.vdRngGaussian(RNG_METHOD_GAUSSIAN_BOXMULLER2, p, n, rnd, mean, sigma);

            return rnd;
        }

        /// <summary>
        /// Generates an array of uniform distributed random numbers
        /// </summary>
        public static double[] RngUniform(IntPtr p, int n, double a, double b)
        {
            const int RNG_METHOD_UNIFORM_STD = 0;
            // The accuracy flag requests results guaranteed to lie within [a, b), at some cost in
            // speed.
            const int RNG_METHOD_ACCURACY_FLAG = 1 << 30;

            int method = RNG_METHOD_UNIFORM_STD | RNG_METHOD_ACCURACY_FLAG;
            double[] rnd = new double[n];
            _mkl.vdRngUniform(method, p, n, rnd, a, b);

            return rnd;
        }

        /// <summary>
        /// Deletes a random number stream
        /// </summary>
        public static void DeleteRng(IntPtr p)
        {
            _mkl.vslDeleteStream(ref p);
        }

        #region Vector Math functions

        /// <summary>
        /// Negates every element in an array
        /// </summary>
        public static double[] Negative(double[] a)
        {
            // Negation is computed as 0 - a. A null input gives an empty array.
            return Subtract(new double[a == null ? 0 : a.Length], a);
        }

        /// <summary>
        /// Adds two arrays, returns a new array with the result. If arrays are not the same length, the result is the length of the smallest array
        /// </summary>
        public static double[] Add(double[] a, double[] b)
        {
            return BinaryVectorOperation(a, b, _mkl.vdAdd);
        }

        /// <summary>
        /// Subtracts two arrays, returns a new array with the result. If arrays are not the same length, the result is the length of the smallest array 
        /// </summary>
        public static double[] Subtract(double[] a, double[] b)
        {
            return BinaryVectorOperation(a, b, _mkl.vdSub);
        }

        /// <summary>
        /// Multiplies two arrays, returns a new array with the result. If arrays are not the same length, the result is the length of the smallest array
        /// </summary>
        public static double[] Multiply(double[] a, double[] b)
        {
            return BinaryVectorOperation(a, b, _mkl.vdMul);
        }

        /// <summary>
        /// Divides two arrays, returns a new array with the result. If arrays are not the same length, the result is the length of the smallest array
        /// </summary>
        public static double[] Divide(double[] a, double[] b)
        {
            return BinaryVectorOperation(a, b, _mkl.vdDiv);
        }

        /// <summary>
        /// Returns a new array with the ABSOLUTE VALUE of every element
        /// </summary>
        public static double[] Abs(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdAbs);
        }

        /// <summary>
        /// Returns a new array with the SQUARE ROOT of every element
        /// </summary>
        public static double[] Sqrt(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdSqrt);
        }

        /// <summary>
        /// Raises every element in a to the power of the element at the corresponding index in b and returns the result in a new array. If vectors are not the same length, the result is the length of the smallest vector. 
        /// </summary>
        public static double[] Pow(double[] a, double[] b)
        {
            return BinaryVectorOperation(a, b, _mkl.vdPow);
        }

        /// <summary>
        /// Raises every element in a to an exponent and returns the result in a new array. 
        /// </summary>
        public static double[] Pow(double[] a, double b)
        {
            // A null a gives n = 0 and an empty result.
            int n = a == null ? 0 : a.Length;
            double[] c = new double[n];
            _mkl.vdPowx(n, a, b, c);
            return c;
        }

        /// <summary>
        /// Returns a new array with the EXP of every element
        /// </summary>
        public static double[] Exp(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdExp);
        }

        /// <summary>
        /// Returns a new array with the NATURAL LOG of every element
        /// </summary>
        public static double[] Log(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdLn);
        }

        /// <summary>
        /// Returns a new array with the BASE 10 LOG of every element
        /// </summary>
        public static double[] Log10(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdLog10);
        }

        /// <summary>
        /// Returns a new array with the SIN of every element
        /// </summary>
        public static double[] Sin(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdSin);
        }

        /// <summary>
        /// Returns a new array with the COS of every element
        /// </summary>
        public static double[] Cos(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdCos);
        }

        /// <summary>
        /// Returns a new array with the TAN of every element
        /// </summary>
        public static double[] Tan(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdTan);
        }

        /// <summary>
        /// Returns a new array with the SIN INVERSE of every element
        /// </summary>
        public static double[] Asin(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdAsin);
        }

        /// <summary>
        /// Returns a new array with the COS INVERSE of every element
        /// </summary>
        public static double[] Acos(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdAcos);
        }

        /// <summary>
        /// Returns a new array with the TAN INVERSE of every element
        /// </summary>
        public static double[] Atan(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdAtan);
        }

        /// <summary>
        /// Returns a new array with the TAN INVERSE of the ratio of every element in a and the corresponding element in b (atan(a/b))
        /// </summary>
        public static double[] Atan2(double[] a, double[] b)
        {
            return BinaryVectorOperation(a, b, _mkl.vdAtan2);
        }

        /// <summary>
        /// Returns a new array with the HYPERBOLIC SIN of every element
        /// </summary>
        public static double[] Sinh(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdSinh);
        }

        /// <summary>
        /// Returns a new array with the HYPERBOLIC COS of every element
        /// </summary>
        public static double[] Cosh(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdCosh);
        }

        /// <summary>
        /// Returns a new array with the HYPERBOLIC TAN of every element
        /// </summary>
        public static double[] Tanh(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdTanh);
        }

        /// <summary>
        /// Returns a new array with the INVERSE HYPERBOLIC SIN of every element
        /// </summary>
        public static double[] Asinh(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdAsinh);
        }

        /// <summary>
        /// Returns a new array with the INVERSE HYPERBOLIC COS of every element
        /// </summary>
        public static double[] Acosh(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdAcosh);
        }

        /// <summary>
        /// Returns a new array with the INVERSE HYPERBOLIC TAN of every element
        /// </summary>
        public static double[] Atanh(double[] a)
        {
            return UnaryVectorOperation(a, _mkl.vdAtanh);
        }

        private static double[] UnaryVectorOperation(double[] a, DblUnaryVectorOperation op)
        {
            int n = a == null ? 0 : a.Length;
            double[] c = new double[n];
            if (n > 0)
                op(n, a, c);
            return c;
        }

        private static double[] BinaryVectorOperation(double[] a, double[] b, DblBinaryVectorOperation op)
        {
            int na = a == null ? 0 : a.Length;
            int nb = b == null ? 0 : b.Length;
            // Null inputs count as length 0. The result is truncated to the shorter input, and an
            // empty result never calls MKL.
            int n = Math.Min(na, nb);
            double[] c = new double[n];
            if (n > 0)
                op(n, a, b, c);
            return c;
        }
        #endregion

        #region mkl_mem_stat
        public static long MemoryStatus()
        {
            // mkl_mem_stat fills the buffer count through ref, and the static field holds only the
            // latest value.
            long status = _mkl.mkl_mem_stat(ref N_AllocatedBuffers);
            Console.WriteLine("Intel MKL Allocated Bytes: " + status + ", N Allocated Buffers: " + N_AllocatedBuffers);
            return status;
        }
        #endregion

        #region Stack Size
        public static uint GetStackSize()
        {
            try
            {
                // The call returns 0 on any failure, for example when the kernel export is
                // unavailable.
                _kernel.GetCurrentThreadStackLimits(out uint low, out uint high);
                // low and high bound the current thread's stack, so their difference is its size
                // in bytes.
                return high - low;
            }
            catch
            {
                return 0;
            }
        }
        #endregion
    }
}
