/*
 * Lets the user pick which profiles to draw, a range of stakes, how sections are grouped on sheets
 * and the sheet offsets, all kept in the section settings of the graphic document that owns the
 * sections' alignment. The Load handler copies those settings and the profile infos' Visible flags
 * into the controls. The OK handler checks the input, stores the chosen start and end progressives
 * in public properties and writes every control back into the same settings object and profile
 * infos. The check box and radio handlers only keep the dependent combo or edit box enabled in
 * step with their owner.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgMountSectionDrawing : DlgParent
    {
        /// <summary>
        /// Source for the stake list and the profile infos. The document settings are also reached
        /// through its alignment's parent, which is cast to CPGraphDoc.
        /// </summary>
        private TortaTix.Roads.Sections.CPSections sections;

        /// <summary>
        /// Progressive of the stake picked in comboStartInterval. It stays null until OK passes
        /// validation, so callers should read it only after an OK result.
        /// </summary>
        public double? StartProgressive { get; set; }
        public double? EndProgressive { get; set; }

        /// <summary>
        /// The sections are only stored here. They are first used by the Load handler, so they are
        /// set before any control event can reach them.
        /// </summary>
        public DlgMountSectionDrawing(TortaTix.Roads.Sections.CPSections sections)
        {
            this.sections = sections;
            InitializeComponent();
        }

        private void DlgMountSectionDrawing_Load(object sender, EventArgs e)
        {
            // Initialize dialog
            CPGraphic.Document.Settings.CPSettings settings = ((CPGraphic.Document.CPGraphDoc)sections.Stakeout.HAlignment.Parent).Settings;
            // The same cast chain is repeated in buttonOK_Click, so load and save work on one
            // CPSectionSettings instance.
            CPGraphic.Document.Settings.CPRoadSettings preferences = settings.RoadSettings;
            CPGraphic.Document.Settings.CPSectionSettings sectionSettings = preferences.SectionSettings;

            checkViewTerrain.Checked = sectionSettings.DrawTerrainProfile;
            checkViewProject.Checked = sectionSettings.DrawProjectProfile;
            checkViewGeolevel.Checked = sectionSettings.DrawGeologicalProfile;
            checkViewMeasurement.Checked = sectionSettings.DrawMeasurementProfile;

            // Fill combo
            this.FillMeasumentCombo();
            // The fills run after the Checked assignments above. Those assignments fire the
            // CheckedChanged handlers, which enable the combos. A fill with no profiles then
            // disables both the check box and the combo, and that disabling is what remains.
            this.FillGeolevelCombo();

            // Grouping sections
            if (sectionSettings.GroupingSections == CPGraphic.Document.Settings.SectionGroupingType.AllTogether)
            {
                radioAllTogether.Checked = true;

                // The edit box is enabled or disabled explicitly in each branch. Checking
                // radioAllTogether or radioOneSectionPerLevel does not fire radioSectionPerSheet's
                // handler unless that radio was checked before.
                editSectionPerSheet.Enabled = false;
            }
            else if (sectionSettings.GroupingSections == CPGraphic.Document.Settings.SectionGroupingType.OnePerLayer)
            {
                radioOneSectionPerLevel.Checked = true;

                editSectionPerSheet.Enabled = false;
            }
            else
            {
                radioSectionPerSheet.Checked = true;

                editSectionPerSheet.Enabled = true;
            }

            // Initialize comboboxes
            TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes = sections.VAlignment.Stakeout.GetStakes();
            // Both combos get the same text and the CPStake object for every stake, in the same
            // order. buttonOK_Click relies on this when it compares the two SelectedIndex values.
            foreach (TortaTix.Roads.HorizontalAlignment.CPStake stake in stakes)
            {
                string strStake = SysaNix.CPStakeFormatter.ToString(stake.Progressive.Value, preferences.StakingNotation, sections.VAlignment.Stakeout.StakeoutInterval);
                comboStartInterval.Items.Add(strStake, stake);
                comboEndInterval.Items.Add(strStake, stake);
            }
            // The default range runs from the first stake to the last stake.
            comboStartInterval.SelectedIndex = 0;
            comboEndInterval.SelectedIndex = stakes.Count - 1;

            // Mounting section
            editXDisplacement.DecimalDigits = 2;
            editXDisplacement.RealValue = sectionSettings.SheetHDisplacement;
            editYDisplacement.DecimalDigits = 2;
            editYDisplacement.RealValue = sectionSettings.SheetVDisplacement;
            editGap.DecimalDigits = 2;
            editGap.RealValue = sectionSettings.SectionSeparator;
            editSectionPerSheet.Value = sectionSettings.SectionsPerSheet;
        }

        /// <summary>
        /// Builds one TagCombo per measurement profile and binds the list. RetrieveStructure
        /// creates the Guid and Name columns, then Guid is hidden and Name is captioned and
        /// widened. When there are no measurement profiles, the check box and combo are disabled
        /// and the combo is left unbound.
        /// </summary>
        private void FillMeasumentCombo()
        {
            // Retrieve measurements
            List<TortaTix.Roads.Sections.CPSectionProfileInfo> profiles = sections.InfoCollection.GetProfiles(TortaTix.Roads.Sections.ProfileType.Measurement);
            if (profiles.Count == 0)
            {
                checkViewMeasurement.Enabled = false;
                comboMeasument.Enabled = false;
                return;
            }

            // Register combo items
            BindingList<TagCombo> items = new BindingList<TagCombo>();
            // Holds the TagCombo items of profiles whose Visible flag is set. They are assigned as
            // CheckedItems only after binding, so the combo can match them against its bound rows.
            List<object> values = new List<object>();
            TagCombo item;
            foreach (TortaTix.Roads.Sections.CPSectionProfileInfo profile in profiles)
            {
                // Register combo item
                item = new TagCombo(profile);
                items.Add(item);

                // Register checked item
                if (profile.Visible)
                    values.Add(item);
            }

            // Initialize combo box
            comboMeasument.DropDownValueMember = "Guid";
            comboMeasument.DropDownDisplayMember = "Name";
            comboMeasument.SetDataBinding(items, null);
            comboMeasument.RetrieveStructure();
            comboMeasument.DropDownList.RootTable.Columns["Guid"].Visible = false;
            comboMeasument.DropDownList.RootTable.Columns["Name"].Caption = DlgMountSectionsDrawingStrings.NumberDate;
            comboMeasument.DropDownList.RootTable.Columns["Name"].Width = 200;

            // Check values of combobox
            comboMeasument.CheckedItems = values.ToArray();
        }

        /// <summary>
        /// Same steps as FillMeasumentCombo, but for geological-level profiles and with a different
        /// caption for the Name column.
        /// </summary>
        private void FillGeolevelCombo()
        {
            // Retrieve geological levels
            List<TortaTix.Roads.Sections.CPSectionProfileInfo> profiles = sections.InfoCollection.GetProfiles(TortaTix.Roads.Sections.ProfileType.GeologicalLevel);
            if (profiles.Count == 0)
            {
                checkViewGeolevel.Enabled = false;
                comboGeolevel.Enabled = false;
                return;
            }

            // Register combo items
            BindingList<TagCombo> items = new BindingList<TagCombo>();
            List<object> values = new List<object>();
            TagCombo item;
            foreach (TortaTix.Roads.Sections.CPSectionProfileInfo profile in profiles)
            {
                // Register combo item
                item = new TagCombo(profile);
                items.Add(item);

                // Register checked item
                if (profile.Visible)
                    values.Add(item);
            }

            // Initialize combo box
            comboGeolevel.DropDownValueMember = "Guid";
            comboGeolevel.DropDownDisplayMember = "Name";
            comboGeolevel.SetDataBinding(items, null);
            comboGeolevel.RetrieveStructure();
            comboGeolevel.DropDownList.RootTable.Columns["Guid"].Visible = false;
            comboGeolevel.DropDownList.RootTable.Columns["Name"].Caption = DlgMountSectionsDrawingStrings.Category;
            comboGeolevel.DropDownList.RootTable.Columns["Name"].Width = 200;

            // Check values of combobox
            comboGeolevel.CheckedItems = values.ToArray();
        }

        private void checkViewGeolevel_CheckedChanged(object sender, EventArgs e)
        {
            comboGeolevel.Enabled = checkViewGeolevel.Checked;
        }

        private void checkViewMeasurement_CheckedChanged(object sender, EventArgs e)
        {
            comboMeasument.Enabled = checkViewMeasurement.Checked;
        }

        /// <summary>
        /// Checking either of the other radios unchecks this one and fires this handler. This
        /// single handler therefore disables the edit box for all three choices.
        /// </summary>
        private void radioSectionPerSheet_CheckedChanged(object sender, EventArgs e)
        {
            editSectionPerSheet.Enabled = radioSectionPerSheet.Checked;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Equal indices are accepted, so a range of one stake is valid. A start after the end
            // shows a message and keeps the dialog open without writing anything.
            if (comboStartInterval.SelectedIndex > comboEndInterval.SelectedIndex)
            {
                MessageBox.Show(DlgMountSectionsDrawingStrings.EndSectionMustBeGreater);
                return;
            }

            // Validate number of sheets
            uint totalSheets;
            // The count is checked only in sheet-division mode. For example, a value of 0 shows
            // EnterNumberOfSheets and returns before any setting changes.
            if (radioSectionPerSheet.Checked)
            {
                totalSheets = Convert.ToUInt32(editSectionPerSheet.Value);
                if (totalSheets == 0)
                {
                    MessageBox.Show(DlgMountSectionsDrawingStrings.EnterNumberOfSheets);
                    return;
                }
            }

            // Retrieve positioning
            this.StartProgressive = ((TortaTix.Roads.HorizontalAlignment.CPStake)comboStartInterval.SelectedValue).Progressive;
            this.EndProgressive = ((TortaTix.Roads.HorizontalAlignment.CPStake)comboEndInterval.SelectedValue).Progressive;
            // Retrieve settings
            CPGraphic.Document.Settings.CPSettings settings = ((CPGraphic.Document.CPGraphDoc)sections.Stakeout.HAlignment.Parent).Settings;
            CPGraphic.Document.Settings.CPRoadSettings preferences = settings.RoadSettings;
            CPGraphic.Document.Settings.CPSectionSettings sectionSettings = preferences.SectionSettings;

            // Profile settings
            sectionSettings.DrawTerrainProfile = checkViewTerrain.Checked;
            sectionSettings.DrawProjectProfile = checkViewProject.Checked;
            sectionSettings.DrawMeasurementProfile = checkViewMeasurement.Checked;
            sectionSettings.DrawGeologicalProfile = checkViewGeolevel.Checked;

            // Initialize profiles
            List<TortaTix.Roads.Sections.CPSectionProfileInfo> profiles = sections.InfoCollection.GetProfiles(TortaTix.Roads.Sections.ProfileType.Measurement);
            foreach (TortaTix.Roads.Sections.CPSectionProfileInfo profile in profiles)
            {
                profile.Visible = false;
            }
            if (comboMeasument.CheckedValues != null)
            {
                Guid guidProfile;
                foreach (object value in comboMeasument.CheckedValues)
                {
                    if (value is Guid)
                    {
                        guidProfile = (Guid)value;
                        sections.InfoCollection.GetProfileInfo(guidProfile).Visible = true;
                    }
                }
            }

            // The same reset-then-mark pass is applied to the geological-level profiles.
            profiles = sections.InfoCollection.GetProfiles(TortaTix.Roads.Sections.ProfileType.GeologicalLevel);
            foreach (TortaTix.Roads.Sections.CPSectionProfileInfo profile in profiles)
            {
                profile.Visible = false;
            }

            if (comboGeolevel.CheckedValues != null)
            {
                Guid guidProfile;
                foreach (object value in comboGeolevel.CheckedValues)
                {
                    if (value is Guid)
                    {
                        guidProfile = (Guid)value;
                        sections.InfoCollection.GetProfileInfo(guidProfile).Visible = true;
                    }
                }
            }

            // Grouping
            if (radioAllTogether.Checked)
                sectionSettings.GroupingSections = CPGraphic.Document.Settings.SectionGroupingType.AllTogether;
            else if (radioOneSectionPerLevel.Checked)
                sectionSettings.GroupingSections = CPGraphic.Document.Settings.SectionGroupingType.OnePerLayer;
            else
            {
                // SectionsPerSheet is written only in this mode, so the other two groupings keep
                // the previously stored count.
                sectionSettings.GroupingSections = CPGraphic.Document.Settings.SectionGroupingType.SheetDivision;
                sectionSettings.SectionsPerSheet = Convert.ToInt32(editSectionPerSheet.Value);
            }

            // Mounting section
            sectionSettings.SheetHDisplacement = editXDisplacement.RealValue;
            sectionSettings.SheetVDisplacement = editYDisplacement.RealValue;
            sectionSettings.SectionSeparator = editGap.RealValue;

            // OK is set only after all writes succeed. The early returns above leave DialogResult
            // unchanged.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens the road options dialog modally, passing the settings of the alignment's document
        /// and of AppCfg's current project document. Its result is ignored, and this dialog's
        /// controls are not refreshed afterwards.
        /// </summary>
        private void buttonMore_Click(object sender, EventArgs e)
        {
            CPGraphic.Document.Settings.CPSettings preferences = ((CPGraphic.Document.CPGraphDoc)sections.VAlignment.Stakeout.HAlignment.Parent).Settings;
            CPGraphic.Document.Settings.CPSettings settings = AppCfg.Instance.CurrentProjectDoc.Settings;

            Bentley.topoGRAPH.Dialogs.Roads.DlgRoadOptions DlgRoadOpts = new Roads.DlgRoadOptions(preferences, settings,
                                                                                                  null, false,
                                                                                                  false, false, true);

            DlgRoadOpts.ShowDialog();
        }

    }
}
