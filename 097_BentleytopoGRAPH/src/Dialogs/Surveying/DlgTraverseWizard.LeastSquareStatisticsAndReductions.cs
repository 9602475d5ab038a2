/*
 * Adjusts traverse elevations by weighted least squares and reduces the traverse's observations to
 * the UTM mapping plane. The altimetric steps run in order: BuildAltimetricalWeightsMatrix, then
 * SolveAltimetricalSystem, then UpdateStationsElevation and AltimetricalStatistics, and they share
 * the matrix fields and the AltimetricalSystemSolved flag. The two alpha handlers run a two-tailed
 * chi-squared test on the statistics, display the verdict and store it on traverseObj.
 * CalculateReductionToUTM chains the reduction steps, and each step reads fields on the station
 * points that the previous step wrote.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CP = SysaNix;
using CPGeo = TortaTix;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
	/// <summary>
	/// Description of DlgTraverseWizard.
	/// </summary>
	public partial class DlgTraverseWizard : DlgParent
	{
		#region ** public methods
		/// <summary>
		/// Fills the diagonal with each station's weight, 1/σ² of its elevation difference. For
		/// example, a standard error of 0.005 gives a variance of 0.000025 and a weight of 40000. A
		/// zero standard error gives an infinite weight rather than an exception. On failure it
		/// shows the error and returns false.
		/// </summary>
		public bool BuildAltimetricalWeightsMatrix()
		{
			try
			{
				AltimetricalWeightsMatrix = new CPGeo.Equation.Matrix(traverseObj.NumberOfSides, traverseObj.NumberOfSides);
				for (int nStation = 0; nStation < ma_nSizePol - 1; nStation++)
				{
					CPGeo.Surveying.CPSurveyTraversePoint point = traverseObj.Points[nStation];
					double variance = point.DeltaElevStandardError * point.DeltaElevStandardError;
					AltimetricalWeightsMatrix[nStation, nStation] = 1.0 / variance;
				}
				return true;
			}
			catch (OutOfMemoryException)
			{
				CP.CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - BuildAltimetricalWeightsMatrix()");
				return false;
			}
			catch (Exception ex)
			{
				CP.CPUserMessage.ShowError(ex.Message, "DlgTraverseWizard.LeastSquare - BuildAltimetricalWeightsMatrix()");
				return false;
			}
		}

		/// <summary>
		/// Solves the normal equations x = (AᵀWA)⁻¹AᵀWL. The inverted normal matrix is kept because
		/// GetVarianceCovarianceMatrices later exports it. AltimetricalSystemSolved is set only
		/// after the inversion and product succeed, so a singular system leaves the flag as it was.
		/// </summary>
		public bool SolveAltimetricalSystem()
		{
			try
			{
				CPGeo.Equation.Matrix matrixT = CPGeo.Equation.Matrix.Transpose(AltimetricalCoefficientsMatrix);
				CPGeo.Equation.Matrix matrixL = matrixT * AltimetricalWeightsMatrix * AltimetricalConstantsMatrix;
				AltimetricalInvertedNormalMatrix = CPGeo.Equation.Matrix.Inverse(matrixT * AltimetricalWeightsMatrix * AltimetricalCoefficientsMatrix);

				AltimetricalSolutionMatrix = AltimetricalInvertedNormalMatrix * matrixL;
				AltimetricalSystemSolved = true;

				// sistema observado
				traverseObj.AltimetricalResiduals = (AltimetricalCoefficientsMatrix * AltimetricalSolutionMatrix) - AltimetricalConstantsMatrix;
				return true;
			}
			catch (OutOfMemoryException)
			{
				CP.CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - SolveAltimetricalSystem()");
				return false;
			}
			catch (Exception ex)
			{
				CP.CPUserMessage.ShowError(ex.Message, "DlgTraverseWizard.LeastSquare - SolveAltimetricalSystem()");
				return false;
			}
		}

		/// <summary>
		/// Fixes the first and last stations to the known start and finish elevations. Each
		/// interior station i takes solution row i−1. For example, with ma_nSizePol = 5, stations 1
		/// to 3 take rows 0 to 2. The solution matrix must have at least ma_nSizePol − 2 rows.
		/// </summary>
		public void UpdateStationsElevation()
		{
			// first station
			CPGeo.Surveying.CPSurveyTraversePoint point = traverseObj.Points[0];
			point.Point.Z = collectedRefData.StartFinish.StartPoint.Z;

			int nCountY = 1, nCountX = 0;
			while (nCountY < ma_nSizePol - 1)
			{
				point = traverseObj.Points[nCountY];
				// The residual is the adjusted elevation minus the previous one, so it must be
				// taken before Z is overwritten on the next line.
				point.Residuals.Z = AltimetricalSolutionMatrix[nCountX, 0] - point.Point.Z;
				point.Point.Z = AltimetricalSolutionMatrix[nCountX, 0];
				nCountY++;
				nCountX++;
			}

			// last station
			point = traverseObj.Points[ma_nSizePol - 1];
			point.Residuals.Z = 0;
			point.Point.Z = collectedRefData.StartFinish.FinishPoint.Z;
		}

		/// <summary>
		/// Sums w·v² over the diagonal weights only. The reference variance is that sum divided by
		/// the degrees of freedom, and the chi-squared value is that sum again. Example: residuals
		/// 0.002 and 0.003 with weight 40000 each give 0.52, and with one degree of freedom both
		/// values are 0.52. Zero degrees of freedom yields an infinite or NaN variance.
		/// </summary>
		public void AltimetricalStatistics()
		{
			double wvv = 0; // produto das matrizes ponderadas * matriz residuos transposta
			for (int nCountY = 0; nCountY < AltimetricalWeightsMatrix.NoRows; nCountY++)
			{
				double res = traverseObj.AltimetricalResiduals[nCountY, 0];
				wvv += AltimetricalWeightsMatrix[nCountY, nCountY] * res * res;
			}

			// calcular L/g e o Qui-Quadrado
			traverseObj.AltimetricalReferenceVariance = wvv / traverseObj.AltimetricalDegreeOfFreedom;
			traverseObj.AltimetricalChiSquared = traverseObj.AltimetricalDegreeOfFreedom * traverseObj.AltimetricalReferenceVariance;
		}

		/// <summary>
		/// Exports the inverted normal matrices in vector form. The altimetric matrix is exported
		/// only when that system was solved. Errors are shown, not rethrown.
		/// </summary>
		public void GetVarianceCovarianceMatrices()
		{
			try
			{
				// planimetric
				traverseObj.PlanimetricMVCMatrix = CPGeo.Equation.Matrix.ConvertToVector(PlanimetricInvertedNormalMatrix);
				if (AltimetricalSystemSolved)
				{
					traverseObj.AltimetricalMVCMatrix = CPGeo.Equation.Matrix.ConvertToVector(AltimetricalInvertedNormalMatrix);
				}
			}
			catch (OutOfMemoryException)
			{
				CP.CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - GetVarianceCovarianceMatrices()");
			}
			catch (Exception ex)
			{
				CP.CPUserMessage.ShowError(ex.Message, "DlgTraverseWizard.LeastSquare - GetVarianceCovarianceMatrices()");
			}
		}

		public void ShowAdjustmentStatistics()
		{
			PlanimetricStatistics();
			// Setting the value to 0 first makes ValueChanged fire even when the control already
			// holds 5; the handler ignores the 0. Five percent is the default significance level.
			nUpDownPlanAlpha.Value = 0;
			nUpDownPlanAlpha.Value = 5;

			// altimetricals
			if (checkDistributeAltimetrical.Checked && AltimetricalSystemSolved)
			{
				AltimetricalStatistics();
				// As with the planimetric control, this is reset first so the handler always runs
				// and the tails and verdict are refreshed.
				nUpDownAltAlpha.Value = 0;
				nUpDownAltAlpha.Value = 5;
			}

			// labels statistics
			ShowStatistics();
		}

		/// <summary>
		/// Writes the stored tails formatted to three places, so it replaces the tail labels the
		/// alpha handlers just set. When no altimetric adjustment was solved, it blanks the
		/// altimetric labels and shows the not-performed message.
		/// </summary>
		public void ShowStatistics()
		{
			// planimetrics
			lblPlanRefVariance.Text = string.Format("{0:0.000}", traverseObj.PlanimetricReferenceVariance);
			lblPlanDegreeOfFreedon.Text = string.Format("{0:0}", traverseObj.PlanimetricDegreeOfFreedom);
			lblPlanLowerTail.Text = string.Format("{0:0.000}", traverseObj.PlanimetricLowerTail);
			lblPlanChiQuad.Text = string.Format("{0:0.000}", traverseObj.PlanimetricChiSquared);
			lblPlanUpperTail.Text = string.Format("{0:0.000}", traverseObj.PlanimetricUpperTail);

			// altimetricals
			if (AltimetricalSystemSolved)
			{
				lblAltRefVariance.Text = string.Format("{0:0.000}", traverseObj.AltimetricalReferenceVariance);
				lblAltDegreeOfFreedon.Text = string.Format("{0:0}", traverseObj.AltimetricalDegreeOfFreedom);
				lblAltLowerTail.Text = string.Format("{0:0.000}", traverseObj.AltimetricalLowerTail);
				lblAltChiQuad.Text = string.Format("{0:0.000}", traverseObj.AltimetricalChiSquared);
				lblAltUpperTail.Text = string.Format("{0:0.000}", traverseObj.AltimetricalUpperTail);
			}
			else
			{
				lblAltRefVariance.Text = "";
				lblAltDegreeOfFreedon.Text = "";
				lblAltLowerTail.Text = "";
				lblAltChiQuad.Text = "";
				lblAltUpperTail.Text = "";
				lblAltPassed.Text = SurveyStringTable.AltAdjustNotPerformed;
			}
		}
        
		/// <summary>
		/// Alpha is read as a percent and halved into a probability, so 5 gives 0.025. The call
		/// with 0.025 is kept as the upper tail and the call with 0.975 as the lower tail.
		/// </summary>
		private void nUpDownPlanAlpha_ValueChanged(object sender, EventArgs e)
		{
			int alpha = (int)nUpDownPlanAlpha.Value;
			if (alpha == 0) { return; }

			double alphaByTwo = ((double)alpha / 2) / 100;
			double upperTail = CPGeo.Surveying.Statistics.CPChiSquared.InverseCumulativeChiSquared(traverseObj.PlanimetricDegreeOfFreedom, alphaByTwo);
			double upperTail2 = upperTail;
			double lowerTail = CPGeo.Surveying.Statistics.CPChiSquared.InverseCumulativeChiSquared(traverseObj.PlanimetricDegreeOfFreedom, 1 - alphaByTwo);
			double lowerTail2 = lowerTail;

			// Qui Quadrado * graus de liberdade
			double chiSquared = SysaNix.CPMath.Fix(traverseObj.PlanimetricChiSquared, 3);
			// Rounding both tails and the statistic to three places makes the comparison agree
			// with the displayed values. The unrounded tails are the ones stored.
			lowerTail = SysaNix.CPMath.Fix(lowerTail, 3);
			upperTail = SysaNix.CPMath.Fix(upperTail, 3);
			lblPlanUpperTail.Text = string.Format("{0:0.000}", upperTail);
			lblPlanLowerTail.Text = string.Format("{0:0.000}", lowerTail);

			// The flag is stored as PlanimetricFailed, so it stays true unless the test passes.
			// Passing needs the statistic strictly between the tails; a value equal to the lower
			// tail fails low and one equal to the upper tail fails high.
			bool approved = true;
			string strPlanimetricTest = "";
			if (lowerTail < chiSquared && upperTail > chiSquared)
			{
				strPlanimetricTest = String.Format(SurveyStringTable.PassedChiSquared, lowerTail, chiSquared, upperTail, alpha);
				approved = false;
			}
			else if (chiSquared <= lowerTail)
			{
				strPlanimetricTest = String.Format(SurveyStringTable.FailedChiSquared1, chiSquared, lowerTail, alpha);
			}
			else
			{
				strPlanimetricTest = String.Format(SurveyStringTable.FailedChiSquared2, chiSquared, upperTail, alpha);
			}

			lblPlanPassed.Text = strPlanimetricTest;

			// atribuir valores na tabela de pontos
			traverseObj.PlanimetricSignificanceLevel = alpha;
			traverseObj.PlanimetricUpperTail = upperTail2;
			traverseObj.PlanimetricLowerTail = lowerTail2;
			traverseObj.PlanimetricFailed = approved;
		}

		/// <summary>
		/// Same test as the planimetric handler, but the verdict message is produced only when
		/// altimetric distribution is checked. When it is unchecked the label is emptied and
		/// AltimetricalFailed stays true.
		/// </summary>
		private void nUpDownAltAlpha_ValueChanged(object sender, EventArgs e)
		{
			int alpha = (int)nUpDownAltAlpha.Value;
			if (alpha == 0) { return; }

			double alphaByTwo = ((double)alpha / 2) / 100;
			double upperTail = CPGeo.Surveying.Statistics.CPChiSquared.InverseCumulativeChiSquared(traverseObj.AltimetricalDegreeOfFreedom, alphaByTwo);
			double upperTail2 = upperTail;
			double lowerTail = CPGeo.Surveying.Statistics.CPChiSquared.InverseCumulativeChiSquared(traverseObj.AltimetricalDegreeOfFreedom, 1 - alphaByTwo);
			double lowerTail2 = lowerTail;

			// Qui Quadrado * graus de liberdade
			double chiSquared = SysaNix.CPMath.Fix(traverseObj.AltimetricalChiSquared, 3);
			lowerTail = SysaNix.CPMath.Fix(lowerTail, 3);
			upperTail = SysaNix.CPMath.Fix(upperTail, 3);
			lblAltUpperTail.Text = string.Format("{0:0.000}", upperTail);
			lblAltLowerTail.Text = string.Format("{0:0.000}", lowerTail);

			bool approved = true;
			string strAltimetricalTest = "";
			if (checkDistributeAltimetrical.Checked)
			{
				if (lowerTail < chiSquared && upperTail > chiSquared)
				{
					strAltimetricalTest = String.Format(SurveyStringTable.PassedChiSquared, lowerTail, chiSquared, upperTail, alpha);
					approved = false;
				}
				else if (chiSquared <= lowerTail)
				{
					strAltimetricalTest = String.Format(SurveyStringTable.FailedChiSquared1, chiSquared, lowerTail, alpha);
				}
				else
				{
					strAltimetricalTest = String.Format(SurveyStringTable.FailedChiSquared2, chiSquared, upperTail, alpha);
				}
			}

			// label text
			lblAltPassed.Text = strAltimetricalTest;

			// atribuir valores na tabela de pontos
			traverseObj.AltimetricalSignificanceLevel = alpha;
			traverseObj.AltimetricalUpperTail = upperTail2;
			traverseObj.AltimetricalLowerTail = lowerTail2;
			traverseObj.AltimetricalFailed = approved;
		}
		#endregion

		#region ** reductions to plane
		/// <summary>
		/// Validation problems are collected as messages, but the reduction still runs. The
		/// returned text is empty when nothing was reported. The step order matters: coordinates
		/// feed the midpoint latitudes, the latitudes feed the ellipsoidal distances, and those
		/// distances feed the planar reduction.
		/// </summary>
		public string CalculateReductionToUTM()
		{
			// reference data
			CPGeo.Point.CPPoint3D startPoint = collectedRefData.StartFinish.StartPoint;
			StringBuilder sbMsgs = new StringBuilder();

			// check observations
			CPGeo.Surveying.CPSurveyTraversePoint station1 = traverseObj.Points[0];
			CPGeo.Surveying.CPSurveyTraversePoint station2 = traverseObj.Points[1];
			// Only the first two stations are checked here; OrthometricDistancesToEllipsoidals
			// checks every leg.
			if (station1.Z == null || station2.Z == null)
			{
				sbMsgs.Append(SurveyStringTable.StationWithoutElevationFound + "\n");
			}
			if (!collectedRefData.StartFinish.FinishPoint.IsValid())
			{
				sbMsgs.Append(SurveyStringTable.TraverseFinishNotInformed + "\n");
			}
			if (!collectedRefData.StartFinish.FinishReferencePoint.IsValid())
			{
				sbMsgs.Append(SurveyStringTable.TraverseFinishReferenceNotInformed + "\n");
			}

			// calculate auxiliaries
			datumClass.CalculateLatitude(startPoint.Y, startPoint.X);

			// approximate coordinates & ellipsoidal heights (same azimuths)
			ApproximateCoordinates(Phase.Local);
			MidPointLatitudes();
			string sMsgError = OrthometricDistancesToEllipsoidals();
			if (sMsgError.Length > 0)
			{
				sbMsgs.Append(sMsgError + "\n");
			}

			// transforms to mapping system
			OrthometricToUTMPlane();
			return sbMsgs.ToString();
		}

		/// <summary>
		/// Walks the chain from station 0 and locates each next station from the previous one by
		/// azimuth and distance. The Local phase uses observed values and any other phase uses
		/// planar ones. Nothing happens when station 0 has no valid point.
		/// </summary>
		public void ApproximateCoordinates(Phase phase)
		{
			// starting station must be filled
			if (traverseObj.Points[0].Point.IsValid())
			{
				CPGeo.Surveying.CPSurveyTraversePoint firstPoint = traverseObj.Points[0];
				for (int nPointId = 1; nPointId < traverseObj.Points.Count; nPointId++)
				{
					CPGeo.Surveying.CPSurveyTraversePoint secondPoint = traverseObj.Points[nPointId];

					// coordenadas aproximadas
					CPGeo.General.CPAzimuth azimuth = null;
					double distance;
					if (phase == Phase.Local)
					{
						azimuth = firstPoint.Azimuth;
						distance = firstPoint.HorizontalDistance.Value;
					}
					else
					{
						azimuth = firstPoint.PlanarAzimuth;
						distance = firstPoint.PlanarDistance;
					}

					// A +infinity distance marks a missing value; the last station's
					// PlanarDistance is set to +infinity by OrthometricToUTMPlane.
					if (azimuth.IsValid() && distance != double.PositiveInfinity)
					{
						CPGeo.Point.CPPoint3D point = firstPoint.Point.Locate(azimuth, distance);
						secondPoint.Point.X = point.X;
						secondPoint.Point.Y = point.Y;
						// Only an unset Z, marked +infinity, is filled, so known elevations
						// survive.
						if (secondPoint.Point.Z == double.PositiveInfinity)
						{
							secondPoint.Point.Z = point.Z;
						}
						// The origin advances only after a leg is located.
						firstPoint = secondPoint;
					}
				}
			}
		}

		/// <summary>
		/// Stores each leg's mean latitude on the leg's first station, computed at the X,Y
		/// midpoint. For example, (1000, 2000) and (1100, 2200) give x 1050 and y 2100. The last
		/// station gets no value.
		/// </summary>
		public void MidPointLatitudes()
		{
			for (int nStation = 0; nStation < NumberOfStation - 1; nStation++)
			{
				// mesma latitude da estacao de partida. Nao muda muito a coisa [at the minimum, it can be third degree]
				CPGeo.Surveying.CPSurveyTraversePoint firstPoint = traverseObj.Points[nStation];
				CPGeo.Surveying.CPSurveyTraversePoint secondPoint = traverseObj.Points[nStation + 1];

				// metodo ponto medio [midpoint method]
				double yMidPoint = (firstPoint.Point.Y + secondPoint.Point.Y) / 2;
				double xMidPoint = (firstPoint.Point.X + secondPoint.Point.X) / 2;
				double meanLatitude = datumClass.CalculateLatitude(yMidPoint, xMidPoint);

				firstPoint.MeanLatitude = meanLatitude;
			}
		}

		/// <summary>
		/// Reduces each leg's horizontal distance to the ellipsoid using the mean orthometric
		/// height of its two stations and the leg's mean latitude. For example, heights 100 and 120
		/// use 110. It returns at the first station without an elevation, leaving earlier legs
		/// reduced and later ones untouched.
		/// </summary>
		public string OrthometricDistancesToEllipsoidals()
		{
			for (int nStation = 0; nStation < NumberOfStation - 1; nStation++)
			{
				CPGeo.Surveying.CPSurveyTraversePoint firstPoint = traverseObj.Points[nStation];
				CPGeo.Surveying.CPSurveyTraversePoint secondPoint = traverseObj.Points[nStation + 1];

				// only uses mean between two stations to avoid about 0.060 mm
				if (firstPoint.Z == null || secondPoint.Z == null)
				{
					return SurveyStringTable.StationWithoutElevationFound;
				}

				// mean ortho heights
				double firstHeight = firstPoint.Z.Value;
				double secondHeight = secondPoint.Z.Value;
				firstPoint.SeaLevelDistance = datumClass.ToEllipsoidical(((firstHeight + secondHeight) / 2), firstPoint.HorizontalDistance.Value, firstPoint.MeanLatitude);
			}
			return "";
		}

		/// <summary>
		/// For each station: planar angle = horizontal angle + forward psi − back psi. Planar
		/// distance = scale factor × sea-level distance, with the scale factor taken at the leg's
		/// mean X and mean latitude. The planar azimuth is the previous azimuth's counter azimuth
		/// plus the planar angle. The back direction of the first station points to the start
		/// reference point.
		/// </summary>
		public void OrthometricToUTMPlane()
		{
			double xAzim, yAzim;
			CPGeo.General.CPAzimuth previousAzimuth;

			// primeira estacao do azimute [azimute real e constante em relacao ao norte][mudanca do CIN por sugestao da lei]
			// distancia plana, desvio standard plano e azimute plano
			double xBefore = collectedRefData.StartFinish.StartReferencePoint.X;
			double yBefore = collectedRefData.StartFinish.StartReferencePoint.Y;
			// CounterAzimuth is applied here and again inside the loop, so the first leg builds on
			// StartToRefAzimuth put through CounterAzimuth twice.
			previousAzimuth = collectedRefData.StartFinish.StartToRefAzimuth.CounterAzimuth();
			for (int nStation = 0; nStation < NumberOfStation - 1; nStation++)
			{
				CPGeo.Surveying.CPSurveyTraversePoint firstPoint = traverseObj.Points[nStation];
				CPGeo.Surveying.CPSurveyTraversePoint secondPoint = traverseObj.Points[nStation + 1];

				// calcular os erros em cada uma das estacoes
				if(xBefore != double.PositiveInfinity && yBefore != double.PositiveInfinity)
				{
					firstPoint.PsiBack = datumClass.CalculatePsiByTwoPoints(firstPoint.Y.Value, firstPoint.X.Value, yBefore, xBefore);
				}
				else
				{
					firstPoint.PsiBack = 0;
				}

				firstPoint.PsiFore = datumClass.CalculatePsiByTwoPoints(firstPoint.Y.Value, firstPoint.X.Value, secondPoint.Y.Value, secondPoint.X.Value);
				firstPoint.PlanarAngle = firstPoint.HorizontalAngle + firstPoint.PsiFore - firstPoint.PsiBack;

				firstPoint.ScaleFactor = datumClass.ScaleFactor((firstPoint.X.Value + secondPoint.X.Value) / 2, firstPoint.MeanLatitude);	// by the midpoint method
				firstPoint.PlanarDistance = firstPoint.ScaleFactor * firstPoint.SeaLevelDistance;
				firstPoint.PlanarAzimuth = (CPGeo.General.CPAzimuth)(previousAzimuth.CounterAzimuth().Radian + firstPoint.PlanarAngle.Radian);

				// The current station becomes the back sight for the next one.
				xBefore = firstPoint.X.Value;
				yBefore = firstPoint.Y.Value;
				previousAzimuth = firstPoint.PlanarAzimuth;
			}

			// estacao apenas tem azimute de re [estacao final]
			CPGeo.Surveying.CPSurveyTraversePoint lastPoint = traverseObj.Points[NumberOfStation - 1];
			lastPoint.PsiBack = datumClass.CalculatePsiByTwoPoints(lastPoint.Y.Value, lastPoint.X.Value, yBefore, xBefore);

			// azimuth to mapping plane
			lastPoint.PsiFore = 0;
			if (collectedRefData.StartFinish.FinishReferencePoint.IsValid())
			{
				xAzim = collectedRefData.StartFinish.FinishReferencePoint.X;
				yAzim = collectedRefData.StartFinish.FinishReferencePoint.Y;
				lastPoint.PsiFore = datumClass.CalculatePsiByTwoPoints(lastPoint.Y.Value, lastPoint.X.Value, yAzim, xAzim);
			}

			lastPoint.PlanarAngle = lastPoint.HorizontalAngle + lastPoint.PsiFore - lastPoint.PsiBack;
			lastPoint.PlanarAzimuth = (CPGeo.General.CPAzimuth)(previousAzimuth.CounterAzimuth().Radian + lastPoint.PlanarAngle.Radian);
			// +infinity marks that there is no planar leg from the last station;
			// ApproximateCoordinates skips such a leg in its non-Local phase.
			lastPoint.PlanarDistance = double.PositiveInfinity;
		}
		#endregion
	}
}
