/*
 * Fits data points to a model that is a linear combination of basis functions, using weighted
 * linear least squares. The caller supplies x, y, optional per-point standard deviations and a
 * Funcs delegate that returns the basis values at one x; the constructor sizes the coefficient,
 * covariance and free-flag arrays from the length of that vector. Fit builds the normal equations
 * for the free parameters and solves them with GaussJ, which also leaves the inverse matrix in
 * place. It then stores the coefficients in A, computes Chisq and spreads the inverse into CoVar.
 * CalculatePoint evaluates the fitted model, and the static ...ToApproximate methods supply
 * ready-made trigonometric bases.
 */
namespace Calsaria.Support.Maths
{
    using System;

    public class Fitlin
    {
        /// <summary>
        /// Returns the basis function values at one x; the array length fixes the number of fitted
        /// parameters, and entry i pairs with coefficient A[i].
        /// </summary>
        public delegate double[] Funcs(double xValue);

        public Funcs Function { get; private set; }
        public double[] A { get; private set; }
        /// <summary>
        /// After Fit, the covariance of the coefficients in original parameter order; rows and
        /// columns of held parameters are zero.
        /// </summary>
        public double[,] CoVar { get; private set; }
        /// <summary>
        /// Sum over all points of ((y - model) / sig) squared; e.g. y = 3, model 2.5, sig 0.5 adds
        /// 1.
        /// </summary>
        public double Chisq { get; private set; }

        private int _dataPointsCount;
        private int _functionsCount;
        private double[] _x;
        private double[] _y;
        private double[] _sig;
        /// <summary>
        /// True for each parameter Fit solves for; false marks a parameter held at its current A
        /// value.
        /// </summary>
        private bool[] _ia;

        /// <summary>
        /// Predefined function implementing the model 'y = a * cos(x) + b * sin(x) + c'
        /// Sample summary:
        ///	x = (0.00, 1.57, 3.14, 4.71, 6.28, 7.85, 9.42, 10.99, 12.56, 14.14, 15.70, 17.28, 18.84, 20.42,
        ///	22.00, 23.56, 25.13, 26.71, 28.28, 29.84, 31.42, 33.00, 34.56, 36.14, 37.70, 39.28,
        ///	40.84, 42.42, 44.00, 45.56, 47.14, 48.70, 50.26, 51.84, 53.40, 54.98, 56.54, 58.12, 59.68, 61.26)
        ///	
        ///	y = ( 15.72, 12.82, 8.88, 4.72, 2.32, 1.98, 2.16,  4.24, 7.12, 11.32, 
        ///	      14.28, 17.70, 19.16, 22.32, 23.74, 25.16, 27.42, 28.24, 29.30, 29.12, 
        ///	      29.60, 28.26, 28.60, 25.56, 25.12, 23.38, 21.98, 19.84, 19.46, 16.72, 
        ///	      14.32, 11.82,  8.56,  5.16,  2.62,  2.22,  2.26, 3.12,  4.05,  8.84, 13.40)
        ///	
        ///	sig == undefined<double []>
        /// </summary>
        public static double[] SinToApproximate(double x)
        {
            // Basis order is cos, sin, constant, so after a fit A[2] is the offset.
            double[] v = new double[3];
            v[0] = Math.Cos(x);
            v[1] = Math.Sin(x);
            v[2] = 1;
            return v;
        }

        /// <summary>
        /// Predefined function implementing the model 
        /// 'y = a * cos(x) + b * sin(x) + c * cos(2x) + d * sin(2x) + e'
        /// 
        /// Sample summary:
        ///	x = ( 0.000,  1.571,  3.142,  4.712, 6.283, 7.854, 9.425, 10.996, 12.566, 14.137, 15.708, 17.279, 
        ///	18.850, 20.420, 21.991, 23.562, 25.133, 26.704, 28.274, 29.845, 31.416, 32.987, 34.558, 36.129, 
        ///	37.699, 39.270, 40.841, 42.412, 43.982, 45.553, 47.124, 48.695, 50.266, 51.836, 53.407, 54.978, 
        ///	56.549, 58.120, 59.690, 61.261)
        ///	
        ///	y = (1.573, 0.585, -0.280, -0.750, -1.052, -1.254, -1.168, -0.783, -0.303,  0.334,
        ///	1.078, 1.676,  2.138,  2.160,  2.079,  1.514,  1.069,  0.431, -0.077, -0.679,
        ///	-1.197, -1.584, -1.897, -2.030, -2.041, -1.673, -1.176, -0.821, -0.281,  0.233, 
        ///	1.287,  1.839,  2.003,  2.265,  1.898,  1.977,  1.524,  0.824,  0.459,  0.488)
        ///	
        ///	sig == undefined<double []>
        /// </summary>
        public static double[] Sin2ToApproximate(double x)
        {
            // Fitted coefficients follow this returned order: A[0] cos x, A[1] sin x, A[2]
            // constant, A[3] cos 2x, A[4] sin 2x.
            double[] v = new double[5];
            v[0] = Math.Cos(x);
            v[1] = Math.Sin(x);
            v[2] = 1;
            v[3] = Math.Cos(2 * x);
            v[4] = Math.Sin(2 * x);
            return v;
        }

