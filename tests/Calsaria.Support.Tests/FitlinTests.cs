/*
 * Fits samples of 2·cos x − 3·sin x + 1.5 with Fitlin and the SinToApproximate basis. Checks the
 * coefficients, chi-square, evaluation at a new x, how sigmas weigh chi-square, the folding of the
 * sin/cos pair into amplitude and phase, and the singular-matrix error. X holds 40 points from 0
 * to 19.5, set once in the static constructor and shared by all tests.
 */
using System;
using Calsaria.Support.Maths;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// Linear least-squares fits.
    /// </summary>
    public class FitlinTests
    {
        private static double Model(double x)
        {
            return 2 * Math.Cos(x) - 3 * Math.Sin(x) + 1.5;
        }

        private static double[] X = new double[40];

        static FitlinTests()
        {
            for (int i = 0; i < X.Length; i++)
            {
                X[i] = i * 0.5;
            }
        }

        [Fact]
        public void FitsAKnownModel()
        {
            double[] y = new double[X.Length];
            for (int i = 0; i < X.Length; i++)
            {
                y[i] = Model(X[i]);
            }
            // Null sigmas give an unweighted fit, and A comes out in the order cos x, sin x, 1.
            Fitlin fit = new Fitlin(X, y, null, Fitlin.SinToApproximate);
            fit.Fit();

            Assert.Equal(2, fit.A[0], 9);
            Assert.Equal(-3, fit.A[1], 9);
            Assert.Equal(1.5, fit.A[2], 9);
            // Exact data leaves no residual, so chi-square is 0.
            Assert.Equal(0, fit.Chisq, 12);
            Assert.Equal(Model(1.234), fit.CalculatePoint(1.234), 9);
        }

        [Fact]
        public void SigmasWeighChisq()
        {
            double[] y = new double[X.Length];
            double[] sig = new double[X.Length];
            for (int i = 0; i < X.Length; i++)
            {
                // Adds noise of +0.1 and -0.1 alternately, so chi-square is no longer zero.
                y[i] = Model(X[i]) + (i % 2 == 0 ? 0.1 : -0.1);
                // Each residual is divided by 0.5, so each squared term is 4 times larger. Equal
                // sigmas leave the coefficients unchanged.
                sig[i] = 0.5;
            }
            Fitlin unweighted = new Fitlin(X, y, null, Fitlin.SinToApproximate);
            unweighted.Fit();
            Fitlin weighted = new Fitlin(X, y, sig, Fitlin.SinToApproximate);
            weighted.Fit();

            Assert.True(unweighted.Chisq > 0.1);
            Assert.Equal(4 * unweighted.Chisq, weighted.Chisq, 9);
            Assert.Equal(unweighted.A[1], weighted.A[1], 9);
        }

        [Fact]
        public void TransformsSinParameters()
        {
            Fitlin fit = new Fitlin(X, X, null, Fitlin.SinToApproximate);
            // Folds a·cos x + b·sin x into amplitude·sin(x + phase): 1 and -1 give -√2 and -π/4,
            // since -√2·sin(x − π/4) = cos x − sin x. The constant is passed through.
            double[] folded = fit.TransformSinParameters(new double[] { 1, -1, 7 });
            Assert.Equal(-Math.Sqrt(2), folded[0], 12);
            Assert.Equal(-Math.PI / 4, folded[1], 12);
            Assert.Equal(7, folded[2]);
            Assert.Equal(Math.PI / 4, fit.TransformSinParameters(new double[] { 1, 1, 7 })[1], 12);
            // A zero pair gives a zero amplitude and phase; a pure sine of 2 gives amplitude 2 and
            // phase 0.
            Assert.Equal(new double[] { 0, 0, 7 }, fit.TransformSinParameters(new double[] { 0, 0, 7 }));
            Assert.Equal(new double[] { 2, 0, 7 }, fit.TransformSinParameters(new double[] { 0, 2, 7 }));
        }

        [Fact]
        public void SingularSystemThrows()
        {
            // Both basis functions are 1, so the normal matrix is singular and Fit throws a plain
            // Exception with this message.
            Fitlin fit = new Fitlin(X, X, null, x => new double[] { 1, 1 });
            Exception e = Assert.Throws<Exception>(() => fit.Fit());
            Assert.Equal("gaussj: Singular Matrix", e.Message);
        }
    }
}
