/*
 * Returning true from this delegate stops the solver loop in MKLOptimizer.Start, and Start then
 * reports failure.
 */
using System;

namespace Sellania.IntelMKL
{
    public delegate Boolean CancelFunctionDelegate();
}
