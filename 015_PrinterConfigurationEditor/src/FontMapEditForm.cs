/*
 * Edits one element of the document's "FontMaps" array. The constructor either sets defaults for a
 * new element or loads the element linked to the selected row of the main form's font map list.
 * Every checkbox, radio button and HW font name change calls SetEnabledStates to recompute which
 * controls are enabled and whether OK is allowed. On OK, UpdateDocumentFontMap writes the controls
 * back to the FontMaps[n] properties, setting unused ones to null. buttonOK_Click then adds a new
 * list row or refreshes the existing one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation.Interop;

namespace PrinterConfigurationEditor
    {
    /// <summary>
    /// OK and Cancel carry DialogResult values, so the caller can tell which one closed the form.
    /// </summary>
    internal class FontMapEditForm : Bentley.MicroStation.WinForms.Adapter
        {
        /// <summary>
        /// Stays false until the constructor has loaded every control; the change handlers return
        /// early while it is false, so setting Checked or Text during loading does not run
        /// SetEnabledStates on half-loaded controls.
        /// </summary>
        private bool  m_isFormInitialized;
        /// <summary>
        /// Fixed at construction; it decides whether OK appends a new FontMaps element and list row
        /// or overwrites the element linked to the selected row.
        /// </summary>
        private bool  m_isAddMode;
        private System.Windows.Forms.GroupBox groupBoxMsFont;
        private System.Windows.Forms.RadioButton radioButtonMsFontName;
        private System.Windows.Forms.RadioButton radioButtonMsFontNumber;
        private System.Windows.Forms.RadioButton radioButtonAllRsc;
        private System.Windows.Forms.RadioButton radioButtonAllShx;
        private System.Windows.Forms.RadioButton radioButtonAllTtf;
        private System.Windows.Forms.CheckBox checkBoxUseGDI;
        private System.Windows.Forms.TextBox textBoxMsFontName;
        private System.Windows.Forms.TextBox textBoxMsFontNumber;
        private System.Windows.Forms.Label labelHwFontName;
        private System.Windows.Forms.TextBox textBoxHwFontName;
        private System.Windows.Forms.CheckBox checkBoxHwKern;
        private System.Windows.Forms.TextBox textBoxHwKern;
        private System.Windows.Forms.CheckBox checkBoxHwSizeRatio;
        private System.Windows.Forms.TextBox textBoxHwSizeRatio;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Stays null unless something assigns it; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// In edit mode the main form's list view must have a selected row whose Tag is a boxed
        /// int, or the lookup below fails.
        /// </summary>
        internal FontMapEditForm (bool isAddMode)
            {
            InitializeComponent();

            SetHelpInfo 
                (
                MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"),
                MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_PRNCFGEDIT_FONTMAPEDIT")
                );

            m_isAddMode = isAddMode;
            // In add mode no document element is read, so only defaults are set: GDI for Windows
            // Plot, otherwise the All TTF radio button.
            if (m_isAddMode)
                {
                // Initialize the use GDI checkbox based on the printer driver.
                // The use GDI checkbox should be initially checked if the driver is Windows Plot.
                if (MyApp.Doc.PrinterDriver == Bentley.MicroStation.Print.PrinterDriver.WindowsPlot)
                    checkBoxUseGDI.Checked = true;
                else
                    radioButtonAllTtf.Checked = true;
                }
            else
                {
                // Get the selected font map in the document
                IECInstance docInstance = MyApp.Doc.Instance;
                IECPropertyValue propertyValue = null;
                int listIndex = MyApp.Form.listViewFontMaps.SelectedIndices[0];
                // The row's Tag, not its position in the list, gives the array index;
                // buttonOK_Click sets this Tag when it adds a row.
                int instanceArrayIndex = (int) MyApp.Form.listViewFontMaps.Items[listIndex].Tag;
                // For example, index 3 gives "FontMaps[3].", so the name lookup becomes
                // "FontMaps[3].HwFontName".
                string pathToProps = String.Format ("FontMaps[{0}].", instanceArrayIndex);

                // Initialize the HW font name textbox and Use GDI checkbox
                propertyValue = docInstance.GetPropertyValue (pathToProps + "HwFontName");
                // A missing or null value, or the literal "USE GDI" that UpdateDocumentFontMap
                // writes, all open the dialog with GDI checked.
                if ((propertyValue != null) && !propertyValue.IsNull && (propertyValue.StringValue != "USE GDI"))
                    textBoxHwFontName.Text = propertyValue.StringValue;
                else
                    checkBoxUseGDI.Checked = true;

                // Initialize the MS font radiobuttons and textboxes
                if (!checkBoxUseGDI.Checked)
                    {
                    propertyValue = docInstance.GetPropertyValue (pathToProps + "MsFontName");
                    // MsFontName is checked before MsFontNumbers. The three "ALL ..." strings must
                    // match exactly, with case, and any other non-empty value is taken as a
                    // literal font name.
                    if ((propertyValue != null) && !propertyValue.IsNull && (propertyValue.StringValue != String.Empty))
                        {
                        if (String.Compare (propertyValue.StringValue, "ALL RSC") == 0)
                            radioButtonAllRsc.Checked = true;
                        else if (String.Compare (propertyValue.StringValue, "ALL SHX") == 0)
                            radioButtonAllShx.Checked = true;
                        else if (String.Compare (propertyValue.StringValue, "ALL TTF") == 0)
                            radioButtonAllTtf.Checked = true;
                        else
                            {
                            radioButtonMsFontName.Checked = true;
                            textBoxMsFontName.Text = propertyValue.StringValue;
                            }
                        }
                    else
                        {
                        // Font numbers are read only when MsFontName is empty, and they stay a
                        // string. If both are empty, no radio button is checked.
                        propertyValue = docInstance.GetPropertyValue (pathToProps + "MsFontNumbers");
                        if ((propertyValue != null) && !propertyValue.IsNull && (propertyValue.StringValue != String.Empty))
                            {
                            radioButtonMsFontNumber.Checked = true;
                            textBoxMsFontNumber.Text = propertyValue.StringValue;
                            }
                        }
                    }

                // Initialize the HW Kern checkbox and textbox
                propertyValue = docInstance.GetPropertyValue (pathToProps + "HwKern");
                // A stored value checks the box; with no value the box is cleared and the text box
                // keeps its designer text.
                if ((propertyValue != null) && !propertyValue.IsNull)
                    {
                    checkBoxHwKern.Checked = true;
                    textBoxHwKern.Text = propertyValue.IntValue.ToString();
                    }
                else
                    checkBoxHwKern.Checked = false;

                // Initialize the HW Size Ratio checkbox and textbox
                propertyValue = docInstance.GetPropertyValue (pathToProps + "HwSizeRatio");
                if ((propertyValue != null) && !propertyValue.IsNull)
                    {
                    checkBoxHwSizeRatio.Checked = true;
                    // "G6" shows at most six significant digits. For example, 1.23456789 appears
                    // as "1.23457", and saving stores that rounded value.
                    textBoxHwSizeRatio.Text = propertyValue.DoubleValue.ToString("G6");
                    }
                else
                    checkBoxHwSizeRatio.Checked = false;
                }

            // Set only after every control is loaded so that later user events reach
            // SetEnabledStates; the call after it applies the enabled states once for the loaded
            // values.
            m_isFormInitialized = true;
            SetEnabledStates();
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing)
                {
                if (components != null)
                    {
                    components.Dispose();
                    }
                }
            base.Dispose (disposing);
            }

        /// <summary>
        /// Recomputes every control's enabled state from the current checks and text, so it can be
        /// called after any change in any order.
        /// </summary>
        private void SetEnabledStates()
            {
            // The check box to use GDI for fonts is enabled only for Windows Plot driver printers
            checkBoxUseGDI.Enabled = MyApp.Doc.PrinterDriver == Bentley.MicroStation.Print.PrinterDriver.WindowsPlot;

            if (checkBoxUseGDI.Checked)
                {
                groupBoxMsFont.Enabled = false;
                radioButtonMsFontName.Enabled = false;
                radioButtonMsFontNumber.Enabled = false;
                radioButtonAllTtf.Enabled = false;
                radioButtonAllRsc.Enabled = false;
                radioButtonAllShx.Enabled = false;
                textBoxMsFontName.Enabled = false;
                textBoxMsFontNumber.Enabled = false; 
                labelHwFontName.Enabled = false;
                textBoxHwFontName.Enabled = false; 
                }
            else
                {
                groupBoxMsFont.Enabled = true;
                radioButtonMsFontName.Enabled = true;
                radioButtonMsFontNumber.Enabled = true;
                radioButtonAllTtf.Enabled = true;
                radioButtonAllRsc.Enabled = true;
                radioButtonAllShx.Enabled = true;
                textBoxMsFontName.Enabled = true;
                textBoxMsFontNumber.Enabled = true; 
                labelHwFontName.Enabled = true;
                textBoxHwFontName.Enabled = true; 

                // These override the blanket enable just above: only the text box whose radio
                // button is checked stays editable.
                textBoxMsFontName.Enabled = radioButtonMsFontName.Checked;
                textBoxMsFontNumber.Enabled = radioButtonMsFontNumber.Checked;
                }

            textBoxHwKern.Enabled = checkBoxHwKern.Checked;
            textBoxHwSizeRatio.Enabled = checkBoxHwSizeRatio.Checked;

            // OK needs GDI mode or a non-empty HW font name, for example "Arial". The MS font
            // fields are not checked, and HW font text is ignored in GDI mode.
            buttonOK.Enabled = (
                               checkBoxUseGDI.Checked ||
                               (textBoxHwFontName.Text != String.Empty)
                               );
            }

        /// <summary>
        /// This handler and the four below differ only in which control raises them; each ignores
        /// events raised while the constructor loads values.
        /// </summary>
        private void checkBoxUseGDI_CheckedChanged (object sender, System.EventArgs e)
            {
            if (!m_isFormInitialized)
                return;

            SetEnabledStates();
            }

        /// <summary>
        /// Shared by all five MS font radio buttons; a switch raises it for both the button turned
        /// off and the one turned on.
        /// </summary>
        private void radioButtonMsFont_CheckedChanged (object sender, System.EventArgs e)
            {
            if (!m_isFormInitialized)
                return;

            SetEnabledStates();
            }

        private void checkBoxHwKern_CheckedChanged(object sender, System.EventArgs e)
            {
            if (!m_isFormInitialized)
                return;

            SetEnabledStates();
            }

        private void checkBoxHwSizeRatio_CheckedChanged(object sender, System.EventArgs e)
            {
            if (!m_isFormInitialized)
                return;

            SetEnabledStates();
            }

        /// <summary>
        /// Editing the HW font name re-evaluates the OK rule in SetEnabledStates.
        /// </summary>
        private void textBoxHwFontName_TextChanged(object sender, System.EventArgs e)
            {
            if (!m_isFormInitialized)
                return;

            SetEnabledStates();
            }

        // Update the in-memory document to reflect the current user settings in the dialog.
        // The items to be updated were initialized from MyApp.Doc when the dialog was opened.
        private void UpdateDocumentFontMap (int instanceArrayIndex)
            {
            // Get the properties to be updated in the document
            IECInstance docInstance = MyApp.Doc.Instance;
            IECPropertyValue propertyValue = null;
            string pathToProps = String.Format ("FontMaps[{0}].", instanceArrayIndex);
            string pathToProp;

            // GDI mode writes the "USE GDI" marker and nulls both MS font properties, which is the
            // state the constructor reads back as GDI.
            if (checkBoxUseGDI.Checked)
                {
                pathToProp = pathToProps + "HwFontName";
                docInstance[pathToProp].StringValue = "USE GDI";
                pathToProp = pathToProps + "MsFontName";
                propertyValue = docInstance.GetPropertyValue (pathToProp);
                if ((propertyValue != null) && !propertyValue.IsNull)
                    propertyValue.SetToNull();
                pathToProp = pathToProps + "MsFontNumbers";
                propertyValue = docInstance.GetPropertyValue (pathToProp);
                if ((propertyValue != null) && !propertyValue.IsNull)
                    propertyValue.SetToNull();
                }
            else
                {
                pathToProp = pathToProps + "HwFontName";
                propertyValue = docInstance.GetPropertyValue (pathToProp);
                docInstance[pathToProp].StringValue = textBoxHwFontName.Text;

                // Each branch writes one of MsFontName and MsFontNumbers and nulls the other, so
                // the constructor's name-first read finds the intended one. If no radio button is
                // checked, neither property changes.
                if (radioButtonMsFontName.Checked)
                    {
                    pathToProp = pathToProps + "MsFontName";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    docInstance[pathToProp].StringValue = textBoxMsFontName.Text;
                    pathToProp = pathToProps + "MsFontNumbers";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    if ((propertyValue != null) && !propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }
                else if (radioButtonMsFontNumber.Checked)
                    {
                    pathToProp = pathToProps + "MsFontName";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    if ((propertyValue != null) && !propertyValue.IsNull)
                        propertyValue.SetToNull();
                    pathToProp = pathToProps + "MsFontNumbers";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    docInstance[pathToProp].StringValue = textBoxMsFontNumber.Text;
                    }
                else if (radioButtonAllRsc.Checked)
                    {
                    pathToProp = pathToProps + "MsFontName";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    // "ALL RSC", "ALL SHX" and "ALL TTF" are the same strings the constructor
                    // compares against when it reloads.
                    docInstance[pathToProp].StringValue = "ALL RSC";
                    pathToProp = pathToProps + "MsFontNumbers";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    if ((propertyValue != null) && !propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }
                else if (radioButtonAllShx.Checked)
                    {
                    pathToProp = pathToProps + "MsFontName";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    docInstance[pathToProp].StringValue = "ALL SHX";
                    pathToProp = pathToProps + "MsFontNumbers";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    if ((propertyValue != null) && !propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }
                else if (radioButtonAllTtf.Checked)
                    {
                    pathToProp = pathToProps + "MsFontName";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    docInstance[pathToProp].StringValue = "ALL TTF";
                    pathToProp = pathToProps + "MsFontNumbers";
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    if ((propertyValue != null) && !propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }
                }

            // Update the HwKern property
            pathToProp = pathToProps + "HwKern";
            // Bad kern text does not block saving. Empty, non-numeric or out-of-range input is
            // caught, and the property is nulled as if the box were unchecked.
            if (checkBoxHwKern.Checked)
                {
                try
                    {
                    // Int32.Parse uses the current culture. For example, "12" stores 12, while
                    // "1.5" throws and the property is nulled.
                    int hwKern = Int32.Parse (textBoxHwKern.Text);
                    docInstance[pathToProp].IntValue = hwKern;
                    }
                catch
                    {
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    if ((propertyValue != null) && !propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }
                }
            else
                {
                propertyValue = docInstance.GetPropertyValue (pathToProp);
                if ((propertyValue != null) && !propertyValue.IsNull)
                    propertyValue.SetToNull();
                }

            // Update the HwSizeRatio property
            pathToProp = pathToProps + "HwSizeRatio";
            if (checkBoxHwSizeRatio.Checked)
                {
                try
                    {
                    double hwSizeRatio = Convert.ToDouble (textBoxHwSizeRatio.Text);
                    if (hwSizeRatio != 0.0)
                        docInstance[pathToProp].DoubleValue = hwSizeRatio;
                    else
                        {
                        propertyValue = docInstance.GetPropertyValue (pathToProp);
                        if ((propertyValue != null) && !propertyValue.IsNull)
                            propertyValue.SetToNull();
                        }
                    }
                catch
                    {
                    propertyValue = docInstance.GetPropertyValue (pathToProp);
                    if ((propertyValue != null) && !propertyValue.IsNull)
                        propertyValue.SetToNull();
                    }
                }
            else
                {
                propertyValue = docInstance.GetPropertyValue (pathToProp);
                if ((propertyValue != null) && !propertyValue.IsNull)
                    propertyValue.SetToNull();
                }
            }

        /// <summary>
        /// Runs on OK before the button's DialogResult closes a modally shown form; Cancel makes no
        /// document or list changes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
            {
            // This dialog edits the document copy of the font map data; the *selected*
            // listView row is updated to match the document copy.

            if (m_isAddMode)
                {
                // Deselect other listView rows
                foreach (int selectedIndex in MyApp.Form.listViewFontMaps.SelectedIndices)
                    MyApp.Form.listViewFontMaps.Items[selectedIndex].Selected = false;

                // Update the in-memory documement "FontMaps" ECArray, and then initialize and
                // insert a listview row that is linked (via the Tag) to the "FontMaps" array instance.
                int instanceArrayIndex = MyApp.Form.listViewFontMaps.Items.Count;
                // The document is updated first because the row strings are then read from it.
                UpdateDocumentFontMap (instanceArrayIndex);
                string[] rowStrings = MyApp.Form.GetFontMapRowStringsFromDocument (instanceArrayIndex);
                ListViewItem listViewItem = new ListViewItem (rowStrings);
                ListViewItem addedItem = MyApp.Form.listViewFontMaps.Items.Add (listViewItem);
                // The Tag links the row to its array element; the constructor and the edit branch
                // below read it back.
                addedItem.Tag = instanceArrayIndex;
                addedItem.Selected = true;
                }
            else
                {
                // Update the already linked in-memory document "FontMaps" ECArray, and then
                // copy the row strings to the already-existing row.
                int listViewIndex = MyApp.Form.listViewFontMaps.SelectedIndices[0];
                int instanceArrayIndex = (int) MyApp.Form.listViewFontMaps.Items[listViewIndex].Tag;
                UpdateDocumentFontMap (instanceArrayIndex);
                // Takes the list position rather than the array index, and refreshes that row from
                // the updated document.
                MyApp.Form.SetFontMapListIndexFromDocument (listViewIndex);
                }
           }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FontMapEditForm));
            this.groupBoxMsFont = new System.Windows.Forms.GroupBox();
            this.textBoxMsFontNumber = new System.Windows.Forms.TextBox();
            this.textBoxMsFontName = new System.Windows.Forms.TextBox();
            this.radioButtonAllTtf = new System.Windows.Forms.RadioButton();
            this.radioButtonMsFontNumber = new System.Windows.Forms.RadioButton();
            this.radioButtonMsFontName = new System.Windows.Forms.RadioButton();
            this.radioButtonAllRsc = new System.Windows.Forms.RadioButton();
            this.radioButtonAllShx = new System.Windows.Forms.RadioButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxUseGDI = new System.Windows.Forms.CheckBox();
            this.labelHwFontName = new System.Windows.Forms.Label();
            this.textBoxHwFontName = new System.Windows.Forms.TextBox();
            this.textBoxHwKern = new System.Windows.Forms.TextBox();
            this.textBoxHwSizeRatio = new System.Windows.Forms.TextBox();
            this.checkBoxHwKern = new System.Windows.Forms.CheckBox();
            this.checkBoxHwSizeRatio = new System.Windows.Forms.CheckBox();
            this.groupBoxMsFont.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMsFont
            // 
            this.groupBoxMsFont.AccessibleDescription = resources.GetString("groupBoxMsFont.AccessibleDescription");
            this.groupBoxMsFont.AccessibleName = resources.GetString("groupBoxMsFont.AccessibleName");
            this.groupBoxMsFont.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxMsFont.Anchor")));
            this.groupBoxMsFont.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxMsFont.BackgroundImage")));
            this.groupBoxMsFont.Controls.Add(this.textBoxMsFontNumber);
            this.groupBoxMsFont.Controls.Add(this.textBoxMsFontName);
            this.groupBoxMsFont.Controls.Add(this.radioButtonAllTtf);
            this.groupBoxMsFont.Controls.Add(this.radioButtonMsFontNumber);
            this.groupBoxMsFont.Controls.Add(this.radioButtonMsFontName);
            this.groupBoxMsFont.Controls.Add(this.radioButtonAllRsc);
            this.groupBoxMsFont.Controls.Add(this.radioButtonAllShx);
            this.groupBoxMsFont.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxMsFont.Dock")));
            this.groupBoxMsFont.Enabled = ((bool)(resources.GetObject("groupBoxMsFont.Enabled")));
            this.groupBoxMsFont.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxMsFont.Font")));
            this.groupBoxMsFont.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxMsFont.ImeMode")));
            this.groupBoxMsFont.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxMsFont.Location")));
            this.groupBoxMsFont.Name = "groupBoxMsFont";
            this.groupBoxMsFont.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxMsFont.RightToLeft")));
            this.groupBoxMsFont.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxMsFont.Size")));
            this.groupBoxMsFont.TabIndex = ((int)(resources.GetObject("groupBoxMsFont.TabIndex")));
            this.groupBoxMsFont.TabStop = false;
            this.groupBoxMsFont.Text = resources.GetString("groupBoxMsFont.Text");
            this.groupBoxMsFont.Visible = ((bool)(resources.GetObject("groupBoxMsFont.Visible")));
            // 
            // textBoxMsFontNumber
            // 
            this.textBoxMsFontNumber.AccessibleDescription = resources.GetString("textBoxMsFontNumber.AccessibleDescription");
            this.textBoxMsFontNumber.AccessibleName = resources.GetString("textBoxMsFontNumber.AccessibleName");
            this.textBoxMsFontNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMsFontNumber.Anchor")));
            this.textBoxMsFontNumber.AutoSize = ((bool)(resources.GetObject("textBoxMsFontNumber.AutoSize")));
            this.textBoxMsFontNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMsFontNumber.BackgroundImage")));
            this.textBoxMsFontNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMsFontNumber.Dock")));
            this.textBoxMsFontNumber.Enabled = ((bool)(resources.GetObject("textBoxMsFontNumber.Enabled")));
            this.textBoxMsFontNumber.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMsFontNumber.Font")));
            this.textBoxMsFontNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMsFontNumber.ImeMode")));
            this.textBoxMsFontNumber.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMsFontNumber.Location")));
            this.textBoxMsFontNumber.MaxLength = ((int)(resources.GetObject("textBoxMsFontNumber.MaxLength")));
            this.textBoxMsFontNumber.Multiline = ((bool)(resources.GetObject("textBoxMsFontNumber.Multiline")));
            this.textBoxMsFontNumber.Name = "textBoxMsFontNumber";
            this.textBoxMsFontNumber.PasswordChar = ((char)(resources.GetObject("textBoxMsFontNumber.PasswordChar")));
            this.textBoxMsFontNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMsFontNumber.RightToLeft")));
            this.textBoxMsFontNumber.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxMsFontNumber.ScrollBars")));
            this.textBoxMsFontNumber.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMsFontNumber.Size")));
            this.textBoxMsFontNumber.TabIndex = ((int)(resources.GetObject("textBoxMsFontNumber.TabIndex")));
            this.textBoxMsFontNumber.Text = resources.GetString("textBoxMsFontNumber.Text");
            this.textBoxMsFontNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxMsFontNumber.TextAlign")));
            this.textBoxMsFontNumber.Visible = ((bool)(resources.GetObject("textBoxMsFontNumber.Visible")));
            this.textBoxMsFontNumber.WordWrap = ((bool)(resources.GetObject("textBoxMsFontNumber.WordWrap")));
            // 
            // textBoxMsFontName
            // 
            this.textBoxMsFontName.AccessibleDescription = resources.GetString("textBoxMsFontName.AccessibleDescription");
            this.textBoxMsFontName.AccessibleName = resources.GetString("textBoxMsFontName.AccessibleName");
            this.textBoxMsFontName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMsFontName.Anchor")));
            this.textBoxMsFontName.AutoSize = ((bool)(resources.GetObject("textBoxMsFontName.AutoSize")));
            this.textBoxMsFontName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMsFontName.BackgroundImage")));
            this.textBoxMsFontName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMsFontName.Dock")));
            this.textBoxMsFontName.Enabled = ((bool)(resources.GetObject("textBoxMsFontName.Enabled")));
            this.textBoxMsFontName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMsFontName.Font")));
            this.textBoxMsFontName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMsFontName.ImeMode")));
            this.textBoxMsFontName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMsFontName.Location")));
            this.textBoxMsFontName.MaxLength = ((int)(resources.GetObject("textBoxMsFontName.MaxLength")));
            this.textBoxMsFontName.Multiline = ((bool)(resources.GetObject("textBoxMsFontName.Multiline")));
            this.textBoxMsFontName.Name = "textBoxMsFontName";
            this.textBoxMsFontName.PasswordChar = ((char)(resources.GetObject("textBoxMsFontName.PasswordChar")));
            this.textBoxMsFontName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMsFontName.RightToLeft")));
            this.textBoxMsFontName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxMsFontName.ScrollBars")));
            this.textBoxMsFontName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMsFontName.Size")));
            this.textBoxMsFontName.TabIndex = ((int)(resources.GetObject("textBoxMsFontName.TabIndex")));
            this.textBoxMsFontName.Text = resources.GetString("textBoxMsFontName.Text");
            this.textBoxMsFontName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxMsFontName.TextAlign")));
            this.textBoxMsFontName.Visible = ((bool)(resources.GetObject("textBoxMsFontName.Visible")));
            this.textBoxMsFontName.WordWrap = ((bool)(resources.GetObject("textBoxMsFontName.WordWrap")));
            // 
            // radioButtonAllTtf
            // 
            this.radioButtonAllTtf.AccessibleDescription = resources.GetString("radioButtonAllTtf.AccessibleDescription");
            this.radioButtonAllTtf.AccessibleName = resources.GetString("radioButtonAllTtf.AccessibleName");
            this.radioButtonAllTtf.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonAllTtf.Anchor")));
            this.radioButtonAllTtf.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonAllTtf.Appearance")));
            this.radioButtonAllTtf.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonAllTtf.BackgroundImage")));
            this.radioButtonAllTtf.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllTtf.CheckAlign")));
            this.radioButtonAllTtf.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonAllTtf.Dock")));
            this.radioButtonAllTtf.Enabled = ((bool)(resources.GetObject("radioButtonAllTtf.Enabled")));
            this.radioButtonAllTtf.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonAllTtf.FlatStyle")));
            this.radioButtonAllTtf.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonAllTtf.Font")));
            this.radioButtonAllTtf.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAllTtf.Image")));
            this.radioButtonAllTtf.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllTtf.ImageAlign")));
            this.radioButtonAllTtf.ImageIndex = ((int)(resources.GetObject("radioButtonAllTtf.ImageIndex")));
            this.radioButtonAllTtf.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonAllTtf.ImeMode")));
            this.radioButtonAllTtf.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonAllTtf.Location")));
            this.radioButtonAllTtf.Name = "radioButtonAllTtf";
            this.radioButtonAllTtf.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonAllTtf.RightToLeft")));
            this.radioButtonAllTtf.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonAllTtf.Size")));
            this.radioButtonAllTtf.TabIndex = ((int)(resources.GetObject("radioButtonAllTtf.TabIndex")));
            this.radioButtonAllTtf.Text = resources.GetString("radioButtonAllTtf.Text");
            this.radioButtonAllTtf.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllTtf.TextAlign")));
            this.radioButtonAllTtf.Visible = ((bool)(resources.GetObject("radioButtonAllTtf.Visible")));
            this.radioButtonAllTtf.CheckedChanged += new System.EventHandler(this.radioButtonMsFont_CheckedChanged);
            // 
            // radioButtonMsFontNumber
            // 
            this.radioButtonMsFontNumber.AccessibleDescription = resources.GetString("radioButtonMsFontNumber.AccessibleDescription");
            this.radioButtonMsFontNumber.AccessibleName = resources.GetString("radioButtonMsFontNumber.AccessibleName");
            this.radioButtonMsFontNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonMsFontNumber.Anchor")));
            this.radioButtonMsFontNumber.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonMsFontNumber.Appearance")));
            this.radioButtonMsFontNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonMsFontNumber.BackgroundImage")));
            this.radioButtonMsFontNumber.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonMsFontNumber.CheckAlign")));
            this.radioButtonMsFontNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonMsFontNumber.Dock")));
            this.radioButtonMsFontNumber.Enabled = ((bool)(resources.GetObject("radioButtonMsFontNumber.Enabled")));
            this.radioButtonMsFontNumber.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonMsFontNumber.FlatStyle")));
            this.radioButtonMsFontNumber.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonMsFontNumber.Font")));
            this.radioButtonMsFontNumber.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonMsFontNumber.Image")));
            this.radioButtonMsFontNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonMsFontNumber.ImageAlign")));
            this.radioButtonMsFontNumber.ImageIndex = ((int)(resources.GetObject("radioButtonMsFontNumber.ImageIndex")));
            this.radioButtonMsFontNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonMsFontNumber.ImeMode")));
            this.radioButtonMsFontNumber.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonMsFontNumber.Location")));
            this.radioButtonMsFontNumber.Name = "radioButtonMsFontNumber";
            this.radioButtonMsFontNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonMsFontNumber.RightToLeft")));
            this.radioButtonMsFontNumber.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonMsFontNumber.Size")));
            this.radioButtonMsFontNumber.TabIndex = ((int)(resources.GetObject("radioButtonMsFontNumber.TabIndex")));
            this.radioButtonMsFontNumber.Text = resources.GetString("radioButtonMsFontNumber.Text");
            this.radioButtonMsFontNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonMsFontNumber.TextAlign")));
            this.radioButtonMsFontNumber.Visible = ((bool)(resources.GetObject("radioButtonMsFontNumber.Visible")));
            this.radioButtonMsFontNumber.CheckedChanged += new System.EventHandler(this.radioButtonMsFont_CheckedChanged);
            // 
            // radioButtonMsFontName
            // 
            this.radioButtonMsFontName.AccessibleDescription = resources.GetString("radioButtonMsFontName.AccessibleDescription");
            this.radioButtonMsFontName.AccessibleName = resources.GetString("radioButtonMsFontName.AccessibleName");
            this.radioButtonMsFontName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonMsFontName.Anchor")));
            this.radioButtonMsFontName.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonMsFontName.Appearance")));
            this.radioButtonMsFontName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonMsFontName.BackgroundImage")));
            this.radioButtonMsFontName.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonMsFontName.CheckAlign")));
            this.radioButtonMsFontName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonMsFontName.Dock")));
            this.radioButtonMsFontName.Enabled = ((bool)(resources.GetObject("radioButtonMsFontName.Enabled")));
            this.radioButtonMsFontName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonMsFontName.FlatStyle")));
            this.radioButtonMsFontName.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonMsFontName.Font")));
            this.radioButtonMsFontName.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonMsFontName.Image")));
            this.radioButtonMsFontName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonMsFontName.ImageAlign")));
            this.radioButtonMsFontName.ImageIndex = ((int)(resources.GetObject("radioButtonMsFontName.ImageIndex")));
            this.radioButtonMsFontName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonMsFontName.ImeMode")));
            this.radioButtonMsFontName.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonMsFontName.Location")));
            this.radioButtonMsFontName.Name = "radioButtonMsFontName";
            this.radioButtonMsFontName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonMsFontName.RightToLeft")));
            this.radioButtonMsFontName.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonMsFontName.Size")));
            this.radioButtonMsFontName.TabIndex = ((int)(resources.GetObject("radioButtonMsFontName.TabIndex")));
            this.radioButtonMsFontName.Text = resources.GetString("radioButtonMsFontName.Text");
            this.radioButtonMsFontName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonMsFontName.TextAlign")));
            this.radioButtonMsFontName.Visible = ((bool)(resources.GetObject("radioButtonMsFontName.Visible")));
            this.radioButtonMsFontName.CheckedChanged += new System.EventHandler(this.radioButtonMsFont_CheckedChanged);
            // 
            // radioButtonAllRsc
            // 
            this.radioButtonAllRsc.AccessibleDescription = resources.GetString("radioButtonAllRsc.AccessibleDescription");
            this.radioButtonAllRsc.AccessibleName = resources.GetString("radioButtonAllRsc.AccessibleName");
            this.radioButtonAllRsc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonAllRsc.Anchor")));
            this.radioButtonAllRsc.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonAllRsc.Appearance")));
            this.radioButtonAllRsc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonAllRsc.BackgroundImage")));
            this.radioButtonAllRsc.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllRsc.CheckAlign")));
            this.radioButtonAllRsc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonAllRsc.Dock")));
            this.radioButtonAllRsc.Enabled = ((bool)(resources.GetObject("radioButtonAllRsc.Enabled")));
            this.radioButtonAllRsc.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonAllRsc.FlatStyle")));
            this.radioButtonAllRsc.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonAllRsc.Font")));
            this.radioButtonAllRsc.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAllRsc.Image")));
            this.radioButtonAllRsc.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllRsc.ImageAlign")));
            this.radioButtonAllRsc.ImageIndex = ((int)(resources.GetObject("radioButtonAllRsc.ImageIndex")));
            this.radioButtonAllRsc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonAllRsc.ImeMode")));
            this.radioButtonAllRsc.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonAllRsc.Location")));
            this.radioButtonAllRsc.Name = "radioButtonAllRsc";
            this.radioButtonAllRsc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonAllRsc.RightToLeft")));
            this.radioButtonAllRsc.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonAllRsc.Size")));
            this.radioButtonAllRsc.TabIndex = ((int)(resources.GetObject("radioButtonAllRsc.TabIndex")));
            this.radioButtonAllRsc.Text = resources.GetString("radioButtonAllRsc.Text");
            this.radioButtonAllRsc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllRsc.TextAlign")));
            this.radioButtonAllRsc.Visible = ((bool)(resources.GetObject("radioButtonAllRsc.Visible")));
            this.radioButtonAllRsc.CheckedChanged += new System.EventHandler(this.radioButtonMsFont_CheckedChanged);
            // 
            // radioButtonAllShx
            // 
            this.radioButtonAllShx.AccessibleDescription = resources.GetString("radioButtonAllShx.AccessibleDescription");
            this.radioButtonAllShx.AccessibleName = resources.GetString("radioButtonAllShx.AccessibleName");
            this.radioButtonAllShx.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonAllShx.Anchor")));
            this.radioButtonAllShx.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonAllShx.Appearance")));
            this.radioButtonAllShx.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonAllShx.BackgroundImage")));
            this.radioButtonAllShx.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllShx.CheckAlign")));
            this.radioButtonAllShx.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonAllShx.Dock")));
            this.radioButtonAllShx.Enabled = ((bool)(resources.GetObject("radioButtonAllShx.Enabled")));
            this.radioButtonAllShx.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonAllShx.FlatStyle")));
            this.radioButtonAllShx.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonAllShx.Font")));
            this.radioButtonAllShx.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAllShx.Image")));
            this.radioButtonAllShx.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllShx.ImageAlign")));
            this.radioButtonAllShx.ImageIndex = ((int)(resources.GetObject("radioButtonAllShx.ImageIndex")));
            this.radioButtonAllShx.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonAllShx.ImeMode")));
            this.radioButtonAllShx.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonAllShx.Location")));
            this.radioButtonAllShx.Name = "radioButtonAllShx";
            this.radioButtonAllShx.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonAllShx.RightToLeft")));
            this.radioButtonAllShx.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonAllShx.Size")));
            this.radioButtonAllShx.TabIndex = ((int)(resources.GetObject("radioButtonAllShx.TabIndex")));
            this.radioButtonAllShx.Text = resources.GetString("radioButtonAllShx.Text");
            this.radioButtonAllShx.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAllShx.TextAlign")));
            this.radioButtonAllShx.Visible = ((bool)(resources.GetObject("radioButtonAllShx.Visible")));
            this.radioButtonAllShx.CheckedChanged += new System.EventHandler(this.radioButtonMsFont_CheckedChanged);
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
            // checkBoxUseGDI
            // 
            this.checkBoxUseGDI.AccessibleDescription = resources.GetString("checkBoxUseGDI.AccessibleDescription");
            this.checkBoxUseGDI.AccessibleName = resources.GetString("checkBoxUseGDI.AccessibleName");
            this.checkBoxUseGDI.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxUseGDI.Anchor")));
            this.checkBoxUseGDI.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxUseGDI.Appearance")));
            this.checkBoxUseGDI.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxUseGDI.BackgroundImage")));
            this.checkBoxUseGDI.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUseGDI.CheckAlign")));
            this.checkBoxUseGDI.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxUseGDI.Dock")));
            this.checkBoxUseGDI.Enabled = ((bool)(resources.GetObject("checkBoxUseGDI.Enabled")));
            this.checkBoxUseGDI.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxUseGDI.FlatStyle")));
            this.checkBoxUseGDI.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxUseGDI.Font")));
            this.checkBoxUseGDI.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxUseGDI.Image")));
            this.checkBoxUseGDI.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUseGDI.ImageAlign")));
            this.checkBoxUseGDI.ImageIndex = ((int)(resources.GetObject("checkBoxUseGDI.ImageIndex")));
            this.checkBoxUseGDI.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxUseGDI.ImeMode")));
            this.checkBoxUseGDI.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxUseGDI.Location")));
            this.checkBoxUseGDI.Name = "checkBoxUseGDI";
            this.checkBoxUseGDI.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxUseGDI.RightToLeft")));
            this.checkBoxUseGDI.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxUseGDI.Size")));
            this.checkBoxUseGDI.TabIndex = ((int)(resources.GetObject("checkBoxUseGDI.TabIndex")));
            this.checkBoxUseGDI.Text = resources.GetString("checkBoxUseGDI.Text");
            this.checkBoxUseGDI.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUseGDI.TextAlign")));
            this.checkBoxUseGDI.Visible = ((bool)(resources.GetObject("checkBoxUseGDI.Visible")));
            this.checkBoxUseGDI.CheckedChanged += new System.EventHandler(this.checkBoxUseGDI_CheckedChanged);
            // 
            // labelHwFontName
            // 
            this.labelHwFontName.AccessibleDescription = resources.GetString("labelHwFontName.AccessibleDescription");
            this.labelHwFontName.AccessibleName = resources.GetString("labelHwFontName.AccessibleName");
            this.labelHwFontName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelHwFontName.Anchor")));
            this.labelHwFontName.AutoSize = ((bool)(resources.GetObject("labelHwFontName.AutoSize")));
            this.labelHwFontName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelHwFontName.Dock")));
            this.labelHwFontName.Enabled = ((bool)(resources.GetObject("labelHwFontName.Enabled")));
            this.labelHwFontName.Font = ((System.Drawing.Font)(resources.GetObject("labelHwFontName.Font")));
            this.labelHwFontName.Image = ((System.Drawing.Image)(resources.GetObject("labelHwFontName.Image")));
            this.labelHwFontName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelHwFontName.ImageAlign")));
            this.labelHwFontName.ImageIndex = ((int)(resources.GetObject("labelHwFontName.ImageIndex")));
            this.labelHwFontName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelHwFontName.ImeMode")));
            this.labelHwFontName.Location = ((System.Drawing.Point)(resources.GetObject("labelHwFontName.Location")));
            this.labelHwFontName.Name = "labelHwFontName";
            this.labelHwFontName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelHwFontName.RightToLeft")));
            this.labelHwFontName.Size = ((System.Drawing.Size)(resources.GetObject("labelHwFontName.Size")));
            this.labelHwFontName.TabIndex = ((int)(resources.GetObject("labelHwFontName.TabIndex")));
            this.labelHwFontName.Text = resources.GetString("labelHwFontName.Text");
            this.labelHwFontName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelHwFontName.TextAlign")));
            this.labelHwFontName.Visible = ((bool)(resources.GetObject("labelHwFontName.Visible")));
            // 
            // textBoxHwFontName
            // 
            this.textBoxHwFontName.AccessibleDescription = resources.GetString("textBoxHwFontName.AccessibleDescription");
            this.textBoxHwFontName.AccessibleName = resources.GetString("textBoxHwFontName.AccessibleName");
            this.textBoxHwFontName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxHwFontName.Anchor")));
            this.textBoxHwFontName.AutoSize = ((bool)(resources.GetObject("textBoxHwFontName.AutoSize")));
            this.textBoxHwFontName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxHwFontName.BackgroundImage")));
            this.textBoxHwFontName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxHwFontName.Dock")));
            this.textBoxHwFontName.Enabled = ((bool)(resources.GetObject("textBoxHwFontName.Enabled")));
            this.textBoxHwFontName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxHwFontName.Font")));
            this.textBoxHwFontName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxHwFontName.ImeMode")));
            this.textBoxHwFontName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxHwFontName.Location")));
            this.textBoxHwFontName.MaxLength = ((int)(resources.GetObject("textBoxHwFontName.MaxLength")));
            this.textBoxHwFontName.Multiline = ((bool)(resources.GetObject("textBoxHwFontName.Multiline")));
            this.textBoxHwFontName.Name = "textBoxHwFontName";
            this.textBoxHwFontName.PasswordChar = ((char)(resources.GetObject("textBoxHwFontName.PasswordChar")));
            this.textBoxHwFontName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxHwFontName.RightToLeft")));
            this.textBoxHwFontName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxHwFontName.ScrollBars")));
            this.textBoxHwFontName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxHwFontName.Size")));
            this.textBoxHwFontName.TabIndex = ((int)(resources.GetObject("textBoxHwFontName.TabIndex")));
            this.textBoxHwFontName.Text = resources.GetString("textBoxHwFontName.Text");
            this.textBoxHwFontName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxHwFontName.TextAlign")));
            this.textBoxHwFontName.Visible = ((bool)(resources.GetObject("textBoxHwFontName.Visible")));
            this.textBoxHwFontName.WordWrap = ((bool)(resources.GetObject("textBoxHwFontName.WordWrap")));
            this.textBoxHwFontName.TextChanged += new System.EventHandler(this.textBoxHwFontName_TextChanged);
            // 
            // textBoxHwKern
            // 
            this.textBoxHwKern.AccessibleDescription = resources.GetString("textBoxHwKern.AccessibleDescription");
            this.textBoxHwKern.AccessibleName = resources.GetString("textBoxHwKern.AccessibleName");
            this.textBoxHwKern.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxHwKern.Anchor")));
            this.textBoxHwKern.AutoSize = ((bool)(resources.GetObject("textBoxHwKern.AutoSize")));
            this.textBoxHwKern.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxHwKern.BackgroundImage")));
            this.textBoxHwKern.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxHwKern.Dock")));
            this.textBoxHwKern.Enabled = ((bool)(resources.GetObject("textBoxHwKern.Enabled")));
            this.textBoxHwKern.Font = ((System.Drawing.Font)(resources.GetObject("textBoxHwKern.Font")));
            this.textBoxHwKern.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxHwKern.ImeMode")));
            this.textBoxHwKern.Location = ((System.Drawing.Point)(resources.GetObject("textBoxHwKern.Location")));
            this.textBoxHwKern.MaxLength = ((int)(resources.GetObject("textBoxHwKern.MaxLength")));
            this.textBoxHwKern.Multiline = ((bool)(resources.GetObject("textBoxHwKern.Multiline")));
            this.textBoxHwKern.Name = "textBoxHwKern";
            this.textBoxHwKern.PasswordChar = ((char)(resources.GetObject("textBoxHwKern.PasswordChar")));
            this.textBoxHwKern.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxHwKern.RightToLeft")));
            this.textBoxHwKern.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxHwKern.ScrollBars")));
            this.textBoxHwKern.Size = ((System.Drawing.Size)(resources.GetObject("textBoxHwKern.Size")));
            this.textBoxHwKern.TabIndex = ((int)(resources.GetObject("textBoxHwKern.TabIndex")));
            this.textBoxHwKern.Text = resources.GetString("textBoxHwKern.Text");
            this.textBoxHwKern.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxHwKern.TextAlign")));
            this.textBoxHwKern.Visible = ((bool)(resources.GetObject("textBoxHwKern.Visible")));
            this.textBoxHwKern.WordWrap = ((bool)(resources.GetObject("textBoxHwKern.WordWrap")));
            // 
            // textBoxHwSizeRatio
            // 
            this.textBoxHwSizeRatio.AccessibleDescription = resources.GetString("textBoxHwSizeRatio.AccessibleDescription");
            this.textBoxHwSizeRatio.AccessibleName = resources.GetString("textBoxHwSizeRatio.AccessibleName");
            this.textBoxHwSizeRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxHwSizeRatio.Anchor")));
            this.textBoxHwSizeRatio.AutoSize = ((bool)(resources.GetObject("textBoxHwSizeRatio.AutoSize")));
            this.textBoxHwSizeRatio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxHwSizeRatio.BackgroundImage")));
            this.textBoxHwSizeRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxHwSizeRatio.Dock")));
            this.textBoxHwSizeRatio.Enabled = ((bool)(resources.GetObject("textBoxHwSizeRatio.Enabled")));
            this.textBoxHwSizeRatio.Font = ((System.Drawing.Font)(resources.GetObject("textBoxHwSizeRatio.Font")));
            this.textBoxHwSizeRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxHwSizeRatio.ImeMode")));
            this.textBoxHwSizeRatio.Location = ((System.Drawing.Point)(resources.GetObject("textBoxHwSizeRatio.Location")));
            this.textBoxHwSizeRatio.MaxLength = ((int)(resources.GetObject("textBoxHwSizeRatio.MaxLength")));
            this.textBoxHwSizeRatio.Multiline = ((bool)(resources.GetObject("textBoxHwSizeRatio.Multiline")));
            this.textBoxHwSizeRatio.Name = "textBoxHwSizeRatio";
            this.textBoxHwSizeRatio.PasswordChar = ((char)(resources.GetObject("textBoxHwSizeRatio.PasswordChar")));
            this.textBoxHwSizeRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxHwSizeRatio.RightToLeft")));
            this.textBoxHwSizeRatio.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxHwSizeRatio.ScrollBars")));
            this.textBoxHwSizeRatio.Size = ((System.Drawing.Size)(resources.GetObject("textBoxHwSizeRatio.Size")));
            this.textBoxHwSizeRatio.TabIndex = ((int)(resources.GetObject("textBoxHwSizeRatio.TabIndex")));
            this.textBoxHwSizeRatio.Text = resources.GetString("textBoxHwSizeRatio.Text");
            this.textBoxHwSizeRatio.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxHwSizeRatio.TextAlign")));
            this.textBoxHwSizeRatio.Visible = ((bool)(resources.GetObject("textBoxHwSizeRatio.Visible")));
            this.textBoxHwSizeRatio.WordWrap = ((bool)(resources.GetObject("textBoxHwSizeRatio.WordWrap")));
            // 
            // checkBoxHwKern
            // 
            this.checkBoxHwKern.AccessibleDescription = resources.GetString("checkBoxHwKern.AccessibleDescription");
            this.checkBoxHwKern.AccessibleName = resources.GetString("checkBoxHwKern.AccessibleName");
            this.checkBoxHwKern.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxHwKern.Anchor")));
            this.checkBoxHwKern.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxHwKern.Appearance")));
            this.checkBoxHwKern.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxHwKern.BackgroundImage")));
            this.checkBoxHwKern.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxHwKern.CheckAlign")));
            this.checkBoxHwKern.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxHwKern.Dock")));
            this.checkBoxHwKern.Enabled = ((bool)(resources.GetObject("checkBoxHwKern.Enabled")));
            this.checkBoxHwKern.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxHwKern.FlatStyle")));
            this.checkBoxHwKern.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxHwKern.Font")));
            this.checkBoxHwKern.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxHwKern.Image")));
            this.checkBoxHwKern.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxHwKern.ImageAlign")));
            this.checkBoxHwKern.ImageIndex = ((int)(resources.GetObject("checkBoxHwKern.ImageIndex")));
            this.checkBoxHwKern.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxHwKern.ImeMode")));
            this.checkBoxHwKern.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxHwKern.Location")));
            this.checkBoxHwKern.Name = "checkBoxHwKern";
            this.checkBoxHwKern.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxHwKern.RightToLeft")));
            this.checkBoxHwKern.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxHwKern.Size")));
            this.checkBoxHwKern.TabIndex = ((int)(resources.GetObject("checkBoxHwKern.TabIndex")));
            this.checkBoxHwKern.Text = resources.GetString("checkBoxHwKern.Text");
            this.checkBoxHwKern.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxHwKern.TextAlign")));
            this.checkBoxHwKern.Visible = ((bool)(resources.GetObject("checkBoxHwKern.Visible")));
            this.checkBoxHwKern.CheckedChanged += new System.EventHandler(this.checkBoxHwKern_CheckedChanged);
            // 
            // checkBoxHwSizeRatio
            // 
            this.checkBoxHwSizeRatio.AccessibleDescription = resources.GetString("checkBoxHwSizeRatio.AccessibleDescription");
            this.checkBoxHwSizeRatio.AccessibleName = resources.GetString("checkBoxHwSizeRatio.AccessibleName");
            this.checkBoxHwSizeRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxHwSizeRatio.Anchor")));
            this.checkBoxHwSizeRatio.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxHwSizeRatio.Appearance")));
            this.checkBoxHwSizeRatio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxHwSizeRatio.BackgroundImage")));
            this.checkBoxHwSizeRatio.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxHwSizeRatio.CheckAlign")));
            this.checkBoxHwSizeRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxHwSizeRatio.Dock")));
            this.checkBoxHwSizeRatio.Enabled = ((bool)(resources.GetObject("checkBoxHwSizeRatio.Enabled")));
            this.checkBoxHwSizeRatio.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxHwSizeRatio.FlatStyle")));
            this.checkBoxHwSizeRatio.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxHwSizeRatio.Font")));
            this.checkBoxHwSizeRatio.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxHwSizeRatio.Image")));
            this.checkBoxHwSizeRatio.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxHwSizeRatio.ImageAlign")));
            this.checkBoxHwSizeRatio.ImageIndex = ((int)(resources.GetObject("checkBoxHwSizeRatio.ImageIndex")));
            this.checkBoxHwSizeRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxHwSizeRatio.ImeMode")));
            this.checkBoxHwSizeRatio.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxHwSizeRatio.Location")));
            this.checkBoxHwSizeRatio.Name = "checkBoxHwSizeRatio";
            this.checkBoxHwSizeRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxHwSizeRatio.RightToLeft")));
            this.checkBoxHwSizeRatio.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxHwSizeRatio.Size")));
            this.checkBoxHwSizeRatio.TabIndex = ((int)(resources.GetObject("checkBoxHwSizeRatio.TabIndex")));
            this.checkBoxHwSizeRatio.Text = resources.GetString("checkBoxHwSizeRatio.Text");
            this.checkBoxHwSizeRatio.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxHwSizeRatio.TextAlign")));
            this.checkBoxHwSizeRatio.Visible = ((bool)(resources.GetObject("checkBoxHwSizeRatio.Visible")));
            this.checkBoxHwSizeRatio.CheckedChanged += new System.EventHandler(this.checkBoxHwSizeRatio_CheckedChanged);
            // 
            // FontMapEditForm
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
            this.Controls.Add(this.checkBoxHwSizeRatio);
            this.Controls.Add(this.checkBoxHwKern);
            this.Controls.Add(this.textBoxHwSizeRatio);
            this.Controls.Add(this.textBoxHwKern);
            this.Controls.Add(this.textBoxHwFontName);
            this.Controls.Add(this.labelHwFontName);
            this.Controls.Add(this.checkBoxUseGDI);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxMsFont);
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
            this.Name = "FontMapEditForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.groupBoxMsFont.ResumeLayout(false);
            this.ResumeLayout(false);

            }
        #endregion
        }
    }
