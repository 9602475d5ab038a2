/*
 * Marks the fieldbook document as changed when any least-square parameter control in the traverse
 * wizard is edited, checks the start and finish data before an adjustment, and disposes the form's
 * components. The change handlers only set a flag. The validator collects every failed check into
 * one message, so the user sees all problems at once, and returns whether the adjustment may go
 * ahead.
 */
using System;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Reporting.Reports;


namespace Bentley.topoGRAPH.Dialogs.Surveying
{
	public partial class DlgTraverseWizard : DlgParent
	{
		/// <summary>
		/// Each handler below only sets Changed on fieldbookDoc and never reads or checks the new
		/// value, so an edit to any class, coefficient, datum, hemisphere, standard-error or
		/// iteration field marks the document changed.
		/// </summary>
		private void comboClass_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editReferenceElevation_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editCoefficienta_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editCoefficientb_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editCoefficientc_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editCoefficientd_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editCoefficiente_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editCoefficientf_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void comboDatum_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editCentralMeridian_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void comboEWHemisphere_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void comboHemisphere_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editHorizAngleSE_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editVertAngleSE_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editMmSE_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editPpmSE_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editNumberRepetitionSE_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editMaximumIteration_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		private void editMinorCorrection_TextChanged(object sender, System.EventArgs e)
		{
			fieldbookDoc.Changed = true;
		}

		/// <summary>
		/// Checks for validity of start and finish data before least square adjustment.
		/// </summary>
		/// <param name="refData">The reference information.</param>
		/// <returns></returns>
		private bool LeastSquareTraverseValid(ReferenceData refData)
		{
			// Alerts are appended rather than returned early, so several failures end up in one
			// message, one per line.
			string alertMessage = "";
			// Start and finish points less than 0.01 apart by GetDistance add the first alert; for
			// example, 0.005 apart fails and 0.02 apart passes.
			if(refData.StartFinish.StartPoint.GetDistance(refData.StartFinish.FinishPoint) < 0.01)
			{
				alertMessage += SurveyStringTable.LeastSquareAlert1 + "\n";
			}
			if(refData.StartFinish.StartReferencePoint.GetDistance(refData.StartFinish.FinishReferencePoint) < 0.01)
			{
				alertMessage += SurveyStringTable.LeastSquareAlert2 + "\n";
			}
			// This check is independent of the distances above: either reference point failing
			// IsValid adds the third alert.
			if(!refData.StartFinish.StartReferencePoint.IsValid() || !refData.StartFinish.FinishReferencePoint.IsValid())
			{
				alertMessage += SurveyStringTable.LeastSquareAlert3 + "\n";
			}
			// A non-empty message means at least one check failed, so the error is shown and false
			// is returned.
			if(alertMessage.Length > 0 )
			{
				SysaNix.CPUserMessage.Show(alertMessage, SysaNix.MessageType.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true; base disposal runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}
}
