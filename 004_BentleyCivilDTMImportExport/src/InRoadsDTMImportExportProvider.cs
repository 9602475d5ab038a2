/*
 * Connects the .dtm format to the terrain engine's import and export and adds feature-name
 * handling around both. Around each engine call it saves the standalone flag, forces it to 1 and
 * restores it afterwards. On import, a callback set beforehand through SetFeatureCallback is
 * registered with the engine, then released and cleared when the import ends. On export, names
 * staged by SetExportFeatureNames stay in the engine until ExportDTM clears them in its finally
 * block, so staging must be repeated before each export.
 */
using System;
using System.Collections.Generic;
using Bentley.Civil.DTM.Extension;
using Bentley.Civil.DTM;
using Bentley.Geometry;
using System.Runtime.InteropServices;
using Bentley.Civil.UI.Controls;
using Bentley.ECObjects.Instance;

namespace Bentley.Civil.DTM.ImportExport
    {
    class InRoadsDTMImportExportProvider : DTMImportExportProvider
        {
        /// <summary>
        /// The native side keeps this delegate; the managed reference in FeatureCallback is what
        /// stops it being collected while the import runs.
        /// </summary>
        // bcivilDTM.3.0.dll / dtmLink.3.0.dll entry points: the terrain engine is managed code (Bentley.DTM.FeatureNames).
        internal static void SetFeatureNameCallbackFunction(DTMImportExportFeatureDelegate featureDelegate) { Bentley.DTM.FeatureNames.bcdtmInRoads_setFeatureCallbackFunction(featureDelegate); }

        /// <summary>
        /// Undoes SetFeatureNameCallbackFunction; ImportDTM calls it only when a callback was
        /// registered.
        /// </summary>
        internal static void ReleaseFeatureNameCallbackFunction() { Bentley.DTM.FeatureNames.bcdtmInRoads_releaseFeatureCallbackFunction(); }

        /// <summary>
        /// Empties the engine's staged feature-name list; called before new names are staged and
        /// after every export.
        /// </summary>
        internal static void ClearFeatureNames() { Bentley.DTM.FeatureNames.dtmLink_clearFeatureNames(); }

        /// <summary>
        /// Adds one feature ID with its name and definition strings to the engine's staged list.
        /// </summary>
        internal static void AddFeature(long dtmFeatureID, [MarshalAs(UnmanagedType.LPWStr)]string featureName,
    [MarshalAs(UnmanagedType.LPWStr)] string featureDefinition) { Bentley.DTM.FeatureNames.dtmLink_addFeature(dtmFeatureID, featureName, featureDefinition); }
        [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle")]
        internal extern static IntPtr GetModuleHandle(string lpModuleName);
        /// <summary>
        /// Returns the current standalone flag as an int, so callers can restore it after forcing
        /// it to 1.
        /// </summary>
        [DllImport("cnapi.3.0.dll", EntryPoint = "CNAPIIsRoadwayDesignerStandAlone")]
        internal extern static int CNAPIIsRoadwayDesignerStandAlone();
        [DllImport("cnapi.3.0.dll", EntryPoint = "CNAPISetRoadwayDesignerStandAlone")]
        internal extern static void CNAPISetRoadwayDesignerStandAlone(int bStandAlone);


        public InRoadsDTMImportExportProvider()
            : base("InRoadsDTM", "InRoads DTM", "*.dtm")
            {

            }

        public override bool CanImport
            {
            get
                {
                return true;
                }

            }

        public override bool CanExport
            {
            get
                {
                return true;
                }
            }

        public override bool CanApplyPointFiltering
            {
            get
                {
                return false;
                }
            }


        public override bool CanProvideFeatureCallback
            {
            get
                {
                return true;
                }
            }

        /// <summary>
        /// Tells callers that names may be staged through SetExportFeatureNames before exporting.
        /// </summary>
        public override bool ExportSupportsFeatureNames
            {
            get
                {
                return true;
                }
            }


        public override void SetExportFeatureNames(IEnumerable<DTMExportFeatureInfo> featureInfo)
            {
            // A null sequence leaves any names already staged untouched.
            if (featureInfo != null)
                {
                IntPtr p = GetModuleHandle("cnapi.3.0.dll");
                int bStandAlone = 0;
                // The flag is forced to 1 only around the clear and is restored before the new
                // names are added.
                bStandAlone = CNAPIIsRoadwayDesignerStandAlone();
                CNAPISetRoadwayDesignerStandAlone(1);
                // Clear feature names just in case
                ClearFeatureNames();
                CNAPISetRoadwayDesignerStandAlone(bStandAlone);
                foreach (DTMExportFeatureInfo info in featureInfo)
                    {
                    AddFeature(info.DTMFeatureID, info.FeatureName, info.FeatureDefinition);
                    }
                }
            }



        public override DTM ImportDTM(DTMImportExportDescription description)
            {
            if (FeatureCallback != null)
                {
                // Registered before the import call, so the engine already holds the callback
                // while it reads the file.
                SetFeatureNameCallbackFunction(FeatureCallback);
                }

            IntPtr p = GetModuleHandle("cnapi.3.0.dll");
            int bStandAlone = 0;
            bStandAlone = CNAPIIsRoadwayDesignerStandAlone();
            // Standalone mode is on only for the import call. The flag is restored and the
            // callback is released even if the import throws.
            CNAPISetRoadwayDesignerStandAlone(1);
            DTM dtm;
            try
                {
                dtm = DTM.ImportFromInroadsDtmFile(description.Filename);
                }
            finally
                {
                CNAPISetRoadwayDesignerStandAlone(bStandAlone);
                if (FeatureCallback != null)
                    {
                    ReleaseFeatureNameCallbackFunction();
                    // Clearing the callback makes it one-shot: a caller that wants names on a
                    // later import must set it again.
                    SetFeatureCallback(null);
                    }
                }
            return dtm;

            }

        public override void ExportDTM(DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits)
            {
            IntPtr p = GetModuleHandle("cnapi.3.0.dll");
            int bStandAlone = 0;
            bStandAlone = CNAPIIsRoadwayDesignerStandAlone();
            CNAPISetRoadwayDesignerStandAlone(1);
            try
                {
                // surfaceName is passed through together with a localized description string;
                // isMetric and fileUnits are not used.
                CivilDTM.ExportToInroadsDtmFile(exportedDtm, fileName, surfaceName, StringLocalizer.Instance.GetLocalizedString("CreatedFromTerrainModel"));
                }
            finally
                {
                // Clear feature names on export
                ClearFeatureNames();
                CNAPISetRoadwayDesignerStandAlone(bStandAlone);
                }

            }
        }
    }
