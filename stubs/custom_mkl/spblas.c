/*
 * Stands in for Intel MKL's sparse BLAS (mkl_spblas.h) as 004 calls it. Own code for:
 * - the classic CSR routines mkl_dcsrmv, mkl_dcsrmm, mkl_dcsrmultcsr, mkl_dcsrmultd,
 *   mkl_dcsrcsc, mkl_dcsradd and mkl_zcsradd, with scalars by reference. Their indices are
 *   one-based (mkl_dcsrmv/mkl_dcsrmm also take zero-based, 'C' in matdescra[3]); dense operands
 *   are column major when one-based, row major when zero-based. mkl_d/zcsradd handle the
 *   non-transposed B that 004 passes and take column indices as they come, without bounds.
 * - the handle calls mkl_sparse_d_create_csr, mkl_sparse_d_syrkd (C = alpha*A*A' + beta*C, upper
 *   triangle only) and mkl_sparse_destroy.
 */
#include <complex.h>
#include <stddef.h>
#include <stdlib.h>

#define SPARSE_STATUS_SUCCESS 0
#define SPARSE_STATUS_NOT_INITIALIZED 1
#define SPARSE_STATUS_ALLOC_FAILED 2
#define SPARSE_STATUS_NOT_SUPPORTED 6
#define SPARSE_OPERATION_NON_TRANSPOSE 10
#define SPARSE_LAYOUT_ROW_MAJOR 101

static int is_transposed(const char *trans)
{
    return *trans == 'T' || *trans == 't' || *trans == 'C' || *trans == 'c';
}

/* Element (r, c) of a dense operand with leading dimension ld. */
static size_t dense_at(int onebased, int r, int c, int ld)
{
    return onebased ? (size_t)r + (size_t)c * ld : (size_t)r * ld + c;
}

/* y = alpha*op(A)*x + beta*y for the m x k matrix A. */
void mkl_dcsrmv(const char *transa, const int *m, const int *k, const double *alpha, const char *matdescra,
                const double *val, const int *indx, const int *pntrb, const int *pntre,
                const double *x, const double *beta, double *y)
{
    int base = (matdescra[3] == 'C' || matdescra[3] == 'c') ? 0 : 1;
    int trans = is_transposed(transa);
    int ny = trans ? *k : *m;
    for (int i = 0; i < ny; i++)
        y[i] = *beta == 0.0 ? 0.0 : *beta * y[i];
    for (int i = 0; i < *m; i++)
        for (int p = pntrb[i] - base; p < pntre[i] - base; p++)
        {
            int j = indx[p] - base;
            if (trans)
                y[j] += *alpha * val[p] * x[i];
            else
                y[i] += *alpha * val[p] * x[j];
        }
}

/* C = alpha*op(A)*B + beta*C for the m x k matrix A and n columns of B and C. */
void mkl_dcsrmm(const char *transa, const int *m, const int *n, const int *k, const double *alpha,
                const char *matdescra, const double *val, const int *indx, const int *pntrb, const int *pntre,
                const double *b, const int *ldb, const double *beta, double *c, const int *ldc)
{
    int base = (matdescra[3] == 'C' || matdescra[3] == 'c') ? 0 : 1;
    int trans = is_transposed(transa);
    int rowsC = trans ? *k : *m;
    for (int col = 0; col < *n; col++)
        for (int r = 0; r < rowsC; r++)
        {
            size_t at = dense_at(base, r, col, *ldc);
            c[at] = *beta == 0.0 ? 0.0 : *beta * c[at];
        }
    for (int i = 0; i < *m; i++)
        for (int p = pntrb[i] - base; p < pntre[i] - base; p++)
        {
            int j = indx[p] - base;
            double v = *alpha * val[p];
            for (int col = 0; col < *n; col++)
            {
                if (trans)
                    c[dense_at(base, j, col, *ldc)] += v * b[dense_at(base, i, col, *ldb)];
                else
                    c[dense_at(base, i, col, *ldc)] += v * b[dense_at(base, j, col, *ldb)];
            }
        }
}

/*
 * Writes the n x m transpose of the m x n CSR matrix (val, col, row, index base `from`) as CSR
 * arrays with index base `to`; rowT has n + 1 entries. Column indices come out sorted.
 */
static void csr_transpose(int m, int n, const double *val, const int *col, const int *row, int from,
                          double *valT, int *colT, int *rowT, int to)
{
    for (int j = 0; j <= n; j++)
        rowT[j] = 0;
    for (int p = 0; p < row[m] - from; p++)
        rowT[col[p] - from + 1]++;
    for (int j = 0; j < n; j++)
        rowT[j + 1] += rowT[j];
    for (int i = 0; i < m; i++)
        for (int p = row[i] - from; p < row[i + 1] - from; p++)
        {
            int q = rowT[col[p] - from]++;
            valT[q] = val[p];
            colT[q] = i + to;
        }
    for (int j = n; j > 0; j--)
        rowT[j] = rowT[j - 1] + to;
    rowT[0] = to;
}

