/*
 * Computes chi-squared tail probabilities and their inverse. CumulativeChiSquared turns degrees of
 * freedom and x into a regularized upper incomplete gamma value; the two incomplete gamma routines
 * each hand over to the other where they converge poorly, and both use a log-gamma built from
 * argument shifts, rational approximations and an asymptotic series. The inverse runs bisection
 * over CumulativeChiSquared.
 */
using System;
using SysaNix;

namespace TortaTix.Surveying.Statistics
{
    public static class CPChiSquared
    {
        #region Constantes
        private const double BIGX = 20.0;
        private const double LOG_SQRT_PI = 0.5723649429247001;
        private const double I_SQRT_PI = 0.5641895835477563;
        private const double Z_MAX = 6.0;
        private const double LOGPI = 1.1447298858494002;
        /// <summary>
        /// Relative tolerance that ends the power series and the continued fraction.
        /// </summary>
        private const double MACHEP = 1.1102230246251565e-16;
        private const double MAXLOG = 709.782712893384;
        #endregion

        #region Métodos Estáticos
        // Inversa da função cumulativa, obtida por bissecção
        public static double InverseCumulativeChiSquared(double degreeOfFreedom, double alpha)
        {
            // Seeks the x between these bounds whose tail value is within 1e-8 of alpha; with 2
            // degrees of freedom the tail is exp(-x/2), so alpha 0.05 gives x = -2 ln 0.05 ≈
            // 5.991.
            double inf = 0.000001;
            double sup = 11000;
            double refine = 0.00000001;
            double aux = 0;
            int iter = 1;

            while (true)
            {
                aux = (inf + sup) / 2.0;
                double res = CumulativeChiSquared(degreeOfFreedom, aux);
                
                if (Math.Abs(res - alpha) < refine) break;

                // The tail value falls as x grows, so a result below alpha means x is too large
                // and the upper bound moves down.
                if (res < alpha)
                    sup = aux;
                else
                    inf = aux;

                ++iter;
            }

            return aux;
        }

        // Função cumulativa baseada na função gama incompleta complementada
        public static double CumulativeChiSquared(double degreeOfFreedom, double xValue)
        {
            // Negative x or fewer than one degree of freedom yields 0.
            if (xValue < 0 || degreeOfFreedom < 1) return 0.0;

            // The chi-squared upper tail for k degrees of freedom is the upper incomplete gamma at
            // k/2 and x/2, so the result is the probability of exceeding xValue, falling from 1
            // toward 0 as xValue grows.
            return CPChiSquared.ComplementedIncompleteGammaFunction(degreeOfFreedom / 2.0, xValue / 2.0);
        }

        private static double ComplementedIncompleteGammaFunction(double valA, double valX)
        {
            double big = 4.503599627370496e15;
            double biginv = 2.22044604925031308085e-16;


            /* Check the domain */
            if (valX <= 0 || valA <= 0)
                return ( 1.0 );


            try
            {
                // Below x = 1 or below a the power series converges quickly, so one minus the
                // lower part is used; IncompleteGammaFunction never calls back in that range,
                // which bounds the recursion.
                if (valX < 1.0 || valX < valA)
                    return (1.0 - IncompleteGammaFunction(valA, valX));

                /* Compute  x**a * exp(-x) / gamma(a)  */
                double ax = valA * Math.Log(valX) - valX - GammaFunctionNaturalLogarithm(valA);
                // Below this log value Math.Exp underflows, so the tail is taken as zero.
                if (ax < -709.782712893384)
                    return 0.0;

                ax = Math.Exp(ax);

                /* continued fraction */
                double y = 1.0 - valA;
                double z = valX + y + 1.0;

                double c = 0.0;
                double pk3 = 1.0;
                double qk3 = valX;
                double pk4 = valX + 1.0;
                double qk4 = z * valX;

                double ans = pk4 / qk4;
                double pk2, qk2;

                double r, t;

                do
                {
                    c += 1.0;
                    y += 1.0;
                    z += 2.0;

                    r = y * c;

                    pk2 = pk4 * z - pk3 * r;
                    qk2 = qk4 * z - qk3 * r;

                    // A zero denominator skips the update and sets t to 1 so the loop goes on.
                    if (qk2 != 0.0)
                    {
                        r = pk2 / qk2;
                        t = Math.Abs((ans - r) / r);
                        ans = r;
                    }
                    else
                        t = 1.0;

                    pk3 = pk4;
                    pk4 = pk2;
                    qk3 = qk4;
                    qk4 = qk2;

                    // Scaling p and q by the same factor keeps every ratio pk/qk while keeping the
                    // numbers from overflowing.
                    if (Math.Abs(pk2) > big)
                    {
                        pk3 *= biginv;
                        pk4 *= biginv;
                        qk3 *= biginv;
                        qk4 *= biginv;
                    }
                } while (t > MACHEP);

                return ( ans * ax );
            }
            catch(Exception ex)
            {
                // Any failure, such as OverflowException from the log-gamma, is shown to the user
                // and yields +∞ instead of propagating.
                CPUserMessage.ShowError(ex.Message, 
                                        "CPChiSquared - ComplementedIncompleteGammaFunction()");
                return double.PositiveInfinity;
            }   
        }

