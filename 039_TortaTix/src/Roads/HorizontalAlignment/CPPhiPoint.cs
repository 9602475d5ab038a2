/*
 * Handles an alignment vertex that carries no curve. Calculate returns an empty collection for a
 * vertex with both neighbours, recording only its deflection and sense. It returns a single
 * straight CPCurveHTangent when the vertex is the first or the last of the alignment.
 */
namespace TortaTix.Roads.HorizontalAlignment
{
	using TortaTix.General;
    using TortaTix.Point;

	public class CPPhiPoint : CPPhi
    {
		public CPPhiPoint(CPHAlignment alignment) :
			base(PihType.Point, alignment)
        {
        }
        
        public CPPhiPoint(CPPoint3D position, CPHAlignment alignment, string name = "") :
			base(PihType.Point, position, alignment, name)
        {
        }

        public CPPhiPoint(CPPhiPoint phi) :
			base(phi)
        {
        }

        public override CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message)
        {
            DeflectionAngle = new CPAngle();
            IncomingTangent = 0;
            OutgoingTangent = 0;
            CPCurveHCollection pCurves = new CPCurveHCollection(HAlignment);
            // Interior vertex: no geometry is produced, and the tangent lengths set to zero above
            // stay at zero.
            if (previousPhi != null && nextPhi != null)
            {
                DeflectionAngle = new CPAngle(CalculateDeflectionAngle(previousPhi.Position, nextPhi.Position));
                CurveSense = CalculateCurveSense(previousPhi.Position, nextPhi.Position);
            }
			else if (previousPhi != null)
            {
				// Last vertex: the straight runs from the end of the previous vertex's outgoing
				// tangent, along the azimuth toward this vertex, up to this vertex.
				CPAzimuth angle = new CPAzimuth(previousPhi.Position, Position);
				CPPoint3D tangentPoint = new CPPoint3D(
					previousPhi.Position, (double)angle, previousPhi.OutgoingTangent);

                CPCurveHTangent tangent = new CPCurveHTangent(tangentPoint.X, tangentPoint.Y, X, Y, HAlignment);
                tangent.Pih = this;
                pCurves.Add(tangent);
            }
            else if (nextPhi != null)
            {
				// This is the first point. The tangent runs from here to a point offset from the
				// next point by its IncomingTangent. With no neighbours, the collection returned
				// is empty.
				CPAzimuth angle = new CPAzimuth(nextPhi.Position, Position);
                CPPoint3D tangentPoint = new CPPoint3D(
					nextPhi.Position, (double)angle, nextPhi.IncomingTangent);
                
                CPCurveHTangent tangent = new CPCurveHTangent(X, Y, tangentPoint.X, tangentPoint.Y, HAlignment);
                tangent.Pih = this;
                pCurves.Add(tangent);
            }
            return pCurves;
        }		
    }
}
