/*
 * Builds a fixed options dialog with a tab control of four pages, keyed Precision, Units, Reports
 * and Others, and two buttons; both buttons close the dialog with a Cancel result.
 */
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    /// <summary>
    /// <para>Dialogo para opções da lote georreferenciado</para>
    /// </summary>
	public class DlgGeoReferenceOptions: DlgParent
	{
		private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIButton btRestoreDefault;
        private Janus.Windows.EditControls.UIButton btOk;
        private Janus.Windows.UI.Tab.UITab tabPages;
        private Janus.Windows.UI.Tab.UITabPage pagePrecision;
        private Janus.Windows.UI.Tab.UITabPage PageUnit;
        private Janus.Windows.UI.Tab.UITabPage tabReports;
        private Janus.Windows.UI.Tab.UITabPage tabOthers;

		public DlgGeoReferenceOptions(CPDrawingSettings settings, CPDrawingSettings defaultSettings, CPGraphView graphView)
		{
			InitializeComponent();
		}

	 	/// <summary>
	 	/// Releases the designer components container when disposing, then lets the base form clean
	 	/// up.
	 	/// </summary>
	 	protected override void Dispose(bool disposing) 
		{
			if (disposing && !ReferenceEquals(components,null))
				components.Dispose();
			base.Dispose (disposing);
		}

		/// <summary>
		/// Lays out the controls from the form's resources, with btOk serving as both the accept
		/// and the cancel button.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGeoReferenceOptions));
            this.btRestoreDefault = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.tabPages = new Janus.Windows.UI.Tab.UITab();
            this.pagePrecision = new Janus.Windows.UI.Tab.UITabPage();
            this.PageUnit = new Janus.Windows.UI.Tab.UITabPage();
            this.tabReports = new Janus.Windows.UI.Tab.UITabPage();
            this.tabOthers = new Janus.Windows.UI.Tab.UITabPage();
            ((System.ComponentModel.ISupportInitialize)(this.tabPages)).BeginInit();
            this.tabPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // btRestoreDefault
            // 
            resources.ApplyResources(this.btRestoreDefault, "btRestoreDefault");
            this.btRestoreDefault.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btRestoreDefault.Name = "btRestoreDefault";
            this.btRestoreDefault.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btRestoreDefault.VisualStyle = Janus.Windows.UI.VisualStyle.Visio2013;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Visio2013;
            // 
            // tabPages
            // 
            resources.ApplyResources(this.tabPages, "tabPages");
            this.tabPages.BackColor = System.Drawing.Color.Transparent;
            this.tabPages.Name = "tabPages";
            this.tabPages.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.tabPages.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pagePrecision,
            this.PageUnit,
            this.tabReports,
            this.tabOthers});
            this.tabPages.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Visio2013;
            // 
            // pagePrecision
            // 
            resources.ApplyResources(this.pagePrecision, "pagePrecision");
            this.pagePrecision.Key = "Precision";
            this.pagePrecision.Name = "pagePrecision";
            this.pagePrecision.TabStop = true;
            // 
            // PageUnit
            // 
            resources.ApplyResources(this.PageUnit, "PageUnit");
            this.PageUnit.Key = "Units";
            this.PageUnit.Name = "PageUnit";
            this.PageUnit.TabStop = true;
            // 
            // tabReports
            // 
            resources.ApplyResources(this.tabReports, "tabReports");
            this.tabReports.Key = "Reports";
            this.tabReports.Name = "tabReports";
            this.tabReports.TabStop = true;
            // 
            // tabOthers
            // 
            resources.ApplyResources(this.tabOthers, "tabOthers");
            this.tabOthers.Key = "Others";
            this.tabOthers.Name = "tabOthers";
            this.tabOthers.TabStop = true;
            // 
            // DlgGeoReferenceOptions
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btOk;
            this.Controls.Add(this.tabPages);
            this.Controls.Add(this.btRestoreDefault);
            this.Controls.Add(this.btOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgGeoReferenceOptions";
            ((System.ComponentModel.ISupportInitialize)(this.tabPages)).EndInit();
            this.tabPages.ResumeLayout(false);
            this.ResumeLayout(false);

		}
    }
}
