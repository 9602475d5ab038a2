/*
 * Lets the user view and edit a CPInfoViewPavement in place. The constructor keeps the caller's
 * object, Load fills the four drop-down lists with enum items and copies the object's values into
 * the controls, and the OK click handler writes the control values back into that same object.
 * Because only btOk_Click writes, closing through Cancel leaves the object as it was. The numeric
 * boxes allow null, so the nullable fields stay null when left empty and are cleared when emptied.
 */
using TortaTix;
using TortaTix.Roads.Sections;
using System;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgInfoViewPavement : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        /// <summary>
        /// Holds the caller's instance, not a copy, so the changes made in btOk_Click are visible
        /// to the caller once the dialog closes.
        /// </summary>
        public CPInfoViewPavement InfoView { get; set; }

        public DlgInfoViewPavement(CPInfoViewPavement info)
        {
            // Creates the controls that Load and btOk_Click use, so it has to run before either of
            // them.
            InitializeComponent();
            InfoView = info;
        }

        private void DlgInfoViewPavement_Load(object sender, EventArgs e)
        {
            // Each item shows the enum name as its text and carries the enum value itself, which
            // is what the SelectedValue assignments and casts below rely on.
            comboPlatform.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.PlatformCamber.None.ToString(), TortaTix.Roads.Sections.Template.PlatformCamber.None));
            comboPlatform.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.PlatformCamber.Straight.ToString(), TortaTix.Roads.Sections.Template.PlatformCamber.Straight));
            // This selection is set only after the items exist, because a value is selected by
            // matching it against the items already in the list.
            comboPlatform.SelectedValue = InfoView.PlatformCamber;

            comboShoulder.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.ShoulderSlope.Normal.ToString(), TortaTix.Roads.Sections.Template.ShoulderSlope.Normal));
            comboShoulder.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.ShoulderSlope.Coplanar.ToString(), TortaTix.Roads.Sections.Template.ShoulderSlope.Coplanar));
            comboShoulder.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.ShoulderSlope.Free.ToString(), TortaTix.Roads.Sections.Template.ShoulderSlope.Free));
            comboShoulder.SelectedValue = InfoView.ShoulderSlope;

            comboCurveSense.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.CurveHSense.Aligned.ToString(), TortaTix.CurveHSense.Aligned));
            comboCurveSense.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.CurveHSense.Left.ToString(), TortaTix.CurveHSense.Left));
            comboCurveSense.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.CurveHSense.Right.ToString(), TortaTix.CurveHSense.Right));
            comboCurveSense.SelectedValue = InfoView.CurveSense;

            comboReference.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.PlatformTurn.NoTurn.ToString(), TortaTix.Roads.Sections.Template.PlatformTurn.NoTurn));
            comboReference.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.PlatformTurn.Axis.ToString(), TortaTix.Roads.Sections.Template.PlatformTurn.Axis));
            comboReference.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.PlatformTurn.Internal.ToString(), TortaTix.Roads.Sections.Template.PlatformTurn.Internal));
            comboReference.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.PlatformTurn.External.ToString(), TortaTix.Roads.Sections.Template.PlatformTurn.External));
            comboReference.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(TortaTix.Roads.Sections.Template.PlatformTurn.External.ToString(), TortaTix.Roads.Sections.Template.PlatformTurn.External));
            // The selection is matched against the item values, so the value stored in
            // PlatformTurn decides which entry is shown.
            comboReference.SelectedValue = InfoView.PlatformTurn;

            // A null value leaves the box empty, since the boxes are set to allow null.
            editEPoint.Value = InfoView.EPoint;

            editLeftSuper.Value = InfoView.LeftSuperElevation;

            editRightSuper.Value = InfoView.RightSuperElevation;

            editLeftWidening.Value = InfoView.LeftWidening;

            editRightWidening.Value = InfoView.RightWidening;

            editNaturalSlope.Value = InfoView.NaturalSlope;

            checkUseLeft.Checked = InfoView.UseLeftShoulder;
            checkUseRight.Checked = InfoView.UseRightShoulder;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // SelectedValue is unboxed straight to the enum, so every combo must have a selected
            // item when OK is clicked.
            InfoView.PlatformCamber = (TortaTix.Roads.Sections.Template.PlatformCamber)comboPlatform.SelectedValue;
            InfoView.ShoulderSlope = (TortaTix.Roads.Sections.Template.ShoulderSlope)comboShoulder.SelectedValue;
            InfoView.CurveSense = (TortaTix.CurveHSense)comboCurveSense.SelectedValue;
            InfoView.PlatformTurn = (TortaTix.Roads.Sections.Template.PlatformTurn)comboReference.SelectedValue;

            if (editEPoint.Value != null) InfoView.EPoint = Convert.ToDouble(editEPoint.Value); else InfoView.EPoint = null;
            if (editLeftSuper.Value != null) InfoView.LeftSuperElevation = Convert.ToDouble(editLeftSuper.Value); else InfoView.LeftSuperElevation = null;
            if (editRightSuper.Value != null) InfoView.RightSuperElevation = Convert.ToDouble(editRightSuper.Value); else InfoView.RightSuperElevation = null;
            if (editLeftWidening.Value != null) InfoView.LeftWidening = Convert.ToDouble(editLeftWidening.Value); else InfoView.LeftWidening = null;
            if (editRightWidening.Value != null) InfoView.RightWidening = Convert.ToDouble(editRightWidening.Value); else InfoView.RightWidening = null;
            if (editNaturalSlope.Value != null) InfoView.NaturalSlope = Convert.ToDouble(editNaturalSlope.Value); else InfoView.NaturalSlope = null;

            // The check boxes are plain booleans, so these two values are always overwritten,
            // unlike the nullable numbers above.
            InfoView.UseLeftShoulder = checkUseLeft.Checked;
            InfoView.UseRightShoulder = checkUseRight.Checked;
        }
    }
}
