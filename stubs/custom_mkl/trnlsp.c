/*
 * Stands in for Intel MKL's trust-region nonlinear least-squares solvers (mkl_rci.h):
 * dtrnlsp_init/_check/_solve/_get/_delete and the bound-constrained dtrnlspbc_* set, with their
 * reverse-communication protocol. solve sets RCI_Request to 1 (put F(x) into fvec), 2 (put the
 * m x n column-major Jacobian into fjac) or -1..-6 (stopped: iterations used up, trust region
 * below eps[0], ||F|| below eps[1], a Jacobian column below eps[2], step below eps[3], model
 * reduction below eps[4]). It moves the caller's x in place and, on stopping, leaves x, and
 * fvec, at the best point found.
 * Own code: a dogleg trust-region method; the Gauss-Newton step is handed on to LAPACKE_dgelss.
 * The bound-constrained form holds variables that sit on a bound the step pushes against and
 * keeps every trial point inside [lw, up]. iter2 (inner iterations) and eps[5] are unused.
 */
#include <lapacke.h>
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define TR_SUCCESS 1501
#define TR_INVALID_OPTION 1502
#define TR_OUT_OF_MEMORY 1503

typedef struct
{
    int n, m;
    double *x;
    const double *lw, *up;
    double eps[6];
    int iter1;
    double delta;
    int state;          /* 0 start, 1 waits for F(x0), 2 waits for J(x), 3 waits for F(x + s), 4 stopped */
    int iter, st_cr;
    double r1, r2;      /* initial and current ||F|| */
    double pred;        /* reduction of 0.5*||F||^2 the model predicts for the trial step */
    double *f, *J, *Jw, *xold, *xt, *s, *g, *gn, *Jv, *sv;
    double *held;       /* 1 for a variable held on its bound */
} trnlsp;

static double norm2(const double *v, int n)
{
    double sum = 0.0;
    for (int i = 0; i < n; i++)
        sum += v[i] * v[i];
    return sqrt(sum);
}

static trnlsp *of(const long long *handle)
{
    return handle == NULL ? NULL : (trnlsp *)(intptr_t)*handle;
}

static int init(long long *handle, const int *n, const int *m, double *x, const double *lw, const double *up,
                const double *eps, const int *iter1, const double *rs)
{
    if (handle == NULL || x == NULL || eps == NULL || *n < 1 || *m < 1)
        return TR_INVALID_OPTION;
    int N = *n, M = *m, K = M > N ? M : N;
    trnlsp *t = calloc(1, sizeof(trnlsp));
    double *mem = malloc(sizeof(double) * ((size_t)2 * M * N + 7 * (size_t)N + 3 * (size_t)K));
    if (t == NULL || mem == NULL)
    {
        free(t);
        free(mem);
        return TR_OUT_OF_MEMORY;
    }
    t->n = N;
    t->m = M;
    t->x = x;
    t->lw = lw;
    t->up = up;
    memcpy(t->eps, eps, sizeof(t->eps));
    t->iter1 = *iter1;
    t->delta = *rs > 0.0 ? *rs : 100.0;
    t->J = mem;
    t->Jw = t->J + (size_t)M * N;
    t->xold = t->Jw + (size_t)M * N;
    t->xt = t->xold + N;
    t->held = t->xt + N;
    t->s = t->held + N;
    t->g = t->s + N;
    t->sv = t->g + N;
    t->f = t->sv + N;
    t->gn = t->f + K;
    t->Jv = t->gn + K;
    if (lw != NULL)
        for (int i = 0; i < N; i++)
            x[i] = fmin(fmax(x[i], lw[i]), up[i]);
    *handle = (long long)(intptr_t)t;
    return TR_SUCCESS;
}

/* 0 if every value is finite, 2 if not (1 is for a missing array). */
static int finite_flag(const double *v, int n)
{
    if (v == NULL)
        return 1;
    for (int i = 0; i < n; i++)
        if (!isfinite(v[i]))
            return 2;
    return 0;
}