        /// <summary>
        /// Predefined function implementing the model 
        /// 'y = a * cos(x) + b * sin(x) + c + d * cos(2x) + e * sin(2x) + f * cos(3x) + g * sin(3x) + h * x'
        /// 
        /// Sample summary:
        ///	x = ( 0.00, 1.57, 3.14, 4.71, 6.28, 7.85, 9.42, 10.99, 12.56, 14.14, 15.70, 17.28, 18.84, 20.42, 22.00,
        ///	 23.56, 25.13, 26.71, 28.28, 29.84, 31.42, 33.00, 34.56, 36.14, 37.70, 39.28, 40.84, 42.42, 44.00, 45.56,
        ///	  47.14, 48.70, 50.26, 51.84, 53.40, 54.98, 56.54, 58.12, 59.68, 61.26)
        ///	  
        /// y = ( 15.72,  12.82,   8.88,   4.72,  2.32,  1.98,  2.16,  4.24,  7.12, 11.32, 14.28, 17.70, 19.16,
        /// 22.32,  23.74, 25.16, 27.42, 28.24, 29.30, 29.12, 29.60,  28.26, 28.60, 25.56, 25.12, 23.38, 21.98,
        /// 19.84,  19.46,  16.72,  14.32,  11.82,  8.56,  5.16,  2.62,  2.22,  2.26,  3.12,  4.05,  8.84, 13.40)
        ///	
        ///	sig == undefined<double []>
        /// </summary>
        public static double[] Sin3ToApproximate(double x)
        {
            // Order: A[0..1] first harmonic, A[2] constant, A[3..4] second harmonic, A[5..6] third
            // harmonic, A[7] linear trend in x.
            double[] v = new double[8];
            v[0] = Math.Cos(x);
            v[1] = Math.Sin(x);
            v[2] = 1;
            v[3] = Math.Cos(2 * x);
            v[4] = Math.Sin(2 * x);
            v[5] = Math.Cos(3 * x);
            v[6] = Math.Sin(3 * x);
            v[7] = x;
            return v;
        }


        /// <summary>
        /// uses a given function to calculate the best fit y value for the given x value
        /// </summary>
        public double CalculatePoint(double x, Funcs function)
        {
            double y = 0;
            double[] v = function.Invoke(x);
            // Loops over A.Length, so the given function must return at least that many values;
            // e.g. A = (2, 1, 5) with SinToApproximate at x = 0 gives 2·1 + 1·0 + 5 = 7.
            for (int i = 0; i < A.Length; i++)
            {
                y += A[i] * v[i];
            }
            return y;
        }

        /// <summary>
        /// uses the function provided in class constructor to calculate the best fit y value for the given x value
        /// </summary>
        public double CalculatePoint(double x)
        {
            // Uses the delegate from the constructor, the same basis Fit used to produce A.
            return CalculatePoint(x, Function);
        }

        /// <summary>
        /// Transforms the result from a fit using 'sin(x)' to the equivalent 'A.cos(x + w)'
        /// </summary>
        public double[] TransformSinParameters(double[] a)
        {
            // Only indexes 0 to 2 are filled; any further entries in the result stay zero.
            double[] vals = new double[a.Length];

            // With both coefficients zero, amplitude and phase are both returned as 0 and no phase
            // is computed.
            if (a[0] == 0 && a[1] == 0)
            {
                vals[0] = a[0];
                vals[1] = a[1];
            }
            else
            {
                // For a = (1, 1, c): r = atan2(1, 1) = pi/4 and vals[0] = 1 * sin(pi/4) + 1 *
                // cos(pi/4), about 1.414.
                double r = Math.Atan2(a[0], a[1]);
                // Folding r into [-pi/2, pi/2] flips the signs of sin r and cos r, so the
                // amplitude below comes out negative; e.g. a = (1, -1): r = 3pi/4 becomes -pi/4
                // and vals[0] is about -1.414.
                if (r < -0.5 * Math.PI)
                {
                    r = r + Math.PI;
                }
                else if (r > 0.5 * Math.PI)
                {
                    r = r - Math.PI;
                }
                // Before folding sin r = a0/R and cos r = a1/R, so this gives R = sqrt(a0² + a1²)
                // (or -R after folding), and a0·cos x + a1·sin x equals vals[0]·sin(x + vals[1]).
                vals[0] = a[0] * Math.Sin(r) + a[1] * Math.Cos(r);
                vals[1] = r;
            }
            vals[2] = a[2];
            return vals;
        }

