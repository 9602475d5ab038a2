using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Globalization;

using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.Elements;


namespace Bentley.PrintPreparation
{
    /// <summary>
    /// Holds the scale list as static state filled once by the static constructor, so every caller
    /// shares the same list for the process lifetime.
    /// </summary>
    public class ScaleList
    {
        #region members

        private static List<Scale> scales = new List<Scale>();
        private static bool isStandardList;

        #endregion

        #region methods

        /// <summary>
        /// Expands a configuration variable.
        /// </summary>
        ///<param name="cfgVarName">The name of the configuration variable to expand further.</param>
        ///<returns>A pointer to the expanded configuration variable. Use mdlSystem_freeCfgVarBuffer to delete this buffer.</returns>
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_getExpandedCfgVar")]
        static extern IntPtr mdlSystem_getExpandedCfgVar(string cfgVarName);

        /// <summary>
        /// Frees memory returned by mdlSystem_getExpandedCfgVar.
        /// </summary>
        ///<param name="ptr">A pointer to free</param>
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_freeCfgVarBuffer")]
        static extern void mdlSystem_freeCfgVarBuffer(IntPtr ptr);

        ///<summary>
        /// @description Gets the unit for a standard unit measure.
        ///</summary>
        ///<param name="unitInfo">Gets the standard unit.</param>
        ///<param name="measureValue">Number of the standard unit.</param>
        ///<returns>SUCCESS if successful.</returns>
        [DllImport("ustation.dll", EntryPoint = "mdlUnits_getStandard")]
        static extern int mdlUnits_getStandard(ref UnitInfo unitInfo, int measureValue);

        /// <summary>
        /// Retrieves the conversionfactor for two units.
        /// The two units to be converted must be either both angular or both linear (not a mix).
        /// </summary>
        /// <param name="factor">Gets the numeric conversion factor.</param>
        ///<param name="unitInfoA">From Unit.</param>
        ///<param name="unitInfoB">To Unit.</param>
        ///<returns>SUCCESS if successful.</returns>
        [DllImport("ustation.dll", EntryPoint = "mdlUnits_getConversionFactor")]
        static extern int mdlUnits_getConversionFactor(ref double factor, ref UnitInfo unitInfoA, ref UnitInfo unitInfoB);

        /// <summary>
        /// @description Gets the current scale list
        /// </summary>
        /// <returns>Current scale list</returns>
        public static IList<Scale> GetScaleList()
        {
            return scales;
        }

        /// <summary>
        /// @description Get status about the loaded scalelist (are we using a standard list or are we using a customizable list)
        /// </summary>
        /// <returns>True if a standard list is loaded</returns>
        public static bool IsStandardList()
        {
            return isStandardList;
        }

        #endregion

        #region construction

        /// <summary>
        /// Runs once on first use; if the configured file is missing or the variable is unset, the
        /// fixed standard list is loaded instead.
        /// </summary>
        static ScaleList()
        {
            // Get "MS_GEOXFM_BORDER_SCALE_DOMAINLIST_FILE" value from mdl api
            IntPtr p = mdlSystem_getExpandedCfgVar("MS_GEOXFM_BORDER_SCALE_DOMAINLIST_FILE");
            // A zero pointer gives a null string here, and File.Exists returns false for null, so
            // an unset variable falls through to the standard list.
            string scaleFile = Marshal.PtrToStringAnsi(p);
            // Free memory allocated in mdlSystem_getExpandedCfgVar
            if (p != IntPtr.Zero)
            {
                // The buffer is freed only after it has been copied into a managed string, since
                // reading it later would touch released memory.
                mdlSystem_freeCfgVarBuffer(p);
            }
            //Read the scalelist file
            ReadList(scaleFile);	
        }

        #endregion

        #region private methods

        /// <summary>
        /// Retrieve the internal format-ID
        /// </summary>
        /// <param name="formatName">Format name</param>
        /// <returns>Format-ID</returns>
        static private int GetFormatNumber(string formatName)
        {
            // Unknown names give 0, which is passed straight on to mdlUnits_getStandard, so the
            // matching here is case-sensitive and exact.
            if (formatName == "Miles")
                return 1050;       // Linear 
            if (formatName == "Yards")
                return 1075;
            if (formatName == "Feet" || formatName == "FT" || formatName == "'")
                return 1100;
            if (formatName == "IN" || formatName == "Inches" || formatName == "\"")
                return 1125;
            if (formatName == "Mils")
                return 1150;
            if (formatName == "MicroInches")
                return 1175;
            if (formatName == "Kilometers")
                return 2050;
            if (formatName == "Meters")
                return 2075;
            if (formatName == "Centimeters")
                return 2100;
            if (formatName == "Millimeters")
                return 2125;
            if (formatName == "Micrometers")
                return 2150;
            return 0;
        }

