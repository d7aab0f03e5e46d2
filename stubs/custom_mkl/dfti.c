/*
 * Stands in for Intel MKL's FFT interface (mkl_dfti.h) as 004 calls it: DftiCreateDescriptor,
 * DftiSetValue (integer values), DftiCommitDescriptor, DftiComputeForward/Backward and
 * DftiFreeDescriptor, with fixed argument lists, for one-dimensional double-precision complex
 * transforms. The transforms are handed on to FFTW; both directions are unscaled, and forward
 * uses exp(-2 pi i jk/n) as MKL does. The DFTI_* numbers match 004's DFTI class.
 */
#include <fftw3.h>
#include <pthread.h>
#include <stdlib.h>

#define DFTI_NO_ERROR 0
#define DFTI_MEMORY_ERROR 1
#define DFTI_INVALID_CONFIGURATION 2
#define DFTI_BAD_DESCRIPTOR 5
#define DFTI_UNIMPLEMENTED 6

#define DFTI_PLACEMENT 11
#define DFTI_COMPLEX 32
#define DFTI_DOUBLE 36
#define DFTI_INPLACE 43
#define DFTI_NOT_INPLACE 44

typedef struct
{
    int length;
    int placement;
    fftw_plan forward, backward;
} dfti_descriptor;

/* FFTW's planner is not thread-safe; executing a plan is. */
static pthread_mutex_t planner = PTHREAD_MUTEX_INITIALIZER;

static void destroy_plans(dfti_descriptor *d)
{
    pthread_mutex_lock(&planner);
    if (d->forward)
        fftw_destroy_plan(d->forward);
    if (d->backward)
        fftw_destroy_plan(d->backward);
    pthread_mutex_unlock(&planner);
    d->forward = d->backward = NULL;
}

int DftiCreateDescriptor(dfti_descriptor **desc, int precision, int domain, int dimension, int length)
{
    *desc = NULL;
    if (precision != DFTI_DOUBLE || domain != DFTI_COMPLEX || dimension != 1)
        return DFTI_UNIMPLEMENTED;
    if (length < 1)
        return DFTI_INVALID_CONFIGURATION;
    dfti_descriptor *d = calloc(1, sizeof(dfti_descriptor));
    if (d == NULL)
        return DFTI_MEMORY_ERROR;
    d->length = length;
    d->placement = DFTI_INPLACE;
    *desc = d;
    return DFTI_NO_ERROR;
}

/* Only the placement can be set; a change needs another commit. */
int DftiSetValue(dfti_descriptor *desc, int param, int value)
{
    if (desc == NULL)
        return DFTI_BAD_DESCRIPTOR;
    if (param != DFTI_PLACEMENT || (value != DFTI_INPLACE && value != DFTI_NOT_INPLACE))
        return DFTI_INVALID_CONFIGURATION;
    desc->placement = value;
    destroy_plans(desc);
    return DFTI_NO_ERROR;
}

int DftiCommitDescriptor(dfti_descriptor *desc)
{
    if (desc == NULL)
        return DFTI_BAD_DESCRIPTOR;
    destroy_plans(desc);
    fftw_complex *in = fftw_malloc(sizeof(fftw_complex) * desc->length);
    fftw_complex *out = desc->placement == DFTI_INPLACE ? in : fftw_malloc(sizeof(fftw_complex) * desc->length);
    if (in == NULL || out == NULL)
        return DFTI_MEMORY_ERROR;
    /* Planned on scratch arrays, run later on the caller's arrays, which may have any alignment. */
    unsigned flags = FFTW_ESTIMATE | FFTW_UNALIGNED;
    pthread_mutex_lock(&planner);
    desc->forward = fftw_plan_dft_1d(desc->length, in, out, FFTW_FORWARD, flags);
    desc->backward = fftw_plan_dft_1d(desc->length, in, out, FFTW_BACKWARD, flags);
    pthread_mutex_unlock(&planner);
    if (out != in)
        fftw_free(out);
    fftw_free(in);
    return desc->forward && desc->backward ? DFTI_NO_ERROR : DFTI_MEMORY_ERROR;
}

static int compute(dfti_descriptor *desc, fftw_plan plan, fftw_complex *x_in, fftw_complex *x_out)
{
    if (desc == NULL || plan == NULL)
        return DFTI_BAD_DESCRIPTOR;
    fftw_execute_dft(plan, x_in, desc->placement == DFTI_INPLACE ? x_in : x_out);
    return DFTI_NO_ERROR;
}

int DftiComputeForward(dfti_descriptor *desc, fftw_complex *x_in, fftw_complex *x_out)
{
    return compute(desc, desc ? desc->forward : NULL, x_in, x_out);
}

int DftiComputeBackward(dfti_descriptor *desc, fftw_complex *x_in, fftw_complex *x_out)
{
    return compute(desc, desc ? desc->backward : NULL, x_in, x_out);
}

int DftiFreeDescriptor(dfti_descriptor **desc)
{
    if (*desc != NULL)
    {
        destroy_plans(*desc);
        free(*desc);
        *desc = NULL;
    }
    return DFTI_NO_ERROR;
}
