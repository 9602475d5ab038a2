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
        #endregion PrintFoundationPreferences Properties


        #region PrintFoundationPreferences Private Members

        private Ustn.Plot.IPlotPreferences*   m_preferences;    //  C++ Preferences class
        #endregion PrintFoundationPreferences Private Members

        } // end PrintFoundationPreferences class
    } // end Bentley.MicroStation.Print namespace
