/*
 * Stands in for Intel MKL's vector math functions (mkl_vml_functions.h) that 004 reaches: each
 * vd<Name> applies one libm function to n elements and writes y; it returns 0.
 */
#include <math.h>

#define UNARY(name, expr) \
    int name(int n, const double *a, double *y) \
    { \
        for (int i = 0; i < n; i++) \
        { \
            double x = a[i]; \
            y[i] = (expr); \
        } \
        return 0; \
    }

#define BINARY(name, expr) \
    int name(int n, const double *a, const double *b, double *y) \
    { \
        for (int i = 0; i < n; i++) \
        { \
            double x = a[i], z = b[i]; \
            y[i] = (expr); \
        } \
        return 0; \
    }

BINARY(vdAdd, x + z)
BINARY(vdSub, x - z)
BINARY(vdMul, x * z)
BINARY(vdDiv, x / z)
BINARY(vdPow, pow(x, z))
BINARY(vdAtan2, atan2(x, z))
UNARY(vdAbs, fabs(x))
UNARY(vdSqrt, sqrt(x))
UNARY(vdExp, exp(x))
UNARY(vdLn, log(x))
UNARY(vdLog10, log10(x))
UNARY(vdSin, sin(x))
UNARY(vdCos, cos(x))
UNARY(vdTan, tan(x))
UNARY(vdAsin, asin(x))
UNARY(vdAcos, acos(x))
UNARY(vdAtan, atan(x))
UNARY(vdSinh, sinh(x))
UNARY(vdCosh, cosh(x))
UNARY(vdTanh, tanh(x))
UNARY(vdAsinh, asinh(x))
UNARY(vdAcosh, acosh(x))
UNARY(vdAtanh, atanh(x))

/* Raises every element of a to the one exponent b. */
int vdPowx(int n, const double *a, double b, double *y)
{
    for (int i = 0; i < n; i++)
        y[i] = pow(a[i], b);
    return 0;
}