        private static double IncompleteGammaFunction(double valA, double valX)
        {
            /* left tail of incomplete gamma function
             *
             *          inf.      k
             *   a  -x   -       x
             *  x  e     >   ----------
             *           -     -
             *          k=0   | (a+k+1)
             *
             */

            if (valX <= 0 || valA <= 0)
                return( 0.0 );

            // Mirror of the test in the upper routine: above both 1 and a it uses one minus the
            // continued-fraction result.
            if (valX > 1.0 && valX > valA)
                return ( 1.0 - ComplementedIncompleteGammaFunction(valA, valX) );

            /* Compute  x**a * exp(-x) / gamma(a+1)  */
            double ax = valA * Math.Log(valX) - valX - GammaFunctionNaturalLogarithm(valA);
            if (ax < -709.782712893384)
                return 0.0;

            ax = Math.Exp(ax);

            /* power series */
            double r = valA;
            double c = 1.0;
            double ans = 1.0;

            // Each step multiplies the term by x/(a+k), giving x^k / ((a+1)…(a+k)), and stops once
            // a term is below MACHEP relative to the sum.
            do
            {
                r += 1.0;
                c *= valX / r;
                ans += c;
            } while (c / ans > MACHEP);

            // The prefactor used Γ(a); dividing by a turns it into Γ(a+1), since Γ(a+1) = aΓ(a).
            return (ans * ax / valA);
        }

        /// <summary>
        /// Returns ln|Γ(x)|, throwing OverflowException at zero and the negative integers and for
        /// huge arguments.
        /// </summary>
        private static double GammaFunctionNaturalLogarithm(double valX)
        {
            double[] A = {
			    8.11614167470508450300E-4, -5.95061904284301438324E-4,
			    7.93650340457716943945E-4, -2.77777777730099687205E-3,
			    8.33333333333331927722E-2
		    };

            double[] P = {
			-1378.25152569120859100,
			-38801.6315134637840924,
			-331612.992738871184744,
			-1162370.97492762307383,
			-1721737.00820839662146,
			-853555.664245765465627
		    };

            double[] Q = {
			-351.815701436523470549,
			-17064.2106651881159223,
			-220528.590553854454839,
			-1139334.44367982507207,
			-2532523.07177582951285,
			-2018891.41433532773231
		    };

            double valZ, valE, valQ, valW;

            /* Negative argument.  */
            if (valX < -34.0)
            {
                // Below -34 the reflection formula is used, ln|Γ(x)| = ln π - ln(q·sin(πz)) - ln
                // Γ(q), with q = -x and z the distance from q to its nearest integer; an integer q
                // is a pole.
                valQ = -valX;
                valW = GammaFunctionNaturalLogarithm(valQ);
                valE = Math.Floor(valQ);

                if (valE == valQ) throw new OverflowException();

                valZ = valQ - valE;
                if (valZ > 0.5)
                {
                    valE += 1.0;
                    valZ = valE - valQ;
                }

                valZ = valQ * Math.Sin(Math.PI * valZ);
                if (valZ == 0.0) throw new OverflowException();

                valZ = LOGPI - Math.Log(valZ) - valW;
                return valZ;
            }


            /* Subtract argument of 2,3,4,5,6,7,8,9,10,11,12 and 13 from x1.
             * Arguments of 1,14, or more are unchanged. */

            if (valX < 13.0)
            {
                // Shifts x into [2, 3) by Γ(x+1) = xΓ(x), gathering the factors in valZ; x = 5
                // reaches x = 2 with valZ = 4·3·2 = 24, and ln 24 = ln Γ(5).
                valZ = 1.0;
                while (valX >= 3.0)
                {
                    valX -= 1.0;
                    valZ *= valX;
                }

                while (valX < 2.0)
                {
                    if (valX == 0.0) throw new OverflowException();

                    valZ /= valX;
                    valX += 1.0;
                }

                if (valZ < 0.0) valZ = -valZ;

                if (valX == 2.0) return Math.Log(valZ);

                valX -= 2.0;
                // For x in (2, 3) the rest is (x-2)·P(x-2)/Q(x-2), added to ln valZ.
                valE = valX * EvaluatePolynomial(valX, P, 5) /
                        EvaluatePolynomial_A(valX, Q, 6);

                return Math.Log(valZ) + valE;
            }

            /* x1 is large enough to avoid overflow in the calculation of x2 * log( x2 )
             */
            if (valX > 2.556348e305)
                throw new OverflowException();

            // Stirling's form (x - 1/2) ln x - x + ln√(2π); above 1e8 the correction terms fall
            // below double precision and are skipped.
            double valQ2 = (valX - .5) * Math.Log(valX) - valX + .9189385332046728;

            /* Asymptotic expansion 
             */
            if (valX > 100000000.0)
                return valQ2;

            // The correction is a series in 1/x²; from 1000 up three terms are written out, below
            // that polynomial A is used.
            double valP = 1 / (valX * valX);
            if (valX >= 1000.0)
                valQ2 += ((7.9365079365079365079365e-4 * valP
        			    - 2.7777777777777777777778e-3) * valP
        				    + 0.0833333333333333333333) / valX;
            else
            {
                valQ2 += EvaluatePolynomial(valP, A, 4) / valX;
            }

            return valQ2;
        }

        /// <summary>
        /// Horner's rule over gN + 1 coefficients, highest degree first; x = 2 with {1, 3, 5} and
        /// gN = 2 gives (1·2 + 3)·2 + 5 = 15.
        /// </summary>
        private static double EvaluatePolynomial(double valX, double[] matCoef, int gN)
        {
            double x = matCoef[0];

            for (int gI = 1; gI <= gN; gI++)
            {
                x = x * valX + matCoef[gI];
            }

            return x;
        }

        /// <summary>
        /// Like EvaluatePolynomial but with an implied leading coefficient of 1 and gN
        /// coefficients, giving x^gN + c0·x^(gN-1) + … + c(gN-1).
        /// </summary>
        private static double EvaluatePolynomial_A(double valX, double[] matCoef, int gN)
        {
            double x = valX + matCoef[0];

            for (int gIndex = 1; gIndex < gN; gIndex++)
            {
                x = x * valX + matCoef[gIndex];
            }

            return x;
        }
        #endregion
    }
}
