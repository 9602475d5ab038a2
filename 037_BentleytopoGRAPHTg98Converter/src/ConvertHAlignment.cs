/*
 * Converts a legacy horizontal alignment, read through unsafe pointers, into a CPHAlignment held
 * in currentHalignment. ConvertLegacyHAlignment drives the work in order: it converts vertices to
 * phis, then curves to the curve list, then the stakeout. Each converter builds its object against
 * currentHalignment, so that field must exist before any of them runs. The entry point also
 * creates it when null and writes road staking settings into the result document.
 */
using System;

using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.General;
using CPGraphic.Document;
using SysaNix;

namespace Bentley.topoGRAPH.Tg98Converter
{
	public partial class ConvertHAlignment : LegacyConverter<CoordinateInfo> {
		/// <summary>
		/// Target alignment that every converter adds to and passes to its new objects; a caller
		/// may assign one beforehand, otherwise ConvertLegacyHAlignment creates an empty one.
		/// </summary>
		public CPHAlignment currentHalignment;
		/// <summary>
		/// Must point to a valid legacy alignment before ConvertLegacyHAlignment runs, because it
		/// is dereferenced there and in ConvertStakeout without a null check.
		/// </summary>
		public unsafe CTgEstaqDoc* legacyHalignment;
		
		public ConvertHAlignment()
		{
		}
		
		/// <summary>
		/// After the three conversions it marks the alignment as imported and sets notation and
		/// interval on result.GraphDoc, which must be a CPGraphDocRoad or the cast throws. The int
		/// cast drops any fraction of the interval, so 20.7 becomes 20.
		/// </summary>
		public unsafe void ConvertLegacyHAlignment()  {
            if (currentHalignment == null) { currentHalignment = new CPHAlignment(); }

            CTgCurvaHorizontalArray* legacyCurvesH;
            CTgVerticeHorizontalArray* legacyVerticesH;
            // Convert vertices
            legacyVerticesH = legacyHalignment->GetVertices();
            ConvertPhis(legacyVerticesH);
            // Convert curves
            legacyCurvesH = legacyHalignment->GetCurvas();
            ConvertCurvesH(legacyCurvesH);
            
            // Convert stakeout and stake type
            ConvertStakeout(legacyHalignment);
            
            currentHalignment.IsImported = true;
            ((CPGraphDocRoad)result.GraphDoc).Settings.RoadSettings.StakingNotation = StakingNotation.Stake;
            ((CPGraphDocRoad)result.GraphDoc).Settings.RoadSettings.StakeoutSettings.Interval = (int)Common.GetValue(legacyHalignment->GetIntervalo());
		}
		
		/// <summary>
		/// Walks indices 0 to G_Quantidade - 1 and keeps legacy order; null entries are skipped, so
		/// Phis can end up shorter than the legacy array.
		/// </summary>
		public unsafe void ConvertPhis(CTgVerticeHorizontalArray* legacyPhis)
		{
			CTgVerticeHorizontal* legacyPhi;
			for (int i = 0; i < legacyPhis->G_Quantidade; i++)
			{
				legacyPhi = legacyPhis->SelectAt(i);
				if (legacyPhi != null) { currentHalignment.Phis.Add(ConvertPhi(legacyPhi)); }
			}
		}
		
		/// <summary>
		/// Chooses a converter by legacy type code, with unknown codes handled as a point; for
		/// example, code 9 goes to ConvertPhiTransition. FillPhiMainValues then fills shared values
		/// on every result, whatever its type.
		/// </summary>
		public unsafe CPPhi ConvertPhi(CTgVerticeHorizontal* legacyPhi) {
			CPPhi newPhi;
			switch (legacyPhi->GetTipo())
			{
				case 0: // Point
					newPhi = ConvertPhiPoint(legacyPhi);
					break;
				case 1: // Circular Phi with Radius, Exsecant and Tangent
				case 2: // Circular Phi with Radius, Exsecant or Tangent
				case 8: // Circular Phi
					newPhi = ConvertPhiCircular(legacyPhi);
					break;
				case 3: // Compound Circular Phi
					newPhi = ConvertPhiCompoundCircular(legacyPhi);
					break;
				case 4: // Transition Phi
				case 5: // Transition Phi
				case 9: // Transition Phi
					newPhi = ConvertPhiTransition(legacyPhi);
					break;
				case 6: // Rounded Spiral Phi
				case 10: // Rounded Spiral Phi
					newPhi = ConvertPhiRoundedSpiral(legacyPhi);
					break;
				case 7: // Vertex Spiral Phi
					newPhi = ConvertPhiSpiral(legacyPhi);
					break;
				case 11: // Transition Arc
				case 12: // Transition CS
					newPhi = ConvertPhiSpiral(legacyPhi);
					break;
				default:
					newPhi = ConvertPhiPoint(legacyPhi);
					break;
			}
			
			FillPhiMainValues(newPhi, legacyPhi);
			
			return newPhi;
		}
		
