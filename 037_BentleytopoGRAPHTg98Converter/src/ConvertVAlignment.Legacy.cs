using System;
using CPGraphic.Document;
using SysaNix;
using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertVAlignment
    {
        /// <summary>
        /// Converts the legacy grade "path/name.stq" into a vertical alignment of the road document's
        /// first stakeout, with its superelevation and widening. Succeed is false when the engine can't
        /// read the file or the document has no stakeout.
        /// </summary>
        public unsafe ConvertionResult<CoordinateInfo> ConvertFile(string path, string name, CPGraphDocRoad graphDoc)
        {
            result = Common.CreateResult<CoordinateInfo>(name, Common.ConvertionType.VerticalAlignment);
            result.GraphDoc = graphDoc;
            if (graphDoc == null || graphDoc.HAlignment == null || graphDoc.HAlignment.Stakeouts.Count == 0)
                return result;
            legacyValignment = (CTgGradeDoc*)Module1.LoadDocument(path, name, Common.ConvertionType.VerticalAlignment);
            if (legacyValignment == null)
                return result;
            try
            {
                currentHalignment = graphDoc.HAlignment;
                CPStakeout stakeout = currentHalignment.Stakeouts[0];
                notation = graphDoc.Settings.RoadSettings.StakingNotation;
                interval = stakeout.StakeoutInterval;
                currentValignment = new CPVAlignment(stakeout, name, string.Empty);
                if (currentValignment.LeftOrSinglePivs == null)
                    currentValignment.LeftOrSinglePivs = new CPPivCollection(currentValignment);
                if (currentValignment.LeftOrSingleCurves == null)
                    currentValignment.LeftOrSingleCurves = new CPCurveVCollection(currentValignment);
                ConvertPivs(legacyValignment->Vertices, currentValignment.LeftOrSinglePivs);
                ConvertCurvesV(legacyValignment->Curvas, currentValignment.LeftOrSingleCurves);
                stakeout.VerticalAlignCollection.Add(currentValignment);
                if (legacyValignment->EstaqueSupLdGrande != null && legacyValignment->EstaqueSupRdGrande != null
                    && legacyValignment->EstaqueSupLdPequena != null && legacyValignment->EstaqueSupRdPequena != null)
                    ConvertSuperElevationWidening();
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(legacyValignment);
                legacyValignment = null;
            }
            return result;
        }

        /// <summary>Converts a legacy piv of type point (or stakeout) to a CPPivPoint.</summary>
        public unsafe CPPivPoint ConvertPivPoint(CTgVerticeVertical* legacyPiv)
        {
            return new CPPivPoint(this.currentValignment);
        }

        /// <summary>Station and elevation shared by every kind of piv.</summary>
        public unsafe void FillPivMainValues(CPPiv newPiv, CTgVerticeVertical* legacyPiv)
        {
            if (newPiv == null)
                return;
            newPiv.Station = Common.GetValue(legacyPiv->Estaca);
            newPiv.Elevation = Common.GetValue(legacyPiv->Cota);
        }

        /// <summary>
        /// The curve's station, elevation and grades go to its constructor; what is left is its
        /// alignment.
        /// </summary>
        public unsafe void FillCurveVMainValues(CPCurveV newCurve, CTgCurvaVertical* legacyCurve)
        {
            if (newCurve == null)
                return;
            newCurve.VAlignment = this.currentValignment;
        }
    }
}
