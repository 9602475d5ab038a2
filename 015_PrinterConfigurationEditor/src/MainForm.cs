/*
 * Main editor window for the printer configuration held in MyApp.Doc, with one tab per section.
 * File menu handlers choose a driver or file, call PromptForSaveIfDirty, load or save through
 * MyApp.Doc, and then call SetFromDocument. Each Set...FromDocument method clears a tab's ListView
 * and rebuilds it by reading indexed EC property paths such as "Forms[2].Size.X" from
 * MyApp.Doc.Instance. Numbers are formatted with "G6" and followed by a short units label. While
 * m_isFormInitialized is false, those methods also set the tab's "define" checkbox from whether
 * any entry holds data. Rows for forms and font maps keep the instance array index in their Tag so
 * that a single row can be reread later.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

namespace PrinterConfigurationEditor
{
    /// <summary>
    /// Start-up form for editing print configurations
    /// </summary>
    internal sealed partial class MainForm : Bentley.MicroStation.WinForms.Adapter
    {

        #region Private_Data___________________________________________________

        /// <summary>
        /// Read by every Set...FromDocument method that has a define checkbox. While false, they
        /// set that checkbox from the data and drop lists that hold no data; once true, the
        /// checkbox is left alone and the lists keep their rows.
        /// </summary>
        bool m_isFormInitialized = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTipMain;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItemFile;
        private System.Windows.Forms.MenuItem menuItemFileNew;
        private System.Windows.Forms.MenuItem menuItemFileOpen;
        private System.Windows.Forms.MenuItem menuItemFileSave;
        private System.Windows.Forms.MenuItem menuItemFileSaveAs;
        private System.Windows.Forms.MenuItem menuItemFileExit;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageBaseProperties;
        private System.Windows.Forms.TabPage tabPageForms;
        private System.Windows.Forms.TabPage tabPageColorMaps;
        private System.Windows.Forms.TabPage tabPageWeightMaps;
        private System.Windows.Forms.TabPage tabPageStyles;
        private System.Windows.Forms.TabPage tabPageFontMaps;
        private System.Windows.Forms.TabPage tabPagePrograms;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Label labelDriverLongName;
        private System.Windows.Forms.Label labelComments;
        private System.Windows.Forms.RichTextBox richTextBoxComments;
        private Bentley.ECObjects.UI.ECPropertyPane PropertyPaneBaseProperties;
        private CheckBox checkBoxDefineForms;
        /// <summary>
        /// Each item's Tag holds the instance's Forms array index, not its list position.
        /// SetFormsFromDocument skips null array entries, so the two can differ.
        /// </summary>
        internal ListView listViewForms;
        private ColumnHeader columnHeaderFormName;
        private ColumnHeader columnHeaderFormSize;
        private ColumnHeader columnHeaderFormMargins;
        private ColumnHeader columnHeaderActualName;
        private ColumnHeader columnHeaderDefaultForm;
        private ColumnHeader columnHeaderDefaultScale;
        private ColumnHeader columnHeaderStyleScale;
        private ColumnHeader columnHeaderWeightScale;
        private ColumnHeader columnHeaderAutoRotateDir;
        private Button buttonEditForms;
        private Button buttonAddForm;
        private Button buttonRemoveForm;
        private Button buttonMoveFormUp;
        private Button buttonMoveFormDown;
        private CheckBox checkBoxDefineColorMaps;
        internal ListView listViewColorMaps;
        private ColumnHeader columnHeaderColorIndex;
        private ColumnHeader columnHeaderPrintColor;
        private ColumnHeader columnHeaderPrintTransparency;
        private ColumnHeader columnHeaderPrintGrayscale;
        private ColumnHeader columnHeaderPrintScreening;
        private ColumnHeader columnHeaderPrintWidth;
        private Button buttonEditColorMaps;
        private CheckBox checkBoxDefineWeightMaps;
        internal ListView listViewWeightMaps;
        private ColumnHeader columnHeaderWeight;
        private ColumnHeader columnHeaderWidth;
        private Button buttonEditWeightMaps;
        private CheckBox checkBoxDefineStyles;
        internal ListView listViewStyles;
        private ColumnHeader columnHeaderStyleNumber;
        private ColumnHeader columnHeaderNoHardware;
        private ColumnHeader columnHeaderOnOffPattern;
        private Button buttonEditStyles;
        private CheckBox checkBoxDefineFontMaps;
        /// <summary>
        /// Items are expected to carry an int Tag holding the FontMaps array index, which
        /// SetFontMapListIndexFromDocument casts and reads.
        /// </summary>
        internal ListView listViewFontMaps;
        private ColumnHeader columnHeaderHwFont;
        private ColumnHeader columnHeaderMsFont;
        private ColumnHeader columnHeaderHwKern;
        private ColumnHeader columnHeaderHwSizeRatio;
        private Button buttonAddFontMap;
        private Button buttonEditFontMap;
        private Button buttonRemoveFontMap;
        private Button buttonMoveUpFontMap;
        private Button buttonMoveDownFontMap;
        private CheckBox checkBoxDefinePrograms;
        internal ListView listViewPrograms;
        private ColumnHeader columnHeaderCommand;
        private ColumnHeader columnHeaderWhen;
        private ColumnHeader columnHeaderWait;
        private ColumnHeader columnHeaderAlert;
        private ColumnHeader columnHeaderTimeout;
        private Button buttonAddProgram;
        private Button buttonEditProgram;
        private Button buttonRemoveProgram;
        private Button buttonMoveUpProgram;
        private Button buttonMoveDownProgram;
        /// <summary>
        /// The current culture's digit group separator, or a single space when the culture has
        /// none. It is written between numbers in the form size and margin columns, followed by a
        /// space, so in a culture whose separator is "," a size reads "8.5, 11 in.".
        /// </summary>
        internal string NumberGroupSeparator;
        #endregion

        /// <summary>
        /// Writes the first directory of the print configuration search path into the caller's
        /// StringBuilder; numChars gives the buffer capacity. Every caller here passes a
        /// 256-character builder and 256.
        /// </summary>
        [DllImport("Bentley.MicroStation.PrintFoundation.dll",
            CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        static extern void mdlPlot_getMsPltcfgPathFirstDir(StringBuilder msPltcfgFirstDir,
                                                         int numChars);

        #region Construction_______________________________________________________________________________________

        internal MainForm()
        {
            // The designer controls must exist before the property pane is added to
            // tabPageBaseProperties below.
            InitializeComponent();

            string ns, id;
            // Both values are expanded configuration variables, passed to SetHelpInfo as the help
            // namespace and the topic id for this window.
            ns = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE");
            id = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_PRNCFGEDIT_MAIN");

            base.SetHelpInfo(ns, id);

            // The filter list passed to the pane holds only MainPropertyPaneFilter.
            Bentley.ECObjects.UI.ECFilterList filters = new Bentley.ECObjects.UI.ECFilterList();
            filters.Add(new MainPropertyPaneFilter());

            // The pane is bound to MyApp.Doc.InstanceListSet, so MyApp.Doc must already exist when
            // this form is constructed.
            this.PropertyPaneBaseProperties = new Bentley.ECObjects.UI.ECPropertyPane(MyApp.Doc.InstanceListSet, filters);
            this.PropertyPaneBaseProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageBaseProperties.Controls.Add(this.PropertyPaneBaseProperties);

            NumberGroupSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
            // An empty separator would run two numbers together, for example "8.511", so a space
            // is used instead.
            if (NumberGroupSeparator == null || NumberGroupSeparator == String.Empty)
            {
                NumberGroupSeparator = " ";
            }

            // The window opens on the Base Properties tab rather than the first tab.
            tabControl.SelectedTab = tabPageBaseProperties;
        }

        /// <summary>
        /// Dispose of any resources we've created
        /// </summary>
        /// <param name="disposing">True if we are cleaning up dotnet resources
        /// as opposed to finalizing the object.</param>
        protected override void Dispose( bool disposing )
        {
            // Only the components container is released here. The remaining controls are left to
            // the base class Dispose.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Lets the user pick the printer driver for a new configuration.
        /// </summary>
        internal Bentley.MicroStation.Print.PrinterDriver OpenSelectNewPrinterConfigurationForm()
        {
            // Runs modally. The driver is read from the dialog before the dialog is disposed.
            NewPrinterCfgForm dlg = new NewPrinterCfgForm();

            Bentley.MicroStation.Print.PrinterDriver driver;

            if (DialogResult.OK == dlg.ShowDialog())
            {
                driver = dlg.SelectedDriver;
            }
            else
            {
                // Cancelling returns Invalid, which callers treat as "no driver selected".
                driver = Bentley.MicroStation.Print.PrinterDriver.Invalid;
            }

            // The dialog is disposed on both the OK path and the cancel path.
            dlg.Dispose();

            return driver;
        }

        #endregion

        #region File_menu______________________________________________________

        /// <summary>
        /// Create a new instance
        /// </summary>
        private void menuItemFileNew_Click(object sender, System.EventArgs e)
        {
            // The driver is chosen before the save prompt, so cancelling here leaves the current
            // document and any unsaved changes as they are.
            Bentley.MicroStation.Print.PrinterDriver driver = OpenSelectNewPrinterConfigurationForm();
            // Invalid means the selection dialog returned no driver.
            if (driver == Bentley.MicroStation.Print.PrinterDriver.Invalid)                                                        // User cancelled the selection dialog
                return;

            // Called after a driver is chosen and before MyApp.Doc.New replaces the loaded
            // configuration.
            PromptForSaveIfDirty();

            MyApp.Doc.New(driver);
            SetFromDocument();
        }

        /// <summary>
        /// Open an existing instance from a file
        /// </summary>
        private void menuItemFileOpen_Click(object sender, System.EventArgs e)
        {
            // The starting folder is the folder of the current file when a titled document is
            // loaded. Otherwise it is the first print configuration search directory, if that
            // directory is not empty.
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = MyApp.GetLocalizedString("FilterPrncfgFilesOpen");
            dlg.RestoreDirectory = true;
            dlg.ShowReadOnly = false;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.ValidateNames = true;
            dlg.Multiselect = false;
            dlg.Title = MyApp.GetLocalizedString("TitleSelectPrnCfgFile");

            // An untitled or unloaded document has no usable path, so it falls through to the
            // search directory.
            if (MyApp.Doc.IsLoaded && !MyApp.Doc.IsUntitled)
            {
                string directoryName = System.IO.Path.GetDirectoryName(MyApp.Doc.FileHfs);

                if (directoryName != null && directoryName != String.Empty)
                {
                    dlg.InitialDirectory = directoryName;
                }
            }
            else
            {
                StringBuilder builder = new StringBuilder(256);
                mdlPlot_getMsPltcfgPathFirstDir(builder, 256);

                string firstPath = builder.ToString();
                if (firstPath != String.Empty)
                {
                    dlg.InitialDirectory = firstPath;
                }
            }

            // A cancelled file dialog returns before the save prompt, leaving the current document
            // untouched.
            if (DialogResult.OK != dlg.ShowDialog())
                return;

            PromptForSaveIfDirty();

            // OpenFile receives the full path chosen in the dialog.
            MyApp.Doc.OpenFile(dlg.FileName);
            SetFromDocument();
        }

        /// <summary>
        /// Save the instance to its file
        /// </summary>
        private void menuItemFileSave_Click(object sender, System.EventArgs e)
        {
            // Plain Save needs an existing file path. Untitled or unloaded documents are ignored
            // here and need Save As instead.
            if (!MyApp.Doc.IsLoaded || MyApp.Doc.IsUntitled)
                return;

            // When saving fails, the form is not refreshed.
            if (!MyApp.Doc.SaveAsPrnCfgFile(MyApp.Doc.FileHfs))
                return;

            SetFromDocument();
        }

        /// <summary>
        /// Save the instance to a differnet file or new or different location
        /// </summary>
        private void menuItemFileSaveAs_Click(object sender, System.EventArgs e)
        {
            // With nothing loaded there is nothing to save, so the dialog never opens.
            if (!MyApp.Doc.IsLoaded)
                return;

            // OverwritePrompt asks before an existing file is replaced. DefaultExt makes a name
            // typed without an extension end in ".pltcfg".
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Filter = MyApp.GetLocalizedString("FilterPrncfgFilesSave");
            dlg.RestoreDirectory = true;
            dlg.CheckPathExists = true;
            dlg.ValidateNames = true;
            dlg.OverwritePrompt = true;
            dlg.DefaultExt = "pltcfg";
            dlg.Title = MyApp.GetLocalizedString("TitleSavePrnCfgFile");

            // A titled document starts in its own folder, falling back to the search directory,
            // and its file name is suggested. An untitled one only gets the search directory.
            if (!MyApp.Doc.IsUntitled)
            {
                string directoryName = System.IO.Path.GetDirectoryName(MyApp.Doc.FileHfs);

                if (directoryName != null && directoryName != String.Empty)
                {
                    dlg.InitialDirectory = directoryName;
                }
                else
                {
                    StringBuilder builder = new StringBuilder(256);
                    mdlPlot_getMsPltcfgPathFirstDir(builder, 256);

                    string firstPath = builder.ToString();
                    if (firstPath != String.Empty)
                    {
                        dlg.InitialDirectory = firstPath;
                    }
                }

                // A writable file offers its own name, so a plain OK overwrites the same file
                // after the overwrite prompt.
                if (!MyApp.Doc.IsReadOnly)
                {
                    string fileName = System.IO.Path.GetFileName(MyApp.Doc.FileHfs);
                    if (fileName != null && fileName != String.Empty)
                    {
                        dlg.FileName = fileName;
                    }
                }
                else
                {
                    // For a read-only file the suggestion is the same base name with a ".pltcfg"
                    // extension. For example, "C:\cfg\a.plt" suggests "a.pltcfg". If the file
                    // already is "C:\cfg\a.pltcfg", the names match and no file name is suggested.
                    string subDirectory = System.IO.Path.GetDirectoryName(MyApp.Doc.FileHfs);
                    string pathManufactured = System.IO.Path.Combine(subDirectory, System.IO.Path.GetFileNameWithoutExtension(MyApp.Doc.FileHfs));
                    pathManufactured += "." + dlg.DefaultExt;

                    if (pathManufactured != MyApp.Doc.FileHfs)
                    {
                        dlg.FileName = System.IO.Path.GetFileName(pathManufactured);
                    }
                }
            }
            else
            {
                StringBuilder builder = new StringBuilder(256);
                mdlPlot_getMsPltcfgPathFirstDir(builder, 256);

                string firstPath = builder.ToString();
                if (firstPath != String.Empty)
                {
                    dlg.InitialDirectory = firstPath;
                }
            }

            if (DialogResult.OK != dlg.ShowDialog())
                return;

            // The result of SaveAsPrnCfgFile is not checked here, so SetFromDocument runs whether
            // or not the save succeeded.
            MyApp.Doc.SaveAsPrnCfgFile(dlg.FileName);
            SetFromDocument();
        }

        /// <summary>
        /// Close the main form
        /// </summary>
        private void menuItemFileExit_Click(object sender, System.EventArgs e)
        {
            // Closing goes through MyApp.App.CloseForm rather than calling Close on this form.
            MyApp.App.CloseForm();
        }

        #endregion

        #region Static_helpers_______________________________________

        /// <summary>
        /// Maps a units value to the short label shown after measurements, for example Millimeters
        /// to "mm". Any value not listed, including an int cast to a value the enum does not name,
        /// gives "?".
        /// </summary>
        static internal string GetUnitsLabel(Bentley.Print.Units units)
        {
            switch (units)
            {
                case Bentley.Print.Units.Meters:           return "m";
                case Bentley.Print.Units.Decimeters:       return "dm";
                case Bentley.Print.Units.Centimeters:      return "cm";
                case Bentley.Print.Units.Millimeters:      return "mm";
                case Bentley.Print.Units.Feet:             return "ft.";
                case Bentley.Print.Units.Inches:           return "in.";
                case Bentley.Print.Units.Pixels:           return "dots";
            }

            return "?";
        }

        #endregion

        #region Community_specific_handlers__________________________________

        /// <summary>
        /// Retrieves the form rowstrings from the Document.
        /// </summary>
        internal string[] GetFormRowStringsFromDocument(int instanceArrayIndex)
        {
            // Builds the nine display strings for the form at Forms[instanceArrayIndex], in the
            // same order that SetFormListIndexFromDocument writes them into SubItems 0 to 8.
            // Entries whose optional property is absent stay null.
            IECInstance instance = MyApp.Doc.Instance;
            string[] r = new string[9];

            // The trailing dot lets each property name be appended directly, giving paths such as
            // "Forms[3].Size.X".
            string enclosingPath = String.Format("Forms[{0}].", instanceArrayIndex);
            IECPropertyValue propValue;

            // 0
            propValue = instance.GetPropertyValue(enclosingPath + "DisplayName");
            // DisplayName, Size.X, Size.Y and Units are read without null checks, so the instance
            // must supply them for every form.
            r[0] = propValue.StringValue;

            // 1
            propValue = instance.GetPropertyValue(enclosingPath + "Size.X");
            // Width and height are joined by the group separator and a space, then the units label
            // is added. For example, X 8.5, Y 11 and Inches with a "," separator give "8.5, 11
            // in.".
            r[1] = propValue.DoubleValue.ToString("G6");
            r[1] += MyApp.Form.NumberGroupSeparator + " ";

            propValue = instance.GetPropertyValue(enclosingPath + "Size.Y");
            r[1] += propValue.DoubleValue.ToString("G6");

            propValue = instance.GetPropertyValue(enclosingPath + "Units");
            Bentley.Print.Units formUnits = (Bentley.Print.Units) propValue.IntValue;

            r[1] += " " + GetUnitsLabel(formUnits);

            // 2
            bool foundOne = false;
            // Margins are listed as left, bottom, right, top, with "0" in place of each absent
            // one. For example, left 0.5, bottom absent, right 0.25 and top absent give "0.5, 0,
            // 0.25, 0". If none of the four is present, foundOne stays false and the column is
            // blanked.
            r[2] = String.Empty;

            propValue = instance.GetPropertyValue(enclosingPath + "Margins.Left");
            if (propValue != null && !propValue.IsNull)
            {
                r[2] += propValue.DoubleValue.ToString("G6");
                foundOne = true;
            }
            else
            {
                r[2] = "0";
            }

            propValue = instance.GetPropertyValue(enclosingPath + "Margins.Bottom");
            if (propValue != null && !propValue.IsNull)
            {
                if (r[2] != String.Empty)
                {
                    r[2] += MyApp.Form.NumberGroupSeparator + " ";
                }

                r[2] += propValue.DoubleValue.ToString("G6");
                foundOne = true;
            }
            else
            {
                if (r[2] != String.Empty)
                {
                    r[2] += MyApp.Form.NumberGroupSeparator + " ";
                }

                r[2] += "0";
            }

            propValue = instance.GetPropertyValue(enclosingPath + "Margins.Right");
            if (propValue != null && !propValue.IsNull)
            {
                if (r[2] != String.Empty)
                {
                    r[2] += MyApp.Form.NumberGroupSeparator + " ";
                }

                r[2] += propValue.DoubleValue.ToString("G6");
                foundOne = true;
            }
            else
            {
                if (r[2] != String.Empty)
                {
                    r[2] += MyApp.Form.NumberGroupSeparator + " ";
                }

                r[2] += "0";
            }

            propValue = instance.GetPropertyValue(enclosingPath + "Margins.Top");
            if (propValue != null && !propValue.IsNull)
            {
                if (r[2] != String.Empty)
                {
                    r[2] += MyApp.Form.NumberGroupSeparator + " ";
                }

                r[2] += propValue.DoubleValue.ToString("G6");
                foundOne = true;
            }
            else
            {
                if (r[2] != String.Empty)
                {
                    r[2] += MyApp.Form.NumberGroupSeparator + " ";
                }

                r[2] += "0";
            }

            if (foundOne == false)
            {
                r[2] = String.Empty;
            }


            // 3
            propValue = instance.GetPropertyValue(enclosingPath + "IsDefault");
            if (propValue != null && !propValue.IsNull)
            {
                // Only an IntValue of exactly 1 marks the default form. Any other value leaves the
                // entry null.
                if (1 == propValue.IntValue)
                {
                    r[3] = MyApp.GetLocalizedString("True");
                }
            }

            // 4
            propValue = instance.GetPropertyValue(enclosingPath + "DefaultFormScale");
            if (propValue != null && !propValue.IsNull)
            {
                r[4] = propValue.DoubleValue.ToString("G6");
            }

            // 5
            propValue = instance.GetPropertyValue(enclosingPath + "LineWeightScale");
            if (propValue != null && !propValue.IsNull)
            {
                r[5] = propValue.DoubleValue.ToString("G6");
            }

            // 6
            propValue = instance.GetPropertyValue(enclosingPath + "LineStyleScale");
            if (propValue != null && !propValue.IsNull)
            {
                r[6] = propValue.DoubleValue.ToString("G6");
            }

            // 7
            propValue = instance.GetPropertyValue(enclosingPath + "AutoRotateDir");
            if (propValue != null && !propValue.IsNull)
            {
                // Each direction maps to a localized enum label. An unrecognized value leaves the
                // entry null.
                switch (propValue.IntValue)
                {
                    case (int) Bentley.MicroStation.Print.
                                  AutoRotateDir.NoAutoRotate:
                        r[7] =  MyApp.GetLocalizedString ("EnumValueAutoRotateDir0");
                        break;
                    case (int) Bentley.MicroStation.Print.
                                  AutoRotateDir.AutoRotateDirX:
                        r[7] =  MyApp.GetLocalizedString ("EnumValueAutoRotateDir1");
                        break;
                    case (int) Bentley.MicroStation.Print.
                                  AutoRotateDir.AutoRotateDirY:
                        r[7] =  MyApp.GetLocalizedString ("EnumValueAutoRotateDir2");
                        break;
                    default:
                        break;
                }
            }

            // 8
            propValue = instance.GetPropertyValue(enclosingPath + "ActualName");
            if (propValue != null && !propValue.IsNull)
            {
                r[8] = propValue.StringValue;
            }

            return r;
        }

        /// <summary>
        /// Sets a given index form ListView from document.
        /// </summary>
        internal void SetFormListIndexFromDocument(int listViewIndex)
        {
            // First call to get "Tag" (which is the formindex)
            int formTag = (int) listViewForms.Items[listViewIndex].Tag;
            // The Tag, not the list position, selects which Forms array entry is reread.
            string[] r = GetFormRowStringsFromDocument(formTag);

            // The item must already have nine subitems, as items built from
            // GetFormRowStringsFromDocument's array do.
            ListViewItem item = listViewForms.Items[listViewIndex];

            item.SubItems[0].Text = r[0];
            item.SubItems[1].Text = r[1];
            item.SubItems[2].Text = r[2];
            item.SubItems[3].Text = r[3];
            item.SubItems[4].Text = r[4];
            item.SubItems[5].Text = r[5];
            item.SubItems[6].Text = r[6];
            item.SubItems[7].Text = r[7];
            item.SubItems[8].Text = r[8];
        }

        /// <summary>
        /// Sets the entire Forms page from the Document
        /// </summary>
        internal void SetFormsFromDocument()
        {
            // The list is cleared first, so with no instance it stays empty, and the checkbox and
            // enabled states are not touched.
            this.listViewForms.Items.Clear();

            IECInstance instance = MyApp.Doc.Instance;

            if (instance == null)
            {
                return;
            }

            IECPropertyValue arrayPropValue = instance.GetPropertyValue("Forms");

            if (arrayPropValue != null && !arrayPropValue.IsNull)
            {
                // only iterate for non-null arry
                IECValueContainer values = arrayPropValue.ContainedValues;

                // Only non-null elements get a row. Each row's Tag keeps that element's
                // ArrayIndex, so the rows stay tied to the correct array entries even when gaps
                // are skipped.
                IEnumerator enumerator = values.GetEnumerator(false);

                while (enumerator != null && enumerator.MoveNext())
                {
                    IECPropertyValue eachchild =
                        (IECPropertyValue)enumerator.Current;

                    if (eachchild != null && !eachchild.IsNull)
                    {
                        // Each child item is added sequentially with the propertyValue index tacked to Tag

                        string[] rowStringArray = GetFormRowStringsFromDocument(eachchild.ArrayIndex);
                        ListViewItem lvItem = new ListViewItem(rowStringArray);
                        lvItem.Tag = eachchild.ArrayIndex;

                        this.listViewForms.Items.Add(lvItem);
                    }
                }
            }

            if (!m_isFormInitialized)
            {
                // The define checkbox follows whether any form rows were produced, but only before
                // initialization.
                this.checkBoxDefineForms.Checked = 0 != this.listViewForms.Items.Count;
            }

            // Called after the list and checkbox are settled, on every call that has an instance.
            setFormsEnabledStates();
        }

        /// <summary>
        /// Sets the column map page on this Form from the Document.
        /// </summary>
        internal void SetColorMapsFromDocument()
        {
            this.listViewColorMaps.Items.Clear();

            IECInstance instance = MyApp.Doc.Instance;

            if (instance == null)
            {
                return;
            }

            IECPropertyValue propValue;
            // The six values are index, color, transparency, grayscale, screening and width. The
            // array is refilled for every entry.
            string[] values = new string[6];

            bool foundOne = false;

            // list all color map entries, even if nothing's defined
            //
            for (int i = 0; i < 256; i++)
            {
                values[0] = i.ToString();
                string enclosingPath = String.Format("ColorMaps[{0}]", i);

                propValue = instance.GetPropertyValue(String.Format("{0}.UseDesignBackgroundColor", enclosingPath));
                // An entry that uses the design background color shows the localized "FromDesign"
                // text with no transparency, and its PrintColor is not read.
                if (propValue != null && !propValue.IsNull && 1 == propValue.IntValue)
                {
                    values[1] = MyApp.GetLocalizedString("FromDesign");
                    values[2] = String.Empty;
                    foundOne = true;
                }
                else
                {
                    propValue = instance.GetPropertyValue(String.Format("{0}.PrintColor", enclosingPath));
                    if (propValue != null && !propValue.IsNull)
                    {
                        System.Drawing.Color color =
                            Bentley.MicroStation.Print.PrinterConfigurationUtil.GetColorFromString(propValue.StringValue);

                        // The color is shown as decimal red, green and blue, for example "255, 0,
                        // 0".
                        values[1] = String.Format("{0}, {1}, {2}", color.R, color.G, color.B);
                        // An alpha of 0 means no transparency is shown. Any other alpha is
                        // converted to a percentage by MyDocument.GetTransparentPercentFromAlpha
                        // and shown with a "%" sign.
                        if (color.A != 0)
                        {
                            int transparency = MyDocument.GetTransparentPercentFromAlpha(color.A);
                            values[2] = String.Format("{0}%", transparency);
                        }
                        else
                        {
                            values[2] = String.Empty;
                        }
                        
                        foundOne = true;
                    }
                    else
                    {
                        values[1] = String.Empty;
                        values[2] = String.Empty;
                    }
                }

                propValue = instance.GetPropertyValue(String.Format("{0}.PrintGrayscale", enclosingPath));
                if (propValue != null && !propValue.IsNull && 1 == propValue.IntValue)
                {
                    values[3] = MyApp.GetLocalizedString("True");
                    foundOne = true;
                }
                else
                {
                    values[3] = String.Empty;
                }

                propValue = instance.GetPropertyValue(String.Format("{0}.PrintScreening", enclosingPath));
                if (propValue != null && !propValue.IsNull)
                {
                    values[4] = propValue.DoubleValue.ToString("G6");
                    foundOne = true;
                }
                else
                {
                    values[4] = String.Empty;
                }

                propValue = instance.GetPropertyValue(String.Format("{0}.PrintWidth", enclosingPath));
                if (propValue != null && !propValue.IsNull)
                {
                    // PrintWidthUnits is read without a null check, so any entry with a width must
                    // also have units. For example, width 0.5 in Millimeters shows "0.5 mm".
                    double printWidth = propValue.DoubleValue;

                    propValue = instance.GetPropertyValue(String.Format("{0}.PrintWidthUnits", enclosingPath));
                    Bentley.Print.Units printWidthUnits = (Bentley.Print.Units) propValue.IntValue;

                    values[5] = String.Format("{0:G6} {1}", printWidth, GetUnitsLabel(printWidthUnits));
                    foundOne = true;
                }
                else
                {
                    values[5] = String.Empty;
                }

                this.listViewColorMaps.Items.Add(new System.Windows.Forms.ListViewItem(values));
            }

            // Before initialization, a table with no data in any of the 256 entries is emptied and
            // its checkbox cleared. Afterwards, all 256 rows stay even if they are blank.
            if (!m_isFormInitialized)
            {
                if (!foundOne)
                {
                    this.listViewColorMaps.Items.Clear();
                }

                this.checkBoxDefineColorMaps.Checked = foundOne;
            }

            this.setColorMapEnabledStates();
        }

        /// <summary>
        /// Sets the weightmap page on this Form from the Document.
        /// </summary>
        internal void SetWeightMapsFromDocument()
        {
            this.listViewWeightMaps.Items.Clear();

            IECInstance instance = MyApp.Doc.Instance;

            if (instance == null)
            {
                return;
            }

            IECPropertyValue propValue;
            string[] values= new string[2];

            bool foundOne = false;

            // The 32 weight entries are scanned, but a row is added only when both Width and Units
            // are present. The list can therefore skip weights, and the first column keeps the
            // real weight number. For example, weight 5 with 0.3 Millimeters gives the row "5",
            // "0.3 mm".
            for (int i = 0; i < 32; i++)
            {
                values[0] = i.ToString();
                string enclosingPath = String.Format("WeightMaps[{0}]", i);

                propValue = instance.GetPropertyValue(String.Format("{0}.Width", enclosingPath));

                if (propValue != null && !propValue.IsNull)
                {
                    double width =  propValue.DoubleValue;

                    propValue = instance.GetPropertyValue(String.Format("{0}.Units", enclosingPath));

                    if (propValue != null && !propValue.IsNull)
                    {
                        Bentley.Print.Units widthUnits = (Bentley.Print.Units) propValue.IntValue;

                        foundOne = true;

                        values[1] = String.Format("{0:G6} {1}", width, GetUnitsLabel(widthUnits));

                        this.listViewWeightMaps.Items.Add(
                            new System.Windows.Forms.ListViewItem(values));
                    }
                }
            }

            // foundOne is true exactly when at least one row was added, and before initialization
            // it sets the define checkbox.
            if (!m_isFormInitialized)
            {
                if (!foundOne)
                {
                    listViewWeightMaps.Items.Clear();
                }

                this.checkBoxDefineWeightMaps.Checked = foundOne;
            }

            this.setWeightMapEnabledStates();
        }

        /// <summary>
        /// Retrieves the style rowstrings from the Document.
        /// </summary>
        internal string[] GetStyleRowStringsFromDocument(int styleIndex)
        {
            // Returns the style number, the no-hardware flag and the run-length text for
            // Styles[styleIndex].
            IECInstance instance = MyApp.Doc.Instance;
            string[] r = new string[3];

            // Style numbers shown are one-based, so index 0 is displayed as "1".
            r[0] = (styleIndex+1).ToString();

            string enclosingPath = String.Format("Styles[{0}].", styleIndex);
            IECPropertyValue propValue;

            // 1
            propValue = instance.GetPropertyValue(enclosingPath + "RunLengths");
            if (propValue != null && !propValue.IsNull)
            {
                const int maxRunLengths = 32;
                int nLengths = 0;
                double[] rgRunLengths = new double[maxRunLengths];

                // Parses the space-delimited RunLengths string into at most 32 doubles. The
                // returned count limits how many entries of the buffer are used.
                nLengths= Bentley.MicroStation.Print.PrinterConfigurationUtil.
                            GetDoubleArrayFromString(propValue.StringValue, maxRunLengths, " ", true, rgRunLengths);

                // Lengths are rejoined with single spaces and followed by the units label when
                // Units is present. For example, 0.5 and 0.25 in Millimeters give "0.5 0.25 mm".
                r[2] = String.Empty;

                for (int i = 0; i < nLengths; i++)
                {
                    r[2] += rgRunLengths[i].ToString("G6");
                    if (i+1 < nLengths)
                        r[2] += " ";
                }

                propValue = instance.GetPropertyValue(enclosingPath + "Units");
                if (propValue != null && !propValue.IsNull)
                {
                    Bentley.Print.Units runLengthUnits = (Bentley.Print.Units) propValue.IntValue;

                    r[2] += " " + GetUnitsLabel(runLengthUnits);
                }

                // NoHardware is only consulted for styles that have run lengths. Otherwise both
                // columns are blank.
                propValue = instance.GetPropertyValue(enclosingPath + "NoHardware");
                if (propValue != null && !propValue.IsNull && 1 == propValue.IntValue)
                {
                    r[1] = MyApp.GetLocalizedString("True");
                }
                else
                {
                    r[1] = String.Empty;
                }
            }
            else
            {
                r[1] = String.Empty;
                r[2] = String.Empty;
            }

            return r;
        }

        /// <summary>
        /// Sets the style page on this Form from the Document.
        /// </summary>
        internal void SetStylesFromDocument()
        {
            this.listViewStyles.Items.Clear();

            IECInstance instance = MyApp.Doc.Instance;

            if (instance == null)
            {
                return;
            }

            bool foundOne = false;

            // Styles 0 to 6 are always listed, seven rows in all. A style counts as defined when
            // its run-length text is not empty.
            for (int i = 0; i < 7; i++)
            {
                string[] rowstrings = GetStyleRowStringsFromDocument(i);
                this.listViewStyles.Items.Add(new System.Windows.Forms.ListViewItem(rowstrings));

                if (rowstrings[2] != String.Empty)
                {
                    foundOne = true;
                }
            }

            if (!m_isFormInitialized)
            {
                // add/remove those default styles before calling
                // setStylesEnabledStates()
                //
                if (!foundOne)
                {
                    this.listViewStyles.Items.Clear();
                }

                // Before initialization, the checkbox reflects whether any style has run lengths.
                this.checkBoxDefineStyles.Checked = foundOne;
            }

            this.setStylesEnabledStates();
        }

        /// <summary>
        /// Retrieves the FontMaps rowstrings from the Document.
        /// </summary>
        internal string[] GetFontMapRowStringsFromDocument(int instanceArrayIndex)
        {
            // Returns four strings for FontMaps[instanceArrayIndex]: the source font, the hardware
            // font, kerning and size ratio.
            IECInstance instance = MyApp.Doc.Instance;
            string[] r = new string[4];

            string enclosingPath = String.Format("FontMaps[{0}].", instanceArrayIndex);
            IECPropertyValue propValue;

            // 0
            propValue = instance.GetPropertyValue(enclosingPath + "HwFontName");
            // A missing hardware font name or the literal "USE GDI" means all TrueType fonts are
            // drawn as GDI text, so both entries get localized labels and the MicroStation font
            // properties are not read.
            if (propValue == null || propValue.IsNull || propValue.StringValue == "USE GDI")
            {
                r[0] = MyApp.GetLocalizedString("ALL_TTF");
                r[1] = MyApp.GetLocalizedString("GDIText");
            }
            else
            {
                r[1] = propValue.StringValue;

                propValue = instance.GetPropertyValue(enclosingPath + "MsFontName");
                if (propValue != null && !propValue.IsNull)
                {
                    // The keywords "ALL RSC", "ALL SHX" and "ALL TTF" are replaced by localized
                    // labels. The comparison is case-sensitive, so other spellings are shown as
                    // written.
                    if (String.Compare(propValue.StringValue, "ALL RSC") == 0)
                    {
                        r[0] = MyApp.GetLocalizedString("ALL_RSC");
                    }
                    else if (String.Compare(propValue.StringValue, "ALL SHX") == 0)
                    {
                        r[0] = MyApp.GetLocalizedString("ALL_SHX");
                    }
                    else if (String.Compare(propValue.StringValue, "ALL TTF") == 0)
                    {
                        r[0] = MyApp.GetLocalizedString("ALL_TTF");
                    }
                    else
                    {
                        r[0] = propValue.StringValue;
                    }
                }
                else
                {
                    // Without MsFontName, the MsFontNumbers string is shown. If neither is
                    // present, the entry stays null.
                    propValue = instance.GetPropertyValue(enclosingPath + "MsFontNumbers");
                    if (propValue != null && !propValue.IsNull)
                    {
                        r[0] = propValue.StringValue;
                    }
                }
            }

            // 2
            propValue = instance.GetPropertyValue(enclosingPath + "HwKern");
            if (propValue != null && !propValue.IsNull)
            {
                // Kerning is shown as an integer and the size ratio with "G6". Either entry stays
                // null when its property is absent.
                r[2] = propValue.IntValue.ToString();
            }

            // 3
            propValue = instance.GetPropertyValue(enclosingPath + "HwSizeRatio");
            if (propValue != null && !propValue.IsNull)
            {
                r[3] =  propValue.DoubleValue.ToString("G6");
            }

            return r;
        }

        /// <summary>
        /// Sets a given index FontMap ListView from document.
        /// </summary>
        internal void SetFontMapListIndexFromDocument(int listViewIndex)
        {
            // Get the "Tag" off the item to get the form index
            int tag = (int) listViewFontMaps.Items[listViewIndex].Tag;

            // The Tag selects the FontMaps array entry, so the item's position in the list does
            // not matter.
            string[] r = GetFontMapRowStringsFromDocument(tag);

            // The item must have four subitems, matching the array returned above.
            ListViewItem item = listViewFontMaps.Items[listViewIndex];

            item.SubItems[0].Text = r[0];
            item.SubItems[1].Text = r[1];
            item.SubItems[2].Text = r[2];
            item.SubItems[3].Text = r[3];
        }
        #endregion

    }
}
