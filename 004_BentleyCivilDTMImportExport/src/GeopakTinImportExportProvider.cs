/*
 * Provides both import and export for .tin files by passing the path straight to the DTM library's
 * TIN reader and writer; listing keeps the base behaviour of one surface per file.
 */
using Bentley.Civil.DTM.Extension;
using Bentley.Civil.DTM;
using Bentley.Geometry;

namespace Bentley.Civil.DTM.ImportExport
    {
    class GeopakTinImportExportProvider : DTMImportExportProvider
        {

        public GeopakTinImportExportProvider() : base("GeopakTin", "GEOPAK TIN","*.tin")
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

        /// <summary>
        /// Overrides the base default of true, so point filtering is not offered for this format.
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
            return DTM.ImportFromGeopakTinFile(description.Filename);
            }


        /// <summary>
        /// Only the file name is used; surfaceName, isMetric and fileUnits are ignored by this
        /// format.
        /// </summary>
        public override void ExportDTM(DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits)
            {
            exportedDtm.ExportToGeopakTinFile(fileName);
            }
        }
    }
