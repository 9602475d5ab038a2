/*
 * Copies the legacy document's georeference data into the converted graphic document held in
 * result, choosing the geodetic or the general coordinates document type from result.Type. Before
 * the call, result, its AditionalInfo and the docDado pointer must already be set.
 */
using System;
using System.Windows.Forms;
using SysaNix;
using TortaTix;
using CPGraphic;
using CPGraphic.Document;
using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertCoordinates
    {
        ConvertionResult<CoordinateInfo> result;
        unsafe CTgInfoDado* info;
        unsafe CTgDatumClass* legacyDatum;
        unsafe CTgMetaDocDado* docDado;
        private string docDatumName;

        /// <summary>
        /// Converts legacy georreferecing
        /// </summary>
        private unsafe void LoadGeorefence()
        {
            // A Geodetic result is cast to CPGraphDocGeodetic and any other type to
            // CPGraphDocCoordinates, so a GraphDoc of another class throws InvalidCastException
            // here.
            if (result.Type == Common.ConvertionType.Geodetic)
                Common.PopulateGeoReference(((CPGraphDocGeodetic)result.GraphDoc).Georreference, docDado, result.AditionalInfo.CurrentDatum);
            else
                Common.PopulateGeoReference(((CPGraphDocCoordinates)result.GraphDoc).Georreference, docDado, result.AditionalInfo.CurrentDatum);
        }
    }
}