/* CSR <-> CSC of a square n x n matrix; job[0] 0 is CSR to CSC, job[1]/job[2] the index bases. */
void mkl_dcsrcsc(const int *job, const int *n, double *acsr, int *aj0, int *ai0,
                 double *acsc, int *aj1, int *ai1, int *info)
{
    if (job[0] == 0)
        csr_transpose(*n, *n, acsr, aj0, ai0, job[1], acsc, aj1, ai1, job[2]);
    else
        csr_transpose(*n, *n, acsc, aj1, ai1, job[2], acsr, aj0, ai0, job[1]);
    *info = 0;
}

static int compare_int(const void *x, const void *y)
{
    int a = *(const int *)x, b = *(const int *)y;
    return (a > b) - (a < b);
}

/*
 * C = op(A)*B in CSR, A m x n, B n x k (op(A) = A' takes B m x k). request 1 fills ic only,
 * request 2 then fills c and jc, request 0 does both within nnzmax (else ierr = the row).
 */
void mkl_dcsrmultcsr(const char *trans, const int *request, const int *sort, const int *m, const int *n, const int *k,
                     const double *a, const int *ja, const int *ia, const double *b, const int *jb, const int *ib,
                     double *c, int *jc, int *ic, const int *nnzmax, int *ierr)
{
    int rows = *m;
    double *at = NULL;
    int *jat = NULL, *iat = NULL;
    if (is_transposed(trans))
    {
        int nnz = ia[*m] - 1;
        at = malloc(sizeof(double) * (nnz + 1));
        jat = malloc(sizeof(int) * (nnz + 1));
        iat = malloc(sizeof(int) * (*n + 1));
        csr_transpose(*m, *n, a, ja, ia, 1, at, jat, iat, 1);
        a = at;
        ja = jat;
        ia = iat;
        rows = *n;
    }
    int *mark = malloc(sizeof(int) * (*k + 1));
    int *list = malloc(sizeof(int) * (*k + 1));
    double *acc = malloc(sizeof(double) * (*k + 1));
    for (int j = 0; j < *k; j++)
        mark[j] = -1;
    *ierr = 0;
    if (*request != 2)
        ic[0] = 1;
    int nz = 0;
    for (int i = 0; i < rows; i++)
    {
        int count = 0;
        for (int p = ia[i] - 1; p < ia[i + 1] - 1; p++)
        {
            int j = ja[p] - 1;
            for (int q = ib[j] - 1; q < ib[j + 1] - 1; q++)
            {
                int col = jb[q] - 1;
                if (mark[col] != i)
                {
                    mark[col] = i;
                    list[count++] = col;
                    acc[col] = 0.0;
                }
                acc[col] += a[p] * b[q];
            }
        }
        if (*request == 0 && nz + count > *nnzmax)
        {
            *ierr = i + 1;
            break;
        }
        if (*request != 1)
        {
            qsort(list, count, sizeof(int), compare_int);
            for (int t = 0; t < count; t++)
            {
                c[nz + t] = acc[list[t]];
                jc[nz + t] = list[t] + 1;
            }
        }
        nz += count;
        if (*request != 2)
            ic[i + 1] = nz + 1;
    }
    free(acc);
    free(list);
    free(mark);
    free(at);
    free(jat);
    free(iat);
}

/* Dense C = op(A)*B, column major with leading dimension ldc; A m x n, B n x k (or m x k). */
void mkl_dcsrmultd(const char *trans, const int *m, const int *n, const int *k,
                   const double *a, const int *ja, const int *ia, const double *b, const int *jb, const int *ib,
                   double *c, const int *ldc)
{
    int transposed = is_transposed(trans);
    int rowsC = transposed ? *n : *m;
    for (int col = 0; col < *k; col++)
        for (int r = 0; r < rowsC; r++)
            c[(size_t)r + (size_t)col * *ldc] = 0.0;
    for (int i = 0; i < *m; i++)
        for (int p = ia[i] - 1; p < ia[i + 1] - 1; p++)
        {
            int j = ja[p] - 1;
            int row = transposed ? j : i, inner = transposed ? i : j;
            for (int q = ib[inner] - 1; q < ib[inner + 1] - 1; q++)
                c[(size_t)row + (size_t)(jb[q] - 1) * *ldc] += a[p] * b[q];
        }
}

/* One stored entry of row i of A (pos >= 0) or B (pos = -1 - index). */
typedef struct
{
    int col;
    int pos;
} row_entry;

static int compare_entry(const void *x, const void *y)
{
    const row_entry *a = x, *b = y;
    return (a->col > b->col) - (a->col < b->col);
}

