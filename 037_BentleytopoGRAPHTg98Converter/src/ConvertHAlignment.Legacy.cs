using System;
using CPGraphic.Document;
using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertHAlignment
    {
        /// <summary>
        /// Converts the legacy horizontal alignment "path/name.pol" into a road document. Succeed is
        /// false when the engine can't read the file.
        /// </summary>
        public unsafe ConvertionResult<CoordinateInfo> ConvertFile(string path, string name)
        {
            return ConvertFile(path, name, Common.ConvertionType.Roads);
        }

        /// <summary>
        /// Converts the legacy horizontal alignment "path/name.pol" into an earthworks document.
        /// </summary>
        public unsafe ConvertionResult<CoordinateInfo> ConvertEarthworkFile(string path, string name)
        {
            return ConvertFile(path, name, Common.ConvertionType.Earthworks);
        }

        private unsafe ConvertionResult<CoordinateInfo> ConvertFile(string path, string name, Common.ConvertionType documentType)
        {
            // The document is made first: an alignment the engine can't read still gives one, empty
            // and named after the file, as the import dialogs list every result they get.
            result = Common.CreateResult<CoordinateInfo>(name, Common.ConvertionType.HorizontalAlignment);
            result.GraphDoc = Common.CreateGrafDocInstance(name, string.Empty, string.Empty, documentType);
            legacyHalignment = (CTgEstaqDoc*)Module1.LoadDocument(path, name, Common.ConvertionType.HorizontalAlignment);
            if (legacyHalignment == null)
                return result;
            try
            {
                // The document holds its alignment from its creation: the legacy one is read into it.
                currentHalignment = ((CPGraphDocRoad)result.GraphDoc).HAlignment;
                ConvertLegacyHAlignment();
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(legacyHalignment);
                legacyHalignment = null;
            }
            return result;
        }

        public unsafe CPPhiPoint ConvertPhiPoint(CTgVerticeHorizontal* legacyPhi)
        {
            return new CPPhiPoint(currentHalignment);
        }

        public unsafe CPPhiSpiral ConvertPhiSpiral(CTgVerticeHorizontal* legacyPhi)
        {
            return new CPPhiSpiral(PihType.ECE, currentHalignment);
        }

        public unsafe CPPhiRoundedSpiral ConvertPhiRoundedSpiral(CTgVerticeHorizontal* legacyPhi)
        {
            return new CPPhiRoundedSpiral(PihType.CompoundRounded, currentHalignment);
        }

        /// <summary>Position and name shared by every kind of vertex.</summary>
        public unsafe void FillPhiMainValues(CPPhi newPhi, CTgVerticeHorizontal* legacyPhi)
        {
            if (newPhi == null)
                return;
            newPhi.Position = new CPPoint3D(Common.GetValue(legacyPhi->X), Common.GetValue(legacyPhi->Y), 0);
            newPhi.Name = new string(legacyPhi->Elemento.Nome.To_string());
        }

        public unsafe CPCurveHSpiral ConvertCurveHSpiral(CTgCurvaHorizontal* legacyCurve)
        {
            // Legacy codes 1, 2 and 3 are the incoming, middle and outgoing spirals.
            CurveHType type = CurveHType.IncomingSpiral;
            if (legacyCurve->GetTipo() == 2)
                type = CurveHType.MiddleSpiral;
            else if (legacyCurve->GetTipo() == 3)
                type = CurveHType.OutgoingSpiral;
            return new CPCurveHSpiral(type, currentHalignment);
        }

        public unsafe CPCurveHCircular ConvertCurveHCircular(CTgCurvaHorizontal* legacyCurve)
        {
            return new CPCurveHCircular(currentHalignment);
        }

        /// <summary>Start point, progressive and incoming azimuth shared by every kind of curve.</summary>
        public unsafe void FillCurveHMainValues(CPCurveH newCurve, CTgCurvaHorizontal* legacyCurve)
        {
            if (newCurve == null)
                return;
            newCurve.StartPoint = new CPPoint3D(Common.GetValue(legacyCurve->GetX()), Common.GetValue(legacyCurve->GetY()), 0);
            newCurve.StartProgressive = Common.GetValue(legacyCurve->GetEstacaInicial());
            newCurve.IncomingAzimuth = new CPAzimuth(Common.GetValue(legacyCurve->GetAzimEntrada()));
        }

        /// <summary>Names the stakeout after the legacy file; false when the file has no vertices.</summary>
        public unsafe bool FillStakeout(CPStakeout newStakeout, CTgEstaqDoc* legacyStakeout)
        {
            if (legacyStakeout->GetVertices() == null || legacyStakeout->GetVertices()->G_Quantidade == 0)
                return false;
            newStakeout.Name = Common.RemoveExtension(System.IO.Path.GetFileName(new string(legacyStakeout->Meta.Info.Arquivo.To_string())));
            return true;
        }
    }
}
