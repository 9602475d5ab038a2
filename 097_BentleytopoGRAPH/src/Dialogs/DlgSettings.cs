using System;
using System.Windows.Forms;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.Dialogs
{
    /// <summary>
    /// Edits the general values of a settings object (units, precisions, language, company) in a
    /// property grid. The object is edited in place; OK closes. Restore sets the general values
    /// back to the defaults given.
    /// </summary>
    public class DlgSettings : DlgParent
    {
        private readonly System.Windows.Forms.PropertyGrid grid;
        private readonly CPGraphView graphView;

        public CPSettings Settings { get; private set; }
        private CPSettings DefaultSettings { get; set; }

        public DlgSettings(CPSettings settings, CPSettings defaultSettings, CPGraphView graphView)
        {
            this.Settings = settings;
            this.DefaultSettings = defaultSettings;
            this.graphView = graphView;

            this.Name = "DlgSettings";
            // The title says whose settings these are: a project's, else the application's.
            if (settings.Parent is CPGraphic.Document.CPProjectDoc)
                this.Text = CPTG3DStrings.Project + " '" + (settings.Parent as CPGraphic.Document.CPProjectDoc).Name + "'";
            else
                this.Text = CPTG3DStrings.String96;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new System.Drawing.Size(420, 460);

            this.grid = new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, SelectedObject = settings, ToolbarVisible = false };
            Button btRestore = new Button { Text = "Restore", Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Button btOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            // The panel as wide as the form before OK is placed at its right: docking keeps it there.
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 36, Width = this.ClientSize.Width };
            btRestore.SetBounds(8, 6, 90, 24);
            btOk.SetBounds(this.ClientSize.Width - 98, 6, 90, 24);
            btRestore.Click += new EventHandler(this.btRestore_Click);
            bottom.Controls.Add(btRestore);
            bottom.Controls.Add(btOk);
            this.Controls.Add(this.grid);
            this.Controls.Add(bottom);
            this.AcceptButton = btOk;
            this.CancelButton = btOk;
        }

        private void btRestore_Click(object sender, EventArgs e)
        {
            if (this.DefaultSettings == null)
                return;
            CPSettings s = this.Settings, d = this.DefaultSettings;
            s.MeasurementSystem = d.MeasurementSystem;
            s.Language = d.Language;
            s.AxisNotation = d.AxisNotation;
            s.AngularUnits = d.AngularUnits;
            s.AngularPrecision = d.AngularPrecision;
            s.LinearPrecision = d.LinearPrecision;
            s.AreaPrecision = d.AreaPrecision;
            s.VolumePrecision = d.VolumePrecision;
            s.CoordinatePrecision = d.CoordinatePrecision;
            s.ElevationPrecision = d.ElevationPrecision;
            s.CreateLevel = d.CreateLevel;
            s.CompanyName = d.CompanyName;
            this.grid.Refresh();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (this.graphView != null)
                this.graphView.RefreshScreen(false);
        }
    }
}
