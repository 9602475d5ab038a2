/*
 * A modal dialog that collects a new point's name, description, angle or azimuth, and distance,
 * using a graph document and its settings. The constructor stores the caller's initial angle,
 * distance and azimuth flag, and the Load handler copies them into the controls and proposes the
 * document's next point number as the name. On OK the inputs are checked, the document's point
 * counter may be raised to match a numeric name, and the results are written to the public
 * properties before the dialog closes.
 */
using System;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;

using SysaNix;
using CPControls;
using CPEngineControl;
using TortaTix.General;
using Bentley.topoGRAPH.Resources.Strings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPGraphic.Document;


namespace Bentley.topoGRAPH.Dialogs.COGOLocation
{
    public class DlgLocatePoint : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private CPAngleEditBox editAngle;
        private Label labelAngleAzimuth;
        private Label label2;
        private CPNumericEditBox editDistance;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private Label label4;
        private Label label3;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;

        public CPGraphDoc GraphDoc { get; set; }
        public CPAngle Angle { get; set; }
        public double Distance { get; set; }
        public string PointName
        {
            // The getter reads the text box live and trimmed, but the setter writes the value as
            // given.
            get { return editName.Text.Trim(); }
            set { editName.Text = value; }
        }
        public string Description { get; set; }
        /// <summary>
        /// Only changes the angle label and which error message is shown.
        /// </summary>
        private bool IsAzimuth { get; set; }

        /// <summary>
        /// Construtor do form "DlgLocate.DgnLocatePoint"
        /// </summary>
        private DlgLocatePoint()
        {

            InitializeComponent();

        }
        
        /// <summary>
        /// Construtor do form "DlgLocate.DgnLocatePoint"
        /// </summary>
        /// <param name="graphDoc">Documento vinculado</param>
        /// <param name="distance">Distância inicial para a linha</param>
        /// <param name="angle">Angulo inicial para a linha</param>
        /// <param name="isAzimuth">Indica se o ângulo é um azimute</param>
        public DlgLocatePoint(CPGraphDoc graphDoc, CPAngle angle, double distance, bool isAzimuth)
        {

            InitializeComponent();

            this.GraphDoc = graphDoc;
            this.Angle = angle;
            this.Distance = distance;
            this.IsAzimuth = isAzimuth;

        }


        #region Métodos Private
        /// <summary>
        /// Inicializa o form
        /// </summary>
        private void DlgLocatePoint_Load(object sender, EventArgs e)
        {

            // Proposes the number after the document's counter; for example, a counter of 41 gives
            // "42".
            editName.Text = PointName = (GraphDoc.PointNumberCounter + 1).ToString();
            editDescription.Text = Description = "";
            // Sets the display to LinearPrecision decimals, so 3 gives "0.000", in place of the
            // designer's "0.000 m".
            editDistance.FormatString = "0." + new string('0', GraphDoc.Settings.LinearPrecision);
            editDistance.Value = Distance;
            editAngle.Decimals = GraphDoc.Settings.AngularPrecision;
            editAngle.AngularUnit = GraphDoc.Settings.AngularUnits;
            editAngle.SetValue(Angle);
            if (IsAzimuth)
                labelAngleAzimuth.Text = GlobalStrings.Azimuth + ":";
            editName.Focus();

        }        

        /// <summary>
        /// Botão de confirmar
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {

            // Verifica o preenchimento do angulo
            if (editAngle.Value == null)
            {
                // DialogResult is left unset on each failed check, so the dialog stays open for
                // correction.
                if (IsAzimuth)
                    CPUserMessage.ShowError(DlgLocateStrings.AzimuthNotInformed, "", null, MessageBoxButtons.OK);
                else
                    CPUserMessage.ShowError(DlgLocateStrings.AngleNotInformed, "", null, MessageBoxButtons.OK);
                return;
            }

            // Verifica o preenchimento da distância
            if (editDistance.Value == null || Convert.IsDBNull(editDistance.Value))
            {
                // An empty distance shows no message and only moves the focus back to the field.
                editDistance.Focus();
                return;
            }

            // Verifica o preenchimento do nome
            if (PointName.Length == 0)
            {
                CPUserMessage.ShowError(DlgLocateStrings.NameNotInformed, "", null, MessageBoxButtons.OK);
                return;
            }

            // Atualiza o contador
            bool isNumber = true;
            // Counts the name as numeric only if every character is an ASCII digit, which rules
            // out signs and decimal points; the empty name was already rejected above.
            for (int i = 0; i < PointName.Length; i++)
            {
                if (PointName[i] < '0' || PointName[i] > '9')
                {
                    isNumber = false;
                    break;
                }
            }

            if (isNumber)
            {
                int value;
                // The counter is only raised, never lowered. With a counter of 41, "105" sets it
                // to 105 and "7" leaves it at 41. A digit string too large for an int fails
                // TryParse and leaves the counter unchanged.
                if (int.TryParse(PointName, out value) && value > GraphDoc.PointNumberCounter)
                {
                    GraphDoc.PointNumberCounter = value;
                }
            }

            // Armazena a descrição
            Description = editDescription.Text.Trim();
            Angle = editAngle.Value;
            Distance = Convert.ToDouble(editDistance.Value);
            // Setting DialogResult closes the modal dialog, so the properties above must be
            // assigned first for the caller to read them.
            DialogResult = DialogResult.OK;

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies their localized layout from resources. It wires the OK
        /// click and Load handlers, and maps Enter and Esc to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLocatePoint));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editAngle = new CPAngleEditBox();
            this.labelAngleAzimuth = new Label();
            this.label2 = new Label();
            this.editDistance = new CPNumericEditBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label4 = new Label();
            this.label3 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editAngle
            // 
            resources.ApplyResources(this.editAngle, "editAngle");
            this.editAngle.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAngle.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editAngle.Decimals = 0;
            this.editAngle.Name = "editAngle";
            this.editAngle.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editAngle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editAngle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelAngleAzimuth
            // 
            resources.ApplyResources(this.labelAngleAzimuth, "labelAngleAzimuth");
            this.labelAngleAzimuth.Name = "labelAngleAzimuth";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editDistance
            // 
            resources.ApplyResources(this.editDistance, "editDistance");
            this.editDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDistance.DecimalDigits = 3;
            this.editDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDistance.FormatString = "0.000 m";
            this.editDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDistance.Name = "editDistance";
            this.editDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDistance.RealValue = double.PositiveInfinity;
            this.editDistance.ShowUnit = true;
            this.editDistance.Value = null;
            this.editDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.editDistance);
            this.uiGroupBox1.Controls.Add(this.editAngle);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Controls.Add(this.labelAngleAzimuth);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Controls.Add(this.editDescription);
            this.uiGroupBox2.Controls.Add(this.editName);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // DlgLocatePoint
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLocatePoint";
            this.Load += new EventHandler(this.DlgLocatePoint_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
        
    }
}
