/*
 * Stands in for Intel MKL's random streams (mkl_vsl.h) that 004 reaches: vslNewStream,
 * vslNewStreamEx, vslDeleteStream, vdRngUniform and vdRngGaussian, with the MT19937 basic
 * generator (Matsumoto and Nishimura's Mersenne Twister; one seed, or a seed array as in their
 * init_by_array). Uniform numbers take 53 random bits and stay inside [a, b); Gaussian numbers
 * come in Box-Muller pairs, the second kept for the next one asked for. A stream gives the same
 * numbers for the same seed; they are not MKL's own sequence.
 */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>

#define VSL_BRNG_MT19937 (8 << 20)
#define VSL_ERROR_OK 0
#define VSL_ERROR_MEM_FAILURE (-4)
#define VSL_RNG_ERROR_INVALID_BRNG_INDEX (-1000)
#define MT_N 624
#define MT_M 397

typedef struct
{
    uint32_t mt[MT_N];
    int mti;
    int has_spare;
    double spare;
} vsl_stream;

static void mt_seed(vsl_stream *s, uint32_t seed)
{
    s->mt[0] = seed;
    for (int i = 1; i < MT_N; i++)
        s->mt[i] = 1812433253u * (s->mt[i - 1] ^ (s->mt[i - 1] >> 30)) + (uint32_t)i;
    s->mti = MT_N;
}

static void mt_seed_array(vsl_stream *s, const uint32_t *key, int len)
{
    mt_seed(s, 19650218u);
    int i = 1, j = 0;
    for (int k = MT_N > len ? MT_N : len; k > 0; k--)
    {
        s->mt[i] = (s->mt[i] ^ ((s->mt[i - 1] ^ (s->mt[i - 1] >> 30)) * 1664525u)) + key[j] + (uint32_t)j;
        i++;
        j++;
        if (i >= MT_N)
        {
            s->mt[0] = s->mt[MT_N - 1];
            i = 1;
        }
        if (j >= len)
            j = 0;
    }
    for (int k = MT_N - 1; k > 0; k--)
    {
        s->mt[i] = (s->mt[i] ^ ((s->mt[i - 1] ^ (s->mt[i - 1] >> 30)) * 1566083941u)) - (uint32_t)i;
        i++;
        if (i >= MT_N)
        {
            s->mt[0] = s->mt[MT_N - 1];
            i = 1;
        }
    }
    s->mt[0] = 0x80000000u;
}

static uint32_t mt_next(vsl_stream *s)
{
    if (s->mti >= MT_N)
    {
        for (int k = 0; k < MT_N; k++)
        {
            uint32_t y = (s->mt[k] & 0x80000000u) | (s->mt[(k + 1) % MT_N] & 0x7fffffffu);
            s->mt[k] = s->mt[(k + MT_M) % MT_N] ^ (y >> 1) ^ ((y & 1u) ? 0x9908b0dfu : 0u);
        }
        s->mti = 0;
    }
    uint32_t y = s->mt[s->mti++];
    y ^= y >> 11;
    y ^= (y << 7) & 0x9d2c5680u;
    y ^= (y << 15) & 0xefc60000u;
    y ^= y >> 18;
    return y;
}

/* A double in [0, 1) from 53 random bits. */
static double mt_double(vsl_stream *s)
{
    uint32_t a = mt_next(s) >> 5, b = mt_next(s) >> 6;
    return (a * 67108864.0 + b) / 9007199254740992.0;
}

static int new_stream(vsl_stream **stream, int brng, vsl_stream **created)
{
    if (brng != VSL_BRNG_MT19937)
        return VSL_RNG_ERROR_INVALID_BRNG_INDEX;
    *created = calloc(1, sizeof(vsl_stream));
    if (*created == NULL)
        return VSL_ERROR_MEM_FAILURE;
    *stream = *created;
    return VSL_ERROR_OK;
}

int vslNewStream(vsl_stream **stream, int brng, unsigned int seed)
{
    vsl_stream *s;
    int status = new_stream(stream, brng, &s);
    if (status == VSL_ERROR_OK)
        mt_seed(s, seed);
    return status;
}

int vslNewStreamEx(vsl_stream **stream, int brng, int n, const unsigned int *params)
{
    vsl_stream *s;
    int status = new_stream(stream, brng, &s);
    if (status != VSL_ERROR_OK)
        return status;
    if (n > 0)
        mt_seed_array(s, params, n);
    else
        mt_seed(s, 1u);
    return VSL_ERROR_OK;
}

int vslDeleteStream(vsl_stream **stream)
{
    free(*stream);
    *stream = NULL;
    return VSL_ERROR_OK;
}

/* n numbers uniform on [a, b); the method (standard, accurate) changes nothing here. */
int vdRngUniform(int method, vsl_stream *stream, int n, double *r, double a, double b)
{
    for (int i = 0; i < n; i++)
    {
        r[i] = a + (b - a) * mt_double(stream);
        if (r[i] >= b)
            r[i] = nextafter(b, a);
    }
    return VSL_ERROR_OK;
}

/* n normal numbers with mean a and standard deviation sigma, by Box-Muller pairs. */
int vdRngGaussian(int method, vsl_stream *stream, int n, double *r, double a, double sigma)
{
    for (int i = 0; i < n; i++)
    {
        double z;
        if (stream->has_spare)
        {
            z = stream->spare;
            stream->has_spare = 0;
        }
        else
        {
            double radius = sqrt(-2.0 * log(1.0 - mt_double(stream)));
            double angle = 2.0 * M_PI * mt_double(stream);
            z = radius * sin(angle);
            stream->spare = radius * cos(angle);
            stream->has_spare = 1;
        }
        r[i] = a + sigma * z;
    }
    return VSL_ERROR_OK;
}
