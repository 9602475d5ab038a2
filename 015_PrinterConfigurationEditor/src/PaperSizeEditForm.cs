/*
 * Edits paper-size entries stored as Forms[n] properties of the shared document instance. It
 * either creates one new entry or changes every entry selected in the main dialog's list at once.
 * The constructor reads each selected entry through its list item's Tag and merges the entries
 * into three-state checkboxes: for most properties Checked means write, Unchecked means clear, and
 * Indeterminate means the entries differ and each keeps its own value. Lengths are held in the
 * m_selected* fields, in the unit stored in m_selectedUnits. Leave handlers parse typed text into
 * those fields, the units combo converts all of them together, and SetEnabledStates re-gates the
 * inputs after checkbox changes. Handlers do nothing until m_isFormInitialized is set at the end
 * of the constructor; on OK, buttonOK_Click takes in the focused length box, calls
 * UpdateDocumentForm for each target entry, and then refreshes or adds the matching list row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.Print;
using Units = Bentley.Print.Units;
using OrthoRotation = Bentley.Print.OrthoRotation;
using Bentley.Geometry;

namespace PrinterConfigurationEditor
{
    /// <summary>
    /// Form dialog class for editing information about a Paper Size.
    /// </summary>
    internal class PaperSizeEditForm : Adapter
    {
        /// <summary>
        /// Native entry point, called with the C calling convention and no arguments. The
        /// constructor casts its int result to Units and uses it as the starting unit; in edit mode
        /// the first selected entry's Units then replaces it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_getDefaultOSUnits",
                                                CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int mdlPlot_getDefaultOSUnits();

        #region Windows Forms Controls, Initialization Code and Data
        // Windows Form controls etc.
        private System.Windows.Forms.CheckBox checkBoxDisplayName;
        private System.Windows.Forms.Label labelDisplayName;
        private System.Windows.Forms.TextBox textBoxDisplayName;
        private System.Windows.Forms.CheckBox checkBoxActualName;
        private System.Windows.Forms.Label labelActualName;
        private System.Windows.Forms.TextBox textBoxActualName;
        private System.Windows.Forms.CheckBox checkBoxFormSize;
        private System.Windows.Forms.Label labelFormSize;
        /// <summary>
        /// Shows m_selectedSizeX in G6 format. Typed text reaches the field only through
        /// textBoxFormSizeX_Leave, or through buttonOK_Click when this box still has focus as OK is
        /// pressed.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxFormSizeX;
        private System.Windows.Forms.TextBox textBoxFormSizeY;
        private System.Windows.Forms.Label labelFormSizeUnits;
        private System.Windows.Forms.CheckBox checkBoxFormMarginsLeftBottom;
        private System.Windows.Forms.Label labelFormMarginsLeftBottom;
        private System.Windows.Forms.TextBox textBoxFormMarginsLeft;
        private System.Windows.Forms.TextBox textBoxFormMarginsBottom;
        private System.Windows.Forms.Label labelFormMarginsUnits1;
        private System.Windows.Forms.CheckBox checkBoxFormMarginsRightTop;
        private System.Windows.Forms.Label labelFormMarginsRightTop;
        private System.Windows.Forms.TextBox textBoxFormMarginsRight;
        private System.Windows.Forms.TextBox textBoxFormMarginsTop;
        private System.Windows.Forms.Label labelFormMarginsUnits2;
        private System.Windows.Forms.CheckBox checkBoxFormUnits;
        private System.Windows.Forms.Label labelFormUnits;
        /// <summary>
        /// Item order must match GetUnitsFromComboBoxIndex and GetComboBoxIndexFromUnits: index 0
        /// is millimetres and any other index is read back as inches.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxFormUnits;
        private System.Windows.Forms.CheckBox checkBoxFormScale;
        private System.Windows.Forms.Label labelFormScale;
        /// <summary>
        /// No Leave handler is wired for this box, nor for the line weight and line style scale
        /// boxes, so their text is parsed only when UpdateDocumentForm runs on OK.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxFormScale;
        private System.Windows.Forms.CheckBox checkBoxFormWeightScale;
        private System.Windows.Forms.Label labelFormWeightScale;
        private System.Windows.Forms.TextBox textBoxFormWeightScale;
        private System.Windows.Forms.CheckBox checkBoxFormStyleScale;
        private System.Windows.Forms.Label labelFormStyleScale;
        private System.Windows.Forms.TextBox textBoxFormStyleScale;
        private System.Windows.Forms.CheckBox checkBoxFormAutoRotate;
        private System.Windows.Forms.Label labelFormAutoRotate;
        /// <summary>
        /// Item order must match GetRotateDirFromComboBoxIndex and GetComboBoxIndexFromRotateDir: 0
        /// is NonOrthogonal, 1 is None and 2 is Orthogonal.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxFormAutoRotate;
        /// <summary>
        /// Unlike the other checkboxes, it has no CheckedChanged handler and no companion control
        /// in SetEnabledStates; only UpdateDocumentForm reads its state, when writing or clearing
        /// IsDefault.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDefaultForm;
        /// <summary>
        /// Set as the form's AcceptButton, so Enter clicks it without moving focus; that is why
        /// buttonOK_Click calls the focused length box's Leave handler itself.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and the null check in
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components;

        // Form state data.
        private int m_numSelections;                // number of forms selected by user from main dialog's forms list.
        /// <summary>
        /// Setting CheckState and SelectedIndex in the constructor raises CheckedChanged and
        /// SelectedIndexChanged, and the guarded handlers return while this is false. Without the
        /// guard, the units handler could convert lengths and SetEnabledStates could run against
        /// half-set controls.
        /// </summary>
        private bool m_isFormInitialized;           // Has form been initialized yet?
        private bool m_isAddMode;                   // Is form editing to add a new paper sizes?
        /// <summary>
        /// Every length field below holds a value in this unit.
        /// comboBoxFormUnits_SelectedIndexChanged converts all six lengths before changing it, and
        /// UpdateDocumentForm stores the lengths as numbers in this unit.
        /// </summary>
        private Units m_selectedUnits;              // currently selected form units.
        /// <summary>
        /// Width in m_selectedUnits. It is seeded from the first selection and replaced by a
        /// default when zero, then rewritten by its Leave handler and by unit changes. It is
        /// written on OK only when both it and the height are positive.
        /// </summary>
        private double m_selectedSizeX;
        private double m_selectedSizeY;
        /// <summary>
        /// Margins are plain doubles with no null marker, so 0.0 stands for an absent margin.
        /// UpdateDocumentForm clears a stored margin instead of writing it when the value is not
        /// positive.
        /// </summary>
        private double m_selectedMarginLeft;
        private double m_selectedMarginBottom;
        private double m_selectedMarginRight;
        private double m_selectedMarginTop;

        /// <summary>
        /// Constructor for the form dialog box.  Initializes components and supplies contexts-sensitive help.
        /// </summary>
        /// <param name="isAddMode">true if dialog box is being invoked to add a new form.</param>
        internal PaperSizeEditForm(bool isAddMode)
        {
            // Taken before any controls exist; only the edit-mode loop below reads from it.
            IECInstance eci = MyApp.Doc.Instance;

            // Obligatory call...
            InitializeComponent();

            // Supply context-sensitive help...
            SetHelpInfo(Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"),
                        Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_PRNCFGEDIT_FORMEDIT"));

            // Initialize form state...
            m_isAddMode = isAddMode;
            // Starting unit for add mode; in edit mode the first selected entry's Units overwrites
            // it inside the loop.
            m_selectedUnits = (Units)mdlPlot_getDefaultOSUnits();

            // Set these values false if any value is different
            // across the selected forms.
            bool isDisplay = true;
            bool isName = true;
            bool isSize = true;
            bool isMarginLeft = true;
            bool isMarginRight = true;
            bool isUnits = true;
            bool isScale = true;
            bool isWeightScale = true;
            bool isStyleScale = true;
            bool isAutoRotate = true;
            bool isDefault = true;
            // Holds the first selected entry's IsDefault; isDefault then records whether every
            // later entry matches it.
            bool isDefaultForm = false;
            // These values come from the first selected entry. The declared defaults survive when
            // that entry lacks the property; for example, the three scales stay 1.0.
            string selectedDisplayName = string.Empty;
            string selectedActualName = string.Empty;
            double selectedFormScale = 1.0;
            double selectedLineWeightScale = 1.0;
            double selectedLineStyleScale = 1.0;
            OrthoRotation selectedAutoRotateDir = OrthoRotation.None;
            // Each hasSelected* becomes true once any selected entry holds a non-null value. For
            // optional properties, it decides Checked versus Unchecked below.
            bool hasSelectedLeftMargin = false;
            bool hasSelectedBottomMargin = false;
            bool hasSelectedRightMargin = false;
            bool hasSelectedTopMargin = false;
            bool hasSelectedScale = false;
            bool hasSelectedLineWeightScale = false;
            bool hasSelectedLineStyleScale = false;
            bool hasSelectedAutoRotate = false;
            // Add mode reads no entry, so every flag stays true and every value keeps its declared
            // default; the assignments below only restate them.
            if (m_isAddMode)
            {
                // No form is selected by add dialog,
                // so no need to do anything here...must initialize below.
                // Default values were set above outside if-else statement above...
                // Let's just make it clear here...
                isDisplay = true;
                isName = true;
                isSize = true;
                isMarginLeft = true;
                isMarginRight = true;
                isUnits = true;
                isScale = true;
                isWeightScale = true;
                isStyleScale = true;
                isAutoRotate = true;
                isDefault = true;
            }
            else
            {
                // The first pass through the loop seeds the shared values; each later pass only
                // compares against them and clears flags on a difference.
                bool isFirstSelection = true;

                // SelectedIndices are list positions. The document index comes from each item's
                // Tag because the list order need not match the order of the Forms array.
                foreach (int instanceArrayIndex in MyApp.Form.listViewForms.SelectedIndices)
                {
                    // Get the real Form array index from the ListView Item's Tag.
                    int realFormIndex = (int)MyApp.Form.listViewForms.Items[instanceArrayIndex].Tag;

                    // Get the selected fids from the document to initialize the forms.
                    int index = realFormIndex;
                    // Property path prefix: for document index 3 it gives "Forms[3].", and the
                    // reads below extend it to paths such as "Forms[3].Margins.Left".
                    string baseString = string.Format("Forms[{0}].", index);
                    IECPropertyValue pv;

                    // Display name...
                    pv = eci.GetPropertyValue(baseString + "DisplayName");
                    // Display names compare as exact strings, so "A4" and "a4" differ and leave
                    // the name Indeterminate.
                    if (isFirstSelection)
                    {
                        selectedDisplayName = pv.StringValue;
                    }
                    else if (selectedDisplayName != pv.StringValue)
                    {
                        isDisplay = false;
                    }

                    // Actual name...
                    pv = eci.GetPropertyValue(baseString + "ActualName");
                    // A null ActualName counts as empty. After a first entry named "A", a later
                    // null entry clears isName. After a null first entry, a later named entry
                    // differs from the empty seed and also clears it.
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            selectedActualName = pv.StringValue;
                        }
                        else if (selectedActualName != pv.StringValue)
                        {
                            isName = false;
                        }
                    }
                    else if (!isFirstSelection && selectedActualName != string.Empty)
                    {
                        isName = false;
                    }

                    // Default value?
                    pv = eci.GetPropertyValue(baseString + "IsDefault");
                    // An entry counts as default only when IsDefault holds the integer 1; null or
                    // any other value counts as not default. Any disagreement with the first entry
                    // clears isDefault.
                    if (pv != null && !pv.IsNull && pv.IntValue == 1)
                    {
                        if (isFirstSelection)
                        {
                            isDefaultForm = true;
                        }
                        else if (!isDefaultForm)
                        {
                            isDefault = false;
                        }
                    }
                    else if (!isFirstSelection)
                    {
                        if (isDefaultForm)
                        {
                            isDefault = false;
                        }
                    }

                    // Form units...
                    pv = eci.GetPropertyValue(baseString + "Units");
                    // The first entry's Units replaces the native default, so the lengths shown
                    // later are in that entry's unit. Entries in other units only clear isUnits;
                    // their values are not converted here.
                    if (isFirstSelection)
                    {
                        m_selectedUnits = (Units)pv.IntValue;
                    }
                    else if (m_selectedUnits != (Units)pv.IntValue)
                    {
                        isUnits = false;
                    }
                    
                    // X size...
                    pv = eci.GetPropertyValue(baseString + "Size.X");
                    // Width and height share isSize because one checkbox governs both, so a
                    // mismatch in either sets it false.
                    if (isFirstSelection)
                    {
                        m_selectedSizeX = pv.DoubleValue;
                    }
                    else if (m_selectedSizeX != pv.DoubleValue)
                    {
                        isSize = false;
                    }
                    
                    // Y size...
                    pv = eci.GetPropertyValue(baseString + "Size.Y");
                    if (isFirstSelection)
                    {
                        m_selectedSizeY = pv.DoubleValue;
                    }
                    else if (m_selectedSizeY != pv.DoubleValue)
                    {
                        isSize = false;
                    }
                    
                    // Left margin...
                    pv = eci.GetPropertyValue(baseString + "Margins.Left");
                    // Left and bottom margins share isMarginLeft, matching the single left/bottom
                    // checkbox, so the bottom block below also clears isMarginLeft.
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            m_selectedMarginLeft = pv.DoubleValue;
                        }
                        else if (m_selectedMarginLeft != pv.DoubleValue)
                        {
                            isMarginLeft = false;
                        }
                        // Set for any entry that has a value, so a later entry without one counts
                        // as a mismatch.
                        hasSelectedLeftMargin = true;
                    }
                    else if (!isFirstSelection)
                    {
                        // An entry without the margin differs only if an earlier entry had one;
                        // two entries that both lack it still agree.
                        if (hasSelectedLeftMargin)
                        {
                            isMarginLeft = false;
                        }
                    }
                    
                    // Lower margin...
                    pv = eci.GetPropertyValue(baseString + "Margins.Bottom");
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            m_selectedMarginBottom = pv.DoubleValue;
                        }
                        else if (m_selectedMarginBottom != pv.DoubleValue)
                        {
                            // Clears the shared left/bottom flag, since
                            // checkBoxFormMarginsLeftBottom covers both margins.
                            isMarginLeft = false;
                        }
                        hasSelectedBottomMargin = true;
                    }
                    else if (!isFirstSelection)
                    {
                        if (hasSelectedBottomMargin)
                        {
                            isMarginLeft = false;
                        }
                    }
                    
                    // Right margin...
                    pv = eci.GetPropertyValue(baseString + "Margins.Right");
                    // Right and top share isMarginRight for the right/top checkbox, in the same
                    // way as left and bottom.
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            m_selectedMarginRight = pv.DoubleValue;
                        }
                        else if (m_selectedMarginRight != pv.DoubleValue)
                        {
                            isMarginRight = false;
                        }
                        hasSelectedRightMargin = true;
                    }
                    else if (!isFirstSelection)
                    {
                        if (hasSelectedRightMargin)
                        {
                            isMarginRight = false;
                        }
                        
                    }
                    
                    // Top margin...
                    pv = eci.GetPropertyValue(baseString + "Margins.Top");
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            m_selectedMarginTop = pv.DoubleValue;
                        }
                        else if (m_selectedMarginTop != pv.DoubleValue)
                        {
                            isMarginRight = false;
                        }
                        hasSelectedTopMargin = true;
                    }
                    else if (!isFirstSelection)
                    {
                        if (hasSelectedTopMargin)
                        {
                            isMarginRight = false;
                        }
                    }
                    
                    // Form scale...
                    pv = eci.GetPropertyValue(baseString + "DefaultFormScale");
                    // The optional scales follow the margin pattern. When no entry has a value,
                    // selectedFormScale stays 1.0 and hasSelectedScale stays false, so the
                    // checkbox ends Unchecked.
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            selectedFormScale = pv.DoubleValue;
                        }
                        else if (selectedFormScale != pv.DoubleValue)
                        {
                            isScale = false;
                        }
                        hasSelectedScale = true;
                    }
                    else if (!isFirstSelection)
                    {
                        if (hasSelectedScale)
                        {
                            isScale = false;
                        }
                    }
                    
                    // Line weight scale...
                    pv = eci.GetPropertyValue(baseString + "LineWeightScale");
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            selectedLineWeightScale = pv.DoubleValue;
                        }
                        else if (selectedLineWeightScale != pv.DoubleValue)
                        {
                            isWeightScale = false;
                        }
                        hasSelectedLineWeightScale = true;
                    }
                    else if (!isFirstSelection)
                    {
                        if (hasSelectedLineWeightScale)
                        {
                            isWeightScale = false;
                        }
                        
                    }
                    
                    // Line style scale...
                    pv = eci.GetPropertyValue(baseString + "LineStyleScale");
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            selectedLineStyleScale = pv.DoubleValue;
                        }
                        else if (selectedLineStyleScale != pv.DoubleValue)
                        {
                            isStyleScale = false;
                        }
                        hasSelectedLineStyleScale = true;
                    }
                    else if (!isFirstSelection)
                    {
                        if (hasSelectedLineStyleScale)
                        {
                            isStyleScale = false;
                        }
                    }
                    
                    // Auto rotate...
                    pv = eci.GetPropertyValue(baseString + "AutoRotateDir");
                    // AutoRotateDir is stored as an int and compared after casting to
                    // OrthoRotation. The first entry's value also picks the combo index after the
                    // loop.
                    if (pv != null && !pv.IsNull)
                    {
                        if (isFirstSelection)
                        {
                            selectedAutoRotateDir = (OrthoRotation)pv.IntValue;
                        }
                        else if (selectedAutoRotateDir != (OrthoRotation)pv.IntValue)
                        {
                            isAutoRotate = false;
                        }
                        hasSelectedAutoRotate = true;
                    }
                    else if (!isFirstSelection)
                    {
                        if (hasSelectedAutoRotate)
                        {
                            isAutoRotate = false;
                        }
                    }
                    
                    // Cleared after the first entry so that later passes compare instead of seed;
                    // m_numSelections counts the entries and decides two-state behaviour below.
                    isFirstSelection = false;
                    ++m_numSelections;
                } // end for each selected form.
            }

            // With one entry, or with none in add mode, no flag can turn false, so the checkboxes
            // lose their third state. The display name, size and units boxes are also hidden,
            // leaving those properties to the CheckState set below.
            if (m_isAddMode || m_numSelections == 1)
            {
                // No point in making each "change enable" checkbox a tri-state
                // if isDisplay etc. could ever be 'indeterminate'...
                checkBoxDisplayName.Visible = false;
                checkBoxFormSize.Visible = false;
                checkBoxFormUnits.Visible = false;
                checkBoxDisplayName.ThreeState = false;
                checkBoxActualName.ThreeState = false;
                checkBoxFormSize.ThreeState = false;
                checkBoxFormMarginsLeftBottom.ThreeState = false;
                checkBoxFormMarginsRightTop.ThreeState = false;
                checkBoxFormUnits.ThreeState = false;
                checkBoxFormScale.ThreeState = false;
                checkBoxFormWeightScale.ThreeState = false;
                checkBoxFormStyleScale.ThreeState = false;
                checkBoxFormAutoRotate.ThreeState = false;
                checkBoxDefaultForm.ThreeState = false;
            }

            // Set checkbox, text box and combo box states...

            // Default value...
            if (isDefault)
            {
                // Checked or Unchecked mirrors the shared IsDefault value, and Indeterminate means
                // the entries differ. UpdateDocumentForm treats Indeterminate like Unchecked and
                // clears IsDefault.
                if (isDefaultForm)
                {
                    checkBoxDefaultForm.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxDefaultForm.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxDefaultForm.CheckState = CheckState.Indeterminate;
            }
            
            // Display name...
            textBoxDisplayName.Text = selectedDisplayName;
            // The display name box is Checked in add mode even though the name is empty, so the
            // new entry's name gets written. In edit mode, an empty shared name leaves it
            // Unchecked.
            if (isDisplay)
            {
                if (m_isAddMode || selectedDisplayName != string.Empty)
                {
                    checkBoxDisplayName.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxDisplayName.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxDisplayName.CheckState = CheckState.Indeterminate;
            }
            
            // Add this section to work around the fact that the text
            // boxes sometimes stay blank when you click on the CheckBox.
            if (selectedDisplayName == string.Empty)
            {
                // An empty name is replaced in the box by the localized DefaultFormName string.
                // Add mode shows this text, and OK writes it when the box is Checked.
                textBoxDisplayName.Text = MyApp.GetLocalizedString("DefaultFormName");
            }
            
            // Actual name...
            textBoxActualName.Text = selectedActualName;
            // An empty shared ActualName, including the case where every entry holds null, leaves
            // the box Unchecked; UpdateDocumentForm treats that as clearing ActualName.
            if (isName)
            {
                if (selectedActualName != string.Empty)
                {
                    checkBoxActualName.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxActualName.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxActualName.CheckState = CheckState.Indeterminate;
            }
            
            // Form units...
            if (isUnits || m_isAddMode)
            {
                // Add mode always starts Checked so the new entry gets Units written.
                // Indeterminate here later blocks size and margin editing in SetEnabledStates.
                checkBoxFormUnits.CheckState = CheckState.Checked;
            }
            else
            {
                checkBoxFormUnits.CheckState = CheckState.Indeterminate;
            }

            // Millimeters maps to index 0 and every other unit to index 1. The
            // SelectedIndexChanged this raises is ignored by the initialization guard.
            comboBoxFormUnits.SelectedIndex = GetComboBoxIndexFromUnits(m_selectedUnits);

            // Update unit suffix strings...
            string units = MainForm.GetUnitsLabel(m_selectedUnits);
            // All three suffix labels show the same unit string, since sizes and margins share
            // m_selectedUnits.
            labelFormSizeUnits.Text = units;
            labelFormMarginsUnits1.Text = units;
            labelFormMarginsUnits2.Text = units;

            // Size...
            // If the size wasn't specified for any paper sizes when editing the paper size,
            // use a default...
            if (m_selectedSizeX == 0.0)
            {
                // A zero width, as in add mode or when the first entry's width is 0, becomes 297
                // in millimetres or 11 in any other unit. The height below likewise becomes 210 or
                // 8.5.
                m_selectedSizeX = (Units.Millimeters == m_selectedUnits ? 297.0 : 11.0);  // metric: A4
            }
            if (m_selectedSizeY == 0.0)
            {
                m_selectedSizeY = (Units.Millimeters == m_selectedUnits ? 210.0 : 8.5); // metric: A4
            }
            // G6 keeps six significant digits: 297.0 shows as "297" and 8.5 as "8.5".
            textBoxFormSizeX.Text = m_selectedSizeX.ToString("G6");
            // Size is Indeterminate only when the entries differ; the X and Y boxes show the first
            // entry's values either way.
            if (isSize || m_isAddMode)
            {
                checkBoxFormSize.CheckState = CheckState.Checked;
            }
            else
            {
                checkBoxFormSize.CheckState = CheckState.Indeterminate;
            }
            textBoxFormSizeY.Text = m_selectedSizeY.ToString("G6");
            if (isSize || m_isAddMode)
            {
                checkBoxFormSize.CheckState = CheckState.Checked;
            }
            else
            {
                checkBoxFormSize.CheckState = CheckState.Indeterminate;
            }
            
            // Left/bottom margins...
            if (isMarginLeft)
            {
                // The text boxes are filled when any entry had either margin; the other side then
                // shows its field, which is 0 unless the first entry had it. With no margin
                // anywhere, the boxes keep their designer text and the checkbox is Unchecked.
                if (hasSelectedLeftMargin || hasSelectedBottomMargin)
                {
                    textBoxFormMarginsLeft.Text = m_selectedMarginLeft.ToString("G6");
                    textBoxFormMarginsBottom.Text = m_selectedMarginBottom.ToString("G6");
                    checkBoxFormMarginsLeftBottom.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxFormMarginsLeftBottom.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                // Indeterminate here means the selections disagree on left or bottom, and
                // UpdateDocumentForm then leaves both stored values untouched.
                checkBoxFormMarginsLeftBottom.CheckState = CheckState.Indeterminate;
            }
            
            // Right/top margins...
            if (isMarginRight)
            {
                // Same rules as the left/bottom pair, applied to the right and top margins and the
                // right/top checkbox.
                if (hasSelectedRightMargin || hasSelectedTopMargin)
                {
                    textBoxFormMarginsRight.Text = m_selectedMarginRight.ToString("G6");
                    textBoxFormMarginsTop.Text = m_selectedMarginTop.ToString("G6");
                    checkBoxFormMarginsRightTop.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxFormMarginsRightTop.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxFormMarginsRightTop.CheckState = CheckState.Indeterminate;
            }
            
            // Default form scale...
            if (isScale)
            {
                // The value is shown only when some entry had a scale. Otherwise the box is
                // Unchecked, and OK clears DefaultFormScale on each entry unless the user checks
                // it.
                if (hasSelectedScale)
                {
                    textBoxFormScale.Text = selectedFormScale.ToString("G6");
                    checkBoxFormScale.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxFormScale.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxFormScale.CheckState = CheckState.Indeterminate;
            }
            
            // Default line weight scale...
            if (isWeightScale)
            {
                // Line weight scale uses the same show-or-Unchecked rule as the form scale.
                if (hasSelectedLineWeightScale)
                {
                    textBoxFormWeightScale.Text = selectedLineWeightScale.ToString("G6");
                    checkBoxFormWeightScale.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxFormWeightScale.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxFormWeightScale.CheckState = CheckState.Indeterminate;
            }
            
            // Default style scale...
            if (isStyleScale)
            {
                // Line style scale uses the same show-or-Unchecked rule as the form scale.
                if (hasSelectedLineStyleScale)
                {
                    textBoxFormStyleScale.Text = selectedLineStyleScale.ToString("G6");
                    checkBoxFormStyleScale.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxFormStyleScale.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxFormStyleScale.CheckState = CheckState.Indeterminate;
            }
            
            // Auto-rotation...
            if (isAutoRotate)
            {
                // Only the checkbox depends on the flags; the combo is set below from the first
                // entry's direction either way.
                if (hasSelectedAutoRotate)
                {
                    checkBoxFormAutoRotate.CheckState = CheckState.Checked;
                }
                else
                {
                    checkBoxFormAutoRotate.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                checkBoxFormAutoRotate.CheckState = CheckState.Indeterminate;
            }

            // None, the default when no entry has a direction, maps to index 1, the middle item.
            comboBoxFormAutoRotate.SelectedIndex = GetComboBoxIndexFromRotateDir(selectedAutoRotateDir);
            
            // Handlers start working only now, after every control holds its initial value.
            // SetEnabledStates is then run once directly, because the guarded events raised
            // earlier returned without doing so.
            m_isFormInitialized = true;
            SetEnabledStates();
        }
        
        /// <summary>
        /// Cleans up the components used by this dialog window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes components only on an explicit Dispose; the base call runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Helper function converts a Units enum to a combobox index in the context of this dialog.
        /// </summary>
        /// <param name="units">Units enum to convert.</param>
        /// <returns>The matching combobox index.</returns>
        private static int GetComboBoxIndexFromUnits(Units units)
        {
            // Any unit other than Millimeters maps to index 1, which GetUnitsFromComboBoxIndex
            // reads back as Inches; only those two units round-trip unchanged.
            switch (units)
            {
                case Units.Millimeters:
                {
                    return 0;
                }
                default:
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Helper function converts a combobox index into an OrthoRotation enumerator.
        /// </summary>
        /// <param name="index">Combobox index to convert.</param>
        /// <returns>The matching OrthoRotation enum.</returns>
        private static OrthoRotation GetRotateDirFromComboBoxIndex(int index)
        {
            // Indices 2 and above, and -1 when nothing is selected, all give Orthogonal.
            switch (index)
            {
                case 0:
                {
                    return OrthoRotation.NonOrthogonal;
                }
                case 1:
                {
                    return OrthoRotation.None;
                }
                default:
                {
                    return OrthoRotation.Orthogonal;
                }
            }
        }

        /// <summary>
        /// Helper function converts an OrthoRotation to a combobox index.
        /// </summary>
        /// <param name="rotateDir">OrthoRotation enum to convert.</param>
        /// <returns>The matching combobox index.</returns>
        private static int GetComboBoxIndexFromRotateDir(OrthoRotation rotateDir)
        {
            // Inverse of GetRotateDirFromComboBoxIndex for the three named values; any other
            // OrthoRotation maps to 2 and so comes back as Orthogonal.
            switch (rotateDir)
            {
                case OrthoRotation.NonOrthogonal:
                {
                    return 0;
                }
                case OrthoRotation.None:
                {
                    return 1;
                }
                default:
                {
                    return 2;
                }
            }
        }

        /// <summary>
        /// Helper function for converting a combobox index to a Units enum.
        /// </summary>
        /// <param name="index">Combobox index to convert.</param>
        /// <returns>The matching Units enum.</returns>
        private static Units GetUnitsFromComboBoxIndex(int index)
        {
            // Every index other than 0, including -1 when nothing is selected, yields Inches.
            switch (index)
            {
                case 0:
                {
                    return Units.Millimeters;
                }
                default:
                {
                    return Units.Inches;
                }
            }
        }
        
        /// <summary>
        /// Common routine to determine enabled states for this form's controls.
        /// Called by code that initializes form controls and responds to control changes made by user.
        /// </summary>
        private void SetEnabledStates()
        {
            // Each label and input pair is enabled only when its box is Checked. Both Unchecked
            // and Indeterminate disable it, so values that will not be written cannot be typed.
            if (checkBoxDisplayName.CheckState == CheckState.Checked)
            {
                labelDisplayName.Enabled = true;
                textBoxDisplayName.Enabled = true;
            }
            else
            {
                labelDisplayName.Enabled = false;
                textBoxDisplayName.Enabled = false;
            }

            if (checkBoxActualName.CheckState == CheckState.Checked)
            {
                labelActualName.Enabled = true;
                textBoxActualName.Enabled = true;
            }
            else
            {
                labelActualName.Enabled = false;
                textBoxActualName.Enabled = false;
            }

            // Size and margins also need the units box Checked because their numbers are in
            // m_selectedUnits. When units are mixed across entries (Indeterminate), lengths stay
            // read-only.
            if (checkBoxFormSize.CheckState == CheckState.Checked && checkBoxFormUnits.CheckState == CheckState.Checked)
            {
                labelFormSize.Enabled = true;
                textBoxFormSizeX.Enabled = true;
                textBoxFormSizeY.Enabled = true;
                labelFormSizeUnits.Enabled = true;
            }
            else
            {
                labelFormSize.Enabled = false;
                textBoxFormSizeX.Enabled = false;
                textBoxFormSizeY.Enabled = false;
                labelFormSizeUnits.Enabled = false;
            }

            if (checkBoxFormMarginsLeftBottom.CheckState == CheckState.Checked && checkBoxFormUnits.CheckState == CheckState.Checked)
            {
                labelFormMarginsLeftBottom.Enabled = true;
                textBoxFormMarginsLeft.Enabled = true;
                textBoxFormMarginsBottom.Enabled = true;
                labelFormMarginsUnits1.Enabled = true;
            }
            else
            {
                labelFormMarginsLeftBottom.Enabled = false;
                textBoxFormMarginsLeft.Enabled = false;
                textBoxFormMarginsBottom.Enabled = false;
                labelFormMarginsUnits1.Enabled = false;
            }

            if (checkBoxFormMarginsRightTop.CheckState == CheckState.Checked && checkBoxFormUnits.CheckState == CheckState.Checked)
            {
                labelFormMarginsRightTop.Enabled = true;
                textBoxFormMarginsRight.Enabled = true;
                textBoxFormMarginsTop.Enabled = true;
                labelFormMarginsUnits2.Enabled = true;
            }
            else
            {
                labelFormMarginsRightTop.Enabled = false;
                textBoxFormMarginsRight.Enabled = false;
                textBoxFormMarginsTop.Enabled = false;
                labelFormMarginsUnits2.Enabled = false;
            }

            // The units combo follows its own checkbox only; hiding the box in single or add mode
            // does not change its Checked state.
            if (checkBoxFormUnits.CheckState == CheckState.Checked)
            {
                labelFormUnits.Enabled = true;
                comboBoxFormUnits.Enabled = true;
            }
            else
            {
                labelFormUnits.Enabled = false;
                comboBoxFormUnits.Enabled = false;
            }

            // The three scale boxes are gated by their own checkboxes alone, since scales carry no
            // unit.
            if (checkBoxFormScale.CheckState == CheckState.Checked)
            {
                labelFormScale.Enabled = true;
                textBoxFormScale.Enabled = true;
            }
            else
            {
                labelFormScale.Enabled = false;
                textBoxFormScale.Enabled = false;
            }

            if (checkBoxFormWeightScale.CheckState == CheckState.Checked)
            {
                labelFormWeightScale.Enabled = true;
                textBoxFormWeightScale.Enabled = true;
            }
            else
            {
                labelFormWeightScale.Enabled = false;
                textBoxFormWeightScale.Enabled = false;
            }

            if (checkBoxFormStyleScale.CheckState == CheckState.Checked)
            {
                labelFormStyleScale.Enabled = true;
                textBoxFormStyleScale.Enabled = true;
            }
            else
            {
                labelFormStyleScale.Enabled = false;
                textBoxFormStyleScale.Enabled = false;
            }

            // The rotation combo keeps its selected index while disabled; UpdateDocumentForm reads
            // it only when this box is Checked.
            if (checkBoxFormAutoRotate.CheckState == CheckState.Checked)
            {
                labelFormAutoRotate.Enabled = true;
                comboBoxFormAutoRotate.Enabled = true;
            }
            else
            {
                labelFormAutoRotate.Enabled = false;
                comboBoxFormAutoRotate.Enabled = false;
            }
        }

        #endregion Windows Forms Controls, Initialization Code and Data

        #region Windows Forms Event Handler Code

        // Windows Forms Event Handler Code

        /// <summary>
        /// Handle change in enabled state of checkBoxDisplayName.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxDisplayName_CheckedChanged(object sender, System.EventArgs e)
        {
            // Events raised by the constructor's CheckState assignments return here. After
            // initialization, each toggle re-runs SetEnabledStates, as the other checkbox handlers
            // below do.
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxActualName.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxActualName_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormSize.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormSize_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormMarginsLeftBottom.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormMarginsLeftBottom_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormMarginsRightTop.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormMarginsRightTop_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormUnits.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormUnits_CheckedChanged(object sender, System.EventArgs e)
        {
            // Besides the units combo, this box also gates the size and margin controls through
            // SetEnabledStates.
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormScale.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormScale_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormWeightScale.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormWeightScale_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormStyleScale.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormStyleScale_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in enabled state of checkBoxFormAutoRotate.
        /// Updates enabled states of controls in this dialog box.
        /// </summary>
        private void checkBoxFormAutoRotate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            SetEnabledStates();
        }

        /// <summary>
        /// Handle change in selection of combobox comboBoxFormUnits
        /// Updates strings in this dialog box to reflect new units and converts them.
        /// </summary>
        private void comboBoxFormUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Ignores the SelectedIndex assignment made in the constructor.
            if (false == m_isFormInitialized)
            {
                return;
            }

            Units units = GetUnitsFromComboBoxIndex(comboBoxFormUnits.SelectedIndex);
            // Reselecting the current unit returns before any conversion.
            if (m_selectedUnits == units)
            {
                return;
            }

            // Convert units from old to new units...
            m_selectedSizeX = MyApp.Doc.ConvertUnits(m_selectedSizeX, m_selectedUnits, units);
            // All six lengths are converted from the old unit to the new one before
            // m_selectedUnits changes; each ConvertUnits call needs the old unit, so this order is
            // required.
            m_selectedSizeY = MyApp.Doc.ConvertUnits(m_selectedSizeY, m_selectedUnits, units);
            m_selectedMarginLeft = MyApp.Doc.ConvertUnits(m_selectedMarginLeft, m_selectedUnits, units);
            m_selectedMarginBottom = MyApp.Doc.ConvertUnits(m_selectedMarginBottom, m_selectedUnits, units);
            m_selectedMarginRight = MyApp.Doc.ConvertUnits(m_selectedMarginRight, m_selectedUnits, units);
            m_selectedMarginTop = MyApp.Doc.ConvertUnits(m_selectedMarginTop, m_selectedUnits, units);

            // Save new units...
            m_selectedUnits = units;

            // Update user interface...
            textBoxFormSizeX.Text = m_selectedSizeX.ToString("G6");
            // The boxes show the converted fields rounded to six significant digits, so 11.6929134
            // shows as "11.6929". The fields keep full precision until a Leave handler reparses
            // the text. The margin boxes are rewritten even when their checkbox is not Checked,
            // showing 0 for absent margins.
            textBoxFormSizeY.Text = m_selectedSizeY.ToString("G6");
            textBoxFormMarginsLeft.Text = m_selectedMarginLeft.ToString("G6");
            textBoxFormMarginsBottom.Text = m_selectedMarginBottom.ToString("G6");
            textBoxFormMarginsRight.Text = m_selectedMarginRight.ToString("G6");
            textBoxFormMarginsTop.Text = m_selectedMarginTop.ToString("G6");
            // Suffix labels change together with the numbers, so text and unit stay consistent.
            string units_label = MainForm.GetUnitsLabel(m_selectedUnits);
            labelFormSizeUnits.Text = units_label;
            labelFormMarginsUnits1.Text = units_label;
            labelFormMarginsUnits2.Text = units_label;
        }

        /// <summary>
        /// Handle loss of focus of text box textBoxFormSizeX.
        /// Updates state of controls.
        /// </summary>
        private void textBoxFormSizeX_Leave(object sender, System.EventArgs e)
        {
            // Guard against Leave events before construction finishes.
            if (false == m_isFormInitialized)
            {
                return;
            }

            // An empty box sets the width to 0, which OK treats as no size: UpdateDocumentForm
            // skips the size write, and add mode refuses to create the entry.
            if (string.IsNullOrEmpty(textBoxFormSizeX.Text))
            {
                m_selectedSizeX = 0.0;
            }
            else
            {
                try
                {
                    // double.Parse follows the current culture's number format; a parse failure
                    // lands in the catch below and gives 0.
                    m_selectedSizeX = double.Parse(textBoxFormSizeX.Text);
                    // Negative widths are clamped to 0, so "-5" becomes 0 and the box shows "0".
                    if (m_selectedSizeX < 0.0)
                    {
                        m_selectedSizeX = 0.0;
                    }
                }
                catch
                {
                    m_selectedSizeX = 0.0;
                }
            }
            // Writes back the normalized value: "12.345678" is kept as 12.345678 but displayed as
            // "12.3457".
            textBoxFormSizeX.Text = m_selectedSizeX.ToString("G6");
            SetEnabledStates();
        }

        /// <summary>
        /// Handle loss of focus of text box textBoxFormSizeY.
        /// Updates state of controls.
        /// </summary>
        private void textBoxFormSizeY_Leave(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            // Same rules as the width: empty, unparsable or negative text gives 0, which blocks
            // the size write on OK.
            if (string.IsNullOrEmpty(textBoxFormSizeY.Text))
            {
                m_selectedSizeY = 0.0;
            }
            else
            {
                try
                {
                    m_selectedSizeY = double.Parse(textBoxFormSizeY.Text);
                    if (m_selectedSizeY < 0.0)
                    {
                        m_selectedSizeY = 0.0;
                    }
                }
                catch
                {
                    m_selectedSizeY = 0.0;
                }
            }
            textBoxFormSizeY.Text = m_selectedSizeY.ToString("G6");
            SetEnabledStates();
        }

        /// <summary>
        /// Handle loss of focus of text box textBoxFormMarginsLeft.
        /// Updates state of controls.
        /// </summary>
        private void textBoxFormMarginsLeft_Leave(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            // A left margin of 0, from empty, bad or negative text, makes UpdateDocumentForm clear
            // Margins.Left when the left/bottom box is Checked, rather than store 0.
            if (string.IsNullOrEmpty(textBoxFormMarginsLeft.Text))
            {
                m_selectedMarginLeft = 0.0;
            }
            else
            {
                try
                {
                    m_selectedMarginLeft = double.Parse(textBoxFormMarginsLeft.Text);
                    if (m_selectedMarginLeft < 0.0)
                    {
                        m_selectedMarginLeft = 0.0;
                    }
                }
                catch
                {
                    m_selectedMarginLeft = 0.0;
                }
            }
            textBoxFormMarginsLeft.Text = m_selectedMarginLeft.ToString("G6");
            SetEnabledStates();
        }

        /// <summary>
        /// Handle loss of focus of text box textBoxFormMarginsBottom.
        /// Updates state of controls.
        /// </summary>
        private void textBoxFormMarginsBottom_Leave(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            // Same parsing and clamping as the left margin; a 0 here clears Margins.Bottom on OK
            // under a Checked left/bottom box.
            if (string.IsNullOrEmpty(textBoxFormMarginsBottom.Text))
            {
                m_selectedMarginBottom = 0.0;
            }
            else
            {
                try
                {
                    m_selectedMarginBottom = double.Parse(textBoxFormMarginsBottom.Text);
                    if (m_selectedMarginBottom < 0.0)
                    {
                        m_selectedMarginBottom = 0.0;
                    }
                }
                catch
                {
                    m_selectedMarginBottom = 0.0;
                }
            }
            textBoxFormMarginsBottom.Text = m_selectedMarginBottom.ToString("G6");
            SetEnabledStates();
        }

        /// <summary>
        /// Handle loss of focus of text box textBoxFormMarginsRight.
        /// Updates state of controls.
        /// </summary>
        private void textBoxFormMarginsRight_Leave(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            // Same parsing and clamping; a 0 here clears Margins.Right on OK under a Checked
            // right/top box.
            if (string.IsNullOrEmpty(textBoxFormMarginsRight.Text))
            {
                m_selectedMarginRight = 0.0;
            }
            else
            {
                try
                {
                    m_selectedMarginRight = double.Parse(textBoxFormMarginsRight.Text);
                    if (m_selectedMarginRight < 0.0)
                    {
                        m_selectedMarginRight = 0.0;
                    }
                }
                catch
                {
                    m_selectedMarginRight = 0.0;
                }
            }
            textBoxFormMarginsRight.Text = m_selectedMarginRight.ToString("G6");
            SetEnabledStates();
        }

        /// <summary>
        /// Handle loss of focus of text box textBoxFormMarginsTop.
        /// Updates state of controls.
        /// </summary>
        private void textBoxFormMarginsTop_Leave(object sender, System.EventArgs e)
        {
            if (false == m_isFormInitialized)
            {
                return;
            }

            // Same parsing and clamping; a 0 here clears Margins.Top on OK under a Checked
            // right/top box.
            if (string.IsNullOrEmpty(textBoxFormMarginsTop.Text))
            {
                m_selectedMarginTop = 0.0;
            }
            else
            {
                try
                {
                    m_selectedMarginTop = double.Parse(textBoxFormMarginsTop.Text);
                
                    if (m_selectedMarginTop < 0.0)
                    {
                        m_selectedMarginTop = 0.0;
                    }
                }
                catch
                {
                    m_selectedMarginTop = 0.0;
                }
            }
            textBoxFormMarginsTop.Text = m_selectedMarginTop.ToString("G6");
            SetEnabledStates();
        }

        /// <summary>
        /// Handle loss of focus of textBoxDisplayName.
        /// Updates state of checkBoxDisplayName.
        /// </summary>
        private void textBoxDisplayName_Leave(object sender, System.EventArgs e)
        {
            // Mark the value indeterminate when the text is blank.
            
            if (textBoxDisplayName.Text == string.Empty && checkBoxDisplayName.ThreeState)
            {
                // In a multi-entry edit, blank text turns the box Indeterminate, so OK keeps each
                // entry's own name instead of writing an empty one. A two-state box keeps its
                // current state.
                checkBoxDisplayName.CheckState = CheckState.Indeterminate;
            }
        }

        /// <summary>
        /// Handle loss of focus of textBoxActualName.
        /// Updates state of checkBoxActualName.
        /// </summary>
        private void textBoxActualName_Leave(object sender, System.EventArgs e)
        {
            // Mark the value indeterminate when the text is blank.
            
            if (textBoxActualName.Text == string.Empty && checkBoxActualName.ThreeState)
            {
                // In a multi-entry edit, blank text goes Indeterminate so that ActualName is kept.
                // In two-state mode, a Checked box with blank text writes an empty string.
                checkBoxActualName.CheckState = CheckState.Indeterminate;
            }
        }

        #endregion WindowsFormsEventHandlerCode

        #region Private Methods

        // User defined methods.

        /// <summary>
        /// Updates data values in the MicroStation document for the given form.
        /// </summary>
        /// <param name="instanceArrayIndex">instance array index of form being changed.</param>
        private void UpdateDocumentForm(int instanceArrayIndex)
        {
            // Writes the dialog state to one Forms entry. Checked writes the value, Unchecked
            // clears it, and Indeterminate leaves the stored value alone, except for IsDefault
            // as noted below. Caller passes the document array index, not the list
            // position.
            IECInstance eci = MyApp.Doc.Instance;

            IECPropertyValue pv;

            // Form name...
            string basepropname = string.Format("Forms[{0}].", instanceArrayIndex);
            string propname = basepropname + "DisplayName";
            // DisplayName is written only when Checked and non-empty. An Unchecked box never
            // clears it, unlike ActualName below.
            if (checkBoxDisplayName.CheckState == CheckState.Checked && textBoxDisplayName.Text != string.Empty)
            {
                eci[propname].StringValue = textBoxDisplayName.Text;
            }

            // Actual name...
            propname = basepropname + "ActualName";
            // Unchecked nulls ActualName if it holds a value, Checked writes the text including an
            // empty string, and Indeterminate does neither.
            if (checkBoxActualName.CheckState == CheckState.Unchecked)
            {
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }
            else if (checkBoxActualName.CheckState == CheckState.Checked)
            {
                eci[propname].StringValue = textBoxActualName.Text;
            }

            // Size...
            // Size is written only when both sides are positive, as its X and Y in the current
            // m_selectedUnits.
            if (checkBoxFormSize.CheckState == CheckState.Checked && m_selectedSizeX > 0.0 && m_selectedSizeY > 0.0)
            {
                // Both sides are written together as numbers in m_selectedUnits. If either side is
                // 0, the stored size stays as it was even with the box Checked.
                eci[basepropname + "Size.X"].DoubleValue = m_selectedSizeX;
                eci[basepropname + "Size.Y"].DoubleValue = m_selectedSizeY;
            }

            // Left unit margin...
            if (checkBoxFormMarginsLeftBottom.CheckState == CheckState.Checked && m_selectedMarginLeft > 0.0)
            {
                // A Checked margin of 0 falls through to the else-if and clears the stored value,
                // so 0 means no margin. Unchecked clears too, and Indeterminate keeps the stored
                // value.
                propname = basepropname + "Margins.Left";
                eci[propname].DoubleValue = m_selectedMarginLeft;
            }
            else if (checkBoxFormMarginsLeftBottom.CheckState != CheckState.Indeterminate)
            {
                propname = basepropname + "Margins.Left";
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }

            // Bottom unit margin...
            if (checkBoxFormMarginsLeftBottom.CheckState == CheckState.Checked && m_selectedMarginBottom > 0.0)
            {
                // Bottom uses the same left/bottom checkbox: with left 5 and bottom 0 under
                // Checked, Left is written and Bottom is cleared.
                propname = basepropname + "Margins.Bottom";
                eci[propname].DoubleValue = m_selectedMarginBottom;
            }
            else if (checkBoxFormMarginsLeftBottom.CheckState != CheckState.Indeterminate)
            {
                propname = basepropname + "Margins.Bottom";
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }
            
            // Right unit margin...
            if (checkBoxFormMarginsRightTop.CheckState == CheckState.Checked && m_selectedMarginRight > 0.0)
            {
                // Right and top follow the same write-or-clear rules under the right/top checkbox.
                propname = basepropname + "Margins.Right";
                eci[propname].DoubleValue = m_selectedMarginRight;
            }
            else if (checkBoxFormMarginsRightTop.CheckState != CheckState.Indeterminate)
            {
                propname = basepropname + "Margins.Right";
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }

            // Top unit margin...
            if (checkBoxFormMarginsRightTop.CheckState == CheckState.Checked && m_selectedMarginTop > 0.0)
            {
                propname = basepropname + "Margins.Top";
                eci[propname].DoubleValue = m_selectedMarginTop;
            }
            else if (checkBoxFormMarginsRightTop.CheckState != CheckState.Indeterminate)
            {
                propname = basepropname + "Margins.Top";
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }

            // Units...
            propname = basepropname + "Units";
            // Units are written only when Checked; Indeterminate leaves each entry's stored unit
            // and its lengths as they were.
            if (checkBoxFormUnits.CheckState == CheckState.Checked)
            {
                // Lengths kept from this entry are converted from its old units to the new ones.
                pv = eci.GetPropertyValue(propname);
                // Conversion runs only when a stored unit exists and differs from the new one. A
                // null stored Units skips it, and the new unit is written over the lengths as they
                // stand.
                if (pv != null && false == pv.IsNull && (Units)pv.IntValue != m_selectedUnits)
                {
                    Units oldUnits = (Units)pv.IntValue;
                    // This negates the size-write condition above, so only stored sizes that were
                    // not just overwritten are converted. For example, an entry holding 11 by 8.5
                    // in inches has both numbers passed through ConvertUnits when the unit becomes
                    // millimetres.
                    if (!(checkBoxFormSize.CheckState == CheckState.Checked && m_selectedSizeX > 0.0 && m_selectedSizeY > 0.0))
                    {
                        ConvertStoredLength(eci, basepropname + "Size.X", oldUnits, m_selectedUnits);
                        ConvertStoredLength(eci, basepropname + "Size.Y", oldUnits, m_selectedUnits);
                    }
                    // Only Indeterminate margin pairs need conversion: Checked pairs were just
                    // written in the new unit or cleared, and Unchecked pairs were cleared.
                    if (checkBoxFormMarginsLeftBottom.CheckState == CheckState.Indeterminate)
                    {
                        ConvertStoredLength(eci, basepropname + "Margins.Left", oldUnits, m_selectedUnits);
                        ConvertStoredLength(eci, basepropname + "Margins.Bottom", oldUnits, m_selectedUnits);
                    }
                    if (checkBoxFormMarginsRightTop.CheckState == CheckState.Indeterminate)
                    {
                        ConvertStoredLength(eci, basepropname + "Margins.Right", oldUnits, m_selectedUnits);
                        ConvertStoredLength(eci, basepropname + "Margins.Top", oldUnits, m_selectedUnits);
                    }
                }
                // Stored as the enum's int value, the same form the constructor reads back with
                // IntValue.
                eci[propname].IntValue = (int)m_selectedUnits;
            }

            // Form scale...
            propname = basepropname + "DefaultFormScale";
            // Unchecked clears and Indeterminate keeps. Checked parses the text here, since the
            // scale boxes have no Leave handler.
            if (checkBoxFormScale.CheckState == CheckState.Unchecked)
            {
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }
            else if (checkBoxFormScale.CheckState == CheckState.Checked)
            {
                double dtmp;
                if (string.IsNullOrEmpty(textBoxFormScale.Text))
                {
                    dtmp = 0.0;
                }
                else
                {
                    try
                    {
                        dtmp = double.Parse(textBoxFormScale.Text);
                    }
                    catch
                    {
                        dtmp = 0.0;
                    }
                }
                // Only positive scales are stored; "0", "-2", blank or unparsable text clears
                // DefaultFormScale instead.
                if (dtmp > 0.0)
                {
                    eci[propname].DoubleValue = dtmp;
                }
                else
                {
                    pv = eci.GetPropertyValue(propname);
                    if (pv != null && false == pv.IsNull)
                    {
                        pv.SetToNull();
                    }
                }
            }

            // Line weight scale...
            propname = basepropname + "LineWeightScale";
            // Line weight scale uses the same three-way rule, and the same positive-only write, as
            // the form scale.
            if (checkBoxFormWeightScale.CheckState == CheckState.Unchecked)
            {
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }
            else if (checkBoxFormWeightScale.CheckState == CheckState.Checked)
            {
                double dtmp;
                if (string.IsNullOrEmpty(textBoxFormWeightScale.Text))
                {
                    dtmp = 0.0;
                }
                else
                {
                    try
                    {
                        dtmp = double.Parse(textBoxFormWeightScale.Text);
                    }
                    catch
                    {
                        dtmp = 0.0;
                    }
                }
                if (dtmp > 0.0)
                {
                    eci[propname].DoubleValue = dtmp;
                }
                else
                {
                    pv = eci.GetPropertyValue(propname);
                    if (pv != null && false == pv.IsNull)
                    {
                        pv.SetToNull();
                    }
                }
            }

            // Line style scale...
            propname = basepropname + "LineStyleScale";
            // Line style scale uses the same three-way rule, and the same positive-only write, as
            // the form scale.
            if (checkBoxFormStyleScale.CheckState == CheckState.Unchecked)
            {
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }
            else if (checkBoxFormStyleScale.CheckState == CheckState.Checked)
            {
                double dtmp;
                if (string.IsNullOrEmpty(textBoxFormStyleScale.Text))
                {
                    dtmp = 0.0;
                }
                else
                {
                    try
                    {
                        dtmp = double.Parse(textBoxFormStyleScale.Text);
                    }
                    catch
                    {
                        dtmp = 0.0;
                    }
                }
                if (dtmp > 0.0)
                {
                    eci[propname].DoubleValue = dtmp;
                }
                else
                {
                    pv = eci.GetPropertyValue(propname);
                    if (pv != null && false == pv.IsNull)
                    {
                        pv.SetToNull();
                    }
                }
            }

            // Auto rotate direction...
            propname = basepropname + "AutoRotateDir";
            // Unchecked clears AutoRotateDir, Checked stores the combo's direction as an int, and
            // Indeterminate keeps the stored value.
            if (checkBoxFormAutoRotate.CheckState == CheckState.Unchecked)
            {
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }
            else if (checkBoxFormAutoRotate.CheckState == CheckState.Checked)
            {
                // With no combo selection (index -1), the mapping yields Orthogonal.
                OrthoRotation rotateDir = GetRotateDirFromComboBoxIndex(comboBoxFormAutoRotate.SelectedIndex);
                eci[propname].IntValue = (int)rotateDir;
            }

            // Is this form the "default" form?  Only indicate form is default when checkbox is checked...
            propname = basepropname + "IsDefault";
            // IsDefault is set through NativeValue as true, while the constructor tests IntValue
            // == 1. Any state other than Checked nulls it, so OK on a mixed selection with the box
            // left Indeterminate clears IsDefault on every selected entry.
            if (checkBoxDefaultForm.CheckState == CheckState.Checked)
            {
                eci[propname].NativeValue = true;
            }
            else
            {
                pv = eci.GetPropertyValue(propname);
                if (pv != null && false == pv.IsNull)
                {
                    pv.SetToNull();
                }
            }
        }
        /// <summary>
        /// Converts one stored length property between units when it holds a value.
        /// </summary>
        private static void ConvertStoredLength(IECInstance eci, string propname, Units fromUnits, Units toUnits)
        {
            // Reads the old value first and writes the converted value back to the same property;
            // a null or missing value is left unconverted.
            IECPropertyValue pv = eci.GetPropertyValue(propname);
            if (pv != null && false == pv.IsNull)
            {
                eci[propname].DoubleValue = MyApp.Doc.ConvertUnits(pv.DoubleValue, fromUnits, toUnits);
            }
        }
        #endregion PrivateMethods

        #region Form Open/Close Button Event Code

        // Form Open/Close Button Event Code

        /// <summary>
        /// Handle click on buttonOK on form dialog box.
        /// Sets data from user interface to MicroStation document.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Enter accepts the dialog without moving focus, so the focused text box's Leave
            // handler is run here to take in the value just typed.
            if (textBoxFormSizeX.Focused)
                textBoxFormSizeX_Leave(textBoxFormSizeX, EventArgs.Empty);
            else if (textBoxFormSizeY.Focused)
                textBoxFormSizeY_Leave(textBoxFormSizeY, EventArgs.Empty);
            else if (textBoxFormMarginsLeft.Focused)
                textBoxFormMarginsLeft_Leave(textBoxFormMarginsLeft, EventArgs.Empty);
            else if (textBoxFormMarginsBottom.Focused)
                textBoxFormMarginsBottom_Leave(textBoxFormMarginsBottom, EventArgs.Empty);
            else if (textBoxFormMarginsRight.Focused)
                textBoxFormMarginsRight_Leave(textBoxFormMarginsRight, EventArgs.Empty);
            else if (textBoxFormMarginsTop.Focused)
                textBoxFormMarginsTop_Leave(textBoxFormMarginsTop, EventArgs.Empty);

            // Add mode appends one entry and leaves the list selecting only that entry; edit mode
            // rewrites every selected entry and refreshes its row.
            if (m_isAddMode)
            {
                // Deselect any forms that may be selected currently...
                foreach (int selectedListIndex in MyApp.Form.listViewForms.SelectedIndices)
                {
                    // Deselection happens before validation, so the earlier selection is lost even
                    // if the checks below reject the input.
                    MyApp.Form.listViewForms.Items[selectedListIndex].Selected = false;
                }

                // Check to make sure the data is valid.
                if (m_selectedSizeX <= 0.0 || m_selectedSizeY <= 0.0)
                {
                    // Returning here writes nothing to the document and adds no list item; a width
                    // or height reset to 0 by a Leave handler ends up here.
                    return;
                }

                // The name check uses the text box, not the checkbox; the localized default name
                // placed by the constructor passes it.
                if (textBoxDisplayName.Text == string.Empty)
                {
                    return;
                }

                // Get the next array index in the document and update it.
                int instanceArrayIndex = MyApp.Form.listViewForms.Items.Count;
                // The list's item count is used as the new Forms index, so the list must hold
                // exactly one item per Forms entry; with 5 items, the new entry is Forms[5].
                UpdateDocumentForm(instanceArrayIndex);

                // Get the new form information.
                string[] rowStrings = MyApp.Form.GetFormRowStringsFromDocument(instanceArrayIndex);

                // Create a new ListView Item for the new Form.
                System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem(rowStrings);

                // Add the new Form to the Forms list and select it.
                System.Windows.Forms.ListViewItem addedListItem = MyApp.Form.listViewForms.Items.Add(listItem);
                // The Tag stores the document index, so later edits find this entry whatever the
                // list order.
                addedListItem.Tag = instanceArrayIndex;
                // Selecting the new item makes it the sole selection, because every earlier item
                // was deselected above.
                addedListItem.Selected = true;
            }
            else
            {
                // Update all the selected items.
                // We must do it this way because the ListView
                // does not guarantee a sorted item array.
                foreach (int selectedListIndex in MyApp.Form.listViewForms.SelectedIndices)
                {
                    // Get the real Form array index from the ListView Item's Tag.
                    int instanceArrayIndex = (int)MyApp.Form.listViewForms.Items[selectedListIndex].Tag;

                    // Update the form in the Document.
                    UpdateDocumentForm(instanceArrayIndex);

                    // Update the Form using the array index.
                    // It may be different from the ListView index.
                    MyApp.Form.SetFormListIndexFromDocument(selectedListIndex);
                }
            }
        }
        #endregion Form Open/Close Button Event Code

        #region Custom Windows Forms Controls Creation and Initialization
        /// <summary>
        /// Builds every control from the class's localized resources and wires the checkbox, combo
        /// and text box handlers. All eleven checkboxes start three-state until the constructor
        /// reduces them. Both combos are DropDownList, so SelectedIndex is their only input, and
        /// their item order must match the index helpers. No Leave handler is attached to the three
        /// scale boxes. AcceptButton and CancelButton are the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PaperSizeEditForm));
            this.comboBoxFormUnits = new System.Windows.Forms.ComboBox();
            this.labelFormUnits = new System.Windows.Forms.Label();
            this.checkBoxDisplayName = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxDisplayName = new System.Windows.Forms.TextBox();
            this.labelDisplayName = new System.Windows.Forms.Label();
            this.labelActualName = new System.Windows.Forms.Label();
            this.textBoxActualName = new System.Windows.Forms.TextBox();
            this.checkBoxActualName = new System.Windows.Forms.CheckBox();
            this.labelFormSize = new System.Windows.Forms.Label();
            this.textBoxFormSizeX = new System.Windows.Forms.TextBox();
            this.checkBoxFormSize = new System.Windows.Forms.CheckBox();
            this.textBoxFormSizeY = new System.Windows.Forms.TextBox();
            this.textBoxFormMarginsBottom = new System.Windows.Forms.TextBox();
            this.labelFormMarginsLeftBottom = new System.Windows.Forms.Label();
            this.textBoxFormMarginsLeft = new System.Windows.Forms.TextBox();
            this.checkBoxFormMarginsLeftBottom = new System.Windows.Forms.CheckBox();
            this.textBoxFormMarginsTop = new System.Windows.Forms.TextBox();
            this.labelFormMarginsRightTop = new System.Windows.Forms.Label();
            this.textBoxFormMarginsRight = new System.Windows.Forms.TextBox();
            this.checkBoxFormMarginsRightTop = new System.Windows.Forms.CheckBox();
            this.checkBoxFormUnits = new System.Windows.Forms.CheckBox();
            this.labelFormSizeUnits = new System.Windows.Forms.Label();
            this.labelFormMarginsUnits1 = new System.Windows.Forms.Label();
            this.labelFormMarginsUnits2 = new System.Windows.Forms.Label();
            this.labelFormScale = new System.Windows.Forms.Label();
            this.textBoxFormScale = new System.Windows.Forms.TextBox();
            this.checkBoxFormScale = new System.Windows.Forms.CheckBox();
            this.labelFormWeightScale = new System.Windows.Forms.Label();
            this.textBoxFormWeightScale = new System.Windows.Forms.TextBox();
            this.checkBoxFormWeightScale = new System.Windows.Forms.CheckBox();
            this.labelFormStyleScale = new System.Windows.Forms.Label();
            this.textBoxFormStyleScale = new System.Windows.Forms.TextBox();
            this.checkBoxFormStyleScale = new System.Windows.Forms.CheckBox();
            this.checkBoxFormAutoRotate = new System.Windows.Forms.CheckBox();
            this.comboBoxFormAutoRotate = new System.Windows.Forms.ComboBox();
            this.labelFormAutoRotate = new System.Windows.Forms.Label();
            this.checkBoxDefaultForm = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            //
            // comboBoxFormUnits
            //
            this.comboBoxFormUnits.AccessibleDescription = resources.GetString("comboBoxFormUnits.AccessibleDescription");
            this.comboBoxFormUnits.AccessibleName = resources.GetString("comboBoxFormUnits.AccessibleName");
            this.comboBoxFormUnits.Anchor = ((AnchorStyles)(resources.GetObject("comboBoxFormUnits.Anchor")));
            this.comboBoxFormUnits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxFormUnits.BackgroundImage")));
            this.comboBoxFormUnits.Dock = ((DockStyle)(resources.GetObject("comboBoxFormUnits.Dock")));
            this.comboBoxFormUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFormUnits.Enabled = ((bool)(resources.GetObject("comboBoxFormUnits.Enabled")));
            this.comboBoxFormUnits.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxFormUnits.Font")));
            this.comboBoxFormUnits.ImeMode = ((ImeMode)(resources.GetObject("comboBoxFormUnits.ImeMode")));
            this.comboBoxFormUnits.IntegralHeight = ((bool)(resources.GetObject("comboBoxFormUnits.IntegralHeight")));
            this.comboBoxFormUnits.ItemHeight = ((int)(resources.GetObject("comboBoxFormUnits.ItemHeight")));
            this.comboBoxFormUnits.Items.AddRange(new object[] {
            resources.GetString("comboBoxFormUnits.Items"),
            resources.GetString("comboBoxFormUnits.Items1")});
            this.comboBoxFormUnits.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxFormUnits.Location")));
            this.comboBoxFormUnits.MaxDropDownItems = ((int)(resources.GetObject("comboBoxFormUnits.MaxDropDownItems")));
            this.comboBoxFormUnits.MaxLength = ((int)(resources.GetObject("comboBoxFormUnits.MaxLength")));
            this.comboBoxFormUnits.Name = "comboBoxFormUnits";
            this.comboBoxFormUnits.RightToLeft = ((RightToLeft)(resources.GetObject("comboBoxFormUnits.RightToLeft")));
            this.comboBoxFormUnits.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxFormUnits.Size")));
            this.comboBoxFormUnits.TabIndex = ((int)(resources.GetObject("comboBoxFormUnits.TabIndex")));
            this.comboBoxFormUnits.Text = resources.GetString("comboBoxFormUnits.Text");
            this.comboBoxFormUnits.Visible = ((bool)(resources.GetObject("comboBoxFormUnits.Visible")));
            this.comboBoxFormUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormUnits_SelectedIndexChanged);
            //
            // labelFormUnits
            //
            this.labelFormUnits.AccessibleDescription = resources.GetString("labelFormUnits.AccessibleDescription");
            this.labelFormUnits.AccessibleName = resources.GetString("labelFormUnits.AccessibleName");
            this.labelFormUnits.Anchor = ((AnchorStyles)(resources.GetObject("labelFormUnits.Anchor")));
            this.labelFormUnits.AutoSize = ((bool)(resources.GetObject("labelFormUnits.AutoSize")));
            this.labelFormUnits.Dock = ((DockStyle)(resources.GetObject("labelFormUnits.Dock")));
            this.labelFormUnits.Enabled = ((bool)(resources.GetObject("labelFormUnits.Enabled")));
            this.labelFormUnits.Font = ((System.Drawing.Font)(resources.GetObject("labelFormUnits.Font")));
            this.labelFormUnits.Image = ((System.Drawing.Image)(resources.GetObject("labelFormUnits.Image")));
            this.labelFormUnits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormUnits.ImageAlign")));
            this.labelFormUnits.ImageIndex = ((int)(resources.GetObject("labelFormUnits.ImageIndex")));
            this.labelFormUnits.ImeMode = ((ImeMode)(resources.GetObject("labelFormUnits.ImeMode")));
            this.labelFormUnits.Location = ((System.Drawing.Point)(resources.GetObject("labelFormUnits.Location")));
            this.labelFormUnits.Name = "labelFormUnits";
            this.labelFormUnits.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormUnits.RightToLeft")));
            this.labelFormUnits.Size = ((System.Drawing.Size)(resources.GetObject("labelFormUnits.Size")));
            this.labelFormUnits.TabIndex = ((int)(resources.GetObject("labelFormUnits.TabIndex")));
            this.labelFormUnits.Text = resources.GetString("labelFormUnits.Text");
            this.labelFormUnits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormUnits.TextAlign")));
            this.labelFormUnits.Visible = ((bool)(resources.GetObject("labelFormUnits.Visible")));
            //
            // checkBoxDisplayName
            //
            this.checkBoxDisplayName.AccessibleDescription = resources.GetString("checkBoxDisplayName.AccessibleDescription");
            this.checkBoxDisplayName.AccessibleName = resources.GetString("checkBoxDisplayName.AccessibleName");
            this.checkBoxDisplayName.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxDisplayName.Anchor")));
            this.checkBoxDisplayName.Appearance = ((Appearance)(resources.GetObject("checkBoxDisplayName.Appearance")));
            this.checkBoxDisplayName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDisplayName.BackgroundImage")));
            this.checkBoxDisplayName.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDisplayName.CheckAlign")));
            this.checkBoxDisplayName.Dock = ((DockStyle)(resources.GetObject("checkBoxDisplayName.Dock")));
            this.checkBoxDisplayName.Enabled = ((bool)(resources.GetObject("checkBoxDisplayName.Enabled")));
            this.checkBoxDisplayName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDisplayName.FlatStyle")));
            this.checkBoxDisplayName.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDisplayName.Font")));
            this.checkBoxDisplayName.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDisplayName.Image")));
            this.checkBoxDisplayName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDisplayName.ImageAlign")));
            this.checkBoxDisplayName.ImageIndex = ((int)(resources.GetObject("checkBoxDisplayName.ImageIndex")));
            this.checkBoxDisplayName.ImeMode = ((ImeMode)(resources.GetObject("checkBoxDisplayName.ImeMode")));
            this.checkBoxDisplayName.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDisplayName.Location")));
            this.checkBoxDisplayName.Name = "checkBoxDisplayName";
            this.checkBoxDisplayName.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxDisplayName.RightToLeft")));
            this.checkBoxDisplayName.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDisplayName.Size")));
            this.checkBoxDisplayName.TabIndex = ((int)(resources.GetObject("checkBoxDisplayName.TabIndex")));
            this.checkBoxDisplayName.Text = resources.GetString("checkBoxDisplayName.Text");
            this.checkBoxDisplayName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDisplayName.TextAlign")));
            this.checkBoxDisplayName.ThreeState = true;
            this.checkBoxDisplayName.Visible = ((bool)(resources.GetObject("checkBoxDisplayName.Visible")));
            this.checkBoxDisplayName.CheckedChanged += new System.EventHandler(this.checkBoxDisplayName_CheckedChanged);
            //
            // buttonCancel
            //
            this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
            this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
            this.buttonCancel.Anchor = ((AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = ((DockStyle)(resources.GetObject("buttonCancel.Dock")));
            this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
            this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
            this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
            this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
            this.buttonCancel.ImeMode = ((ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
            this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.RightToLeft = ((RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
            this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
            this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
            this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
            this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
            this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
            //
            // buttonOK
            //
            this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
            this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
            this.buttonOK.Anchor = ((AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Dock = ((DockStyle)(resources.GetObject("buttonOK.Dock")));
            this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
            this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
            this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
            this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
            this.buttonOK.ImeMode = ((ImeMode)(resources.GetObject("buttonOK.ImeMode")));
            this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.RightToLeft = ((RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
            this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
            this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
            this.buttonOK.Text = resources.GetString("buttonOK.Text");
            this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
            this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // textBoxDisplayName
            //
            this.textBoxDisplayName.AccessibleDescription = resources.GetString("textBoxDisplayName.AccessibleDescription");
            this.textBoxDisplayName.AccessibleName = resources.GetString("textBoxDisplayName.AccessibleName");
            this.textBoxDisplayName.Anchor = ((AnchorStyles)(resources.GetObject("textBoxDisplayName.Anchor")));
            this.textBoxDisplayName.AutoSize = ((bool)(resources.GetObject("textBoxDisplayName.AutoSize")));
            this.textBoxDisplayName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDisplayName.BackgroundImage")));
            this.textBoxDisplayName.Dock = ((DockStyle)(resources.GetObject("textBoxDisplayName.Dock")));
            this.textBoxDisplayName.Enabled = ((bool)(resources.GetObject("textBoxDisplayName.Enabled")));
            this.textBoxDisplayName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDisplayName.Font")));
            this.textBoxDisplayName.ImeMode = ((ImeMode)(resources.GetObject("textBoxDisplayName.ImeMode")));
            this.textBoxDisplayName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDisplayName.Location")));
            this.textBoxDisplayName.MaxLength = ((int)(resources.GetObject("textBoxDisplayName.MaxLength")));
            this.textBoxDisplayName.Multiline = ((bool)(resources.GetObject("textBoxDisplayName.Multiline")));
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.PasswordChar = ((char)(resources.GetObject("textBoxDisplayName.PasswordChar")));
            this.textBoxDisplayName.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxDisplayName.RightToLeft")));
            this.textBoxDisplayName.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxDisplayName.ScrollBars")));
            this.textBoxDisplayName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDisplayName.Size")));
            this.textBoxDisplayName.TabIndex = ((int)(resources.GetObject("textBoxDisplayName.TabIndex")));
            this.textBoxDisplayName.Text = resources.GetString("textBoxDisplayName.Text");
            this.textBoxDisplayName.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxDisplayName.TextAlign")));
            this.textBoxDisplayName.Visible = ((bool)(resources.GetObject("textBoxDisplayName.Visible")));
            this.textBoxDisplayName.WordWrap = ((bool)(resources.GetObject("textBoxDisplayName.WordWrap")));
            this.textBoxDisplayName.Leave += new System.EventHandler(this.textBoxDisplayName_Leave);
            //
            // labelDisplayName
            //
            this.labelDisplayName.AccessibleDescription = resources.GetString("labelDisplayName.AccessibleDescription");
            this.labelDisplayName.AccessibleName = resources.GetString("labelDisplayName.AccessibleName");
            this.labelDisplayName.Anchor = ((AnchorStyles)(resources.GetObject("labelDisplayName.Anchor")));
            this.labelDisplayName.AutoSize = ((bool)(resources.GetObject("labelDisplayName.AutoSize")));
            this.labelDisplayName.Dock = ((DockStyle)(resources.GetObject("labelDisplayName.Dock")));
            this.labelDisplayName.Enabled = ((bool)(resources.GetObject("labelDisplayName.Enabled")));
            this.labelDisplayName.Font = ((System.Drawing.Font)(resources.GetObject("labelDisplayName.Font")));
            this.labelDisplayName.Image = ((System.Drawing.Image)(resources.GetObject("labelDisplayName.Image")));
            this.labelDisplayName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisplayName.ImageAlign")));
            this.labelDisplayName.ImageIndex = ((int)(resources.GetObject("labelDisplayName.ImageIndex")));
            this.labelDisplayName.ImeMode = ((ImeMode)(resources.GetObject("labelDisplayName.ImeMode")));
            this.labelDisplayName.Location = ((System.Drawing.Point)(resources.GetObject("labelDisplayName.Location")));
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.RightToLeft = ((RightToLeft)(resources.GetObject("labelDisplayName.RightToLeft")));
            this.labelDisplayName.Size = ((System.Drawing.Size)(resources.GetObject("labelDisplayName.Size")));
            this.labelDisplayName.TabIndex = ((int)(resources.GetObject("labelDisplayName.TabIndex")));
            this.labelDisplayName.Text = resources.GetString("labelDisplayName.Text");
            this.labelDisplayName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisplayName.TextAlign")));
            this.labelDisplayName.Visible = ((bool)(resources.GetObject("labelDisplayName.Visible")));
            //
            // labelActualName
            //
            this.labelActualName.AccessibleDescription = resources.GetString("labelActualName.AccessibleDescription");
            this.labelActualName.AccessibleName = resources.GetString("labelActualName.AccessibleName");
            this.labelActualName.Anchor = ((AnchorStyles)(resources.GetObject("labelActualName.Anchor")));
            this.labelActualName.AutoSize = ((bool)(resources.GetObject("labelActualName.AutoSize")));
            this.labelActualName.Dock = ((DockStyle)(resources.GetObject("labelActualName.Dock")));
            this.labelActualName.Enabled = ((bool)(resources.GetObject("labelActualName.Enabled")));
            this.labelActualName.Font = ((System.Drawing.Font)(resources.GetObject("labelActualName.Font")));
            this.labelActualName.Image = ((System.Drawing.Image)(resources.GetObject("labelActualName.Image")));
            this.labelActualName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelActualName.ImageAlign")));
            this.labelActualName.ImageIndex = ((int)(resources.GetObject("labelActualName.ImageIndex")));
            this.labelActualName.ImeMode = ((ImeMode)(resources.GetObject("labelActualName.ImeMode")));
            this.labelActualName.Location = ((System.Drawing.Point)(resources.GetObject("labelActualName.Location")));
            this.labelActualName.Name = "labelActualName";
            this.labelActualName.RightToLeft = ((RightToLeft)(resources.GetObject("labelActualName.RightToLeft")));
            this.labelActualName.Size = ((System.Drawing.Size)(resources.GetObject("labelActualName.Size")));
            this.labelActualName.TabIndex = ((int)(resources.GetObject("labelActualName.TabIndex")));
            this.labelActualName.Text = resources.GetString("labelActualName.Text");
            this.labelActualName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelActualName.TextAlign")));
            this.labelActualName.Visible = ((bool)(resources.GetObject("labelActualName.Visible")));
            //
            // textBoxActualName
            //
            this.textBoxActualName.AccessibleDescription = resources.GetString("textBoxActualName.AccessibleDescription");
            this.textBoxActualName.AccessibleName = resources.GetString("textBoxActualName.AccessibleName");
            this.textBoxActualName.Anchor = ((AnchorStyles)(resources.GetObject("textBoxActualName.Anchor")));
            this.textBoxActualName.AutoSize = ((bool)(resources.GetObject("textBoxActualName.AutoSize")));
            this.textBoxActualName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxActualName.BackgroundImage")));
            this.textBoxActualName.Dock = ((DockStyle)(resources.GetObject("textBoxActualName.Dock")));
            this.textBoxActualName.Enabled = ((bool)(resources.GetObject("textBoxActualName.Enabled")));
            this.textBoxActualName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxActualName.Font")));
            this.textBoxActualName.ImeMode = ((ImeMode)(resources.GetObject("textBoxActualName.ImeMode")));
            this.textBoxActualName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxActualName.Location")));
            this.textBoxActualName.MaxLength = ((int)(resources.GetObject("textBoxActualName.MaxLength")));
            this.textBoxActualName.Multiline = ((bool)(resources.GetObject("textBoxActualName.Multiline")));
            this.textBoxActualName.Name = "textBoxActualName";
            this.textBoxActualName.PasswordChar = ((char)(resources.GetObject("textBoxActualName.PasswordChar")));
            this.textBoxActualName.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxActualName.RightToLeft")));
            this.textBoxActualName.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxActualName.ScrollBars")));
            this.textBoxActualName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxActualName.Size")));
            this.textBoxActualName.TabIndex = ((int)(resources.GetObject("textBoxActualName.TabIndex")));
            this.textBoxActualName.Text = resources.GetString("textBoxActualName.Text");
            this.textBoxActualName.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxActualName.TextAlign")));
            this.textBoxActualName.Visible = ((bool)(resources.GetObject("textBoxActualName.Visible")));
            this.textBoxActualName.WordWrap = ((bool)(resources.GetObject("textBoxActualName.WordWrap")));
            this.textBoxActualName.Leave += new System.EventHandler(this.textBoxActualName_Leave);
            //
            // checkBoxActualName
            //
            this.checkBoxActualName.AccessibleDescription = resources.GetString("checkBoxActualName.AccessibleDescription");
            this.checkBoxActualName.AccessibleName = resources.GetString("checkBoxActualName.AccessibleName");
            this.checkBoxActualName.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxActualName.Anchor")));
            this.checkBoxActualName.Appearance = ((Appearance)(resources.GetObject("checkBoxActualName.Appearance")));
            this.checkBoxActualName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxActualName.BackgroundImage")));
            this.checkBoxActualName.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxActualName.CheckAlign")));
            this.checkBoxActualName.Dock = ((DockStyle)(resources.GetObject("checkBoxActualName.Dock")));
            this.checkBoxActualName.Enabled = ((bool)(resources.GetObject("checkBoxActualName.Enabled")));
            this.checkBoxActualName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxActualName.FlatStyle")));
            this.checkBoxActualName.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxActualName.Font")));
            this.checkBoxActualName.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxActualName.Image")));
            this.checkBoxActualName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxActualName.ImageAlign")));
            this.checkBoxActualName.ImageIndex = ((int)(resources.GetObject("checkBoxActualName.ImageIndex")));
            this.checkBoxActualName.ImeMode = ((ImeMode)(resources.GetObject("checkBoxActualName.ImeMode")));
            this.checkBoxActualName.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxActualName.Location")));
            this.checkBoxActualName.Name = "checkBoxActualName";
            this.checkBoxActualName.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxActualName.RightToLeft")));
            this.checkBoxActualName.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxActualName.Size")));
            this.checkBoxActualName.TabIndex = ((int)(resources.GetObject("checkBoxActualName.TabIndex")));
            this.checkBoxActualName.Text = resources.GetString("checkBoxActualName.Text");
            this.checkBoxActualName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxActualName.TextAlign")));
            this.checkBoxActualName.ThreeState = true;
            this.checkBoxActualName.Visible = ((bool)(resources.GetObject("checkBoxActualName.Visible")));
            this.checkBoxActualName.CheckedChanged += new System.EventHandler(this.checkBoxActualName_CheckedChanged);
            //
            // labelFormSize
            //
            this.labelFormSize.AccessibleDescription = resources.GetString("labelFormSize.AccessibleDescription");
            this.labelFormSize.AccessibleName = resources.GetString("labelFormSize.AccessibleName");
            this.labelFormSize.Anchor = ((AnchorStyles)(resources.GetObject("labelFormSize.Anchor")));
            this.labelFormSize.AutoSize = ((bool)(resources.GetObject("labelFormSize.AutoSize")));
            this.labelFormSize.Dock = ((DockStyle)(resources.GetObject("labelFormSize.Dock")));
            this.labelFormSize.Enabled = ((bool)(resources.GetObject("labelFormSize.Enabled")));
            this.labelFormSize.Font = ((System.Drawing.Font)(resources.GetObject("labelFormSize.Font")));
            this.labelFormSize.Image = ((System.Drawing.Image)(resources.GetObject("labelFormSize.Image")));
            this.labelFormSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormSize.ImageAlign")));
            this.labelFormSize.ImageIndex = ((int)(resources.GetObject("labelFormSize.ImageIndex")));
            this.labelFormSize.ImeMode = ((ImeMode)(resources.GetObject("labelFormSize.ImeMode")));
            this.labelFormSize.Location = ((System.Drawing.Point)(resources.GetObject("labelFormSize.Location")));
            this.labelFormSize.Name = "labelFormSize";
            this.labelFormSize.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormSize.RightToLeft")));
            this.labelFormSize.Size = ((System.Drawing.Size)(resources.GetObject("labelFormSize.Size")));
            this.labelFormSize.TabIndex = ((int)(resources.GetObject("labelFormSize.TabIndex")));
            this.labelFormSize.Text = resources.GetString("labelFormSize.Text");
            this.labelFormSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormSize.TextAlign")));
            this.labelFormSize.Visible = ((bool)(resources.GetObject("labelFormSize.Visible")));
            //
            // textBoxFormSizeX
            //
            this.textBoxFormSizeX.AccessibleDescription = resources.GetString("textBoxFormSizeX.AccessibleDescription");
            this.textBoxFormSizeX.AccessibleName = resources.GetString("textBoxFormSizeX.AccessibleName");
            this.textBoxFormSizeX.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormSizeX.Anchor")));
            this.textBoxFormSizeX.AutoSize = ((bool)(resources.GetObject("textBoxFormSizeX.AutoSize")));
            this.textBoxFormSizeX.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormSizeX.BackgroundImage")));
            this.textBoxFormSizeX.Dock = ((DockStyle)(resources.GetObject("textBoxFormSizeX.Dock")));
            this.textBoxFormSizeX.Enabled = ((bool)(resources.GetObject("textBoxFormSizeX.Enabled")));
            this.textBoxFormSizeX.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormSizeX.Font")));
            this.textBoxFormSizeX.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormSizeX.ImeMode")));
            this.textBoxFormSizeX.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormSizeX.Location")));
            this.textBoxFormSizeX.MaxLength = ((int)(resources.GetObject("textBoxFormSizeX.MaxLength")));
            this.textBoxFormSizeX.Multiline = ((bool)(resources.GetObject("textBoxFormSizeX.Multiline")));
            this.textBoxFormSizeX.Name = "textBoxFormSizeX";
            this.textBoxFormSizeX.PasswordChar = ((char)(resources.GetObject("textBoxFormSizeX.PasswordChar")));
            this.textBoxFormSizeX.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormSizeX.RightToLeft")));
            this.textBoxFormSizeX.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormSizeX.ScrollBars")));
            this.textBoxFormSizeX.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormSizeX.Size")));
            this.textBoxFormSizeX.TabIndex = ((int)(resources.GetObject("textBoxFormSizeX.TabIndex")));
            this.textBoxFormSizeX.Text = resources.GetString("textBoxFormSizeX.Text");
            this.textBoxFormSizeX.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormSizeX.TextAlign")));
            this.textBoxFormSizeX.Visible = ((bool)(resources.GetObject("textBoxFormSizeX.Visible")));
            this.textBoxFormSizeX.WordWrap = ((bool)(resources.GetObject("textBoxFormSizeX.WordWrap")));
            this.textBoxFormSizeX.Leave += new System.EventHandler(this.textBoxFormSizeX_Leave);
            //
            // checkBoxFormSize
            //
            this.checkBoxFormSize.AccessibleDescription = resources.GetString("checkBoxFormSize.AccessibleDescription");
            this.checkBoxFormSize.AccessibleName = resources.GetString("checkBoxFormSize.AccessibleName");
            this.checkBoxFormSize.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormSize.Anchor")));
            this.checkBoxFormSize.Appearance = ((Appearance)(resources.GetObject("checkBoxFormSize.Appearance")));
            this.checkBoxFormSize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormSize.BackgroundImage")));
            this.checkBoxFormSize.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormSize.CheckAlign")));
            this.checkBoxFormSize.Dock = ((DockStyle)(resources.GetObject("checkBoxFormSize.Dock")));
            this.checkBoxFormSize.Enabled = ((bool)(resources.GetObject("checkBoxFormSize.Enabled")));
            this.checkBoxFormSize.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormSize.FlatStyle")));
            this.checkBoxFormSize.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormSize.Font")));
            this.checkBoxFormSize.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormSize.Image")));
            this.checkBoxFormSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormSize.ImageAlign")));
            this.checkBoxFormSize.ImageIndex = ((int)(resources.GetObject("checkBoxFormSize.ImageIndex")));
            this.checkBoxFormSize.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormSize.ImeMode")));
            this.checkBoxFormSize.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormSize.Location")));
            this.checkBoxFormSize.Name = "checkBoxFormSize";
            this.checkBoxFormSize.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormSize.RightToLeft")));
            this.checkBoxFormSize.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormSize.Size")));
            this.checkBoxFormSize.TabIndex = ((int)(resources.GetObject("checkBoxFormSize.TabIndex")));
            this.checkBoxFormSize.Text = resources.GetString("checkBoxFormSize.Text");
            this.checkBoxFormSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormSize.TextAlign")));
            this.checkBoxFormSize.ThreeState = true;
            this.checkBoxFormSize.Visible = ((bool)(resources.GetObject("checkBoxFormSize.Visible")));
            this.checkBoxFormSize.CheckedChanged += new System.EventHandler(this.checkBoxFormSize_CheckedChanged);
            //
            // textBoxFormSizeY
            //
            this.textBoxFormSizeY.AccessibleDescription = resources.GetString("textBoxFormSizeY.AccessibleDescription");
            this.textBoxFormSizeY.AccessibleName = resources.GetString("textBoxFormSizeY.AccessibleName");
            this.textBoxFormSizeY.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormSizeY.Anchor")));
            this.textBoxFormSizeY.AutoSize = ((bool)(resources.GetObject("textBoxFormSizeY.AutoSize")));
            this.textBoxFormSizeY.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormSizeY.BackgroundImage")));
            this.textBoxFormSizeY.Dock = ((DockStyle)(resources.GetObject("textBoxFormSizeY.Dock")));
            this.textBoxFormSizeY.Enabled = ((bool)(resources.GetObject("textBoxFormSizeY.Enabled")));
            this.textBoxFormSizeY.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormSizeY.Font")));
            this.textBoxFormSizeY.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormSizeY.ImeMode")));
            this.textBoxFormSizeY.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormSizeY.Location")));
            this.textBoxFormSizeY.MaxLength = ((int)(resources.GetObject("textBoxFormSizeY.MaxLength")));
            this.textBoxFormSizeY.Multiline = ((bool)(resources.GetObject("textBoxFormSizeY.Multiline")));
            this.textBoxFormSizeY.Name = "textBoxFormSizeY";
            this.textBoxFormSizeY.PasswordChar = ((char)(resources.GetObject("textBoxFormSizeY.PasswordChar")));
            this.textBoxFormSizeY.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormSizeY.RightToLeft")));
            this.textBoxFormSizeY.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormSizeY.ScrollBars")));
            this.textBoxFormSizeY.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormSizeY.Size")));
            this.textBoxFormSizeY.TabIndex = ((int)(resources.GetObject("textBoxFormSizeY.TabIndex")));
            this.textBoxFormSizeY.Text = resources.GetString("textBoxFormSizeY.Text");
            this.textBoxFormSizeY.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormSizeY.TextAlign")));
            this.textBoxFormSizeY.Visible = ((bool)(resources.GetObject("textBoxFormSizeY.Visible")));
            this.textBoxFormSizeY.WordWrap = ((bool)(resources.GetObject("textBoxFormSizeY.WordWrap")));
            this.textBoxFormSizeY.Leave += new System.EventHandler(this.textBoxFormSizeY_Leave);
            //
            // textBoxFormMarginsBottom
            //
            this.textBoxFormMarginsBottom.AccessibleDescription = resources.GetString("textBoxFormMarginsBottom.AccessibleDescription");
            this.textBoxFormMarginsBottom.AccessibleName = resources.GetString("textBoxFormMarginsBottom.AccessibleName");
            this.textBoxFormMarginsBottom.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormMarginsBottom.Anchor")));
            this.textBoxFormMarginsBottom.AutoSize = ((bool)(resources.GetObject("textBoxFormMarginsBottom.AutoSize")));
            this.textBoxFormMarginsBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormMarginsBottom.BackgroundImage")));
            this.textBoxFormMarginsBottom.Dock = ((DockStyle)(resources.GetObject("textBoxFormMarginsBottom.Dock")));
            this.textBoxFormMarginsBottom.Enabled = ((bool)(resources.GetObject("textBoxFormMarginsBottom.Enabled")));
            this.textBoxFormMarginsBottom.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormMarginsBottom.Font")));
            this.textBoxFormMarginsBottom.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormMarginsBottom.ImeMode")));
            this.textBoxFormMarginsBottom.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormMarginsBottom.Location")));
            this.textBoxFormMarginsBottom.MaxLength = ((int)(resources.GetObject("textBoxFormMarginsBottom.MaxLength")));
            this.textBoxFormMarginsBottom.Multiline = ((bool)(resources.GetObject("textBoxFormMarginsBottom.Multiline")));
            this.textBoxFormMarginsBottom.Name = "textBoxFormMarginsBottom";
            this.textBoxFormMarginsBottom.PasswordChar = ((char)(resources.GetObject("textBoxFormMarginsBottom.PasswordChar")));
            this.textBoxFormMarginsBottom.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormMarginsBottom.RightToLeft")));
            this.textBoxFormMarginsBottom.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormMarginsBottom.ScrollBars")));
            this.textBoxFormMarginsBottom.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormMarginsBottom.Size")));
            this.textBoxFormMarginsBottom.TabIndex = ((int)(resources.GetObject("textBoxFormMarginsBottom.TabIndex")));
            this.textBoxFormMarginsBottom.Text = resources.GetString("textBoxFormMarginsBottom.Text");
            this.textBoxFormMarginsBottom.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormMarginsBottom.TextAlign")));
            this.textBoxFormMarginsBottom.Visible = ((bool)(resources.GetObject("textBoxFormMarginsBottom.Visible")));
            this.textBoxFormMarginsBottom.WordWrap = ((bool)(resources.GetObject("textBoxFormMarginsBottom.WordWrap")));
            this.textBoxFormMarginsBottom.Leave += new System.EventHandler(this.textBoxFormMarginsBottom_Leave);
            //
            // labelFormMarginsLeftBottom
            //
            this.labelFormMarginsLeftBottom.AccessibleDescription = resources.GetString("labelFormMarginsLeftBottom.AccessibleDescription");
            this.labelFormMarginsLeftBottom.AccessibleName = resources.GetString("labelFormMarginsLeftBottom.AccessibleName");
            this.labelFormMarginsLeftBottom.Anchor = ((AnchorStyles)(resources.GetObject("labelFormMarginsLeftBottom.Anchor")));
            this.labelFormMarginsLeftBottom.AutoSize = ((bool)(resources.GetObject("labelFormMarginsLeftBottom.AutoSize")));
            this.labelFormMarginsLeftBottom.Dock = ((DockStyle)(resources.GetObject("labelFormMarginsLeftBottom.Dock")));
            this.labelFormMarginsLeftBottom.Enabled = ((bool)(resources.GetObject("labelFormMarginsLeftBottom.Enabled")));
            this.labelFormMarginsLeftBottom.Font = ((System.Drawing.Font)(resources.GetObject("labelFormMarginsLeftBottom.Font")));
            this.labelFormMarginsLeftBottom.Image = ((System.Drawing.Image)(resources.GetObject("labelFormMarginsLeftBottom.Image")));
            this.labelFormMarginsLeftBottom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsLeftBottom.ImageAlign")));
            this.labelFormMarginsLeftBottom.ImageIndex = ((int)(resources.GetObject("labelFormMarginsLeftBottom.ImageIndex")));
            this.labelFormMarginsLeftBottom.ImeMode = ((ImeMode)(resources.GetObject("labelFormMarginsLeftBottom.ImeMode")));
            this.labelFormMarginsLeftBottom.Location = ((System.Drawing.Point)(resources.GetObject("labelFormMarginsLeftBottom.Location")));
            this.labelFormMarginsLeftBottom.Name = "labelFormMarginsLeftBottom";
            this.labelFormMarginsLeftBottom.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormMarginsLeftBottom.RightToLeft")));
            this.labelFormMarginsLeftBottom.Size = ((System.Drawing.Size)(resources.GetObject("labelFormMarginsLeftBottom.Size")));
            this.labelFormMarginsLeftBottom.TabIndex = ((int)(resources.GetObject("labelFormMarginsLeftBottom.TabIndex")));
            this.labelFormMarginsLeftBottom.Text = resources.GetString("labelFormMarginsLeftBottom.Text");
            this.labelFormMarginsLeftBottom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsLeftBottom.TextAlign")));
            this.labelFormMarginsLeftBottom.Visible = ((bool)(resources.GetObject("labelFormMarginsLeftBottom.Visible")));
            //
            // textBoxFormMarginsLeft
            //
            this.textBoxFormMarginsLeft.AccessibleDescription = resources.GetString("textBoxFormMarginsLeft.AccessibleDescription");
            this.textBoxFormMarginsLeft.AccessibleName = resources.GetString("textBoxFormMarginsLeft.AccessibleName");
            this.textBoxFormMarginsLeft.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormMarginsLeft.Anchor")));
            this.textBoxFormMarginsLeft.AutoSize = ((bool)(resources.GetObject("textBoxFormMarginsLeft.AutoSize")));
            this.textBoxFormMarginsLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormMarginsLeft.BackgroundImage")));
            this.textBoxFormMarginsLeft.Dock = ((DockStyle)(resources.GetObject("textBoxFormMarginsLeft.Dock")));
            this.textBoxFormMarginsLeft.Enabled = ((bool)(resources.GetObject("textBoxFormMarginsLeft.Enabled")));
            this.textBoxFormMarginsLeft.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormMarginsLeft.Font")));
            this.textBoxFormMarginsLeft.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormMarginsLeft.ImeMode")));
            this.textBoxFormMarginsLeft.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormMarginsLeft.Location")));
            this.textBoxFormMarginsLeft.MaxLength = ((int)(resources.GetObject("textBoxFormMarginsLeft.MaxLength")));
            this.textBoxFormMarginsLeft.Multiline = ((bool)(resources.GetObject("textBoxFormMarginsLeft.Multiline")));
            this.textBoxFormMarginsLeft.Name = "textBoxFormMarginsLeft";
            this.textBoxFormMarginsLeft.PasswordChar = ((char)(resources.GetObject("textBoxFormMarginsLeft.PasswordChar")));
            this.textBoxFormMarginsLeft.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormMarginsLeft.RightToLeft")));
            this.textBoxFormMarginsLeft.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormMarginsLeft.ScrollBars")));
            this.textBoxFormMarginsLeft.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormMarginsLeft.Size")));
            this.textBoxFormMarginsLeft.TabIndex = ((int)(resources.GetObject("textBoxFormMarginsLeft.TabIndex")));
            this.textBoxFormMarginsLeft.Text = resources.GetString("textBoxFormMarginsLeft.Text");
            this.textBoxFormMarginsLeft.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormMarginsLeft.TextAlign")));
            this.textBoxFormMarginsLeft.Visible = ((bool)(resources.GetObject("textBoxFormMarginsLeft.Visible")));
            this.textBoxFormMarginsLeft.WordWrap = ((bool)(resources.GetObject("textBoxFormMarginsLeft.WordWrap")));
            this.textBoxFormMarginsLeft.Leave += new System.EventHandler(this.textBoxFormMarginsLeft_Leave);
            //
            // checkBoxFormMarginsLeftBottom
            //
            this.checkBoxFormMarginsLeftBottom.AccessibleDescription = resources.GetString("checkBoxFormMarginsLeftBottom.AccessibleDescription");
            this.checkBoxFormMarginsLeftBottom.AccessibleName = resources.GetString("checkBoxFormMarginsLeftBottom.AccessibleName");
            this.checkBoxFormMarginsLeftBottom.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormMarginsLeftBottom.Anchor")));
            this.checkBoxFormMarginsLeftBottom.Appearance = ((Appearance)(resources.GetObject("checkBoxFormMarginsLeftBottom.Appearance")));
            this.checkBoxFormMarginsLeftBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormMarginsLeftBottom.BackgroundImage")));
            this.checkBoxFormMarginsLeftBottom.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormMarginsLeftBottom.CheckAlign")));
            this.checkBoxFormMarginsLeftBottom.Dock = ((DockStyle)(resources.GetObject("checkBoxFormMarginsLeftBottom.Dock")));
            this.checkBoxFormMarginsLeftBottom.Enabled = ((bool)(resources.GetObject("checkBoxFormMarginsLeftBottom.Enabled")));
            this.checkBoxFormMarginsLeftBottom.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormMarginsLeftBottom.FlatStyle")));
            this.checkBoxFormMarginsLeftBottom.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormMarginsLeftBottom.Font")));
            this.checkBoxFormMarginsLeftBottom.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormMarginsLeftBottom.Image")));
            this.checkBoxFormMarginsLeftBottom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormMarginsLeftBottom.ImageAlign")));
            this.checkBoxFormMarginsLeftBottom.ImageIndex = ((int)(resources.GetObject("checkBoxFormMarginsLeftBottom.ImageIndex")));
            this.checkBoxFormMarginsLeftBottom.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormMarginsLeftBottom.ImeMode")));
            this.checkBoxFormMarginsLeftBottom.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormMarginsLeftBottom.Location")));
            this.checkBoxFormMarginsLeftBottom.Name = "checkBoxFormMarginsLeftBottom";
            this.checkBoxFormMarginsLeftBottom.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormMarginsLeftBottom.RightToLeft")));
            this.checkBoxFormMarginsLeftBottom.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormMarginsLeftBottom.Size")));
            this.checkBoxFormMarginsLeftBottom.TabIndex = ((int)(resources.GetObject("checkBoxFormMarginsLeftBottom.TabIndex")));
            this.checkBoxFormMarginsLeftBottom.Text = resources.GetString("checkBoxFormMarginsLeftBottom.Text");
            this.checkBoxFormMarginsLeftBottom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormMarginsLeftBottom.TextAlign")));
            this.checkBoxFormMarginsLeftBottom.ThreeState = true;
            this.checkBoxFormMarginsLeftBottom.Visible = ((bool)(resources.GetObject("checkBoxFormMarginsLeftBottom.Visible")));
            this.checkBoxFormMarginsLeftBottom.CheckedChanged += new System.EventHandler(this.checkBoxFormMarginsLeftBottom_CheckedChanged);
            //
            // textBoxFormMarginsTop
            //
            this.textBoxFormMarginsTop.AccessibleDescription = resources.GetString("textBoxFormMarginsTop.AccessibleDescription");
            this.textBoxFormMarginsTop.AccessibleName = resources.GetString("textBoxFormMarginsTop.AccessibleName");
            this.textBoxFormMarginsTop.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormMarginsTop.Anchor")));
            this.textBoxFormMarginsTop.AutoSize = ((bool)(resources.GetObject("textBoxFormMarginsTop.AutoSize")));
            this.textBoxFormMarginsTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormMarginsTop.BackgroundImage")));
            this.textBoxFormMarginsTop.Dock = ((DockStyle)(resources.GetObject("textBoxFormMarginsTop.Dock")));
            this.textBoxFormMarginsTop.Enabled = ((bool)(resources.GetObject("textBoxFormMarginsTop.Enabled")));
            this.textBoxFormMarginsTop.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormMarginsTop.Font")));
            this.textBoxFormMarginsTop.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormMarginsTop.ImeMode")));
            this.textBoxFormMarginsTop.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormMarginsTop.Location")));
            this.textBoxFormMarginsTop.MaxLength = ((int)(resources.GetObject("textBoxFormMarginsTop.MaxLength")));
            this.textBoxFormMarginsTop.Multiline = ((bool)(resources.GetObject("textBoxFormMarginsTop.Multiline")));
            this.textBoxFormMarginsTop.Name = "textBoxFormMarginsTop";
            this.textBoxFormMarginsTop.PasswordChar = ((char)(resources.GetObject("textBoxFormMarginsTop.PasswordChar")));
            this.textBoxFormMarginsTop.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormMarginsTop.RightToLeft")));
            this.textBoxFormMarginsTop.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormMarginsTop.ScrollBars")));
            this.textBoxFormMarginsTop.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormMarginsTop.Size")));
            this.textBoxFormMarginsTop.TabIndex = ((int)(resources.GetObject("textBoxFormMarginsTop.TabIndex")));
            this.textBoxFormMarginsTop.Text = resources.GetString("textBoxFormMarginsTop.Text");
            this.textBoxFormMarginsTop.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormMarginsTop.TextAlign")));
            this.textBoxFormMarginsTop.Visible = ((bool)(resources.GetObject("textBoxFormMarginsTop.Visible")));
            this.textBoxFormMarginsTop.WordWrap = ((bool)(resources.GetObject("textBoxFormMarginsTop.WordWrap")));
            this.textBoxFormMarginsTop.Leave += new System.EventHandler(this.textBoxFormMarginsTop_Leave);
            //
            // labelFormMarginsRightTop
            //
            this.labelFormMarginsRightTop.AccessibleDescription = resources.GetString("labelFormMarginsRightTop.AccessibleDescription");
            this.labelFormMarginsRightTop.AccessibleName = resources.GetString("labelFormMarginsRightTop.AccessibleName");
            this.labelFormMarginsRightTop.Anchor = ((AnchorStyles)(resources.GetObject("labelFormMarginsRightTop.Anchor")));
            this.labelFormMarginsRightTop.AutoSize = ((bool)(resources.GetObject("labelFormMarginsRightTop.AutoSize")));
            this.labelFormMarginsRightTop.Dock = ((DockStyle)(resources.GetObject("labelFormMarginsRightTop.Dock")));
            this.labelFormMarginsRightTop.Enabled = ((bool)(resources.GetObject("labelFormMarginsRightTop.Enabled")));
            this.labelFormMarginsRightTop.Font = ((System.Drawing.Font)(resources.GetObject("labelFormMarginsRightTop.Font")));
            this.labelFormMarginsRightTop.Image = ((System.Drawing.Image)(resources.GetObject("labelFormMarginsRightTop.Image")));
            this.labelFormMarginsRightTop.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsRightTop.ImageAlign")));
            this.labelFormMarginsRightTop.ImageIndex = ((int)(resources.GetObject("labelFormMarginsRightTop.ImageIndex")));
            this.labelFormMarginsRightTop.ImeMode = ((ImeMode)(resources.GetObject("labelFormMarginsRightTop.ImeMode")));
            this.labelFormMarginsRightTop.Location = ((System.Drawing.Point)(resources.GetObject("labelFormMarginsRightTop.Location")));
            this.labelFormMarginsRightTop.Name = "labelFormMarginsRightTop";
            this.labelFormMarginsRightTop.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormMarginsRightTop.RightToLeft")));
            this.labelFormMarginsRightTop.Size = ((System.Drawing.Size)(resources.GetObject("labelFormMarginsRightTop.Size")));
            this.labelFormMarginsRightTop.TabIndex = ((int)(resources.GetObject("labelFormMarginsRightTop.TabIndex")));
            this.labelFormMarginsRightTop.Text = resources.GetString("labelFormMarginsRightTop.Text");
            this.labelFormMarginsRightTop.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsRightTop.TextAlign")));
            this.labelFormMarginsRightTop.Visible = ((bool)(resources.GetObject("labelFormMarginsRightTop.Visible")));
            //
            // textBoxFormMarginsRight
            //
            this.textBoxFormMarginsRight.AccessibleDescription = resources.GetString("textBoxFormMarginsRight.AccessibleDescription");
            this.textBoxFormMarginsRight.AccessibleName = resources.GetString("textBoxFormMarginsRight.AccessibleName");
            this.textBoxFormMarginsRight.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormMarginsRight.Anchor")));
            this.textBoxFormMarginsRight.AutoSize = ((bool)(resources.GetObject("textBoxFormMarginsRight.AutoSize")));
            this.textBoxFormMarginsRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormMarginsRight.BackgroundImage")));
            this.textBoxFormMarginsRight.Dock = ((DockStyle)(resources.GetObject("textBoxFormMarginsRight.Dock")));
            this.textBoxFormMarginsRight.Enabled = ((bool)(resources.GetObject("textBoxFormMarginsRight.Enabled")));
            this.textBoxFormMarginsRight.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormMarginsRight.Font")));
            this.textBoxFormMarginsRight.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormMarginsRight.ImeMode")));
            this.textBoxFormMarginsRight.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormMarginsRight.Location")));
            this.textBoxFormMarginsRight.MaxLength = ((int)(resources.GetObject("textBoxFormMarginsRight.MaxLength")));
            this.textBoxFormMarginsRight.Multiline = ((bool)(resources.GetObject("textBoxFormMarginsRight.Multiline")));
            this.textBoxFormMarginsRight.Name = "textBoxFormMarginsRight";
            this.textBoxFormMarginsRight.PasswordChar = ((char)(resources.GetObject("textBoxFormMarginsRight.PasswordChar")));
            this.textBoxFormMarginsRight.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormMarginsRight.RightToLeft")));
            this.textBoxFormMarginsRight.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormMarginsRight.ScrollBars")));
            this.textBoxFormMarginsRight.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormMarginsRight.Size")));
            this.textBoxFormMarginsRight.TabIndex = ((int)(resources.GetObject("textBoxFormMarginsRight.TabIndex")));
            this.textBoxFormMarginsRight.Text = resources.GetString("textBoxFormMarginsRight.Text");
            this.textBoxFormMarginsRight.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormMarginsRight.TextAlign")));
            this.textBoxFormMarginsRight.Visible = ((bool)(resources.GetObject("textBoxFormMarginsRight.Visible")));
            this.textBoxFormMarginsRight.WordWrap = ((bool)(resources.GetObject("textBoxFormMarginsRight.WordWrap")));
            this.textBoxFormMarginsRight.Leave += new System.EventHandler(this.textBoxFormMarginsRight_Leave);
            //
            // checkBoxFormMarginsRightTop
            //
            this.checkBoxFormMarginsRightTop.AccessibleDescription = resources.GetString("checkBoxFormMarginsRightTop.AccessibleDescription");
            this.checkBoxFormMarginsRightTop.AccessibleName = resources.GetString("checkBoxFormMarginsRightTop.AccessibleName");
            this.checkBoxFormMarginsRightTop.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormMarginsRightTop.Anchor")));
            this.checkBoxFormMarginsRightTop.Appearance = ((Appearance)(resources.GetObject("checkBoxFormMarginsRightTop.Appearance")));
            this.checkBoxFormMarginsRightTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormMarginsRightTop.BackgroundImage")));
            this.checkBoxFormMarginsRightTop.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormMarginsRightTop.CheckAlign")));
            this.checkBoxFormMarginsRightTop.Dock = ((DockStyle)(resources.GetObject("checkBoxFormMarginsRightTop.Dock")));
            this.checkBoxFormMarginsRightTop.Enabled = ((bool)(resources.GetObject("checkBoxFormMarginsRightTop.Enabled")));
            this.checkBoxFormMarginsRightTop.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormMarginsRightTop.FlatStyle")));
            this.checkBoxFormMarginsRightTop.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormMarginsRightTop.Font")));
            this.checkBoxFormMarginsRightTop.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormMarginsRightTop.Image")));
            this.checkBoxFormMarginsRightTop.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormMarginsRightTop.ImageAlign")));
            this.checkBoxFormMarginsRightTop.ImageIndex = ((int)(resources.GetObject("checkBoxFormMarginsRightTop.ImageIndex")));
            this.checkBoxFormMarginsRightTop.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormMarginsRightTop.ImeMode")));
            this.checkBoxFormMarginsRightTop.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormMarginsRightTop.Location")));
            this.checkBoxFormMarginsRightTop.Name = "checkBoxFormMarginsRightTop";
            this.checkBoxFormMarginsRightTop.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormMarginsRightTop.RightToLeft")));
            this.checkBoxFormMarginsRightTop.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormMarginsRightTop.Size")));
            this.checkBoxFormMarginsRightTop.TabIndex = ((int)(resources.GetObject("checkBoxFormMarginsRightTop.TabIndex")));
            this.checkBoxFormMarginsRightTop.Text = resources.GetString("checkBoxFormMarginsRightTop.Text");
            this.checkBoxFormMarginsRightTop.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormMarginsRightTop.TextAlign")));
            this.checkBoxFormMarginsRightTop.ThreeState = true;
            this.checkBoxFormMarginsRightTop.Visible = ((bool)(resources.GetObject("checkBoxFormMarginsRightTop.Visible")));
            this.checkBoxFormMarginsRightTop.CheckedChanged += new System.EventHandler(this.checkBoxFormMarginsRightTop_CheckedChanged);
            //
            // checkBoxFormUnits
            //
            this.checkBoxFormUnits.AccessibleDescription = resources.GetString("checkBoxFormUnits.AccessibleDescription");
            this.checkBoxFormUnits.AccessibleName = resources.GetString("checkBoxFormUnits.AccessibleName");
            this.checkBoxFormUnits.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormUnits.Anchor")));
            this.checkBoxFormUnits.Appearance = ((Appearance)(resources.GetObject("checkBoxFormUnits.Appearance")));
            this.checkBoxFormUnits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormUnits.BackgroundImage")));
            this.checkBoxFormUnits.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormUnits.CheckAlign")));
            this.checkBoxFormUnits.Dock = ((DockStyle)(resources.GetObject("checkBoxFormUnits.Dock")));
            this.checkBoxFormUnits.Enabled = ((bool)(resources.GetObject("checkBoxFormUnits.Enabled")));
            this.checkBoxFormUnits.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormUnits.FlatStyle")));
            this.checkBoxFormUnits.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormUnits.Font")));
            this.checkBoxFormUnits.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormUnits.Image")));
            this.checkBoxFormUnits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormUnits.ImageAlign")));
            this.checkBoxFormUnits.ImageIndex = ((int)(resources.GetObject("checkBoxFormUnits.ImageIndex")));
            this.checkBoxFormUnits.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormUnits.ImeMode")));
            this.checkBoxFormUnits.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormUnits.Location")));
            this.checkBoxFormUnits.Name = "checkBoxFormUnits";
            this.checkBoxFormUnits.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormUnits.RightToLeft")));
            this.checkBoxFormUnits.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormUnits.Size")));
            this.checkBoxFormUnits.TabIndex = ((int)(resources.GetObject("checkBoxFormUnits.TabIndex")));
            this.checkBoxFormUnits.Text = resources.GetString("checkBoxFormUnits.Text");
            this.checkBoxFormUnits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormUnits.TextAlign")));
            this.checkBoxFormUnits.ThreeState = true;
            this.checkBoxFormUnits.Visible = ((bool)(resources.GetObject("checkBoxFormUnits.Visible")));
            this.checkBoxFormUnits.CheckedChanged += new System.EventHandler(this.checkBoxFormUnits_CheckedChanged);
            //
            // labelFormSizeUnits
            //
            this.labelFormSizeUnits.AccessibleDescription = resources.GetString("labelFormSizeUnits.AccessibleDescription");
            this.labelFormSizeUnits.AccessibleName = resources.GetString("labelFormSizeUnits.AccessibleName");
            this.labelFormSizeUnits.Anchor = ((AnchorStyles)(resources.GetObject("labelFormSizeUnits.Anchor")));
            this.labelFormSizeUnits.AutoSize = ((bool)(resources.GetObject("labelFormSizeUnits.AutoSize")));
            this.labelFormSizeUnits.Dock = ((DockStyle)(resources.GetObject("labelFormSizeUnits.Dock")));
            this.labelFormSizeUnits.Enabled = ((bool)(resources.GetObject("labelFormSizeUnits.Enabled")));
            this.labelFormSizeUnits.Font = ((System.Drawing.Font)(resources.GetObject("labelFormSizeUnits.Font")));
            this.labelFormSizeUnits.Image = ((System.Drawing.Image)(resources.GetObject("labelFormSizeUnits.Image")));
            this.labelFormSizeUnits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormSizeUnits.ImageAlign")));
            this.labelFormSizeUnits.ImageIndex = ((int)(resources.GetObject("labelFormSizeUnits.ImageIndex")));
            this.labelFormSizeUnits.ImeMode = ((ImeMode)(resources.GetObject("labelFormSizeUnits.ImeMode")));
            this.labelFormSizeUnits.Location = ((System.Drawing.Point)(resources.GetObject("labelFormSizeUnits.Location")));
            this.labelFormSizeUnits.Name = "labelFormSizeUnits";
            this.labelFormSizeUnits.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormSizeUnits.RightToLeft")));
            this.labelFormSizeUnits.Size = ((System.Drawing.Size)(resources.GetObject("labelFormSizeUnits.Size")));
            this.labelFormSizeUnits.TabIndex = ((int)(resources.GetObject("labelFormSizeUnits.TabIndex")));
            this.labelFormSizeUnits.Text = resources.GetString("labelFormSizeUnits.Text");
            this.labelFormSizeUnits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormSizeUnits.TextAlign")));
            this.labelFormSizeUnits.Visible = ((bool)(resources.GetObject("labelFormSizeUnits.Visible")));
            //
            // labelFormMarginsUnits1
            //
            this.labelFormMarginsUnits1.AccessibleDescription = resources.GetString("labelFormMarginsUnits1.AccessibleDescription");
            this.labelFormMarginsUnits1.AccessibleName = resources.GetString("labelFormMarginsUnits1.AccessibleName");
            this.labelFormMarginsUnits1.Anchor = ((AnchorStyles)(resources.GetObject("labelFormMarginsUnits1.Anchor")));
            this.labelFormMarginsUnits1.AutoSize = ((bool)(resources.GetObject("labelFormMarginsUnits1.AutoSize")));
            this.labelFormMarginsUnits1.Dock = ((DockStyle)(resources.GetObject("labelFormMarginsUnits1.Dock")));
            this.labelFormMarginsUnits1.Enabled = ((bool)(resources.GetObject("labelFormMarginsUnits1.Enabled")));
            this.labelFormMarginsUnits1.Font = ((System.Drawing.Font)(resources.GetObject("labelFormMarginsUnits1.Font")));
            this.labelFormMarginsUnits1.Image = ((System.Drawing.Image)(resources.GetObject("labelFormMarginsUnits1.Image")));
            this.labelFormMarginsUnits1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsUnits1.ImageAlign")));
            this.labelFormMarginsUnits1.ImageIndex = ((int)(resources.GetObject("labelFormMarginsUnits1.ImageIndex")));
            this.labelFormMarginsUnits1.ImeMode = ((ImeMode)(resources.GetObject("labelFormMarginsUnits1.ImeMode")));
            this.labelFormMarginsUnits1.Location = ((System.Drawing.Point)(resources.GetObject("labelFormMarginsUnits1.Location")));
            this.labelFormMarginsUnits1.Name = "labelFormMarginsUnits1";
            this.labelFormMarginsUnits1.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormMarginsUnits1.RightToLeft")));
            this.labelFormMarginsUnits1.Size = ((System.Drawing.Size)(resources.GetObject("labelFormMarginsUnits1.Size")));
            this.labelFormMarginsUnits1.TabIndex = ((int)(resources.GetObject("labelFormMarginsUnits1.TabIndex")));
            this.labelFormMarginsUnits1.Text = resources.GetString("labelFormMarginsUnits1.Text");
            this.labelFormMarginsUnits1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsUnits1.TextAlign")));
            this.labelFormMarginsUnits1.Visible = ((bool)(resources.GetObject("labelFormMarginsUnits1.Visible")));
            //
            // labelFormMarginsUnits2
            //
            this.labelFormMarginsUnits2.AccessibleDescription = resources.GetString("labelFormMarginsUnits2.AccessibleDescription");
            this.labelFormMarginsUnits2.AccessibleName = resources.GetString("labelFormMarginsUnits2.AccessibleName");
            this.labelFormMarginsUnits2.Anchor = ((AnchorStyles)(resources.GetObject("labelFormMarginsUnits2.Anchor")));
            this.labelFormMarginsUnits2.AutoSize = ((bool)(resources.GetObject("labelFormMarginsUnits2.AutoSize")));
            this.labelFormMarginsUnits2.Dock = ((DockStyle)(resources.GetObject("labelFormMarginsUnits2.Dock")));
            this.labelFormMarginsUnits2.Enabled = ((bool)(resources.GetObject("labelFormMarginsUnits2.Enabled")));
            this.labelFormMarginsUnits2.Font = ((System.Drawing.Font)(resources.GetObject("labelFormMarginsUnits2.Font")));
            this.labelFormMarginsUnits2.Image = ((System.Drawing.Image)(resources.GetObject("labelFormMarginsUnits2.Image")));
            this.labelFormMarginsUnits2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsUnits2.ImageAlign")));
            this.labelFormMarginsUnits2.ImageIndex = ((int)(resources.GetObject("labelFormMarginsUnits2.ImageIndex")));
            this.labelFormMarginsUnits2.ImeMode = ((ImeMode)(resources.GetObject("labelFormMarginsUnits2.ImeMode")));
            this.labelFormMarginsUnits2.Location = ((System.Drawing.Point)(resources.GetObject("labelFormMarginsUnits2.Location")));
            this.labelFormMarginsUnits2.Name = "labelFormMarginsUnits2";
            this.labelFormMarginsUnits2.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormMarginsUnits2.RightToLeft")));
            this.labelFormMarginsUnits2.Size = ((System.Drawing.Size)(resources.GetObject("labelFormMarginsUnits2.Size")));
            this.labelFormMarginsUnits2.TabIndex = ((int)(resources.GetObject("labelFormMarginsUnits2.TabIndex")));
            this.labelFormMarginsUnits2.Text = resources.GetString("labelFormMarginsUnits2.Text");
            this.labelFormMarginsUnits2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormMarginsUnits2.TextAlign")));
            this.labelFormMarginsUnits2.Visible = ((bool)(resources.GetObject("labelFormMarginsUnits2.Visible")));
            //
            // labelFormScale
            //
            this.labelFormScale.AccessibleDescription = resources.GetString("labelFormScale.AccessibleDescription");
            this.labelFormScale.AccessibleName = resources.GetString("labelFormScale.AccessibleName");
            this.labelFormScale.Anchor = ((AnchorStyles)(resources.GetObject("labelFormScale.Anchor")));
            this.labelFormScale.AutoSize = ((bool)(resources.GetObject("labelFormScale.AutoSize")));
            this.labelFormScale.Dock = ((DockStyle)(resources.GetObject("labelFormScale.Dock")));
            this.labelFormScale.Enabled = ((bool)(resources.GetObject("labelFormScale.Enabled")));
            this.labelFormScale.Font = ((System.Drawing.Font)(resources.GetObject("labelFormScale.Font")));
            this.labelFormScale.Image = ((System.Drawing.Image)(resources.GetObject("labelFormScale.Image")));
            this.labelFormScale.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormScale.ImageAlign")));
            this.labelFormScale.ImageIndex = ((int)(resources.GetObject("labelFormScale.ImageIndex")));
            this.labelFormScale.ImeMode = ((ImeMode)(resources.GetObject("labelFormScale.ImeMode")));
            this.labelFormScale.Location = ((System.Drawing.Point)(resources.GetObject("labelFormScale.Location")));
            this.labelFormScale.Name = "labelFormScale";
            this.labelFormScale.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormScale.RightToLeft")));
            this.labelFormScale.Size = ((System.Drawing.Size)(resources.GetObject("labelFormScale.Size")));
            this.labelFormScale.TabIndex = ((int)(resources.GetObject("labelFormScale.TabIndex")));
            this.labelFormScale.Text = resources.GetString("labelFormScale.Text");
            this.labelFormScale.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormScale.TextAlign")));
            this.labelFormScale.Visible = ((bool)(resources.GetObject("labelFormScale.Visible")));
            //
            // textBoxFormScale
            //
            this.textBoxFormScale.AccessibleDescription = resources.GetString("textBoxFormScale.AccessibleDescription");
            this.textBoxFormScale.AccessibleName = resources.GetString("textBoxFormScale.AccessibleName");
            this.textBoxFormScale.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormScale.Anchor")));
            this.textBoxFormScale.AutoSize = ((bool)(resources.GetObject("textBoxFormScale.AutoSize")));
            this.textBoxFormScale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormScale.BackgroundImage")));
            this.textBoxFormScale.Dock = ((DockStyle)(resources.GetObject("textBoxFormScale.Dock")));
            this.textBoxFormScale.Enabled = ((bool)(resources.GetObject("textBoxFormScale.Enabled")));
            this.textBoxFormScale.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormScale.Font")));
            this.textBoxFormScale.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormScale.ImeMode")));
            this.textBoxFormScale.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormScale.Location")));
            this.textBoxFormScale.MaxLength = ((int)(resources.GetObject("textBoxFormScale.MaxLength")));
            this.textBoxFormScale.Multiline = ((bool)(resources.GetObject("textBoxFormScale.Multiline")));
            this.textBoxFormScale.Name = "textBoxFormScale";
            this.textBoxFormScale.PasswordChar = ((char)(resources.GetObject("textBoxFormScale.PasswordChar")));
            this.textBoxFormScale.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormScale.RightToLeft")));
            this.textBoxFormScale.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormScale.ScrollBars")));
            this.textBoxFormScale.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormScale.Size")));
            this.textBoxFormScale.TabIndex = ((int)(resources.GetObject("textBoxFormScale.TabIndex")));
            this.textBoxFormScale.Text = resources.GetString("textBoxFormScale.Text");
            this.textBoxFormScale.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormScale.TextAlign")));
            this.textBoxFormScale.Visible = ((bool)(resources.GetObject("textBoxFormScale.Visible")));
            this.textBoxFormScale.WordWrap = ((bool)(resources.GetObject("textBoxFormScale.WordWrap")));
            //
            // checkBoxFormScale
            //
            this.checkBoxFormScale.AccessibleDescription = resources.GetString("checkBoxFormScale.AccessibleDescription");
            this.checkBoxFormScale.AccessibleName = resources.GetString("checkBoxFormScale.AccessibleName");
            this.checkBoxFormScale.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormScale.Anchor")));
            this.checkBoxFormScale.Appearance = ((Appearance)(resources.GetObject("checkBoxFormScale.Appearance")));
            this.checkBoxFormScale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormScale.BackgroundImage")));
            this.checkBoxFormScale.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormScale.CheckAlign")));
            this.checkBoxFormScale.Dock = ((DockStyle)(resources.GetObject("checkBoxFormScale.Dock")));
            this.checkBoxFormScale.Enabled = ((bool)(resources.GetObject("checkBoxFormScale.Enabled")));
            this.checkBoxFormScale.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormScale.FlatStyle")));
            this.checkBoxFormScale.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormScale.Font")));
            this.checkBoxFormScale.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormScale.Image")));
            this.checkBoxFormScale.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormScale.ImageAlign")));
            this.checkBoxFormScale.ImageIndex = ((int)(resources.GetObject("checkBoxFormScale.ImageIndex")));
            this.checkBoxFormScale.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormScale.ImeMode")));
            this.checkBoxFormScale.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormScale.Location")));
            this.checkBoxFormScale.Name = "checkBoxFormScale";
            this.checkBoxFormScale.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormScale.RightToLeft")));
            this.checkBoxFormScale.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormScale.Size")));
            this.checkBoxFormScale.TabIndex = ((int)(resources.GetObject("checkBoxFormScale.TabIndex")));
            this.checkBoxFormScale.Text = resources.GetString("checkBoxFormScale.Text");
            this.checkBoxFormScale.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormScale.TextAlign")));
            this.checkBoxFormScale.ThreeState = true;
            this.checkBoxFormScale.Visible = ((bool)(resources.GetObject("checkBoxFormScale.Visible")));
            this.checkBoxFormScale.CheckedChanged += new System.EventHandler(this.checkBoxFormScale_CheckedChanged);
            //
            // labelFormWeightScale
            //
            this.labelFormWeightScale.AccessibleDescription = resources.GetString("labelFormWeightScale.AccessibleDescription");
            this.labelFormWeightScale.AccessibleName = resources.GetString("labelFormWeightScale.AccessibleName");
            this.labelFormWeightScale.Anchor = ((AnchorStyles)(resources.GetObject("labelFormWeightScale.Anchor")));
            this.labelFormWeightScale.AutoSize = ((bool)(resources.GetObject("labelFormWeightScale.AutoSize")));
            this.labelFormWeightScale.Dock = ((DockStyle)(resources.GetObject("labelFormWeightScale.Dock")));
            this.labelFormWeightScale.Enabled = ((bool)(resources.GetObject("labelFormWeightScale.Enabled")));
            this.labelFormWeightScale.Font = ((System.Drawing.Font)(resources.GetObject("labelFormWeightScale.Font")));
            this.labelFormWeightScale.Image = ((System.Drawing.Image)(resources.GetObject("labelFormWeightScale.Image")));
            this.labelFormWeightScale.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormWeightScale.ImageAlign")));
            this.labelFormWeightScale.ImageIndex = ((int)(resources.GetObject("labelFormWeightScale.ImageIndex")));
            this.labelFormWeightScale.ImeMode = ((ImeMode)(resources.GetObject("labelFormWeightScale.ImeMode")));
            this.labelFormWeightScale.Location = ((System.Drawing.Point)(resources.GetObject("labelFormWeightScale.Location")));
            this.labelFormWeightScale.Name = "labelFormWeightScale";
            this.labelFormWeightScale.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormWeightScale.RightToLeft")));
            this.labelFormWeightScale.Size = ((System.Drawing.Size)(resources.GetObject("labelFormWeightScale.Size")));
            this.labelFormWeightScale.TabIndex = ((int)(resources.GetObject("labelFormWeightScale.TabIndex")));
            this.labelFormWeightScale.Text = resources.GetString("labelFormWeightScale.Text");
            this.labelFormWeightScale.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormWeightScale.TextAlign")));
            this.labelFormWeightScale.Visible = ((bool)(resources.GetObject("labelFormWeightScale.Visible")));
            //
            // textBoxFormWeightScale
            //
            this.textBoxFormWeightScale.AccessibleDescription = resources.GetString("textBoxFormWeightScale.AccessibleDescription");
            this.textBoxFormWeightScale.AccessibleName = resources.GetString("textBoxFormWeightScale.AccessibleName");
            this.textBoxFormWeightScale.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormWeightScale.Anchor")));
            this.textBoxFormWeightScale.AutoSize = ((bool)(resources.GetObject("textBoxFormWeightScale.AutoSize")));
            this.textBoxFormWeightScale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormWeightScale.BackgroundImage")));
            this.textBoxFormWeightScale.Dock = ((DockStyle)(resources.GetObject("textBoxFormWeightScale.Dock")));
            this.textBoxFormWeightScale.Enabled = ((bool)(resources.GetObject("textBoxFormWeightScale.Enabled")));
            this.textBoxFormWeightScale.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormWeightScale.Font")));
            this.textBoxFormWeightScale.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormWeightScale.ImeMode")));
            this.textBoxFormWeightScale.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormWeightScale.Location")));
            this.textBoxFormWeightScale.MaxLength = ((int)(resources.GetObject("textBoxFormWeightScale.MaxLength")));
            this.textBoxFormWeightScale.Multiline = ((bool)(resources.GetObject("textBoxFormWeightScale.Multiline")));
            this.textBoxFormWeightScale.Name = "textBoxFormWeightScale";
            this.textBoxFormWeightScale.PasswordChar = ((char)(resources.GetObject("textBoxFormWeightScale.PasswordChar")));
            this.textBoxFormWeightScale.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormWeightScale.RightToLeft")));
            this.textBoxFormWeightScale.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormWeightScale.ScrollBars")));
            this.textBoxFormWeightScale.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormWeightScale.Size")));
            this.textBoxFormWeightScale.TabIndex = ((int)(resources.GetObject("textBoxFormWeightScale.TabIndex")));
            this.textBoxFormWeightScale.Text = resources.GetString("textBoxFormWeightScale.Text");
            this.textBoxFormWeightScale.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormWeightScale.TextAlign")));
            this.textBoxFormWeightScale.Visible = ((bool)(resources.GetObject("textBoxFormWeightScale.Visible")));
            this.textBoxFormWeightScale.WordWrap = ((bool)(resources.GetObject("textBoxFormWeightScale.WordWrap")));
            //
            // checkBoxFormWeightScale
            //
            this.checkBoxFormWeightScale.AccessibleDescription = resources.GetString("checkBoxFormWeightScale.AccessibleDescription");
            this.checkBoxFormWeightScale.AccessibleName = resources.GetString("checkBoxFormWeightScale.AccessibleName");
            this.checkBoxFormWeightScale.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormWeightScale.Anchor")));
            this.checkBoxFormWeightScale.Appearance = ((Appearance)(resources.GetObject("checkBoxFormWeightScale.Appearance")));
            this.checkBoxFormWeightScale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormWeightScale.BackgroundImage")));
            this.checkBoxFormWeightScale.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormWeightScale.CheckAlign")));
            this.checkBoxFormWeightScale.Dock = ((DockStyle)(resources.GetObject("checkBoxFormWeightScale.Dock")));
            this.checkBoxFormWeightScale.Enabled = ((bool)(resources.GetObject("checkBoxFormWeightScale.Enabled")));
            this.checkBoxFormWeightScale.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormWeightScale.FlatStyle")));
            this.checkBoxFormWeightScale.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormWeightScale.Font")));
            this.checkBoxFormWeightScale.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormWeightScale.Image")));
            this.checkBoxFormWeightScale.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormWeightScale.ImageAlign")));
            this.checkBoxFormWeightScale.ImageIndex = ((int)(resources.GetObject("checkBoxFormWeightScale.ImageIndex")));
            this.checkBoxFormWeightScale.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormWeightScale.ImeMode")));
            this.checkBoxFormWeightScale.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormWeightScale.Location")));
            this.checkBoxFormWeightScale.Name = "checkBoxFormWeightScale";
            this.checkBoxFormWeightScale.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormWeightScale.RightToLeft")));
            this.checkBoxFormWeightScale.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormWeightScale.Size")));
            this.checkBoxFormWeightScale.TabIndex = ((int)(resources.GetObject("checkBoxFormWeightScale.TabIndex")));
            this.checkBoxFormWeightScale.Text = resources.GetString("checkBoxFormWeightScale.Text");
            this.checkBoxFormWeightScale.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormWeightScale.TextAlign")));
            this.checkBoxFormWeightScale.ThreeState = true;
            this.checkBoxFormWeightScale.Visible = ((bool)(resources.GetObject("checkBoxFormWeightScale.Visible")));
            this.checkBoxFormWeightScale.CheckedChanged += new System.EventHandler(this.checkBoxFormWeightScale_CheckedChanged);
            //
            // labelFormStyleScale
            //
            this.labelFormStyleScale.AccessibleDescription = resources.GetString("labelFormStyleScale.AccessibleDescription");
            this.labelFormStyleScale.AccessibleName = resources.GetString("labelFormStyleScale.AccessibleName");
            this.labelFormStyleScale.Anchor = ((AnchorStyles)(resources.GetObject("labelFormStyleScale.Anchor")));
            this.labelFormStyleScale.AutoSize = ((bool)(resources.GetObject("labelFormStyleScale.AutoSize")));
            this.labelFormStyleScale.Dock = ((DockStyle)(resources.GetObject("labelFormStyleScale.Dock")));
            this.labelFormStyleScale.Enabled = ((bool)(resources.GetObject("labelFormStyleScale.Enabled")));
            this.labelFormStyleScale.Font = ((System.Drawing.Font)(resources.GetObject("labelFormStyleScale.Font")));
            this.labelFormStyleScale.Image = ((System.Drawing.Image)(resources.GetObject("labelFormStyleScale.Image")));
            this.labelFormStyleScale.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormStyleScale.ImageAlign")));
            this.labelFormStyleScale.ImageIndex = ((int)(resources.GetObject("labelFormStyleScale.ImageIndex")));
            this.labelFormStyleScale.ImeMode = ((ImeMode)(resources.GetObject("labelFormStyleScale.ImeMode")));
            this.labelFormStyleScale.Location = ((System.Drawing.Point)(resources.GetObject("labelFormStyleScale.Location")));
            this.labelFormStyleScale.Name = "labelFormStyleScale";
            this.labelFormStyleScale.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormStyleScale.RightToLeft")));
            this.labelFormStyleScale.Size = ((System.Drawing.Size)(resources.GetObject("labelFormStyleScale.Size")));
            this.labelFormStyleScale.TabIndex = ((int)(resources.GetObject("labelFormStyleScale.TabIndex")));
            this.labelFormStyleScale.Text = resources.GetString("labelFormStyleScale.Text");
            this.labelFormStyleScale.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormStyleScale.TextAlign")));
            this.labelFormStyleScale.Visible = ((bool)(resources.GetObject("labelFormStyleScale.Visible")));
            //
            // textBoxFormStyleScale
            //
            this.textBoxFormStyleScale.AccessibleDescription = resources.GetString("textBoxFormStyleScale.AccessibleDescription");
            this.textBoxFormStyleScale.AccessibleName = resources.GetString("textBoxFormStyleScale.AccessibleName");
            this.textBoxFormStyleScale.Anchor = ((AnchorStyles)(resources.GetObject("textBoxFormStyleScale.Anchor")));
            this.textBoxFormStyleScale.AutoSize = ((bool)(resources.GetObject("textBoxFormStyleScale.AutoSize")));
            this.textBoxFormStyleScale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormStyleScale.BackgroundImage")));
            this.textBoxFormStyleScale.Dock = ((DockStyle)(resources.GetObject("textBoxFormStyleScale.Dock")));
            this.textBoxFormStyleScale.Enabled = ((bool)(resources.GetObject("textBoxFormStyleScale.Enabled")));
            this.textBoxFormStyleScale.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormStyleScale.Font")));
            this.textBoxFormStyleScale.ImeMode = ((ImeMode)(resources.GetObject("textBoxFormStyleScale.ImeMode")));
            this.textBoxFormStyleScale.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormStyleScale.Location")));
            this.textBoxFormStyleScale.MaxLength = ((int)(resources.GetObject("textBoxFormStyleScale.MaxLength")));
            this.textBoxFormStyleScale.Multiline = ((bool)(resources.GetObject("textBoxFormStyleScale.Multiline")));
            this.textBoxFormStyleScale.Name = "textBoxFormStyleScale";
            this.textBoxFormStyleScale.PasswordChar = ((char)(resources.GetObject("textBoxFormStyleScale.PasswordChar")));
            this.textBoxFormStyleScale.RightToLeft = ((RightToLeft)(resources.GetObject("textBoxFormStyleScale.RightToLeft")));
            this.textBoxFormStyleScale.ScrollBars = ((ScrollBars)(resources.GetObject("textBoxFormStyleScale.ScrollBars")));
            this.textBoxFormStyleScale.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormStyleScale.Size")));
            this.textBoxFormStyleScale.TabIndex = ((int)(resources.GetObject("textBoxFormStyleScale.TabIndex")));
            this.textBoxFormStyleScale.Text = resources.GetString("textBoxFormStyleScale.Text");
            this.textBoxFormStyleScale.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBoxFormStyleScale.TextAlign")));
            this.textBoxFormStyleScale.Visible = ((bool)(resources.GetObject("textBoxFormStyleScale.Visible")));
            this.textBoxFormStyleScale.WordWrap = ((bool)(resources.GetObject("textBoxFormStyleScale.WordWrap")));
            //
            // checkBoxFormStyleScale
            //
            this.checkBoxFormStyleScale.AccessibleDescription = resources.GetString("checkBoxFormStyleScale.AccessibleDescription");
            this.checkBoxFormStyleScale.AccessibleName = resources.GetString("checkBoxFormStyleScale.AccessibleName");
            this.checkBoxFormStyleScale.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormStyleScale.Anchor")));
            this.checkBoxFormStyleScale.Appearance = ((Appearance)(resources.GetObject("checkBoxFormStyleScale.Appearance")));
            this.checkBoxFormStyleScale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormStyleScale.BackgroundImage")));
            this.checkBoxFormStyleScale.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormStyleScale.CheckAlign")));
            this.checkBoxFormStyleScale.Dock = ((DockStyle)(resources.GetObject("checkBoxFormStyleScale.Dock")));
            this.checkBoxFormStyleScale.Enabled = ((bool)(resources.GetObject("checkBoxFormStyleScale.Enabled")));
            this.checkBoxFormStyleScale.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormStyleScale.FlatStyle")));
            this.checkBoxFormStyleScale.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormStyleScale.Font")));
            this.checkBoxFormStyleScale.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormStyleScale.Image")));
            this.checkBoxFormStyleScale.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormStyleScale.ImageAlign")));
            this.checkBoxFormStyleScale.ImageIndex = ((int)(resources.GetObject("checkBoxFormStyleScale.ImageIndex")));
            this.checkBoxFormStyleScale.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormStyleScale.ImeMode")));
            this.checkBoxFormStyleScale.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormStyleScale.Location")));
            this.checkBoxFormStyleScale.Name = "checkBoxFormStyleScale";
            this.checkBoxFormStyleScale.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormStyleScale.RightToLeft")));
            this.checkBoxFormStyleScale.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormStyleScale.Size")));
            this.checkBoxFormStyleScale.TabIndex = ((int)(resources.GetObject("checkBoxFormStyleScale.TabIndex")));
            this.checkBoxFormStyleScale.Text = resources.GetString("checkBoxFormStyleScale.Text");
            this.checkBoxFormStyleScale.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormStyleScale.TextAlign")));
            this.checkBoxFormStyleScale.ThreeState = true;
            this.checkBoxFormStyleScale.Visible = ((bool)(resources.GetObject("checkBoxFormStyleScale.Visible")));
            this.checkBoxFormStyleScale.CheckedChanged += new System.EventHandler(this.checkBoxFormStyleScale_CheckedChanged);
            //
            // checkBoxFormAutoRotate
            //
            this.checkBoxFormAutoRotate.AccessibleDescription = resources.GetString("checkBoxFormAutoRotate.AccessibleDescription");
            this.checkBoxFormAutoRotate.AccessibleName = resources.GetString("checkBoxFormAutoRotate.AccessibleName");
            this.checkBoxFormAutoRotate.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxFormAutoRotate.Anchor")));
            this.checkBoxFormAutoRotate.Appearance = ((Appearance)(resources.GetObject("checkBoxFormAutoRotate.Appearance")));
            this.checkBoxFormAutoRotate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxFormAutoRotate.BackgroundImage")));
            this.checkBoxFormAutoRotate.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormAutoRotate.CheckAlign")));
            this.checkBoxFormAutoRotate.Dock = ((DockStyle)(resources.GetObject("checkBoxFormAutoRotate.Dock")));
            this.checkBoxFormAutoRotate.Enabled = ((bool)(resources.GetObject("checkBoxFormAutoRotate.Enabled")));
            this.checkBoxFormAutoRotate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxFormAutoRotate.FlatStyle")));
            this.checkBoxFormAutoRotate.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxFormAutoRotate.Font")));
            this.checkBoxFormAutoRotate.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFormAutoRotate.Image")));
            this.checkBoxFormAutoRotate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormAutoRotate.ImageAlign")));
            this.checkBoxFormAutoRotate.ImageIndex = ((int)(resources.GetObject("checkBoxFormAutoRotate.ImageIndex")));
            this.checkBoxFormAutoRotate.ImeMode = ((ImeMode)(resources.GetObject("checkBoxFormAutoRotate.ImeMode")));
            this.checkBoxFormAutoRotate.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxFormAutoRotate.Location")));
            this.checkBoxFormAutoRotate.Name = "checkBoxFormAutoRotate";
            this.checkBoxFormAutoRotate.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxFormAutoRotate.RightToLeft")));
            this.checkBoxFormAutoRotate.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxFormAutoRotate.Size")));
            this.checkBoxFormAutoRotate.TabIndex = ((int)(resources.GetObject("checkBoxFormAutoRotate.TabIndex")));
            this.checkBoxFormAutoRotate.Text = resources.GetString("checkBoxFormAutoRotate.Text");
            this.checkBoxFormAutoRotate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxFormAutoRotate.TextAlign")));
            this.checkBoxFormAutoRotate.ThreeState = true;
            this.checkBoxFormAutoRotate.Visible = ((bool)(resources.GetObject("checkBoxFormAutoRotate.Visible")));
            this.checkBoxFormAutoRotate.CheckedChanged += new System.EventHandler(this.checkBoxFormAutoRotate_CheckedChanged);
            //
            // comboBoxFormAutoRotate
            //
            this.comboBoxFormAutoRotate.AccessibleDescription = resources.GetString("comboBoxFormAutoRotate.AccessibleDescription");
            this.comboBoxFormAutoRotate.AccessibleName = resources.GetString("comboBoxFormAutoRotate.AccessibleName");
            this.comboBoxFormAutoRotate.Anchor = ((AnchorStyles)(resources.GetObject("comboBoxFormAutoRotate.Anchor")));
            this.comboBoxFormAutoRotate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxFormAutoRotate.BackgroundImage")));
            this.comboBoxFormAutoRotate.Dock = ((DockStyle)(resources.GetObject("comboBoxFormAutoRotate.Dock")));
            this.comboBoxFormAutoRotate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFormAutoRotate.Enabled = ((bool)(resources.GetObject("comboBoxFormAutoRotate.Enabled")));
            this.comboBoxFormAutoRotate.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxFormAutoRotate.Font")));
            this.comboBoxFormAutoRotate.ImeMode = ((ImeMode)(resources.GetObject("comboBoxFormAutoRotate.ImeMode")));
            this.comboBoxFormAutoRotate.IntegralHeight = ((bool)(resources.GetObject("comboBoxFormAutoRotate.IntegralHeight")));
            this.comboBoxFormAutoRotate.ItemHeight = ((int)(resources.GetObject("comboBoxFormAutoRotate.ItemHeight")));
            this.comboBoxFormAutoRotate.Items.AddRange(new object[] {
            resources.GetString("comboBoxFormAutoRotate.Items"),
            resources.GetString("comboBoxFormAutoRotate.Items1"),
            resources.GetString("comboBoxFormAutoRotate.Items2")});
            this.comboBoxFormAutoRotate.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxFormAutoRotate.Location")));
            this.comboBoxFormAutoRotate.MaxDropDownItems = ((int)(resources.GetObject("comboBoxFormAutoRotate.MaxDropDownItems")));
            this.comboBoxFormAutoRotate.MaxLength = ((int)(resources.GetObject("comboBoxFormAutoRotate.MaxLength")));
            this.comboBoxFormAutoRotate.Name = "comboBoxFormAutoRotate";
            this.comboBoxFormAutoRotate.RightToLeft = ((RightToLeft)(resources.GetObject("comboBoxFormAutoRotate.RightToLeft")));
            this.comboBoxFormAutoRotate.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxFormAutoRotate.Size")));
            this.comboBoxFormAutoRotate.TabIndex = ((int)(resources.GetObject("comboBoxFormAutoRotate.TabIndex")));
            this.comboBoxFormAutoRotate.Text = resources.GetString("comboBoxFormAutoRotate.Text");
            this.comboBoxFormAutoRotate.Visible = ((bool)(resources.GetObject("comboBoxFormAutoRotate.Visible")));
            //
            // labelFormAutoRotate
            //
            this.labelFormAutoRotate.AccessibleDescription = resources.GetString("labelFormAutoRotate.AccessibleDescription");
            this.labelFormAutoRotate.AccessibleName = resources.GetString("labelFormAutoRotate.AccessibleName");
            this.labelFormAutoRotate.Anchor = ((AnchorStyles)(resources.GetObject("labelFormAutoRotate.Anchor")));
            this.labelFormAutoRotate.AutoSize = ((bool)(resources.GetObject("labelFormAutoRotate.AutoSize")));
            this.labelFormAutoRotate.Dock = ((DockStyle)(resources.GetObject("labelFormAutoRotate.Dock")));
            this.labelFormAutoRotate.Enabled = ((bool)(resources.GetObject("labelFormAutoRotate.Enabled")));
            this.labelFormAutoRotate.Font = ((System.Drawing.Font)(resources.GetObject("labelFormAutoRotate.Font")));
            this.labelFormAutoRotate.Image = ((System.Drawing.Image)(resources.GetObject("labelFormAutoRotate.Image")));
            this.labelFormAutoRotate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormAutoRotate.ImageAlign")));
            this.labelFormAutoRotate.ImageIndex = ((int)(resources.GetObject("labelFormAutoRotate.ImageIndex")));
            this.labelFormAutoRotate.ImeMode = ((ImeMode)(resources.GetObject("labelFormAutoRotate.ImeMode")));
            this.labelFormAutoRotate.Location = ((System.Drawing.Point)(resources.GetObject("labelFormAutoRotate.Location")));
            this.labelFormAutoRotate.Name = "labelFormAutoRotate";
            this.labelFormAutoRotate.RightToLeft = ((RightToLeft)(resources.GetObject("labelFormAutoRotate.RightToLeft")));
            this.labelFormAutoRotate.Size = ((System.Drawing.Size)(resources.GetObject("labelFormAutoRotate.Size")));
            this.labelFormAutoRotate.TabIndex = ((int)(resources.GetObject("labelFormAutoRotate.TabIndex")));
            this.labelFormAutoRotate.Text = resources.GetString("labelFormAutoRotate.Text");
            this.labelFormAutoRotate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormAutoRotate.TextAlign")));
            this.labelFormAutoRotate.Visible = ((bool)(resources.GetObject("labelFormAutoRotate.Visible")));
            //
            // checkBoxDefaultForm
            //
            this.checkBoxDefaultForm.AccessibleDescription = resources.GetString("checkBoxDefaultForm.AccessibleDescription");
            this.checkBoxDefaultForm.AccessibleName = resources.GetString("checkBoxDefaultForm.AccessibleName");
            this.checkBoxDefaultForm.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxDefaultForm.Anchor")));
            this.checkBoxDefaultForm.Appearance = ((Appearance)(resources.GetObject("checkBoxDefaultForm.Appearance")));
            this.checkBoxDefaultForm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefaultForm.BackgroundImage")));
            this.checkBoxDefaultForm.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefaultForm.CheckAlign")));
            this.checkBoxDefaultForm.Dock = ((DockStyle)(resources.GetObject("checkBoxDefaultForm.Dock")));
            this.checkBoxDefaultForm.Enabled = ((bool)(resources.GetObject("checkBoxDefaultForm.Enabled")));
            this.checkBoxDefaultForm.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefaultForm.FlatStyle")));
            this.checkBoxDefaultForm.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefaultForm.Font")));
            this.checkBoxDefaultForm.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefaultForm.Image")));
            this.checkBoxDefaultForm.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefaultForm.ImageAlign")));
            this.checkBoxDefaultForm.ImageIndex = ((int)(resources.GetObject("checkBoxDefaultForm.ImageIndex")));
            this.checkBoxDefaultForm.ImeMode = ((ImeMode)(resources.GetObject("checkBoxDefaultForm.ImeMode")));
            this.checkBoxDefaultForm.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefaultForm.Location")));
            this.checkBoxDefaultForm.Name = "checkBoxDefaultForm";
            this.checkBoxDefaultForm.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxDefaultForm.RightToLeft")));
            this.checkBoxDefaultForm.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefaultForm.Size")));
            this.checkBoxDefaultForm.TabIndex = ((int)(resources.GetObject("checkBoxDefaultForm.TabIndex")));
            this.checkBoxDefaultForm.Text = resources.GetString("checkBoxDefaultForm.Text");
            this.checkBoxDefaultForm.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefaultForm.TextAlign")));
            this.checkBoxDefaultForm.ThreeState = true;
            this.checkBoxDefaultForm.Visible = ((bool)(resources.GetObject("checkBoxDefaultForm.Visible")));
            //
            // PaperSizeEditForm
            //
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.checkBoxDefaultForm);
            this.Controls.Add(this.checkBoxFormAutoRotate);
            this.Controls.Add(this.comboBoxFormAutoRotate);
            this.Controls.Add(this.labelFormAutoRotate);
            this.Controls.Add(this.labelFormStyleScale);
            this.Controls.Add(this.textBoxFormStyleScale);
            this.Controls.Add(this.checkBoxFormStyleScale);
            this.Controls.Add(this.labelFormWeightScale);
            this.Controls.Add(this.textBoxFormWeightScale);
            this.Controls.Add(this.checkBoxFormWeightScale);
            this.Controls.Add(this.labelFormScale);
            this.Controls.Add(this.textBoxFormScale);
            this.Controls.Add(this.checkBoxFormScale);
            this.Controls.Add(this.labelFormMarginsUnits2);
            this.Controls.Add(this.labelFormMarginsUnits1);
            this.Controls.Add(this.labelFormSizeUnits);
            this.Controls.Add(this.checkBoxFormUnits);
            this.Controls.Add(this.textBoxFormMarginsTop);
            this.Controls.Add(this.labelFormMarginsRightTop);
            this.Controls.Add(this.textBoxFormMarginsRight);
            this.Controls.Add(this.checkBoxFormMarginsRightTop);
            this.Controls.Add(this.textBoxFormMarginsBottom);
            this.Controls.Add(this.labelFormMarginsLeftBottom);
            this.Controls.Add(this.textBoxFormMarginsLeft);
            this.Controls.Add(this.checkBoxFormMarginsLeftBottom);
            this.Controls.Add(this.textBoxFormSizeY);
            this.Controls.Add(this.labelFormSize);
            this.Controls.Add(this.textBoxFormSizeX);
            this.Controls.Add(this.checkBoxFormSize);
            this.Controls.Add(this.labelActualName);
            this.Controls.Add(this.textBoxActualName);
            this.Controls.Add(this.checkBoxActualName);
            this.Controls.Add(this.labelDisplayName);
            this.Controls.Add(this.textBoxDisplayName);
            this.Controls.Add(this.comboBoxFormUnits);
            this.Controls.Add(this.labelFormUnits);
            this.Controls.Add(this.checkBoxDisplayName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "PaperSizeEditForm";
            this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
        #endregion WindowsFormsInitializationCode
    }
}
