/*
 * Lets the user edit one CPShoulderData object: a nine-value internal table, a nine-value external
 * table, and a two-value formula for each side. On Load, SetValues copies the object's arrays into
 * the numeric edit boxes. On closing, FormClosing reads DialogResult. After OK it requires every
 * box to be filled, then writes back through GetValues. After any other close it compares the
 * boxes with the object and, if they differ, asks whether to save, discard or stay. Each formula
 * has a second, read-only platform box that mirrors the first and is refreshed when the first box
 * loses focus.
 */
namespace Bentley.topoGRAPH.Dialogs.Sections
{
	#region Using Directives

	using System;
	using System.Windows.Forms;

	using SysaNix;

	using TortaTix.Roads.Sections.Template;

	using Bentley.topoGRAPH.Dialogs.DlgBasic;

	#endregion

	public class DlgShoulder : DlgParent
	{
		#region Variables

		/// <summary>
		/// Container for designer components; Dispose releases it when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Janus.Windows.EditControls.UIButton buttonApply;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private Janus.Windows.EditControls.UIGroupBox groupTable;
		private Janus.Windows.EditControls.UIGroupBox groupFormula;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		/// <summary>
		/// Read-only mirror of editInternalFormulaPlataform0; its value is set only by SetValues
		/// and by the Leave handler, and it is never written back to the data.
		/// </summary>
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalFormulaPlataform1;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalFormulaShoulder;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalFormulaPlataform0;
		private Label label3;
		private Label label2;
		private Label label1;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder5;
		private Label label18;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder3;
		private Label label17;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder7;
		private Label label16;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder4;
		private Label label15;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder6;
		private Label label14;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder2;
		private Label label13;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder1;
		private Label label12;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder0;
		private Label label11;
		private Label label6;
		private Label label7;
		/// <summary>
		/// Read-only mirror of editExternalFormulaPlataform0, kept in step the same way as the
		/// internal one.
		/// </summary>
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalFormulaPlataform1;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalFormulaShoulder;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalFormulaPlataform0;
		private Label label8;
		private Label label9;
		private Label label10;
		private Label label5;
		private Label label4;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder8;
		private Label label23;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder7;
		private Label label24;
		private Label label25;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder4;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder5;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder6;
		private Label label26;
		private Label label27;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder3;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder2;
		private Label label28;
		private Label label29;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder1;
		private Label label30;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editExternalShoulder0;
		private Label label32;
		private Label label21;
		private Label label22;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editInternalShoulder8;
		private Label label31;
		private Label label19;
		private Label label20;

		#endregion

		#region Properties

