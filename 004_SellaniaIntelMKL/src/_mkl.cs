/*
 * Declares the native entry points of a library loaded under the name custom_mkl, grouped by the
 * MKL headers they mirror: BLAS and LAPACKE dense linear algebra, reverse-communication
 * trust-region solvers, DFTI transforms, sparse BLAS, VSL random streams, VML elementwise math and
 * service calls. Managed arrays or IntPtr buffers stand in for C pointers, and several routines
 * have overloads that differ only in whether a matrix is a managed array or an unmanaged pointer.
 * A static constructor runs before any member is used. On platforms other than Unix and MacOSX it
 * prepends the value of _mkl_helper.DLLPath to PATH, and on every platform it then disables the
 * library's fast memory manager. Small wrappers at the end adapt mkl_malloc to plain integer
 * sizes.
 */
using System;
using System.Runtime.InteropServices;

namespace Sellania.IntelMKL
{
    using MKL_INT32 = System.Int32;
    using MKL_INT64 = System.Int64;

    /// <summary>
    /// Holds only static members, so the static constructor runs before the first extern call and
    /// every import resolves after the PATH change made there.
    /// </summary>
    internal static class _mkl
    {
        /// <summary>
        /// Every import in the class loads this one library name, and the runtime adds the
        /// platform's file prefix and extension when probing for it.
        /// </summary>
        internal const string DLLName = "custom_mkl";

