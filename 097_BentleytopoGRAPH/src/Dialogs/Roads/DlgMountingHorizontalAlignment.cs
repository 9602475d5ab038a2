/*
 * Lets the user pick a start and an end stake from the vertical alignment's stakeout of the given
 * sections. It returns their progressive distances. Load fills two combo boxes with the same
 * stakes in the same order. Each item is labelled through CPStakeFormatter with the road
 * document's staking notation and holds the stake itself as its value. OK compares the selected
 * indexes and then copies both progressives into the public properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SysaNix;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using TortaTix.Roads.Sections;
using TortaTix.Roads.HorizontalAlignment;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
	/// <summary>
	/// Summary description for DlgMountingHorizontalAlignment.
	/// </summary>
	public class DlgMountingHorizontalAlignment : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		/// <summary>
		/// Supplies the stakes listed. Through its stakeout's horizontal alignment parent, it also
		/// supplies the road document whose settings are used.
		/// </summary>
		private CPSections sections;

		private System.ComponentModel.Container components = null;
		private Janus.Windows.EditControls.UIButton buttonMore;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private Janus.Windows.EditControls.UIComboBox comboEndInterval;
		private Janus.Windows.EditControls.UIComboBox comboStartInterval;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private Janus.Windows.EditControls.UIButton buttonOK;

		/// <summary>
		/// Set only when OK passes validation; after Cancel both keep their default of 0.
		/// </summary>
		public double StartProgressive {get;set;}
		public double EndProgressive {get;set;}
		
		public DlgMountingHorizontalAlignment(CPSections sections)
		{
			this.sections = sections;

			InitializeComponent();
		}

		private void DlgMountingHorizontalAlignment_Load(object sender, System.EventArgs e)
		{
			// The parent is cast to CPGraphDocRoad, so any other parent type makes this cast
			// throw.
			CPRoadSettings roadSettings = ((CPGraphDocRoad)sections.Stakeout.HAlignment.Parent).Settings.RoadSettings;
			CPStakeCollection stakes = sections.VAlignment.Stakeout.GetStakes();
			foreach(CPStake stake in stakes)
			{
				string progressive = CPStakeFormatter.ToString(stake.Progressive.Value, roadSettings.StakingNotation, sections.VAlignment.Stakeout.StakeoutInterval);
				comboStartInterval.Items.Add(progressive, stake);
				comboEndInterval.Items.Add(progressive, stake);
			}
			// The default range covers the whole stakeout, from the first stake to the last.
			comboStartInterval.SelectedIndex = 0;
			comboEndInterval.SelectedIndex = stakes.Count - 1;
		}

		private void buttonMore_Click(object sender, System.EventArgs e)
		{
			CPSettings project = ((CPGraphDocRoad)sections.VAlignment.Stakeout.HAlignment.Parent).Settings;
			CPSettings currentProject = AppCfg.Instance.CurrentProjectDoc.Settings;
			// The boolean flags and the three properties below choose what the options dialog
			// shows. Its result is not checked here.
			Roads.DlgRoadOptions dlg = new Roads.DlgRoadOptions(project, currentProject, null, true, true, false, true);
			dlg.ShowOnlySectionPlatform = true;
			dlg.HideProfileProperties = true;
			dlg.HideHAlignmentProperties = true;
			dlg.ShowDialog();
		}
		
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Both lists are identical, so index order is stake order. Equal indexes pass,
			// allowing a one-stake range. Start 3 and end 2 is rejected and the dialog stays open.
			if (this.comboStartInterval.SelectedIndex > comboEndInterval.SelectedIndex)
			{
				MessageBox.Show(DlgMountingHorizontalAlignmentStrings.End_stake_must_be_greater_than_or_equal_to_start);
				return;
			}
			this.StartProgressive = ((CPStake)comboStartInterval.SelectedValue).Progressive.Value;
			this.EndProgressive = ((CPStake)comboEndInterval.SelectedValue).Progressive.Value;
			// Assigning DialogResult closes the modal dialog and reports OK to the caller.
			this.DialogResult = DialogResult.OK;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMountingHorizontalAlignment));
			this.buttonMore = new Janus.Windows.EditControls.UIButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboEndInterval = new Janus.Windows.EditControls.UIComboBox();
			this.comboStartInterval = new Janus.Windows.EditControls.UIComboBox();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
			this.buttonOK = new Janus.Windows.EditControls.UIButton();
			this.SuspendLayout();
			// 
			// buttonMore
			// 
			resources.ApplyResources(this.buttonMore, "buttonMore");
			this.buttonMore.Name = "buttonMore";
			this.buttonMore.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.buttonMore.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			this.buttonMore.Click += new System.EventHandler(this.buttonMore_Click);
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
			this.comboEndInterval.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.comboEndInterval, "comboEndInterval");
			this.comboEndInterval.Name = "comboEndInterval";
			this.comboEndInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.comboEndInterval.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			// 
			// comboStartInterval
			// 
			this.comboStartInterval.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.comboStartInterval, "comboStartInterval");
			this.comboStartInterval.Name = "comboStartInterval";
			this.comboStartInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.comboStartInterval.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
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
			// DlgMountingHorizontalAlignment
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonMore);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboEndInterval);
			this.Controls.Add(this.comboStartInterval);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgMountingHorizontalAlignment";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.DlgMountingHorizontalAlignment_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
