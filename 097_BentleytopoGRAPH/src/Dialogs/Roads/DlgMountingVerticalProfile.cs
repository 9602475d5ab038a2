/*
 * Collects a stake range and sheet layout values for drawing the vertical profile of the given
 * alignment. Load copies the sheet displacements, maximum height and vertical gap from the road
 * document's vertical settings into numeric boxes. It also fills two combo boxes with the same
 * stakes in the same order. OK rejects a start after the end, stores both chosen progressives, and
 * writes the five edited values back into those vertical settings before closing. Cancel therefore
 * leaves the settings untouched.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SysaNix;
using CPGraphic.Document;
using TortaTix.Roads.Sections;
using CPGraphic.Document.Settings;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
	/// <summary>
	/// Summary description for DlgMountingVerticalProfile.
	/// </summary>
	public class DlgMountingVerticalProfile : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		/// <summary>
		/// Supplies the stakes. Through its stakeout's horizontal alignment parent, it also
		/// supplies the road document whose vertical settings are read and written.
		/// </summary>
		private CPVAlignment vAlignment;

		private System.ComponentModel.Container components = null;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private Janus.Windows.EditControls.UIButton buttonOK;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private Janus.Windows.EditControls.UIComboBox comboEndInterval;
		private Janus.Windows.EditControls.UIComboBox comboStartInterval;
		private CPControls.CPNumericEditBox editYDisplacement;
		private CPControls.CPNumericEditBox editMaximumHeight;
		private CPControls.CPNumericEditBox editXDisplacement;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Mirrors DrawSheet. Toggling it enables or disables the two displacement boxes through
		/// checkAddSheets_CheckedChanged.
		/// </summary>
		private Janus.Windows.EditControls.UICheckBox checkAddSheets;
		private CPControls.CPNumericEditBox editVerticalGap;
		private System.Windows.Forms.Label label3;
		private Janus.Windows.EditControls.UIGroupBox groupAddSheets;
		private Janus.Windows.EditControls.UIButton buttonMore;

		/// <summary>
		/// Nullable, and left null unless OK passes validation, so a cancelled dialog shows as
		/// missing values.
		/// </summary>
		public double? StartProgressive {get;set;}
		public double? EndProgressive {get;set;}

		public DlgMountingVerticalProfile(CPVAlignment vAlignment)
		{
			this.vAlignment = vAlignment;

			InitializeComponent();
		}

		private void DlgMountingVerticalProfile_Load(object sender, System.EventArgs e)
		{
			
			CPSettings settings   = ((CPGraphDocRoad)vAlignment.Stakeout.HAlignment.Parent).Settings;
			CPRoadSettings rSettings = settings.RoadSettings;
			CPVerticalSettings vRSettings = rSettings.VerticalSettings;
			
			//Sheets - Displacements
			editXDisplacement.DecimalDigits = 2;
			// Each box gets two decimal digits here, replacing the designer's three, before its
			// value is loaded.
			editXDisplacement.RealValue     = vRSettings.SheetHDisplacement;
			// This reflects the check box before DrawSheet is applied at the end of Load.
			editXDisplacement.Enabled       = checkAddSheets.Checked;
			editYDisplacement.DecimalDigits = 2;
			editYDisplacement.RealValue     = vRSettings.SheetVDisplacement;
			editYDisplacement.Enabled       = checkAddSheets.Checked;

			editMaximumHeight.DecimalDigits = 2;
			editMaximumHeight.RealValue     = vRSettings.MaximumHeight;
			editVerticalGap.DecimalDigits   = 2;
			editVerticalGap.RealValue       = vRSettings.VSeparator;

			// Both combos hold identical lists, so comparing their SelectedIndex values in OK
			// compares stake positions.
			CPStakeCollection stakes = vAlignment.Stakeout.GetStakes();
			foreach(CPStake stake in stakes)
			{
				string progressive = CPStakeFormatter.ToString(stake.Progressive.Value, rSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
				comboStartInterval.Items.Add(progressive, stake);
				comboEndInterval.Items.Add(progressive, stake);
			}
			comboStartInterval.SelectedIndex = 0;
			comboEndInterval.SelectedIndex = stakes.Count - 1;			

			// Applied after the enabled states above. If this changes the check,
			// checkAddSheets_CheckedChanged brings both displacement boxes in line with it.
			checkAddSheets.Checked     = vRSettings.DrawSheet;
		}

		private void checkAddSheets_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the displacement boxes follow the check; maximum height and vertical gap stay
			// editable either way.
			editXDisplacement.Enabled  = checkAddSheets.Checked;
			editYDisplacement.Enabled  = checkAddSheets.Checked;
		}
		
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Equal indexes pass, allowing a one-stake range. The message comes from the
			// horizontal alignment dialog's string resources.
			if (this.comboStartInterval.SelectedIndex > comboEndInterval.SelectedIndex)
			{
				MessageBox.Show(DlgMountingHorizontalAlignmentStrings.End_stake_must_be_greater_than_or_equal_to_start);
				return;
			}
			// Progressive is kept as the nullable value itself, unlike the horizontal dialog,
			// which unwraps it with Value.
			this.StartProgressive = ((CPStake)comboStartInterval.SelectedValue).Progressive;
			this.EndProgressive = ((CPStake)comboEndInterval.SelectedValue).Progressive;
			//sheets
			CPVerticalSettings settings    = ((CPGraphDocRoad)vAlignment.Stakeout.HAlignment.Parent).Settings.RoadSettings.VerticalSettings;
			// These are written only on a valid OK. Maximum height and vertical gap are saved even
			// with sheets off, and the displacements are saved from disabled boxes too.
			settings.SheetHDisplacement = editXDisplacement.RealValue;
			settings.SheetVDisplacement = editYDisplacement.RealValue ;
			settings.MaximumHeight      = editMaximumHeight.RealValue;
			settings.VSeparator         = editVerticalGap.RealValue;
			settings.DrawSheet          = checkAddSheets.Checked;
			this.DialogResult = DialogResult.OK;
		}

		private void buttonMore_Click(object sender, System.EventArgs e)
		{
			CPSettings project = ((CPGraphDocRoad) vAlignment.Stakeout.HAlignment.Parent).Settings;
			CPSettings currentProject = AppCfg.Instance.CurrentProjectDoc.Settings;
			// The flags differ from the horizontal dialog's call. The options dialog's result is
			// not checked.
			DlgRoadOptions dlg = new DlgRoadOptions(project, currentProject, null, false, false, true, false);
			dlg.ShowDialog();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// disposal runs.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMountingVerticalProfile));
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
			this.buttonOK = new Janus.Windows.EditControls.UIButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboEndInterval = new Janus.Windows.EditControls.UIComboBox();
			this.comboStartInterval = new Janus.Windows.EditControls.UIComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.checkAddSheets = new Janus.Windows.EditControls.UICheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupAddSheets = new Janus.Windows.EditControls.UIGroupBox();
			this.editYDisplacement = new CPControls.CPNumericEditBox();
			this.editXDisplacement = new CPControls.CPNumericEditBox();
			this.editMaximumHeight = new CPControls.CPNumericEditBox();
			this.editVerticalGap = new CPControls.CPNumericEditBox();
			this.buttonMore = new Janus.Windows.EditControls.UIButton();
			((System.ComponentModel.ISupportInitialize)(this.groupAddSheets)).BeginInit();
			this.groupAddSheets.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.buttonOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// comboEndInterval
			// 
			resources.ApplyResources(this.comboEndInterval, "comboEndInterval");
			this.comboEndInterval.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.comboEndInterval.Name = "comboEndInterval";
			this.comboEndInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.comboEndInterval.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			// 
			// comboStartInterval
			// 
			resources.ApplyResources(this.comboStartInterval, "comboStartInterval");
			this.comboStartInterval.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.comboStartInterval.Name = "comboStartInterval";
			this.comboStartInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.comboStartInterval.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Name = "label6";
			// 
			// checkAddSheets
			// 
			resources.ApplyResources(this.checkAddSheets, "checkAddSheets");
			this.checkAddSheets.BackColor = System.Drawing.Color.Transparent;
			this.checkAddSheets.Name = "checkAddSheets";
			this.checkAddSheets.CheckedChanged += new System.EventHandler(this.checkAddSheets_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "label3";
			// 
			// groupAddSheets
			// 
			resources.ApplyResources(this.groupAddSheets, "groupAddSheets");
			this.groupAddSheets.Controls.Add(this.checkAddSheets);
			this.groupAddSheets.Controls.Add(this.editYDisplacement);
			this.groupAddSheets.Controls.Add(this.editXDisplacement);
			this.groupAddSheets.Controls.Add(this.label5);
			this.groupAddSheets.Controls.Add(this.label6);
			this.groupAddSheets.Name = "groupAddSheets";
			this.groupAddSheets.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.groupAddSheets.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
			// 
			// editYDisplacement
			// 
			resources.ApplyResources(this.editYDisplacement, "editYDisplacement");
			this.editYDisplacement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editYDisplacement.DecimalDigits = 3;
			this.editYDisplacement.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editYDisplacement.FormatString = "0.000 m";
			this.editYDisplacement.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editYDisplacement.Name = "editYDisplacement";
			this.editYDisplacement.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.editYDisplacement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			this.editYDisplacement.RealValue = double.PositiveInfinity;
			this.editYDisplacement.ShowUnit = true;
			this.editYDisplacement.Value = null;
			this.editYDisplacement.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editYDisplacement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editXDisplacement
			// 
			resources.ApplyResources(this.editXDisplacement, "editXDisplacement");
			this.editXDisplacement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editXDisplacement.DecimalDigits = 3;
			this.editXDisplacement.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editXDisplacement.FormatString = "0.000 m";
			this.editXDisplacement.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editXDisplacement.Name = "editXDisplacement";
			this.editXDisplacement.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.editXDisplacement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			this.editXDisplacement.RealValue = double.PositiveInfinity;
			this.editXDisplacement.ShowUnit = true;
			this.editXDisplacement.Value = null;
			this.editXDisplacement.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editXDisplacement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editMaximumHeight
			// 
			resources.ApplyResources(this.editMaximumHeight, "editMaximumHeight");
			this.editMaximumHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editMaximumHeight.DecimalDigits = 3;
			this.editMaximumHeight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editMaximumHeight.FormatString = "0.000 m";
			this.editMaximumHeight.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editMaximumHeight.Name = "editMaximumHeight";
			this.editMaximumHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.editMaximumHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			this.editMaximumHeight.RealValue = double.PositiveInfinity;
			this.editMaximumHeight.ShowUnit = true;
			this.editMaximumHeight.Value = null;
			this.editMaximumHeight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editMaximumHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// editVerticalGap
			// 
			resources.ApplyResources(this.editVerticalGap, "editVerticalGap");
			this.editVerticalGap.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editVerticalGap.DecimalDigits = 3;
			this.editVerticalGap.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editVerticalGap.FormatString = "0.000 m";
			this.editVerticalGap.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editVerticalGap.Name = "editVerticalGap";
			this.editVerticalGap.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.editVerticalGap.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			this.editVerticalGap.RealValue = double.PositiveInfinity;
			this.editVerticalGap.ShowUnit = true;
			this.editVerticalGap.Value = null;
			this.editVerticalGap.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editVerticalGap.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// buttonMore
			// 
			resources.ApplyResources(this.buttonMore, "buttonMore");
			this.buttonMore.Name = "buttonMore";
			this.buttonMore.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.buttonMore.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			this.buttonMore.Click += new System.EventHandler(this.buttonMore_Click);
			// 
			// DlgMountingVerticalProfile
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonMore);
			this.Controls.Add(this.editMaximumHeight);
			this.Controls.Add(this.editVerticalGap);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboEndInterval);
			this.Controls.Add(this.comboStartInterval);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupAddSheets);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgMountingVerticalProfile";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.DlgMountingVerticalProfile_Load);
			((System.ComponentModel.ISupportInitialize)(this.groupAddSheets)).EndInit();
			this.groupAddSheets.ResumeLayout(false);
			this.groupAddSheets.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
