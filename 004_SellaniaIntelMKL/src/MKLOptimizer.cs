using Sellania.IntelMKL.Properties;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Reflection.Emit;
using System.Diagnostics.CodeAnalysis;


namespace Sellania.IntelMKL
{
  /// <summary>
  /// Managed driver for the native trust-region nonlinear least-squares solver, using the
  /// reverse-communication loop.
  /// </summary>
  public static class MKLOptimizer
  {
    public const int TR_SUCCESS = 1501;                   // from Intel oc.h

    /// <summary>
    /// Returns 0 when the final residual r2 is below control_pars[1] (which is _eps), and 1 on any
    /// error, cancellation or larger residual. x, fvec and fjac are always assigned, even on
    /// failure.
    /// </summary>
    public static int Start(ObjectiveFunctionDelegate objective_function, ObjectiveJacobianMatrixDelegate objective_jacobi, double[] xStart, int nof, out double[] x, out double[] fvec, out double[,] fjac, double _eps = 1E-9, CancelFunctionDelegate cancel_function = null)
    {
      int n = xStart.Length;
      int m = nof;
      int maxit = 1000;
      int maxit_inner_loop = 100;
      double rs = 0;
      int RCI_Request, successful;
      int itercount=0, stop_cr=0;
      double r1 = 0, r2 = 0;
      long handle = 0;
      int error = 0;
      int[] info = new int[6];
      int memory_failure;
      memory_failure = 1;

      x = new double[n];
      Array.Copy(xStart, x, n);

      // The native solver keeps these addresses between calls, so the arrays stay pinned until the
      // loop ends. Otherwise the garbage collector could move them while the solver holds the
      // pointers.
      GCHandle gch_x = GCHandle.Alloc(x, GCHandleType.Pinned);
      IntPtr x_ptr = gch_x.AddrOfPinnedObject();
      fvec = new double[m];
      GCHandle gch_f = GCHandle.Alloc(fvec, GCHandleType.Pinned);
      IntPtr f_ptr = gch_f.AddrOfPinnedObject();
      // Stored as [n, m] in row-major order, so each row i holds the derivatives with respect to
      // x[i].
      fjac = new double[n, m];
      GCHandle gch_fjac = GCHandle.Alloc(fjac, GCHandleType.Pinned);
      IntPtr fjac_ptr = gch_fjac.AddrOfPinnedObject();

      // control parameters exit guard
      double[] control_pars = new double[6];
      GCHandle gc_ctrl = GCHandle.Alloc(control_pars, GCHandleType.Pinned);
      IntPtr control_pars_ptr = gc_ctrl.AddrOfPinnedObject();

      if (x_ptr != IntPtr.Zero && f_ptr != IntPtr.Zero
        && fjac_ptr != IntPtr.Zero && control_pars_ptr != IntPtr.Zero)
      {
        // Pinned allocation throws rather than returning zero, so this branch is effectively
        // always taken.
        memory_failure = 0;

        /* set control parameters */
        for (int i = 0; i < 6; i++) control_pars[i] = _eps;

        // initialize the solver 
        if (_mkl.dtrnlsp_init(ref handle,
          ref n,
          ref m,
          x_ptr,                    //Specifies the initial guess for the solution vector x
          control_pars_ptr,         //Specifies the vector of input termination metrics. 
          ref maxit,                //Specifies the maximum number of iterations that the Trust-Region algorithm can perform.
          ref maxit_inner_loop,     //Specifies the maximum number of iterations that can be performed  in Steihaug Conjugate Gradient method.
          ref rs) != TR_SUCCESS)    //The parameter affects the trust region radius. When rs is -1, then the radius is taken as a Euclidean norm (norm2) of the initial guess for the solution vector.
        {
          Console.WriteLine("| error in dtrnlsp_init");
          error = 1;
        }

        // check the correctness and consistency of the newly initialized solver 
        else if (_mkl.dtrnlsp_check(ref handle, ref n, ref m,
          fjac_ptr,              //gradient
          f_ptr,                 //function
          control_pars_ptr,      //Specifies the vector of input termination metrics. 
          info) != TR_SUCCESS)
        {
          Console.WriteLine("| error in dtrnlspbc_init");
          error = 1;
        }
        else if (info[0] != 0 || info[1] != 0 || info[2] != 0 || info[3] != 0)
        {
          Console.WriteLine("| input parameters for dtrnlsp_solve are not valid");
          error = 1;
        }

        // set initial rci_request to zero
        else
        {
          // calculate a solution with the dtrnlsp_solve routine
          RCI_Request = 0; successful = 0; bool cachedJacobian = false;
          // Each dtrnlsp_solve call returns a request code. The loop answers requests until one of
          // the stop codes -1..-6 appears.
          while (successful == 0)
          {
            // Cancellation is checked once per solver request, so a slow callback delays it by up
            // to one evaluation.
            if (cancel_function != null && cancel_function())
            {
              Console.WriteLine("| cancelled");
              error = 1;
              break;
            }

            if (_mkl.dtrnlsp_solve(ref handle, f_ptr, fjac_ptr,
              ref RCI_Request) != TR_SUCCESS)
            {
              Console.WriteLine("| error in dtrnlsp_solve");
              error = 1;
              break;
            }

            Console.WriteLine("RCI_Request: " + RCI_Request.ToString());

            // according to the RCI_Request value we
            // obtain either function value or jacobi matrix 
            if (RCI_Request == -1 || RCI_Request == -2 || RCI_Request == -3 ||
                RCI_Request == -4 || RCI_Request == -5 || RCI_Request == -6)
            {
              successful = 1;

              // If jacobi was not computed directly within customer_objective_function,
              // it must be computed in customer_jacobian_matrix
              // Comment: only if the data has changed
              if (!cachedJacobian)
              {
                // The callbacks receive the pinned x and fjac arrays themselves, so writing into
                // them is how results reach the solver. Replacing the arrays would break this.
                objective_jacobi(ref m, ref n, x, fjac);
              }
            }
            if (RCI_Request == 1)
            {
              objective_function(ref m, ref n, x, fvec);
              // Setting of f, data is changed, set cache to false
              cachedJacobian = false;
            }
            if (RCI_Request == 2)
            {
              objective_jacobi(ref m, ref n, x, fjac);
              // Calculation of fjac can be integrated into the customer_objective_function.
              // Comment: Only if both functions use the same data,
              // as for example searching roots of polynomials.
              cachedJacobian = true;
            }
          }
          // On error or cancellation the handle is still deleted.
          if (error == 0)
          {
            /**** Get statistics ****/
            if (_mkl.dtrnlsp_get(ref handle, ref itercount, ref stop_cr, ref r1, ref r2) != TR_SUCCESS)
            {
              Console.WriteLine("| error in dtrnlsp_get");
              error = 1;
            }

            // delete the created solver 
            if (_mkl.dtrnlsp_delete(ref handle) != TR_SUCCESS)
            {
              Console.WriteLine("| error in dtrnlsp_delete");
              error = 1;
            }
          }
          else
          {
            _mkl.dtrnlsp_delete(ref handle);
          }
        }
      }
      // Every pinned handle is freed on every path, because the code below never returns before
      // this point.
      gc_ctrl.Free();
      gch_fjac.Free();
      gch_f.Free();
      gch_x.Free();

      if (error != 0)
      {
        return 1;
      }
      else if (memory_failure == 1)
      {
        Console.WriteLine("| insufficient memory");
        return 1;
      }
      else
      {
        /* check the best solution */
        if (r2 < control_pars[1])
        {
          Console.WriteLine("|         dtrnlsp............PASS");
          return 0;
        }
        else
        {
          Console.WriteLine("|         dtrnlsp............FAILED");
          return 1;
        }
      }
    }

