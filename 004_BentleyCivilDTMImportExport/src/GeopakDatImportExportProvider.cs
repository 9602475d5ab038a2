/*
 * Registers an import-only provider for .dat point files. It accepts files by extension alone and
 * marks every listed surface as source data rather than a triangulation. On import it hands the
 * path to the DTM library's DAT reader.
 */
using System;
using System.Collections.Generic;
using Bentley.Civil.DTM.Extension;
using Bentley.Civil.DTM;
using Bentley.Geometry;

namespace Bentley.Civil.DTM.ImportExport
    {
    class GeopakDatImportExportProvider : DTMImportExportProvider
        {

        public GeopakDatImportExportProvider() : base("GeopakDat", "GEOPAK DAT", "*.dat")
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
                return false;

                }
            }


        /// <summary>
        /// Point filtering is turned off for this format, unlike the base default of true.
        /// </summary>
        public override bool CanApplyPointFiltering
            {
            get
                {
                return false;
                }
            }


        public override DTM ImportDTM(DTMImportExportDescription description)
            {
            return DTM.ImportFromGeopakDatFile(description.Filename);
            }



        public override void ExportDTM(DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits)
            {
            // CanExport is false, so this throw is reached only by a direct call.
            throw new Exception("The method or operation is not implemented.");

            }

        public override IEnumerable<DTMImportExportDescription> GetDTMNames(string filename)
            {
            // The base returns null for a non-.dat extension, otherwise a one-item list named
            // after the file without its extension.
            IEnumerable<DTMImportExportDescription> result = base.GetDTMNames(filename);
            if (result == null)
                return null;
            // The descriptions are changed in place, so the same list comes back carrying
            // SourceData.
            foreach (DTMImportExportDescription r in result)
                {
                r.DataState = DTMImportExportDescription.DTMDataState.SourceData;
                }
            return result;
            }
        }
    }