        #region cblas.h
        /// <summary>
        /// Scales x in place by a over n elements at stride incx. With n = 3 and incx = 2 it
        /// rewrites x[0], x[2] and x[4], so the array needs at least 1 + (n - 1) * incx = 5
        /// entries.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void cblas_dscal(
            [In] MKL_INT32 n,
            [In] double a,
            [In, Out] double[] x,
            [In] MKL_INT32 incx);
        /// <summary>
        /// Complex counterpart of cblas_dscal. The scalar goes by reference because the C interface
        /// takes complex scalars through a pointer rather than by value.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void cblas_zscal(
            [In] MKL_INT32 n,
            [In] ref ComplexDouble a,
            [In, Out] ComplexDouble[] x,
            [In] MKL_INT32 incx);

        /// <summary>
        /// Computes C = alpha * op(A) * op(B) + beta * C, where TransA and TransB choose op and the
        /// result is M by N with inner size K. A managed double[,] is stored row by row, so with
        /// the row-major Order value the leading dimension is the column count: a 3 by 4 array
        /// needs lda = 4.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dgemm(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 TransB,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] MKL_INT32 K,
            [In] double alpha,
            [In] double[,] A,
            [In] MKL_INT32 lda,
            [In] double[,] B,
            [In] MKL_INT32 ldb,
            [In] double beta,
            [In, Out] double[,] C,
            [In] MKL_INT32 ldc);
        /// <summary>
        /// Same product with A given as an unmanaged pointer, for matrices held outside the managed
        /// heap such as memory from mkl_malloc. The caller keeps that memory valid for the whole
        /// call.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dgemm(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 TransB,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] MKL_INT32 K,
            [In] double alpha,
            [In] IntPtr A,
            [In] MKL_INT32 lda,
            [In] double[,] B,
            [In] MKL_INT32 ldb,
            [In] double beta,
            [In, Out] double[,] C,
            [In] MKL_INT32 ldc);
        /// <summary>
        /// Variant where only B is a pointer. Overload resolution picks among the three dgemm forms
        /// by which argument is an IntPtr, and in all three forms C stays a managed array.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dgemm(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 TransB,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] MKL_INT32 K,
            [In] double alpha,
            [In] double[,] A,
            [In] MKL_INT32 lda,
            [In] IntPtr B,
            [In] MKL_INT32 ldb,
            [In] double beta,
            [In, Out] double[,] C,
            [In] MKL_INT32 ldc);

        /// <summary>
        /// Complex matrix product with the same shape and leading-dimension rules as cblas_dgemm.
        /// Alpha and beta pass by reference because the C interface takes complex scalars as
        /// pointers.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_zgemm(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 TransB,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] MKL_INT32 K,
            [In] ref ComplexDouble alpha,
            [In] ComplexDouble[,] A,
            [In] MKL_INT32 lda,
            [In] ComplexDouble[,] B,
            [In] MKL_INT32 ldb,
            [In] ref ComplexDouble beta,
            [In, Out] ComplexDouble[,] C,
            [In] MKL_INT32 ldc);
        /// <summary>
        /// Same arguments and result contract as cblas_zgemm, but computed with three real matrix
        /// products in place of four. Results can therefore differ from cblas_zgemm in the last
        /// bits.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_zgemm3m(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 TransB,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] MKL_INT32 K,
            [In] ref ComplexDouble alpha,
            [In] ComplexDouble[,] A,
            [In] MKL_INT32 lda,
            [In] ComplexDouble[,] B,
            [In] MKL_INT32 ldb,
            [In] ref ComplexDouble beta,
            [In, Out] ComplexDouble[,] C,
            [In] MKL_INT32 ldc);
        /// <summary>
        /// Computes Y = alpha * op(A) * X + beta * Y for an M by N matrix A. Without transpose, X
        /// holds N entries and Y holds M. With TransA selecting the transpose, the counts swap.
        /// Entries are read at strides incX and incY.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dgemv(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] double alpha,
            [In] double[,] A,
            [In] MKL_INT32 lda,
            [In] double[] X,
            [In] MKL_INT32 incX,
            [In] double beta,
            [In, Out] double[] Y,
            [In] MKL_INT32 incY);
        /// <summary>
        /// Matrix-vector product with A read from an unmanaged pointer, while X and Y remain
        /// managed arrays.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dgemv(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] double alpha,
            [In] IntPtr A,
            [In] MKL_INT32 lda,
            [In] double[] X,
            [In] MKL_INT32 incX,
            [In] double beta,
            [In, Out] double[] Y,
            [In] MKL_INT32 incY);
        /// <summary>
        /// Complex matrix-vector product. The scalars go by reference, as in the other complex BLAS
        /// imports.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_zgemv(
            [In] MKL_INT32 Order,
            [In] MKL_INT32 TransA,
            [In] MKL_INT32 M,
            [In] MKL_INT32 N,
            [In] ref ComplexDouble alpha,
            [In] ComplexDouble[,] A,
            [In] MKL_INT32 lda,
            [In] ComplexDouble[] X,
            [In] MKL_INT32 incX,
            [In] ref ComplexDouble beta,
            [In, Out] ComplexDouble[] Y,
            [In] MKL_INT32 incY);
        /// <summary>
        /// Solves op(A) * x = b for an n by n triangular A and overwrites x, which holds b on
        /// entry. Uplo picks the triangle that is read, and diag says whether the diagonal is taken
        /// as all ones. No singularity test is made, so a zero on the diagonal gives infinities or
        /// NaNs instead of an error code.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dtrsv(
            [In] MKL_INT32 Layout,
            [In] MKL_INT32 uplo,
            [In] MKL_INT32 trans,
            [In] MKL_INT32 diag,
            [In] MKL_INT32 n,
            [In] double[,] a,
            [In] MKL_INT32 lda,
            [In, Out] double[] x,
            [In] MKL_INT32 incx);
        /// <summary>
        /// Triangular solve with A supplied as an unmanaged pointer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dtrsv(
            [In] MKL_INT32 Layout,
            [In] MKL_INT32 uplo,
            [In] MKL_INT32 trans,
            [In] MKL_INT32 diag,
            [In] MKL_INT32 n,
            [In] IntPtr a,
            [In] MKL_INT32 lda,
            [In, Out] double[] x,
            [In] MKL_INT32 incx);
        /// <summary>
        /// Solves op(A) * X = alpha * B or X * op(A) = alpha * B, as side chooses, and overwrites
        /// the m by n array b with X. A is m by m when it is on the left and n by n when it is on
        /// the right.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dtrsm(
            [In] MKL_INT32 Layout,
            [In] MKL_INT32 side,
            [In] MKL_INT32 uplo,
            [In] MKL_INT32 transa,
            [In] MKL_INT32 diag,
            [In] MKL_INT32 m,
            [In] MKL_INT32 n,
            [In] double alpha,
            [In] double[,] a,
            [In] MKL_INT32 lda,
            [In, Out] double[,] b,
            [In] MKL_INT32 ldb);
        /// <summary>
        /// Triangular multi-right-hand-side solve with A as an unmanaged pointer and b as a managed
        /// array.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void
        cblas_dtrsm(
            [In] MKL_INT32 Layout,
            [In] MKL_INT32 side,
            [In] MKL_INT32 uplo,
            [In] MKL_INT32 transa,
            [In] MKL_INT32 diag,
            [In] MKL_INT32 m,
            [In] MKL_INT32 n,
            [In] double alpha,
            [In] IntPtr a,
            [In] MKL_INT32 lda,
            [In, Out] double[,] b,
            [In] MKL_INT32 ldb);
        #endregion

        #region lapacke.h
        /// <summary>
        /// LU-factorizes the m by n matrix in place with partial pivoting. L goes below the
        /// diagonal without its unit diagonal, and U goes on and above it. Ipiv needs min(m, n)
        /// entries and receives 1-based row swaps. A return of 0 is success, -i flags the i-th
        /// argument, and a positive i means U(i,i) is exactly zero, so the factors cannot be used
        /// to solve or invert.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dgetrf(
            MKL_INT32 matrix_order,
            MKL_INT32 m,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            [In, Out] MKL_INT32[] ipiv);
        /// <summary>
        /// Complex LU factorization with the same pivot array and return-code rules as
        /// LAPACKE_dgetrf.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zgetrf(
            MKL_INT32 matrix_order,
            MKL_INT32 m,
            MKL_INT32 n,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In, Out] MKL_INT32[] ipiv);
        /// <summary>
        /// Turns the output of LAPACKE_dgetrf into the inverse, so it must receive the same a and
        /// ipiv that call produced. A positive return means the factor is singular and no inverse
        /// was formed.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dgetri(
            MKL_INT32 matrix_order,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            [In] MKL_INT32[] ipiv);
        /// <summary>
        /// Complex inverse from the factors left by LAPACKE_zgetrf.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zgetri(
            MKL_INT32 matrix_order,
            MKL_INT32 n,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In] MKL_INT32[] ipiv);
        /// <summary>
        /// Solves with the factors left by LAPACKE_dgetrf without refactoring, and trans is one of
        /// 'N', 'T' or 'C'. Under the default ANSI marshalling a C# char crosses as one byte.
        /// Because b is flat, in row-major layout its right-hand sides interleave row by row and
        /// ldb is nrhs, so a single right-hand side uses ldb = 1.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dgetrs(
            MKL_INT32 matrix_order,
            char trans,
            MKL_INT32 n,
            MKL_INT32 nrhs,
            [In] double[,] a,
            MKL_INT32 lda,
            [In] MKL_INT32[] ipiv,
            [In, Out] double[] b,
            MKL_INT32 ldb);
        /// <summary>
        /// Complex solve from LAPACKE_zgetrf factors, with b laid out as in LAPACKE_dgetrs.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zgetrs(
            MKL_INT32 matrix_order,
            char trans,
            MKL_INT32 n,
            MKL_INT32 nrhs,
            [In] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In] MKL_INT32[] ipiv,
            [In, Out] ComplexDouble[] b,
            MKL_INT32 ldb);
        /// <summary>
        /// Minimum-norm least-squares solve of A * X = B via the singular values of A, overwriting
        /// a. B needs max(m, n) rows because on exit its first n rows hold X: with m = 5, n = 3 and
        /// nrhs = 1, b is 5 by 1 and rows 0 to 2 carry the answer. S receives min(m, n) values in
        /// descending order. Values up to rcond times the largest count as zero, and rank returns
        /// how many were kept.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dgelss(
            MKL_INT32 matrix_layout,
            MKL_INT32 m,
            MKL_INT32 n,
            MKL_INT32 nrhs,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            [In, Out] double[,] b,
            MKL_INT32 ldb,
            [In, Out] double[] s,
            double rcond,
            [In, Out] ref MKL_INT32 rank);
        /// <summary>
        /// Least squares with the right-hand sides in an unmanaged buffer, which has the same
        /// max(m, n) row requirement.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dgelss(
            MKL_INT32 matrix_layout,
            MKL_INT32 m,
            MKL_INT32 n,
            MKL_INT32 nrhs,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            [In, Out] IntPtr b,
            MKL_INT32 ldb,
            [In, Out] double[] s,
            double rcond,
            [In, Out] ref MKL_INT32 rank);
        /// <summary>
        /// Complex least squares with the same shape rules. Singular values are real, so s stays a
        /// double array.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zgelss(
            MKL_INT32 matrix_layout,
            MKL_INT32 m,
            MKL_INT32 n,
            MKL_INT32 nrhs,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In, Out] ComplexDouble[,] b,
            MKL_INT32 ldb,
            [In, Out] double[] s,
            double rcond,
            [In, Out] ref MKL_INT32 rank);
        /// <summary>
        /// Complex least squares with b as an unmanaged pointer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zgelss(
            MKL_INT32 matrix_layout,
            MKL_INT32 m,
            MKL_INT32 n,
            MKL_INT32 nrhs,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In, Out] IntPtr b,
            MKL_INT32 ldb,
            [In, Out] double[] s,
            double rcond,
            [In, Out] ref MKL_INT32 rank);
        /// <summary>
        /// Singular value decomposition A = U * S * VT by divide and conquer. Jobz 'A' forms all of
        /// U and VT, 'S' the leading min(m, n) columns or rows, 'O' writes part of them over a, and
        /// 'N' forms none. S gets min(m, n) values in descending order, and a positive return means
        /// the iteration did not converge.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dgesdd(
            MKL_INT32 matrix_layout,
            char jobz,
            MKL_INT32 m,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            [In, Out] double[] s,
            [In, Out] double[,] u,
            MKL_INT32 ldu,
            [In, Out] double[,] vt,
            MKL_INT32 ldvt);
        /// <summary>
        /// Complex SVD. The singular values are real and land in a double array, while U and VT are
        /// complex.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zgesdd(
            MKL_INT32 matrix_layout,
            char jobz,
            MKL_INT32 m,
            MKL_INT32 n,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In, Out] double[] s,
            [In, Out] ComplexDouble[,] u,
            MKL_INT32 ldu,
            [In, Out] ComplexDouble[,] vt,
            MKL_INT32 ldvt);
        /// <summary>
        /// Eigenvalues of a real symmetric n by n matrix, read from the triangle named by uplo, go
        /// into w in ascending order. With jobz 'V', a is overwritten by orthonormal eigenvectors.
        /// With 'N', only values are found and a is destroyed.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dsyevd(
            MKL_INT32 matrix_layout,
            char jobz,
            char uplo,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            [In, Out] double[] w);
        /// <summary>
        /// Symmetric eigen-solve on an unmanaged buffer, which is overwritten just as the array
        /// form is.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dsyevd(
            MKL_INT32 matrix_layout,
            char jobz,
            char uplo,
            MKL_INT32 n,
            [In, Out] IntPtr a,
            MKL_INT32 lda,
            [In, Out] double[] w);
        /// <summary>
        /// Selects eigenvalues by range: 'A' for all, 'V' for those in (vl, vu], 'I' for the il-th
        /// through iu-th, 1-based. M returns how many were found, so only the first m entries of w
        /// and columns of z are valid; il = 2, iu = 4 gives m = 3. Isuppz needs 2 * max(1, m)
        /// entries, and abstol is the absolute error tolerance per eigenvalue.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dsyevr(
            MKL_INT32 matrix_layout,
            char jobz,
            char range,
            char uplo,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            double vl,
            double vu,
            MKL_INT32 il,
            MKL_INT32 iu,
            double abstol,
            [In, Out] ref MKL_INT32 m,
            [In, Out] double[] w,
            [In, Out] double[,] z,
            MKL_INT32 ldz,
            [In, Out] MKL_INT32[] isuppz);
        /// <summary>
        /// Pointer variant in which both the input matrix and the eigenvector output z are
        /// unmanaged buffers.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dsyevr(
            MKL_INT32 matrix_layout,
            char jobz,
            char range,
            char uplo,
            MKL_INT32 n,
            [In, Out] IntPtr a,
            MKL_INT32 lda,
            double vl,
            double vu,
            MKL_INT32 il,
            MKL_INT32 iu,
            double abstol,
            [In, Out] ref MKL_INT32 m,
            [In, Out] double[] w,
            [In, Out] IntPtr z,
            MKL_INT32 ldz,
            [In, Out] MKL_INT32[] isuppz);
        /// <summary>
        /// Hermitian eigenproblem with the jobz and uplo rules of LAPACKE_dsyevd. Eigenvalues of a
        /// Hermitian matrix are real, so w is a double array.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zheevd(
            MKL_INT32 matrix_layout, 
            char jobz,
            char uplo,
            MKL_INT32 n,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In, Out] double[] w);
        /// <summary>
        /// Eigenvalues and optional left and right eigenvectors of a general real n by n matrix,
        /// with real parts in w and imaginary parts in wi. A conjugate pair sits in consecutive
        /// slots, positive imaginary part first, and its eigenvector spans two columns holding the
        /// real and imaginary parts. A positive return i means only eigenvalues i + 1 onward
        /// converged.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dgeev(
            MKL_INT32 matrix_layout,
            char jobvl,
            char jobvr,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda,
            [In, Out] double[] w, 
            [In, Out] double[] wi,
            [In, Out] double[,] vl,
            MKL_INT32 ldvl,
            [In, Out] double[,] vr,
            MKL_INT32 ldvr);

        /// <summary>
        /// Complex general eigenproblem, where each eigenvalue is one complex entry of w and each
        /// eigenvector is one column of vl or vr.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zgeev(
            MKL_INT32 matrix_layout,
            char jobvl,
            char jobvr,
            MKL_INT32 n,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda,
            [In, Out] ComplexDouble[] w,
            [In, Out] ComplexDouble[,] vl,
            MKL_INT32 ldvl,
            [In, Out] ComplexDouble[,] vr,
            MKL_INT32 ldvr);
        /// <summary>
        /// Cholesky factorization of a symmetric positive definite matrix, written over the
        /// triangle named by uplo; the other triangle is left alone. A positive return i means the
        /// leading minor of order i is not positive definite and the factorization stopped there.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dpotrf(
            MKL_INT32 matrix_layout,
            char uplo,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda);
        /// <summary>
        /// Cholesky factorization on an unmanaged buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dpotrf(
            MKL_INT32 matrix_layout,
            char uplo,
            MKL_INT32 n,
            [In, Out] IntPtr a,
            MKL_INT32 lda);
        /// <summary>
        /// Complex Hermitian Cholesky with the same uplo and return rules.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zpotrf(
            MKL_INT32 matrix_layout,
            char uplo,
            MKL_INT32 n,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda);
        /// <summary>
        /// Complex Cholesky on an unmanaged buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_zpotrf(
            MKL_INT32 matrix_layout,
            char uplo,
            MKL_INT32 n,
            [In, Out] IntPtr a,
            MKL_INT32 lda);
        /// <summary>
        /// Inverts a triangular matrix in place. Diag 'U' takes the diagonal as ones without
        /// reading it. A positive return i means a(i,i) is exactly zero and no inverse is produced.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dtrtri(
            MKL_INT32 matrix_layout,
            char uplo,
            char diag,
            MKL_INT32 n,
            [In, Out] double[,] a,
            MKL_INT32 lda);
        /// <summary>
        /// Triangular inverse on an unmanaged buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_dtrtri(
            MKL_INT32 matrix_layout,
            char uplo,
            char diag,
            MKL_INT32 n,
            [In, Out] IntPtr a,
            MKL_INT32 lda);
        /// <summary>
        /// Complex triangular inverse with the same uplo, diag and return rules.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_ztrtri(
            MKL_INT32 matrix_layout,
            char uplo,
            char diag,
            MKL_INT32 n,
            [In, Out] ComplexDouble[,] a,
            MKL_INT32 lda);
        /// <summary>
        /// Complex triangular inverse on an unmanaged buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        LAPACKE_ztrtri(
            MKL_INT32 matrix_layout,
            char uplo,
            char diag,
            MKL_INT32 n,
            [In, Out] IntPtr a,
            MKL_INT32 lda);
        #endregion

        #region mkl_rci.h
        /// <summary>
        /// Starts a trust-region least-squares solve for n variables and m residuals and writes an
        /// opaque handle into the long slot; check, solve, get and delete then take that handle in
        /// this order. The solve call takes no x, so the solver keeps working on the buffer given
        /// here, which must stay in place. Iter1 caps iterations, iter2 caps trial-step iterations,
        /// and rs is the initial step bound.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlsp_init(
            [In, Out] ref long handle,
            [In] ref MKL_INT32 n,
            [In] ref MKL_INT32 m,
            [In] IntPtr x,
            [In] IntPtr eps,
            [In] ref MKL_INT32 iter1,
            [In] ref MKL_INT32 iter2,
            [In] ref double rs);
        /// <summary>
        /// Validates the handle and the Jacobian, residual and tolerance buffers, writing
        /// per-argument status codes into info to be read before the solve loop begins.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlsp_check(
            [In] ref long handle,
            [In] ref MKL_INT32 n,
            [In] ref MKL_INT32 m,
            [In] IntPtr fjac,
            [In] IntPtr fvec,
            [In] IntPtr eps,
            [In, Out] MKL_INT32[] info);

        /// <summary>
        /// One step of a reverse-communication loop. Each return sets RCI_Request to say whether to
        /// stop or to refresh fvec or fjac at the current point, and solve is then called again
        /// with the same handle. Both buffers are read on every call, so they must outlive the
        /// loop.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlsp_solve(
            [In] ref long handle,
            [In, Out] IntPtr fvec,
            [In] IntPtr fjac,
            [In, Out] ref MKL_INT32 RCI_Request);

        /// <summary>
        /// After the loop, reports the iterations taken, the stopping criterion that fired, and the
        /// residual norms at the start and end in r1 and r2.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlsp_get(
            [In] ref long handle,
            [In, Out] ref MKL_INT32 iter,
            [In, Out] ref MKL_INT32 st_cr,
            [In, Out] ref double r1,
            [In, Out] ref double r2);

        /// <summary>
        /// Releases the solver state behind the handle, which is not to be passed to the other
        /// calls afterwards.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlsp_delete(
            [In] ref long handle);

        /// <summary>
        /// Bounded form of dtrnlsp_init. Lw and up give lower and upper limits for each of the n
        /// variables, and the iterates are kept within them. The same init, check, solve, get and
        /// delete order applies.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlspbc_init(
            [In, Out] ref long handle,
            [In] ref MKL_INT32 n,
            ref MKL_INT32 m,
            [In] IntPtr x,
            [In] IntPtr lw,
            [In] IntPtr up,
            [In] IntPtr eps,
            [In] ref MKL_INT32 iter1,
            [In] ref MKL_INT32 iter2,
            [In] ref double rs);
        /// <summary>
        /// Bounded check, which also validates the bound arrays before solving.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlspbc_check(
            [In] ref long handle,
            [In] ref MKL_INT32 n,
            [In] ref MKL_INT32 m,
            [In] IntPtr fjac,
            [In] IntPtr fvec,
            [In] IntPtr lw,
            [In] IntPtr up,
            [In] IntPtr eps,
            [In, Out] MKL_INT32[] info);

        /// <summary>
        /// Bounded reverse-communication step with the same RCI_Request protocol as dtrnlsp_solve.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlspbc_solve(
            [In] ref long handle,
            [In, Out] IntPtr fvec,
            [In] IntPtr fjac,
            [In, Out] ref MKL_INT32 RCI_Request);

        /// <summary>
        /// Iteration count, stop reason and start and end residual norms for the bounded solver.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlspbc_get(
            [In] ref long handle,
            [In, Out] ref MKL_INT32 iter,
            [In, Out] ref MKL_INT32 st_cr,
            [In, Out] ref double r1,
            [In, Out] ref double r2);

        /// <summary>
        /// Releases the bounded solver's handle.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        dtrnlspbc_delete(
            [In] ref long handle);
        /// <summary>
        /// Approximates the m by n Jacobian at x by central differences, evaluating fcn at
        /// perturbed points during the call, and eps sets the relative step. This form writes into
        /// an unmanaged fjac buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        djacobi(
        [In] _mkl_ObjectiveFunctionDelegate fcn,
        [In] ref MKL_INT32 n,
        [In] ref MKL_INT32 m,
        [In, Out] IntPtr fjac,
        [In] IntPtr x,
        [In] ref double eps);
        /// <summary>
        /// Same Jacobian approximation with x and fjac as managed arrays.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        djacobi(
        [In] _mkl_ObjectiveFunctionDelegate fcn,
        [In] ref MKL_INT32 n,
        [In] ref MKL_INT32 m,
        [In, Out] double[,] fjac,
        [In] double[] x,
        [In] ref double eps);
        #endregion

        #region mkl_dfti.h
        /// <summary>
        /// Creates a transform descriptor from precision, forward domain, dimension count and
        /// length, writing its address into desc. Length is a single integer, the form a
        /// one-dimensional transform takes. The descriptor cannot compute until
        /// DftiCommitDescriptor runs and is released with DftiFreeDescriptor.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiCreateDescriptor(
            ref IntPtr desc,
            MKL_INT32 precision,
            MKL_INT32 domain,
            MKL_INT32 dimention,
            MKL_INT32 length);
        /// <summary>
        /// Fixes the configuration made through DftiSetValue. Any later setting change needs
        /// another commit before the next compute.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiCommitDescriptor(
            IntPtr desc);
        /// <summary>
        /// Releases the descriptor created by DftiCreateDescriptor.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiFreeDescriptor(
            ref IntPtr desc);
        /// <summary>
        /// Sets an integer-valued configuration parameter. The overload is chosen by the C# type of
        /// config_val, which must match the type the parameter expects.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiSetValue(
            IntPtr desc,
            MKL_INT32 config_param,
            MKL_INT32 config_val);
        /// <summary>
        /// Double-valued settings, such as forward or backward scale factors, go through this
        /// overload.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiSetValue(
            IntPtr desc,
            MKL_INT32 config_param,
            double config_val);
        /// <summary>
        /// Reads a double-valued setting back into config_val.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiGetValue(
            IntPtr desc,
            MKL_INT32 config_param,
            ref double config_val);
        /// <summary>
        /// Forward transform from x_in into x_out. Separate input and output arrays match a
        /// descriptor set for out-of-place results.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiComputeForward(
            IntPtr desc,
            [In] double[] x_in,
            [In, Out] double[] x_out);
        /// <summary>
        /// Complex-to-complex forward transform.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiComputeForward(
            IntPtr desc,
            [In] ComplexDouble[] x_in,
            [In, Out] ComplexDouble[] x_out);
        /// <summary>
        /// Backward transform. Unless a backward scale is set, no division by the length happens,
        /// so forward then backward on length 8 returns the input multiplied by 8.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiComputeBackward(
            IntPtr desc,
            [In] double[] x_in,
            [In, Out] double[] x_out);
        /// <summary>
        /// Complex backward transform, unscaled by default like the real form.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32
        DftiComputeBackward(
            IntPtr desc,
            [In] ComplexDouble[] x_in,
            [In, Out] ComplexDouble[] x_out);
        #endregion

        #region mkl_spblas.h
        /// <summary>
        /// Computes y = alpha * op(A) * x + beta * y for an m by k matrix in four-array CSR form:
        /// nonzeros in val, their columns in indx, and each row's start and end in pntrb and pntre.
        /// [[1, 0, 2], [0, 3, 0]] zero-based gives val = {1, 2, 3}, indx = {0, 2, 1}, pntrb = {0,
        /// 2}, pntre = {2, 3}. Matdescra's characters give the matrix type and index base.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsrmv(
            ref char transa, ref MKL_INT32 m, ref MKL_INT32 k, ref double alpha, [In] char[] matdescra,
            [In] double[] val, [In] MKL_INT32[] indx, [In] MKL_INT32[] pntrb, [In] MKL_INT32[] pntre,
            [In] double[] x, ref double beta, [In, Out] double[] y);

        /// <summary>
        /// Sparse times dense, C = alpha * op(A) * B + beta * C, with A in the same four-array CSR
        /// form and B and C dense n-column arrays with leading dimensions ldb and ldc.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsrmm(
            ref char transa, ref MKL_INT32 m, ref MKL_INT32 n, ref MKL_INT32 k, ref double alpha, [In] char[] matdescra,
            [In] double[] val, [In] MKL_INT32[] indx, [In] MKL_INT32[] pntrb, [In] MKL_INT32[] pntre,
            [In] double[,] b, ref MKL_INT32 ldb, ref double beta, [In, Out] double[,] c, ref MKL_INT32 ldc);

        /// <summary>
        /// Sparse product C = op(A) * B in three-array, 1-based CSR, where the row pointers have
        /// rows + 1 entries. Job 0 fills c, jc and ic within nnzmax entries. Job 1 fills only ic,
        /// so c and jc can be sized from ic[m] - 1, and job 2 then fills c and jc. A positive ierr
        /// names the row where nnzmax ran out.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsrmultcsr(
            ref char transa, ref MKL_INT32 job, ref MKL_INT32 sort, ref MKL_INT32 m, ref MKL_INT32 n, ref MKL_INT32 k,
            [In] double[] a, [In] MKL_INT32[] ja, [In] MKL_INT32[] ia,
            [In] double[] b, [In] MKL_INT32[] jb, [In] MKL_INT32[] ib,
            [In, Out] double[] c, [In, Out] MKL_INT32[] jc, [In, Out] MKL_INT32[] ic, ref MKL_INT32 nnzmax,
            ref MKL_INT32 ierr);

        /// <summary>
        /// Sparse product written into a dense array with leading dimension ldc, so no sizing pass
        /// is needed.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsrmultd(
            ref char transa, ref MKL_INT32 m, ref MKL_INT32 n, ref MKL_INT32 k,
            [In] double[] a, [In] MKL_INT32[] ja, [In] MKL_INT32[] ia,
            [In] double[] b, [In] MKL_INT32[] jb, [In] MKL_INT32[] ib,
            [In, Out] double[,] c, ref MKL_INT32 ldc);

        /// <summary>
        /// Sparse product into an unmanaged dense buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsrmultd(
            ref char transa, ref MKL_INT32 m, ref MKL_INT32 n, ref MKL_INT32 k,
            [In] double[] a, [In] MKL_INT32[] ja, [In] MKL_INT32[] ia,
            [In] double[] b, [In] MKL_INT32[] jb, [In] MKL_INT32[] ib,
            [In, Out] IntPtr c, ref MKL_INT32 ldc);

        /// <summary>
        /// Converts between CSR and CSC. The job array picks the direction, the input and output
        /// index bases, and whether values or only the structure are converted, with the outcome
        /// reported in info.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsrcsc(
            [In] MKL_INT32[] job, ref MKL_INT32 n, [In] double[] Acsr, [In] MKL_INT32[] AJ0, [In] MKL_INT32[] AI0,
            [In, Out] double[] Acsc, [In, Out] MKL_INT32[] AJ1, [In, Out] MKL_INT32[] AI1, ref MKL_INT32 info);

        /// <summary>
        /// Computes C = A + beta * op(B) for CSR matrices. Request and sort follow the same sizing
        /// passes as mkl_dcsrmultcsr, and nzmax bounds c and jc when the full result is written in
        /// one pass.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsradd(
            ref char trans, ref MKL_INT32 request, ref MKL_INT32 sort, ref MKL_INT32 m, ref MKL_INT32 n,
            [In] double[] a, [In] MKL_INT32[] ja, [In] MKL_INT32[] ia, ref double beta, [In] double[] b,
            [In] MKL_INT32[] jb, [In] MKL_INT32[] ib, [In, Out] double[] c, [In, Out] MKL_INT32[] jc,
            [In, Out] MKL_INT32[] ic, ref MKL_INT32 nzmax, ref MKL_INT32 info);
        /// <summary>
        /// Same addition with trans passed as a raw byte, so the caller supplies the character code
        /// directly.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_dcsradd(
            ref Byte trans, ref MKL_INT32 request, ref MKL_INT32 sort, ref MKL_INT32 m, ref MKL_INT32 n,
            [In] double[] a, [In] MKL_INT32[] ja, [In] MKL_INT32[] ia, ref double beta, [In] double[] b,
            [In] MKL_INT32[] jb, [In] MKL_INT32[] ib, [In, Out] double[] c, [In, Out] MKL_INT32[] jc,
            [In, Out] MKL_INT32[] ic, ref MKL_INT32 nzmax, ref MKL_INT32 info);
        /// <summary>
        /// Complex sparse addition. Beta goes by reference, as the complex scalars do elsewhere.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_zcsradd(
            ref char trans, ref MKL_INT32 request, ref MKL_INT32 sort, ref MKL_INT32 m, ref MKL_INT32 n,
            [In] ComplexDouble[] a, [In] MKL_INT32[] ja, [In] MKL_INT32[] ia, ref ComplexDouble beta, 
            [In] ComplexDouble[] b, [In] MKL_INT32[] jb, [In] MKL_INT32[] ib, [In, Out] ComplexDouble[] c, [In, Out] MKL_INT32[] jc,
            [In, Out] MKL_INT32[] ic, ref MKL_INT32 nzmax, ref MKL_INT32 info);
        /// <summary>
        /// Complex addition with trans as a raw byte.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_zcsradd(
            ref Byte trans, ref MKL_INT32 request, ref MKL_INT32 sort, ref MKL_INT32 m, ref MKL_INT32 n,
            [In] ComplexDouble[] a, [In] MKL_INT32[] ja, [In] MKL_INT32[] ia, ref ComplexDouble beta,
            [In] ComplexDouble[] b, [In] MKL_INT32[] jb, [In] MKL_INT32[] ib, [In, Out] ComplexDouble[] c, [In, Out] MKL_INT32[] jc,
            [In, Out] MKL_INT32[] ic, ref MKL_INT32 nzmax, ref MKL_INT32 info);

        /// <summary>
        /// Wraps caller-owned CSR arrays in a new sparse handle written to A, with indexing
        /// choosing the index base. The handle refers to those buffers, so they must stay allocated
        /// and in place until mkl_sparse_destroy.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_sparse_d_create_csr(
            [In, Out] ref IntPtr A,
            MKL_INT32 indexing, MKL_INT32 rows, MKL_INT32 cols,
            [In, Out] IntPtr rows_start,
            [In, Out] IntPtr rows_end,
            [In, Out] IntPtr col_indx,
            [In, Out] IntPtr values);

        /// <summary>
        /// Releases the handle. The arrays given to mkl_sparse_d_create_csr still belong to the
        /// caller.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_sparse_destroy(
            [In, Out] IntPtr A);

        /// <summary>
        /// Reports the handle's index base, dimensions and pointers to its CSR arrays. The pointers
        /// lead into storage tied to the handle, so they are read before it is destroyed.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_sparse_d_export_csr(
            [In] IntPtr source,
            ref MKL_INT32 indexing, ref MKL_INT32 rows, ref MKL_INT32 cols,
            [In, Out] ref IntPtr rows_start,
            [In, Out] ref IntPtr rows_end,
            [In, Out] ref IntPtr col_indx,
            [In, Out] ref IntPtr values);

        /// <summary>
        /// Sorts the column indices within each row of the matrix held by the handle.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_sparse_order(
            [In, Out] IntPtr A);

        /// <summary>
        /// Forms the sparse product of op(A) with its transpose in a new handle written to C, which
        /// needs its own mkl_sparse_destroy.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_sparse_syrk(int operation,
            [In] IntPtr A,
            [In, Out] ref IntPtr C);

        /// <summary>
        /// Dense-output form: C = alpha times that product plus beta * C, written into a managed
        /// array with the given layout and leading dimension.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_sparse_d_syrkd(int operation,
            [In] IntPtr A,
            double alpha, double beta,
            [In, Out] double[,] C,
            int layout, int ldc);

        /// <summary>
        /// Dense-output product into an unmanaged buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_sparse_d_syrkd(int operation,
            [In] IntPtr A,
            double alpha, double beta,
            [In, Out] IntPtr C,
            int layout, int ldc);

        #endregion

        #region mkl_vslALL.h
        /// <summary>
        /// Creates a random stream of generator type brng seeded with seed and writes its handle
        /// into stream. The same brng and seed reproduce the same sequence.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 vslNewStream(
            [In, Out] ref IntPtr stream,
            MKL_INT32 brng,
            UInt32 seed);
        /// <summary>
        /// Like vslNewStream, but initializes the generator from the n 32-bit words in p.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 vslNewStreamEx(
            [In, Out] ref IntPtr stream,
            MKL_INT32 brng,
            MKL_INT32 n,
            [In] UInt32[] p);
        /// <summary>
        /// Releases the stream. Its handle is passed by reference, the same way it was created.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 vslDeleteStream(
            [In, Out] ref IntPtr stream);
        /// <summary>
        /// Fills r[0..n-1] with uniform draws from [a, b) and advances the stream. Method picks the
        /// algorithm, and a nonzero return reports an error.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 vdRngUniform(
            MKL_INT32 method, 
            [In, Out] IntPtr stream, 
            MKL_INT32 n, 
            [In, Out] double[] r, 
            double a, 
            double b);
        /// <summary>
        /// Fills r with n normal draws of mean a and standard deviation sigma from the same stream
        /// state.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 vdRngGaussian(
            MKL_INT32 method, 
            [In, Out] IntPtr stream, 
            MKL_INT32 n, 
            [In, Out] double[] r, 
            double a, 
            double sigma);
        #endregion
        #region mkl_vml_functions.h
        /// <summary>
        /// The VML imports below work elementwise on the first n entries, here y[i] = a[i] + b[i].
        /// Each array needs at least n elements, so n = 3, a = {1, 2, 3}, b = {4, 5, 6} gives y =
        /// {5, 7, 9}.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAdd(
            Int32 n,
            [In] double[] a,
            [In] double[] b,
            [In, Out] double[] y
            );
        /// <summary>
        /// y[i] = a[i] - b[i].
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdSub(
            Int32 n,
            [In] double[] a,
            [In] double[] b,
            [In, Out] double[] y
            );
        /// <summary>
        /// y[i] = a[i] * b[i].
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdMul(
            Int32 n,
            [In] double[] a,
            [In] double[] b,
            [In, Out] double[] y
            );
        /// <summary>
        /// y[i] = a[i] / b[i]. A zero divisor follows floating-point rules and gives an infinity or
        /// NaN, not a managed exception.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdDiv(
            Int32 n,
            [In] double[] a,
            [In] double[] b,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAbs(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        /// <summary>
        /// Square roots of negative entries come out as NaN.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdSqrt(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        /// <summary>
        /// y[i] = a[i] raised to b[i], with one exponent per element.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdPow(
            Int32 n,
            [In] double[] a,
            [In] double[] b,
            [In, Out] double[] y
            );
        /// <summary>
        /// One shared exponent for all elements: a = {4, 9} with b = 0.5 gives y = {2, 3}.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdPowx(
            Int32 n,
            [In] double[] a,
            double b,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdExp(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        /// <summary>
        /// Natural logarithm, where zero gives negative infinity and negative inputs give NaN.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdLn(Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdLog10(Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        /// <summary>
        /// The trigonometric functions take and return radians.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdSin(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdCos(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdTan(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAsin(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAcos(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAtan(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        /// <summary>
        /// y[i] = atan2(a[i], b[i]), the angle of the point (b[i], a[i]) in the range -pi to pi.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAtan2(
            Int32 n,
            [In] double[] a,
            [In] double[] b,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdSinh(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdCosh(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdTanh(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAsinh(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        /// <summary>
        /// Inputs below 1 are outside the domain and give NaN.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAcosh(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        /// <summary>
        /// Defined on the open interval (-1, 1), and the endpoints give infinities.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 vdAtanh(
            Int32 n,
            [In] double[] a,
            [In, Out] double[] y
            );
        #endregion

        #region mkl.h
        /// <summary>
        /// Turns off the library's internal memory buffering so freed memory is not kept for reuse.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT32 mkl_disable_fast_mm();
        /// <summary>
        /// Returns the bytes the library currently has allocated and writes the buffer count into
        /// AllocatedBuffers.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MKL_INT64 mkl_mem_stat(ref MKL_INT32 AllocatedBuffers);
        /// <summary>
        /// Aligned allocator that takes its arguments by reference. The wrappers below accept plain
        /// integer sizes, and the memory is returned through mkl_free.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mkl_malloc(ref IntPtr alloc_size, ref MKL_INT32 alignment);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_free(ref IntPtr a_ptr);
        /// <summary>
        /// Sets how many threads the library's parallel routines may use, with the count passed by
        /// reference.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_set_num_threads(ref int nt);
        /// <summary>
        /// Allows or forbids the library to run with fewer threads than requested, using a zero or
        /// nonzero flag.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mkl_set_dynamic(ref int flag);
        /// <summary>
        /// Upper limit on the threads the library will use.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mkl_get_max_threads();
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mkl_get_dynamic();
        #endregion

        /// <summary>
        /// Runs once, before any member of _mkl is first used, so the PATH change lands ahead of
        /// the first native call that loads custom_mkl.
        /// </summary>
        static _mkl()
        {
            String path1 = _mkl_helper.DLLPath;

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                if (_libc.IsRunningOnMac())
                {
                }
            }
            else if (Environment.OSVersion.Platform != PlatformID.MacOSX)
            {
                String envpath = "PATH";
                // Reached on platforms that are neither Unix nor MacOSX. The ';' separator follows
                // Windows PATH syntax, and putting the directory first makes it searched before
                // other locations.
                Environment.SetEnvironmentVariable(envpath, path1 + ";" + Environment.GetEnvironmentVariable(envpath));
            }
            // Loads custom_mkl through the path just set and switches off buffering before any
            // other native work begins.
            mkl_disable_fast_mm();
        }

        internal static void mkl_free_buffers() { }
        internal static void mkl_thread_free_buffers() { }

        /// <summary>
        /// Widens a 32-bit size to the pointer-sized value the import takes. For example,
        /// alloc_size 4096 with alignment 64 asks for 4096 bytes on a 64-byte boundary.
        /// </summary>
        internal static IntPtr mkl_malloc(Int32 alloc_size, Int32 alignment)
        {
            IntPtr p_size = new IntPtr(alloc_size);
            return mkl_malloc(ref p_size, ref alignment);
        }

        /// <summary>
        /// Accepts sizes beyond the Int32 range. In a 32-bit process, new IntPtr(long) throws
        /// OverflowException for such values, so they fail before reaching native code.
        /// </summary>
        internal static IntPtr mkl_malloc(Int64 alloc_size, Int32 alignment)
        {
            IntPtr p_size = new IntPtr(alloc_size);
            return mkl_malloc(ref p_size, ref alignment);
        }
    }
}
