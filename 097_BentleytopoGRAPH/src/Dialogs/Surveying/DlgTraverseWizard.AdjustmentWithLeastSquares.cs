using System;
using System.Windows.Forms;
using System.Drawing;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.General;
using TortaTix.Equation;
using Janus.Windows.EditControls;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.Civil;
using Bentley.topoGRAPH.Support;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public partial class DlgTraverseWizard : DlgParent
    {
        #region // Variables for the Least Square
        /// <summary>
        /// Set from NumberOfStation. Stations are indexed 0..n-1; stations 0 and n-1 get no
        /// unknowns, so only interior stations are adjusted.
        /// </summary>
        public int ma_nSizePol { get; set; }										// number of points

        /// <summary>
        /// Two columns per interior station: station k (1..n-2) owns column (k-1)*2 for X and the
        /// next column for Y. With 5 stations this gives 6.
        /// </summary>
        public int ma_numParametrosPlan { get; set; }								// number of parameters from the horizontal block
        /// <summary>
        /// One elevation unknown per interior station.
        /// </summary>
        public int ma_numParametrosAlt { get; set; }								// number of parameters from the vertical block
        /// <summary>
        /// One distance per side plus one horizontal angle per station, i.e. 2n-1. Rows 0..sides-1
        /// hold distances and the following rows hold angles, in both the weights and constants
        /// matrices.
        /// </summary>
        public int ma_nObservacao { get; set; }									// number of observations

        // Planimetrical Block
        public Matrix PlanimetricWeightsMatrix { get; set; }							// Weights Matrix
        public Matrix PlanimetricConstantsMatrix { get; set; }							// Constants Matrix
        public Matrix JacobianMatrix { get; set; }										// Jacobian Matrix
        /// <summary>
        /// Kept after the last solve so the variance-covariance step can read it.
        /// </summary>
        public Matrix PlanimetricInvertedNormalMatrix { get; set; }					// Normal Matirx - coefficients matrix for unknowns
        public Matrix PlanimetricSolutionMatrix { get; set; }							// Unknowns Matrix

        /// <summary>
        /// Starts at -1 so the first pass runs with 0. ApplyCorrections compares it against
        /// MaximumIteration.
        /// </summary>
        public int NumberOfIteration { get; set; }								// number of iteration

        // Vertical Block
        public Matrix AltimetricalCoefficientsMatrix { get; set; }						// Coefficients Matrix 
        public Matrix AltimetricalConstantsMatrix { get; set; }						// Constant Matrix
        public Matrix AltimetricalWeightsMatrix { get; set; }							// Weights Matrix
        public Matrix AltimetricalInvertedNormalMatrix { get; set; }					// Normal Matirx - coefficients matrix for unknowns
        public Matrix AltimetricalSolutionMatrix { get; set; }                        // Unkowns Matrix

        /// <summary>
        /// Reset to false at the start of every LeastSquareTraverseAdjustment run.
        /// </summary>
        public bool AltimetricalSystemSolved { get; set; }
        #endregion

        #region // Methods that implement the Least Square Method (planimetric and altimetrical blocks)
        public bool LeastSquareTraverseAdjustment()
        {
            // Worked example: 5 stations give 4 sides, 6 planimetric and 3 altimetric unknowns,
            // and 9 observations. The degree of freedom 2s+1-2(s-1) simplifies to 3 for any side
            // count s.
            ma_nSizePol = NumberOfStation;
            traverseObj.NumberOfAngles = ma_nSizePol;
            traverseObj.NumberOfSides = traverseObj.NumberOfAngles - 1;
            ma_numParametrosPlan = (traverseObj.NumberOfSides - 1) * 2;
            ma_numParametrosAlt = (traverseObj.NumberOfSides - 1);
            ma_nObservacao = (traverseObj.NumberOfAngles + traverseObj.NumberOfSides);
            traverseObj.PlanimetricDegreeOfFreedom = 2 * traverseObj.NumberOfSides + 1 - 2 * (traverseObj.NumberOfSides - 1);

            // Clearing these keeps an earlier run's altimetric results from surviving when the
            // altimetric step is skipped or returns early.
            AltimetricalSystemSolved = false;
            AltimetricalInvertedNormalMatrix = null;
            AltimetricalSolutionMatrix = null;

            // The altimetric adjustment runs before the planimetric one, and its failure returns
            // false before any planimetric work.
            if (checkDistributeAltimetrical.Checked)
            {
                if (!LeastSquareAltimetricalAdjustment())
                    return false;
            }

            return LeastSquarePlanimetricAdjustment();
        }

        public bool LeastSquarePlanimetricAdjustment()
        {
            // The phase is chosen by the same UTM test that BuildPlanimetricConstantsMatrix uses
            // to pick planar or horizontal observations.
            ApproximateCoordinates(collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM ? Phase.Planar : Phase.Local);

            // Weights depend only on the stations' standard errors, so they are built once,
            // outside the iteration loop.
            if (!BuildPlanimetricWeightsMatrix()) return false;

            bool repeatCondition = true;

            try
            {
                // Allocated once and reused by every pass. The constants matrix is re-initialized
                // each pass, and the Jacobian entries are rewritten at the same positions.
                PlanimetricConstantsMatrix = new Matrix(ma_nObservacao, 1);
                JacobianMatrix = new Matrix(ma_nObservacao, ma_numParametrosPlan);
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - LeastSquarePlanimetricAdjustment()", "Attention", null, MessageBoxButtons.OK);
                return false;
            }

            NumberOfIteration = -1;

            // Clear all avaiable residuals.
            ClearPlanimetricResiduals();
            // ApplyCorrections adds each pass's corrections into Residuals, so clearing them first
            // leaves each interior station's total shift from its starting coordinates once the
            // loop ends.
            while (repeatCondition)
            {
                NumberOfIteration += 1;
                // Short-circuit order matters: the constants and Jacobian are both evaluated at
                // the coordinates left by the previous pass before solving. Any false ends the
                // adjustment with false.
                if (BuildPlanimetricConstantsMatrix() && BuildJacobianMatrix() && SolvePlanimetricSystem())
                {
                    // ApplyCorrections returns true when another pass is needed. It returns false
                    // once a termination criterion is met (corrections within the minimum, or the
                    // maximum iteration reached); that result reaches the covariance step and
                    // returns success.
                    repeatCondition = ApplyCorrections();
                    if (!repeatCondition)
                    {
                        // Only calculates variance--covariance matrices after the solution of system.
                        GetVarianceCovarianceMatrices();
                        return true;
                    }
                }
                else
                    return false;
            }

            return false;
        }

        public void ClearPlanimetricResiduals()
        {
            foreach (CPSurveyTraversePoint cpStationPt in traverseObj.Points)
            {
                cpStationPt.Residuals.X = cpStationPt.Residuals.Y = 0;
            }
        }


        public bool ApplyCorrections()
        {
            // PositiveInfinity means no minimum is configured. The threshold test below is then
            // skipped, corrMenorIgualPrecisao stays true, and the method returns false, so the
            // loop stops after a single pass.
            double minimumCorrection = collectedLSMData.ParameterLSM.MinimumCorrection != Double.PositiveInfinity ? collectedLSMData.ParameterLSM.MinimumCorrection : Double.PositiveInfinity;

            bool corrMenorIgualPrecisao = true;
            double xcorrection, ycorrection;
            // Only interior stations 1..n-2 have unknowns. The two end stations are never moved.
            for (int i = 1; i < ma_nSizePol - 1; i++)
            {
                CPSurveyTraversePoint cpStationPt = traverseObj.Points[i];
                // Station i reads solution rows (i-1)*2 and (i-1)*2+1. For example, station 3 uses
                // rows 4 and 5.
                xcorrection = PlanimetricSolutionMatrix[(i - 1) * 2, 0];
                ycorrection = PlanimetricSolutionMatrix[(i - 1) * 2 + 1, 0];

                if (minimumCorrection != Double.PositiveInfinity)
                {
                    if ((Math.Abs(xcorrection) > minimumCorrection) ||
                        (Math.Abs(ycorrection) > minimumCorrection))
                    {
                        if (corrMenorIgualPrecisao)
                            corrMenorIgualPrecisao = false;
                    }
                }

                // Corrections are applied at once, so the next pass linearizes around the updated
                // coordinates.
                cpStationPt.Point.X += xcorrection;
                cpStationPt.Point.Y += ycorrection;
                cpStationPt.Residuals.X += xcorrection;
                cpStationPt.Residuals.Y += ycorrection;
            }

            // Example: with MaximumIteration 5 and corrections still too large, passes run with
            // NumberOfIteration 0..5 and stop when 5 < 5 fails, for at most six passes. With the
            // value 999999 the count is not checked, and iteration continues until all corrections
            // are within the minimum.
            if (!corrMenorIgualPrecisao && collectedLSMData.ParameterLSM.MaximumIteration != 999999)
                return NumberOfIteration < collectedLSMData.ParameterLSM.MaximumIteration;

            return !corrMenorIgualPrecisao;
        }

        public bool SolvePlanimetricSystem()
        {
            try
            {
                // Computes X = (JᵀWJ)⁻¹JᵀWL. J is observations×unknowns and W is
                // observations×observations, so the normal matrix is unknowns×unknowns (6×6 for
                // five stations).
                Matrix approxCoordsTranspMatrix = Matrix.Transpose(JacobianMatrix);
                Matrix WJ = PlanimetricWeightsMatrix * JacobianMatrix;
                PlanimetricInvertedNormalMatrix = Matrix.Inverse(approxCoordsTranspMatrix * WJ);  // Generates the inverted NORMAL Matrix
                PlanimetricSolutionMatrix = PlanimetricInvertedNormalMatrix * approxCoordsTranspMatrix * PlanimetricWeightsMatrix * PlanimetricConstantsMatrix;
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - SolveSystem()", "Attention", null, MessageBoxButtons.OK);
                return false;
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "DlgTraverseWizard.LeastSquare - SolveSystem()", null, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        public bool BuildPlanimetricConstantsMatrix()
        {
            int lin = 0;
            try
            {
                // The matrix is reused across passes, so Initialize runs before its rows are
                // rewritten at the current coordinates.
                PlanimetricConstantsMatrix.Initialize();
                
                #region Distance Closure Error (Matrix (0 to (NumberOfStation - 1)[

                CPSurveyTraversePoint cpStationPt, cpNextStationPt;

                int i = 0;
                // Row i is the misclosure of side i, from station i to station i+1.
                for (i = 0; i < traverseObj.NumberOfSides; i++)
                {
                    cpStationPt = traverseObj.Points[i];
                    cpNextStationPt = traverseObj.Points[i + 1];

                    // The last side ends at the fixed finish point, so the last station's Point is
                    // set to FinishPoint on every pass.
                    if (i == traverseObj.NumberOfSides - 1)
                    {
                        cpNextStationPt.Point = collectedRefData.StartFinish.FinishPoint;
                    }

                    // Observed minus computed. For example, an observed 100.02 against a computed
                    // 100.00 gives deltaD 0.02.
                    double sideMeanDistance = collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM ? cpStationPt.PlanarDistance : (double)cpStationPt.HorizontalDistance.Value;
                    double deltaD = sideMeanDistance - CPMath.Hypot(cpNextStationPt.Point.X - cpStationPt.Point.X, cpNextStationPt.Point.Y - cpStationPt.Point.Y);

                    PlanimetricConstantsMatrix[i, 0] = deltaD;// Matriz[i, 0] = delta_di
                }

                #endregion
                
                #region Horizontal Angles Closure Error ([(NumberOfStation - 1) to (NumberOfSites - 1)[)

                // The back point starts at the start reference, so station 0's angle is measured
                // from the start reference to station 1.
                CPPoint3D back = collectedRefData.StartFinish.StartReferencePoint;
                CPAngle deltaA = new CPAngle();
                deltaA.AcceptSign = true;
                lin = 0;

                // After the distance loop, i equals NumberOfSides, so angle rows begin there. With
                // 5 stations, rows 4..7 hold the angles of stations 0..3.
                for (lin = 0; lin < (traverseObj.NumberOfAngles - 1); lin++)
                {
                    cpStationPt = traverseObj.Points[lin];
                    cpNextStationPt = traverseObj.Points[lin + 1];

                    CPAzimuth backAzimuth = new CPAzimuth(back, cpStationPt.Point);
                    CPAzimuth thisPointNextPoint = new CPAzimuth(cpStationPt.Point, cpNextStationPt.Point);

                    CPAngle horAngle = CPAngle.CalculateHorizontalAngle(backAzimuth.Radian, thisPointNextPoint.Radian);

                    if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                        deltaA.Radian = cpStationPt.PlanarAngle.Radian - horAngle.Radian;
                    else
                        deltaA.Radian = cpStationPt.HorizontalAngle.Radian - horAngle.Radian;

                    PlanimetricConstantsMatrix[i + lin, 0] = deltaA.Radian;// Matriz[i + lin, 0] = delta_A_i                                     
                    // The current station becomes the back point for the next station's angle.
                    back = cpStationPt.Point;
                }
                
                #endregion

                #region Azimutal Closure Error for last angle (Vante)

                // The last station's angle closes on the finish reference instead of a next
                // station.
                CPPoint3D foreSight = collectedRefData.StartFinish.FinishReferencePoint;
                cpStationPt = traverseObj.Points[NumberOfStation - 1];
                CPAzimuth backAzim = new CPAzimuth(back, cpStationPt.Point);
                CPAzimuth nextAzim = new CPAzimuth(cpStationPt.Point, foreSight);
                // Calculates the closure error horizontal angle.
                CPAngle closureErrHorAngle = CPAngle.CalculateHorizontalAngle((double)backAzim, (double)nextAzim);

                if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                    deltaA.Radian = cpStationPt.PlanarAngle.Radian - closureErrHorAngle.Radian;
                else
                    deltaA.Radian = cpStationPt.HorizontalAngle.Radian - closureErrHorAngle.Radian;
                    

                // lin now equals NumberOfAngles-1, so i+lin is the final row, ma_nObservacao-1
                // (row 8 for 5 stations).
                PlanimetricConstantsMatrix[i + lin, 0] = deltaA.Radian;
                #endregion
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "DlgTraverseWizard.LeastSquare - BuildConstantsMatrix()", null, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        public bool BuildPlanimetricWeightsMatrix()
        {
            try
            {
                // Diagonal only, so observations are treated as uncorrelated. Each weight is 1/σ²,
                // with row order matching the constants matrix.
                PlanimetricWeightsMatrix = new Matrix(ma_nObservacao, ma_nObservacao);
            
                int i = 0;
                // Station i carries the distance standard error for side i (station i to i+1).
                for (i = 0; i < NumberOfStation - 1; i++)
                {
                    CPSurveyTraversePoint cpStationPt = traverseObj.Points[i];
                    PlanimetricWeightsMatrix.SetElement(i, i, 1.0 / (cpStationPt.DistanceStandardError * cpStationPt.DistanceStandardError));
                }

                // i equals NumberOfStation-1 after the first loop, so station j's angle weight
                // goes to row n-1+j. For 5 stations these are rows 4..8.
                for (int j = 0; j < NumberOfStation; j++)
                {
                    CPSurveyTraversePoint cpStationPt = traverseObj.Points[j];
                    PlanimetricWeightsMatrix.SetElement(j + i, j + i, 1.0 / (cpStationPt.HorizAngleStandardError * cpStationPt.HorizAngleStandardError));
                }
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - BuildWeightsMatrix()", "Attention", null, MessageBoxButtons.OK);
                return false;
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "DlgTraverseWizard.LeastSquare - BuildWeightsMatrix()", null, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        public bool BuildJacobianMatrix()
        {
            int lin = 0;
            try
            {
                // ---------------------- DISTANCES PART ---------------------------------

                // Calculo da Matriz Jacobiana: derivadas parcias de dd em relacao as incognitas xi, yi, xj, yj 
                for (int i = 0; i < NumberOfStation - 1; i++)
                {
                    // idx1/idx2 are the start station's X,Y columns and idx3/idx4 the end
                    // station's. For example, side 2 uses columns 2,3 for station 2 and 4,5 for
                    // station 3.
                    int idx1 = 0;
                    int idx2 = 0;
                    int idx3 = 0;
                    int idx4 = 0;
                    double   
                        dxi = 0,
                        dyi = 0,
                        dxj = 0,
                        dyj = 0,
                        cx,
                        cy;

                    // Side 0 starts at fixed station 0, so only its end station (station 1,
                    // columns 0,1) gets entries. The last side ends at the fixed last station, so
                    // only its start station gets entries.
                    if (i == 0)
                    {
                        idx3 = 0; idx4 = 1;
                    }
                    else if (i == ma_nSizePol - 2)
                    {
                        idx1 = (i - 1) * 2; idx2 = idx1 + 1;
                    }
                    else
                    {
                        idx1 = (i - 1) * 2; idx2 = idx1 + 1; idx3 = idx1 + 2; idx4 = idx1 + 3;
                    }
                    CPSurveyTraversePoint cpStationPt = traverseObj.Points[i];
                    CPSurveyTraversePoint cpNextStationPt = traverseObj.Points[i + 1];
										
                    // cx,cy mark the fixed endpoint whose derivatives DistanciaIJ must zero.
                    // PositiveInfinity matches no coordinate, so both ends keep their derivatives.
                    if (i == 0)
                    {
                        cx = cpStationPt.Point.X;
                        cy = cpStationPt.Point.Y;
                    }
                    else if (i == ma_nSizePol - 2)
                    {
                        cx = cpNextStationPt.Point.X;
                        cy = cpNextStationPt.Point.Y;
                    }
                    else
                        cx = cy = Double.PositiveInfinity;
										
                    DistanciaIJ(cpStationPt.Point.X, cpStationPt.Point.Y, cpNextStationPt.Point.X, cpNextStationPt.Point.Y, cx, cy, ref dxi, ref dyi, ref dxj, ref dyj);

                    if (i == 0)
                    {
                        JacobianMatrix[lin, idx3] = dxj;
                        JacobianMatrix[lin, idx4] = dyj;
                    }
                    else if (i == ma_nSizePol - 2)
                    {
                        JacobianMatrix[lin, idx1] = dxi;
                        JacobianMatrix[lin, idx2] = dyi;
                    }
                    else
                    {
                        JacobianMatrix[lin, idx1] = dxi;
                        JacobianMatrix[lin, idx2] = dyi;
                        JacobianMatrix[lin, idx3] = dxj;
                        JacobianMatrix[lin, idx4] = dyj;
                    }
                    lin++;
                }
                // ---------------------- HORIZONTAL ANGLES PART ---------------------------------

                // Calculo da Matriz Jacobiana: derivadas parcias de delta_Ai em relacao as incognitas xi, yi, xj, yj 
                double xbini = collectedRefData.StartFinish.StartReferencePoint.X;
                double ybini = collectedRefData.StartFinish.StartReferencePoint.Y;
                int c1, c2, c3, c4, c5, c6;// local variables for derivates that will be set in the matrix according to specific positions.
                c1 = c2 = c3 = c4 = c5 = c6 = 0;
                // The angle row for station i writes the back station i-1 at c1=(i-2)*2, station i
                // at c1+2 and the forward station i+1 at c1+4. Each case below drops the pairs
                // belonging to fixed stations.
                for (int i = 0; i < ma_nSizePol; i++)
                {
                    if (i == 0)
                    {
                        c5 = 0; c6 = 1;
                    }
                    else if (i == 1)
                    {
                        // Two unknowns means three stations, so station 2 is the fixed end and
                        // only station 1 gets columns.
                        if (ma_numParametrosPlan == 2)
                        {
                            c3 = 0; c4 = 1;
                        }
                        else
                        {
                            c3 = 0; c4 = 1; c5 = 2; c6 = 3;
                        }
                    }
                    else if (i == ma_nSizePol - 2)
                    {
                        c1 = (i - 2) * 2; c2 = c1 + 1; c3 = c1 + 2; c4 = c1 + 3;
                    }
                    else if (i == ma_nSizePol - 1)
                    {
                        c1 = (i - 2) * 2; c2 = c1 + 1;
                    }
                    else
                    {
                        c1 = (i - 2) * 2; c2 = c1 + 1; c3 = c1 + 2; c4 = c1 + 3; c5 = c1 + 4; c6 = c1 + 5;
                    }

                    CPSurveyTraversePoint cpStationPt = traverseObj.Points[i];
                    double xbm1, ybm1, xbm, ybm, dxb, dyb, dxi, dyi, dxf, dyf;
                    // xbm/ybm and xbm1/ybm1 name up to two fixed points whose derivatives
                    // AnguloBIF zeroes. PositiveInfinity leaves a slot unused.
                    if (i < ma_nSizePol - 1)
                    {
                        CPSurveyTraversePoint cpNextStationPt = traverseObj.Points[i + 1];
                        xbm1 = xbm = ybm1 = ybm = Double.PositiveInfinity;
                        // At station 0 both the start reference (back) and station 0 itself are
                        // fixed.
                        if (i == 0)
                        {
                            xbm1 = xbini; ybm1 = ybini;
                            xbm = cpStationPt.Point.X; ybm = cpStationPt.Point.Y;
                        }
                        else if (i == 1)
                        {
                            // By now xbini holds station 0's coordinates, so xbm1 marks station 0
                            // as the fixed back point. With only three stations, the next station
                            // is fixed as well.
                            if (ma_numParametrosPlan == 2)
                            {
                                xbm1 = xbini; ybm1 = ybini; xbm = cpNextStationPt.Point.X; ybm = cpNextStationPt.Point.Y;
                            }
                            else
                            {
                                xbm1 = xbini; ybm1 = ybini;
                            }
                        }
                        else if (i == (ma_nSizePol - 2))
                        {
                            xbm = cpNextStationPt.Point.X; ybm = cpNextStationPt.Point.Y;
                        }
                        dxb = dyb = dxi = dyi = dxf = dyf = 0;
                        AnguloBIF(xbini, ybini, cpStationPt.Point.X, cpStationPt.Point.Y, cpNextStationPt.Point.X, cpNextStationPt.Point.Y, xbm, ybm, xbm1, ybm1, ref dxb, ref dyb, ref dxi, ref dyi, ref dxf, ref dyf);
                    }
                    else
                    {
                        // For the last station, the forward direction is toward the finish
                        // reference. Both that reference and the last station are fixed, leaving
                        // only the back station's derivatives.
                        double xfm1, yfm1;
                        xfm1 = collectedRefData.StartFinish.FinishReferencePoint.X; yfm1 = collectedRefData.StartFinish.FinishReferencePoint.Y;
                        xbm = cpStationPt.Point.X; ybm = cpStationPt.Point.Y; xbm1 = xfm1; ybm1 = yfm1;
                        dxb = dyb = dxi = dyi = dxf = dyf = 0;
                        AnguloBIF(xbini, ybini, cpStationPt.Point.X, cpStationPt.Point.Y, xfm1, yfm1, xbm, ybm, xbm1, ybm1, ref dxb, ref dyb, ref dxi, ref dyi, ref dxf, ref dyf);
                    }

                    if (i == 0)
                    {
                        JacobianMatrix[lin, c5] = dxf;
                        JacobianMatrix[lin, c6] = dyf;
                    }
                    else if (i == 1)
                    {
                        if (ma_numParametrosPlan == 2)
                        {
                            JacobianMatrix[lin, c3] = dxi;
                            JacobianMatrix[lin, c4] = dyi;
                        }
                        else
                        {
                            JacobianMatrix[lin, c3] = dxi;
                            JacobianMatrix[lin, c4] = dyi;
                            JacobianMatrix[lin, c5] = dxf;
                            JacobianMatrix[lin, c6] = dyf;
                        }
                    }
                    else if (i == (ma_nSizePol - 2))
                    {
                        JacobianMatrix[lin, c1] = dxb;
                        JacobianMatrix[lin, c2] = dyb;
                        JacobianMatrix[lin, c3] = dxi;
                        JacobianMatrix[lin, c4] = dyi;
                    }
                    else if (i == (ma_nSizePol - 1))
                    {
                        JacobianMatrix[lin, c1] = dxb;
                        JacobianMatrix[lin, c2] = dyb;
                    }
                    else
                    {
                        JacobianMatrix[lin, c1] = dxb;
                        JacobianMatrix[lin, c2] = dyb;
                        JacobianMatrix[lin, c3] = dxi;
                        JacobianMatrix[lin, c4] = dyi;
                        JacobianMatrix[lin, c5] = dxf;
                        JacobianMatrix[lin, c6] = dyf;
                    }
                    lin++;

                    // Atualiza os pontos i e i-1
                    xbini = cpStationPt.Point.X;
                    ybini = cpStationPt.Point.Y;
                }
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "DlgTraverseWizard.LeastSquare - BuildJacobianMatrix()", null, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        public void DistanciaIJ(double xi0, double yi0, double xj0, double yj0, double cx, double cy, ref double dxi, ref double dyi, ref double dxj, ref double dyj)
        {
            double dij;
            dij = CPMath.Hypot(xj0 - xi0, yj0 - yi0);
            dxi = (xi0 - xj0) / dij; dyi = (yi0 - yj0) / dij;
            dxj = (xj0 - xi0) / dij; dyj = (yj0 - yi0) / dij;
            // A point that equals the fixed point (cx,cy) has no unknown column, so its
            // derivatives are zeroed.
            if (cx == xi0 && cy == yi0) dxi = dyi = 0;
            if (cx == xj0 && cy == yj0) dxj = dyj = 0;
        }

        /// <summary>
        /// Returns derivatives of the angle at I, taken as azimuth(I→F) minus azimuth(I→B), with
        /// azimuths measured from the Y axis toward X. For example, I=(0,0) and F=(1,0) give dxf=0
        /// and dyf=-1: moving F north by a small δ lowers its azimuth by δ radians.
        /// </summary>
        public void AnguloBIF(double xb0, double yb0, double xi0, double yi0, double xf0, double yf0, double xc0, double yc0, double xc1, double yc1, ref double dxb, ref double dyb, ref double dxi, ref double dyi, ref double dxf, ref double dyf)
        {
            // "B-->" est}a na direcao da Bi
            double ibx = xb0 - xi0; double iby = yb0 - yi0;
            // "I-->" est}a na direcao da Ib
            double ibx2 = xi0 - xb0; double iby2 = yi0 - yb0;
            // "I-->" est}a na direcao da If
            double ifx = xf0 - xi0; double ify = yf0 - yi0;
            double ifx2 = xi0 - xf0;
            // abs(Bi)^2
            double ddiqb = ibx * ibx + iby * iby;
            // abs(If)^2
            double ddifq = ifx * ifx + ify * ify;
            dxb = iby2 / ddiqb; dyb = ibx / ddiqb;
            dxi = iby / ddiqb - ify / ddifq; dyi = ibx2 / ddiqb - ifx2 / ddifq;
            dxf = ify / ddifq; dyf = ifx2 / ddifq;
            if ((xb0 == xc0 && yb0 == yc0) || (xb0 == xc1 && yb0 == yc1)) dxb = dyb = 0;
            if ((xi0 == xc0 && yi0 == yc0) || (xi0 == xc1 && yi0 == yc1)) dxi = dyi = 0;
            if ((xf0 == xc0 && yf0 == yc0) || (xf0 == xc1 && yf0 == yc1)) dxf = dyf = 0;
        }

        public void PlanimetricStatistics()
        {
            // Resíduos ... V = J*X - Lb   (Erros residuais ok)

            try
            {
                traverseObj.PlanimetricResiduals = JacobianMatrix * PlanimetricSolutionMatrix - PlanimetricConstantsMatrix;
            }
            catch (OutOfMemoryException)
            {
                    CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - PlanimetricStatistics()", "Attention", null, MessageBoxButtons.OK);
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "DlgTraverseWizard.LeastSquare - PlanimetricStatistics()", null, MessageBoxButtons.OK);
            }

            // Only the diagonal of W is used, which matches the diagonal weights matrix, giving
            // the weighted sum vᵀWv.
            double diagonal = 0;

            for (int i = 0; i < traverseObj.PlanimetricResiduals.NoRows; i++)
            {
                double v = traverseObj.PlanimetricResiduals[i, 0];
                diagonal += PlanimetricWeightsMatrix[i, i] * v * v;
            }

            // Divided by the degree of freedom (3). For example, a weighted sum of 0.6 gives
            // variance 0.2, and the chi-squared value is the weighted sum, 0.6, again.
            traverseObj.PlanimetricReferenceVariance = diagonal / traverseObj.PlanimetricDegreeOfFreedom;
            traverseObj.PlanimetricChiSquared = traverseObj.PlanimetricDegreeOfFreedom * traverseObj.PlanimetricReferenceVariance;
        }
        #endregion

        #region // Methods that implement the Least Square Method (altimetrical block)
        public bool LeastSquareAltimetricalAdjustment()
        {
            // Sides give n-1 observations against n-2 elevation unknowns, leaving one degree of
            // freedom.
            traverseObj.AltimetricalDegreeOfFreedom = 1;

            double minimumCorrection = collectedLSMData.ParameterLSM.MinimumCorrection != Double.PositiveInfinity ? 
                collectedLSMData.ParameterLSM.MinimumCorrection : Double.PositiveInfinity;

            // When a minimum is set and the altimetric misclosure is already within it, this
            // returns success without solving. Station elevations are left as they are, and the
            // matrices stay null.
            if (minimumCorrection != Double.PositiveInfinity && 
                Math.Abs(ClosureError.AltimetricalError) <= minimumCorrection)
                return true;

            // Coefficients, constants and weights must all exist before SolveAltimetricalSystem
            // runs. Elevations are updated only if every step succeeds.
            if (BuildCoefficientsMatrix() && 
                BuildAltimetricalConstantsMatrix() && 
                BuildAltimetricalWeightsMatrix() && 
                SolveAltimetricalSystem())
            {
                UpdateStationsElevation();
                return true;
            }
            
            return false;
        }

        public bool BuildCoefficientsMatrix()
        {
            int numParam = traverseObj.NumberOfSides - 1;			// number of parameters (ma_nSizePol - 1)
            int numObs = traverseObj.NumberOfSides;					// number of observations (ma_nSizePol)

            try
            {
                AltimetricalCoefficientsMatrix = new Matrix(numObs, numParam);

                int icol = 0, ilin = 0;


                // Column k gets +1 at row k and -1 at row k+1. For 4 sides the rows are [1,0,0],
                // [-1,1,0], [0,-1,1] and [0,0,-1]: side i adds station i+1's unknown and subtracts
                // station i's unknown.
                while (icol < numParam)
                {
                    AltimetricalCoefficientsMatrix[ilin, icol] = 1;
                    AltimetricalCoefficientsMatrix[ilin + 1, icol] = -1;
                    icol++; ilin++;
                }
            }
            catch (OutOfMemoryException)
            {
                    CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - BuildCoefficientsMatrix()", "Attention", null, MessageBoxButtons.OK);
                    return false;
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "DlgTraverseWizard.LeastSquare - BuildCoefficientsMatrix()", null, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        public bool BuildAltimetricalConstantsMatrix()
        {
            int numMatrixCols = 1;										// number of columns in the Matrix (1 is  Unknowns Coefficients Matrix/-L )
            int numObs = traverseObj.NumberOfSides;					// number of observations (ma_nSizePol)
            try
            {
                AltimetricalConstantsMatrix = new Matrix(numObs, numMatrixCols);

                double coefI = Double.PositiveInfinity, coefJ = Double.PositiveInfinity, valueL = Double.PositiveInfinity;

                // One row per side, using the ElevDifference stored on station i for the side from
                // station i to i+1.
                for (int i = 0; i < ma_nSizePol - 1; i++)
                {
                    CPSurveyTraversePoint cpStationPt = traverseObj.Points[i];
                    if (i == 0)
                    {
                        // The first side moves the known start elevation into L. For example,
                        // Z0=100 and ΔH=2.5 give L=102.5.
                        DesnivelIJ(cpStationPt.Point.Z, Double.PositiveInfinity, cpStationPt.ElevDifference, ref coefI, ref coefJ, ref valueL);
                    }
                    else if (i == ma_nSizePol - 2)
                    {
                        // The last side uses the finish point's elevation, so L=ΔH-Zfinish. For
                        // example, ΔH=3 with a finish elevation of 110 gives L=-107.
                        double finishPtElev = collectedRefData.StartFinish.FinishPoint.Z;
                        DesnivelIJ(Double.PositiveInfinity, finishPtElev, cpStationPt.ElevDifference, ref coefI, ref coefJ, ref valueL);
                    }
                    else
                    {
                        DesnivelIJ(Double.PositiveInfinity, Double.PositiveInfinity, cpStationPt.ElevDifference, ref coefI, ref coefJ, ref valueL);
                    }
                    AltimetricalConstantsMatrix[i, 0] = valueL;// altConstantsMatrix[i, 0] = delta_di - Ei - Ej
                }
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - BuildAltimetricalConstantsMatrix()", "Attention", null, MessageBoxButtons.OK);
                return false;
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "DlgTraverseWizard.LeastSquare - BuildAltimetricalConstantsMatrix()", null, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// PositiveInfinity marks an elevation as unknown. The coefficients returned follow the
        /// same +1/-1 layout as BuildCoefficientsMatrix, and only valueL is stored by the caller.
        /// </summary>
        public void DesnivelIJ(double elevI, double elevJ, double deltaElevIJ, ref double coeffI, ref double coeffJ, ref double valueL)
        {
            // for intermediate stations
            if (elevJ == Double.PositiveInfinity &&
                elevI == Double.PositiveInfinity)
            {
                coeffJ = 1;
                coeffI = -1;
                valueL = deltaElevIJ;
                return;
            }
            // for first
            else if (elevJ == Double.PositiveInfinity)
            {
                coeffJ = 1;
                coeffI = 0;
                valueL = deltaElevIJ + elevI;
                return;
            }

            // With only elevJ known (the last side), the start station remains unknown and the
            // known end elevation is subtracted from the difference.
            coeffI = 1;
            coeffJ = 0;
            valueL = deltaElevIJ - elevJ;
        }
        #endregion
    }
}
