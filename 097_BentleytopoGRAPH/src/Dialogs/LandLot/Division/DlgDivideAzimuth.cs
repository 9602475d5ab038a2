/*
 * Shows a read-only azimuth for dividing a lot, titles the form by division type and proposes two
 * new point numbers taken from the drawing document's counter. The base dialog receives the
 * document and areas, and handles the shared point-number fields and buttons.
 */
using TortaTix.General;
namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    public class DlgDivideAzimuth : DlgDivide
    {
        /// <summary>
        /// Set only by the drawing-document constructor; it picks the form title.
        /// </summary>
        Bentley.topoGRAPH.LotPlan.TGDivLotSelectionCmd.DivisionTypeId divTypeId;
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Runs designer setup only, so no title choice, azimuth or point numbers are applied.
        /// </summary>
        public DlgDivideAzimuth()
        {
            InitializeComponent();
        }

        public DlgDivideAzimuth(CPGraphic.Document.CPGraphDoc drawDoc, Bentley.topoGRAPH.LotPlan.TGDivLotSelectionCmd.DivisionTypeId divId, TortaTix.General.CPAzimuth azi, double totalArea, double areaA, double areaB)
            : base(drawDoc, totalArea, areaA, areaB,false, false)
        {
            InitializeComponent();
            divTypeId = divId;
            // Any other division type keeps the title from resources.
            if (divTypeId == Bentley.topoGRAPH.LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYAZIMUTH)
                this.Text = LandLotStrings.Divide_by_Azimuth;
            else if (divTypeId == Bentley.topoGRAPH.LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYPARALLEL)
                this.Text = LandLotStrings.Divide_by_Parallel;
            
            // Replaces the designer's zero decimals, so this must follow InitializeComponent.
            editAzimuth.Decimals = AngAzimuthPrecision;
            editAzimuth.SetValue((CPAngle)azi);
            // Example: counter 41 gives 42 and 43, then the counter becomes 43, so later numbering
            // starts after both.
            this.editFirst.Text = (drawDoc.PointNumberCounter + 1).ToString();
            this.editSecond.Text = (drawDoc.PointNumberCounter + 2).ToString();
            drawDoc.PointNumberCounter +=2;
        }

        private void DlgDivideAzimuth_Load(object sender, System.EventArgs e)
        {
        }

        protected override void btOk_Click(object sender, System.EventArgs e)
        {
            base.btOk_Click(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null here, so only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideAzimuth));
            this.labelAzimuth = new System.Windows.Forms.Label();
            this.editAzimuth = new CPControls.CPAngleEditBox();
            this.SuspendLayout();
            //
            // editSecond
            //
            resources.ApplyResources(this.editSecond, "editSecond");
            //
            // editFirst
            //
            resources.ApplyResources(this.editFirst, "editFirst");
            //
            // btCancel
            //
            resources.ApplyResources(this.btCancel, "btCancel");
            //
            // btOk
            //
            resources.ApplyResources(this.btOk, "btOk");
            //
            // labelAzimuth
            //
            resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
            this.labelAzimuth.Name = "labelAzimuth";
            //
            // editAzimuth
            //
            resources.ApplyResources(this.editAzimuth, "editAzimuth");
            this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAzimuth.Decimals = 0;
            this.editAzimuth.Name = "editAzimuth";
            this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.VisualStudio2005;
            this.editAzimuth.ReadOnly = true;
            this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            //
            // DlgDivideAzimuth
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editAzimuth);
            this.Controls.Add(this.labelAzimuth);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DlgDivideAzimuth";
            this.Load += new System.EventHandler(this.DlgDivideAzimuth_Load);
            this.Controls.SetChildIndex(this.btOk, 0);
            this.Controls.SetChildIndex(this.btCancel, 0);
            this.Controls.SetChildIndex(this.labelAzimuth, 0);
            this.Controls.SetChildIndex(this.editAzimuth, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
   
        private System.Windows.Forms.Label labelAzimuth;
        private CPControls.CPAngleEditBox editAzimuth;
    }
}
