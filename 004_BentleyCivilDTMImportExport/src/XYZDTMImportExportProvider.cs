/*
 * Imports .xyz point files through the DTM library's reader and lists each file as a single
 * surface whose description always reports source data. Export is not offered, and point filtering
 * keeps the base default of allowed.
 */
using System;
using System.Collections.Generic;
using Bentley.Civil.DTM.Extension;
using Bentley.Civil.DTM;

namespace Bentley.Civil.DTM.ImportExport
    {
    class XYZDTMImportExportProvider : DTMImportExportProvider
        {
        public XYZDTMImportExportProvider() : base("XYZ", "XYZ", "*.xyz")
            {
            }



        public override IEnumerable<DTMImportExportDescription> GetDTMNames(string filename)
            {
            if (!IsFileSupported(filename))
                return null;

            List<DTMImportExportDescription> descriptions = new List<DTMImportExportDescription>();
            // Uses the nested description type so that DataState is fixed without the caller
            // setting it.
            descriptions.Add(new XYZDTMImportExportDescription(System.IO.Path.GetFileNameWithoutExtension(filename), filename, this));

            return descriptions;

            }



        public override bool CanImport
            {
            get
                {
                return true;


                }
            }

        public override DTM ImportDTM(DTMImportExportDescription description)
            {
            return DTM.ImportFromXyzFile(description.Filename);
            }

        public override void ExportDTM(DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits)
            {
            // CanExport keeps the base value of false, so this throw is reached only by a direct
            // call.
            throw new Exception("The method or operation is not implemented.");

            }


        internal class XYZDTMImportExportDescription : DTMImportExportDescription
            {
            public XYZDTMImportExportDescription(string name, string fileName, DTMImportExportProvider provider)
                : base(name, fileName, provider)
                {
                }

            /// <summary>
            /// Only the getter is overridden, so the inherited setter still stores a value, but
            /// reads always return SourceData.
            /// </summary>
            public override DTMDataState DataState
                {
                get
                    {
                    return DTMDataState.SourceData;
                    }
                }
            }

        }




    }
