using Bentley.ECObjects.Instance;
using Bentley.Geometry;
using Bentley.MicroStation.Print;
using Units = Bentley.Print.Units;

namespace PrinterConfigurationEditor
{
    // an instance of this class can store an in-memory representation of the
    // ECInstance which corresponds to a single printer configuration file.

    /// <summary>
    /// Document class.
    /// </summary>
    /// <remarks>
    /// handles all the in-memory configuration related stuff
    /// </remarks>
    internal sealed class MyDocument
    {
        /// <summary>
        /// InstanceListSet
        /// </summary>
        private ECInstanceListSet m_instanceListSet;

        /// <summary>
        /// InstanceList
        /// </summary>
        private ECInstanceList m_instanceList;

        /// <summary>
        /// Instance
        /// </summary>
        private IECInstance m_instance;

        /// <summary>
        /// FileBaseName
        /// </summary>
        private string m_fileBaseName;

        /// <summary>
        /// File Hfs
        /// </summary>
        private string m_fileHfs;

        /// <summary>
        /// Printer driver
        /// </summary>
        private PrinterDriver m_driver;

        /// <summary>
        /// Printer driver string
        /// </summary>
        private string m_driverStr;

        /// <summary>
        /// IsUntitled flag
        /// </summary>
        private bool m_isUntitled;

        /// <summary>
        /// ReadOnly flag
        /// </summary>
        private bool m_isReadOnly;

        /// <summary>
        /// Dirty flag
        /// </summary>
        private bool m_isDirty;


        /// <summary>
        /// dpi used to convert ECProperties between Quality and DPI representations
        /// </summary>
        private double m_dpi;


        /// <summary>
        /// The InstanceListSet
        /// </summary>
        internal ECInstanceListSet InstanceListSet
        {
            get { return m_instanceListSet; }
        }


        /// <summary>
        /// The instance
        /// </summary>
        internal IECInstance Instance
        {
            get { return m_instance; }
        }


        /// <summary>
        /// The filename part of the FileHfs
        /// </summary>
        internal string FileBaseName
        {
            get { return m_fileBaseName; }
        }


        /// <summary>
        /// The full filename 
        /// </summary>
        internal string FileHfs
        {
            get { return m_fileHfs; }
        }


        /// <summary>
        /// The driver
        /// </summary>
        internal PrinterDriver PrinterDriver
        {
            get { return m_driver; }
        }


        /// <summary>
        /// The driver string
        /// </summary>
        internal string DriverStr
        {
            get { return m_driverStr; }
        }


        /// <summary>
        /// whether the document is loaded
        /// </summary>
        internal bool IsLoaded
        {
            get
            {
                if (null == m_instance)
                    return false;

                return true;
            }
        }


        /// <summary>
        /// whether the document is read-only
        /// </summary>
        internal bool IsReadOnly
        {
            get { return m_isReadOnly; }
        }


        /// <summary>
        /// whether the document is untitled (not saved to a file)
        /// </summary>
        internal bool IsUntitled
        {
            get { return m_isUntitled; }
        }


        /// <summary>
        /// whether the document has unsaved changes
        /// </summary>
        internal bool IsDirty
        {
            get { return m_isDirty; }
        }


        // local constructor
        internal MyDocument()
        {
            m_instanceList = new ECInstanceList();

            m_instanceListSet = new ECInstanceListSet();
            m_instanceListSet.Add(m_instanceList);
        }


        internal bool New(PrinterDriver driver)
        {
            // create a new ECInstance of the appropriate class for the driver
            IECInstance instance = PrinterConfigurationUtil.CreateNewInstanceForDriver(driver, true);
            if (null == instance)
                return false;

            m_instance = instance;
            m_isUntitled = true;
            m_isReadOnly = false;
            m_fileHfs = string.Empty;
            m_fileBaseName = string.Empty;

            InitFromInstance();
            // The dirty flag is cleared after InitFromInstance, so the normalization edits that
            // InitFromInstance makes do not mark a fresh document as changed. This also hooks up
            // change tracking only after those edits.
            ClearDirtyFlag();

            return true;
        }