    /// <summary>
    /// Bounded variant. xLowerBound and xUpperBound must each hold n entries, and they are pinned
    /// for the same reason as x.
    /// </summary>
    public static int Start(ObjectiveFunctionDelegate objective_function, ObjectiveJacobianMatrixDelegate objective_jacobi, double[] xStart, double[] xLowerBound, double[] xUpperBound, int nof, out double[] x, out double[] fvec, out double[,] fjac, double _eps = 1E-9, CancelFunctionDelegate cancel_function = null)
    {
      int n = xStart.Length;
      int m = nof;
      int maxit = 1000;
      int maxit_inner_loop = 100;
      double rs = 0;
      int RCI_Request, successful;
      int itercount = 0, stop_cr = 0;
      double r1 = 0, r2 = 0;
      long handle = 0;
      int error = 0;
      int[] info = new int[6];
      int memory_failure;
      memory_failure = 1;

      x = new double[n];
      Array.Copy(xStart, x, n);

      GCHandle gch_x = GCHandle.Alloc(x, GCHandleType.Pinned);
      IntPtr x_ptr = gch_x.AddrOfPinnedObject();
      fvec = new double[m];
      GCHandle gch_f = GCHandle.Alloc(fvec, GCHandleType.Pinned);
      IntPtr f_ptr = gch_f.AddrOfPinnedObject();
      fjac = new double[n, m];
      GCHandle gch_fjac = GCHandle.Alloc(fjac, GCHandleType.Pinned);
      IntPtr fjac_ptr = gch_fjac.AddrOfPinnedObject();

      // A null bound array makes GCHandle.Alloc(null) produce a zero address, which skips solving
      // and reports insufficient memory.
      GCHandle gch_lb = GCHandle.Alloc(xLowerBound, GCHandleType.Pinned);
      IntPtr lb_ptr = gch_lb.AddrOfPinnedObject();
      GCHandle gch_ub = GCHandle.Alloc(xUpperBound, GCHandleType.Pinned);
      IntPtr ub_ptr = gch_ub.AddrOfPinnedObject();    //Specifies the bounds for variables in the constrained problem.
      
      // control parameters exit guard
      double[] control_pars = new double[6];
      GCHandle gc_ctrl = GCHandle.Alloc(control_pars, GCHandleType.Pinned);
      IntPtr control_pars_ptr = gc_ctrl.AddrOfPinnedObject();

      if (x_ptr != IntPtr.Zero && f_ptr != IntPtr.Zero
        && fjac_ptr != IntPtr.Zero
        && lb_ptr != IntPtr.Zero && ub_ptr != IntPtr.Zero && control_pars_ptr != IntPtr.Zero)
      {
        memory_failure = 0;

        /* set control parameters */
        for (int i = 0; i < 6; i++) control_pars[i] = _eps;

        // initialize the solver 
        if (_mkl.dtrnlspbc_init(ref handle,
          ref n,
          ref m,
          x_ptr,                    //Specifies the initial guess for the solution vector x
          lb_ptr,                   //Specifies the bounds for variables in the constrained problem.
          ub_ptr,                   //Specifies the bounds for variables in the constrained problem.
          control_pars_ptr,         //Specifies the vector of input termination metrics.
          ref maxit,                //Specifies the maximum number of iterations that the Trust-Region algorithm can perform.
          ref maxit_inner_loop,     //Specifies the maximum number of iterations that can be performed  in Steihaug Conjugate Gradient method.
          ref rs) != TR_SUCCESS)    //The parameter affects the trust region radius, when rs is -1 - then the radius is taken as a Euclidean norm (norm2) of the initial guess for the solution vector.
        {
          Console.WriteLine("| error in dtrnlspbc_init");
          error = 1;
        }

        // check the correctness and consistency of the newly initialized solver
        else if (_mkl.dtrnlspbc_check(ref handle,
          ref n,                    //Number of components in the solution vector
          ref m,                    //Number of components in the right-hand side vector
          fjac_ptr,                 //gradient
          f_ptr,                    //function
          lb_ptr,                   //The bounds for variables in the constrained problem.
          ub_ptr,                   //The bounds for variables in the constrained problem.
          control_pars_ptr,         //Specifies the vector of input termination metrics.
          info) != TR_SUCCESS)
        {
          Console.WriteLine("| error in dtrnlspbc_init");
          error = 1;
        }
        else if (info[0] != 0 || info[1] != 0 || info[2] != 0 || info[3] != 0)
        {
          Console.WriteLine("| input parameters for dtrnlsp_solve are not valid");
          error = 1;
        }

        // set initial rci_request to zero
        else
        {
          // calculate a solution with the dtrnlspbc_solve routine
          RCI_Request = 0; successful = 0; bool cachedJacobian = false;
          while (successful == 0)
          {
            if (cancel_function != null && cancel_function())
            {
              Console.WriteLine("| cancelled");
              error = 1;
              break;
            }

            if (_mkl.dtrnlspbc_solve(ref handle, f_ptr, fjac_ptr,
              ref RCI_Request) != TR_SUCCESS)
            {
              Console.WriteLine("| error in dtrnlspbc_solve");
              error = 1;
              break;
            }

            Console.WriteLine("RCI_Request: " + RCI_Request.ToString());

            // according to the RCI_Request value we
            // obtain either function value or jacobi matrix 
            if (RCI_Request == -1 || RCI_Request == -2 || RCI_Request == -3 ||
                RCI_Request == -4 || RCI_Request == -5 || RCI_Request == -6)
            {
              successful = 1;

              // If jacobi was not computed directly within customer_objective_function,
              // it must be computed in customer_jacobian_matrix
              // Comment: only if the data has changed
              if (!cachedJacobian)
              {
                objective_jacobi(ref m, ref n, x, fjac);
              }
            }

            if (RCI_Request == 1)
            {
              objective_function(ref m, ref n, x, fvec);
              // Setting of f, data is changed, set cache to false
              cachedJacobian = false;
            }
            if (RCI_Request == 2)
            {
              objective_jacobi(ref m, ref n, x, fjac);
              // Calculation of fjac can be integrated into the customer_objective_function.
              // Comment: Only if both functions use the same data,
              // as for example searching roots of polynomials.
              cachedJacobian = true;
            }
          }
          if (error == 0)
          {
            /**** Get statistics ****/
            if (_mkl.dtrnlspbc_get(ref handle, ref itercount, ref stop_cr, ref r1, ref r2) != TR_SUCCESS)
            {
              Console.WriteLine("| error in dtrnlspbc_get");
              error = 1;
            }

            // delete the created solver 
            if (_mkl.dtrnlspbc_delete(ref handle) != TR_SUCCESS)
            {
              Console.WriteLine("| error in dtrnlspbc_delete");
              error = 1;
            }
          }
          else
          {
            _mkl.dtrnlspbc_delete(ref handle);
          }
        }
      }
      // Handles are released in reverse order of allocation, including both bound arrays.
      gc_ctrl.Free();
      gch_ub.Free();
      gch_lb.Free();
      gch_fjac.Free();
      gch_f.Free();
      gch_x.Free();

      if (error != 0)
      {
        return 1;
      }
      else if (memory_failure == 1)
      {
        Console.WriteLine("| insufficient memory");
        return 1;
      }
      else
      {
        /* check the best solution */
        if (r2 < control_pars[1])
        {
          Console.WriteLine("|         dtrnlspbc..........PASS");
          return 0;
        }
        else
        {
          Console.WriteLine("|         dtrnlspbc..........FAILED");
          return 1;
        }
      }
    }