		/// <summary>
		/// Keeps a single defining parameter. Code 1 uses the radius and code 2 the tangent. Code 8
		/// tries exsecant, then degree, then length, treating 9e+10 as unset; for example, exsecant
		/// 9e+10 with degree 2.5 gives Degree with value 2.5. Other codes leave ParameterType at
		/// its default.
		/// </summary>
		public unsafe CPPhiCircular ConvertPhiCircular(CTgVerticeHorizontal* legacyPhi)
		{
			CPPhiCircular newPhi = new CPPhiCircular(currentHalignment);
			if (legacyPhi->GetTipo() == 1)
			{
				newPhi.ParameterType = CircularPhiParameterType.Radius;
				newPhi.Value = Common.GetValue(legacyPhi->GetRaio());
			}
			else if (legacyPhi->GetTipo() == 2)
			{
				newPhi.ParameterType = CircularPhiParameterType.Tangent;
				newPhi.Value = Common.GetValue(legacyPhi->GetTangente());
			}
			else if (legacyPhi->GetTipo() == 8)
			{
				if (legacyPhi->GetExsecante() != 9e+10)
				{
					newPhi.ParameterType = CircularPhiParameterType.ExternalDistance;
					newPhi.Value = Common.GetValue(legacyPhi->GetExsecante());
				}
				else if (legacyPhi->GetGrau() != 9e+10)
				{
					newPhi.ParameterType = CircularPhiParameterType.Degree;
					newPhi.Value = Common.GetValue(legacyPhi->GetGrau());
				}
				else
				{
					newPhi.ParameterType = CircularPhiParameterType.Length;
					newPhi.Value = Common.GetValue(legacyPhi->GetComprimento());
				}
			}
			
			return newPhi;
		}
		
		/// <summary>
		/// Reads both central angles through pointers from GetAngCentral and GetAngCentral2 without
		/// null checks, then the radius and tangent of each of the two arcs.
		/// </summary>
		public unsafe CPPhiCompoundCircular ConvertPhiCompoundCircular(CTgVerticeHorizontal* legacyPhi)
		{
			CPPhiCompoundCircular newPhi = new CPPhiCompoundCircular(currentHalignment);
			CTgMetaAngulo* legacyAngle = legacyPhi->GetAngCentral();
			newPhi.CentralAngle = new CPAngle(Common.GetValue(legacyAngle->GetValor()));
			legacyAngle = legacyPhi->GetAngCentral2();
			newPhi.CentralAngle2 = new CPAngle(Common.GetValue(legacyAngle->GetValor()));
			newPhi.Radius = Common.GetValue(legacyPhi->GetRaio1());
			newPhi.Radius2 = Common.GetValue(legacyPhi->GetRaio2());
			newPhi.Tangent = Common.GetValue(legacyPhi->GetTangente());
			newPhi.Tangent2 = Common.GetValue(legacyPhi->GetTangente2());
			
			return newPhi;
		}
		/// <summary>
		/// Always builds a PihType.ECE transition, whichever of codes 4, 5 or 9 led here; the
		/// radius comes from GetRaio1 and the spiral lengths and parameters come in pairs.
		/// </summary>
		public unsafe CPPhiTransition ConvertPhiTransition(CTgVerticeHorizontal* legacyPhi)
		{
			CPPhiTransition newPhi = new CPPhiTransition(PihType.ECE, currentHalignment);
			newPhi.R = Common.GetValue(legacyPhi->GetRaio1());
			newPhi.DeltaR = Common.GetValue(legacyPhi->GetDeltaR());
			newPhi.L = Common.GetValue(legacyPhi->GetComprimento());
			newPhi.L2 = Common.GetValue(legacyPhi->GetComprimento2());
			newPhi.A = Common.GetValue(legacyPhi->GetA1());
			newPhi.A2 = Common.GetValue(legacyPhi->GetA2());
			
			return newPhi;
		}
		/// <summary>
		/// The minimum radius is taken from GetRaio.
		/// </summary>
		public unsafe CPPhiVertexSpiral ConvertPhiVertexSpiral(CTgVerticeHorizontal* legacyPhi)
		{
			CPPhiVertexSpiral newPhi = new CPPhiVertexSpiral(currentHalignment);
			newPhi.MinimumR = Common.GetValue(legacyPhi->GetRaio());
			newPhi.L = Common.GetValue(legacyPhi->GetComprimento());
			// L is assigned twice, so only the GetComprimento2() value remains.
			newPhi.L = Common.GetValue(legacyPhi->GetComprimento2());
			
			return newPhi;
		}
		
