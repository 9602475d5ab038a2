/*
 * Edits the print color, transparency, grayscale, screening and width of the color map rows
 * selected in the main form's list, then writes the results back into the shared document
 * instance. The constructor reads each selected row from MyApp.Doc.Instance. It sets each define
 * check box to Checked when all rows agree on a value, Unchecked when none has one, and
 * Indeterminate otherwise. The m_selected fields hold the pending values. Event handlers keep
 * those values in range, recompute a preview color and refresh which controls are enabled. On OK,
 * each property is written or cleared per row, Indeterminate properties are left as they are, and
 * that row's list view cells are refreshed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.ECObjects.Instance;
using Units = Bentley.Print.Units;

namespace PrinterConfigurationEditor
{
    /// <summary>
    /// Modal dialog whose state lives in the m_selected fields and the check states; nothing is
    /// written to the document until buttonOK_Click runs.
    /// </summary>
    internal class ColorMapEditForm : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Counts the selected rows the constructor processed, with index 255 excluded; only a
        /// count of exactly one turns off three-state check boxes.
        /// </summary>
        int m_numSelections;
        /// <summary>
        /// Stays false until the constructor has set every control, so the CheckStateChanged, Leave
        /// and SelectedIndexChanged handlers ignore the events that setup itself raises.
        /// </summary>
        bool m_isFormInitialized;
        Color m_selectedColor;
        /// <summary>
        /// Transparency in percent, kept within 0 to 100 by textBoxPrintTransparency_Leave; 0 means
        /// no transparency is applied or stored.
        /// </summary>
        int m_selectedTransparentPercent;
        /// <summary>
        /// Screening in percent, 0 to 100; 100 means no screening, which is why unchecking the
        /// define box resets it to 100.
        /// </summary>
        double m_selectedScreening;
        /// <summary>
        /// Width in m_selectedWidthUnits, never negative after parsing or unit conversion; 0 when
        /// width is not defined.
        /// </summary>
        double m_selectedWidth;
        Units m_selectedWidthUnits;
        /// <summary>
        /// Default back color of the color button, captured before SetEnabledStates first paints
        /// it, so the button can be restored when no color is defined.
        /// </summary>
        Color m_originalButtonColor;
        /// <summary>
        /// Preview of the printed result (screening, grayscale and transparency applied to
        /// m_selectedColor), used only as the color button's back color.
        /// </summary>
        Color m_effectiveSelectedColor;
        private Button buttonOK;
        private Button buttonCancel;
        private CheckBox checkBoxDefinePrintColor;
        private Label labelPrintTransparency;
        private TextBox textBoxPrintTransparency;
        private CheckBox checkBoxDefinePrintTransparency;
        private ComboBox comboBoxPrintWidthUnits;
        private TextBox textBoxPrintWidth;
        private Label labelPrintWidthUnits;
        private Label labelPrintWidth;
        private Label labelPrintColor;
        private Button buttonPrintColor;
        private CheckBox checkBoxPrintGrayscale;
        private CheckBox checkBoxDefinePrintScreening;
        private Label labelPrintScreening;
        private TextBox textBoxPrintScreening;
        private CheckBox checkBoxDefinePrintWidth;
                                      
        /// <summary>
        /// Designer container, disposed in Dispose when not null.
        /// </summary>
        System.ComponentModel.Container components = null;

        internal ColorMapEditForm()
        {
            InitializeComponent();

            // Ties the dialog to a help topic whose namespace and tag come from configuration
            // variables.
            SetHelpInfo (Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"),
                           Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_PRNCFGEDIT_COLORMAPEDIT"));

            // The same instance is read here and written in buttonOK_Click, so edits land in the
            // document shared with the main form.
            Bentley.ECObjects.Instance.IECInstance ecInstance = MyApp.Doc.Instance;

            // Must run before SetEnabledStates, which replaces the button's back color with the
            // preview color.
            m_originalButtonColor = buttonPrintColor.BackColor;

            Bentley.ECObjects.Instance.IECPropertyValue propertyValue;
            bool printColorCheckStateInit = true;
            bool printGrayscaleCheckStateInit = true;
            bool printScreeningCheckStateInit = true;
            bool printWidthCheckStateInit = true;
            bool printColorInit = false;
            bool printGrayscaleInit = false;
            bool printScreeningInit = false;
            bool printWidthInit = false;
            // The first processed row seeds the m_selected values; every later row is only
            // compared against them.
            bool firstSelectionRow = true;

            // Validate all selected color maps to determine if all selected color maps have the same values.

            IEnumerator eList = MyApp.Form.listViewColorMaps.SelectedIndices.GetEnumerator();
            // For each property, the scan ends with an Init flag telling whether any row had a
            // value, and a CheckStateInit flag. CheckStateInit stays true only when every row had
            // the same value or none did. Example: rows with colors A, A, A give Checked; rows
            // with A and no value give Indeterminate; rows with no color give Unchecked.
            while (eList.MoveNext ())
                {
                int selectedIndex = (int)eList.Current;
                // Index 255 is skipped here and again in buttonOK_Click, so that row is neither
                // read nor written by this dialog.
                if (255 == selectedIndex)
                    continue;

                // For selected index 3 this yields "ColorMaps[3]", the prefix of every property
                // path used for that row.
                string arrayIndexer = string.Format ("ColorMaps[{0}]", selectedIndex);

                propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintColor", arrayIndexer));
                if (null != propertyValue && false == propertyValue.IsNull)
                    {
                    // On a later row, a value differs from the seed, or appears where the first
                    // row had none (printColorInit still false); either case makes the state
                    // Indeterminate.
                    Color color = PrinterConfigurationUtil.GetColorFromString (propertyValue.StringValue);
                    if (firstSelectionRow)
                        m_selectedColor = color;
                    else if( ! printColorInit || color != m_selectedColor)
                        printColorCheckStateInit = false;
                    printColorInit = true;
                    }
                else if (false == firstSelectionRow)
                    {
                    if (printColorInit) // This case is for printWindowing=true, which clears the download flag, thus clearing user-defined values.
                        printColorCheckStateInit = false;
                    }

                // Grayscale counts as set only when the value is 1. Checked needs every row set,
                // Unchecked needs none, and any mix gives Indeterminate. No seed value is kept
                // because the only value is on.
                propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintGrayscale", arrayIndexer));
                if (null != propertyValue && false == propertyValue.IsNull && 1 == propertyValue.IntValue)
                    {
                    // All true
                    if (false == firstSelectionRow && false == printGrayscaleInit)
                        printGrayscaleCheckStateInit = false;
                    printGrayscaleInit = true;
                    }
                else if (false == firstSelectionRow)
                    {
                    if (printGrayscaleInit) // This case is for printWindowing=true, which clears the download flag, thus clearing user-defined values.
                        printGrayscaleCheckStateInit = false; // All false
                    }

                // Same agree, none or mixed rule as the color, compared as exact doubles.
                propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintScreening", arrayIndexer));
                if (null != propertyValue && false == propertyValue.IsNull)
                    {
                    double screening = propertyValue.DoubleValue;
                    if (firstSelectionRow)
                        m_selectedScreening = screening;
                    else if( ! printScreeningInit || screening != m_selectedScreening)
                        printScreeningCheckStateInit = false;
                    printScreeningInit = true;
                    }
                else if (false == firstSelectionRow)
                    {
                    if (printScreeningInit) // This case is for printWindowing=true, which clears the download flag, thus clearing user-defined values.
                        printScreeningCheckStateInit = false;
                    }

                // Width and its units must both match the first row; 1 millimetre-style equal
                // lengths in different units still count as different.
                propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintWidth", arrayIndexer));
                if (null != propertyValue && false == propertyValue.IsNull)
                    {
                    double width = propertyValue.DoubleValue;
                    // Read through the indexer rather than GetPropertyValue, so the units property
                    // is taken to exist whenever the width has a value.
                    Units widthUnits = (Units)ecInstance[string.Format ("{0}.PrintWidthUnits", arrayIndexer)].IntValue;
                    if (firstSelectionRow)
                        {
                        m_selectedWidth = width;
                        m_selectedWidthUnits = widthUnits;
                        }
                    else if( ! printWidthInit || width != m_selectedWidth || widthUnits != m_selectedWidthUnits)
                        printWidthCheckStateInit = false;
                    printWidthInit = true;
                    }
                else if (false == firstSelectionRow)
                    {
                    if (printWidthInit) // This case is for printWindowing=true, which clears the download flag, thus clearing user-defined values.
                        printWidthCheckStateInit = false;
                    }

                firstSelectionRow = false;

                m_numSelections++;
                }

            // With a single row no mixed state can arise, so Indeterminate is removed from the
            // user's click cycle. When every selected index was 255 the count stays 0, and all
            // four boxes end up Unchecked but still three-state.
            if (1 == m_numSelections)
                {
                checkBoxDefinePrintColor.ThreeState = false;
                checkBoxPrintGrayscale.ThreeState = false;
                checkBoxDefinePrintScreening.ThreeState = false;
                checkBoxDefinePrintWidth.ThreeState = false;
                }

            if (printColorCheckStateInit)
                checkBoxDefinePrintColor.CheckState = (printColorInit ? CheckState.Checked : CheckState.Unchecked);
            else
                checkBoxDefinePrintColor.CheckState = CheckState.Indeterminate;

            if (printGrayscaleCheckStateInit)
                checkBoxPrintGrayscale.CheckState = (printGrayscaleInit ? CheckState.Checked : CheckState.Unchecked);
            else
                checkBoxPrintGrayscale.CheckState = CheckState.Indeterminate;

            if (printScreeningCheckStateInit)
                checkBoxDefinePrintScreening.CheckState = (printScreeningInit ? CheckState.Checked : CheckState.Unchecked);
            else
                checkBoxDefinePrintScreening.CheckState = CheckState.Indeterminate;

            // Indeterminate and Unchecked both fall back to 100 (no screening), so a mixed
            // selection never previews or writes the first row's screening.
            if (CheckState.Checked != checkBoxDefinePrintScreening.CheckState)
                m_selectedScreening = 100.0;

            if (printWidthCheckStateInit)
                checkBoxDefinePrintWidth.CheckState = (printWidthInit ? CheckState.Checked : CheckState.Unchecked);
            else
                checkBoxDefinePrintWidth.CheckState = CheckState.Indeterminate;

            // Same fallback for width: 0 in pixels whenever the rows do not all agree on a defined
            // width.
            if (CheckState.Checked != checkBoxDefinePrintWidth.CheckState)
                {
                m_selectedWidth = 0.0;
                m_selectedWidthUnits = Units.Pixel;
                }

            // Transparency is taken from the alpha of the shared color only when every row has the
            // same color; otherwise it starts at 0 and the transparency box starts unchecked.
            if (printColorInit && false != printColorCheckStateInit)
                m_selectedTransparentPercent = MyDocument.GetTransparentPercentFromAlpha (m_selectedColor.A);
            else
                m_selectedTransparentPercent = 0;
            checkBoxDefinePrintTransparency.Checked = (m_selectedTransparentPercent > 0);
            textBoxPrintTransparency.Text = m_selectedTransparentPercent.ToString ();

            // G6 keeps at most six significant digits, so 33.3333333 is shown as 33.3333.
            textBoxPrintScreening.Text = m_selectedScreening.ToString ("G6");

            textBoxPrintWidth.Text = m_selectedWidth.ToString ("G6");
            // Setting the index raises SelectedIndexChanged, but the handler returns early because
            // m_isFormInitialized is still false, so no unit conversion happens here.
            comboBoxPrintWidthUnits.SelectedIndex = GetComboBoxIndexFromUnits (m_selectedWidthUnits);

            // Fills m_effectiveSelectedColor before SetEnabledStates paints the button with it.
            if (checkBoxDefinePrintColor.Enabled)
                CalculateEffectiveSelectiveColor();

            // Set after every control value has been assigned, so from here on user changes reach
            // the handlers; SetEnabledStates then applies the starting enable states.
            m_isFormInitialized = true;
            SetEnabledStates();

            }
        
        protected override void Dispose (bool disposing)
            {
            if (disposing && null != components)
                components.Dispose();
            base.Dispose (disposing);
            }       

        /// <summary>
        /// Pixel maps to 0, Master to 1, and any other unit to 2; the order must match the three
        /// designer-supplied combo box items.
        /// </summary>
        static int GetComboBoxIndexFromUnits (Units units)
            {
            switch (units)
                {
                case Units.Pixel: return 0;
                case Units.Master: return 1;
                case Units.Mils: default: return 2;
                }
            }

        /// <summary>
        /// Index 0 gives Pixel, 1 gives Master, and any other index gives Dots.
        /// </summary>
        static Units GetUnitsFromComboBoxIndex (int index)
            {
            switch( index )
                {
                case 0: return Units.Pixel;
                case 1: return Units.Master;
                default: return Units.Dots;
                }
            }

        /// <summary>
        /// Only a fully Checked box enables its inputs; Indeterminate disables them just like
        /// Unchecked. The transparency inputs also need the color box Checked, because transparency
        /// is part of the stored color.
        /// </summary>
        void SetEnabledStates()
            {
            if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                {
                labelPrintColor.Enabled = true;
                buttonPrintColor.Enabled = true;
                checkBoxDefinePrintTransparency.Enabled = true;
                if (checkBoxDefinePrintTransparency.Checked)
                    {
                    labelPrintTransparency.Enabled = true;
                    textBoxPrintTransparency.Enabled = true;
                    }
                else
                    {
                    labelPrintTransparency.Enabled = false;
                    textBoxPrintTransparency.Enabled = false;
                    }

                // Set button color to the effective selected color.
                buttonPrintColor.BackColor = m_effectiveSelectedColor;
                }
            else
                {
                labelPrintColor.Enabled = false;
                buttonPrintColor.Enabled = false;
                checkBoxDefinePrintTransparency.Enabled = false;
                labelPrintTransparency.Enabled = false;
                textBoxPrintTransparency.Enabled = false;
                buttonPrintColor.BackColor = m_originalButtonColor;
                }

            // Screening inputs follow only their own define box; unlike transparency they do not
            // depend on the color box.
            if (CheckState.Checked == checkBoxDefinePrintScreening.CheckState)
                {
                labelPrintScreening.Enabled = true;
                textBoxPrintScreening.Enabled = true;
                }
            else
                {
                labelPrintScreening.Enabled = false;
                textBoxPrintScreening.Enabled = false;
                }

            if (CheckState.Checked == checkBoxDefinePrintWidth.CheckState)
                {
                labelPrintWidth.Enabled = true;
                textBoxPrintWidth.Enabled = true;
                labelPrintWidthUnits.Enabled = true;
                comboBoxPrintWidthUnits.Enabled = true;
                }
            else
                {
                labelPrintWidth.Enabled = false;
                textBoxPrintWidth.Enabled = false;
                labelPrintWidthUnits.Enabled = false;
                comboBoxPrintWidthUnits.Enabled = false;
                }
            }

        /// <summary>
        /// Moves a channel toward 255 by the given fraction of the remaining distance, then clamps
        /// to 0 to 255. Example: channel 100 with factor 0.4 gives 100 + (int)(0.4 * 155) = 162; a
        /// factor of 1 gives 255.
        /// </summary>
        static int ScreenColorComponent (int colorComponent, double screeningFactor)
            {
            int value = colorComponent + (int)(screeningFactor * (255 - colorComponent));
            if (value < 0) value = 0;
            if (value > 255) value = 255;
            return value;
            }

        /// <summary>
        /// Weighted luminance with integer weights 30, 59 and 11 that sum to 100. Example: (200,
        /// 100, 50) gives (6000 + 5900 + 550) / 100 = 124.
        /// </summary>
        static int CalculateGrayscaleComponent (int r, int g, int b)
            {
            int grayScaleComponent = ((30 * r) + (59 * g) + (11 * b)) / 100;
            if (grayScaleComponent < 0) grayScaleComponent = 0;
            if (grayScaleComponent > 255) grayScaleComponent = 255;
            return grayScaleComponent;
            }

        /// <summary>
        /// Applies screening first, then grayscale to the screened channels, then transparency to
        /// alpha. The order matters because grayscale is computed from the already screened
        /// channels. Alpha starts at 255, so the preview is opaque unless a transparency is set.
        /// </summary>
        void CalculateEffectiveSelectiveColor()
            {
            int alpha = 255;
            int r = m_selectedColor.R;
            int g = m_selectedColor.G;
            int b = m_selectedColor.B;

            if (m_selectedScreening < 100.0) // Apply only if user has explicit screening value.
                {
                // Screening 60 gives factor 0.4, lightening each channel 40 percent of the way to
                // 255; screening 0 gives factor 1, which turns every channel to 255.
                double screeningFactor = (double)(100.0 - m_selectedScreening) / 100.0;

                r = ScreenColorComponent (r, screeningFactor);
                g = ScreenColorComponent (g, screeningFactor);
                b = ScreenColorComponent (b, screeningFactor);
                }

            if (CheckState.Checked == checkBoxPrintGrayscale.CheckState) // Only apply grayscale when explicitly defined.
                {
                int grayScaleComponent = CalculateGrayscaleComponent (r, g, b);

                g = b = r = grayScaleComponent;
                }

            if (m_selectedTransparentPercent > 0) // Apply only if user has explicit transparency value.
                {
                // Rounded to the nearest step: 50 percent gives 255 - (int)(127.5 + 0.5) = 127,
                // and 100 percent gives 0.
                alpha = 255 - (int)(m_selectedTransparentPercent * 0.01 * 255.0 + 0.5);
                if (alpha < 0) alpha = 0;
                if (alpha > 255) alpha = 255;
                }

            m_effectiveSelectedColor = Color.FromArgb (alpha, r, g, b);
            }

        #region Control Events

        /// <summary>
        /// Each control handler below follows the same pattern: update the pending value, recompute
        /// the preview only when the color is defined, and then refresh enable states.
        /// </summary>
        void checkBoxDefinePrintColor_CheckStateChanged (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;

            if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                CalculateEffectiveSelectiveColor();

            SetEnabledStates();
            }

        void checkBoxPrintGrayscale_CheckStateChanged (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;

            if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                CalculateEffectiveSelectiveColor();

            SetEnabledStates();
            }

        void checkBoxDefinePrintTransparency_CheckStateChanged (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;

            // Unchecking resets the percent to 0. Checking leaves it at 0 until the text box is
            // edited and left, and until then nothing is applied.
            if (CheckState.Checked != checkBoxDefinePrintTransparency.CheckState)
                {
                m_selectedTransparentPercent = 0;
                textBoxPrintTransparency.Text = m_selectedTransparentPercent.ToString();
                }

            if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                CalculateEffectiveSelectiveColor();

            SetEnabledStates();
            }

        void checkBoxDefinePrintScreening_CheckStateChanged (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;

            // Unchecking restores the no screening value of 100 and shows it in the text box.
            if (CheckState.Checked != checkBoxDefinePrintScreening.CheckState)
                {
                m_selectedScreening = 100.0;
                textBoxPrintScreening.Text = m_selectedScreening.ToString ("G6");
                }

            if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                CalculateEffectiveSelectiveColor();

            SetEnabledStates();
            }

        /// <summary>
        /// Parses the typed percent and clamps it. Example: "150" becomes 100, "-3" becomes 0, and
        /// "abc" becomes 0 through the catch.
        /// </summary>
        void textBoxPrintTransparency_Leave (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;
            
            try
                {
                m_selectedTransparentPercent = Int32.Parse (textBoxPrintTransparency.Text);
                if (m_selectedTransparentPercent < 0)
                    m_selectedTransparentPercent = 0;
                if (m_selectedTransparentPercent > 100)
                    m_selectedTransparentPercent = 100;
                }
            catch
                {
                m_selectedTransparentPercent = 0;
                }

            // A result of 0 unchecks the box, and that raises
            // checkBoxDefinePrintTransparency_CheckStateChanged, which recomputes the preview and
            // enable states before this method continues.
            if (0 == m_selectedTransparentPercent)
                checkBoxDefinePrintTransparency.Checked = false;

            // Update text box possibly (for Min/Max).
            textBoxPrintTransparency.Text = m_selectedTransparentPercent.ToString();

            if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                CalculateEffectiveSelectiveColor();

            SetEnabledStates();
            }

        /// <summary>
        /// Clamped to 0 to 100; unparsable text falls back to 100, the no screening value.
        /// </summary>
        void textBoxPrintScreening_Leave (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;
            
            try
                {
                m_selectedScreening = Double.Parse (textBoxPrintScreening.Text);
                if (m_selectedScreening < 0.0)
                    m_selectedScreening = 0.0;
                if (m_selectedScreening > 100.0)
                    m_selectedScreening = 100.0;
                }
            catch
                {
                m_selectedScreening = 100.0;
                }

            // Reaching exactly 100 means no screening, so the define box is unchecked and its
            // handler runs at once.
            if (m_selectedScreening == 100.0)
                checkBoxDefinePrintScreening.Checked = false;

            // Update text box possibly (for Min/Max).
            textBoxPrintScreening.Text = m_selectedScreening.ToString ("G6");

            if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                CalculateEffectiveSelectiveColor();
            SetEnabledStates();
            }

        /// <summary>
        /// Seeds the dialog with the current color and keeps only the picked RGB. Transparency
        /// stays in its own field and is merged in at OK time. The dialog is disposed whether or
        /// not OK is pressed.
        /// </summary>
        void buttonPrintColor_Click (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return; // Should never happen.

            ColorDialog colorDialog = new ColorDialog();

            colorDialog.AllowFullOpen = true;
            colorDialog.AnyColor = true;
            colorDialog.FullOpen = true;
            colorDialog.SolidColorOnly = true;
            colorDialog.Color = m_selectedColor;

            if (DialogResult.OK == colorDialog.ShowDialog (this))
                {
                m_selectedColor = colorDialog.Color;

                if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                    CalculateEffectiveSelectiveColor();
                SetEnabledStates();
                }

            colorDialog.Dispose();
            }

        void checkBoxDefinePrintWidth_CheckStateChanged (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;

            // Unchecking resets only the width value; the selected units are kept.
            if (CheckState.Checked != checkBoxDefinePrintWidth.CheckState)
                {
                m_selectedWidth = 0.0;
                textBoxPrintWidth.Text = m_selectedWidth.ToString ("G6");
                }

            SetEnabledStates();
            }

        /// <summary>
        /// Only a lower bound of 0 is applied, with 0 also used for unparsable text. Width does not
        /// affect the preview, so no recompute or enable refresh follows.
        /// </summary>
        void textBoxPrintWidth_Leave (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;
            
            try
                {
                m_selectedWidth = Double.Parse (textBoxPrintWidth.Text);

                if (m_selectedWidth < 0.0)
                    m_selectedWidth = 0.0;
                }
            catch
                {
                m_selectedWidth = 0.0;
                }

            // Update text box possibly (for Min/Max).
            textBoxPrintWidth.Text = m_selectedWidth.ToString ("G6");
            }

        void comboBoxPrintWidthUnits_SelectedIndexChanged (object sender, EventArgs e)
            {
            if (false == m_isFormInitialized) return;

            // Returns early when the units did not change, so reselecting the same item does not
            // convert the value again.
            Units widthUnits = GetUnitsFromComboBoxIndex (comboBoxPrintWidthUnits.SelectedIndex);
            if (m_selectedWidthUnits == widthUnits) return;

            // Convert value to new units.
            m_selectedWidth = MyApp.Doc.ConvertUnits(m_selectedWidth, m_selectedWidthUnits, widthUnits);
            // The converted value is clamped at 0 before the new units are recorded; the units
            // must be stored only after conversion, because ConvertUnits needs the old units.
            if (m_selectedWidth < 0.0) m_selectedWidth = 0.0;
            m_selectedWidthUnits = widthUnits;

            // Update text box
             textBoxPrintWidth.Text = m_selectedWidth.ToString ("G6");
            }

        #endregion

        /// <summary>
        /// Rewrites list view cells 1 to 5 of one row from the document values just saved. Empty
        /// text marks a property that is not defined.
        /// </summary>
        void updateListViewForColorIndex (string arrayIndexer, int colorIndex)
            {
            ListViewItem listViewItem = MyApp.Form.listViewColorMaps.Items[colorIndex];
            Bentley.ECObjects.Instance.IECInstance ecInstance = MyApp.Doc.Instance;
            Bentley.ECObjects.Instance.IECPropertyValue propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintColor", arrayIndexer));
            if (null != propertyValue && false == propertyValue.IsNull)
                {
                Color color = PrinterConfigurationUtil.GetColorFromString (propertyValue.StringValue);
                // Shows the stored RGB as "r, g, b", for example "255, 0, 0".
                listViewItem.SubItems[1].Text = string.Format ("{0}, {1}, {2}", color.R, color.G, color.B);
                // An alpha of 0 is how buttonOK_Click stores a color without transparency, so a
                // percent is shown only for non-zero alpha.
                if (color.A != 0)
                    {
                    int percent = MyDocument.GetTransparentPercentFromAlpha (color.A);
                    listViewItem.SubItems[2].Text = string.Format ("{0}%", percent);
                    }
                else
                    listViewItem.SubItems[2].Text = string.Empty;
                }
            else
                {
                listViewItem.SubItems[1].Text = string.Empty;
                listViewItem.SubItems[2].Text = string.Empty;
                }

            propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintGrayscale", arrayIndexer));
            if (null != propertyValue && false == propertyValue.IsNull && 1 == propertyValue.IntValue)
                listViewItem.SubItems[3].Text = MyApp.GetLocalizedString ("True");
            else
                listViewItem.SubItems[3].Text = string.Empty;

            propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintScreening", arrayIndexer));
            if (null != propertyValue && false == propertyValue.IsNull)
                listViewItem.SubItems[4].Text = propertyValue.DoubleValue.ToString ("G6");
            else
                listViewItem.SubItems[4].Text = string.Empty;

            propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintWidth", arrayIndexer));
            if (null != propertyValue && false == propertyValue.IsNull)
                {
                double width = propertyValue.DoubleValue;
                // The units are read only when a width exists, and the text uses the units label
                // from MainForm.
                propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintWidthUnits", arrayIndexer));
                Units widthUnits = (Units)propertyValue.IntValue;

                listViewItem.SubItems[5].Text = string.Format ("{0:G6} {1}", width, MainForm.GetUnitsLabel (widthUnits));
                }
            else
                listViewItem.SubItems[5].Text = string.Empty;
            }


        /// <summary>
        /// Runs before the dialog closes with DialogResult.OK. For each selected row, a Checked box
        /// writes the pending value, Unchecked nulls the property, and Indeterminate leaves each
        /// row's own value untouched.
        /// </summary>
        void buttonOK_Click (object sender, EventArgs e)
        {
            // Enter accepts the dialog without moving focus, so the focused text box's Leave
            // handler is run here to take in the value just typed.
            if (textBoxPrintTransparency.Focused)
                textBoxPrintTransparency_Leave (textBoxPrintTransparency, EventArgs.Empty);
            else if (textBoxPrintScreening.Focused)
                textBoxPrintScreening_Leave (textBoxPrintScreening, EventArgs.Empty);
            else if (textBoxPrintWidth.Focused)
                textBoxPrintWidth_Leave (textBoxPrintWidth, EventArgs.Empty);

            Bentley.ECObjects.Instance.IECInstance ecInstance = MyApp.Doc.Instance;
            Bentley.ECObjects.Instance.IECPropertyValue propertyValue;

            // The selection is read again from the main form's list, so it is taken to be the same
            // selection the constructor scanned.
            IEnumerator eList = MyApp.Form.listViewColorMaps.SelectedIndices.GetEnumerator();
            while (eList.MoveNext ())
                {
                int selectedIndex = (int)eList.Current;
                if (255 == selectedIndex)
                    continue;

                string arrayIndexer = string.Format ("ColorMaps[{0}]", selectedIndex);

                if (CheckState.Checked == checkBoxDefinePrintColor.CheckState)
                    {
                    // The indexer is used for writing, while GetPropertyValue with null checks is
                    // used for clearing.
                    propertyValue = ecInstance[string.Format ("{0}.PrintColor", arrayIndexer)];
                    int r = m_selectedColor.R;
                    int g = m_selectedColor.G;
                    int b = m_selectedColor.B;
                    // Stored alpha stays 0 when no transparency is set, which the list view and
                    // the constructor read as no transparency.
                    int alpha = 0;
                    if (m_selectedTransparentPercent > 0) // Apply only if user has explicit transparency value.
                        {
                        alpha = MyDocument.GetAlphaFromTransparentPercent (m_selectedTransparentPercent);
                        }
                    Color color = Color.FromArgb (alpha, r, g, b);
                    propertyValue.StringValue = PrinterConfigurationUtil.GetStringFromColor (color);
                    }
                else if (Convert.ToInt32 (CheckState.Unchecked) == Convert.ToInt32 (checkBoxDefinePrintColor.CheckState))
                    {
                    propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintColor", arrayIndexer));
                    if (null != propertyValue && false == propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }

                // Always clear use-design color flag, since PrintColor value takes precedence.  Bug 122439.
                propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.UseDesignBackgroundColor", arrayIndexer));
                // Nulled on every processed row, whatever state the color box is in.
                if (null != propertyValue && false == propertyValue.IsNull)
                    propertyValue.SetToNull();

                if (CheckState.Checked == checkBoxPrintGrayscale.CheckState)
                    {
                    propertyValue = ecInstance[string.Format ("{0}.PrintGrayscale", arrayIndexer)];
                    propertyValue.NativeValue = true;
                    }
                else if (Convert.ToInt32 (CheckState.Unchecked) == Convert.ToInt32 (checkBoxPrintGrayscale.CheckState))
                    {
                    propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintGrayscale", arrayIndexer));
                    if (null != propertyValue && false == propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }

                // A Checked screening box writes m_selectedScreening to each row, even when it
                // equals 100.
                if (CheckState.Checked == checkBoxDefinePrintScreening.CheckState)
                    {
                    propertyValue = ecInstance[string.Format ("{0}.PrintScreening", arrayIndexer)];
                    propertyValue.DoubleValue = m_selectedScreening;
                    }
                else if (Convert.ToInt32 (CheckState.Unchecked) == Convert.ToInt32 (checkBoxDefinePrintScreening.CheckState))
                    {
                    propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintScreening", arrayIndexer));
                    if (null != propertyValue && false == propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }

                if (CheckState.Checked == checkBoxDefinePrintWidth.CheckState)
                    {
                    // Dot widths are rounded half up to whole numbers, for example 2.4 becomes 2
                    // and 2.5 becomes 3. The rounding is written into m_selectedWidth itself, so
                    // later rows get the already rounded value.
                    if (Units.Dots == m_selectedWidthUnits)
                        {
                        m_selectedWidth = (int)(m_selectedWidth + 0.5);
                        }

                    propertyValue = ecInstance[string.Format ("{0}.PrintWidth", arrayIndexer)];
                    propertyValue.DoubleValue = m_selectedWidth;
                    propertyValue = ecInstance[string.Format ("{0}.PrintWidthUnits", arrayIndexer)];
                    propertyValue.IntValue = (int)m_selectedWidthUnits;
                    }
                else if (Convert.ToInt32 (CheckState.Unchecked) == Convert.ToInt32 (checkBoxDefinePrintWidth.CheckState))
                    {
                    // Width and units are cleared together, because the constructor reads the
                    // units only when a width exists.
                    propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintWidth", arrayIndexer));
                    if (null != propertyValue && false == propertyValue.IsNull)
                        propertyValue.SetToNull();
                    propertyValue = ecInstance.GetPropertyValue (string.Format ("{0}.PrintWidthUnits", arrayIndexer));
                    if (null != propertyValue && false == propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }

                // Refreshes this row's list view cells so the main form matches what was just
                // written.
                updateListViewForColorIndex (arrayIndexer, selectedIndex);
                }
            } 

        #region Designer Code
        /// <summary>
        /// Designer-generated setup that loads layout and text from the form's resources and wires
        /// the event handlers. It makes the color, grayscale, screening and width boxes
        /// three-state, while the transparency box stays two-state. OK is the accept button and
        /// closes the dialog with DialogResult.OK. The combo box is a drop-down list of three
        /// items, and their order must match the index and unit mappings.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColorMapEditForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxDefinePrintColor = new System.Windows.Forms.CheckBox();
            this.labelPrintColor = new System.Windows.Forms.Label();
            this.buttonPrintColor = new System.Windows.Forms.Button();
            this.checkBoxPrintGrayscale = new System.Windows.Forms.CheckBox();
            this.checkBoxDefinePrintScreening = new System.Windows.Forms.CheckBox();
            this.labelPrintScreening = new System.Windows.Forms.Label();
            this.textBoxPrintScreening = new System.Windows.Forms.TextBox();
            this.checkBoxDefinePrintWidth = new System.Windows.Forms.CheckBox();
            this.comboBoxPrintWidthUnits = new System.Windows.Forms.ComboBox();
            this.textBoxPrintWidth = new System.Windows.Forms.TextBox();
            this.labelPrintWidthUnits = new System.Windows.Forms.Label();
            this.labelPrintWidth = new System.Windows.Forms.Label();
            this.textBoxPrintTransparency = new System.Windows.Forms.TextBox();
            this.labelPrintTransparency = new System.Windows.Forms.Label();
            this.checkBoxDefinePrintTransparency = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
            this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
            this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
            this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
            this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
            this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
            this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
            this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
            this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
            this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
            this.buttonOK.Text = resources.GetString("buttonOK.Text");
            this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
            this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
            this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
            this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
            this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
            this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
            this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
            this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
            this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
            this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
            this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
            this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
            this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
            this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
            // 
            // checkBoxDefinePrintColor
            // 
            this.checkBoxDefinePrintColor.AccessibleDescription = resources.GetString("checkBoxDefinePrintColor.AccessibleDescription");
            this.checkBoxDefinePrintColor.AccessibleName = resources.GetString("checkBoxDefinePrintColor.AccessibleName");
            this.checkBoxDefinePrintColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDefinePrintColor.Anchor")));
            this.checkBoxDefinePrintColor.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDefinePrintColor.Appearance")));
            this.checkBoxDefinePrintColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintColor.BackgroundImage")));
            this.checkBoxDefinePrintColor.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintColor.CheckAlign")));
            this.checkBoxDefinePrintColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDefinePrintColor.Dock")));
            this.checkBoxDefinePrintColor.Enabled = ((bool)(resources.GetObject("checkBoxDefinePrintColor.Enabled")));
            this.checkBoxDefinePrintColor.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefinePrintColor.FlatStyle")));
            this.checkBoxDefinePrintColor.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefinePrintColor.Font")));
            this.checkBoxDefinePrintColor.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintColor.Image")));
            this.checkBoxDefinePrintColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintColor.ImageAlign")));
            this.checkBoxDefinePrintColor.ImageIndex = ((int)(resources.GetObject("checkBoxDefinePrintColor.ImageIndex")));
            this.checkBoxDefinePrintColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDefinePrintColor.ImeMode")));
            this.checkBoxDefinePrintColor.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefinePrintColor.Location")));
            this.checkBoxDefinePrintColor.Name = "checkBoxDefinePrintColor";
            this.checkBoxDefinePrintColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDefinePrintColor.RightToLeft")));
            this.checkBoxDefinePrintColor.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefinePrintColor.Size")));
            this.checkBoxDefinePrintColor.TabIndex = ((int)(resources.GetObject("checkBoxDefinePrintColor.TabIndex")));
            this.checkBoxDefinePrintColor.Text = resources.GetString("checkBoxDefinePrintColor.Text");
            this.checkBoxDefinePrintColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintColor.TextAlign")));
            this.checkBoxDefinePrintColor.ThreeState = true;
            this.checkBoxDefinePrintColor.Visible = ((bool)(resources.GetObject("checkBoxDefinePrintColor.Visible")));
            this.checkBoxDefinePrintColor.CheckStateChanged += new System.EventHandler(this.checkBoxDefinePrintColor_CheckStateChanged);
            // 
            // labelPrintColor
            // 
            this.labelPrintColor.AccessibleDescription = resources.GetString("labelPrintColor.AccessibleDescription");
            this.labelPrintColor.AccessibleName = resources.GetString("labelPrintColor.AccessibleName");
            this.labelPrintColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintColor.Anchor")));
            this.labelPrintColor.AutoSize = ((bool)(resources.GetObject("labelPrintColor.AutoSize")));
            this.labelPrintColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintColor.Dock")));
            this.labelPrintColor.Enabled = ((bool)(resources.GetObject("labelPrintColor.Enabled")));
            this.labelPrintColor.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintColor.Font")));
            this.labelPrintColor.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintColor.Image")));
            this.labelPrintColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintColor.ImageAlign")));
            this.labelPrintColor.ImageIndex = ((int)(resources.GetObject("labelPrintColor.ImageIndex")));
            this.labelPrintColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintColor.ImeMode")));
            this.labelPrintColor.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintColor.Location")));
            this.labelPrintColor.Name = "labelPrintColor";
            this.labelPrintColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintColor.RightToLeft")));
            this.labelPrintColor.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintColor.Size")));
            this.labelPrintColor.TabIndex = ((int)(resources.GetObject("labelPrintColor.TabIndex")));
            this.labelPrintColor.Text = resources.GetString("labelPrintColor.Text");
            this.labelPrintColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintColor.TextAlign")));
            this.labelPrintColor.Visible = ((bool)(resources.GetObject("labelPrintColor.Visible")));
            // 
            // buttonPrintColor
            // 
            this.buttonPrintColor.AccessibleDescription = resources.GetString("buttonPrintColor.AccessibleDescription");
            this.buttonPrintColor.AccessibleName = resources.GetString("buttonPrintColor.AccessibleName");
            this.buttonPrintColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonPrintColor.Anchor")));
            this.buttonPrintColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPrintColor.BackgroundImage")));
            this.buttonPrintColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonPrintColor.Dock")));
            this.buttonPrintColor.Enabled = ((bool)(resources.GetObject("buttonPrintColor.Enabled")));
            this.buttonPrintColor.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonPrintColor.FlatStyle")));
            this.buttonPrintColor.Font = ((System.Drawing.Font)(resources.GetObject("buttonPrintColor.Font")));
            this.buttonPrintColor.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrintColor.Image")));
            this.buttonPrintColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPrintColor.ImageAlign")));
            this.buttonPrintColor.ImageIndex = ((int)(resources.GetObject("buttonPrintColor.ImageIndex")));
            this.buttonPrintColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonPrintColor.ImeMode")));
            this.buttonPrintColor.Location = ((System.Drawing.Point)(resources.GetObject("buttonPrintColor.Location")));
            this.buttonPrintColor.Name = "buttonPrintColor";
            this.buttonPrintColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonPrintColor.RightToLeft")));
            this.buttonPrintColor.Size = ((System.Drawing.Size)(resources.GetObject("buttonPrintColor.Size")));
            this.buttonPrintColor.TabIndex = ((int)(resources.GetObject("buttonPrintColor.TabIndex")));
            this.buttonPrintColor.Text = resources.GetString("buttonPrintColor.Text");
            this.buttonPrintColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonPrintColor.TextAlign")));
            this.buttonPrintColor.Visible = ((bool)(resources.GetObject("buttonPrintColor.Visible")));
            this.buttonPrintColor.Click += new System.EventHandler(this.buttonPrintColor_Click);
            // 
            // checkBoxPrintGrayscale
            // 
            this.checkBoxPrintGrayscale.AccessibleDescription = resources.GetString("checkBoxPrintGrayscale.AccessibleDescription");
            this.checkBoxPrintGrayscale.AccessibleName = resources.GetString("checkBoxPrintGrayscale.AccessibleName");
            this.checkBoxPrintGrayscale.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxPrintGrayscale.Anchor")));
            this.checkBoxPrintGrayscale.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxPrintGrayscale.Appearance")));
            this.checkBoxPrintGrayscale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxPrintGrayscale.BackgroundImage")));
            this.checkBoxPrintGrayscale.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPrintGrayscale.CheckAlign")));
            this.checkBoxPrintGrayscale.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxPrintGrayscale.Dock")));
            this.checkBoxPrintGrayscale.Enabled = ((bool)(resources.GetObject("checkBoxPrintGrayscale.Enabled")));
            this.checkBoxPrintGrayscale.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxPrintGrayscale.FlatStyle")));
            this.checkBoxPrintGrayscale.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxPrintGrayscale.Font")));
            this.checkBoxPrintGrayscale.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxPrintGrayscale.Image")));
            this.checkBoxPrintGrayscale.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPrintGrayscale.ImageAlign")));
            this.checkBoxPrintGrayscale.ImageIndex = ((int)(resources.GetObject("checkBoxPrintGrayscale.ImageIndex")));
            this.checkBoxPrintGrayscale.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxPrintGrayscale.ImeMode")));
            this.checkBoxPrintGrayscale.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxPrintGrayscale.Location")));
            this.checkBoxPrintGrayscale.Name = "checkBoxPrintGrayscale";
            this.checkBoxPrintGrayscale.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxPrintGrayscale.RightToLeft")));
            this.checkBoxPrintGrayscale.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxPrintGrayscale.Size")));
            this.checkBoxPrintGrayscale.TabIndex = ((int)(resources.GetObject("checkBoxPrintGrayscale.TabIndex")));
            this.checkBoxPrintGrayscale.Text = resources.GetString("checkBoxPrintGrayscale.Text");
            this.checkBoxPrintGrayscale.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPrintGrayscale.TextAlign")));
            this.checkBoxPrintGrayscale.ThreeState = true;
            this.checkBoxPrintGrayscale.Visible = ((bool)(resources.GetObject("checkBoxPrintGrayscale.Visible")));
            this.checkBoxPrintGrayscale.CheckStateChanged += new System.EventHandler(this.checkBoxPrintGrayscale_CheckStateChanged);
            // 
            // checkBoxDefinePrintScreening
            // 
            this.checkBoxDefinePrintScreening.AccessibleDescription = resources.GetString("checkBoxDefinePrintScreening.AccessibleDescription");
            this.checkBoxDefinePrintScreening.AccessibleName = resources.GetString("checkBoxDefinePrintScreening.AccessibleName");
            this.checkBoxDefinePrintScreening.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDefinePrintScreening.Anchor")));
            this.checkBoxDefinePrintScreening.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDefinePrintScreening.Appearance")));
            this.checkBoxDefinePrintScreening.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintScreening.BackgroundImage")));
            this.checkBoxDefinePrintScreening.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintScreening.CheckAlign")));
            this.checkBoxDefinePrintScreening.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDefinePrintScreening.Dock")));
            this.checkBoxDefinePrintScreening.Enabled = ((bool)(resources.GetObject("checkBoxDefinePrintScreening.Enabled")));
            this.checkBoxDefinePrintScreening.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefinePrintScreening.FlatStyle")));
            this.checkBoxDefinePrintScreening.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefinePrintScreening.Font")));
            this.checkBoxDefinePrintScreening.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintScreening.Image")));
            this.checkBoxDefinePrintScreening.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintScreening.ImageAlign")));
            this.checkBoxDefinePrintScreening.ImageIndex = ((int)(resources.GetObject("checkBoxDefinePrintScreening.ImageIndex")));
            this.checkBoxDefinePrintScreening.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDefinePrintScreening.ImeMode")));
            this.checkBoxDefinePrintScreening.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefinePrintScreening.Location")));
            this.checkBoxDefinePrintScreening.Name = "checkBoxDefinePrintScreening";
            this.checkBoxDefinePrintScreening.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDefinePrintScreening.RightToLeft")));
            this.checkBoxDefinePrintScreening.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefinePrintScreening.Size")));
            this.checkBoxDefinePrintScreening.TabIndex = ((int)(resources.GetObject("checkBoxDefinePrintScreening.TabIndex")));
            this.checkBoxDefinePrintScreening.Text = resources.GetString("checkBoxDefinePrintScreening.Text");
            this.checkBoxDefinePrintScreening.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintScreening.TextAlign")));
            this.checkBoxDefinePrintScreening.ThreeState = true;
            this.checkBoxDefinePrintScreening.Visible = ((bool)(resources.GetObject("checkBoxDefinePrintScreening.Visible")));
            this.checkBoxDefinePrintScreening.CheckStateChanged += new System.EventHandler(this.checkBoxDefinePrintScreening_CheckStateChanged);
            // 
            // labelPrintScreening
            // 
            this.labelPrintScreening.AccessibleDescription = resources.GetString("labelPrintScreening.AccessibleDescription");
            this.labelPrintScreening.AccessibleName = resources.GetString("labelPrintScreening.AccessibleName");
            this.labelPrintScreening.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintScreening.Anchor")));
            this.labelPrintScreening.AutoSize = ((bool)(resources.GetObject("labelPrintScreening.AutoSize")));
            this.labelPrintScreening.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintScreening.Dock")));
            this.labelPrintScreening.Enabled = ((bool)(resources.GetObject("labelPrintScreening.Enabled")));
            this.labelPrintScreening.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintScreening.Font")));
            this.labelPrintScreening.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintScreening.Image")));
            this.labelPrintScreening.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintScreening.ImageAlign")));
            this.labelPrintScreening.ImageIndex = ((int)(resources.GetObject("labelPrintScreening.ImageIndex")));
            this.labelPrintScreening.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintScreening.ImeMode")));
            this.labelPrintScreening.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintScreening.Location")));
            this.labelPrintScreening.Name = "labelPrintScreening";
            this.labelPrintScreening.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintScreening.RightToLeft")));
            this.labelPrintScreening.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintScreening.Size")));
            this.labelPrintScreening.TabIndex = ((int)(resources.GetObject("labelPrintScreening.TabIndex")));
            this.labelPrintScreening.Text = resources.GetString("labelPrintScreening.Text");
            this.labelPrintScreening.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintScreening.TextAlign")));
            this.labelPrintScreening.Visible = ((bool)(resources.GetObject("labelPrintScreening.Visible")));
            // 
            // textBoxPrintScreening
            // 
            this.textBoxPrintScreening.AccessibleDescription = resources.GetString("textBoxPrintScreening.AccessibleDescription");
            this.textBoxPrintScreening.AccessibleName = resources.GetString("textBoxPrintScreening.AccessibleName");
            this.textBoxPrintScreening.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxPrintScreening.Anchor")));
            this.textBoxPrintScreening.AutoSize = ((bool)(resources.GetObject("textBoxPrintScreening.AutoSize")));
            this.textBoxPrintScreening.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxPrintScreening.BackgroundImage")));
            this.textBoxPrintScreening.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxPrintScreening.Dock")));
            this.textBoxPrintScreening.Enabled = ((bool)(resources.GetObject("textBoxPrintScreening.Enabled")));
            this.textBoxPrintScreening.Font = ((System.Drawing.Font)(resources.GetObject("textBoxPrintScreening.Font")));
            this.textBoxPrintScreening.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxPrintScreening.ImeMode")));
            this.textBoxPrintScreening.Location = ((System.Drawing.Point)(resources.GetObject("textBoxPrintScreening.Location")));
            this.textBoxPrintScreening.MaxLength = ((int)(resources.GetObject("textBoxPrintScreening.MaxLength")));
            this.textBoxPrintScreening.Multiline = ((bool)(resources.GetObject("textBoxPrintScreening.Multiline")));
            this.textBoxPrintScreening.Name = "textBoxPrintScreening";
            this.textBoxPrintScreening.PasswordChar = ((char)(resources.GetObject("textBoxPrintScreening.PasswordChar")));
            this.textBoxPrintScreening.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxPrintScreening.RightToLeft")));
            this.textBoxPrintScreening.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxPrintScreening.ScrollBars")));
            this.textBoxPrintScreening.Size = ((System.Drawing.Size)(resources.GetObject("textBoxPrintScreening.Size")));
            this.textBoxPrintScreening.TabIndex = ((int)(resources.GetObject("textBoxPrintScreening.TabIndex")));
            this.textBoxPrintScreening.Text = resources.GetString("textBoxPrintScreening.Text");
            this.textBoxPrintScreening.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxPrintScreening.TextAlign")));
            this.textBoxPrintScreening.Visible = ((bool)(resources.GetObject("textBoxPrintScreening.Visible")));
            this.textBoxPrintScreening.WordWrap = ((bool)(resources.GetObject("textBoxPrintScreening.WordWrap")));
            this.textBoxPrintScreening.Leave += new System.EventHandler(this.textBoxPrintScreening_Leave);
            // 
            // checkBoxDefinePrintWidth
            // 
            this.checkBoxDefinePrintWidth.AccessibleDescription = resources.GetString("checkBoxDefinePrintWidth.AccessibleDescription");
            this.checkBoxDefinePrintWidth.AccessibleName = resources.GetString("checkBoxDefinePrintWidth.AccessibleName");
            this.checkBoxDefinePrintWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDefinePrintWidth.Anchor")));
            this.checkBoxDefinePrintWidth.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDefinePrintWidth.Appearance")));
            this.checkBoxDefinePrintWidth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintWidth.BackgroundImage")));
            this.checkBoxDefinePrintWidth.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintWidth.CheckAlign")));
            this.checkBoxDefinePrintWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDefinePrintWidth.Dock")));
            this.checkBoxDefinePrintWidth.Enabled = ((bool)(resources.GetObject("checkBoxDefinePrintWidth.Enabled")));
            this.checkBoxDefinePrintWidth.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefinePrintWidth.FlatStyle")));
            this.checkBoxDefinePrintWidth.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefinePrintWidth.Font")));
            this.checkBoxDefinePrintWidth.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintWidth.Image")));
            this.checkBoxDefinePrintWidth.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintWidth.ImageAlign")));
            this.checkBoxDefinePrintWidth.ImageIndex = ((int)(resources.GetObject("checkBoxDefinePrintWidth.ImageIndex")));
            this.checkBoxDefinePrintWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDefinePrintWidth.ImeMode")));
            this.checkBoxDefinePrintWidth.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefinePrintWidth.Location")));
            this.checkBoxDefinePrintWidth.Name = "checkBoxDefinePrintWidth";
            this.checkBoxDefinePrintWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDefinePrintWidth.RightToLeft")));
            this.checkBoxDefinePrintWidth.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefinePrintWidth.Size")));
            this.checkBoxDefinePrintWidth.TabIndex = ((int)(resources.GetObject("checkBoxDefinePrintWidth.TabIndex")));
            this.checkBoxDefinePrintWidth.Text = resources.GetString("checkBoxDefinePrintWidth.Text");
            this.checkBoxDefinePrintWidth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintWidth.TextAlign")));
            this.checkBoxDefinePrintWidth.ThreeState = true;
            this.checkBoxDefinePrintWidth.Visible = ((bool)(resources.GetObject("checkBoxDefinePrintWidth.Visible")));
            this.checkBoxDefinePrintWidth.CheckStateChanged += new System.EventHandler(this.checkBoxDefinePrintWidth_CheckStateChanged);
            // 
            // comboBoxPrintWidthUnits
            // 
            this.comboBoxPrintWidthUnits.AccessibleDescription = resources.GetString("comboBoxPrintWidthUnits.AccessibleDescription");
            this.comboBoxPrintWidthUnits.AccessibleName = resources.GetString("comboBoxPrintWidthUnits.AccessibleName");
            this.comboBoxPrintWidthUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxPrintWidthUnits.Anchor")));
            this.comboBoxPrintWidthUnits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxPrintWidthUnits.BackgroundImage")));
            this.comboBoxPrintWidthUnits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxPrintWidthUnits.Dock")));
            this.comboBoxPrintWidthUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrintWidthUnits.Enabled = ((bool)(resources.GetObject("comboBoxPrintWidthUnits.Enabled")));
            this.comboBoxPrintWidthUnits.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxPrintWidthUnits.Font")));
            this.comboBoxPrintWidthUnits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxPrintWidthUnits.ImeMode")));
            this.comboBoxPrintWidthUnits.IntegralHeight = ((bool)(resources.GetObject("comboBoxPrintWidthUnits.IntegralHeight")));
            this.comboBoxPrintWidthUnits.ItemHeight = ((int)(resources.GetObject("comboBoxPrintWidthUnits.ItemHeight")));
            this.comboBoxPrintWidthUnits.Items.AddRange(new object[] {
                resources.GetString("comboBoxPrintWidthUnits.Items"),
                resources.GetString("comboBoxPrintWidthUnits.Items1"),
                resources.GetString("comboBoxPrintWidthUnits.Items2")});
            this.comboBoxPrintWidthUnits.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxPrintWidthUnits.Location")));
            this.comboBoxPrintWidthUnits.MaxDropDownItems = ((int)(resources.GetObject("comboBoxPrintWidthUnits.MaxDropDownItems")));
            this.comboBoxPrintWidthUnits.MaxLength = ((int)(resources.GetObject("comboBoxPrintWidthUnits.MaxLength")));
            this.comboBoxPrintWidthUnits.Name = "comboBoxPrintWidthUnits";
            this.comboBoxPrintWidthUnits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxPrintWidthUnits.RightToLeft")));
            this.comboBoxPrintWidthUnits.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxPrintWidthUnits.Size")));
            this.comboBoxPrintWidthUnits.TabIndex = ((int)(resources.GetObject("comboBoxPrintWidthUnits.TabIndex")));
            this.comboBoxPrintWidthUnits.Text = resources.GetString("comboBoxPrintWidthUnits.Text");
            this.comboBoxPrintWidthUnits.Visible = ((bool)(resources.GetObject("comboBoxPrintWidthUnits.Visible")));
            this.comboBoxPrintWidthUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxPrintWidthUnits_SelectedIndexChanged);
            // 
            // textBoxPrintWidth
            // 
            this.textBoxPrintWidth.AccessibleDescription = resources.GetString("textBoxPrintWidth.AccessibleDescription");
            this.textBoxPrintWidth.AccessibleName = resources.GetString("textBoxPrintWidth.AccessibleName");
            this.textBoxPrintWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxPrintWidth.Anchor")));
            this.textBoxPrintWidth.AutoSize = ((bool)(resources.GetObject("textBoxPrintWidth.AutoSize")));
            this.textBoxPrintWidth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxPrintWidth.BackgroundImage")));
            this.textBoxPrintWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxPrintWidth.Dock")));
            this.textBoxPrintWidth.Enabled = ((bool)(resources.GetObject("textBoxPrintWidth.Enabled")));
            this.textBoxPrintWidth.Font = ((System.Drawing.Font)(resources.GetObject("textBoxPrintWidth.Font")));
            this.textBoxPrintWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxPrintWidth.ImeMode")));
            this.textBoxPrintWidth.Location = ((System.Drawing.Point)(resources.GetObject("textBoxPrintWidth.Location")));
            this.textBoxPrintWidth.MaxLength = ((int)(resources.GetObject("textBoxPrintWidth.MaxLength")));
            this.textBoxPrintWidth.Multiline = ((bool)(resources.GetObject("textBoxPrintWidth.Multiline")));
            this.textBoxPrintWidth.Name = "textBoxPrintWidth";
            this.textBoxPrintWidth.PasswordChar = ((char)(resources.GetObject("textBoxPrintWidth.PasswordChar")));
            this.textBoxPrintWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxPrintWidth.RightToLeft")));
            this.textBoxPrintWidth.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxPrintWidth.ScrollBars")));
            this.textBoxPrintWidth.Size = ((System.Drawing.Size)(resources.GetObject("textBoxPrintWidth.Size")));
            this.textBoxPrintWidth.TabIndex = ((int)(resources.GetObject("textBoxPrintWidth.TabIndex")));
            this.textBoxPrintWidth.Text = resources.GetString("textBoxPrintWidth.Text");
            this.textBoxPrintWidth.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxPrintWidth.TextAlign")));
            this.textBoxPrintWidth.Visible = ((bool)(resources.GetObject("textBoxPrintWidth.Visible")));
            this.textBoxPrintWidth.WordWrap = ((bool)(resources.GetObject("textBoxPrintWidth.WordWrap")));
            this.textBoxPrintWidth.Leave += new System.EventHandler(this.textBoxPrintWidth_Leave);
            // 
            // labelPrintWidthUnits
            // 
            this.labelPrintWidthUnits.AccessibleDescription = resources.GetString("labelPrintWidthUnits.AccessibleDescription");
            this.labelPrintWidthUnits.AccessibleName = resources.GetString("labelPrintWidthUnits.AccessibleName");
            this.labelPrintWidthUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintWidthUnits.Anchor")));
            this.labelPrintWidthUnits.AutoSize = ((bool)(resources.GetObject("labelPrintWidthUnits.AutoSize")));
            this.labelPrintWidthUnits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintWidthUnits.Dock")));
            this.labelPrintWidthUnits.Enabled = ((bool)(resources.GetObject("labelPrintWidthUnits.Enabled")));
            this.labelPrintWidthUnits.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintWidthUnits.Font")));
            this.labelPrintWidthUnits.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintWidthUnits.Image")));
            this.labelPrintWidthUnits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidthUnits.ImageAlign")));
            this.labelPrintWidthUnits.ImageIndex = ((int)(resources.GetObject("labelPrintWidthUnits.ImageIndex")));
            this.labelPrintWidthUnits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintWidthUnits.ImeMode")));
            this.labelPrintWidthUnits.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintWidthUnits.Location")));
            this.labelPrintWidthUnits.Name = "labelPrintWidthUnits";
            this.labelPrintWidthUnits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintWidthUnits.RightToLeft")));
            this.labelPrintWidthUnits.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintWidthUnits.Size")));
            this.labelPrintWidthUnits.TabIndex = ((int)(resources.GetObject("labelPrintWidthUnits.TabIndex")));
            this.labelPrintWidthUnits.Text = resources.GetString("labelPrintWidthUnits.Text");
            this.labelPrintWidthUnits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidthUnits.TextAlign")));
            this.labelPrintWidthUnits.Visible = ((bool)(resources.GetObject("labelPrintWidthUnits.Visible")));
            // 
            // labelPrintWidth
            // 
            this.labelPrintWidth.AccessibleDescription = resources.GetString("labelPrintWidth.AccessibleDescription");
            this.labelPrintWidth.AccessibleName = resources.GetString("labelPrintWidth.AccessibleName");
            this.labelPrintWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintWidth.Anchor")));
            this.labelPrintWidth.AutoSize = ((bool)(resources.GetObject("labelPrintWidth.AutoSize")));
            this.labelPrintWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintWidth.Dock")));
            this.labelPrintWidth.Enabled = ((bool)(resources.GetObject("labelPrintWidth.Enabled")));
            this.labelPrintWidth.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintWidth.Font")));
            this.labelPrintWidth.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintWidth.Image")));
            this.labelPrintWidth.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidth.ImageAlign")));
            this.labelPrintWidth.ImageIndex = ((int)(resources.GetObject("labelPrintWidth.ImageIndex")));
            this.labelPrintWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintWidth.ImeMode")));
            this.labelPrintWidth.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintWidth.Location")));
            this.labelPrintWidth.Name = "labelPrintWidth";
            this.labelPrintWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintWidth.RightToLeft")));
            this.labelPrintWidth.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintWidth.Size")));
            this.labelPrintWidth.TabIndex = ((int)(resources.GetObject("labelPrintWidth.TabIndex")));
            this.labelPrintWidth.Text = resources.GetString("labelPrintWidth.Text");
            this.labelPrintWidth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintWidth.TextAlign")));
            this.labelPrintWidth.Visible = ((bool)(resources.GetObject("labelPrintWidth.Visible")));
            // 
            // textBoxPrintTransparency
            // 
            this.textBoxPrintTransparency.AccessibleDescription = resources.GetString("textBoxPrintTransparency.AccessibleDescription");
            this.textBoxPrintTransparency.AccessibleName = resources.GetString("textBoxPrintTransparency.AccessibleName");
            this.textBoxPrintTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxPrintTransparency.Anchor")));
            this.textBoxPrintTransparency.AutoSize = ((bool)(resources.GetObject("textBoxPrintTransparency.AutoSize")));
            this.textBoxPrintTransparency.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxPrintTransparency.BackgroundImage")));
            this.textBoxPrintTransparency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxPrintTransparency.Dock")));
            this.textBoxPrintTransparency.Enabled = ((bool)(resources.GetObject("textBoxPrintTransparency.Enabled")));
            this.textBoxPrintTransparency.Font = ((System.Drawing.Font)(resources.GetObject("textBoxPrintTransparency.Font")));
            this.textBoxPrintTransparency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxPrintTransparency.ImeMode")));
            this.textBoxPrintTransparency.Location = ((System.Drawing.Point)(resources.GetObject("textBoxPrintTransparency.Location")));
            this.textBoxPrintTransparency.MaxLength = ((int)(resources.GetObject("textBoxPrintTransparency.MaxLength")));
            this.textBoxPrintTransparency.Multiline = ((bool)(resources.GetObject("textBoxPrintTransparency.Multiline")));
            this.textBoxPrintTransparency.Name = "textBoxPrintTransparency";
            this.textBoxPrintTransparency.PasswordChar = ((char)(resources.GetObject("textBoxPrintTransparency.PasswordChar")));
            this.textBoxPrintTransparency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxPrintTransparency.RightToLeft")));
            this.textBoxPrintTransparency.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxPrintTransparency.ScrollBars")));
            this.textBoxPrintTransparency.Size = ((System.Drawing.Size)(resources.GetObject("textBoxPrintTransparency.Size")));
            this.textBoxPrintTransparency.TabIndex = ((int)(resources.GetObject("textBoxPrintTransparency.TabIndex")));
            this.textBoxPrintTransparency.Text = resources.GetString("textBoxPrintTransparency.Text");
            this.textBoxPrintTransparency.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxPrintTransparency.TextAlign")));
            this.textBoxPrintTransparency.Visible = ((bool)(resources.GetObject("textBoxPrintTransparency.Visible")));
            this.textBoxPrintTransparency.WordWrap = ((bool)(resources.GetObject("textBoxPrintTransparency.WordWrap")));
            this.textBoxPrintTransparency.Leave += new System.EventHandler(this.textBoxPrintTransparency_Leave);
            // 
            // labelPrintTransparency
            // 
            this.labelPrintTransparency.AccessibleDescription = resources.GetString("labelPrintTransparency.AccessibleDescription");
            this.labelPrintTransparency.AccessibleName = resources.GetString("labelPrintTransparency.AccessibleName");
            this.labelPrintTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrintTransparency.Anchor")));
            this.labelPrintTransparency.AutoSize = ((bool)(resources.GetObject("labelPrintTransparency.AutoSize")));
            this.labelPrintTransparency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrintTransparency.Dock")));
            this.labelPrintTransparency.Enabled = ((bool)(resources.GetObject("labelPrintTransparency.Enabled")));
            this.labelPrintTransparency.Font = ((System.Drawing.Font)(resources.GetObject("labelPrintTransparency.Font")));
            this.labelPrintTransparency.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintTransparency.Image")));
            this.labelPrintTransparency.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintTransparency.ImageAlign")));
            this.labelPrintTransparency.ImageIndex = ((int)(resources.GetObject("labelPrintTransparency.ImageIndex")));
            this.labelPrintTransparency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrintTransparency.ImeMode")));
            this.labelPrintTransparency.Location = ((System.Drawing.Point)(resources.GetObject("labelPrintTransparency.Location")));
            this.labelPrintTransparency.Name = "labelPrintTransparency";
            this.labelPrintTransparency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrintTransparency.RightToLeft")));
            this.labelPrintTransparency.Size = ((System.Drawing.Size)(resources.GetObject("labelPrintTransparency.Size")));
            this.labelPrintTransparency.TabIndex = ((int)(resources.GetObject("labelPrintTransparency.TabIndex")));
            this.labelPrintTransparency.Text = resources.GetString("labelPrintTransparency.Text");
            this.labelPrintTransparency.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrintTransparency.TextAlign")));
            this.labelPrintTransparency.Visible = ((bool)(resources.GetObject("labelPrintTransparency.Visible")));
            // 
            // checkBoxDefinePrintTransparency
            // 
            this.checkBoxDefinePrintTransparency.AccessibleDescription = resources.GetString("checkBoxDefinePrintTransparency.AccessibleDescription");
            this.checkBoxDefinePrintTransparency.AccessibleName = resources.GetString("checkBoxDefinePrintTransparency.AccessibleName");
            this.checkBoxDefinePrintTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDefinePrintTransparency.Anchor")));
            this.checkBoxDefinePrintTransparency.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDefinePrintTransparency.Appearance")));
            this.checkBoxDefinePrintTransparency.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintTransparency.BackgroundImage")));
            this.checkBoxDefinePrintTransparency.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintTransparency.CheckAlign")));
            this.checkBoxDefinePrintTransparency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDefinePrintTransparency.Dock")));
            this.checkBoxDefinePrintTransparency.Enabled = ((bool)(resources.GetObject("checkBoxDefinePrintTransparency.Enabled")));
            this.checkBoxDefinePrintTransparency.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefinePrintTransparency.FlatStyle")));
            this.checkBoxDefinePrintTransparency.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefinePrintTransparency.Font")));
            this.checkBoxDefinePrintTransparency.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefinePrintTransparency.Image")));
            this.checkBoxDefinePrintTransparency.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintTransparency.ImageAlign")));
            this.checkBoxDefinePrintTransparency.ImageIndex = ((int)(resources.GetObject("checkBoxDefinePrintTransparency.ImageIndex")));
            this.checkBoxDefinePrintTransparency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDefinePrintTransparency.ImeMode")));
            this.checkBoxDefinePrintTransparency.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefinePrintTransparency.Location")));
            this.checkBoxDefinePrintTransparency.Name = "checkBoxDefinePrintTransparency";
            this.checkBoxDefinePrintTransparency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDefinePrintTransparency.RightToLeft")));
            this.checkBoxDefinePrintTransparency.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefinePrintTransparency.Size")));
            this.checkBoxDefinePrintTransparency.TabIndex = ((int)(resources.GetObject("checkBoxDefinePrintTransparency.TabIndex")));
            this.checkBoxDefinePrintTransparency.Text = resources.GetString("checkBoxDefinePrintTransparency.Text");
            this.checkBoxDefinePrintTransparency.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefinePrintTransparency.TextAlign")));
            this.checkBoxDefinePrintTransparency.Visible = ((bool)(resources.GetObject("checkBoxDefinePrintTransparency.Visible")));
            this.checkBoxDefinePrintTransparency.CheckStateChanged += new System.EventHandler(this.checkBoxDefinePrintTransparency_CheckStateChanged);
            // 
            // ColorMapEditForm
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
            this.Controls.Add(this.checkBoxDefinePrintTransparency);
            this.Controls.Add(this.textBoxPrintTransparency);
            this.Controls.Add(this.labelPrintTransparency);
            this.Controls.Add(this.comboBoxPrintWidthUnits);
            this.Controls.Add(this.textBoxPrintWidth);
            this.Controls.Add(this.textBoxPrintScreening);
            this.Controls.Add(this.labelPrintWidthUnits);
            this.Controls.Add(this.labelPrintWidth);
            this.Controls.Add(this.checkBoxDefinePrintWidth);
            this.Controls.Add(this.labelPrintScreening);
            this.Controls.Add(this.checkBoxDefinePrintScreening);
            this.Controls.Add(this.checkBoxPrintGrayscale);
            this.Controls.Add(this.buttonPrintColor);
            this.Controls.Add(this.labelPrintColor);
            this.Controls.Add(this.checkBoxDefinePrintColor);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ColorMapEditForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
