/*
 * Collects the settings for a new stakeout along a horizontal alignment: a stake interval, a
 * From/To range of positions, an initial position and a reverse flag. On load the boxes are filled
 * from the alignment's first curve start and last curve end. ValidateControls runs the base
 * dialog's checks first, then checks each box against the alignment and writes the accepted values
 * into the public properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPControls;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic;
using CPGraphic.Document;

using Bentley.Windowing;
using TortaTix;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    internal class DlgNewStakeout : DlgNewDocument
    {
        #region Private Data
        /// <summary>
        /// Gives the curve list that bounds every position. Set in the constructor and read by both
        /// Load and ValidateControls, which index Curves[0] and Curves[Count - 1], so the list must
        /// hold at least one curve.
        /// </summary>
        private CPHAlignment hAlignment;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label3;
        private Janus.Windows.EditControls.UIGroupBox groupAlignmentInterval;
        private Janus.Windows.EditControls.UIGroupBox groupStakeout;
        private CPNumericEditBox editInterval;
        private Janus.Windows.EditControls.UICheckBox checkReverseStakeout;
        private Label label5;
        private Label label4;
        private CPNumericEditBox editToProgressive;
        private CPNumericEditBox editFromProgressive;
        private CPNumericEditBox editInitialProgressive; 
        #endregion

        #region Properties
        /// <summary>
        /// These are written only inside ValidateControls. They hold a full, checked set of values
        /// only after it has returned true.
        /// </summary>
        public double StakeInterval { get; private set; }
        public double InitialProgressiveInterval { get; private set; }
        public double EndProgressiveInterval { get; private set; }
        public double StakeoutInitalProgressive { get; private set; }

        public bool Reverse { get; private set; } 
        #endregion

        #region Construction
        public DlgNewStakeout(string caption, List<string> existingNames, CPHAlignment hAlignment, CPStakeout stakeout, string projectFolder)
            : base(caption, stakeout, projectFolder, existingNames, CPTG3DStrings.String62, true)
        {   
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            this.hAlignment = hAlignment;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Seeds the boxes with defaults: a 20 m interval, From and initial at the alignment start,
        /// and To at its end. For example, curves starting at 100 m and ending with one that starts
        /// at 450 m with length 50 m give From 100.000 and To 500.000.
        /// </summary>
        private void DlgNewStakeout_Load(object sender, EventArgs e)
        {
            CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)hAlignment.Parent;

            editFromProgressive.DecimalDigits = 3;
            editToProgressive.DecimalDigits = 3;
            editInitialProgressive.DecimalDigits = 3;
            editInterval.DecimalDigits = 3;

            editInterval.RealValue = 20;

            // The chained assignment gives the From box and the initial box the same starting
            // value.
            editFromProgressive.RealValue = editInitialProgressive.RealValue = hAlignment.Curves[0].StartProgressive;
            editToProgressive.RealValue = hAlignment.Curves[hAlignment.Curves.Count - 1].StartProgressive + hAlignment.Curves[hAlignment.Curves.Count - 1].Length;
        }

        protected override bool ValidateControls()
        {
            // The base checks run first, so a failure there shows its own message before any
            // stakeout field is read.
            if (!base.ValidateControls())
                return false;

            this.StakeInterval = editInterval.RealValue;

            // Positive infinity is the designer's initial RealValue and is treated here as an
            // empty box. For the interval, an empty box is rejected together with zero and
            // negative values rather than falling back to a default.
            if (this.StakeInterval <= 0 || this.StakeInterval == Double.PositiveInfinity)
            {
                MessageBox.Show(DlgNewStakeoutStrings.String1);
                return false;
            }

            this.InitialProgressiveInterval = editFromProgressive.RealValue;
            this.EndProgressiveInterval = editToProgressive.RealValue;
            this.StakeoutInitalProgressive = editInitialProgressive.RealValue;
            double start = hAlignment.Curves[0].StartProgressive;
            double end = hAlignment.Curves[hAlignment.Curves.Count - 1].StartProgressive + hAlignment.Curves[hAlignment.Curves.Count - 1].Length;

            // An empty From box falls back to the alignment start. A typed value below the start
            // is rejected. From is compared only with the start here.
            if (this.InitialProgressiveInterval == Double.PositiveInfinity)
            {
                this.InitialProgressiveInterval = start;
            }
            else if (this.InitialProgressiveInterval < start)
            {
                // The two-argument MessageBox.Show takes text then caption, so the bound,
                // formatted to 3 decimals, appears as the box caption.
                MessageBox.Show(DlgNewStakeoutStrings.String2 + " ", CPFormatter.FormatValue(start, 3));
                return false;
            }

            // An empty To box falls back to the alignment end. A value past the end is rejected
            // and the end is reported.
            if (this.EndProgressiveInterval == Double.PositiveInfinity)
            {
                this.EndProgressiveInterval = end;
            }
            else if (this.EndProgressiveInterval > end)
            {
                MessageBox.Show(DlgNewStakeoutStrings.String3 + " ", CPFormatter.FormatValue(end, 3));
                return false;
            }

            // An empty initial station box falls back to the From value. The initial station must
            // lie within the chosen From/To range.
            if (this.StakeoutInitalProgressive == Double.PositiveInfinity)
            {
                this.StakeoutInitalProgressive = this.InitialProgressiveInterval;
            }
            else if (this.StakeoutInitalProgressive < this.InitialProgressiveInterval)
            {
                MessageBox.Show(DlgNewStakeoutStrings.String2 + " ", CPFormatter.FormatValue(this.InitialProgressiveInterval, 3));
                return false;
            }
            else if (this.StakeoutInitalProgressive > this.EndProgressiveInterval)
            {
                MessageBox.Show(DlgNewStakeoutStrings.String3 + " ", CPFormatter.FormatValue(this.EndProgressiveInterval, 3));
                return false;
            }

            // The reverse flag is read only after every range check has passed.
            this.Reverse = checkReverseStakeout.Checked;

            return true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no container-owned components, so it is
            // disposed only when present.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewStakeout));
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupAlignmentInterval = new Janus.Windows.EditControls.UIGroupBox();
            this.editToProgressive = new CPControls.CPNumericEditBox();
            this.editFromProgressive = new CPControls.CPNumericEditBox();
            this.groupStakeout = new Janus.Windows.EditControls.UIGroupBox();
            this.editInitialProgressive = new CPControls.CPNumericEditBox();
            this.editInterval = new CPControls.CPNumericEditBox();
            this.checkReverseStakeout = new Janus.Windows.EditControls.UICheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.groupAlignmentInterval)).BeginInit();
            this.groupAlignmentInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupStakeout)).BeginInit();
            this.groupStakeout.SuspendLayout();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            // 
            // calendarDate.DropDownCalendar
            // 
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
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Custom;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            this.calendarDate.Value = new System.DateTime(1, 2, 1, 0, 0, 0, 0);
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupAlignmentInterval
            // 
            resources.ApplyResources(this.groupAlignmentInterval, "groupAlignmentInterval");
            this.groupAlignmentInterval.Controls.Add(this.editToProgressive);
            this.groupAlignmentInterval.Controls.Add(this.label1);
            this.groupAlignmentInterval.Controls.Add(this.label3);
            this.groupAlignmentInterval.Controls.Add(this.editFromProgressive);
            this.groupAlignmentInterval.FrameStyle = Janus.Windows.EditControls.FrameStyle.Left;
            this.groupAlignmentInterval.Name = "groupAlignmentInterval";
            this.groupAlignmentInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.groupAlignmentInterval.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editToProgressive
            // 
            resources.ApplyResources(this.editToProgressive, "editToProgressive");
            this.editToProgressive.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editToProgressive.DecimalDigits = 3;
            this.editToProgressive.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editToProgressive.FormatString = "0.000 m";
            this.editToProgressive.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editToProgressive.Name = "editToProgressive";
            this.editToProgressive.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editToProgressive.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.System;
            this.editToProgressive.RealValue = Double.PositiveInfinity;
            this.editToProgressive.ShowUnit = true;
            this.editToProgressive.Value = null;
            this.editToProgressive.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editToProgressive.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFromProgressive
            // 
            resources.ApplyResources(this.editFromProgressive, "editFromProgressive");
            this.editFromProgressive.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFromProgressive.DecimalDigits = 3;
            this.editFromProgressive.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editFromProgressive.FormatString = "0.000 m";
            this.editFromProgressive.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editFromProgressive.Name = "editFromProgressive";
            this.editFromProgressive.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editFromProgressive.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.System;
            this.editFromProgressive.RealValue = Double.PositiveInfinity;
            this.editFromProgressive.ShowUnit = true;
            this.editFromProgressive.Value = null;
            this.editFromProgressive.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editFromProgressive.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // groupStakeout
            // 
            resources.ApplyResources(this.groupStakeout, "groupStakeout");
            this.groupStakeout.Controls.Add(this.editInitialProgressive);
            this.groupStakeout.Controls.Add(this.editInterval);
            this.groupStakeout.Controls.Add(this.checkReverseStakeout);
            this.groupStakeout.Controls.Add(this.label5);
            this.groupStakeout.Controls.Add(this.label4);
            this.groupStakeout.FrameStyle = Janus.Windows.EditControls.FrameStyle.Left;
            this.groupStakeout.Name = "groupStakeout";
            this.groupStakeout.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.groupStakeout.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editInitialProgressive
            // 
            resources.ApplyResources(this.editInitialProgressive, "editInitialProgressive");
            this.editInitialProgressive.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInitialProgressive.DecimalDigits = 3;
            this.editInitialProgressive.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInitialProgressive.FormatString = "0.000 m";
            this.editInitialProgressive.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInitialProgressive.Name = "editInitialProgressive";
            this.editInitialProgressive.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editInitialProgressive.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.System;
            this.editInitialProgressive.RealValue = Double.PositiveInfinity;
            this.editInitialProgressive.ShowUnit = true;
            this.editInitialProgressive.Value = null;
            this.editInitialProgressive.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInitialProgressive.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editInterval
            // 
            resources.ApplyResources(this.editInterval, "editInterval");
            this.editInterval.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInterval.DecimalDigits = 3;
            this.editInterval.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInterval.FormatString = "0.000 m";
            this.editInterval.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInterval.Name = "editInterval";
            this.editInterval.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editInterval.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.System;
            this.editInterval.RealValue = Double.PositiveInfinity;
            this.editInterval.ShowUnit = true;
            this.editInterval.Value = null;
            this.editInterval.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInterval.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // checkReverseStakeout
            // 
            resources.ApplyResources(this.checkReverseStakeout, "checkReverseStakeout");
            this.checkReverseStakeout.Name = "checkReverseStakeout";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // DlgNewStakeout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupAlignmentInterval);
            this.Controls.Add(this.groupStakeout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DlgNewStakeout";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgNewStakeout_Load);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.groupStakeout, 0);
            this.Controls.SetChildIndex(this.groupAlignmentInterval, 0);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupAlignmentInterval)).EndInit();
            this.groupAlignmentInterval.ResumeLayout(false);
            this.groupAlignmentInterval.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupStakeout)).EndInit();
            this.groupStakeout.ResumeLayout(false);
            this.groupStakeout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion 
        #endregion
    }
}