		/// <summary>
		/// Converts each curve, dropping null pointers and null results such as type 5 end points.
		/// If the last kept curve is not an end point, an end point is appended at its end
		/// coordinates. For example, start progressive 100 and length 50 give 150, and the incoming
		/// azimuth copies the last outgoing one.
		/// </summary>
		public unsafe void ConvertCurvesH(CTgCurvaHorizontalArray* legacyCurves)
		{
			CTgCurvaHorizontal* legacyCurve;
			CPCurveH newCurve;
			for (int i = 0; i < legacyCurves->G_Quantidade; i++)
			{
				legacyCurve = legacyCurves->SelectAt(i);
				if (legacyCurve != null) { newCurve = ConvertCurveH(legacyCurve); if (newCurve != null) currentHalignment.Curves.Add(newCurve); }
			}
			
			if (currentHalignment.Curves.Count > 0) {
				// Add last point if need
				CPCurveH curve = currentHalignment.Curves[currentHalignment.Curves.Count-1];
				if (curve.CurveType != CurveHType.EndPoint) {
					CPCurveHEndPoint endPoint = new CPCurveHEndPoint(curve.EndPoint.X, curve.EndPoint.Y, currentHalignment);
					endPoint.StartProgressive = curve.Length + curve.StartProgressive;
					endPoint.IncomingAzimuth = new CPAzimuth(curve.OutgoingAzimuth);
					currentHalignment.Curves.Add(endPoint);
				}
			}
		}
		
		/// <summary>
		/// Codes 1 to 3 all become spirals. Code 5 returns null before FillCurveHMainValues, and
		/// ConvertCurvesH then leaves it out of Curves.
		/// </summary>
		public unsafe CPCurveH ConvertCurveH(CTgCurvaHorizontal* legacyCurve)
		{
			CPCurveH newCurve = null;
			switch (legacyCurve->GetTipo())
			{
				case 0: // Tangent
					newCurve = ConvertCurveHTangent(legacyCurve);
					break;
				case 1: // Spiral
					newCurve = ConvertCurveHSpiral(legacyCurve);
					break;
				case 2: // Spiral
					newCurve = ConvertCurveHSpiral(legacyCurve);
					break;
				case 3: // Spiral
					newCurve = ConvertCurveHSpiral(legacyCurve);
					break;
				case 4: // Circular
					newCurve = ConvertCurveHCircular(legacyCurve);
					break;
				case 5: // EndPoint
					return null;
			}
			
			FillCurveHMainValues(newCurve, legacyCurve);
			
			return newCurve;
		}
		
		public unsafe CPCurveHTangent ConvertCurveHTangent(CTgCurvaHorizontal* legacyCurve)
		{
			double r, y, x, length;
			r = Common.GetValue(legacyCurve->GetX());
			y = Common.GetValue(legacyCurve->GetY());
			x = Common.GetValue(legacyCurve->GetRaio());
			length = Common.GetValue(legacyCurve->GetComprimento());
			
			return new CPCurveHTangent(r, y, x, length, currentHalignment);
		}
		
		/// <summary>
		/// The incoming azimuth is taken from GetAzimEntrada.
		/// </summary>
		public unsafe CPCurveHEndPoint ConvertCurveHEndPoint(CTgCurvaHorizontal* legacyCurve)
		{
			CPCurveHEndPoint newCurve;
			double x, y;
			
			x = Common.GetValue(legacyCurve->GetX());
			y = Common.GetValue(legacyCurve->GetY());
			
			// A GetFim() value of 9e+10 means no end point is produced.
			if (legacyCurve->GetFim() == 9e+10)
			{
				return null;
			}
			
			newCurve = new CPCurveHEndPoint(x, y, currentHalignment);
			newCurve.IncomingAzimuth = new CPAzimuth(legacyCurve->GetAzimEntrada());
			
			return newCurve;
		}
		
		/// <summary>
		/// Creates the stakeout with an empty name and description. It is added, and its interval
		/// set, only when FillStakeout returns true.
		/// </summary>
		public unsafe void ConvertStakeout(CTgEstaqDoc* legacyStakeout)
		{
			CPStakeout newStakeout;
			String name, description;
			name = "";
			description = "";
			
			newStakeout = new CPStakeout(currentHalignment, name, description);
			if (FillStakeout(newStakeout, legacyStakeout)) {
				currentHalignment.Stakeouts.Add(newStakeout);
				newStakeout.StakeoutInterval = Common.GetValue(legacyStakeout->GetIntervalo());
			}
		}
		
		/// <summary>
		/// Maps legacy codes 1, 2, 4, 16 and 32 to stake types, with 1 and 32 both giving Axis. Any
		/// other value, such as 0 or 3, also falls back to Axis.
		/// </summary>
		public StakeType GetStakeType(int legacyType)
		{
			switch (legacyType) {
        		case 1: return StakeType.Axis;
        		case 2: return StakeType.RightNotableVertical;
        		case 4: return StakeType.Subdivision;
        		case 16: return StakeType.SingleOrLeftNotableVertical;
        		case 32: return StakeType.Axis;
			}
			
			return StakeType.Axis;
		}
	}
}
