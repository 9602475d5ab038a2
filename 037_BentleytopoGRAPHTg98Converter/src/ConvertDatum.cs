/*
 * Builds a new CPDatum from a legacy datum pointer, filling DeltaX, DeltaY, DeltaZ, both
 * semi-axes, Flatness and Name. Each numeric field passes through Common.GetValueNullable, so
 * infinity, NaN or oversized legacy values become null rather than being copied.
 */
using System;
using SysaNix;
using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public class ConvertDatum
    {

        /// <summary>
        /// Converts legacy Datum to new Datum
        /// </summary>
        /// <param name="legacyDatum"></param>
        /// <returns></returns>
        public unsafe static CPDatum ConvertLegacyDatum(CDatumOri * legacyDatum)
        {
            CPDatum result;
            double? SemiMajorAxis;
            double? SemiMinorAxis;
            double? Flatness;
            double? DeltaX;
            double? DeltaY;
            double? DeltaZ;

            // A null pointer yields a null datum rather than an empty one, so callers must check
            // the result.
            if (legacyDatum == null)
                return null;

            result = new CPDatum();

            // For example, 6378137.0 is copied unchanged, while 1e11 reaches the 90000000000 limit
            // after rounding to four decimals and becomes null.
            DeltaX = Common.GetValueNullable(legacyDatum->CxtrPtoOrigem);
            result.DeltaX = DeltaX;

            DeltaY = Common.GetValueNullable(legacyDatum->PrjNortePtoOrigem);
            result.DeltaY = DeltaY;

            DeltaZ = Common.GetValueNullable(legacyDatum->AlturaPtoOrigem);
            result.DeltaZ = DeltaZ;

            SemiMinorAxis = Common.GetValueNullable(legacyDatum->SemiEixoMenor);
            result.SemiMinorAxis = SemiMinorAxis;

            SemiMajorAxis = Common.GetValueNullable(legacyDatum->SemiEixoMaior);
            result.SemiMajorAxis = SemiMajorAxis;

            Flatness = Common.GetValueNullable(legacyDatum->Achatamento);
            result.Flatness = Flatness;

            result.Name = new String(legacyDatum->Nome.To_string());

            return result;
        }
    }
}
