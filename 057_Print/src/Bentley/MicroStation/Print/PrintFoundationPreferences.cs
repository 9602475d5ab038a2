/*
 * Exposes the native plot preferences block as typed properties, each one reading or writing one
 * int slot in that block. Booleans are stored as 1 or 0 and read as nonzero. A preference can be
 * fixed by a configuration variable named MS_PLT_ followed by its name in capitals.
 * ResetFromConfigVars copies those variables into the writable properties through reflection, and
 * the IsXxxCfgVarDefined properties report whether each variable has a value.
 */
using System;
using Bentley.MicroStation;

namespace Bentley.MicroStation.Print
    {
    using Ustn = Bentley.Ustn;

    public unsafe class PrintFoundationPreferences : MarshalByRefObject, IFoundationPreferences
        {
        #region PrintFoundationPreferences Members

        //	Constructors
        public PrintFoundationPreferences ()
            {
            // All properties work on this native block directly, so changes are seen by anything
            // else that holds the same block.
            m_preferences = Module1.mdlPlot_getPreferences ();
            }

        #endregion PrintFoundationPreferences Members


        #region PrintFoundationPreferences Properties
        /// <summary>Whether query (variable) print definitions are offered for source files.</summary>
        public bool EnableVariableDefinitionMode { get { return 0 != Slot (0); } set { Slot (0) = value ? 1 : 0; } }

        /// <summary>How print definitions are made from a design file's models (a PrintDefsCreationFromModelMode).</summary>
        public int PrintDefsCreationFromModelMode { get { return Slot (1); } set { Slot (1) = value; } }

        /// <summary>
        /// Like the others, this reads its slot as nonzero-is-true and writes 1 or 0; each
        /// property's slot index fixes where in the native block it lives.
        /// </summary>
        public bool EnableAutoOrientation { get { return 0 != Slot (2); } set { Slot (2) = value ? 1 : 0; } }

        public bool EnableAutoRotate { get { return 0 != Slot (3); } set { Slot (3) = value ? 1 : 0; } }

        public bool EnablePreserveScale { get { return 0 != Slot (4); } set { Slot (4) = value ? 1 : 0; } }

        public bool EnableScaleClipping { get { return 0 != Slot (5); } set { Slot (5) = value ? 1 : 0; } }

        public bool FormScalePriority { get { return 0 != Slot (6); } set { Slot (6) = value ? 1 : 0; } }

        public bool MaximizeOnNewPrintArea { get { return 0 != Slot (7); } set { Slot (7) = value ? 1 : 0; } }

        public bool SetLayoutFromSheet { get { return 0 != Slot (8); } set { Slot (8) = value ? 1 : 0; } }

        public bool SetPlotStyleTableFromSheet { get { return 0 != Slot (9); } set { Slot (9) = value ? 1 : 0; } }

        public bool IsEnableAutoOrientationCfgVarDefined { get { return IsCfgVarDefined ("EnableAutoOrientation"); } }

        public bool IsEnableAutoRotateCfgVarDefined { get { return IsCfgVarDefined ("EnableAutoRotate"); } }

        public bool IsEnablePreserveScaleCfgVarDefined { get { return IsCfgVarDefined ("EnablePreserveScale"); } }

        public bool IsEnableScaleClippingCfgVarDefined { get { return IsCfgVarDefined ("EnableScaleClipping"); } }

        public bool IsEnableVariableDefinitionModeCfgVarDefined { get { return IsCfgVarDefined ("EnableVariableDefinitionMode"); } }

        public bool IsFormScalePriorityCfgVarDefined { get { return IsCfgVarDefined ("FormScalePriority"); } }

        public bool IsMaximizeOnNewPrintAreaCfgVarDefined { get { return IsCfgVarDefined ("MaximizeOnNewPrintArea"); } }

        public bool IsPrintDefsCreationFromModelModeCfgVarDefined { get { return IsCfgVarDefined ("PrintDefsCreationFromModelMode"); } }

        public bool IsSetLayoutFromSheetCfgVarDefined { get { return IsCfgVarDefined ("SetLayoutFromSheet"); } }

        public bool IsSetPlotStyleTableFromSheetCfgVarDefined { get { return IsCfgVarDefined ("SetPlotStyleTableFromSheet"); } }

        /// <summary>The configuration variable that fixes a preference: MS_PLT_ and the preference's name in capitals.</summary>
        private static string CfgVarName (string preference)
            {
            // For example, "EnableAutoRotate" becomes "MS_PLT_ENABLEAUTOROTATE".
            return "MS_PLT_" + preference.ToUpperInvariant ();
            }

        private static bool IsCfgVarDefined (string preference)
            {
            // A variable that expands to an empty string counts as not defined.
            return !string.IsNullOrEmpty (Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar (CfgVarName (preference)));
            }

        /// <summary>Each preference a configuration variable defines takes its value (1 or true is on).</summary>
        public void ResetFromConfigVars ()
            {
            // Only public properties are visited, and read-only ones such as the
            // IsXxxCfgVarDefined flags get a null value and are skipped.
            foreach (System.Reflection.PropertyInfo property in GetType ().GetProperties ())
                {
                // The property's own name forms the variable name, so renaming a property changes
                // which variable it reads.
                string value = property.CanWrite ? Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar (CfgVarName (property.Name)) : null;
                if (string.IsNullOrEmpty (value))
                    continue;
                value = value.Trim ();
                if (typeof (bool) == property.PropertyType)
                    property.SetValue (this, "1" == value || "true".Equals (value, StringComparison.OrdinalIgnoreCase), null);
                else if (typeof (int) == property.PropertyType)
                    {
                    int number;
                    // A value that does not parse as an int leaves that property unchanged.
                    if (int.TryParse (value, out number))
                        property.SetValue (this, number, null);
                    }
                }
            }

        /// <summary>The preferences live in the native preferences block: they are kept for the session.</summary>
        public void Save ()
            {
            }

        /// <summary>A preference's slot in the native preferences block (an int each, in the order above).</summary>
        private ref int Slot (int index)
            {
            // The block is treated as a flat array of ints, so Slot(3) is the fourth int after the
            // pointer.
            return ref ((int*) m_preferences)[index];
            }
        #endregion PrintFoundationPreferences Properties


        #region PrintFoundationPreferences Private Members

        /// <summary>
        /// Obtained from mdlPlot_getPreferences in the constructor and never freed by this class.
        /// </summary>
        private Ustn.Plot.IPlotPreferences*   m_preferences;    //  C++ Preferences class
        #endregion PrintFoundationPreferences Private Members

        } // end PrintFoundationPreferences class
    } // end Bentley.MicroStation.Print namespace