static int check(const long long *handle, const int *n, const int *m, const double *fjac, const double *fvec,
                 const double *lw, const double *up, const double *eps, int *info)
{
    info[0] = of(handle) == NULL ? 1 : 0;
    info[1] = finite_flag(fjac, *m * *n);
    info[2] = finite_flag(fvec, *m);
    info[3] = finite_flag(eps, 6);
    for (int i = 0; info[3] == 0 && i < 6; i++)
        if (eps[i] < 0.0)
            info[3] = 2;
    info[4] = lw == NULL ? 0 : finite_flag(lw, *n);
    info[5] = up == NULL ? 0 : finite_flag(up, *n);
    for (int i = 0; lw != NULL && up != NULL && info[4] == 0 && i < *n; i++)
        if (lw[i] > up[i])
            info[4] = 3;
    return TR_SUCCESS;
}

static int stop(trnlsp *t, int criterion, int *request)
{
    t->st_cr = criterion;
    t->state = 4;
    *request = -criterion;
    return TR_SUCCESS;
}

/* J*v for the working Jacobian, into t->Jv. */
static void jacobian_times(trnlsp *t, const double *v)
{
    for (int r = 0; r < t->m; r++)
        t->Jv[r] = 0.0;
    for (int c = 0; c < t->n; c++)
        for (int r = 0; r < t->m; r++)
            t->Jv[r] += t->Jw[r + (size_t)c * t->m] * v[c];
}

/* The dogleg step within the trust region into t->s; held variables keep still. */
static int dogleg(trnlsp *t)
{
    int n = t->n, m = t->m, K = m > n ? m : n;
    memcpy(t->Jw, t->J, sizeof(double) * (size_t)m * n);
    for (int c = 0; c < n; c++)
    {
        t->g[c] = 0.0;
        for (int r = 0; r < m; r++)
            t->g[c] += t->J[r + (size_t)c * m] * t->f[r];
        if (t->held[c] != 0.0)
        {
            t->g[c] = 0.0;
            for (int r = 0; r < m; r++)
                t->Jw[r + (size_t)c * m] = 0.0;
        }
    }

    /* Gauss-Newton: the least-squares (minimum-norm) solution of J*p = -F. */
    double *A = malloc(sizeof(double) * (size_t)m * n);
    if (A == NULL)
        return TR_OUT_OF_MEMORY;
    memcpy(A, t->Jw, sizeof(double) * (size_t)m * n);
    for (int r = 0; r < K; r++)
        t->gn[r] = r < m ? -t->f[r] : 0.0;
    int rank;
    int info = LAPACKE_dgelss(LAPACK_COL_MAJOR, m, n, 1, A, m, t->gn, K, t->sv, 1e-12, &rank);
    free(A);
    if (info != 0)
        for (int c = 0; c < n; c++)
            t->gn[c] = 0.0;

    double gnorm = norm2(t->g, n), gnnorm = norm2(t->gn, n);
    if (gnnorm <= t->delta)
        memcpy(t->s, t->gn, sizeof(double) * n);
    else if (gnorm == 0.0)
        for (int c = 0; c < n; c++)
            t->s[c] = t->gn[c] * t->delta / gnnorm;
    else
    {
        /* The Cauchy point -alpha*g; past the region the step is cut there, else the dogleg
           runs from it towards the Gauss-Newton point up to the boundary. */
        jacobian_times(t, t->g);
        double jg = norm2(t->Jv, m);
        double alpha = jg > 0.0 ? gnorm * gnorm / (jg * jg) : t->delta / gnorm;
        if (alpha * gnorm >= t->delta)
            for (int c = 0; c < n; c++)
                t->s[c] = -t->g[c] * t->delta / gnorm;
        else
        {
            double a = 0.0, b = 0.0, cc = 0.0;
            for (int c = 0; c < n; c++)
            {
                double sd = -alpha * t->g[c], d = t->gn[c] - sd;
                a += d * d;
                b += 2.0 * sd * d;
                cc += sd * sd;
            }
            cc -= t->delta * t->delta;
            double tau = (-b + sqrt(b * b - 4.0 * a * cc)) / (2.0 * a);
            for (int c = 0; c < n; c++)
                t->s[c] = -alpha * t->g[c] + tau * (t->gn[c] + alpha * t->g[c]);
        }
    }
    return TR_SUCCESS;
}