        /// <summary>
        /// Calculate the scale with the information from the scale-list. (Information from DgnUnitName and NumDgnUnits)
        /// </summary>
        /// <param name="scale">Scale</param>
        static private void CalculateScaleValue(Scale scale)
        {
            int paperUnit = 0;
            int dgnUnit = 0;

            paperUnit = GetFormatNumber(scale.PaperUnitName);
            dgnUnit = GetFormatNumber(scale.DgnUnitName);

            UnitInfo paperUnitInfo = new UnitInfo();
            // These buffers are not passed to the unit calls, which take the structs by reference.
            int size = Marshal.SizeOf(paperUnitInfo);
            IntPtr pPaper = Marshal.AllocHGlobal(size);

            UnitInfo dgnUnitInfo = new UnitInfo();
            size = Marshal.SizeOf(dgnUnitInfo);
            IntPtr pdgn = Marshal.AllocHGlobal(size);

            // The status codes of the unit calls are not checked, so an unknown unit still reaches
            // the division below.
            int success = ScaleList.mdlUnits_getStandard(ref paperUnitInfo, paperUnit);
            success = ScaleList.mdlUnits_getStandard(ref dgnUnitInfo, dgnUnit);

            double conversionfactor = 0;
            success = ScaleList.mdlUnits_getConversionFactor(ref conversionfactor, ref paperUnitInfo, ref dgnUnitInfo);
            // Design units per paper unit after converting paper units into design units; e.g. 1
            // Millimeters paper to 1 Meters design gives a factor of 0.001 and a value of 1 / (1 *
            // 0.001) = 1000. A zero paper count or factor yields infinity or NaN rather than an
            // exception.
            scale.ScaleValue = scale.NumDgnUnits / (scale.NumPaperUnits * conversionfactor);
        }

        /// <summary>
        /// @description Returns the display-text for the scale
        /// </summary>
        /// <param name="value">Absolute scale</param>
        /// <returns>Text display for the scale</returns>
        public static string GetScaleText(double value)
        {
            // Zero is rejected because the relative comparison below divides by the value.
            if (value == 0)
                return null;

            foreach (Scale scale in ScaleList.scales)
            {
                // Matches within 0.1% relative difference, so 999.5 still finds a 1000 entry; the
                // first match in list order wins.
                if (Math.Abs((scale.ScaleValue - value) / value) < 0.001)
                {
                    return scale.DisplayName;
                }
            }
            return null;
        }

        /// <summary>
        /// Read the scale list
        /// </summary>
        /// <param name="fileName">Filename with path</param>
        static private void ReadList(string fileName)
        {
            // A missing file is not an error; it selects the fixed standard list.
            if (File.Exists(fileName))
            {
                //XML file
                isStandardList = false;
                XmlDocument myDoc = new XmlDocument();
                // Disables resolution of external DTDs and entities while loading the file.
                myDoc.XmlResolver = null;
                try
                {
                    myDoc.Load(fileName);
                }
                catch (Exception ex)
                {
                    // Rethrowing this way resets the stack trace of the load failure.
                    throw ex;
                }
                // Numbers are parsed with German culture after turning points into commas, so
                // "2.5" reads as 2.5 whatever the machine culture is. A value already written with
                // a comma stays as it is.
                CultureInfo commaCulture = CultureInfo.GetCultureInfo("de-DE");
                foreach (XmlElement node in myDoc.SelectNodes("/Scales/scale"))
                {
                    Scale scale = new Scale();
                    try
                    {
                        // A missing attribute makes SelectSingleNode return null, and the
                        // resulting exception is wrapped as an XML file error, so one bad entry
                        // aborts the whole load.
                        scale.DisplayName = node.SelectSingleNode("@DisplayName").Value;
                        scale.Name = node.SelectSingleNode("@name").Value;
                        scale.PaperUnitName = node.SelectSingleNode("@PaperUnitName").Value;
                        scale.NumPaperUnits = Convert.ToDouble(node.SelectSingleNode("@NumPaperUnits").Value.Replace('.', ','), commaCulture);
                        scale.DgnUnitName = node.SelectSingleNode("@DgnUnitName").Value;
                        scale.NumDgnUnits = Convert.ToDouble(node.SelectSingleNode("@NumDgnUnits").Value.Replace('.', ','), commaCulture);

                        ScaleList.CalculateScaleValue(scale);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error in XML-file", ex);
                    }

                    // Entries are added in file order, which decides which one GetScaleText
                    // returns when two values match.
                    scales.Add(scale);
                }
            }
            else
            {
                isStandardList = true;

                // Standard scales
                foreach (string displayValue in new string[] { "100", "200", "500", "1000", "2000", "2500", "5000", "10000" })
                {
                    Scale scale = new Scale();
                    scale.DisplayName = displayValue;
                    scale.Name = displayValue;
                    scale.NumDgnUnits = Convert.ToDouble(displayValue);
                    scale.NumPaperUnits = Convert.ToDouble(displayValue);
                    scale.DgnUnitName = "Feet";
                    scale.PaperUnitName = "Feet";
                    scale.ScaleValue = Convert.ToDouble(displayValue);
                    scales.Add(scale);
                }
            }
        }

        #endregion

        #region UnitInfo structure

        /// <summary>
        /// Unit description used by mdlUnits_getStandard and mdlUnits_getConversionFactor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct UnitInfo
        {
            public UnitFlags flags;
            public double numerator;
            public double denominator;
            /// <summary>
            /// The label is a fixed 32-element inline array, so any array assigned here must have
            /// exactly that length to marshal.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] label;

            public UnitInfo(UnitFlags flags, double numerator, double denominator, char[] label)
            {
                this.flags = flags;
                this.numerator = numerator;
                this.denominator = denominator;
                this.label = label;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct UnitFlags
        {
            public UInt32 reserved;
        }

        #endregion
    }
}
