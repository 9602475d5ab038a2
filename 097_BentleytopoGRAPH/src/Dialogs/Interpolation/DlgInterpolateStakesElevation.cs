using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Dialogs.Interpolation;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Dialogs.Interpolation
{
    /// <summary>
    /// Interpolate stakes elevation based on points cloud dtm.
    /// </summary>
    public class DlgInterpolateStakesElevation : DlgParent
    {
        #region Controls.

        private System.ComponentModel.IContainer components;
        private UIButton buttonOk;
        private UIButton buttonCancel;
        private UIComboBox comboPointsCloud;
        private Label labelPointsCloud;

        #endregion

        #region PublicProperties.

        /// <summary>
        /// Points cloud doc. to interpolate from.
        /// </summary>
        public CPGraphDocPointsCloud PointsCloudDoc
        {
            get;
            set;
        }

        #endregion

        #region PrivateProperties.

        /// <summary>
        /// User selected road document for interpolation stakes elevation.
        /// </summary>
        private CPGraphDocRoad RoadDoc
        {
            get;
            set;
        }

        /// <summary>
        /// Points cloud documents that have a dtm.
        /// </summary>
        private List<CPGraphDocPointsCloud> PointsCloudList
        {
            get;
            set;
        }

        #endregion

        #region Constructor.

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DlgInterpolateStakesElevation(CPGraphDocRoad roadDoc)
        {
            InitializeComponent();
            RoadDoc = roadDoc;
            PointsCloudList = new List<CPGraphDocPointsCloud>();
        }
        
        #endregion

        #region FormEvents.
        
        /// <summary>
        /// Load Dialog. Create collections.
        /// </summary>
        private void DlgInterpolateStakesElevation_Load(object sender, EventArgs e)
        {
            // Only point clouds linked to this road that have a Dtm are listed, and each one is
            // added to the combo and to PointsCloudList at the same step, so a combo index is also
            // an index into PointsCloudList.
            foreach (CPGraphDocLink link in RoadDoc.GraphDocLinkCollection)
            {
                if (link.GraphDoc is CPGraphDocPointsCloud)
                {
                    //Add only if it has Dtm
                    if((link.GraphDoc as CPGraphDocPointsCloud).HasDtm())
                    {
                        comboPointsCloud.Items.Add(new UIComboBoxItem((link.GraphDoc as CPGraphDocPointsCloud).Name));
                        PointsCloudList.Add(link.GraphDoc as CPGraphDocPointsCloud);
                    }
                }
            }
            //Check if there is one Point Cloud Document, then make it selected
            if (comboPointsCloud.Items.Count == 1)
            {
                comboPointsCloud.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Ok check index of points cloud dtm.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, which also covers a road with no linked
            // cloud that has a Dtm.
            if (comboPointsCloud.SelectedIndex == -1)
            {
                CPUserMessage.Show(DlgInterpolateStakesElevationStrings.String1, MessageType.Warning);
                return;
            }
            // This works because the combo and PointsCloudList are filled in the same order.
            PointsCloudDoc = PointsCloudList[comboPointsCloud.SelectedIndex];
            // Having a Dtm is not enough; the triangular mesh must also be calculated, or the
            // dialog stays open.
            if (!PointsCloudDoc.PointsCloud.TriangularMesh.Calculated)
            {
                CPUserMessage.Show(DlgInterpolateStakesElevationStrings.String2, MessageType.Warning);
                return;
            }
            // The dialog only closes with OK after both checks pass, so the caller can read
            // PointsCloudDoc without checking it again.
            DialogResult = DialogResult.OK;
        }
        
        #endregion

        #region Designer.

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Ok button sets DialogResult in code after validation, while the Cancel button closes
        /// the dialog through its own DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInterpolateStakesElevation));
            this.buttonOk = new UIButton();
            this.buttonCancel = new UIButton();
            this.comboPointsCloud = new UIComboBox();
            this.labelPointsCloud = new Label();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // comboPointsCloud
            // 
            resources.ApplyResources(this.comboPointsCloud, "comboPointsCloud");
            this.comboPointsCloud.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboPointsCloud.ComboStyle = ComboStyle.DropDownList;
            this.comboPointsCloud.Name = "comboPointsCloud";
            this.comboPointsCloud.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboPointsCloud.ReadOnly = true;
            this.comboPointsCloud.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // labelPointsCloud
            // 
            resources.ApplyResources(this.labelPointsCloud, "labelPointsCloud");
            this.labelPointsCloud.Name = "labelPointsCloud";
            // 
            // DlgInterpolateStakesElevation
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelPointsCloud);
            this.Controls.Add(this.comboPointsCloud);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgInterpolateStakesElevation";
            this.Load += new EventHandler(this.DlgInterpolateStakesElevation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
