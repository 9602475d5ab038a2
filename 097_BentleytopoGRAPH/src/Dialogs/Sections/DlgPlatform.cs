/*
 * Edits road-template platforms in a dialog, either every platform of a CPTemplateLib or one
 * CPPlatform passed in alone. The platform shown in comboName is held in currentPlatform:
 * SetValues copies its fields into the controls, and GetValues copies the controls back, with
 * CheckValues run first on the command and closing paths that save. Switching platforms goes
 * through comboName_SelectedIndexChanged, which saves the outgoing platform, switches, reloads the
 * controls and refreshes the toolbar, so most toolbar commands only change the combo's selection.
 * Empty numeric fields are stored as double.PositiveInfinity or -1. The flags loading and
 * settingValues stop events raised during filling from writing back or resetting fields.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Roads.Sections.Template;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using CPGraphic.GraphObject.Sections;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.CommandBars;

#endregion

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgPlatform : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        /// <summary>
        /// Source of the platform list in library mode. It stays null when the dialog is built for
        /// a single platform, which makes Platforms return null.
        /// </summary>
        private CPTemplateLib templateLib;
        /// <summary>
        /// Platform whose values the controls show. It is reassigned on every comboName selection
        /// change and is null when nothing is selected.
        /// </summary>
        private CPPlatform currentPlatform;
        /// <summary>
        /// Pavements offered in comboPavement. In library mode they come from the library;
        /// otherwise the caller supplies them.
        /// </summary>
        private List<CPPavement> pavements;
        private Color objectColor;
        /// <summary>
        /// True while SetValues runs, so the shoulder CheckedChanged handlers only toggle enabling
        /// and do not clear or refill the fields SetValues is filling.
        /// </summary>
        private bool settingValues;
        /// <summary>
        /// True during DlgPlatform_Load, so the first selection change does not call GetValues and
        /// overwrite the selected platform with still-empty controls.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Marks a platform created by commandNew that GetValues has not yet stored. If the dialog
        /// is then cancelled and the user answers No, the platform is removed from the library
        /// again.
        /// </summary>
        private bool isNewPlatform;
		private UICommand commandEdit1;
		private UICommand commandEdit;
		private Label label16;
		private UIButton buttonCancel;

        /// <summary>
        /// Returns null when no library was given, so code that may run in single-platform mode
        /// must test for null first; EnableCommandButtons does.
        /// </summary>
        private List<CPPlatform> Platforms
        {
            get
            {
                if (templateLib == null)
                {
                    return null;
                }
                return templateLib.Platforms;
            }
        }

        public DlgPlatform(CPTemplateLib templateLibrary, Color color)
        {
            // The wait cursor set here is put back to the arrow at the end of DlgPlatform_Load.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            templateLib = templateLibrary;
            this.objectColor = color;
            this.pavements = templateLibrary.Pavements;
        }

        /// <summary>
        /// Single-platform mode: templateLib stays null, so Platforms is null and
        /// EnableCommandButtons turns every toolbar command off, leaving only this platform's
        /// values to edit.
        /// </summary>
        public DlgPlatform(CPPlatform plat, List<CPPavement> pavements, bool allowEdit, Color color)
        {
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            currentPlatform = plat;
            this.objectColor = color;
            this.pavements = pavements;
        }

        private void DlgPlatform_Load(object sender, EventArgs e)
        {
            // While this flag is set, the selection made below reaches
            // comboName_SelectedIndexChanged, but GetValues returns at once.
            loading = true;
            #region List Platform

            // Library mode lists every platform of the library; single-platform mode lists only
            // the platform passed in.
            if (currentPlatform == null)
            {
                foreach ( CPPlatform p in this.Platforms )
                {
                    UIComboBoxItem item = new UIComboBoxItem(p.Name, p);
                    this.comboName.Items.Add(item);
                }
            }
            else
            {
                UIComboBoxItem item = new UIComboBoxItem(currentPlatform.Name, currentPlatform);
                this.comboName.Items.Add(item);
            }
            #endregion
            #region List Pavement
            foreach ( CPPavement p in pavements )
            {
                UIComboBoxItem item = new UIComboBoxItem(p.Name, p);
                this.comboPavement.Items.Add(item);
            }
            #endregion

            #region List Grade options
            // Each grade item carries its PlatformTurn as its value, so SetValues, GetValues and
            // HasChanges work through SelectedValue rather than indexes.
            this.comboGrade.Items.Add(DlgPlatformStrings.Axis, PlatformTurn.Axis);
            this.comboGrade.Items.Add(DlgPlatformStrings.Left, PlatformTurn.Left);
            this.comboGrade.Items.Add(DlgPlatformStrings.Right, PlatformTurn.Right);
            this.comboGrade.Items.Add(DlgPlatformStrings.External, PlatformTurn.External);
            this.comboGrade.Items.Add(DlgPlatformStrings.Internal, PlatformTurn.Internal);
            #endregion

            #region Left Shoulder Use
            // The shoulder combos carry ShoulderSlope values the same way; the left and right
            // lists use separate resource strings for their texts.
            this.comboLeftShoulderUse.Items.Add(DlgPlatformStrings.String4, ShoulderSlope.Normal);
            this.comboLeftShoulderUse.Items.Add(DlgPlatformStrings.String5, ShoulderSlope.Same);
            this.comboLeftShoulderUse.Items.Add(DlgPlatformStrings.String6, ShoulderSlope.Inverse);
            #endregion

            #region RightShoulder Use
            this.comboRightShoulderUse.Items.Add(DlgPlatformStrings.String7, ShoulderSlope.Normal);
            this.comboRightShoulderUse.Items.Add(DlgPlatformStrings.String8, ShoulderSlope.Same);
            this.comboRightShoulderUse.Items.Add(DlgPlatformStrings.String9, ShoulderSlope.Inverse);
            #endregion

            // Because && binds tighter than ||, Platforms.Count is read only when currentPlatform
            // is null, which happens only in library mode where Platforms is not null. Selecting
            // index 0, the first name in the sorted combo, runs comboName_SelectedIndexChanged,
            // which loads that platform into the controls; an empty library disables the controls
            // instead.
            if (currentPlatform == null && Platforms.Count > 0 || currentPlatform != null)
            {
                this.comboName.SelectedIndex = 0;
            }
            else
            {
                DisableControls();
            }
            Cursor.Current = Cursors.Arrow;
            loading = false;
        }

        private void DlgPlatform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Nothing is validated or saved when no platform is selected, for example after the
            // last one has been deleted.
            if (currentPlatform != null)
            {
                // A close other than through Apply asks the user only when something could be
                // lost: a new platform not yet stored, or controls that differ from the stored
                // values.
                if (this.DialogResult != DialogResult.OK)
                {
                    if (isNewPlatform || HasChanges())
                    {
                        DialogResult questionResult = CPUserMessage.ShowQuestionCancel(DlgPlatformStrings.CancelOption);
                        // Cancel keeps the dialog open. Yes validates and stores like Apply,
                        // keeping the dialog open if a value is rejected. No drops the edits and
                        // also removes a platform that commandNew added and GetValues has not yet
                        // stored.
                        if (questionResult == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                        else if (questionResult == DialogResult.Yes)
                        {
                            if (!CheckValues())
                            {
                                e.Cancel = true;
                                return;
                            }
                            GetValues();
                        }
                        else
                        {
                            if (isNewPlatform)
                            {
                                this.templateLib.Platforms.Remove(currentPlatform);
                            }
                        }
                    }
                }
                else
                {
                    // Apply closes the dialog only when CheckValues accepts every field; the
                    // values are then written into currentPlatform.
                    if (!CheckValues())
                    {
                        e.Cancel = true;
                        return;
                    }
                    GetValues();
                }
            }
        }

        #region Control Events
        private void commandNew_Click(object sender, CommandEventArgs e)
        {
            // The displayed platform is validated and stored before a new one replaces it. An
            // invalid value aborts the command, with the error already shown by CheckValues.
            if (currentPlatform != null)
            {
                if (!CheckValues())
                {
                    return;
                }
                GetValues();
            }
            // NextName supplies the suggested name, and GetExistingNames supplies the names
            // already taken.
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Platform, DlgTemplateName.Operation.New, NextName(), "", GetExistingNames());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                currentPlatform = new CPPlatform();
                ClearValues();
                currentPlatform.Name = dlg.TemplateName;
                currentPlatform.Description = dlg.Description;
                Platforms.Add(currentPlatform);
                // The combo is rebuilt from Platforms so the new entry takes its place in the
                // sorted list. Selecting it by value then loads it through
                // comboName_SelectedIndexChanged.
                comboName.Items.Clear();
                foreach (CPPlatform p in Platforms)
                {
                    comboName.Items.Add(p.Name, p);
                }                
                comboName.SelectedValue = currentPlatform;
                // This is set last because GetValues, which runs on selection changes, resets the
                // flag whenever it stores values.
                isNewPlatform = true;
            }
        }

        private void commandDelete_Click(object sender, CommandEventArgs e)
        {
            // A platform used by any template object cannot be deleted. The search compares each
            // platform object in every template with currentPlatform and stops at the first match
            // with a warning.
            foreach (CPTemplate template in templateLib.Templates)
            {
                foreach (CPTemplateObject cpo in template.Objects)
                {
                    if (cpo.TemplateObjectType == TemplateObject.Platform
                        && cpo == currentPlatform)
                    {
                        CPUserMessage.ShowWarning(DlgPlatformStrings.String10);
                        return;
                    }
                }
            }
            // After confirmation the list is rebuilt and the first sorted entry is selected. When
            // none is left, the selection, currentPlatform and the controls are cleared, and
            // DisableControls leaves New as the only command it does not switch off.
            if (CPUserMessage.ShowQuestion(DlgPlatformStrings.String11) == DialogResult.Yes)
            {
                Platforms.Remove(currentPlatform);
                comboName.Items.Clear();
                foreach (CPPlatform p in Platforms)
                {
                    comboName.Items.Add(p.Name, p);
                }
                if (Platforms.Count > 0)
                {
                    comboName.SelectedIndex = 0;
                }
                else
                {
                    comboName.SelectedIndex = -1;
                    comboName.Text = "";                    
                    currentPlatform = null;
                    ClearValues();
                    DisableControls();
                }
                // A deleted platform no longer needs removal on a cancelled close.
                isNewPlatform = false;
            }
        }

        private void commandCopy_Click(object sender, CommandEventArgs e)
        {
            // The current platform is validated and stored first, so the copy starts from the
            // values on screen.
            if (!CheckValues())
            {
                return;
            }
            GetValues();
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Platform, DlgTemplateName.Operation.Copy, NextName(), "", GetExistingNames());
            if (dlg.ShowDialog() == DialogResult.OK)
            {                
                // The copy constructor builds the duplicate from the stored platform. The
                // duplicate is then renamed, added, made current and selected.
                currentPlatform = new CPPlatform(currentPlatform);
                currentPlatform.Name = dlg.TemplateName;
                currentPlatform.Description = dlg.Description;
                Platforms.Add(currentPlatform);
                comboName.Items.Clear();
                foreach (CPPlatform p in Platforms)
                {
                    comboName.Items.Add(p.Name, p);
                }
                comboName.SelectedValue = currentPlatform;
            }
        }

        private void commandEdit_Click(object sender, CommandEventArgs e)
        {
            if (!CheckValues())
            {
                return;
            }
            GetValues();
            // Edit mode fills the name dialog with the current name and description.
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Platform, DlgTemplateName.Operation.Edit, currentPlatform.Name, currentPlatform.Description, GetExistingNames());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                currentPlatform.Name = dlg.TemplateName;
                currentPlatform.Description = dlg.Description;
                // Clearing the selection raises SelectedIndexChanged, which sets currentPlatform
                // to null. The reference is kept here so the renamed platform
                // can be selected again.
                CPPlatform temp = currentPlatform;
                comboName.SelectedValue = null;
                comboName.Items.Clear();
                foreach (CPPlatform p in templateLib.Platforms)
                {
                    comboName.Items.Add(p.Name, p);
                }
                comboName.SelectedValue = temp;
            }
        }

        private void commandFirst_Click(object sender, CommandEventArgs e)
        {
            // Navigation commands validate the displayed values before moving; the values are
            // stored in comboName_SelectedIndexChanged when the index changes. Indexes refer to
            // the sorted combo, not to the order of Platforms.
            if (Platforms.Count > 0 && CheckValues())
            {
                comboName.SelectedIndex = 0;
            }
        }

        private void commandPrevious_Click(object sender, CommandEventArgs e)
        {
            // EnableCommandButtons disables this command below index 1, so it is only available
            // when there is an entry before the current one.
            if (comboName.SelectedIndex >= 0 && CheckValues())
            {
                comboName.SelectedIndex = comboName.SelectedIndex - 1;
            }
        }

        private void commandNext_Click(object sender, CommandEventArgs e)
        {
            // Example with 3 platforms: from index 1 this selects index 2; at index 2 the test 2 <
            // 2 fails and nothing happens.
            if (comboName.SelectedIndex < (Platforms.Count - 1) && CheckValues())
            {
                comboName.SelectedIndex = comboName.SelectedIndex + 1;
            }
        }

        private void commandLast_Click(object sender, CommandEventArgs e)
        {
            // The combo holds one entry per platform, so Platforms.Count - 1 is its last index.
            if (Platforms.Count > 0 && CheckValues())
            {
                comboName.SelectedIndex = Platforms.Count - 1;
            }
        }

        /// <summary>
        /// Recomputes which toolbar commands are usable from the combo selection. It runs after
        /// each selection change and at the end of DisableControls and EnableControls.
        /// </summary>
        private void EnableCommandButtons()
        {
            // With no library, as in single-platform mode, every command is turned off, creation
            // included.
            if (Platforms == null)
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandNew.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                return;
            }
            // Example with 3 platforms: index 0 disables First and Previous and enables Next and
            // Last; index 2 does the opposite; index 1 enables all four. With no platforms, index
            // -1 disables all four.
            if (comboName.SelectedIndex < 1)
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            if (comboName.SelectedIndex >= Platforms.Count - 1)
            {
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            // Delete, Copy and Edit need a selected platform; New is not changed by this branch.
            if (comboName.SelectedIndex != -1)
            {
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
        }

        /// <summary>
        /// Collects the names of all platforms in the library, the current one included, and hands
        /// them to DlgTemplateName for New, Copy and Edit.
        /// </summary>
        private List<string> GetExistingNames()
        {
            List<string> names = new List<string>();
            foreach (CPPlatform p in templateLib.Platforms)
            {
                names.Add(p.Name);
            }
            return names;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows currentPlatform in the controls and does nothing when no platform is selected.
        /// settingValues stays true throughout, so the shoulder checkboxes' handlers do not clear
        /// or refill what is being set here.
        /// </summary>
        private void SetValues()
        {
            if (currentPlatform == null)
            {
                return;
            }
            settingValues = true;
            SetEditValue(editCutWidth, currentPlatform.WidthCut);
            SetEditValue(editFillWidth, currentPlatform.WidthFill);
            SetEditValue(editSlope, currentPlatform.Slope);
            SetEditValue(editLeftNumber, currentPlatform.LeftNumber);
            SetEditValue(editCenterNumber, currentPlatform.CenterNumber);
            SetEditValue(editRightNumber, currentPlatform.RightNumber);
            comboGrade.SelectedValue = currentPlatform.PlatformTurn;
            // Straight camber maps to radioSimpleDrop and every other camber to radioDoubleDrop;
            // GetValues maps back to Straight or Crowned.
            if (currentPlatform.PlatformCamber == PlatformCamber.Straight)
            {
                radioSimpleDrop.Checked = true;
            }
            else
            {
                radioDoubleDrop.Checked = true;
            }
            SetEditValue(editDistanceToBaseline, currentPlatform.DistanceToBaseLine);
            SetEditValue(editHeightToGrade, currentPlatform.HeightRelatedToGrade);
            // An unused shoulder shows empty fields and no slope, whatever values the platform
            // still holds for it.
            if (currentPlatform.LeftShoulder.UseIt)
            {
                checkLeftShoulder.Checked = true;
                SetEditValue(editLeftShoulderWidth, currentPlatform.LeftShoulder.Width);
                SetEditValue(editLeftShoulderNumber, currentPlatform.LeftShoulder.Number);
                comboLeftShoulderUse.SelectedValue = currentPlatform.LeftShoulder.Slope;
            }
            else
            {
                checkLeftShoulder.Checked = false;
                editLeftShoulderWidth.Value = null;
                editLeftShoulderNumber.Value = null;
                comboLeftShoulderUse.SelectedIndex = -1;
            }

            if (currentPlatform.RightShoulder.UseIt)
            {
                checkRightShoulder.Checked = true;
                SetEditValue(editRightShoulderWidth, currentPlatform.RightShoulder.Width);
                SetEditValue(editRightShoulderNumber, currentPlatform.RightShoulder.Number);
                comboRightShoulderUse.SelectedValue = currentPlatform.RightShoulder.Slope;
            }
            else
            {
                checkRightShoulder.Checked = false;
                editRightShoulderWidth.Value = null;
                editRightShoulderNumber.Value = null;
                comboRightShoulderUse.SelectedIndex = -1;
            }
            // Ticking checkPavement runs its handler, which already selects the stored pavement;
            // the explicit selection follows.
            if (currentPlatform.Pavement != null)
            {
                checkPavement.Checked = true;
                comboPavement.SelectedValue = currentPlatform.Pavement;
            }
            else
            {
                checkPavement.Checked = false;
                comboPavement.SelectedIndex = -1;
            }
            settingValues = false;
        }

        /// <summary>
        /// double.PositiveInfinity is the stored marker for an empty value and is shown as an empty
        /// box; GetEditValue does the reverse.
        /// </summary>
        private void SetEditValue(NumericEditBox edit, double value)
        {
            if (value == double.PositiveInfinity)
            {
                edit.Value = null;
                return;
            }
            edit.Value = value;
        }

        /// <summary>
        /// -1 is the stored marker for an empty integer and is shown as an empty box; GetEditNumber
        /// does the reverse.
        /// </summary>
        private void SetEditValue(NumericEditBox edit, int value)
        {
            if (value == -1)
            {
                edit.Value = null;
                return;
            }
            edit.Value = value;
        }

        /// <summary>
        /// Writes the controls back into currentPlatform. It is skipped while loading, with no
        /// platform, or with no combo selection, which also covers the selection being cleared
        /// during a rebuild. The shoulder slope casts expect a selected item, which CheckValues
        /// requires whenever a shoulder is ticked.
        /// </summary>
        private void GetValues()
        {
            if (loading || currentPlatform == null || comboName.SelectedIndex < 0)
            {
                return;
            }
            // Once its values are stored, a new platform counts as an ordinary one, so a later
            // cancelled close no longer removes it.
            isNewPlatform = false;
            currentPlatform.WidthCut = GetEditValue(editCutWidth);
            currentPlatform.WidthFill = GetEditValue(editFillWidth);
            currentPlatform.Slope = GetEditValue(editSlope);
            currentPlatform.CenterNumber = GetEditNumber(editCenterNumber);
            currentPlatform.RightNumber = GetEditNumber(editRightNumber);
            currentPlatform.LeftNumber = GetEditNumber(editLeftNumber);
            // An empty grade selection leaves the stored PlatformTurn as it was.
            if (comboGrade.SelectedValue != null)
            {
                currentPlatform.PlatformTurn = (PlatformTurn)comboGrade.SelectedValue;
            }
            if (radioSimpleDrop.Checked)
            {
                currentPlatform.PlatformCamber = PlatformCamber.Straight;
            }
            else
            {
                currentPlatform.PlatformCamber = PlatformCamber.Crowned;
            }
            currentPlatform.DistanceToBaseLine = GetEditValue(editDistanceToBaseline);
            currentPlatform.HeightRelatedToGrade = GetEditValue(editHeightToGrade);
            // An unused shoulder is stored with the markers PositiveInfinity for width, -1 for
            // number and Normal for slope; SetValues and the checkbox handlers read these back as
            // empty fields.
            if (checkLeftShoulder.Checked)
            {
                currentPlatform.LeftShoulder.UseIt = true;
                currentPlatform.LeftShoulder.Width = GetEditValue(editLeftShoulderWidth);
                currentPlatform.LeftShoulder.Slope = (ShoulderSlope)comboLeftShoulderUse.SelectedValue;
                currentPlatform.LeftShoulder.Number = GetEditNumber(editLeftShoulderNumber);
            }
            else
            {
                currentPlatform.LeftShoulder.UseIt = false;
                currentPlatform.LeftShoulder.Width = double.PositiveInfinity;
                currentPlatform.LeftShoulder.Slope = ShoulderSlope.Normal;
                currentPlatform.LeftShoulder.Number = -1;
            }
            if (checkRightShoulder.Checked)
            {
                currentPlatform.RightShoulder.UseIt = true;
                currentPlatform.RightShoulder.Width = GetEditValue(editRightShoulderWidth);
                currentPlatform.RightShoulder.Slope = (ShoulderSlope)comboRightShoulderUse.SelectedValue;
                currentPlatform.RightShoulder.Number = GetEditNumber(editRightShoulderNumber);
            }
            else
            {
                currentPlatform.RightShoulder.UseIt = false;
                currentPlatform.RightShoulder.Width = double.PositiveInfinity;
                currentPlatform.RightShoulder.Slope = ShoulderSlope.Normal;
                currentPlatform.RightShoulder.Number = -1;
            }
            // An unticked pavement stores null, which SetValues and HasChanges read as no
            // pavement.
            if (checkPavement.Checked)
            {
                currentPlatform.Pavement = (CPPavement)comboPavement.SelectedValue;
            }
            else
            {
                currentPlatform.Pavement = null;
            }
        }

        /// <summary>
        /// An empty box becomes double.PositiveInfinity; otherwise the value is converted to
        /// double, so for example 2.5 stays 2.5.
        /// </summary>
        private double GetEditValue(NumericEditBox edit)
        {
            if (edit.Value == null)
            {
                return double.PositiveInfinity;
            }
            return Convert.ToDouble(edit.Value);
        }

        /// <summary>
        /// An empty box becomes -1; otherwise the value is converted with Convert.ToInt32.
        /// </summary>
        private int GetEditNumber(NumericEditBox edit)
        {
            if (edit.Value == null)
            {
                return -1;
            }
            return Convert.ToInt32(edit.Value);
        }

        /// <summary>
        /// Compares the controls with currentPlatform using the same marker conversion as
        /// GetValues, so an empty box equals a stored PositiveInfinity or -1. It returns true at
        /// the first difference and is called from FormClosing only when a platform is selected.
        /// </summary>
        private bool HasChanges()
        {
            if (comboName.Text != currentPlatform.Name)
            {
                return true;
            }
            if (currentPlatform.WidthCut != GetEditValue(editCutWidth)
                || currentPlatform.WidthFill != GetEditValue(editFillWidth)
                || currentPlatform.Slope != GetEditValue(editSlope)
                || currentPlatform.DistanceToBaseLine != GetEditValue(editDistanceToBaseline)
                || currentPlatform.HeightRelatedToGrade != GetEditValue(editHeightToGrade))
            {
                return true;
            }
            // A mismatch of either radio with the stored camber counts as a change; an empty grade
            // selection does not.
            if (radioSimpleDrop.Checked && currentPlatform.PlatformCamber != PlatformCamber.Straight
                || radioDoubleDrop.Checked && currentPlatform.PlatformCamber != PlatformCamber.Crowned
                || comboGrade.SelectedValue != null && currentPlatform.PlatformTurn != (PlatformTurn)comboGrade.SelectedValue)
            {
                return true;
            }
            if (currentPlatform.CenterNumber != GetEditNumber(editCenterNumber) 
                || currentPlatform.RightNumber != GetEditNumber(editRightNumber) 
                || currentPlatform.LeftNumber != GetEditNumber(editLeftNumber))
            {
                return true;
            }
            if (checkLeftShoulder.Checked != currentPlatform.LeftShoulder.UseIt)
            {
                return true;
            }
            // Shoulder fields are compared only when the stored shoulder is in use, and a missing
            // slope selection then counts as a change.
            if (currentPlatform.LeftShoulder.UseIt)
            {
                if (currentPlatform.LeftShoulder.Width != GetEditValue(editLeftShoulderWidth)
                    || comboLeftShoulderUse.SelectedValue == null
                    || currentPlatform.LeftShoulder.Slope != (ShoulderSlope)comboLeftShoulderUse.SelectedValue
                    || currentPlatform.LeftShoulder.Number != GetEditNumber(editLeftShoulderNumber))
                {
                    return true;
                }
            }

            if (checkRightShoulder.Checked != currentPlatform.RightShoulder.UseIt)
            {
                return true;
            }
            if (currentPlatform.RightShoulder.UseIt)
            {
                if (currentPlatform.RightShoulder.Width != GetEditValue(editRightShoulderWidth)
                    || comboRightShoulderUse.SelectedValue == null
                    || currentPlatform.RightShoulder.Slope != (ShoulderSlope)comboRightShoulderUse.SelectedValue
                    || currentPlatform.RightShoulder.Number != GetEditNumber(editRightShoulderNumber))
                {
                    return true;
                }
            }
            // There is a change when the tick differs from whether a pavement is stored, or when
            // the selected item is not the same object as the stored pavement; != between an
            // object and a CPPavement compares references.
            if (!checkPavement.Checked && currentPlatform.Pavement != null
                || checkPavement.Checked && (currentPlatform.Pavement == null 
                || comboPavement.SelectedValue != currentPlatform.Pavement))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empties the controls for a fresh platform. Distance to baseline and height to grade are
        /// set to 0 instead of empty. Unticking a box that was ticked also runs its handler, which
        /// disables the dependent fields.
        /// </summary>
        private void ClearValues()
        {
            this.editCutWidth.Value = null;
            this.editFillWidth.Value = null;
            this.editSlope.Value = null;
            this.editLeftNumber.Value = null;
            this.editCenterNumber.Value = null;
            this.editRightNumber.Value = null;
            this.radioSimpleDrop.Checked = true;
            this.comboGrade.SelectedIndex = -1;
            this.editDistanceToBaseline.Value = 0.0;
            this.editHeightToGrade.Value = 0.0;
            this.checkLeftShoulder.Checked = false;
            this.editLeftShoulderWidth.Value = null;
            this.comboLeftShoulderUse.SelectedIndex = -1;
            this.editLeftShoulderNumber.Value = null;
            this.checkRightShoulder.Checked = false;
            this.editRightShoulderWidth.Value = null;
            this.comboRightShoulderUse.SelectedIndex = -1;
            this.editRightShoulderNumber.Value = null;
            this.checkPavement.Checked = false;
        }

        /// <summary>
        /// Validates in a fixed order, stops at the first failure and shows that rule's error
        /// message. Cut and fill widths must be present and above 0, the slope need only be
        /// present, and a grade must be chosen; distance, height and the left, center and right
        /// numbers are not checked.
        /// </summary>
        private bool CheckValues()
        {
            if (editCutWidth.Value == null)
            {
                CPUserMessage.ShowError(DlgPlatformStrings.String13);
                return false;
            }
            if (Convert.ToDouble(editCutWidth.Value) <= 0)
            {
                CPUserMessage.ShowError(DlgPlatformStrings.String14);
                return false;
            }
            if (editFillWidth.Value == null)
            {
                CPUserMessage.ShowError(DlgPlatformStrings.String15);
                return false;
            }
            if (Convert.ToDouble(editFillWidth.Value) <= 0)
            {
                CPUserMessage.ShowError(DlgPlatformStrings.String16);
                return false;
            }
            if (editSlope.Value == null)
            {
                CPUserMessage.ShowError(DlgPlatformStrings.String17);
                return false;
            }
            if (comboGrade.SelectedIndex == -1)
            {
                CPUserMessage.ShowError(DlgPlatformStrings.String25);
                return false;
            }
            // A ticked shoulder needs a width above 0 and a slope, while its number may stay
            // empty; an unticked shoulder is not checked.
            if (checkLeftShoulder.Checked)
            {
                if (editLeftShoulderWidth.Value == null)
                {
                    CPUserMessage.ShowError(DlgPlatformStrings.String18);
                    return false;
                }
                if (Convert.ToDouble(editLeftShoulderWidth.Value) <= 0)
                {
                    CPUserMessage.ShowError(DlgPlatformStrings.String19);
                    return false;
                }
                if (comboLeftShoulderUse.SelectedIndex == -1)
                {
                    CPUserMessage.ShowError(DlgPlatformStrings.String20);
                    return false;
                }
            }
            if (checkRightShoulder.Checked)
            {
                if (editRightShoulderWidth.Value == null)
                {
                    CPUserMessage.ShowError(DlgPlatformStrings.String21);
                    return false;
                }
                if (Convert.ToDouble(editRightShoulderWidth.Value) <= 0)
                {
                    CPUserMessage.ShowError(DlgPlatformStrings.String22);
                    return false;
                }
                if (comboRightShoulderUse.SelectedIndex == -1)
                {
                    CPUserMessage.ShowError(DlgPlatformStrings.String23);
                    return false;
                }
            }
            // A ticked pavement needs a selected item.
            if (checkPavement.Checked && comboPavement.SelectedIndex == -1)
            {
                CPUserMessage.ShowError(DlgPlatformStrings.String24);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Suggests the first free name made of the DlgPlatformStrings.String6 prefix, a space and
        /// a number counting up from 1, comparing names without regard to case. Example, with the
        /// prefix written as P and names "P 1" and "p 2" present: both are taken, so "P 3" is
        /// returned.
        /// </summary>
        private string NextName()
        {
            int seed = 1;
            string newName = DlgPlatformStrings.String6 + " 1";
            if (Platforms.Count > 0)
            {
                // The loop ends because each pass tries a higher number and the list is finite.
                while (true)
                {
                    bool exists = false;
                    foreach (CPPlatform p in Platforms)
                    {
                        if (p.Name.ToLower().CompareTo(newName.ToLower()) == 0)
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        return newName;
                    }
                    newName = DlgPlatformStrings.String6 + " " + (++seed).ToString();
                }
            }
            return newName;
        }
        #endregion

        #region Set Control Events

        /// <summary>
        /// Order matters: GetValues first stores the controls into the platform still held in
        /// currentPlatform, the one being left, before the new selection replaces it. The controls
        /// are then enabled and filled from the new platform, and the toolbar is refreshed. A null
        /// selection leaves SetValues with nothing to do.
        /// </summary>
        private void comboName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            GetValues();
            currentPlatform = comboName.SelectedValue as CPPlatform;
            EnableControls();
            SetValues();
            EnableCommandButtons();
        }

        /// <summary>
        /// Used when there is no platform to show, so the name combo is disabled as well.
        /// </summary>
        private void DisableControls()
        {
            this.comboName.Enabled = false;
            this.editCutWidth.Enabled = false;
            this.editFillWidth.Enabled = false;
            this.editSlope.Enabled = false;
            this.editDistanceToBaseline.Enabled = false;
            this.editHeightToGrade.Enabled = false;
            this.radioSimpleDrop.Enabled = false;
            this.radioDoubleDrop.Enabled = false;
            this.comboGrade.Enabled = false;
            this.editLeftNumber.Enabled = false;
            this.editCenterNumber.Enabled = false;
            this.editRightNumber.Enabled = false;
            this.checkLeftShoulder.Enabled = false;
            this.editLeftShoulderNumber.Enabled = false;
            this.editLeftShoulderWidth.Enabled = false;
            this.comboLeftShoulderUse.Enabled = false;
            this.checkRightShoulder.Enabled = false;
            this.editRightShoulderNumber.Enabled = false;
            this.editRightShoulderWidth.Enabled = false;
            this.comboRightShoulderUse.Enabled = false;
            this.checkPavement.Enabled = false;
            this.comboPavement.Enabled = false;
            EnableCommandButtons();
        }

        /// <summary>
        /// The dependent shoulder and pavement fields follow their checkboxes' current state.
        /// SetValues, which runs next on selection changes, may change those boxes, and their
        /// handlers then adjust the enabling.
        /// </summary>
        private void EnableControls()
        {
            this.comboName.Enabled = true;
            this.editCutWidth.Enabled = true;
            this.editFillWidth.Enabled = true;
            this.editSlope.Enabled = true;
            this.editDistanceToBaseline.Enabled = true;
            this.editHeightToGrade.Enabled = true;
            this.radioSimpleDrop.Enabled = true;
            this.radioDoubleDrop.Enabled = true;
            this.comboGrade.Enabled = true;
            this.editLeftNumber.Enabled = true;
            this.editCenterNumber.Enabled = true;
            this.editRightNumber.Enabled = true;
            this.checkLeftShoulder.Enabled = true;
            if (checkLeftShoulder.Checked)
            {
                this.editLeftShoulderWidth.Enabled = true;
                this.editLeftShoulderNumber.Enabled = true;
                this.comboLeftShoulderUse.Enabled = true;
            }
            else
            {
                this.editLeftShoulderWidth.Enabled = false;
                this.editLeftShoulderNumber.Enabled = false;
                this.comboLeftShoulderUse.Enabled = false;
            }
            this.checkRightShoulder.Enabled = true;
            if (checkRightShoulder.Checked)
            {
                this.editRightShoulderWidth.Enabled = true;
                this.editRightShoulderNumber.Enabled = true;
                this.comboRightShoulderUse.Enabled = true;
            }
            else
            {
                this.editRightShoulderWidth.Enabled = false;
                this.editRightShoulderNumber.Enabled = false;
                this.comboRightShoulderUse.Enabled = false;
            }
            this.checkPavement.Enabled = true;
            if (checkPavement.Checked)
            {
                this.comboPavement.Enabled = true;
            }
            else
            {
                this.comboPavement.Enabled = false;
            }
            EnableCommandButtons();
        }
        #endregion

        /// <summary>
        /// Blocks opening the list while the displayed values are invalid, so a selection change
        /// cannot store rejected values; CheckValues has already shown the error.
        /// </summary>
        private void comboName_DroppingDown(object sender, CancelEventArgs e)
        {
            if (currentPlatform != null)
            {
                if (!CheckValues())
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Enabling always follows the tick. When the user ticks the box, the fields are refilled
        /// from the stored shoulder, which for a shoulder stored as unused gives empty fields and
        /// Normal slope; unticking clears them. Both of these are skipped during SetValues.
        /// </summary>
        private void checkLeftShoulder_CheckedChanged(object sender, EventArgs e)
        {
            editLeftShoulderWidth.Enabled = checkLeftShoulder.Checked;
            editLeftShoulderNumber.Enabled = checkLeftShoulder.Checked;
            comboLeftShoulderUse.Enabled = checkLeftShoulder.Checked;
            if (!settingValues)
            {
                if (!checkLeftShoulder.Checked)
                {
                    editLeftShoulderWidth.Value = null;
                    editLeftShoulderNumber.Value = null;
                    comboLeftShoulderUse.SelectedIndex = -1;
                }
                else
                {
                    SetEditValue(editLeftShoulderWidth, currentPlatform.LeftShoulder.Width);
                    SetEditValue(editLeftShoulderNumber, currentPlatform.LeftShoulder.Number);
                    comboLeftShoulderUse.SelectedValue = currentPlatform.LeftShoulder.Slope;
                }
            }
        }

        private void checkRightShoulder_CheckedChanged(object sender, EventArgs e)
        {
            editRightShoulderWidth.Enabled = checkRightShoulder.Checked;
            editRightShoulderNumber.Enabled = checkRightShoulder.Checked;
            comboRightShoulderUse.Enabled = checkRightShoulder.Checked;
            if (!settingValues)
            {
                if (!checkRightShoulder.Checked)
                {
                    editRightShoulderWidth.Value = null;
                    editRightShoulderNumber.Value = null;
                    comboRightShoulderUse.SelectedIndex = -1;
                }
                else
                {
                    SetEditValue(editRightShoulderWidth, currentPlatform.RightShoulder.Width);
                    SetEditValue(editRightShoulderNumber, currentPlatform.RightShoulder.Number);
                    comboRightShoulderUse.SelectedValue = currentPlatform.RightShoulder.Slope;
                }
            }
        }

        /// <summary>
        /// This handler has no settingValues guard. When ticked during SetValues, it selects the
        /// stored pavement, the same value SetValues selects next. Unticking disables the combo and
        /// clears its selection.
        /// </summary>
        private void checkPavement_CheckedChanged(object sender, EventArgs e)
        {
            if (checkPavement.Checked)
            {
                this.comboPavement.Enabled = true;
                if (currentPlatform.Pavement != null)
                {
                    comboPavement.SelectedValue = currentPlatform.Pavement;
                }
                else
                {
                    comboPavement.SelectedIndex = -1;
                }
            }
            else
            {
                this.comboPavement.Enabled = false;
                comboPavement.SelectedIndex = -1;
            }
        }
    }
}
