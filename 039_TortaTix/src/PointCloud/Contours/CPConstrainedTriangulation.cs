/*
 * Retriangulates a closed polygon of mesh vertices with a constrained triangulation and returns
 * only the triangles inside it, as flat triples of mesh vertex indexes. Both overloads feed the
 * border to a fresh CClassConstrainedTri, optionally force one extra edge, then keep triangles
 * whose barycenter is inside the border.
 */
using System.Collections.Generic;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.PointCloud.Contours
{
	public class CPConstrainedTriangulation
	{
		private CPTriangularMesh triangularMesh;
		
		public CPConstrainedTriangulation(CPTriangularMesh triangularMesh)
		{
			this.triangularMesh = triangularMesh;
		}
		
		/// <summary>
		/// s1 and s2 are mesh indexes whose segment is forced as an edge; returns false, leaving
		/// trianglesToAdd untouched, when the triangulation has no faces.
		/// </summary>
		public bool Calculate(uint s1, uint s2, List<uint> border, List<uint> trianglesToAdd)
		{
			List<CPPoint3D> borderPoints = new List<CPPoint3D>();
			CClassConstrainedTri cdt = new CClassConstrainedTri();
			AddBorderVertices(cdt, border, borderPoints);
			CPPoint3D endpoint1 = triangularMesh.PointCloud[(int)s1];
			CPPoint3D endpoint2 = triangularMesh.PointCloud[(int)s2]; 
			cdt.AddConstraint(endpoint1.X, endpoint1.Y, endpoint2.X, endpoint2.Y);
			
			if (cdt.FacesCount == 0) {
			    return false;
			}
			
			GetInsideTriangles(cdt, border, borderPoints, trianglesToAdd);
			return true;
		}
		
		public bool Calculate(List<uint> border, List<uint> trianglesToAdd)
		{
			List<CPPoint3D> borderPoints = new List<CPPoint3D>();
			CClassConstrainedTri cdt = new CClassConstrainedTri();
			AddBorderVertices(cdt, border, borderPoints);

			if (cdt.FacesCount == 0) {
				return false;
			}
			
			GetInsideTriangles(cdt, border, borderPoints, trianglesToAdd);
			return true;
		}
		
		private void AddBorderVertices(CClassConstrainedTri cdt, List<uint> border, List<CPPoint3D> borderPoints)
		{
			// The border is closed (last entry repeats the first), so Count - 1 adds each vertex
			// once: for [a, b, c, a] it adds a, b, c, closes borderPoints to [a, b, c, a] and
			// constrains a-b, b-c and c-a.
			for (int i = 0; i < border.Count - 1; i++) {
				CPPoint3D point = triangularMesh.PointCloud[(int)border[i]];
				borderPoints.Add(point);
				cdt.AddVertex(point.X, point.Y);
			}
			
			borderPoints.Add(triangularMesh.PointCloud[(int)border[0]]);
			
			for (int i = 0; i < border.Count - 1; i++) {
				cdt.AddConstraint(borderPoints[i].X, borderPoints[i].Y, borderPoints[i + 1].X, borderPoints[i + 1].Y);
			}
		}
		
		private void GetInsideTriangles(CClassConstrainedTri cdt, List<uint> border, List<CPPoint3D> borderPoints, List<uint> trianglesToAdd)
		{
			// Triangulation vertex numbers are 1-based in insertion order, so number k maps to
			// border[k - 1]; triangles using a number above the distinct border count are skipped,
			// and a 0 ends the walk.
			uint borderPointsCount = (uint)(borderPoints.Count - 1);
			uint v1;
			uint v2;
			uint v3;								
			cdt.GetFirstTriangle(out v1, out v2, out v3);
			while (v1 != 0 && v2 != 0 && v3 != 0) {
				if (v1 <= borderPointsCount && v2 <= borderPointsCount && v3 <= borderPointsCount) {
					CPPoint3D bary = CPGeomUtil.Barycenter(borderPoints[(int)v1 - 1], borderPoints[(int)v2 - 1], borderPoints[(int)v3 - 1]);
					// The barycenter test drops triangles that fill concave notches outside the
					// border.
					PointPolygonPosition pointPolygonPosition = CPGeomUtil.Inside(borderPoints, bary);
					if (pointPolygonPosition == PointPolygonPosition.Inside) {
						trianglesToAdd.Add(border[(int)v1 - 1]);
						trianglesToAdd.Add(border[(int)v2 - 1]);
						trianglesToAdd.Add(border[(int)v3 - 1]);
					}
				}
				cdt.GetNextTriangle(out v1, out v2, out v3);
			}
		}
	}
}