/*
 * Computes the step at x and asks for F(x + s). With bounds, a variable on a bound that the
 * step (or the descent direction -g) points past is held, and the step is shortened along its
 * direction to the first bound it meets, which the trial point then sits on exactly.
 */
static int trial(trnlsp *t, int *request)
{
    int n = t->n, m = t->m;
    const double *lw = t->lw, *up = t->up;
    for (int c = 0; c < n; c++)
    {
        double g = 0.0;
        for (int r = 0; r < m; r++)
            g += t->J[r + (size_t)c * m] * t->f[r];
        t->held[c] = lw != NULL && ((t->x[c] <= lw[c] && g > 0.0) || (t->x[c] >= up[c] && g < 0.0));
    }
    for (int more = 1; more;)
    {
        if (dogleg(t) != TR_SUCCESS)
            return TR_OUT_OF_MEMORY;
        more = 0;
        for (int c = 0; lw != NULL && c < n; c++)
            if (t->held[c] == 0.0 && ((t->x[c] <= lw[c] && t->s[c] < 0.0) || (t->x[c] >= up[c] && t->s[c] > 0.0)))
                t->held[c] = more = 1;
    }
    for (int c = 0; c < n; c++)
        t->xt[c] = t->x[c] + t->s[c];
    if (lw != NULL)
    {
        double scale = 1.0;
        int k = -1;
        for (int c = 0; c < n; c++)
        {
            double bound = t->s[c] < 0.0 ? lw[c] : up[c];
            if (t->s[c] != 0.0 && (bound - t->x[c]) / t->s[c] < scale)
            {
                scale = (bound - t->x[c]) / t->s[c];
                k = c;
            }
        }
        for (int c = 0; c < n; c++)
            t->xt[c] = fmin(fmax(t->x[c] + scale * t->s[c], lw[c]), up[c]);
        if (k >= 0)
            t->xt[k] = t->s[k] < 0.0 ? lw[k] : up[k];
        for (int c = 0; c < n; c++)
            t->s[c] = t->xt[c] - t->x[c];
    }

    jacobian_times(t, t->s);
    for (int r = 0; r < m; r++)
        t->Jv[r] += t->f[r];
    double model = norm2(t->Jv, m);
    t->pred = 0.5 * (t->r2 * t->r2 - model * model);
    if (norm2(t->s, n) < t->eps[3])
        return stop(t, 5, request);
    if (t->r2 - model < t->eps[4])
        return stop(t, 6, request);

    memcpy(t->xold, t->x, sizeof(double) * n);
    memcpy(t->x, t->xt, sizeof(double) * n);
    t->state = 3;
    *request = 1;
    return TR_SUCCESS;
}