    /// <summary>
    /// Extended Powell test residuals. Each block of four variables gives four residuals, so a
    /// trailing n % 4 remainder is ignored and m must be at least 4*(n/4).
    /// </summary>
    internal static void extendet_powell(ref int m, ref int n, double[] x, double[] f)
    {
      // function
      for (int i = 0; i < n / 4; i++)
      {
        f[4 * i]  = x[4 * i] + 10.0 * x[4 * i + 1];
        // The constants are sqrt(5) and sqrt(10). For example, the last residual becomes
        // sqrt(10)*(x0-x3)^2.
        f[4 * i + 1] = 2.2360679774998 * (x[4 * i + 2] - x[4 * i + 3]);
        f[4 * i + 2] = (x[4 * i + 1] - 2.0 * x[4 * i + 2]) * (x[4 * i + 1] - 2.0 * x[4 * i + 2]);
        f[4 * i + 3] = 3.1622776601684 * (x[4 * i] - x[4 * i + 3]) * (x[4 * i] - x[4 * i + 3]);
      }
    }

    internal static void extendet_powell_jacobi(ref int m, ref int n, double[] x, double[,] fjac)
    {
      // jacobian
      for (int i = 0; i < n; i++)
        for (int j = 0; j < m; j++)
          fjac[i, j] = 0.0;

      for (int i = 0; i < n / 4; i++)
      {
        fjac[(4 * i),     (4 * i)]          = 1.0;
        fjac[(4 * i) + 1, (4 * i)]          = 10.0;
        fjac[(4 * i) + 2, (4 * i) + 1]      = 2.2360679774998;
        fjac[(4 * i) + 3, (4 * i) + 1]      = -2.2360679774998;
        fjac[(4 * i) + 1, (4 * i) + 2]      = 2.0 * (x[4 * i + 1] - 2.0 * x[4 * i + 2]);
        fjac[(4 * i) + 2, (4 * i) + 2]      = -4.0 * (x[4 * i + 1] - 2.0 * x[4 * i + 2]);
        // 6.3245553203368 is 2*sqrt(10), the derivative of sqrt(10)*(x0-x3)^2 with respect to x0.
        fjac[(4 * i),     (4 * i) + 3]      = 6.3245553203368 * (x[4 * i] - x[4 * i + 3]);
        fjac[(4 * i) + 3, (4 * i) + 3]      = -6.3245553203368 * (x[4 * i] - x[4 * i + 3]);
      }
    }

    /// <summary>
    /// Alternative Jacobian, built by native finite differences over extendet_powell with step 1E-9
    /// instead of analytic derivatives.
    /// </summary>
    internal static void extendet_powell_jacobi2(ref int m, ref int n, double[] x, double[,] fjac)
    {
      double _eps = 1E-9;
      _mkl.djacobi(callback, ref n, ref m, fjac, x, ref _eps);
    }

    /// <summary>
    /// Marshals between native pointers and managed arrays. Each call copies _n inputs in and _m
    /// residuals out.
    /// </summary>
    static void callback(ref int _m, ref int _n, IntPtr _xp, IntPtr _fp)
    {
      double[] _ax = new double[_n];
      Marshal.Copy(_xp, _ax, 0, _n);
      double[] _af = new double[_m];
      extendet_powell(ref _m, ref _n, _ax, _af);
      Marshal.Copy(_af, 0, _fp, _m);
    }
  }
}
