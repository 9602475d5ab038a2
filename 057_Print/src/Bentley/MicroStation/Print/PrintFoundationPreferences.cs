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
            // Gets the plot preferences pointer from the native layer once, in the constructor.
            m_preferences = Module1.mdlPlot_getPreferences ();
            }

        #endregion PrintFoundationPreferences Members


        #region PrintFoundationPreferences Properties
        /// <summary>Whether query (variable) print definitions are offered for source files.</summary>
        public bool EnableVariableDefinitionMode { get; set; }

        /// <summary>How print definitions are made from a design file's models (a PrintDefsCreationFromModelMode).</summary>
        public int PrintDefsCreationFromModelMode { get; set; }

        public bool EnableAutoOrientation { get; set; }

        public bool EnableAutoRotate { get; set; }

        public bool EnablePreserveScale { get; set; }

        public bool EnableScaleClipping { get; set; }

        public bool FormScalePriority { get; set; }

        public bool MaximizeOnNewPrintArea { get; set; }

        public bool SetLayoutFromSheet { get; set; }

        public bool SetPlotStyleTableFromSheet { get; set; }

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
            return "MS_PLT_" + preference.ToUpperInvariant ();
            }

        private static bool IsCfgVarDefined (string preference)
            {
            return !string.IsNullOrEmpty (Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar (CfgVarName (preference)));
            }

        /// <summary>Each preference a configuration variable defines takes its value (1 or true is on).</summary>
        public void ResetFromConfigVars ()
            {
            foreach (System.Reflection.PropertyInfo property in GetType ().GetProperties ())
                {
                if (!property.CanWrite || !IsCfgVarDefined (property.Name))
                    continue;
                string value = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar (CfgVarName (property.Name)).Trim ();
                if (typeof (bool) == property.PropertyType)
                    property.SetValue (this, "1" == value || "true".Equals (value, StringComparison.OrdinalIgnoreCase), null);
                else if (typeof (int) == property.PropertyType)
                    {
                    int number;
                    if (int.TryParse (value, out number))
                        property.SetValue (this, number, null);
                    }
                }
            }

        /// <summary>The preferences are kept for the session.</summary>
        public void Save ()
            {
            }
        #endregion PrintFoundationPreferences Properties


        #region PrintFoundationPreferences Private Members

        private Ustn.Plot.IPlotPreferences*   m_preferences;    //  C++ Preferences class
        #endregion PrintFoundationPreferences Private Members

        } // end PrintFoundationPreferences class
    } // end Bentley.MicroStation.Print namespace