static int solve(const long long *handle, double *fvec, const double *fjac, int *request)
{
    trnlsp *t = of(handle);
    if (t == NULL)
        return TR_INVALID_OPTION;
    int n = t->n, m = t->m;
    switch (t->state)
    {
    case 0:
        t->state = 1;
        *request = 1;
        return TR_SUCCESS;
    case 1:
        memcpy(t->f, fvec, sizeof(double) * m);
        t->r1 = t->r2 = norm2(t->f, m);
        if (t->r2 < t->eps[1])
            return stop(t, 3, request);
        t->state = 2;
        *request = 2;
        return TR_SUCCESS;
    case 2:
        memcpy(t->J, fjac, sizeof(double) * (size_t)m * n);
        for (int c = 0; c < n; c++)
            if (norm2(t->J + (size_t)c * m, m) < t->eps[2])
                return stop(t, 4, request);
        return trial(t, request);
    case 3:
    {
        double fnorm = norm2(fvec, m), snorm = norm2(t->s, n);
        double ared = 0.5 * (t->r2 * t->r2 - fnorm * fnorm);
        if (isfinite(fnorm) && t->pred > 0.0 && ared > 1e-4 * t->pred)
        {
            double rho = ared / t->pred;
            t->iter++;
            memcpy(t->f, fvec, sizeof(double) * m);
            t->r2 = fnorm;
            if (rho > 0.75 && snorm > 0.99 * t->delta)
                t->delta *= 2.0;
            else if (rho < 0.25)
                t->delta = 0.25 * snorm;
            if (t->r2 < t->eps[1])
                return stop(t, 3, request);
            if (t->iter >= t->iter1)
                return stop(t, 1, request);
            t->state = 2;
            *request = 2;
            return TR_SUCCESS;
        }
        /* Rejected: back to x and its F, a smaller region, and a new step from the same model. */
        memcpy(t->x, t->xold, sizeof(double) * n);
        memcpy(fvec, t->f, sizeof(double) * m);
        t->delta = 0.25 * snorm;
        if (t->delta < t->eps[0])
            return stop(t, 2, request);
        return trial(t, request);
    }
    default:
        *request = -t->st_cr;
        return TR_SUCCESS;
    }
}

static int get(const long long *handle, int *iter, int *st_cr, double *r1, double *r2)
{
    trnlsp *t = of(handle);
    if (t == NULL)
        return TR_INVALID_OPTION;
    *iter = t->iter;
    *st_cr = t->st_cr;
    *r1 = t->r1;
    *r2 = t->r2;
    return TR_SUCCESS;
}

static int delete(long long *handle)
{
    trnlsp *t = of(handle);
    if (t == NULL)
        return TR_INVALID_OPTION;
    free(t->J);
    free(t);
    *handle = 0;
    return TR_SUCCESS;
}

int dtrnlsp_init(long long *handle, const int *n, const int *m, double *x, const double *eps,
                 const int *iter1, const int *iter2, const double *rs)
{
    return init(handle, n, m, x, NULL, NULL, eps, iter1, rs);
}

int dtrnlsp_check(const long long *handle, const int *n, const int *m, const double *fjac, const double *fvec,
                  const double *eps, int *info)
{
    return check(handle, n, m, fjac, fvec, NULL, NULL, eps, info);
}

int dtrnlsp_solve(const long long *handle, double *fvec, const double *fjac, int *request)
{
    return solve(handle, fvec, fjac, request);
}

int dtrnlsp_get(const long long *handle, int *iter, int *st_cr, double *r1, double *r2)
{
    return get(handle, iter, st_cr, r1, r2);
}

int dtrnlsp_delete(long long *handle)
{
    return delete(handle);
}

int dtrnlspbc_init(long long *handle, const int *n, const int *m, double *x, const double *lw, const double *up,
                   const double *eps, const int *iter1, const int *iter2, const double *rs)
{
    if (lw == NULL || up == NULL)
        return TR_INVALID_OPTION;
    return init(handle, n, m, x, lw, up, eps, iter1, rs);
}

int dtrnlspbc_check(const long long *handle, const int *n, const int *m, const double *fjac, const double *fvec,
                    const double *lw, const double *up, const double *eps, int *info)
{
    return check(handle, n, m, fjac, fvec, lw, up, eps, info);
}

int dtrnlspbc_solve(const long long *handle, double *fvec, const double *fjac, int *request)
{
    return solve(handle, fvec, fjac, request);
}

int dtrnlspbc_get(const long long *handle, int *iter, int *st_cr, double *r1, double *r2)
{
    return get(handle, iter, st_cr, r1, r2);
}

int dtrnlspbc_delete(long long *handle)
{
    return delete(handle);
}