/* The entries of row i of A and B, sorted by column. */
static int gather_row(int i, const int *ja, const int *ia, const int *jb, const int *ib, row_entry *e)
{
    int count = 0;
    for (int p = ia[i] - 1; p < ia[i + 1] - 1; p++)
        e[count++] = (row_entry){ ja[p], p };
    for (int q = ib[i] - 1; q < ib[i + 1] - 1; q++)
        e[count++] = (row_entry){ jb[q], -1 - q };
    qsort(e, count, sizeof(row_entry), compare_entry);
    return count;
}

/*
 * C = A + beta*B, m rows; the column indices are taken as they come. request 1 fills ic only,
 * request 2 then fills c and jc, request 0 does both within nzmax (else info = the row).
 */
#define CSRADD(NAME, T) \
    void NAME(const char *trans, const int *request, const int *sort, const int *m, const int *n, \
              const T *a, const int *ja, const int *ia, const T *beta, const T *b, const int *jb, const int *ib, \
              T *c, int *jc, int *ic, const int *nzmax, int *info) \
    { \
        row_entry *e = malloc(sizeof(row_entry) * (ia[*m] - ia[0] + ib[*m] - ib[0] + 1)); \
        int nz = 0; \
        *info = 0; \
        if (*request != 2) \
            ic[0] = 1; \
        for (int i = 0; i < *m; i++) \
        { \
            int count = gather_row(i, ja, ia, jb, ib, e); \
            for (int t = 0; t < count;) \
            { \
                int col = e[t].col; \
                T v = 0; \
                for (; t < count && e[t].col == col; t++) \
                    v += e[t].pos >= 0 ? a[e[t].pos] : *beta * b[-1 - e[t].pos]; \
                if (*request == 0 && nz >= *nzmax) \
                { \
                    *info = i + 1; \
                    free(e); \
                    return; \
                } \
                if (*request != 1) \
                { \
                    c[nz] = v; \
                    jc[nz] = col; \
                } \
                nz++; \
            } \
            if (*request != 2) \
                ic[i + 1] = nz + 1; \
        } \
        free(e); \
    }

CSRADD(mkl_dcsradd, double)
CSRADD(mkl_zcsradd, double complex)

typedef struct
{
    int indexing, rows, cols;
    const int *rows_start, *rows_end, *col_indx;
    const double *values;
} sparse_csr;

/* Keeps the caller's arrays, which must outlive the handle. */
int mkl_sparse_d_create_csr(sparse_csr **A, int indexing, int rows, int cols, int *rows_start, int *rows_end,
                            int *col_indx, double *values)
{
    sparse_csr *h = malloc(sizeof(sparse_csr));
    if (h == NULL)
        return SPARSE_STATUS_ALLOC_FAILED;
    *h = (sparse_csr){ indexing, rows, cols, rows_start, rows_end, col_indx, values };
    *A = h;
    return SPARSE_STATUS_SUCCESS;
}

int mkl_sparse_destroy(sparse_csr *A)
{
    if (A == NULL)
        return SPARSE_STATUS_NOT_INITIALIZED;
    free(A);
    return SPARSE_STATUS_SUCCESS;
}

/* The upper triangle of C = alpha*A*A' + beta*C (rows x rows) in the given layout. */
int mkl_sparse_d_syrkd(int operation, const sparse_csr *A, double alpha, double beta, double *C, int layout, int ldc)
{
    if (A == NULL)
        return SPARSE_STATUS_NOT_INITIALIZED;
    if (operation != SPARSE_OPERATION_NON_TRANSPOSE)
        return SPARSE_STATUS_NOT_SUPPORTED;
    int base = A->indexing;
    double *row = calloc(A->cols + 1, sizeof(double));
    if (row == NULL)
        return SPARSE_STATUS_ALLOC_FAILED;
    for (int i = 0; i < A->rows; i++)
    {
        for (int p = A->rows_start[i] - base; p < A->rows_end[i] - base; p++)
            row[A->col_indx[p] - base] += A->values[p];
        for (int j = i; j < A->rows; j++)
        {
            double dot = 0.0;
            for (int p = A->rows_start[j] - base; p < A->rows_end[j] - base; p++)
                dot += A->values[p] * row[A->col_indx[p] - base];
            size_t at = layout == SPARSE_LAYOUT_ROW_MAJOR ? (size_t)i * ldc + j : i + (size_t)j * ldc;
            C[at] = alpha * dot + (beta == 0.0 ? 0.0 : beta * C[at]);
        }
        for (int p = A->rows_start[i] - base; p < A->rows_end[i] - base; p++)
            row[A->col_indx[p] - base] = 0.0;
    }
    free(row);
    return SPARSE_STATUS_SUCCESS;
}