        public Fitlin(double[] xx, double[] yy, double[] ssig, Funcs function)
        {
            // The arrays are stored by reference, not copied; xx must hold at least one point
            // because the basis length is read from Function(_x[0]).
            _dataPointsCount = xx.Length;
            _x = xx;
            _y = yy;
            _sig = ssig;
            this.Function = function;

            if (_sig == null)
            {
                // Without sigmas every point gets weight 1, which makes the fit ordinary
                // unweighted least squares and Chisq a plain sum of squared residuals.
                _sig = new double[_x.Length];
                for (int i = 0; i < _sig.Length; i++)
                {
                    _sig[i] = 1.0;
                }
            }

            _functionsCount = this.Function(_x[0]).Length;
            A = new double[_functionsCount];

            CoVar = new double[_functionsCount, _functionsCount];

            // Every parameter starts free, and A starts at zeros.
            _ia = new bool[_functionsCount];
            for (int i = 0; i < _functionsCount; i++)
            {
                _ia[i] = true;
            }
        }

        /// <summary>
        /// Fixes parameter i at val: Fit then subtracts its term from each y and leaves it out of
        /// the solve.
        /// </summary>
        private void Hold(int i, double val)
        {
            _ia[i] = false;
            A[i] = val;
        }

        /// <summary>
        /// Returns parameter i to the set Fit solves for; the next Fit overwrites its A value.
        /// </summary>
        private void Free(int i)
        {
            _ia[i] = true;
        }

        private double SQR(double val)
        {
            return val * val;
        }

        private void SWAP(ref double a, ref double b)
        {
            double swp = a;
            a = b;
            b = swp;
        }

        /// <summary>
        /// Linear equation solution by Gauss-Jordan elimination.
        /// </summary>
        /// <param name="a">returns the modified from input (data in upper half destroyed)</param>
        /// <param name="b">input: matrix containing m right hand sides; returns: updated matrix of solutions</param>
        private void GaussJ(ref double[,] a, ref double[,] b)
        {
            // Full pivoting: each pass picks the largest remaining element among rows and columns
            // not yet used, moves it onto the diagonal by a row swap and eliminates its column
            // from every other row. Setting the pivot slot to 1 before scaling makes a end up
            // holding its own inverse, with b holding the solutions.
            int i = -1, icol = -1, irow = -1, j;
            int n = a.GetLength(0);
            int m = b.GetLength(1);

            double big, dum, pivinv;
            int[] indxc = new int[n];
            int[] indxr = new int[n];
            int[] ipiv = new int[n];

            // ipiv[j] counts how often column j has served as pivot; 0 means it is still
            // available.
            for (j = 0; j < n; j++) ipiv[j] = 0;

            for (i = 0; i < n; i++)
            {
                big = 0.0;
                for (j = 0; j < n; j++)
                {
                    if (ipiv[j] != 1)
                    {
                        int k;
                        for (k = 0; k < n; k++)
                        {
                            if (ipiv[k] == 0)
                            {
                                // Using >= lets a zero element still be chosen when everything
                                // left is zero, so irow and icol are always set and the singular
                                // check below fires.
                                if (Math.Abs(a[j, k]) >= big)
                                {
                                    big = Math.Abs(a[j, k]);
                                    irow = j;
                                    icol = k;
                                }
                            }
                        }
                    }
                }

                ++(ipiv[icol]);

                // The swap is applied to a and b alike so the pivot lands at a[icol, icol]; the
                // row and column pair is recorded so the column order can be restored later.
                if (irow != icol)
                {
                    int l;
                    for (l = 0; l < n; l++)
                    {
                        SWAP(ref a[irow, l], ref a[icol, l]);
                    }

                    for (l = 0; l < m; l++)
                    {
                        SWAP(ref b[irow, l], ref b[icol, l]);
                    }
                }

                indxr[i] = irow;
                indxc[i] = icol;

                // A zero pivot means no nonzero element remained, so the matrix has no inverse.
                if (a[icol, icol] == 0)
                {
                    throw new Exception("gaussj: Singular Matrix");
                }

                // e.g. a = [[2]], b = [[6]]: pivinv = 0.5, a becomes [[0.5]], the inverse, and b
                // becomes [[3]].
                pivinv = 1.0 / a[icol, icol];
                a[icol, icol] = 1.0;
                for (int l = 0; l < n; l++)
                {
                    a[icol, l] *= pivinv;
                }
                for (int l = 0; l < m; l++)
                {
                    b[icol, l] *= pivinv;
                }

                // Clears the pivot column from every other row, applying the same row operation to
                // b.
                for (int ll = 0; ll < n; ll++)
                {
                    if (ll != icol)
                    {
                        dum = a[ll, icol];
                        a[ll, icol] = 0.0;
                        int l;
                        for (l = 0; l < n; l++)
                        {
                            a[ll, l] -= a[icol, l] * dum;
                        }
                        for (l = 0; l < m; l++)
                        {
                            b[ll, l] -= b[icol, l] * dum;
                        }
                    }
                }
            }
            // Row swaps during elimination show up as column swaps of the inverse; undoing them in
            // reverse order restores the original columns. b needs no such step.
            for (int l = n - 1; l >= 0; l--)
            {
                if (indxr[l] != indxc[l])
                {
                    int k;
                    for (k = 0; k < n; k++)
                    {
                        SWAP(ref a[k, indxr[l]], ref a[k, indxc[l]]);
                    }
                }
            }
        }