		/// <summary>
		/// The object the dialog edits. GetValues writes into its arrays in place, so the caller
		/// sees the saved values through the same reference it passed in.
		/// </summary>
		private CPShoulderData ShoulderData { get; set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Inicializa uma nova instância de DlgShoulder.
		/// </summary>
		public DlgShoulder(CPShoulderData shoulderData)
		{
			// Load the methods of the components
			InitializeComponent();

			// Only kept here; the boxes are not filled until the Load event calls SetValues, after
			// the controls exist.
			ShoulderData = shoulderData;
		}

		#endregion

		/// <summary>
		/// Fills the edit boxes from ShoulderData each time the form loads, replacing the null
		/// values the designer gave them.
		/// </summary>
		private void DlgShoulder_Load(object sender, EventArgs e)
		{
			SetValues();
		}

		/// <summary>
		/// Any path that sets e.Cancel keeps the dialog open. The data object is changed only
		/// through GetValues, and only after CheckValues has passed.
		/// </summary>
		private void DlgShoulder_FormClosing(object sender, FormClosingEventArgs e)
		{
		    // Covers the Cancel button, Escape (CancelButton) and the window's close box. The
		    // Apply button sets DialogResult to OK and takes the else branch.
		    if (DialogResult != DialogResult.OK) {
		        // With no edits the dialog closes silently. An empty box always counts as an edit,
		        // because HasChanges reports true on any null.
		        if (HasChanges()) {
		            // Three outcomes: Cancel keeps the dialog open, Yes validates and saves, and
		            // any other answer closes without touching ShoulderData.
		            DialogResult result = CPUserMessage.ShowQuestionCancel(DlgShoulderStrings.CancelOption);
		            if (result == DialogResult.Cancel) {
		                e.Cancel = true;
		                return;
		            }
		            if (result == DialogResult.Yes) {
		                if (!CheckValues()) {
		                    e.Cancel = true;
		                    return;
		                }
		                GetValues();
		            }
		        }
		    } else {
		        // OK with an empty field shows a warning and keeps the dialog open, so the user
		        // can fill the field instead of losing the other values.
		        if (!CheckValues()) {
		            e.Cancel = true;
		            return;
		        }
		        GetValues();
		    }
		}

		/// <summary>
		/// Copies ShoulderData into the boxes. Index 0 of each formula array feeds both platform
		/// boxes, and index 1 feeds the shoulder box. The arrays must hold at least 9 table entries
		/// and 2 formula entries, or indexing throws.
		/// </summary>
		private void SetValues()
		{
		  // Aba de tabela interna
			editInternalShoulder0.Value = ShoulderData.InternalTable[0];
			editInternalShoulder1.Value = ShoulderData.InternalTable[1];
			editInternalShoulder2.Value = ShoulderData.InternalTable[2];
			editInternalShoulder3.Value = ShoulderData.InternalTable[3];
			editInternalShoulder4.Value = ShoulderData.InternalTable[4];
			editInternalShoulder5.Value = ShoulderData.InternalTable[5];
			editInternalShoulder6.Value = ShoulderData.InternalTable[6];
			editInternalShoulder7.Value = ShoulderData.InternalTable[7];
			editInternalShoulder8.Value = ShoulderData.InternalTable[8];

			// Aba de formula interna
			editInternalFormulaPlataform0.Value = ShoulderData.InternalFormula[0];
			// Seeds the read-only mirror with the same value as its editable twin, so both boxes
			// show, for example, 2.5 when InternalFormula[0] is 2.5.
			editInternalFormulaPlataform1.Value = ShoulderData.InternalFormula[0];
			editInternalFormulaShoulder.Value = ShoulderData.InternalFormula[1];

			// Aba de tabela externa
			editExternalShoulder0.Value = ShoulderData.ExternalTable[0];
			editExternalShoulder1.Value = ShoulderData.ExternalTable[1];
			editExternalShoulder2.Value = ShoulderData.ExternalTable[2];
			editExternalShoulder3.Value = ShoulderData.ExternalTable[3];
			editExternalShoulder4.Value = ShoulderData.ExternalTable[4];
			editExternalShoulder5.Value = ShoulderData.ExternalTable[5];
			editExternalShoulder6.Value = ShoulderData.ExternalTable[6];
			editExternalShoulder7.Value = ShoulderData.ExternalTable[7];
			editExternalShoulder8.Value = ShoulderData.ExternalTable[8];

			// Aba de formula externa
			editExternalFormulaPlataform0.Value = ShoulderData.ExternalFormula[0];
			editExternalFormulaPlataform1.Value = ShoulderData.ExternalFormula[0];
			editExternalFormulaShoulder.Value = ShoulderData.ExternalFormula[1];
		}

		/// <summary>
		/// Writes every box back into ShoulderData, table by table. It assumes no box is null,
		/// because FormClosing calls it only after CheckValues has succeeded.
		/// </summary>
		private void GetValues()
		{
		 // Aba de tabela interna
			ShoulderData.InternalTable[0] = Convert.ToDouble(editInternalShoulder0.Value);
			ShoulderData.InternalTable[1] = Convert.ToDouble(editInternalShoulder1.Value);
			ShoulderData.InternalTable[2] = Convert.ToDouble(editInternalShoulder2.Value);
			ShoulderData.InternalTable[3] = Convert.ToDouble(editInternalShoulder3.Value);
			ShoulderData.InternalTable[4] = Convert.ToDouble(editInternalShoulder4.Value);
			ShoulderData.InternalTable[5] = Convert.ToDouble(editInternalShoulder5.Value);
			ShoulderData.InternalTable[6] = Convert.ToDouble(editInternalShoulder6.Value);
			ShoulderData.InternalTable[7] = Convert.ToDouble(editInternalShoulder7.Value);
			ShoulderData.InternalTable[8] = Convert.ToDouble(editInternalShoulder8.Value);

			// Aba de formula interna
			ShoulderData.InternalFormula[0] = Convert.ToDouble(editInternalFormulaPlataform0.Value);
			// The platform mirror box is not read; formula index 0 comes only from the editable
			// Plataform0 box.
			ShoulderData.InternalFormula[1] = Convert.ToDouble(editInternalFormulaShoulder.Value);

			// Aba de tabela externa
			ShoulderData.ExternalTable[0] = Convert.ToDouble(editExternalShoulder0.Value);
			ShoulderData.ExternalTable[1] = Convert.ToDouble(editExternalShoulder1.Value);
			ShoulderData.ExternalTable[2] = Convert.ToDouble(editExternalShoulder2.Value);
			ShoulderData.ExternalTable[3] = Convert.ToDouble(editExternalShoulder3.Value);
			ShoulderData.ExternalTable[4] = Convert.ToDouble(editExternalShoulder4.Value);
			ShoulderData.ExternalTable[5] = Convert.ToDouble(editExternalShoulder5.Value);
			ShoulderData.ExternalTable[6] = Convert.ToDouble(editExternalShoulder6.Value);
			ShoulderData.ExternalTable[7] = Convert.ToDouble(editExternalShoulder7.Value);
			ShoulderData.ExternalTable[8] = Convert.ToDouble(editExternalShoulder8.Value);

			// Aba de formula externa
			ShoulderData.ExternalFormula[0] = Convert.ToDouble(editExternalFormulaPlataform0.Value);
			// The external formula follows the same layout as the internal one: index 0 is the
			// platform value and index 1 is the shoulder value.
			ShoulderData.ExternalFormula[1] = Convert.ToDouble(editExternalFormulaShoulder.Value);
		}

		/// <summary>
		/// Returns true when any editable box is empty or differs from the value currently held in
		/// ShoulderData. The mirror boxes are left out because they only repeat Plataform0.
		/// </summary>
		private bool HasChanges()
		{
			if ((editInternalShoulder0.Value == null) ||
			    (editInternalShoulder1.Value == null) ||
			    (editInternalShoulder2.Value == null) ||
			    (editInternalShoulder3.Value == null) ||
			    (editInternalShoulder4.Value == null) ||
			    (editInternalShoulder5.Value == null) ||
			    (editInternalShoulder6.Value == null) ||
			    (editInternalShoulder7.Value == null) ||
			    (editInternalShoulder8.Value == null) ||
			    (editInternalFormulaPlataform0.Value == null) ||
			    (editInternalFormulaShoulder.Value == null) ||
			    (editExternalShoulder0.Value == null) ||
			    (editExternalShoulder1.Value == null) ||
			    (editExternalShoulder2.Value == null) ||
			    (editExternalShoulder3.Value == null) ||
			    (editExternalShoulder4.Value == null) ||
			    (editExternalShoulder5.Value == null) ||
			    (editExternalShoulder6.Value == null) ||
			    (editExternalShoulder7.Value == null) ||
			    (editExternalShoulder8.Value == null) ||
			    (editExternalFormulaPlataform0.Value == null) ||
			    (editExternalFormulaShoulder.Value == null))
				return true;

			// The comparison uses exact double equality. A value that round-trips unchanged, such
			// as 1.5 shown and read back as 1.5, does not count as a change.
			if ((ShoulderData.InternalTable[0] != Convert.ToDouble(editInternalShoulder0.Value)) ||
			    (ShoulderData.InternalTable[1] != Convert.ToDouble(editInternalShoulder1.Value)) ||
			    (ShoulderData.InternalTable[2] != Convert.ToDouble(editInternalShoulder2.Value)) ||
			    (ShoulderData.InternalTable[3] != Convert.ToDouble(editInternalShoulder3.Value)) ||
			    (ShoulderData.InternalTable[4] != Convert.ToDouble(editInternalShoulder4.Value)) ||
			    (ShoulderData.InternalTable[5] != Convert.ToDouble(editInternalShoulder5.Value)) ||
			    (ShoulderData.InternalTable[6] != Convert.ToDouble(editInternalShoulder6.Value)) ||
			    (ShoulderData.InternalTable[7] != Convert.ToDouble(editInternalShoulder7.Value)) ||
			    (ShoulderData.InternalTable[8] != Convert.ToDouble(editInternalShoulder8.Value)) ||
			    (ShoulderData.InternalFormula[0] != Convert.ToDouble(editInternalFormulaPlataform0.Value)) ||
			    (ShoulderData.InternalFormula[1] != Convert.ToDouble(editInternalFormulaShoulder.Value)) ||
			    (ShoulderData.ExternalTable[0] != Convert.ToDouble(editExternalShoulder0.Value)) ||
			    (ShoulderData.ExternalTable[1] != Convert.ToDouble(editExternalShoulder1.Value)) ||
			    (ShoulderData.ExternalTable[2] != Convert.ToDouble(editExternalShoulder2.Value)) ||
			    (ShoulderData.ExternalTable[3] != Convert.ToDouble(editExternalShoulder3.Value)) ||
			    (ShoulderData.ExternalTable[4] != Convert.ToDouble(editExternalShoulder4.Value)) ||
			    (ShoulderData.ExternalTable[5] != Convert.ToDouble(editExternalShoulder5.Value)) ||
			    (ShoulderData.ExternalTable[6] != Convert.ToDouble(editExternalShoulder6.Value)) ||
			    (ShoulderData.ExternalTable[7] != Convert.ToDouble(editExternalShoulder7.Value)) ||
			    (ShoulderData.ExternalTable[8] != Convert.ToDouble(editExternalShoulder8.Value)) ||
			    (ShoulderData.ExternalFormula[0] != Convert.ToDouble(editExternalFormulaPlataform0.Value)) ||
			    (ShoulderData.ExternalFormula[1] != Convert.ToDouble(editExternalFormulaShoulder.Value)))
				return true;

			// Every box is filled and matches the data, so closing needs no prompt.
			return false;
		}

		/// <summary>
		/// Checks the boxes in a fixed order: internal table, internal formula, external table,
		/// external formula. It stops at the first empty one, so the user sees at most one warning
		/// per attempt to close.
		/// </summary>
		private bool CheckValues()
		{
			if (editInternalShoulder0.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder1.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder2.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder3.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder4.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder5.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder6.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder7.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalShoulder8.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalFormulaPlataform0.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			// The mirror box is checked too. It is normally null only when its editable twin is
			// also null, since the Leave handler copies the value across.
			if (editInternalFormulaPlataform1.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editInternalFormulaShoulder.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder0.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder1.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder2.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder3.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder4.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder5.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder6.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder7.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalShoulder8.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalFormulaPlataform0.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalFormulaPlataform1.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			if (editExternalFormulaShoulder.Value == null) {
				CPUserMessage.ShowWarning(DlgShoulderStrings.AllFieldsMustBeInformed);
				return false;
			}

			return true;
		}

		/// <summary>
		/// When focus leaves the editable internal platform box, its value is copied to the
		/// read-only twin. Typing 3.5 and tabbing away shows 3.5 in both boxes; clearing the box
		/// clears the twin.
		/// </summary>
		private void editInternalFormulaPlataform0_Leave(object sender, EventArgs e)
		{
			editInternalFormulaPlataform1.Value = editInternalFormulaPlataform0.Value;
		}

		/// <summary>
		/// Same mirroring for the external formula's platform boxes.
		/// </summary>
		private void editExternalFormulaPlataform0_Leave(object sender, EventArgs e)
		{
			editExternalFormulaPlataform1.Value = editExternalFormulaPlataform0.Value;
		}

		#region Methods - InitializeComponent

		/// <summary>
		/// Disposes the component container before the base form releases its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		/// <summary>
		/// Builds the layout: a table group with internal and external sub-groups of nine boxes
		/// each, a formula group with two sub-groups of three boxes, and the Apply and Cancel
		/// buttons. Every numeric box starts with a null value shown as empty. Apply returns OK and
		/// is the AcceptButton, and Cancel is the CancelButton. The handlers for the two Leave
		/// events, Load and FormClosing are attached here, so the dialog's behaviour depends on
		/// this method running in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgShoulder));
			this.buttonApply = new Janus.Windows.EditControls.UIButton();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
			this.groupTable = new Janus.Windows.EditControls.UIGroupBox();
			this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
			this.editExternalShoulder8 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label23 = new System.Windows.Forms.Label();
			this.editExternalShoulder7 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.editExternalShoulder4 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editExternalShoulder5 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editExternalShoulder6 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.editExternalShoulder3 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editExternalShoulder2 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label28 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.editExternalShoulder1 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label30 = new System.Windows.Forms.Label();
			this.editExternalShoulder0 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
			this.editInternalShoulder8 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label31 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.editInternalShoulder7 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.editInternalShoulder4 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editInternalShoulder5 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editInternalShoulder6 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.editInternalShoulder3 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editInternalShoulder2 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.editInternalShoulder1 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label12 = new System.Windows.Forms.Label();
			this.editInternalShoulder0 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label11 = new System.Windows.Forms.Label();
			this.groupFormula = new Janus.Windows.EditControls.UIGroupBox();
			this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.editExternalFormulaPlataform1 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editExternalFormulaShoulder = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editExternalFormulaPlataform0 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.editInternalFormulaPlataform1 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editInternalFormulaShoulder = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.editInternalFormulaPlataform0 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.groupTable)).BeginInit();
			this.groupTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
			this.uiGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
			this.uiGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupFormula)).BeginInit();
			this.groupFormula.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			// 
			// groupTable
			// 
			resources.ApplyResources(this.groupTable, "groupTable");
			this.groupTable.Controls.Add(this.uiGroupBox3);
			this.groupTable.Controls.Add(this.uiGroupBox4);
			this.groupTable.FrameStyle = Janus.Windows.EditControls.FrameStyle.Left;
			this.groupTable.Name = "groupTable";
			this.groupTable.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.groupTable.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.groupTable.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// uiGroupBox3
			// 
			resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder8);
			this.uiGroupBox3.Controls.Add(this.label23);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder7);
			this.uiGroupBox3.Controls.Add(this.label24);
			this.uiGroupBox3.Controls.Add(this.label25);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder4);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder5);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder6);
			this.uiGroupBox3.Controls.Add(this.label26);
			this.uiGroupBox3.Controls.Add(this.label27);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder3);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder2);
			this.uiGroupBox3.Controls.Add(this.label28);
			this.uiGroupBox3.Controls.Add(this.label29);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder1);
			this.uiGroupBox3.Controls.Add(this.label30);
			this.uiGroupBox3.Controls.Add(this.editExternalShoulder0);
			this.uiGroupBox3.Controls.Add(this.label32);
			this.uiGroupBox3.Controls.Add(this.label21);
			this.uiGroupBox3.Controls.Add(this.label22);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.uiGroupBox3.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// editExternalShoulder8
			// 
			resources.ApplyResources(this.editExternalShoulder8, "editExternalShoulder8");
			this.editExternalShoulder8.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder8.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder8.Name = "editExternalShoulder8";
			this.editExternalShoulder8.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder8.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder8.Value = null;
			this.editExternalShoulder8.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label23
			// 
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			// 
			// editExternalShoulder7
			// 
			resources.ApplyResources(this.editExternalShoulder7, "editExternalShoulder7");
			this.editExternalShoulder7.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder7.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder7.Name = "editExternalShoulder7";
			this.editExternalShoulder7.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder7.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder7.Value = null;
			this.editExternalShoulder7.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label24
			// 
			resources.ApplyResources(this.label24, "label24");
			this.label24.Name = "label24";
			// 
			// label25
			// 
			resources.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			// 
			// editExternalShoulder4
			// 
			resources.ApplyResources(this.editExternalShoulder4, "editExternalShoulder4");
			this.editExternalShoulder4.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder4.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder4.Name = "editExternalShoulder4";
			this.editExternalShoulder4.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder4.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder4.Value = null;
			this.editExternalShoulder4.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editExternalShoulder5
			// 
			resources.ApplyResources(this.editExternalShoulder5, "editExternalShoulder5");
			this.editExternalShoulder5.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder5.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder5.Name = "editExternalShoulder5";
			this.editExternalShoulder5.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder5.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder5.Value = null;
			this.editExternalShoulder5.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editExternalShoulder6
			// 
			resources.ApplyResources(this.editExternalShoulder6, "editExternalShoulder6");
			this.editExternalShoulder6.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder6.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder6.Name = "editExternalShoulder6";
			this.editExternalShoulder6.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder6.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder6.Value = null;
			this.editExternalShoulder6.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label26
			// 
			resources.ApplyResources(this.label26, "label26");
			this.label26.Name = "label26";
			// 
			// label27
			// 
			resources.ApplyResources(this.label27, "label27");
			this.label27.Name = "label27";
			// 
			// editExternalShoulder3
			// 
			resources.ApplyResources(this.editExternalShoulder3, "editExternalShoulder3");
			this.editExternalShoulder3.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder3.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder3.Name = "editExternalShoulder3";
			this.editExternalShoulder3.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder3.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder3.Value = null;
			this.editExternalShoulder3.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editExternalShoulder2
			// 
			resources.ApplyResources(this.editExternalShoulder2, "editExternalShoulder2");
			this.editExternalShoulder2.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder2.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder2.Name = "editExternalShoulder2";
			this.editExternalShoulder2.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder2.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder2.Value = null;
			this.editExternalShoulder2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label28
			// 
			resources.ApplyResources(this.label28, "label28");
			this.label28.Name = "label28";
			// 
			// label29
			// 
			resources.ApplyResources(this.label29, "label29");
			this.label29.Name = "label29";
			// 
			// editExternalShoulder1
			// 
			resources.ApplyResources(this.editExternalShoulder1, "editExternalShoulder1");
			this.editExternalShoulder1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder1.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder1.Name = "editExternalShoulder1";
			this.editExternalShoulder1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder1.Value = null;
			this.editExternalShoulder1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label30
			// 
			resources.ApplyResources(this.label30, "label30");
			this.label30.Name = "label30";
			// 
			// editExternalShoulder0
			// 
			resources.ApplyResources(this.editExternalShoulder0, "editExternalShoulder0");
			this.editExternalShoulder0.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalShoulder0.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalShoulder0.Name = "editExternalShoulder0";
			this.editExternalShoulder0.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalShoulder0.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalShoulder0.Value = null;
			this.editExternalShoulder0.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label32
			// 
			resources.ApplyResources(this.label32, "label32");
			this.label32.Name = "label32";
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			// 
			// label22
			// 
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			// 
			// uiGroupBox4
			// 
			resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder8);
			this.uiGroupBox4.Controls.Add(this.label31);
			this.uiGroupBox4.Controls.Add(this.label19);
			this.uiGroupBox4.Controls.Add(this.label20);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder7);
			this.uiGroupBox4.Controls.Add(this.label16);
			this.uiGroupBox4.Controls.Add(this.label14);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder4);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder5);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder6);
			this.uiGroupBox4.Controls.Add(this.label18);
			this.uiGroupBox4.Controls.Add(this.label15);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder3);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder2);
			this.uiGroupBox4.Controls.Add(this.label17);
			this.uiGroupBox4.Controls.Add(this.label13);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder1);
			this.uiGroupBox4.Controls.Add(this.label12);
			this.uiGroupBox4.Controls.Add(this.editInternalShoulder0);
			this.uiGroupBox4.Controls.Add(this.label11);
			this.uiGroupBox4.Name = "uiGroupBox4";
			this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.uiGroupBox4.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// editInternalShoulder8
			// 
			resources.ApplyResources(this.editInternalShoulder8, "editInternalShoulder8");
			this.editInternalShoulder8.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder8.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder8.Name = "editInternalShoulder8";
			this.editInternalShoulder8.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder8.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder8.Value = null;
			this.editInternalShoulder8.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label31
			// 
			resources.ApplyResources(this.label31, "label31");
			this.label31.Name = "label31";
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			// 
			// editInternalShoulder7
			// 
			resources.ApplyResources(this.editInternalShoulder7, "editInternalShoulder7");
			this.editInternalShoulder7.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder7.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder7.Name = "editInternalShoulder7";
			this.editInternalShoulder7.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder7.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder7.Value = null;
			this.editInternalShoulder7.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// editInternalShoulder4
			// 
			resources.ApplyResources(this.editInternalShoulder4, "editInternalShoulder4");
			this.editInternalShoulder4.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder4.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder4.Name = "editInternalShoulder4";
			this.editInternalShoulder4.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder4.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder4.Value = null;
			this.editInternalShoulder4.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editInternalShoulder5
			// 
			resources.ApplyResources(this.editInternalShoulder5, "editInternalShoulder5");
			this.editInternalShoulder5.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder5.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder5.Name = "editInternalShoulder5";
			this.editInternalShoulder5.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder5.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder5.Value = null;
			this.editInternalShoulder5.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editInternalShoulder6
			// 
			resources.ApplyResources(this.editInternalShoulder6, "editInternalShoulder6");
			this.editInternalShoulder6.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder6.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder6.Name = "editInternalShoulder6";
			this.editInternalShoulder6.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder6.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder6.Value = null;
			this.editInternalShoulder6.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// editInternalShoulder3
			// 
			resources.ApplyResources(this.editInternalShoulder3, "editInternalShoulder3");
			this.editInternalShoulder3.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder3.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder3.Name = "editInternalShoulder3";
			this.editInternalShoulder3.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder3.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder3.Value = null;
			this.editInternalShoulder3.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editInternalShoulder2
			// 
			resources.ApplyResources(this.editInternalShoulder2, "editInternalShoulder2");
			this.editInternalShoulder2.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder2.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder2.Name = "editInternalShoulder2";
			this.editInternalShoulder2.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder2.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder2.Value = null;
			this.editInternalShoulder2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// editInternalShoulder1
			// 
			resources.ApplyResources(this.editInternalShoulder1, "editInternalShoulder1");
			this.editInternalShoulder1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder1.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder1.Name = "editInternalShoulder1";
			this.editInternalShoulder1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder1.Value = null;
			this.editInternalShoulder1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// editInternalShoulder0
			// 
			resources.ApplyResources(this.editInternalShoulder0, "editInternalShoulder0");
			this.editInternalShoulder0.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalShoulder0.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalShoulder0.Name = "editInternalShoulder0";
			this.editInternalShoulder0.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalShoulder0.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalShoulder0.Value = null;
			this.editInternalShoulder0.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// groupFormula
			// 
			resources.ApplyResources(this.groupFormula, "groupFormula");
			this.groupFormula.Controls.Add(this.uiGroupBox2);
			this.groupFormula.Controls.Add(this.uiGroupBox1);
			this.groupFormula.FrameStyle = Janus.Windows.EditControls.FrameStyle.Left;
			this.groupFormula.Name = "groupFormula";
			this.groupFormula.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.groupFormula.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.groupFormula.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// uiGroupBox2
			// 
			resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
			this.uiGroupBox2.Controls.Add(this.label6);
			this.uiGroupBox2.Controls.Add(this.label7);
			this.uiGroupBox2.Controls.Add(this.editExternalFormulaPlataform1);
			this.uiGroupBox2.Controls.Add(this.editExternalFormulaShoulder);
			this.uiGroupBox2.Controls.Add(this.editExternalFormulaPlataform0);
			this.uiGroupBox2.Controls.Add(this.label8);
			this.uiGroupBox2.Controls.Add(this.label9);
			this.uiGroupBox2.Controls.Add(this.label10);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.uiGroupBox2.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// editExternalFormulaPlataform1
			// 
			resources.ApplyResources(this.editExternalFormulaPlataform1, "editExternalFormulaPlataform1");
			this.editExternalFormulaPlataform1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalFormulaPlataform1.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalFormulaPlataform1.Name = "editExternalFormulaPlataform1";
			this.editExternalFormulaPlataform1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalFormulaPlataform1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalFormulaPlataform1.ReadOnly = true;
			this.editExternalFormulaPlataform1.Value = null;
			this.editExternalFormulaPlataform1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editExternalFormulaShoulder
			// 
			resources.ApplyResources(this.editExternalFormulaShoulder, "editExternalFormulaShoulder");
			this.editExternalFormulaShoulder.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalFormulaShoulder.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalFormulaShoulder.Name = "editExternalFormulaShoulder";
			this.editExternalFormulaShoulder.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalFormulaShoulder.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalFormulaShoulder.Value = null;
			this.editExternalFormulaShoulder.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editExternalFormulaPlataform0
			// 
			resources.ApplyResources(this.editExternalFormulaPlataform0, "editExternalFormulaPlataform0");
			this.editExternalFormulaPlataform0.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editExternalFormulaPlataform0.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editExternalFormulaPlataform0.Name = "editExternalFormulaPlataform0";
			this.editExternalFormulaPlataform0.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editExternalFormulaPlataform0.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editExternalFormulaPlataform0.Value = null;
			this.editExternalFormulaPlataform0.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.editExternalFormulaPlataform0.Leave += new System.EventHandler(this.editExternalFormulaPlataform0_Leave);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// uiGroupBox1
			// 
			resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
			this.uiGroupBox1.Controls.Add(this.label5);
			this.uiGroupBox1.Controls.Add(this.label4);
			this.uiGroupBox1.Controls.Add(this.editInternalFormulaPlataform1);
			this.uiGroupBox1.Controls.Add(this.editInternalFormulaShoulder);
			this.uiGroupBox1.Controls.Add(this.editInternalFormulaPlataform0);
			this.uiGroupBox1.Controls.Add(this.label3);
			this.uiGroupBox1.Controls.Add(this.label2);
			this.uiGroupBox1.Controls.Add(this.label1);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2003;
			this.uiGroupBox1.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// editInternalFormulaPlataform1
			// 
			resources.ApplyResources(this.editInternalFormulaPlataform1, "editInternalFormulaPlataform1");
			this.editInternalFormulaPlataform1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalFormulaPlataform1.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalFormulaPlataform1.Name = "editInternalFormulaPlataform1";
			this.editInternalFormulaPlataform1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalFormulaPlataform1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalFormulaPlataform1.ReadOnly = true;
			this.editInternalFormulaPlataform1.Value = null;
			this.editInternalFormulaPlataform1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editInternalFormulaShoulder
			// 
			resources.ApplyResources(this.editInternalFormulaShoulder, "editInternalFormulaShoulder");
			this.editInternalFormulaShoulder.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalFormulaShoulder.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalFormulaShoulder.Name = "editInternalFormulaShoulder";
			this.editInternalFormulaShoulder.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalFormulaShoulder.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalFormulaShoulder.Value = null;
			this.editInternalFormulaShoulder.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editInternalFormulaPlataform0
			// 
			resources.ApplyResources(this.editInternalFormulaPlataform0, "editInternalFormulaPlataform0");
			this.editInternalFormulaPlataform0.BorderStyle = Janus.Windows.GridEX.BorderStyle.Etched;
			this.editInternalFormulaPlataform0.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.GeneralNumber;
			this.editInternalFormulaPlataform0.Name = "editInternalFormulaPlataform0";
			this.editInternalFormulaPlataform0.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ShowAsEmpty;
			this.editInternalFormulaPlataform0.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2003;
			this.editInternalFormulaPlataform0.Value = null;
			this.editInternalFormulaPlataform0.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.editInternalFormulaPlataform0.Leave += new System.EventHandler(this.editInternalFormulaPlataform0_Leave);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// DlgShoulder
			// 
			this.AcceptButton = this.buttonApply;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.groupFormula);
			this.Controls.Add(this.groupTable);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgShoulder";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgShoulder_FormClosing);
			this.Load += new System.EventHandler(this.DlgShoulder_Load);
			((System.ComponentModel.ISupportInitialize)(this.groupTable)).EndInit();
			this.groupTable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
			this.uiGroupBox3.ResumeLayout(false);
			this.uiGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
			this.uiGroupBox4.ResumeLayout(false);
			this.uiGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupFormula)).EndInit();
			this.groupFormula.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			this.uiGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
