/*
 * Edits embankment templates, each with a cut slope and a fill slope that can each have banks,
 * either from a template library's list or for a single embankment passed in. The name combo holds
 * the embankments as item values. Changing its selection first writes the controls back into the
 * embankment being left (GetValues), then switches currentEmbankment and loads the new one
 * (SetValues). Empty values move between the object and the controls as sentinels:
 * double.PositiveInfinity for reals and -1 for integers, shown as empty boxes. CheckValues guards
 * every action that leaves the current record. Closing with OK validates and saves; any other
 * close asks the user when the record is new or changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Roads.Sections.Template;
using System.Drawing;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
	using DlgBasic=topoGRAPH.Dialogs.DlgBasic;

	#region Embankments

	/// <summary>
	/// DlgEmbankment.cs
	/// </summary>
	public partial class DlgEmbankment : DlgBasic.DlgParent
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="templateLibrary"></param>
		/// <param name="color"></param>
		public DlgEmbankment(CPTemplateLib templateLibrary, Color color)
		{
			// The wait cursor stays on while the controls are built; DlgEmbankment_Load sets the
			// arrow back once the combos are filled.
			Cursor.Current = Cursors.WaitCursor;
			InitializeComponent();
			// The library's Embankments list is edited in place: New, Copy and Delete add to it or
			// remove from it directly.
			this.templateLib = templateLibrary;
			this.objectColor = color;
		}

		/// <summary>
		/// In this mode templateLib stays null, so Embankments returns null and Load lists only
		/// this one embankment in the name combo.
		/// </summary>
		public DlgEmbankment(CPEmbankment embankment, bool allowEdit, Color color)
		{
			Cursor.Current = Cursors.WaitCursor;
			InitializeComponent();
			currentEmbankment = embankment;
			this.objectColor = color;
		}
		#endregion
    
		#region Fields

		/// <summary>
		/// Holds the list of editable embankments; it is null when the dialog is built for a single
		/// embankment.
		/// </summary>
		private CPTemplateLib templateLib;
		/// <summary>
		/// This is the object the controls show. GetValues writes into it and SetValues reads from
		/// it, so it must be switched only after GetValues has saved the record being left.
		/// </summary>
		private CPEmbankment currentEmbankment;
		private Color objectColor;
		/// <summary>
		/// True while Load fills the combos. GetValues returns at once while it is set, so the
		/// first selection cannot overwrite an embankment with controls that are still empty.
		/// </summary>
		bool loading = false;
        /// <summary>
        /// New sets this flag, and GetValues and Delete clear it. On a non-OK close it forces the
        /// save question. If the user then discards, the new embankment is removed from the library
        /// again.
        /// </summary>
        bool isNewEmbankment = false;

		/// <summary>
		/// Returns null instead of throwing when no library was given. Callers that read Count
		/// depend on a library being present.
		/// </summary>
		private List<CPEmbankment> Embankments
		{
			get
			{
				if (this.templateLib == null)
					return null;
				else
					return this.templateLib.Embankments;
			}
		}
		#endregion
    
		#region Event handlers
		/// <summary>
		/// EventHandler DlgEmbankment_Load
		/// </summary>
		private void DlgEmbankment_Load(object sender, System.EventArgs e)
		{
			// Suppresses GetValues while the initial selection below loads the first record.
			loading = true;
			if (this.currentEmbankment == null)
			{
				// Library mode: each embankment becomes an item whose value is the object itself,
				// so comboName.SelectedValue gives back the CPEmbankment.
				foreach (CPEmbankment s in Embankments)
				{
					Janus.Windows.EditControls.UIComboBoxItem i = new Janus.Windows.EditControls.UIComboBoxItem(s.Name, s);
					this.comboName.Items.Add(i);
				}
			}
			else
			{
				// Single mode: the combo holds only the embankment passed to the constructor.
				Janus.Windows.EditControls.UIComboBoxItem i = new Janus.Windows.EditControls.UIComboBoxItem(this.currentEmbankment.Name, this.currentEmbankment);
				this.comboName.Items.Add(i);
			}

			// Each intersection item carries its IntersectionType as its value, so SelectedValue
			// can be cast straight back to the enum in SetValues, GetValues, HasChanges and
			// CheckValues.
			comboIntersection.Items.Add(DlgEmbankmentStrings.String1, IntersectionType.kOneIntersection);
			comboIntersection.Items.Add(DlgEmbankmentStrings.String2, IntersectionType.kTwoIntersections);
			comboIntersection.Items.Add(DlgEmbankmentStrings.String3, IntersectionType.kMultipleIntersections);

			// Selecting index 0 raises SelectedValueChanged, which loads the first embankment into
			// the controls. GetValues skips writing because loading is still true. With an empty
			// library nothing is selected and every editing control is disabled.
			if ((currentEmbankment == null && Embankments.Count > 0) || currentEmbankment != null)
			{
				this.comboName.SelectedIndex = 0;
			}
			else
			{
				DisableControls();
			}

            Cursor.Current = Cursors.Arrow;
			loading = false;
        }

		/// <summary>
		/// FormClosing
		/// </summary>
		private void DlgEmbankment_FormClosing(object sender, FormClosingEventArgs e)
		{
			// With no current embankment, for example after the last one was deleted, the dialog
			// closes without any check.
			if (currentEmbankment != null)
			{
				if (this.DialogResult != DialogResult.OK)
				{
					// The question is only asked for a new record or when HasChanges finds a
					// control that differs from the object; otherwise the dialog closes silently.
					if (this.isNewEmbankment || this.HasChanges())
					{
						// Three outcomes: Cancel keeps the dialog open, Yes validates and saves,
						// and any other answer discards the edits.
						DialogResult result = CPUserMessage.ShowQuestionCancel(DlgEmbankmentStrings.CancelOption, "", null);
                        if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                        else if (result == DialogResult.Yes)
                        {
                            // Invalid values keep the dialog open so the user can correct them.
                            // GetValues is never reached with input that failed validation.
                            if (!CheckValues())
                            {
                                e.Cancel = true;
                                return;
                            }

                            GetValues();
                        }
                        else if (isNewEmbankment)
                        {
                            // New had already added the embankment to the library, so discarding
                            // it must take it out again.
                            templateLib.Embankments.Remove(this.currentEmbankment);
                        }
					}
				}
				else
				{
					// OK path: the values are validated and written into the object. Failing
					// validation cancels the close.
					if (!this.CheckValues())
					{
						e.Cancel = true;
						return;
					}

					this.GetValues();
				}
			}
        }
		#endregion
    
		#region Command events
		/// <summary>
		/// New object
		/// </summary>
		private void commandNew_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// The record being left is saved before a new one is created. If its values are
			// invalid, the command stops and the user stays on that record.
			if (this.currentEmbankment != null)
			{
				if (!this.CheckValues())
					return;

				this.GetValues();
			}

			// NextName proposes a free default name, and the list of existing names is passed so
			// the name dialog can reject duplicates.
			DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Embankment, DlgTemplateName.Operation.New, NextName(), "", GetExistingNames());
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The fresh object becomes current before the combo is touched, so SetValues shows
				// its default values in the controls.
				currentEmbankment = new CPEmbankment();
				editGeological.Text = "";
                this.SetValues();

				currentEmbankment.Name = dlg.TemplateName;
				currentEmbankment.Description = dlg.Description;
				Embankments.Add(currentEmbankment);
				// The combo is rebuilt from the library list and then pointed at the new object by
				// reference. Because the designer sets comboName.Sorted, the new item sits at its
				// alphabetical position, not at the end of the library list.
				comboName.Items.Clear();
				foreach (CPEmbankment s in Embankments)
				{
					comboName.Items.Add(s.Name,s);
                }
				comboName.SelectedValue = currentEmbankment;

				// This is set after the selection change because GetValues, which that change runs
				// on the new object, clears the flag.
				isNewEmbankment = true;
			}
		}

		/// <summary>
		/// Delete
		/// </summary>
		private void commandDelete_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Every object of every template is scanned. If any template holds this same
			// embankment instance, a warning is shown and nothing is deleted.
			foreach (CPTemplate tpl in templateLib.Templates)
			{
				foreach (CPTemplateObject tplObj in tpl.Objects)
				{
					if (tplObj.TemplateObjectType == TemplateObject.Embankment && tplObj == currentEmbankment)
					{
						CPUserMessage.ShowWarning(DlgEmbankmentStrings.String4, "", null, MessageBoxButtons.OK);
						return;
					}
				}
			}

			if (CPUserMessage.ShowQuestion(DlgEmbankmentStrings.String5, "", null) == DialogResult.Yes)
			{
				Embankments.Remove(currentEmbankment);
				comboName.Items.Clear();
				foreach (CPEmbankment s in Embankments)
				{
					comboName.Items.Add(s.Name,s);
				}
				// After the deletion the first item is selected, which reloads the controls. With
				// none left, currentEmbankment is cleared and the editor is disabled.
				if (Embankments.Count > 0)
				{
					comboName.SelectedIndex = 0;
				}
				else
				{
					currentEmbankment = null;
					DisableControls();
				}

				isNewEmbankment = false;
			}
		}

		/// <summary>
		/// Copy
		/// </summary>
		private void commandCopy_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Copy first saves the validated edits so the copy constructor receives what the user
			// currently sees.
			if (!this.CheckValues())
				return;

			this.GetValues();

			DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Embankment, DlgTemplateName.Operation.Copy, NextName(), "", GetExistingNames());
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The copy becomes the current embankment, joins the library and is selected by
				// reference in the rebuilt combo.
				currentEmbankment = new CPEmbankment(this.currentEmbankment);
				currentEmbankment.Name = dlg.TemplateName;
				currentEmbankment.Description = dlg.Description;
				Embankments.Add(currentEmbankment);
				comboName.Items.Clear();
				
                foreach (CPEmbankment s in Embankments)
				{
					comboName.Items.Add(s.Name,s);
				}
				comboName.SelectedValue = currentEmbankment;
			}
		}

		/// <summary>
		/// Edit
		/// </summary>
		private void commandEdit_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Editing the name and description needs a selected embankment; without one an error
			// is shown.
			if (currentEmbankment == null)
			{
				CPUserMessage.ShowError(DlgEmbankmentStrings.NoEmbankmentSelected, "", null, MessageBoxButtons.OK);
				return;
			}

			// The name dialog is prefilled with the current name and description.
			DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Embankment, DlgTemplateName.Operation.Edit, currentEmbankment.Name, currentEmbankment.Description, GetExistingNames());
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				currentEmbankment.Name = dlg.TemplateName;
				currentEmbankment.Description = dlg.Description;
                //Caso tenha editado por meio do botão, apos a edição a grid perde a relação temporária como a library, dando um erro de 
                //funcionamento da aplicação, por isso, faço um bk do currentEmbankment, no final do codigo eu atribuo de volta novamente
                //após o comboBox estar populado.
                CPEmbankment bkCurrentEmbankment = currentEmbankment;
				comboName.SelectedValue = null;
				comboName.Items.Clear();
				foreach (CPEmbankment s in templateLib.Embankments)
				{
					comboName.Items.Add(s.Name,s);
				}
                // The renamed object is selected again by reference, so it is found at its new
                // sorted position.
                comboName.SelectedValue = bkCurrentEmbankment;
			}
		}

		/// <summary>
		/// First
		/// </summary>
		private void commandFirst_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Each navigation command validates first, because the selection change saves the
			// controls into the record being left.
			if (Embankments.Count > 0 && this.CheckValues())
				comboName.SelectedIndex = 0;
		}

		/// <summary>
		/// Previous
		/// </summary>
		private void commandPrevious_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Validates before stepping back one item in the combo.
			if (comboName.SelectedIndex >= 0 && this.CheckValues())
				comboName.SelectedIndex = comboName.SelectedIndex - 1;
		}

		/// <summary>
		/// Next
		/// </summary>
		private void commandNext_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// The upper bound uses the library count, which equals the number of combo items
			// because the combo is filled from that list.
			if (comboName.SelectedIndex < Embankments.Count - 1 && this.CheckValues())
				comboName.SelectedIndex = comboName.SelectedIndex + 1;
		}

		/// <summary>
		/// Last
		/// </summary>
		private void commandLast_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Jumps to the last combo item, whose index is Count - 1 of the library list.
			if (Embankments.Count > 0 && this.CheckValues())
				comboName.SelectedIndex = Embankments.Count - 1;
		}
		#endregion

		#region Navigation toolbar methods
		/// <summary>
		/// Gets a list of current template names
		/// </summary>
		/// <returns></returns>
		private List<string> GetExistingNames()
		{
			// Every library name is included, among them the current embankment's own name.
			List<string> names = new List<string>();
			foreach(CPEmbankment p in templateLib.Embankments)
			{
				names.Add(p.Name);
			}
			return names;
		}
		#endregion

		#region Values methods
		/// <summary>
		/// Sets values to controls
		/// </summary>
		private void SetValues()
		{
			// With nothing selected there is nothing to show; the controls keep whatever state
			// they already have.
			if (this.currentEmbankment == null)
				return;

			// Setting the selection can raise comboIntersection_SelectedIndexChanged. That handler
			// finds the type equal to the stored one and does nothing, so there is no recursion.
			comboIntersection.SelectedValue = currentEmbankment.IntersectionType;
			// The geological name box is shown only for two intersections; for the other types it
			// is hidden and cleared.
			if (currentEmbankment.IntersectionType == IntersectionType.kTwoIntersections)
			{
				labelGeological.Visible = true;
				editGeological.Visible = true;
				editGeological.Text = currentEmbankment.Geological;
			}
			else
			{
				labelGeological.Visible = false;
				editGeological.Visible = false;
				editGeological.Text = "";
			}

			// For two intersections the object itself is forced to cut only, without banks, and
			// fill off. This happens before the checkboxes are synchronised below, so they follow
			// the forced values.
			if (currentEmbankment.IntersectionType == IntersectionType.kOneIntersection || currentEmbankment.IntersectionType == IntersectionType.kMultipleIntersections)
			{
				checkCut.Enabled = true;
				checkCutBanks.Enabled = true;
				checkFill.Enabled = true;
				checkFillBanks.Enabled = true;
			}
			else
			{
				this.checkCut.Enabled = false;
				this.checkCutBanks.Enabled = false;
				this.currentEmbankment.Cut.UseIt = true;
				this.currentEmbankment.Cut.HasBanks = false;

				this.checkFill.Enabled = false;
				this.checkFillBanks.Enabled = false;
				this.currentEmbankment.Fill.UseIt = false;
				this.currentEmbankment.Fill.HasBanks = false;
			}

			//Cut
			if (checkCut.Checked != currentEmbankment.Cut.UseIt)
				checkCut.Checked = currentEmbankment.Cut.UseIt;
			else
				SetValuesCut(currentEmbankment.Cut.UseIt);

			//CutBanks
			if (checkCutBanks.Checked != currentEmbankment.Cut.HasBanks)
				checkCutBanks.Checked = currentEmbankment.Cut.HasBanks;
			else
				SetValuesCutBanks(currentEmbankment.Cut.HasBanks);

			//Fill
			if (checkFill.Checked != currentEmbankment.Fill.UseIt)
				checkFill.Checked = currentEmbankment.Fill.UseIt;
			else
				SetValuesFill(currentEmbankment.Fill.UseIt);

			//FillBanks
			if (checkFillBanks.Checked != currentEmbankment.Fill.HasBanks)
				checkFillBanks.Checked = currentEmbankment.Fill.HasBanks;
			else
				SetValuesFillBanks(currentEmbankment.Fill.HasBanks);
		}

		/// <summary>
		/// Sets values on cut slope
		/// </summary>
		private void SetValuesCut(bool bStatus)
		{
			// Max height is only usable for one or multiple intersections. For two intersections
			// it stays disabled and empty even when cut is on.
			if (currentEmbankment.IntersectionType != IntersectionType.kOneIntersection && currentEmbankment.IntersectionType != IntersectionType.kMultipleIntersections)
			{
				editCutMaxHeight.Enabled = false;
				editCutMaxHeight.Value = null;
			}
			else
			{
				editCutMaxHeight.Enabled = bStatus;
			
				if (bStatus == true)
					this.SetEditValue(editCutMaxHeight, currentEmbankment.Cut.MaxHeight);
				else
					editCutMaxHeight.Value = null;
			}
			
			// The remaining basic cut fields follow the checkbox state whatever the intersection
			// type.
			editCutDx.Enabled = bStatus;
			editCutDy.Enabled = bStatus;
			editCutFirstNumber.Enabled = bStatus;
			editCutLastNumber.Enabled = bStatus;
			// Values are shown through SetEditValue, so sentinel values in the object appear as
			// empty boxes.
			if (bStatus == true)
			{
				this.SetEditValue(editCutDx, currentEmbankment.Cut.Dx);
				this.SetEditValue(editCutDy, currentEmbankment.Cut.Dy);
				this.SetEditValue(editCutFirstNumber, currentEmbankment.Cut.InitialNumber);
				this.SetEditValue(editCutLastNumber, currentEmbankment.Cut.LastNumber);
			}
			else
			{
				// Turning cut off only clears the boxes; the object keeps its values until
				// GetValues writes sentinels.
				editCutDx.Value = null;
				editCutDy.Value = null;
				editCutFirstNumber.Value = null;
				editCutLastNumber.Value = null;
				checkCutBanks.Enabled = false;
			}

			// Banks count as off for two intersections, whatever bStatus is, matching the HasBanks
			// = false forced in SetValues.
			if (currentEmbankment.IntersectionType != IntersectionType.kOneIntersection && currentEmbankment.IntersectionType != IntersectionType.kMultipleIntersections)
				bStatus = false;
			
			if (bStatus == false)
			{
                checkCutBanks.Enabled = false;
				// Unchecking raises checkCutBanks_CheckedChanged, which calls
				// SetValuesCutBanks(false). If the box is already unchecked no event fires, so the
				// call is made directly. Either way the bank edits end up disabled and empty.
				if (checkCutBanks.Checked)
				{
					checkCutBanks.Checked = false;
				}
				else
				{
					SetValuesCutBanks(false);
				}
			}
			else
			{
                checkCutBanks.Enabled = true;
                // Same pattern: the box follows the stored HasBanks, and the bank controls are
                // refreshed either through the event or by the direct call.
                if (checkCutBanks.Checked != currentEmbankment.Cut.HasBanks)
					checkCutBanks.Checked = currentEmbankment.Cut.HasBanks;
				else
					SetValuesCutBanks(currentEmbankment.Cut.HasBanks);
			}
		}

		/// <summary>
		/// Sets values on cut slope banks
		/// </summary>
		private void SetValuesCutBanks(bool bStatus)
		{
			// All eight cut bank edits share one enabled state.
			editCutMaxBanks.Enabled = bStatus;
			editCutLastDx.Enabled = bStatus;
			editCutLastDy.Enabled = bStatus;
			editCutBankHeight.Enabled = bStatus;
			editCutBankWidth.Enabled = bStatus;
			editCutBankSlope.Enabled = bStatus;
			editCutMinHeight.Enabled = bStatus;
			editCutBankNumber.Enabled = bStatus;
			if (bStatus == true)
			{
				this.SetEditValue(editCutMaxBanks, currentEmbankment.Cut.BankMax);
				this.SetEditValue(editCutLastDx, currentEmbankment.Cut.BankLastDx);
				this.SetEditValue(editCutLastDy, currentEmbankment.Cut.BankLastDy);
				this.SetEditValue(editCutBankHeight, currentEmbankment.Cut.BankHeight);
				this.SetEditValue(editCutBankWidth, currentEmbankment.Cut.BankWidth);
				this.SetEditValue(editCutBankSlope, currentEmbankment.Cut.BankSlope);
				this.SetEditValue(editCutMinHeight, currentEmbankment.Cut.BankMinHeight);
				this.SetEditValue(editCutBankNumber, currentEmbankment.Cut.BankNumber);
			}
			else
			{
				editCutMaxBanks.Value = null;
				editCutLastDx.Value = null;
				editCutLastDy.Value = null;
				editCutBankHeight.Value = null;
				editCutBankWidth.Value = null;
				editCutBankSlope.Value = null;
				editCutMinHeight.Value = null;
				editCutBankNumber.Value = null;
			}
		}

		/// <summary>
		/// Sets values on Fill slope
		/// </summary>
		private void SetValuesFill(bool bStatus)
		{
			// Fill is unavailable for two intersections. Its edits and the fill banks checkbox are
			// disabled and emptied whatever bStatus says.
			if (currentEmbankment.IntersectionType != IntersectionType.kOneIntersection && currentEmbankment.IntersectionType != IntersectionType.kMultipleIntersections)
			{
				this.checkFillBanks.Enabled = false;
				this.editFillDx.Enabled = false;
				this.editFillDy.Enabled = false;
				this.editFillFirstNumber.Enabled = false;
				this.editFillLastNumber.Enabled = false;
				this.editFillMaxHeight.Enabled = false;

				this.editFillDx.Value = null;
				this.editFillDy.Value = null;
				this.editFillMaxHeight.Value = null;
				this.editFillFirstNumber.Value = null;
				this.editFillLastNumber.Value = null;
			}
			else
			{
				this.editFillDx.Enabled = bStatus;
				this.editFillDy.Enabled = bStatus;
				this.editFillFirstNumber.Enabled = bStatus;
				this.editFillLastNumber.Enabled = bStatus;
				this.editFillMaxHeight.Enabled = bStatus;
				this.checkFillBanks.Enabled = bStatus;

				if (bStatus == true)
				{
					this.SetEditValue(editFillDx, currentEmbankment.Fill.Dx);
					this.SetEditValue(editFillDy, currentEmbankment.Fill.Dy);
					this.SetEditValue(editFillMaxHeight, currentEmbankment.Fill.MaxHeight);
					this.SetEditValue(editFillFirstNumber, currentEmbankment.Fill.InitialNumber);
					this.SetEditValue(editFillLastNumber, currentEmbankment.Fill.LastNumber);

					// The banks checkbox is synchronised to the stored HasBanks. A change fires
					// checkFillBanks_CheckedChanged; otherwise SetValuesFillBanks is called
					// directly.
					checkFillBanks.Enabled = true;
					if (checkFillBanks.Checked != currentEmbankment.Fill.HasBanks)
						checkFillBanks.Checked = currentEmbankment.Fill.HasBanks;
					else
						SetValuesFillBanks(currentEmbankment.Fill.HasBanks);
				}
				else
				{
					this.editFillDx.Value = null;
					this.editFillDy.Value = null;
					this.editFillMaxHeight.Value = null;
					this.editFillFirstNumber.Value = null;
					this.editFillLastNumber.Value = null;
					// Fill off also disables and unchecks its banks, so no bank edit stays enabled
					// under a disabled fill.
					checkFillBanks.Enabled = false;
					if (checkFillBanks.Checked == true)
					{
						checkFillBanks.Checked = false;
					}
					else
					{
						SetValuesFillBanks(false);
					}
				}
			}



		}

		/// <summary>
		/// Sets values on Fill slope banks
		/// </summary>
		private void SetValuesFillBanks(bool bStatus)
		{
			// All eight fill bank edits share one enabled state.
			editFillMaxBanks.Enabled = bStatus;
			editFillLastDx.Enabled = bStatus;
			editFillLastDy.Enabled = bStatus;
			editFillBankHeight.Enabled = bStatus;
			editFillBankWidth.Enabled = bStatus;
			editFillBankSlope.Enabled = bStatus;
			editFillMinHeight.Enabled = bStatus;
			editFillBankNumber.Enabled = bStatus;
			if (bStatus == true)
			{
				this.SetEditValue(editFillMaxBanks, currentEmbankment.Fill.BankMax);
				this.SetEditValue(editFillLastDx, currentEmbankment.Fill.BankLastDx);
				this.SetEditValue(editFillLastDy, currentEmbankment.Fill.BankLastDy);
				this.SetEditValue(editFillBankHeight, currentEmbankment.Fill.BankHeight);
				this.SetEditValue(editFillBankWidth, currentEmbankment.Fill.BankWidth);
				this.SetEditValue(editFillBankSlope, currentEmbankment.Fill.BankSlope);
				this.SetEditValue(editFillMinHeight, currentEmbankment.Fill.BankMinHeight);
				this.SetEditValue(editFillBankNumber, currentEmbankment.Fill.BankNumber);
			}
			else
			{
				editFillMaxBanks.Value = null;
				editFillLastDx.Value = null;
				editFillLastDy.Value = null;
				editFillBankHeight.Value = null;
				editFillBankWidth.Value = null;
				editFillBankSlope.Value = null;
				editFillMinHeight.Value = null;
				editFillBankNumber.Value = null;
			}
		}

		/// <summary>
		/// Sets edit value as double
		/// </summary>
		private void SetEditValue(Janus.Windows.GridEX.EditControls.NumericEditBox edit, double value)
		{
			// PositiveInfinity means "no value" and shows as an empty box. For example, a
			// BankSlope of infinity gives an empty box, and 1.5 gives 1.5.
			if (value == double.PositiveInfinity)
			{
				edit.Value = null;
			}
			else
			{
				edit.Value = value;
			}
		}

		/// <summary>
		/// Sets edit value as integer
		/// </summary>
		private void SetEditValue(Janus.Windows.GridEX.EditControls.NumericEditBox edit, int value)
		{
			// -1 means "no value" for integer fields. For example, an InitialNumber of -1 gives an
			// empty box, and 0 is shown as 0.
			if (value == -1)
			{
				edit.Value = null;
			}
			else
			{
				edit.Value = value;
			}
		}

		/// <summary>
		/// Gets values from controls
		/// </summary>
		private void GetValues()
		{
			// Writing is skipped during Load, without a current embankment, or with no selection
			// (for example after DisableControls sets the index to -1), so empty controls never
			// overwrite an object.
			if (loading || currentEmbankment == null || comboName.SelectedIndex < 0)
				return;

			// Once its controls have been saved into it, a new embankment is no longer treated as
			// unsaved.
			isNewEmbankment = false;

			// The type is copied only when one is chosen. Geological is always copied, and it is
			// an empty string whenever SetValues hid the box.
			if (comboIntersection.SelectedValue != null)
				currentEmbankment.IntersectionType = (IntersectionType)comboIntersection.SelectedValue;
			currentEmbankment.Geological = editGeological.Text;

			//Cut
			if (checkCut.Checked)
			{
				// Cut on: every field is read from its box, and an empty box becomes the sentinel
				// through GetEditValue or GetEditNumber.
				currentEmbankment.Cut.UseIt = true;
				currentEmbankment.Cut.Dx = GetEditValue(editCutDx);
				currentEmbankment.Cut.Dy = GetEditValue(editCutDy);
				currentEmbankment.Cut.MaxHeight = GetEditValue(editCutMaxHeight);
				currentEmbankment.Cut.InitialNumber = GetEditNumber(editCutFirstNumber);
				currentEmbankment.Cut.LastNumber = GetEditNumber(editCutLastNumber);
				currentEmbankment.Cut.HasBanks = checkCutBanks.Checked;
				if (currentEmbankment.Cut.HasBanks)
				{
					currentEmbankment.Cut.BankMax = GetEditNumber(editCutMaxBanks);
					currentEmbankment.Cut.BankLastDx = GetEditValue(editCutLastDx);
					currentEmbankment.Cut.BankLastDy = GetEditValue(editCutLastDy);
					currentEmbankment.Cut.BankHeight = GetEditValue(editCutBankHeight);
					currentEmbankment.Cut.BankWidth = GetEditValue(editCutBankWidth);
					currentEmbankment.Cut.BankSlope = GetEditValue(editCutBankSlope);
					currentEmbankment.Cut.BankMinHeight = GetEditValue(editCutMinHeight);
					currentEmbankment.Cut.BankNumber = GetEditNumber(editCutBankNumber);
				}
				else
				{
					// Cut on but banks off: all cut bank fields go back to sentinels, so old bank
					// values are not kept hidden in the object.
					currentEmbankment.Cut.BankMax = -1;
					currentEmbankment.Cut.BankLastDx = Double.PositiveInfinity;
					currentEmbankment.Cut.BankLastDy = Double.PositiveInfinity;
					currentEmbankment.Cut.BankHeight = Double.PositiveInfinity;
					currentEmbankment.Cut.BankWidth = Double.PositiveInfinity;
					currentEmbankment.Cut.BankSlope = Double.PositiveInfinity;
					currentEmbankment.Cut.BankMinHeight = Double.PositiveInfinity;
					currentEmbankment.Cut.BankNumber = -1;				
				}
			}
			else
			{
				// Cut off: every cut field, banks included, is reset to a sentinel and HasBanks is
				// cleared.
				currentEmbankment.Cut.UseIt = false;
				currentEmbankment.Cut.Dx = Double.PositiveInfinity;
				currentEmbankment.Cut.Dy = Double.PositiveInfinity;
				currentEmbankment.Cut.MaxHeight = Double.PositiveInfinity;
				currentEmbankment.Cut.InitialNumber = -1;
				currentEmbankment.Cut.LastNumber = -1;
				currentEmbankment.Cut.HasBanks = false;
				currentEmbankment.Cut.BankMax = -1;
				currentEmbankment.Cut.BankLastDx = Double.PositiveInfinity;
				currentEmbankment.Cut.BankLastDy = Double.PositiveInfinity;
				currentEmbankment.Cut.BankHeight = Double.PositiveInfinity;
				currentEmbankment.Cut.BankWidth = Double.PositiveInfinity;
				currentEmbankment.Cut.BankSlope = Double.PositiveInfinity;
				currentEmbankment.Cut.BankMinHeight = Double.PositiveInfinity;
				currentEmbankment.Cut.BankNumber = -1;
			}

			//Fill
			if (checkFill.Checked)
			{
				// Fill uses the same rules as cut: boxes are read when fill is on, and bank fields
				// only when its banks are on.
				currentEmbankment.Fill.UseIt = true;
				currentEmbankment.Fill.Dx = GetEditValue(editFillDx);
				currentEmbankment.Fill.Dy = GetEditValue(editFillDy);
				currentEmbankment.Fill.MaxHeight = GetEditValue(editFillMaxHeight);
				currentEmbankment.Fill.InitialNumber = GetEditNumber(editFillFirstNumber);
				currentEmbankment.Fill.LastNumber = GetEditNumber(editFillLastNumber);
				currentEmbankment.Fill.HasBanks = checkFillBanks.Checked;
				if (currentEmbankment.Fill.HasBanks)
				{
					currentEmbankment.Fill.BankMax = GetEditNumber(editFillMaxBanks);
					currentEmbankment.Fill.BankLastDx = GetEditValue(editFillLastDx);
					currentEmbankment.Fill.BankLastDy = GetEditValue(editFillLastDy);
					currentEmbankment.Fill.BankHeight = GetEditValue(editFillBankHeight);
					currentEmbankment.Fill.BankWidth = GetEditValue(editFillBankWidth);
					currentEmbankment.Fill.BankSlope = GetEditValue(editFillBankSlope);
					currentEmbankment.Fill.BankMinHeight = GetEditValue(editFillMinHeight);
					currentEmbankment.Fill.BankNumber = GetEditNumber(editFillBankNumber);
				}
				else
				{
					// Fill banks off: all fill bank fields go back to sentinels.
					currentEmbankment.Fill.BankMax = -1;
					currentEmbankment.Fill.BankLastDx = Double.PositiveInfinity;
					currentEmbankment.Fill.BankLastDy = Double.PositiveInfinity;
					currentEmbankment.Fill.BankHeight = Double.PositiveInfinity;
					currentEmbankment.Fill.BankWidth = Double.PositiveInfinity;
					currentEmbankment.Fill.BankSlope = Double.PositiveInfinity;
					currentEmbankment.Fill.BankMinHeight = Double.PositiveInfinity;
					currentEmbankment.Fill.BankNumber = -1;
				}
			}
			else
			{
				// Fill off: every fill field is reset to a sentinel.
				currentEmbankment.Fill.UseIt = false;
				currentEmbankment.Fill.Dx = Double.PositiveInfinity;
				currentEmbankment.Fill.Dy = Double.PositiveInfinity;
				currentEmbankment.Fill.MaxHeight = Double.PositiveInfinity;
				currentEmbankment.Fill.InitialNumber = -1;
				currentEmbankment.Fill.LastNumber = -1;
				currentEmbankment.Fill.HasBanks = false;
				currentEmbankment.Fill.BankMax = -1;
				currentEmbankment.Fill.BankLastDx = Double.PositiveInfinity;
				currentEmbankment.Fill.BankLastDy = Double.PositiveInfinity;
				currentEmbankment.Fill.BankHeight = Double.PositiveInfinity;
				currentEmbankment.Fill.BankWidth = Double.PositiveInfinity;
				currentEmbankment.Fill.BankSlope = Double.PositiveInfinity;
				currentEmbankment.Fill.BankMinHeight = Double.PositiveInfinity;
				currentEmbankment.Fill.BankNumber = -1;
			}
		}

		/// <summary>
		/// Gets a edit value as double
		/// </summary>
		private double GetEditValue(Janus.Windows.GridEX.EditControls.NumericEditBox edit)
		{
			// This is the inverse of SetEditValue(double): an empty box gives PositiveInfinity,
			// and otherwise the box value is converted, so 2.5 stays 2.5.
			if (edit.Value == null)
			{
				return Double.PositiveInfinity;
			}
			else
			{
				return Convert.ToDouble(edit.Value);
			}
		}

		/// <summary>
		/// Gets a edit value as integer
		/// </summary>
		private int GetEditNumber(Janus.Windows.GridEX.EditControls.NumericEditBox edit)
		{
			// An empty box gives -1. Convert.ToInt32 rounds halves to the even neighbour, so 2.5
			// gives 2 and 3.5 gives 4, although the number boxes are set to 0 decimal digits.
			if (edit.Value == null)
			{
				return -1;
			}
			else
			{
				return Convert.ToInt32(edit.Value);
			}
		}

		/// <summary>
		/// Checks if the screen had changed
		/// </summary>
		private bool HasChanges()
		{
			// Compares the controls with the object without writing to it, and returns true at the
			// first difference. The name is checked against the combo's text.
			if (comboName.Text != this.currentEmbankment.Name)
				return true;

			// Sentinels compare equal to empty boxes. For example, Cut.Dx = infinity with an empty
			// editCutDx gives infinity == infinity, which is not a change.
			if (comboIntersection.SelectedValue != null && currentEmbankment.IntersectionType != (IntersectionType)comboIntersection.SelectedValue)
				return true;

			if (currentEmbankment.Geological != editGeological.Text)
				return true;

			//Cut
			if (checkCut.Checked != currentEmbankment.Cut.UseIt)
				return true;

			// The stored cut values are compared only when cut is on; a different checkbox state
			// has already returned true above.
			if (currentEmbankment.Cut.UseIt)
			{
				currentEmbankment.Cut.UseIt = true;
				if (currentEmbankment.Cut.Dx != GetEditValue(editCutDx) || currentEmbankment.Cut.Dy != GetEditValue(editCutDy) || currentEmbankment.Cut.MaxHeight != GetEditValue(editCutMaxHeight) 
                    || currentEmbankment.Cut.InitialNumber != GetEditNumber(editCutFirstNumber) || currentEmbankment.Cut.LastNumber != GetEditNumber(editCutLastNumber) || currentEmbankment.Cut.HasBanks != checkCutBanks.Checked)
					return true;

				// Bank fields are compared only when the stored HasBanks is true. An unequal
				// checkbox state has already returned true in the condition above.
				if (currentEmbankment.Cut.HasBanks)
				{
					if (currentEmbankment.Cut.BankMax != GetEditNumber(editCutMaxBanks) || currentEmbankment.Cut.BankLastDx != GetEditValue(editCutLastDx) || currentEmbankment.Cut.BankLastDy != GetEditValue(editCutLastDy)
						|| currentEmbankment.Cut.BankHeight != GetEditValue(editCutBankHeight) || currentEmbankment.Cut.BankWidth != GetEditValue(editCutBankWidth) || currentEmbankment.Cut.BankSlope != GetEditValue(editCutBankSlope)
						|| currentEmbankment.Cut.BankMinHeight != GetEditValue(editCutMinHeight) || currentEmbankment.Cut.BankNumber != GetEditNumber(editCutBankNumber))
						return true;
				}
			}

			//Fill
			if (checkFill.Checked != currentEmbankment.Fill.UseIt)
				return true;

			// Fill uses the same order: use flag, basic fields, then bank fields only when banks
			// are on.
			if (currentEmbankment.Fill.UseIt)
			{
				if (currentEmbankment.Fill.Dx != GetEditValue(editFillDx) || currentEmbankment.Fill.Dy != GetEditValue(editFillDy) || currentEmbankment.Fill.MaxHeight != GetEditValue(editFillMaxHeight) 
                    || currentEmbankment.Fill.InitialNumber != GetEditNumber(editFillFirstNumber) || currentEmbankment.Fill.LastNumber != GetEditNumber(editFillLastNumber) || currentEmbankment.Fill.HasBanks != checkFillBanks.Checked)
					return true;

				if (currentEmbankment.Fill.HasBanks)
				{
					if (currentEmbankment.Fill.BankMax != GetEditNumber(editFillMaxBanks) || currentEmbankment.Fill.BankLastDx != GetEditValue(editFillLastDx) || currentEmbankment.Fill.BankLastDy != GetEditValue(editFillLastDy)
						|| currentEmbankment.Fill.BankHeight != GetEditValue(editFillBankHeight) || currentEmbankment.Fill.BankWidth != GetEditValue(editFillBankWidth) || currentEmbankment.Fill.BankSlope != GetEditValue(editFillBankSlope)
						|| currentEmbankment.Fill.BankMinHeight != GetEditValue(editFillMinHeight) || currentEmbankment.Fill.BankNumber != GetEditNumber(editFillBankNumber))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if the current values are OK
		/// </summary>
		private bool CheckValues(bool showErroMsg = true)
		{
			// The checks run in order and keep only the first error message. An empty string means
			// the values are valid.
			string strError = "";

			// Two intersections need a geological name; this is checked before anything else.
			if (comboIntersection.SelectedValue != null && (IntersectionType)comboIntersection.SelectedValue == IntersectionType.kTwoIntersections && editGeological.Text == "")
			{
				strError = DlgEmbankmentStrings.InformGeologicalName;
			}
			else if (!checkCut.Checked && !checkFill.Checked)
			{
				// At least one of cut or fill must be on.
				strError = DlgEmbankmentStrings.String7;
			}
			else
			{
				if (checkCut.Checked)
				{
					// Dx and Dy must be present and greater than 0; for example Dx = 0 fails. When
					// banks are on, height, width and slope must also be positive. Max height,
					// first and last number, and the other bank fields may stay empty.
					if (editCutDx.Value == null)
					{
						strError = DlgEmbankmentStrings.String8;
					}
					else if (Convert.ToDouble(editCutDx.Value) <= 0)
					{
						strError = DlgEmbankmentStrings.String9;
					}
					else if (editCutDy.Value == null)
					{
						strError = DlgEmbankmentStrings.String10;
					}
					else if (Convert.ToDouble(editCutDy.Value) <= 0)
					{
						strError = DlgEmbankmentStrings.String11;
					}
					else if (checkCutBanks.Checked)
					{
						if (editCutBankHeight.Value == null)
						{
							strError = DlgEmbankmentStrings.String12;
						}
						else if (Convert.ToDouble(editCutBankHeight.Value) <= 0)
						{
							strError = DlgEmbankmentStrings.String13;
						}
						else if (editCutBankWidth.Value == null)
						{
							strError = DlgEmbankmentStrings.String14;
						}
						else if (Convert.ToDouble(editCutBankWidth.Value) <= 0)
						{
							strError = DlgEmbankmentStrings.String15;
						}
						else if (editCutBankSlope.Value == null)
						{
							strError = DlgEmbankmentStrings.String16;
						}
						else if (Convert.ToDouble(editCutBankSlope.Value) <= 0)
						{
							strError = DlgEmbankmentStrings.String17;
						}
					}
				}
				// Fill is validated only if cut passed, so at most one message is shown.
				if (string.IsNullOrEmpty(strError) && checkFill.Checked)
				{
					if (editFillDx.Value == null)
					{
						strError = DlgEmbankmentStrings.String18;
					}
					else if (Convert.ToDouble(editFillDx.Value) <= 0)
					{
						strError = DlgEmbankmentStrings.String19;
					}
					else if (editFillDy.Value == null)
					{
						strError = DlgEmbankmentStrings.String20;
					}
					else if (Convert.ToDouble(editFillDy.Value) <= 0)
					{
						strError = DlgEmbankmentStrings.String21;
					}
					else if (checkFillBanks.Checked)
					{
						if (editFillBankHeight.Value == null)
						{
							strError = DlgEmbankmentStrings.String22;
						}
						else if (Convert.ToDouble(editFillBankHeight.Value) <= 0)
						{
							strError = DlgEmbankmentStrings.String23;
						}
						else if (editFillBankWidth.Value == null)
						{
							strError = DlgEmbankmentStrings.String24;
						}
						else if (Convert.ToDouble(editFillBankWidth.Value) <= 0)
						{
							strError = DlgEmbankmentStrings.String25;
						}
						else if (editFillBankSlope.Value == null)
						{
							strError = DlgEmbankmentStrings.String26;
						}
						else if (Convert.ToDouble(editFillBankSlope.Value) <= 0)
						{
							strError = DlgEmbankmentStrings.String27;
						}
					}
				}
			}

			// With showErroMsg false the check runs silently. In this class every call uses the
			// default, so a failure always shows its message.
			if (!string.IsNullOrEmpty(strError))
			{
				if (showErroMsg)
					CPUserMessage.ShowError(strError, "", null, MessageBoxButtons.OK);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the next template name on the sequence New1, New2, etc.
		/// </summary>
		/// <returns>New1, New2, etc.</returns>
		private string NextName()
		{
			// Tries "<Embankment> 1", "<Embankment> 2" and so on, and returns the first name no
			// embankment uses, ignoring case. For example, if "Embankment 1" and "embankment 2"
			// exist, it returns "Embankment 3".
			int newTemplate = 1;
			string name = DlgEmbankmentStrings.Embankment + " 1";
			// An empty library skips the search and returns the name ending in 1.
			if (Embankments.Count > 0)
			{
				while (true)
				{
					bool found = false;
					foreach (CPEmbankment s in Embankments)
					{
						if (s.Name.ToLower().CompareTo(name.ToLower()) == 0)
						{
							found = true;
							break;
						}
					}

					if (found == false)
					{
						return name;
					}
					else
					{
						name = DlgEmbankmentStrings.Embankment + " " + (++newTemplate).ToString();
					}
				}
			}
			return name;
		}

		/// <summary>
		/// Enable or disable command buttons
		/// </summary>
		private void EnableCommandButtons()
		{
			// Without a library every toolbar command is disabled, including New.
			if (Embankments == null)
			{
				commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandNew.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				return;
			}

			//Primeiro/Anterior
			if (comboName.SelectedIndex < 1)
			{
				commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
			}
			else
			{
				commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.True;
				commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.True;
			}

			//Ultimo/Proximo
			if (comboName.SelectedIndex >= (Embankments.Count - 1))
			{
				commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
			}
			else
			{
				commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.True;
				commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.True;
			}

			//Excluir/Copiar Editar
			if (comboName.SelectedIndex != -1)
			{
				commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.True;
				commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.True;
				commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.True;
			}
			else
			{
				commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.False;
			}
		}

		#endregion

		#region Controls events

		/// <summary>
		/// The order matters. GetValues saves the controls into the embankment being left before
		/// currentEmbankment changes, and SetValues then loads the new one. A cleared selection
		/// sets currentEmbankment to null, so SetValues returns at once.
		/// </summary>
		private void comboName_SelectedValueChanged(object sender, EventArgs e)
		{
			GetValues();

			currentEmbankment = comboName.SelectedValue as CPEmbankment;
			
            EnableControls();
            SetValues();
            EnableCommandButtons();
		}

		/// <summary>
		/// Opening the list is blocked while the current values are invalid, so an invalid record
		/// cannot be left through the dropdown.
		/// </summary>
		private void comboName_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (currentEmbankment != null)
			{
				if (!CheckValues())
				{
					e.Cancel = true;
					return;
				}
			}
		}

		/// <summary>
		/// A new type is written into the object at once and the controls are reloaded, which may
		/// force cut only for two intersections. Re-selecting the stored type does nothing.
		/// </summary>
		private void comboIntersection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (currentEmbankment.IntersectionType != (IntersectionType)comboIntersection.SelectedValue)
			{
				currentEmbankment.IntersectionType = (IntersectionType)comboIntersection.SelectedValue;
				this.SetValues();
			}
		}

		/// <summary>
		/// Each checkbox handler only refreshes its own group of controls; the object is updated
		/// later by GetValues.
		/// </summary>
		private void checkCut_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetValuesCut(checkCut.Checked);
		}

		private void checkCutBanks_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetValuesCutBanks(checkCutBanks.Checked);
		}

		private void checkFill_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetValuesFill(checkFill.Checked);
		}

		private void checkFillBanks_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetValuesFillBanks(checkFillBanks.Checked);
		}


		/// <summary>
		/// Disable if no object exists
		/// </summary>
		private void DisableControls()
		{
			// Runs when there is nothing to edit: an empty library at load, or after the last
			// embankment was deleted.
			comboName.Enabled = false;
			comboIntersection.Enabled = false;
			editGeological.Visible = false;
			labelGeological.Visible = false;

			checkCut.Enabled = false;
			editCutDx.Enabled = false;
			editCutDy.Enabled = false;
			editCutMaxHeight.Enabled = false;
			editCutFirstNumber.Enabled = false;
			editCutLastNumber.Enabled = false;
			checkCutBanks.Enabled = false;
			editCutBankHeight.Enabled = false;
			editCutBankWidth.Enabled = false;
			editCutBankSlope.Enabled = false;
			editCutMaxBanks.Enabled = false;
			editCutLastDx.Enabled = false;
			editCutLastDy.Enabled = false;
			editCutMinHeight.Enabled = false;
			editCutBankNumber.Enabled = false;

			checkFill.Enabled = false;
			editFillDx.Enabled = false;
			editFillDy.Enabled = false;
			editFillMaxHeight.Enabled = false;
			editFillFirstNumber.Enabled = false;
			editFillLastNumber.Enabled = false;
			checkFillBanks.Enabled = false;
			editFillBankHeight.Enabled = false;
			editFillBankWidth.Enabled = false;
			editFillBankSlope.Enabled = false;
			editFillMaxBanks.Enabled = false;
			editFillLastDx.Enabled = false;
			editFillLastDy.Enabled = false;
			editFillMinHeight.Enabled = false;
			editFillBankNumber.Enabled = false;

			// With the index at -1, later GetValues calls return early, so the cleared controls
			// are never written back.
			comboName.SelectedIndex = -1;
			comboName.Text = "";
			editGeological.Text = "";

            if (currentEmbankment != null)
            {
                if (checkCut.Checked)
                    checkCut.Checked = false;
                else
                    SetValuesCut(false);

                if (checkCut.Checked)
                    checkCutBanks.Checked = false;
                else
                    SetValuesCutBanks(false);

                if (checkCut.Checked)
                    checkFill.Checked = false;
                else
                    SetValuesFill(false);

                if (checkCut.Checked)
                    checkFillBanks.Checked = false;
                else
                    SetValuesFillBanks(false);
            }

			// Updates the toolbar for the empty selection: navigation, Delete, Copy and Edit are
			// switched off.
			EnableCommandButtons();
		}

		/// <summary>
		/// Enable if any object exists
		/// </summary>
		private void EnableControls()
		{
			// Only the two combos are re-enabled here. The checkboxes and edit boxes get their
			// state from SetValues, which comboName_SelectedValueChanged runs next.
			comboName.Enabled = true;
			comboIntersection.Enabled = true;

            EnableCommandButtons();
		}
		#endregion
	}
	#endregion
}
