/*
 * Edits the advanced layout settings of an ICadPrintDefinition: disproportionate scaling (size and
 * rescale per axis), mirroring, and automatic fence alignment. GetData copies values from the
 * print definition into the controls. It runs once at construction and again each time the
 * definition raises OnPropertyValueChanged, which the dialog subscribes to on Load and drops on
 * FormClosing. User edits flow the other way: Validating handlers reject bad numbers, Validated
 * handlers write a new Rescale, and the checkbox and combobox handlers reset Rescale or set the
 * mirror flags or alignment mode. After the form closes, DialogClosedEvent is raised to whoever
 * listens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bentley.Geometry;

using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Units = Bentley.Print.Units;

namespace PrintOrganizer.CadProvider
{
    internal class AdvancedLayoutDialog : Form
    {
        /// <summary>
        /// Print definition shared by every handler: GetData reads from it, and the Validated,
        /// CheckedChanged and SelectedIndexChanged handlers write back to it.
        /// </summary>
        private ICadPrintDefinition m_psCadPrintDef;

        // Set to true when doing a lot of controls update that might cause OnPropertyValueChanged events to be triggered.
        private bool m_ignoreNotifications;

        /// <summary>
        /// Public delegate field raised from Dialog_Closed with this dialog as sender; it may stay
        /// null when nobody subscribes.
        /// </summary>
        public EventHandler DialogClosedEvent;

        private System.ComponentModel.IContainer components;
        private Label m_labelMirror;
        private ComboBox m_comboboxMirror;
        private Label m_labelAlignment;
        private ComboBox m_comboboxAlignment;
        private GroupBox m_groupboxDisproportionateScaling;
        private TextBox m_textboxSizeX;
        private Label m_labelSizeXY;
        private TextBox m_textboxRescaleX;
        private Label m_labelRescale;
        private Label m_labelUnits;
        private TextBox m_textboxSizeY;
        private TextBox m_textboxRescaleY;
        private CheckBox m_checkboxDisproportionateScaling;

        // Constructor
        public AdvancedLayoutDialog(ICadPrintDefinition psCadPrintDef)
        {
            // Controls must exist before anything touches them, and m_psCadPrintDef must be
            // assigned before InitializeDialog, because GetData reads it.
            InitializeComponent();
            HelpRequested += new HelpEventHandler(AdvancedLayoutDialog_HelpRequested);

            m_psCadPrintDef = psCadPrintDef;
            m_ignoreNotifications = false;

            InitializeDialog();
        }

        private void AdvancedLayoutDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerAdvancedLayoutDialog");
            // Marking the request handled stops the help request from also bubbling up to parent
            // controls.
            hlpevent.Handled = true;
        }

        // Initialize Dialog
        private void InitializeDialog()
        {
            // Create the combobox contents
            PopulateMirrorList();
            // The lists are filled before GetData, because GetMirrorIndex and GetAlignmentIndex
            // look up items by their label text.
            PopulateFenceAlignmentList();

            // Get the data from the PW D& PC
            GetData();

            Utilities.SetFocusToControl(m_textboxSizeX);
        }

        /// <summary>
        /// accessString is ignored: any property change, including ones this dialog writes itself
        /// through Rescale or the mirror flags, refreshes every control from the definition.
        /// </summary>
        public void PropertyValueChangedHandler(object source, string accessString)
        {
            // Get the data from the PC D&PC
            GetData();
        }


        // Dialog Handlers
        private void Dialog_Load(object sender, EventArgs e)
        {
            // Get a hold on to the D&PC's OnPropertyValueChanged event
            m_psCadPrintDef.OnPropertyValueChanged += new PropertyValueChangedDelegate(PropertyValueChangedHandler);
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegate removal matches on target and
        /// method. Without it, the definition would keep calling GetData on a closed form.
        /// </summary>
        private void Dialog_Closing(object sender, FormClosingEventArgs e)
        {
            // Don't listen to the D&PC's OnPropertyValueChanged event anymore
            m_psCadPrintDef.OnPropertyValueChanged -= new PropertyValueChangedDelegate(PropertyValueChangedHandler);
        }

        private void Dialog_Closed(object sender, FormClosedEventArgs e)
        {
            if (DialogClosedEvent != null)
                DialogClosedEvent(this, new EventArgs());
        }

        private void SetStateDisproportionateScalingControls()
        {
            // Both size and both rescale boxes are editable only while the checkbox is checked.
            if (m_checkboxDisproportionateScaling.Checked)
            {
                m_textboxSizeX.Enabled = true;
                m_textboxSizeY.Enabled = true;
                m_textboxRescaleX.Enabled = true;
                m_textboxRescaleY.Enabled = true;
            }
            else
            {
                m_textboxSizeX.Enabled = false;
                m_textboxSizeY.Enabled = false;
                m_textboxRescaleX.Enabled = false;
                m_textboxRescaleY.Enabled = false;
            }
        }

        /// <summary>
        /// The same formatting serves for display and for the unchanged-text checks in the
        /// Validated handlers, so the two always agree.
        /// </summary>
        private string GetFormattedSizeX()
        {
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.SizeX);
        }

        private string GetFormattedSizeY()
        {
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.SizeY);
        }

        private string GetFormattedRescaleX()
        {
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.Rescale.X);
        }

        private string GetFormattedRescaleY()
        {
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.Rescale.Y);
        }
        
        /// <summary>
        /// The four branches cover every combination of the two flags, so the result always comes
        /// from FindStringExact, which gives -1 when a label is absent.
        /// </summary>
        private int GetMirrorIndex()
        {
            int mirrorIndex = 0;

            if (!m_psCadPrintDef.IsMirrorAboutX && !m_psCadPrintDef.IsMirrorAboutY)
                mirrorIndex = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorNone);
            else if (m_psCadPrintDef.IsMirrorAboutX && !m_psCadPrintDef.IsMirrorAboutY)
                mirrorIndex = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorX);
            else if (!m_psCadPrintDef.IsMirrorAboutX && m_psCadPrintDef.IsMirrorAboutY)
                mirrorIndex = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorY);
            else if (m_psCadPrintDef.IsMirrorAboutX && m_psCadPrintDef.IsMirrorAboutY)
                mirrorIndex = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorBoth);

            return mirrorIndex;
        }

        /// <summary>
        /// Only three modes are mapped; any other AutoAlignMode value leaves the index at 0, the
        /// first item added by PopulateFenceAlignmentList.
        /// </summary>
        private int GetAlignmentIndex()
        {
            int alignmentIndex = 0;

            AutoAlignMode align = m_psCadPrintDef.AutoFenceAlignMode;
            if (align == AutoAlignMode.None)
                alignmentIndex = m_comboboxAlignment.FindStringExact(LocalizableStrings.LABEL_AlignmentNone);
            else if (align == AutoAlignMode.Vertical)
                alignmentIndex = m_comboboxAlignment.FindStringExact(LocalizableStrings.LABEL_AlignmentX);
            else if (align == AutoAlignMode.Horizontal)
                alignmentIndex = m_comboboxAlignment.FindStringExact(LocalizableStrings.LABEL_AlignmentY);

            return alignmentIndex;
        }

        /// <summary>
        /// Pushes every value of the definition into the controls; the Checked and SelectedIndex
        /// assignments below raise change events that must not write back.
        /// </summary>
        private void GetData()
        {
            m_ignoreNotifications = true;

            // If we have values of 1.0, not disproportionate scaling and the control is not checked, then mark it's not checked
            DPoint2d rescale = m_psCadPrintDef.Rescale;
            // The box is checked unless both factors are exactly 1.0. For example, Rescale (1.0,
            // 1.0) clears it, while (1.0, 0.5) checks it.
            if ((rescale.X == 1.0) && (m_psCadPrintDef.Rescale.Y == 1.0))
                m_checkboxDisproportionateScaling.Checked = false;
            else
                m_checkboxDisproportionateScaling.Checked = true;

            // Set the state of the various disproportionate scaling controls
            SetStateDisproportionateScalingControls();

            m_textboxSizeX.Text = GetFormattedSizeX();
            m_textboxSizeY.Text = GetFormattedSizeY();

            // For any unit not listed, the label keeps its previous text.
            if (m_psCadPrintDef.Units == Units.Feet)
                m_labelUnits.Text = LocalizableStrings.LABEL_UnitsFeet;
            else if (m_psCadPrintDef.Units == Units.Inches)
                m_labelUnits.Text = LocalizableStrings.LABEL_UnitsInches;
            else if (m_psCadPrintDef.Units == Units.Meters)
                m_labelUnits.Text = LocalizableStrings.LABEL_UnitsMeters;
            else if (m_psCadPrintDef.Units == Units.Decimeters)
                m_labelUnits.Text = LocalizableStrings.LABEL_UnitsDecimeters;
            else if (m_psCadPrintDef.Units == Units.Centimeters)
                m_labelUnits.Text = LocalizableStrings.LABEL_UnitsCentimeters;
            else if (m_psCadPrintDef.Units == Units.Millimeters)
                m_labelUnits.Text = LocalizableStrings.LABEL_UnitsMillimeters;

            m_textboxRescaleX.Text = GetFormattedRescaleX();
            m_textboxRescaleY.Text = GetFormattedRescaleY();
            m_comboboxMirror.SelectedIndex = GetMirrorIndex();

            m_comboboxAlignment.SelectedIndex = GetAlignmentIndex();
            // Alignment is editable only when a fence exists and the design area mode is Fence;
            // otherwise the combobox shows the mode but stays disabled.
            m_comboboxAlignment.Enabled = false;
            if (m_psCadPrintDef.IsFenceDefined && (m_psCadPrintDef.DesignAreaMode == DesignAreaMode.Fence))
                m_comboboxAlignment.Enabled = true;

            m_ignoreNotifications = false;
        }

        private void checkboxDisproportionateScaling_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications)
                return;

            // Unchecking forces Rescale back to (1.0, 1.0). Checking changes no value and only
            // enables the four textboxes.
            if (!m_checkboxDisproportionateScaling.Checked)
                m_psCadPrintDef.Rescale = new DPoint2d(1.0, 1.0);

            SetStateDisproportionateScalingControls();
        }

        /// <summary>
        /// Non-numeric or negative text is replaced with the current SizeX and focus is held there.
        /// Zero passes this check.
        /// </summary>
        private void textboxSizeX_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double val;
            if (!Utilities.IsDouble(m_textboxSizeX.Text, out val) || (val < 0.0))
            {
                m_textboxSizeX.Text = GetFormattedSizeX();
                Utilities.SetFocusToControl(m_textboxSizeX);
                e.Cancel = true;
            }
        }

        private void textboxSizeX_Validated(object sender, EventArgs e)
        {
            // Text that matches the formatted current value means no edit, so tabbing through the
            // field leaves Rescale untouched.
            if (string.Compare(m_textboxSizeX.Text, GetFormattedSizeX()) == 0)
                return;

            DPoint2d origRescale = m_psCadPrintDef.Rescale;
            double origSize = m_psCadPrintDef.SizeX;
            // With a zero original size the ratio cannot be formed, so the text is restored and
            // nothing is written.
            if (origSize == 0.0)
            {
                m_textboxSizeX.Text = GetFormattedSizeX();
                return;
            }

            // This parse runs only after textboxSizeX_Validating accepted the text, because a
            // cancelled Validating suppresses Validated.
            double newSize = double.Parse(m_textboxSizeX.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
            // The size edit is turned into a scale factor. For example, SizeX 10.0 typed as 15.0
            // with Rescale.X 2.0 gives ratio 1.5 and a new Rescale.X of 3.0.
            double newToOrigSize = newSize / origSize;

            // Compute Rescale
            DPoint2d rescale = new DPoint2d(newToOrigSize * origRescale.X, m_psCadPrintDef.Rescale.Y);

            // Only Rescale is written, and its Y component is kept; SizeX itself is never assigned
            // here.
            m_psCadPrintDef.Rescale = rescale;
        }

        private void textboxSizeY_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double val;
            // Same rule as for SizeX: non-numeric or negative text is restored from SizeY and
            // focus stays in the box.
            if (!Utilities.IsDouble(m_textboxSizeY.Text, out val) || (val < 0.0))
            {
                m_textboxSizeY.Text = GetFormattedSizeY();
                Utilities.SetFocusToControl(m_textboxSizeY);
                e.Cancel = true;
            }
        }

        private void textboxSizeY_Validated(object sender, EventArgs e)
        {
            if (string.Compare(m_textboxSizeY.Text, GetFormattedSizeY()) == 0)
                return;

            DPoint2d origRescale = m_psCadPrintDef.Rescale;
            double origSize = m_psCadPrintDef.SizeY;
            if (origSize == 0.0)
            {
                m_textboxSizeY.Text = GetFormattedSizeY();
                return;
            }

            double newSize = double.Parse(m_textboxSizeY.Text, System.Globalization.NumberFormatInfo.InvariantInfo);

            // For example, SizeY 8.0 typed as 4.0 with Rescale.Y 1.0 gives ratio 0.5 and a new
            // Rescale.Y of 0.5, while Rescale.X is kept.
            double newToOrigSize = newSize / origSize;

            // Compute Rescale
            DPoint2d rescale = new DPoint2d(m_psCadPrintDef.Rescale.X, newToOrigSize * origRescale.Y);

            m_psCadPrintDef.Rescale = rescale;
        }

        private void textboxRescaleX_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double val;
            // Non-numeric or negative factors are rejected and replaced with the current
            // Rescale.X.
            if (!Utilities.IsDouble(m_textboxRescaleX.Text, out val) || (val < 0.0))
            {
                m_textboxRescaleX.Text = GetFormattedRescaleX();
                Utilities.SetFocusToControl(m_textboxRescaleX);
                e.Cancel = true;
            }
        }

        private void textboxRescaleX_Validated(object sender, EventArgs e)
        {
            if (string.Compare(m_textboxRescaleX.Text, GetFormattedRescaleX()) == 0)
                return;

            // The typed factor replaces Rescale.X directly, with no ratio; Rescale.Y is carried
            // over unchanged.
            double val = double.Parse(m_textboxRescaleX.Text, System.Globalization.NumberFormatInfo.InvariantInfo);

            DPoint2d rescale = new DPoint2d(val, m_psCadPrintDef.Rescale.Y);

            m_psCadPrintDef.Rescale = rescale;
        }

        private void textboxRescaleY_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double val;
            if (!Utilities.IsDouble(m_textboxRescaleY.Text, out val) || (val < 0.0))
            {
                m_textboxRescaleY.Text = GetFormattedRescaleY();
                Utilities.SetFocusToControl(m_textboxRescaleY);
                e.Cancel = true;
            }
        }

        private void textboxRescaleY_Validated(object sender, EventArgs e)
        {
            if (string.Compare(m_textboxRescaleY.Text, GetFormattedRescaleY()) == 0)
                return;

            // The typed factor replaces Rescale.Y directly, keeping Rescale.X.
            double val = double.Parse(m_textboxRescaleY.Text, System.Globalization.NumberFormatInfo.InvariantInfo);

            DPoint2d rescale = new DPoint2d(m_psCadPrintDef.Rescale.X, val);

            m_psCadPrintDef.Rescale = rescale;
        }

        private void comboboxMirror_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications)
                return;

            int index = m_comboboxMirror.SelectedIndex;
            // When the selection already matches the current flags, nothing is written, so the
            // definition is not asked to change.
            if (index == GetMirrorIndex())
                return;

            // Positions are looked up by label rather than assumed, so the mapping still holds if
            // the item order changes.
            int mirrorNone = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorNone);
            int mirrorX = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorX);
            int mirrorY = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorY);
            int mirrorBoth = m_comboboxMirror.FindStringExact(LocalizableStrings.LABEL_MirrorBoth);

            if (m_comboboxMirror.SelectedIndex == mirrorNone)
            {
                m_psCadPrintDef.IsMirrorAboutX = false;
                m_psCadPrintDef.IsMirrorAboutY = false;
            }
            else if (m_comboboxMirror.SelectedIndex == mirrorX)
            {
                m_psCadPrintDef.IsMirrorAboutX = true;
                m_psCadPrintDef.IsMirrorAboutY = false;
            }
            else if (m_comboboxMirror.SelectedIndex == mirrorY)
            {
                m_psCadPrintDef.IsMirrorAboutX = false;
                m_psCadPrintDef.IsMirrorAboutY = true;
            }
            else if (m_comboboxMirror.SelectedIndex == mirrorBoth)
            {
                m_psCadPrintDef.IsMirrorAboutX = true;
                m_psCadPrintDef.IsMirrorAboutY = true;
            }
        }

        private void comboboxAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications)
                return;

            int index = m_comboboxAlignment.SelectedIndex;
            // An unchanged selection is ignored. A selection that matches none of the three labels
            // writes no mode.
            if (index == GetAlignmentIndex())
                return;
            
            int alignNone = m_comboboxAlignment.FindStringExact(LocalizableStrings.LABEL_AlignmentNone);
            int alignVertical = m_comboboxAlignment.FindStringExact(LocalizableStrings.LABEL_AlignmentX);
            int alignHorizontal = m_comboboxAlignment.FindStringExact(LocalizableStrings.LABEL_AlignmentY);

            if (index == alignNone)
                m_psCadPrintDef.AutoFenceAlignMode = AutoAlignMode.None;
            else if (index == alignVertical)
                m_psCadPrintDef.AutoFenceAlignMode = AutoAlignMode.Vertical;
            else if (index == alignHorizontal)
                m_psCadPrintDef.AutoFenceAlignMode = AutoAlignMode.Horizontal;
        }

        // Mirror & Fence Alignment
        private void PopulateMirrorList()
        {
            // Clears the items that InitializeComponent loaded from resources, so the list holds
            // exactly these four labels. The lookups in GetMirrorIndex and
            // comboboxMirror_SelectedIndexChanged search for these labels.
            m_comboboxMirror.Items.Clear();

            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorNone);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorX);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorY);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorBoth);
        }

        private void PopulateFenceAlignmentList()
        {
            // Leaves exactly three labels, which GetAlignmentIndex and
            // comboboxAlignment_SelectedIndexChanged search for by text.
            m_comboboxAlignment.Items.Clear();

            m_comboboxAlignment.Items.Add(LocalizableStrings.LABEL_AlignmentNone);
            m_comboboxAlignment.Items.Add(LocalizableStrings.LABEL_AlignmentX);
            m_comboboxAlignment.Items.Add(LocalizableStrings.LABEL_AlignmentY);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not on finalization.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies the localized layout from resources, and wires every
        /// Validating, Validated, change and form lifecycle handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedLayoutDialog));
            m_labelMirror = new Label();
            m_comboboxMirror = new ComboBox();
            m_labelAlignment = new Label();
            m_comboboxAlignment = new ComboBox();
            m_groupboxDisproportionateScaling = new GroupBox();
            m_textboxRescaleY = new TextBox();
            m_textboxSizeY = new TextBox();
            m_textboxRescaleX = new TextBox();
            m_labelUnits = new Label();
            m_labelRescale = new Label();
            m_textboxSizeX = new TextBox();
            m_labelSizeXY = new Label();
            m_checkboxDisproportionateScaling = new CheckBox();
            m_groupboxDisproportionateScaling.SuspendLayout();
            SuspendLayout();

            // m_labelMirror
            resources.ApplyResources(m_labelMirror, "m_labelMirror");
            m_labelMirror.Name = "m_labelMirror";

            // m_comboboxMirror
            resources.ApplyResources(m_comboboxMirror, "m_comboboxMirror");
            m_comboboxMirror.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboboxMirror.FormattingEnabled = true;
            m_comboboxMirror.Items.AddRange(new object[] {
                resources.GetString("m_comboboxMirror.Items"),
                resources.GetString("m_comboboxMirror.Items1"),
                resources.GetString("m_comboboxMirror.Items2"),
                resources.GetString("m_comboboxMirror.Items3")});
            m_comboboxMirror.Name = "m_comboboxMirror";
            m_comboboxMirror.SelectedIndexChanged += new EventHandler(comboboxMirror_SelectedIndexChanged);

            // m_labelAlignment
            resources.ApplyResources(m_labelAlignment, "m_labelAlignment");
            m_labelAlignment.Name = "m_labelAlignment";

            // m_comboboxAlignment
            resources.ApplyResources(m_comboboxAlignment, "m_comboboxAlignment");
            m_comboboxAlignment.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboboxAlignment.FormattingEnabled = true;
            m_comboboxAlignment.Name = "m_comboboxAlignment";
            m_comboboxAlignment.SelectedIndexChanged += new EventHandler(comboboxAlignment_SelectedIndexChanged);

            // m_groupboxDisproportionateScaling
            resources.ApplyResources(m_groupboxDisproportionateScaling, "m_groupboxDisproportionateScaling");
            m_groupboxDisproportionateScaling.Controls.Add(m_checkboxDisproportionateScaling);
            m_groupboxDisproportionateScaling.Controls.Add(m_textboxRescaleY);
            m_groupboxDisproportionateScaling.Controls.Add(m_textboxSizeY);
            m_groupboxDisproportionateScaling.Controls.Add(m_textboxRescaleX);
            m_groupboxDisproportionateScaling.Controls.Add(m_labelUnits);
            m_groupboxDisproportionateScaling.Controls.Add(m_labelRescale);
            m_groupboxDisproportionateScaling.Controls.Add(m_textboxSizeX);
            m_groupboxDisproportionateScaling.Controls.Add(m_labelSizeXY);
            m_groupboxDisproportionateScaling.Name = "m_groupboxDisproportionateScaling";
            m_groupboxDisproportionateScaling.TabStop = false;

            // m_textboxRescaleY
            resources.ApplyResources(m_textboxRescaleY, "m_textboxRescaleY");
            m_textboxRescaleY.Name = "m_textboxRescaleY";
            m_textboxRescaleY.Validated += new EventHandler(textboxRescaleY_Validated);
            m_textboxRescaleY.Validating += new System.ComponentModel.CancelEventHandler(textboxRescaleY_Validating);

            // m_textboxSizeY
            resources.ApplyResources(m_textboxSizeY, "m_textboxSizeY");
            m_textboxSizeY.Name = "m_textboxSizeY";
            m_textboxSizeY.Validated += new EventHandler(textboxSizeY_Validated);
            m_textboxSizeY.Validating += new System.ComponentModel.CancelEventHandler(textboxSizeY_Validating);

            // m_textboxRescaleX
            resources.ApplyResources(m_textboxRescaleX, "m_textboxRescaleX");
            m_textboxRescaleX.Name = "m_textboxRescaleX";
            m_textboxRescaleX.Validated += new EventHandler(textboxRescaleX_Validated);
            m_textboxRescaleX.Validating += new System.ComponentModel.CancelEventHandler(textboxRescaleX_Validating);

            // m_labelUnits
            resources.ApplyResources(m_labelUnits, "m_labelUnits");
            m_labelUnits.Name = "m_labelUnits";

            // m_labelRescale
            resources.ApplyResources(m_labelRescale, "m_labelRescale");
            m_labelRescale.Name = "m_labelRescale";

            // m_textboxSizeX
            resources.ApplyResources(m_textboxSizeX, "m_textboxSizeX");
            m_textboxSizeX.Name = "m_textboxSizeX";
            m_textboxSizeX.Validated += new EventHandler(textboxSizeX_Validated);
            m_textboxSizeX.Validating += new System.ComponentModel.CancelEventHandler(textboxSizeX_Validating);

            // m_labelSizeXY
            resources.ApplyResources(m_labelSizeXY, "m_labelSizeXY");
            m_labelSizeXY.Name = "m_labelSizeXY";

            // m_checkboxDisproportionateScaling
            resources.ApplyResources(m_checkboxDisproportionateScaling, "m_checkboxDisproportionateScaling");
            m_checkboxDisproportionateScaling.Name = "m_checkboxDisproportionateScaling";
            m_checkboxDisproportionateScaling.UseVisualStyleBackColor = true;
            m_checkboxDisproportionateScaling.CheckedChanged += new EventHandler(checkboxDisproportionateScaling_CheckedChanged);

            // AdvancedLayoutDialog
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_groupboxDisproportionateScaling);
            Controls.Add(m_comboboxAlignment);
            Controls.Add(m_labelAlignment);
            Controls.Add(m_comboboxMirror);
            Controls.Add(m_labelMirror);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AdvancedLayoutDialog";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            FormClosed += new FormClosedEventHandler(Dialog_Closed);
            FormClosing += new FormClosingEventHandler(Dialog_Closing);
            Load += new EventHandler(Dialog_Load);
            m_groupboxDisproportionateScaling.ResumeLayout(false);
            m_groupboxDisproportionateScaling.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