        // load document from file and return whether successful
        internal bool OpenFile(string fileLfs)
        {
            string fileHfs = PrinterConfigurationUtil.FindPrnCfgFileHfs(fileLfs);

            // attempt to read the printer configuration from the specified file
            string errMsg = string.Empty;
            IECInstance instance = null;
            // When the file cannot be found, instance stays null, so the failure path below
            // reports it.
            if (null != fileHfs)
                instance = PrinterConfigurationUtil.ReadInstanceFromFile(fileHfs, true, out errMsg);

            if (null == instance)
            {
                if (MyApp.IsMainFormOpen)
                {
                    string messageFormat = MyApp.GetLocalizedString("CannotOpenPrinterConfigurationFile");
                    string message = string.Format(messageFormat, fileLfs);
                    if ((null != errMsg) && (errMsg.Length > 0))
                    {
                        message += "\n\n";
                        message += errMsg;
                    }
                    System.Windows.Forms.MessageBox.Show(message, MyApp.GetLocalizedString("AppTitle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

                return false;
            }

            m_instance = instance;
            m_isReadOnly = false;
            m_isUntitled = false;
            m_fileHfs = fileHfs;

            SetFileBaseNameFromHfs();

            int rc = PrinterConfigurationUtil.CheckInstanceVersion(instance);
            // A CheckInstanceVersion result of 0 means a bad version and 2 means a newer version.
            // Both open the document read-only, and only the newer version shows a warning.
            if (0 == rc) // bad version
            {
                m_isReadOnly = true;
            }
            else if (2 == rc) // newer version
            {
                m_isReadOnly = true;
                if (MyApp.IsMainFormOpen)
                {
                    string messageFormat = MyApp.GetLocalizedString("NewerSchemaWarning");
                    string message = string.Format(messageFormat, m_fileHfs);
                    System.Windows.Forms.MessageBox.Show(message, MyApp.GetLocalizedString("AppTitle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }

            InitFromInstance();
            ClearDirtyFlag();

            // if it contains an unknown driver, show a warning and make it readonly
            if (PrinterDriver.Unknown == m_driver)
            {
                if (MyApp.IsMainFormOpen)
                {
                    string messageFormat = MyApp.GetLocalizedString("UnknownDriverWarning");
                    string message = string.Format(messageFormat, m_fileHfs, m_driverStr);
                    System.Windows.Forms.MessageBox.Show(message, MyApp.GetLocalizedString("AppTitle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }

                m_isReadOnly = true;
            }

            // if the file is read-only, then so is our copy of it
            if (!m_isReadOnly)
            {
                System.IO.FileAttributes fileAttributes = System.IO.File.GetAttributes(m_fileHfs);
                if (System.IO.FileAttributes.ReadOnly == (fileAttributes & System.IO.FileAttributes.ReadOnly))
                    m_isReadOnly = true;
            }

            return true;
        }


        // initialize many things from the printer instance
        // NOTE: this does not clear the dirty flag
        private void InitFromInstance()
        {
            // prepare the instance list
            m_instanceList.Clear();
            // The list holds MyApp.Doc.Instance, not m_instance, so this is only correct when this
            // object is MyApp.Doc and m_instance was assigned before the call, as New and OpenFile
            // both do.
            m_instanceList.Add(MyApp.Doc.Instance);

            // initialize driver and related stuff
            IECPropertyValue propVal = m_instance.GetPropertyValue("Driver");
            m_driverStr = propVal.StringValue;

            m_driver = PrinterConfigurationUtil.GetDriverFromInstance(m_instance);

            // prepare resolution stuff
            StoreDocumentResolution();

            // convert instance if necessary
            PrepareInstanceForEditing();
        }


        // clear the dirty flag
        internal void ClearDirtyFlag()
        {
            // The title is refreshed only when the flag actually changes, which avoids redundant
            // title updates.
            bool oldDirty = m_isDirty;
            m_isDirty = false;
            if (oldDirty != m_isDirty)
            {
                if (MyApp.IsMainFormOpen)
                    MyApp.Form.SetTitle();
            }

            if (null == m_instance)
                return;

            // connect our event handlers
            m_instance.ClearInstanceChangedEvents();
            m_instance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(PropertyValueChangedHandler);
            ((ECInstance)m_instance).ECArrayCountChanged += new ECArrayCountChangedHandler(ArrayCountChangedHandler);
        }


        // set the dirty flag
        private void SetIsDirty()
        {
            bool oldDirty = m_isDirty;
            m_isDirty = true;
            if (oldDirty != m_isDirty)
            {
                if (MyApp.IsMainFormOpen)
                    MyApp.Form.SetTitle();
            }
        }


        // event handler
        private void PropertyValueChangedHandler(object sender, ECPropertyValueChangedEventArgs arg)
        {
            SetIsDirty();
        }


        // event handler
        private void ArrayCountChangedHandler(object sender, ECArrayCountChangedEventArgs arg)
        {
            SetIsDirty();
        }


        // initialize the resolution
        private void StoreDocumentResolution()
        {
            // This default applies whenever the instance has no usable resolution: the property is
            // missing or null, x is zero (which avoids a division by zero below), or the units are
            // missing or null.
            m_dpi = 300; // default

            IECPropertyValue resValPoint = m_instance["ResolutionDotsPerUnit"];
            if ((null == resValPoint) || (resValPoint.IsNull))
                return;

            DPoint3d resPoint = (DPoint3d)resValPoint.NativeValue;
            // A zero x would make 1 / resPoint.x infinite, so the default 300 dpi is kept instead.
            if (0 == resPoint.x)
                return;

            IECPropertyValue resValUnits = m_instance["ResolutionUnits"];
            if ((null == resValUnits) || (resValUnits.IsNull))
                return;

            Units resUnits = (Units)resValUnits.IntValue;

            // The resolution is dots per ResolutionUnits. Converting one dot's size to inches and
            // inverting gives dots per inch. For example, 11.811 dots per millimeter makes one dot
            // 0.0847 mm, which is about 0.00333 in, giving about 300 dpi. ConvertUnits itself
            // reads m_dpi, which is 300 at this point, but the default cancels out because it is
            // multiplied in and then divided back out.
            m_dpi = 1 / ConvertUnits(1 / resPoint.x, resUnits, Units.Inches);
        }


        // replace the specified quality property with one for corresponding physical DPI
        private void ReplaceQualityPropertyWithDPI(string qualityAccessString, string dpiAccessString)
        {
            IECPropertyValue qualityValue = m_instance.GetPropertyValue(qualityAccessString);
            if ((null == qualityValue) || (qualityValue.IsNull))
                return;

            // Quality is a percentage of the document resolution. For example, a quality of 50 at
            // 300 dpi stores 150 DPI. Negative results are clamped to 0.
            double dpi = qualityValue.DoubleValue * 0.01 * m_dpi;
            if (dpi < 0)
                dpi = 0;

            m_instance[dpiAccessString].DoubleValue = dpi;
            // The quality property is nulled so that only one of the pair holds a value. The
            // property that is not null tells which representation is in use.
            m_instance[qualityAccessString].SetToNull();
        }


        // replace the specified DPI property with one for corresponding quality
        private void ReplaceDPIPropertyWithQuality(string qualityAccessString, string dpiAccessString)
        {
            IECPropertyValue dpiValue = m_instance.GetPropertyValue(dpiAccessString);
            if ((null == dpiValue) || (dpiValue.IsNull))
                return;

            // This is the inverse of ReplaceQualityPropertyWithDPI. For example, 150 DPI at 300
            // dpi gives a quality of 50. The result is clamped to 0..100 because quality is a
            // percentage, so any DPI above the document resolution is lost.
            double quality = (dpiValue.DoubleValue / m_dpi) * 100;
            if (quality < 0)
                quality = 0;
            else if (quality > 100)
                quality = 100;

            m_instance[qualityAccessString].DoubleValue = quality;
            m_instance[dpiAccessString].SetToNull();
        }


        // convert instance if necessary
        private void PrepareInstanceForEditing()
        {
            // The unit conversions run before the Quality/DPI swap. Both rely on m_dpi, which
            // StoreDocumentResolution must already have set.
            PrepareFormsForEditing();
            PrepareColorMapsForEditing();
            PrepareWeightMapsForEditing(false);
            PrepareStylesForEditing();


            // now prepare the resolution-dependent properties that have Quality vs. DPI versions
            if ((PrinterDriver.PostScriptFile == m_driver) || (PrinterDriver.PcxFile == m_driver))
            {
                // for PCX and PostScript we want to store DPI in the instance
                ReplaceQualityPropertyWithDPI("RasterParametersQuality", "RasterParametersDPI");
                ReplaceQualityPropertyWithDPI("RasterizedParametersQuality", "RasterizedParametersDPI");
                ReplaceQualityPropertyWithDPI("OleParametersQuality", "OleParametersDPI");
            }
            else
            {
                // for all other drivers we want to store Quality in the instance
                ReplaceDPIPropertyWithQuality("RasterParametersQuality", "RasterParametersDPI");
                ReplaceDPIPropertyWithQuality("RasterizedParametersQuality", "RasterizedParametersDPI");
                ReplaceDPIPropertyWithQuality("OleParametersQuality", "OleParametersDPI");
            }
        }


        // convert forms to inches or millimeters if necessary
        private void PrepareFormsForEditing()
        {
            // get the forms array
            IECPropertyValue formsPropVal = m_instance.GetPropertyValue("Forms");
            if ((null == formsPropVal) || (formsPropVal.IsNull))
                return;

            IECValueContainer forms = formsPropVal.ContainedValues;
            if (null == forms)
                return;

            // for each form in the array
            System.Collections.IEnumerator formEnumerator = forms.GetEnumerator(false);
            while ((null != formEnumerator) && formEnumerator.MoveNext())
            {
                IECPropertyValue formPropVal = (IECPropertyValue)formEnumerator.Current;
                if ((null == formPropVal) || (formPropVal.IsNull))
                    continue;

                // get the unit access strings
                string basePath = string.Format("Forms[{0}].", formPropVal.ArrayIndex);
                string formUnitsAccessString = string.Concat(basePath, "Units");
                string formSizeXAccessString = string.Concat(basePath, "Size.X");
                string formSizeYAccessString = string.Concat(basePath, "Size.Y");
                string marginLeftAccessString = string.Concat(basePath, "Margins.Left");
                string marginBottomAccessString = string.Concat(basePath, "Margins.Bottom");
                string marginRightAccessString = string.Concat(basePath, "Margins.Right");
                string marginTopAccessString = string.Concat(basePath, "Margins.Top");

                // get the units property
                formPropVal = m_instance.GetPropertyValue(formUnitsAccessString);
                // Units is read without a null check, so every non-null form is expected to carry
                // a Units value.
                Units origUnits = (Units)formPropVal.IntValue;

                // if it's neither inches nor millimeters, then convert it
                if ((Units.Inches != origUnits) && (Units.Millimeters != origUnits))
                {
                    // feet become inches, everything else becomes millimeters
                    Units newUnits = (Units.Feet == origUnits) ? Units.Inches : Units.Millimeters;

                    // store the new units
                    m_instance[formUnitsAccessString].IntValue = (int)newUnits;

                    // convert and store the form's width
                    formPropVal = m_instance.GetPropertyValue(formSizeXAccessString);
                    formPropVal.DoubleValue = ConvertUnits(formPropVal.DoubleValue, origUnits, newUnits);
                    if (formPropVal.DoubleValue < 0)
                        formPropVal.DoubleValue = 0;

                    // convert and store the form's height
                    formPropVal = m_instance.GetPropertyValue(formSizeYAccessString);
                    formPropVal.DoubleValue = ConvertUnits(formPropVal.DoubleValue, origUnits, newUnits);
                    if (formPropVal.DoubleValue < 0)
                        formPropVal.DoubleValue = 0;

                    // convert and store the form's left margin
                    formPropVal = m_instance.GetPropertyValue(marginLeftAccessString);
                    // Size X and Y are converted unconditionally, but each margin is optional and
                    // is skipped when missing or null.
                    if ((null != formPropVal) && (!formPropVal.IsNull))
                    {
                        formPropVal.DoubleValue = ConvertUnits(formPropVal.DoubleValue, origUnits, newUnits);
                        if (formPropVal.DoubleValue < 0)
                            formPropVal.DoubleValue = 0;
                    }

                    // convert and store the form's bottom margin
                    formPropVal = m_instance.GetPropertyValue(marginBottomAccessString);
                    if ((null != formPropVal) && (!formPropVal.IsNull))
                    {
                        formPropVal.DoubleValue = ConvertUnits(formPropVal.DoubleValue, origUnits, newUnits);
                        if (formPropVal.DoubleValue < 0)
                            formPropVal.DoubleValue = 0;
                    }

                    // convert and store the form's right margin
                    formPropVal = m_instance.GetPropertyValue(marginRightAccessString);
                    if ((null != formPropVal) && (!formPropVal.IsNull))
                    {
                        formPropVal.DoubleValue = ConvertUnits(formPropVal.DoubleValue, origUnits, newUnits);
                        if (formPropVal.DoubleValue < 0)
                            formPropVal.DoubleValue = 0;
                    }

                    // convert and store the form's top margin
                    formPropVal = m_instance.GetPropertyValue(marginTopAccessString);
                    if ((null != formPropVal) && (!formPropVal.IsNull))
                    {
                        formPropVal.DoubleValue = ConvertUnits(formPropVal.DoubleValue, origUnits, newUnits);
                        if (formPropVal.DoubleValue < 0)
                            formPropVal.DoubleValue = 0;
                    }
                }
            }
        }


        // convert color maps to inches or millimeters if necessary
        private void PrepareColorMapsForEditing()
        {
            // All 256 color map slots are probed by index. The code relies on GetPropertyValue
            // returning null for absent entries rather than throwing an exception.
            for (int i = 0; i < 256; ++i)
            {
                // get printWidth properties
                string widthAccessString = string.Format("ColorMaps[{0}].PrintWidth", i);
                string unitsAccessString = string.Format("ColorMaps[{0}].PrintWidthUnits", i);

                // get the units, defaulting to Millimeters if it's not found or it's null
                Units origUnits = Units.Millimeters;
                IECPropertyValue propVal = m_instance.GetPropertyValue(unitsAccessString);
                if ((null != propVal) && (!propVal.IsNull))
                    origUnits = (Units)propVal.IntValue;

                // if it's not inches, millimeters or pixels, then convert it
                if ((Units.Inches != origUnits) && (Units.Millimeters != origUnits) && (Units.Pixels != origUnits))
                {
                    // get the width and convert it
                    propVal = m_instance.GetPropertyValue(widthAccessString);
                    if ((null != propVal) && (!propVal.IsNull))
                    {
                        double origValue = propVal.DoubleValue;

                        // feet become inches, everything else becomes millimeters
                        Units newUnits = (Units.Feet == origUnits) ? Units.Inches : Units.Millimeters;
                        double newValue = ConvertUnits(origValue, origUnits, newUnits);
                        if (newValue < 0)
                            newValue = 0;

                        // convert and store the units and width
                        m_instance[unitsAccessString].IntValue = (int)newUnits;
                        m_instance[widthAccessString].DoubleValue = newValue;
                    }
                }
            }
        }


        // convert weight maps to inches or millimeters if necessary
        // if createIfNecessary is true then create new instances where they are missing
        internal void PrepareWeightMapsForEditing(bool createIfNecessary)
        {
            // check to be sure weight maps exist, if not don't bother with them
            if (!createIfNecessary)
            {
                bool weightMapsExist = false;
                // Without createIfNecessary, a file with no weight maps is left untouched, so
                // merely opening such a file does not add weight map entries or make it dirty.
                for (int i = 0; i < 32; ++i)
                {
                    // get width properties
                    string widthAccessString = string.Format("WeightMaps[{0}].Width", i);
                    IECPropertyValue propVal = m_instance.GetPropertyValue(widthAccessString);

                    // Only a null property value counts as absent here. A present but null-valued
                    // width still counts as existing.
                    if (null != propVal)
                    {
                        weightMapsExist = true;
                        break;
                    }
                }

                if (!weightMapsExist)
                    return;
            }

            // look thru all the weight maps
            for (int i = 0; i < 32; ++i)
            {
                // get width properties
                string unitsAccessString = string.Format("WeightMaps[{0}].Units", i);
                string widthAccessString = string.Format("WeightMaps[{0}].Width", i);

                // get the units, defaulting to Pixels if it's not found or it's null
                Units origUnits;
                IECPropertyValue propVal = m_instance.GetPropertyValue(unitsAccessString);
                if ((null != propVal) && (!propVal.IsNull))
                    origUnits = (Units)propVal.IntValue;
                else
                {
                    // set the default units
                    origUnits = Units.Pixels;
                    // The write through the indexer creates the units entry when it is missing.
                    // This is how createIfNecessary fills in absent weight maps.
                    m_instance[unitsAccessString].IntValue = (int)origUnits;
                }

                // get the width, defaulting to the weight number if it's not found or it's null
                double origValue;
                propVal = m_instance.GetPropertyValue(widthAccessString);
                if ((null != propVal) && (!propVal.IsNull))
                    origValue = propVal.DoubleValue;
                else
                {
                    // set the default width
                    origUnits = Units.Pixels;
                    // Integer division gives default widths of 1,1,2,2,3,3,... for weights
                    // 0,1,2,3,4,5 (for example, (5+2)/2 = 3), expressed in pixels. The units are
                    // reset to pixels so that they match this default even when a non-pixel unit
                    // was stored.
                    origValue = (i + 2) / 2;
                    m_instance[unitsAccessString].IntValue = (int)origUnits;
                    m_instance[widthAccessString].DoubleValue = origValue;
                }

                // if units are not inches, millimeters or pixels, then convert them
                if ((Units.Inches != origUnits) && (Units.Millimeters != origUnits) && (Units.Pixels != origUnits))
                {
                    // feet become inches, everything else becomes millimeters
                    Units newUnits = (Units.Feet == origUnits) ? Units.Inches : Units.Millimeters;
                    double newValue = ConvertUnits(origValue, origUnits, newUnits);
                    if (newValue < 0)
                        newValue = 0;

                    // convert and store the units and width
                    m_instance[unitsAccessString].IntValue = (int)newUnits;
                    m_instance[widthAccessString].DoubleValue = newValue;
                }
            }
        }


        // convert styles to inches or millimeters if necessary
        private void PrepareStylesForEditing()
        {
            // Seven line style slots are processed. A style with no run lengths, or with none that
            // parse, has all three of its properties nulled so that no half-defined style remains.
            for (int i = 0; i < 7; ++i)
            {
                string basePath = string.Format("Styles[{0}].", i);
                string runLengthsAccessString = string.Concat(basePath, "RunLengths");
                string unitsAccessString = string.Concat(basePath, "Units");
                string noHardwareAccessString = string.Concat(basePath, "NoHardware");

                IECPropertyValue runLengthsPropVal = m_instance.GetPropertyValue(runLengthsAccessString);
                if ((null == runLengthsPropVal) || (runLengthsPropVal.IsNull))
                {
                    // nullify all properties for the style
                    m_instance[runLengthsAccessString].SetToNull();
                    m_instance[unitsAccessString].SetToNull();
                    m_instance[noHardwareAccessString].SetToNull();
                    continue;
                }

                // put the runlengths into an array so we can convert them
                int numRunLengths = 0;
                double[] runLengths = new double[32];
                // At most 32 run lengths are read, separated by spaces. Any extra values are
                // dropped when the string is rewritten below.
                numRunLengths = PrinterConfigurationUtil.GetDoubleArrayFromString(runLengthsPropVal.StringValue,
                    32, " ", true, runLengths);
                if (0 == numRunLengths)
                {
                    // nullify all properties for the style
                    m_instance[runLengthsAccessString].SetToNull();
                    m_instance[unitsAccessString].SetToNull();
                    m_instance[noHardwareAccessString].SetToNull();
                    continue;
                }

                // get the units, defaulting to Millimeters if it's not found or it's null
                Units origUnits = Units.Millimeters;
                IECPropertyValue unitsPropVal = m_instance.GetPropertyValue(unitsAccessString);
                if ((null != unitsPropVal) && (!unitsPropVal.IsNull))
                    origUnits = (Units)unitsPropVal.IntValue;

                // if it's not inches, millimeters or pixels, then convert it
                if ((Units.Inches != origUnits) && (Units.Millimeters != origUnits) && (Units.Pixels != origUnits))
                {
                    // feet become inches, everything else becomes millimeters
                    Units newUnits = (Units.Feet == origUnits) ? Units.Inches : Units.Millimeters;

                    // convert all runlengths and put them into a single string
                    string newRunLengthsString = string.Empty;
                    for (int j = 0; j < numRunLengths; ++j)
                    {
                        runLengths[j] = ConvertUnits(runLengths[j], origUnits, newUnits);
                        if (runLengths[j] < 0)
                            runLengths[j] = 0;
                        // Each value is written with six significant digits, so the converted run
                        // lengths can lose precision compared with the source values.
                        newRunLengthsString += runLengths[j].ToString("G6");
                        if ((j + 1) < numRunLengths)
                            newRunLengthsString += " ";
                    }

                    // convert and store the units and width
                    m_instance[unitsAccessString].IntValue = (int)newUnits;
                    m_instance[runLengthsAccessString].StringValue = newRunLengthsString;
                }

                // if noHardware is null, then set it to its default value of false
                unitsPropVal = m_instance.GetPropertyValue(noHardwareAccessString);
                // unitsPropVal is reused here to hold the NoHardware value, not units.
                if ((null == unitsPropVal) || (unitsPropVal.IsNull))
                    m_instance[noHardwareAccessString].NativeValue = false;
            }
        }


        // resort the Forms array of the instance of the currently loaded file
        // to match the order of the form items in the Forms list view
        internal void ResortFormsArray()
        {
            // When the main form or the list is absent, or the list is empty, the array keeps its
            // current order.
            if ((!MyApp.IsMainFormOpen) || (null == MyApp.Form.listViewForms))
                return;

            int listViewCount = MyApp.Form.listViewForms.Items.Count;
            if (0 == listViewCount)
                return;

            // get an array of the indices from the list view
            int[] indexArray = new int[listViewCount];
            for (int i = 0; i < listViewCount; ++i)
            {
                // Each list view item's Tag must hold the item's original array index as an int,
                // or the cast throws. The resulting array maps each new position to an old index.
                indexArray[i] = (int)MyApp.Form.listViewForms.Items[i].Tag;
            }

            PrinterConfigurationUtil.ResortFormsArray(m_instance, indexArray, listViewCount);

            return;
        }


        // resort the FontMaps array of the instance of the currently loaded file
        // to match the order of the fontmap items in the FontMaps list view
        internal void ResortFontMapsArray()
        {
            if ((!MyApp.IsMainFormOpen) || (null == MyApp.Form.listViewFontMaps))
                return;

            int listViewCount = MyApp.Form.listViewFontMaps.Items.Count;
            if (0 == listViewCount)
                return;

            // get an array of the indices from the list view
            int[] indexArray = new int[listViewCount];
            for (int i = 0; i < listViewCount; ++i)
            {
                indexArray[i] = (int)MyApp.Form.listViewFontMaps.Items[i].Tag;
            }

            PrinterConfigurationUtil.ResortFontMapsArray(m_instance, indexArray, listViewCount);

            return;
        }


        // resort the Programs array of the instance of the currently loaded file
        // to match the order of the script items in the Programs list view
        internal void ResortProgramsArray()
        {
            if ((!MyApp.IsMainFormOpen) || (null == MyApp.Form.listViewPrograms))
                return;

            int listViewCount = MyApp.Form.listViewPrograms.Items.Count;
            if (0 == listViewCount)
                return;

            // get an array of the indices from the list view
            int[] indexArray = new int[listViewCount];
            for (int i = 0; i < listViewCount; ++i)
            {
                indexArray[i] = (int)MyApp.Form.listViewPrograms.Items[i].Tag;
            }

            PrinterConfigurationUtil.ResortProgramsArray(m_instance, indexArray, listViewCount);

            return;
        }


        // prepare the loaded instance for writing back to disk
        private bool PrepareInstanceForWriting()
        {
            if (null == m_instance)
                return false;

            // prepare the forms
            ResortFormsArray();
            ResortFontMapsArray();
            ResortProgramsArray();


            // validate the instance before attempting to save it
            string errMsg;
            if (!PrinterConfigurationUtil.ValidateInstance(m_instance, out errMsg))
            {
                if (MyApp.IsMainFormOpen)
                {
                    string message = MyApp.GetLocalizedString("InvalidCurrentPrinterConfiguration");
                    if ((null != errMsg) && (errMsg.Length > 0))
                    {
                        message += "\n\n";
                        message += errMsg;
                    }
                    System.Windows.Forms.MessageBox.Show(message, MyApp.GetLocalizedString("AppTitle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

                return false;
            }

            return true;
        }


        // save loaded instance to file
        internal bool SaveAsPrnCfgFile(string fileHfs)
        {
            if (null == m_instance)
                return false;

            if (!PrepareInstanceForWriting())
                return false;

            if (!PrinterConfigurationUtil.WriteInstanceToPrnCfgFile(m_instance, fileHfs, true))
                return false;

            // Saving under a new name clears read-only and untitled, because the document is now
            // backed by the written file.
            m_isReadOnly = false;
            m_isUntitled = false;
            m_fileHfs = fileHfs;

            SetFileBaseNameFromHfs();

            ClearDirtyFlag();

            return true;
        }


        // save current loaded instance's Schema to file
        internal bool WriteSchemaFile(string fileHfs)
        {
            return PrinterConfigurationUtil.WriteSchemaFile(fileHfs);
        }


        // convert from the specified units to pixels
        private double ConvertUnitsToPixels(double origValue, Units origUnits)
        {
            switch (origUnits)
            {
                case Units.Meters:
                    // Every unit goes through pixels at m_dpi and back, so the dpi cancels out
                    // between physical units. For example, 1 ft becomes 12 × 300 = 3600 px, which
                    // is 3600 / 300 = 12 in. Unknown units pass through unchanged.
                    return (origValue / 0.0254) * m_dpi;

                case Units.Decimeters:
                    return (origValue / 0.254) * m_dpi;

                case Units.Centimeters:
                    return (origValue / 2.54) * m_dpi;

                case Units.Millimeters:
                    return (origValue / 25.4) * m_dpi;

                case Units.TenthsOfMillimeters:
                    return (origValue / 254) * m_dpi;

                case Units.Feet:
                    return (origValue * 12) * m_dpi;

                case Units.Inches:
                    return origValue * m_dpi;

                default:
                    return origValue;
            }
        }


        // convert from pixels to the specified units
        private double ConvertPixelsToUnits(double origValue, Units newUnits)
        {
            switch (newUnits)
            {
                case Units.Meters:
                    return (origValue * 0.0254) / m_dpi;

                case Units.Decimeters:
                    return (origValue * 0.254) / m_dpi;

                case Units.Centimeters:
                    return (origValue * 2.54) / m_dpi;

                case Units.Millimeters:
                    return (origValue * 25.4) / m_dpi;

                case Units.TenthsOfMillimeters:
                    return (origValue * 254) / m_dpi;

                case Units.Feet:
                    return (origValue / 12) / m_dpi;

                case Units.Inches:
                    return origValue / m_dpi;

                default:
                    return origValue;
            }
        }


        // convert between units
        internal double ConvertUnits(double origValue, Units origUnits, Units newUnits)
        {
            if (origUnits == newUnits)
                return origValue;

            // Equal units return early. That keeps pixel-to-pixel values exact and avoids needless
            // floating-point rounding.
            return ConvertPixelsToUnits(ConvertUnitsToPixels(origValue, origUnits), newUnits);
        }


        // convert from ECProperty alpha value to percentage transparency
        internal static int GetTransparentPercentFromAlpha(int alpha)
        {
            // Alpha is mapped from 0..255 to a percentage, rounded to the nearest whole number.
            // For example, an alpha of 128 gives 50.
            return (int)((alpha / 255.0) * 100.0 + 0.5);
        }


        // convert from a percentage transparency to an ECProperty alpha value
        internal static int GetAlphaFromTransparentPercent(int transparentPercent)
        {
            // This is the inverse mapping with rounding. For example, 50% gives an alpha of 128. A
            // round trip back to alpha may not return the original value.
            return (int)(((double)transparentPercent / 100) * 255.0 + 0.5);
        }


        // initialize file base name from file's hfs
        private void SetFileBaseNameFromHfs()
        {
            m_fileBaseName = System.IO.Path.GetFileNameWithoutExtension(m_fileHfs);
        }
    }
}
