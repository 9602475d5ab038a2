/*
 * A save dialog for a vertical alignment of a stakeout, built on a new-document dialog whose base
 * supplies the created object, the name checks and the author, description and date fields. The
 * user types or picks a name in a combo box. Each change looks up an alignment of that name in the
 * stakeout's collection and, when one is found, loads its author, description and date into the
 * form. On confirmation, ValidateControls asks before the viewed side's curves are overwritten.
 * OnOK then either moves the new curves into the existing alignment or adds the new alignment to
 * the collection. SavedVAlignment and Added report which of the two happened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SysaNix;
using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Roads {
    /// <summary>
    /// Guarda un diseño vertical
    /// </summary>
    public class DlgSaveVerticalStudy : DlgNewDocument {
        /// <summary>
        /// The stakeout's collection is searched and extended, and its carriageway mode and viewed
        /// side decide which curve set is saved.
        /// </summary>
        CPStakeout stakeout;
        /// <summary>
        /// Set by ValidateName to the collection entry whose name matches the combo text, or null;
        /// ValidateControls and OnOK branch on it.
        /// </summary>
        CPVAlignment existingVAlignment;
        /// <summary>
        /// Stays false until Load ends. Setting comboNames.Text inside Load happens before the flag
        /// is set, so that first text is not looked up.
        /// </summary>
        bool created;
        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIComboBox comboNames;

        /// <summary>
        /// Diseño vertical
        /// </summary>
        public CPVAlignment SavedVAlignment { get; private set; }

        /// <summary>
        /// Se ha añadido el diseño vertical
        /// </summary>
        public bool Added { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DlgSaveVerticalStudy(CPStakeout stakeout, CPVAlignment vAlignment, string projectFolder, List<string> existingNames)
            : base(DlgSaveVerticalStudyStrings.Save_Vertical_Curves, vAlignment, projectFolder, existingNames, CPTG3DStrings.String63, true) {

            InitializeComponent();
            this.stakeout = stakeout;
            this.SavedVAlignment = null;
            // For a dual carriageway only the viewed side's curves are written, so the title names
            // that side.
            if (stakeout.HAlignment.DualCarriageway) {
                if (stakeout.ViewCarriagewaySide == CarriagewaySide.Left) {
                    this.Text = this.Text + " - " + DlgSaveVerticalStudyStrings.Left_side;
                } else {
                    this.Text = this.Text + " - " + DlgSaveVerticalStudyStrings.Right_side;
                }
            }
        }

        private void DlgSaveVerticalStudy_Load(object sender, EventArgs e) {
            // The combo takes the place of the hidden base name box; OnOK and ValidateName read
            // comboNames.Text.
            editName.Visible = false;
            editAuthor.Text = "";
            editDescription.Text = "";
            lblAlert.ForeColor = System.Drawing.Color.Blue;
            foreach (string name in ExistingNames) {
                this.comboNames.Items.Add(name);
            }
            this.comboNames.Text = editName.Text;
            created = true;
        }

        /// <summary>
        /// Runs on every text change and first clears the previous match. The collection is
        /// searched only when the base class reports the name as valid and already taken. The
        /// comparison ignores case through ToLower, so "ROAD A" matches "road a". If the name is
        /// reported taken but no alignment carries it, an exception is thrown.
        /// </summary>
        private void ValidateName() {
            if (!created) { return; }
            existingVAlignment = null;
            editAuthor.Enabled = true;
            editDescription.Enabled = true;
            calendarDate.Enabled = true;
            if (IsNameValid(comboNames.Text) && NameAlreadyExists(comboNames.Text)) {
                foreach (CPVAlignment candidate in stakeout.VerticalAlignCollection) {
                    if (candidate.Name.ToLower() == comboNames.Text.ToLower()) {
                        existingVAlignment = candidate;
                        break;
                    }
                }
                if (existingVAlignment == null) { throw new Exception("Existing vertical alignment not found"); }
                editAuthor.Text = existingVAlignment.Author;
                editDescription.Text = existingVAlignment.Description;
                calendarDate.Value = existingVAlignment.Date;
            }
        }

        /// <summary>
        /// Al validar los controles comprobar si se puede sobreescribir un diseño vertical existente
        /// </summary>
        protected override bool ValidateControls() {
            // Base checks come first. The question is asked only when the side that would be
            // replaced already has curves or PIVs: the left-or-single lists for a single
            // carriageway or the left side, the right lists otherwise. An empty side is
            // overwritten without asking.
            if (!base.ValidateControls()) {
                return false;
            }
            if (existingVAlignment != null) {
                string message = "";
                if (!stakeout.HAlignment.DualCarriageway) {
                    if (existingVAlignment.LeftOrSingleCurves.Count > 0 || existingVAlignment.LeftOrSinglePivs.Count > 0) {
                        message = string.Format(DlgSaveVerticalStudyStrings.Overwrite_existing_single, existingVAlignment.Name);
                    }
                } else {
                    if (stakeout.ViewCarriagewaySide == CarriagewaySide.Left) {
                        if (existingVAlignment.LeftOrSingleCurves.Count > 0 || existingVAlignment.LeftOrSinglePivs.Count > 0) {
                            message = string.Format(DlgSaveVerticalStudyStrings.Overwrite_existing_left, existingVAlignment.Name);
                        }
                    } else {
                        if (existingVAlignment.RightCurves.Count > 0 || existingVAlignment.RightPivs.Count>0) {
                            message = string.Format(DlgSaveVerticalStudyStrings.Overwrite_existing_right, existingVAlignment.Name);
                        }
                    }
                }
                if ((message.Length > 0) && (CPUserMessage.ShowQuestion(message) == DialogResult.No)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Crea el diseño vertical
        /// </summary>
        protected override bool OnOK() {
            // CreatedObj comes from the base class. The message filled by CalculateGrade is not
            // shown here.
            CPVAlignment newVAlignment = (CPVAlignment)CreatedObj;
            string message = "";
            // Overwrite: the viewed side's curves and PIVs move to the existing alignment and are
            // nulled on the new one, so each list belongs to one alignment. That side's
            // notable-vertical stakes tied to the alignment's Guid are removed before grades are
            // recalculated. The form's author, description and date are not copied in this branch.
            if (existingVAlignment != null) {
                if (!stakeout.HAlignment.DualCarriageway || stakeout.ViewCarriagewaySide == CarriagewaySide.Left) {
                    existingVAlignment.LeftOrSingleCurves = newVAlignment.LeftOrSingleCurves;
                    newVAlignment.LeftOrSingleCurves = null;
                    existingVAlignment.LeftOrSinglePivs = newVAlignment.LeftOrSinglePivs;
                    newVAlignment.LeftOrSinglePivs = null;
                    existingVAlignment.Stakeout.RemoveStakeType(StakeType.SingleOrLeftNotableVertical, existingVAlignment.Guid);
                    existingVAlignment.LeftOrSingleCurves.CalculateGrade(ref message, CarriagewaySide.Left);
                } else {
                    existingVAlignment.RightCurves = newVAlignment.RightCurves;
                    newVAlignment.RightCurves = null;
                    existingVAlignment.RightPivs = newVAlignment.RightPivs;
                    newVAlignment.RightPivs = null;
                    existingVAlignment.Stakeout.RemoveStakeType(StakeType.RightNotableVertical, existingVAlignment.Guid);
                    existingVAlignment.RightCurves.CalculateGrade(ref message, CarriagewaySide.Right);
                }
                SavedVAlignment = existingVAlignment;
                Added = false;
            } else {
                // New alignment: the form fields fill it, it is tied to this stakeout, the grade
                // is computed for the viewed side only, and it is appended to the collection.
                newVAlignment.Name = comboNames.Text;
                newVAlignment.Author = editAuthor.Text;
                newVAlignment.Date = calendarDate.Value;
                newVAlignment.Description = editDescription.Text;
                newVAlignment.Stakeout = stakeout;
                if (!stakeout.HAlignment.DualCarriageway || stakeout.ViewCarriagewaySide == CarriagewaySide.Left) {
                    newVAlignment.LeftOrSingleCurves.CalculateGrade(ref message, CarriagewaySide.Left);
                } else {
                    newVAlignment.RightCurves.CalculateGrade(ref message, CarriagewaySide.Right);
                }
                stakeout.VerticalAlignCollection.Add(newVAlignment);
                SavedVAlignment = newVAlignment;
                Added = true;
            }
            return true;
        }
        /// <summary>
        /// Each edit re-enables OK, hides the alert and repeats the name lookup.
        /// </summary>
        private void comboNames_TextChanged(object sender, EventArgs e) {
            buttonOk.Enabled = true;
            lblAlert.Visible = false;
            ValidateName();
        }

        #region Designer Generated Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSaveVerticalStudy));
            this.comboNames = new Janus.Windows.EditControls.UIComboBox();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDate.DropDownCalendar.AccessibleDescription");
            this.calendarDate.DropDownCalendar.AccessibleName = resources.GetString("calendarDate.DropDownCalendar.AccessibleName");
            this.calendarDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDate.DropDownCalendar.Anchor")));
            this.calendarDate.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImage")));
            this.calendarDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDate.DropDownCalendar.Dock")));
            this.calendarDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFormat = resources.GetString("calendarDate.DropDownCalendar.HeaderFormat");
            this.calendarDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDate.DropDownCalendar.ImeMode")));
            this.calendarDate.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDate.DropDownCalendar.MaximumSize")));
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Silver;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.OfficeXP;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            // 
            // comboNames
            // 
            resources.ApplyResources(this.comboNames, "comboNames");
            this.comboNames.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNames.Name = "comboNames";
            this.comboNames.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboNames.Sorted = true;
            this.comboNames.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.comboNames.TextChanged += new System.EventHandler(this.comboNames_TextChanged);
            // 
            // DlgSaveVerticalStudy
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboNames);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DlgSaveVerticalStudy";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgSaveVerticalStudy_Load);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            this.Controls.SetChildIndex(this.comboNames, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
