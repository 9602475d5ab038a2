/*
 * Extends the base new-document dialog with a carriageway choice and axis displacement inputs for
 * a road document. The constructor builds the controls and selects single carriageway, and the
 * radio's change handler decides which displacement boxes are enabled. On OK the base validation
 * runs first. Then the displacement inputs for the chosen mode are checked, and the accepted
 * values are written onto the HAlignment of the created object, cast to CPGraphDocRoad.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SysaNix;
using CPGraphic.Document;
using Janus.Windows.GridEX.EditControls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    public partial class DlgNewRoadDocument : DlgNewDocument
    {
        public DlgNewRoadDocument(string caption, object createdObj, string projectFolder, List<string> existingNames) 
            : base(caption, createdObj, projectFolder, existingNames, CPTG3DStrings.String56, true)
        {
            InitializeComponent();            
            // Runs after InitializeComponent because it sets a control that must already exist;
            // single carriageway is the starting mode.
            Initialize();
        }

        private void Initialize()
        {
            radioSingleCarriageway.Checked = true;
        }

        /// <summary>
        /// A failing base check stops this method. Returns
        /// false to keep the dialog open.
        /// </summary>
        protected override bool OnOK()
        {
            //Name
            if (!base.OnOK())
                return false;

            // The mode that is not chosen leaves its values at 0, so single mode stores left and
            // right as 0 and dual mode stores the single value as 0.
            double singleRoadDisplacement = 0;
            double leftRoadDisplacement = 0;
            double rigthRoadDisplacement = 0;

            //Displacement        
            if (radioSingleCarriageway.Checked)
            {
                // An empty box is rejected before RealValue is read; a value of 0 passes, since
                // only negatives fail.
                if (editSingleDisplacement.Value == null)
                {
                    CPUserMessage.ShowError(DlgNewDocumentStrings.DisplacementIncorrect, "", null, MessageBoxButtons.OK);
                    return false;
                }
                if (editSingleDisplacement.RealValue < 0)
                {
                    CPUserMessage.ShowError(DlgNewDocumentStrings.DisplacementNotInformed, "", null, MessageBoxButtons.OK);
                    return false;
                }
                singleRoadDisplacement = editSingleDisplacement.RealValue;
            }
            else
            {                
                if(editLeftDisplacement.Value == null || editRightDisplacement.Value == null)
                {
                    CPUserMessage.ShowError(DlgNewDocumentStrings.BothDiplacementMustBeInformed, "", null, MessageBoxButtons.OK);
                    return false;
                }
                if (editLeftDisplacement.RealValue < 0)
                {
                    CPUserMessage.ShowError(DlgNewDocumentStrings.Left_displacement_must_be_greater_than_or_equal_to_0, "", null, MessageBoxButtons.OK);
                    return false;
                }
                if (editRightDisplacement.RealValue < 0)
                {
                    CPUserMessage.ShowError(DlgNewDocumentStrings.Right_displacement_must_be_greater_than_or_equal_to_0, "", null, MessageBoxButtons.OK);
                    return false;
                }
                // Either side may be 0 on its own but not both together: left 0 and right 3.50
                // passes, while 0 and 0 fails.
                if (editLeftDisplacement.RealValue == 0 && editRightDisplacement.RealValue == 0)
                {
                    CPUserMessage.ShowError(DlgNewDocumentStrings.Left_or_Right_displacement_must_be_greater_than_0, "", null, MessageBoxButtons.OK);
                    return false;
                }
                leftRoadDisplacement = editLeftDisplacement.RealValue;
                rigthRoadDisplacement = editRightDisplacement.RealValue;                
            }

            ((CPGraphDocRoad)CreatedObj).HAlignment.DualCarriageway = radioDualCarriageway.Checked;
            ((CPGraphDocRoad)CreatedObj).HAlignment.SingleAxisDisplacement = singleRoadDisplacement;
            ((CPGraphDocRoad)CreatedObj).HAlignment.LeftAxisDisplacement = leftRoadDisplacement;
            ((CPGraphDocRoad)CreatedObj).HAlignment.RightAxisDisplacement = rigthRoadDisplacement;

            return true;
        }

        /// <summary>
        /// Only the single radio raises this handler. Its Checked state alone enables the single
        /// box or, when false, the left and right boxes.
        /// </summary>
        private void radioSingleCarriageway_CheckedChanged(object sender, EventArgs e)
        {
            editSingleDisplacement.Enabled = radioSingleCarriageway.Checked;
            editLeftDisplacement.Enabled = !radioSingleCarriageway.Checked;
            editRightDisplacement.Enabled = !radioSingleCarriageway.Checked;
        }        
    }

}