        /// <summary>
        /// Linear least squares fit of a set of N_PTS points in arrays xx and yy.
        /// </summary>
        public void Fit()
        {
            int i, j, k, l;
            int m = 0;
            double sig2i, sum, ym, wt;
            double[] afunc = new double[_functionsCount];

            for (j = 0; j < _functionsCount; j++)
            {
                if (_ia[j])
                {
                    m++;
                }
            }
            // With every parameter held there is nothing to solve.
            if (m == 0) throw new Exception("lfit: no parameters to be fitted");

            // temp is the m×m normal-equation matrix, the sum of f_j·f_k / sig² over points, and
            // beta is the right-hand side, the sum of y·f_j / sig²; both cover only free
            // parameters, kept in their original order.
            double[,] temp = new double[m, m];
            double[,] beta = new double[m, 1];

            for (i = 0; i < _dataPointsCount; i++)
            {
                afunc = Function(_x[i]);
                ym = _y[i];

                // Held parameters move to the left side: their fixed terms are subtracted from y
                // before it is accumulated.
                if (m < _functionsCount)
                {
                    for (j = 0; j < _functionsCount; j++)
                    {
                        if (!_ia[j])
                        {
                            ym -= A[j] * afunc[j];
                        }
                    }
                }

                sig2i = 1.0 / SQR(_sig[i]);

                j = 0;
                for (int icol = 0; icol < _functionsCount; icol++)
                {
                    if (_ia[icol])
                    {
                        wt = afunc[icol] * sig2i;
                        k = 0;
                        // Only the lower triangle (l <= icol) is accumulated; the loop after the
                        // point loop mirrors it into the upper half.
                        for (l = 0; l <= icol; l++)
                        {
                            if (_ia[l])
                            {
                                temp[j, k++] += wt * afunc[l];
                            }
                        }
                        beta[j++, 0] += ym * wt;
                    }
                }
            }
            for (j = 1; j < m; j++)
            {
                k = 0;
                for (; k < j; k++)
                {
                    temp[k, j] = temp[j, k];
                }
            }

            // Perform the linear equation system solver (Gauss-Jordan elimination)
            GaussJ(ref temp, ref beta);

            // GaussJ left the solutions in beta, packed by free index; j walks them back to their
            // original positions and leaves held entries of A as Hold set them.
            j = 0;
            for (int icol = 0; icol < _functionsCount; icol++)
            {
                if (_ia[icol])
                {
                    this.A[icol] = beta[j++, 0];
                }
            }

            Chisq = 0.0;

            // Chisq uses all coefficients, held ones included.
            for (i = 0; i < _dataPointsCount; i++)
            {
                afunc = Function(_x[i]);
                sum = 0.0;
                for (j = 0; j < _functionsCount; j++)
                {
                    sum += this.A[j] * afunc[j];
                }
                Chisq += SQR((_y[i] - sum) / _sig[i]);
            }

            // Update covariance matrix
            i = 0; for (; i < m; i++) { j = 0; for (; j < m; j++) { this.CoVar[i, j] = temp[i, j]; } }
            // The top-left m×m block of CoVar now holds the inverse of the normal matrix, the
            // covariance of the free parameters; rows and columns from m onward are zeroed.
            i = m; for (; i < _functionsCount; i++) { j = 0; for (; j < i + 1; j++) this.CoVar[i, j] = this.CoVar[j, i] = 0.0; }
            // Walking from the last parameter down, each free parameter's row and column are
            // swapped from packed slot k to its own index j, pushing zeros into held slots; e.g.
            // with three parameters and parameter 1 held, slot 1 moves to 2, slot 0 stays put, and
            // row and column 1 stay zero.
            k = m - 1; j = _functionsCount - 1; for (; j >= 0; j--)
            {
                if (_ia[j])
                {
                    l = 0; for (; l < _functionsCount; l++) { SWAP(ref this.CoVar[l, k], ref this.CoVar[l, j]); }
                    i = 0; for (; i < _functionsCount; i++) { SWAP(ref this.CoVar[k, i], ref this.CoVar[j, i]); }
                    k--;
                }
            }
        }
    }
}
