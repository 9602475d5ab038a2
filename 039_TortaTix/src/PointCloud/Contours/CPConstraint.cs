/*
 * Forces a polyline of existing mesh vertices into a triangular mesh as edges, then optionally
 * trims the mesh against it. Calculate maps the points to vertex indexes, validates and orients
 * closed polylines, and splits each segment at mesh vertices lying on it. For each segment that is
 * not already an edge, it collects the crossing sides and their triangles. It builds the polygon
 * around them, retriangulates that polygon with CPConstrainedTriangulation, and swaps the old
 * triangles for the new. Boundary constraints then drop triangles outside the polygon, and
 * BreakLine constraints drop those inside; MandatoryLine keeps all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.PointCloud.Contours
{
	public class CPConstraint
	{
		private ConstraintType constraintType;
		private CPTriangularMesh triangularMesh;
		/// <summary>
		/// Held by reference: IsValid may reverse this list, which reorders the caller's list too.
		/// </summary>
		private List<CPPoint3D> constraints;
		/// <summary>
		/// Filled by SearchVertices, possibly reversed by IsValid and expanded by
		/// SearchForAlignedVertices, so these must run in that order.
		/// </summary>
		private List<uint> vertexIndexes;
		
		public CPConstraint(CPTriangularMesh triangularMesh, List<CPPoint3D> constraints)
		{
			this.triangularMesh = triangularMesh;
			this.constraints = constraints;
		}
		
		public enum ConstraintType
		{
			Boundary,
			BreakLine,
			MandatoryLine
		}
		
		public bool Calculate(ConstraintType type)
		{
			this.constraintType = type;
			if (!SearchVertices()) {
				return false;
			}
			
			if (!IsValid()) {
				return false;
			}
			
			SearchForAlignedVertices();
			CPConstrainedTriangulation cnndlyTriangulation = new CPConstrainedTriangulation(triangularMesh);
			// If a later segment fails, triangles already replaced for earlier segments stay
			// changed.
			for (int i = 0; i < vertexIndexes.Count - 1; i++) {
				uint idx1 = vertexIndexes[i];
				uint idx2 = vertexIndexes[i + 1];
				// Only segments with no existing mesh edge between their vertices need
				// retriangulating; an empty border means no side crosses the segment.
				if (triangularMesh.TriangleSides.Find(idx1, idx2) == null) {
					List<int> trianglesToRemove = new List<int>();
					List<uint> border = SearchBorder(idx1, idx2, trianglesToRemove);
					if (border.Count > 0) {
						List<uint> trianglesToAdd = new List<uint>();
						if (!cnndlyTriangulation.Calculate(idx1, idx2, border, trianglesToAdd)) {
							return false;
						}
						// The crossed triangles are removed before the new ones are added.
						RemoveTriangles(trianglesToRemove);
						AddTriangles(trianglesToAdd);
					}
				}
			}
			
			if (constraintType != ConstraintType.MandatoryLine) {
				RemoveTriangles(constraintType == ConstraintType.BreakLine);
			}
			
			return true;
		}
		
		private bool SearchVertices()
		{
			this.vertexIndexes = new List<uint>();
			for (int i = 0; i < constraints.Count; i++) {
				// Every point must match a mesh vertex; one miss fails the whole constraint.
				int idx = this.triangularMesh.GetVertexIndex(constraints[i]);
				if (idx == -1) {
					return false;
				}
				this.vertexIndexes.Add((uint)idx);
			}
			return true;
		}
		
		/// <summary>
		/// Closed constraints must have at least four entries with the last equal to the first.
		/// Coordinates are rounded to 4 decimals in place, which changes the caller's points.
		/// </summary>
		private bool IsValid()
		{
			if (constraintType == ConstraintType.MandatoryLine) {
				if (vertexIndexes.Count < 2) {
					return false;
				}
			}
			else {
				if (vertexIndexes.Count < 4) {
					return false;
				}
				
				if (vertexIndexes[0] != vertexIndexes[vertexIndexes.Count - 1]) {
					return false;
				}
				
				foreach (CPPoint3D vertex in constraints) {
					vertex.X = CPMath.Fix(vertex.X, 4);
					vertex.Y = CPMath.Fix(vertex.Y, 4);
				}
				
				// For cnt distinct vertices, angles taken in one turning direction sum to (cnt -
				// 2)π; in the other direction each is 2π minus that angle, giving 2π·cnt - (cnt -
				// 2)π = (cnt + 2)π. A square gives 2π or 6π. Any other sum, such as from a
				// self-crossing polyline, fails.
				double sum = 0.0;
				int cnt = constraints.Count - 1;
				for (int i = 0; i < cnt; i++) {
					CPPoint3D p1 = constraints[i];
					// The modulo wraps past the repeated closing point, so the last angles use the
					// first vertices again.
					CPPoint3D p2 = constraints[(i + 1) % cnt];
					CPPoint3D p3 = constraints[(i + 2) % cnt];
					CPAzimuth l1 = new CPAzimuth(p1.X - p2.X, p1.Y - p2.Y);
					CPAzimuth l2 = new CPAzimuth(p3.X - p2.X, p3.Y - p2.Y);
					double angle = l2.Radian - l1.Radian;
					if (angle < 0) {
						angle += 2 * Math.PI;
					}
					sum += angle;
				}
				
				// Both sides are rounded to 3 decimals so small floating error does not break the
				// equality test.
				sum = CPMath.Fix(sum, 3);
				if (sum == CPMath.Fix((cnt - 2) * Math.PI, 3)) {
					return true;
				}
				else if (sum == CPMath.Fix((cnt + 2) * Math.PI, 3)) {
					// Reversing both lists turns the polygon into the orientation that gives (cnt
					// - 2)π, keeping points and indexes aligned.
					constraints.Reverse();
					vertexIndexes.Reverse();
					return true;
				}
				return false;
			}
			return true;
		}
		
		private void SearchForAlignedVertices()
		{
			List<uint> newVertexIndexes = new List<uint>();
			for (int i = 0; i < vertexIndexes.Count - 1; i++) {
				uint idx1 = vertexIndexes[i];
				uint idx2 = vertexIndexes[i + 1];
				newVertexIndexes.Add(idx1);
				List<uint> alignedVertexIndexes = SearchForAlignedVertices(idx1, idx2);
				newVertexIndexes.AddRange(alignedVertexIndexes);
			}
			// The loop adds only each segment's start vertex, so the final vertex is appended
			// here.
			newVertexIndexes.Add(vertexIndexes[vertexIndexes.Count - 1]);
			this.vertexIndexes = newVertexIndexes;
		}
		
		/// <summary>
		/// Returns mesh vertices lying on the segment, ordered by distance from idx1, so the
		/// segment can be split at each of them instead of being crossed next to them.
		/// </summary>
		private List<uint> SearchForAlignedVertices(uint idx1, uint idx2)
		{
			List<uint> alignedVertexIndexes = new List<uint>();
			List<double> alignedVertexDistances = new List<double>();
			
			CPPoint3D endpoint1 = triangularMesh.PointCloud[(int)idx1];
			CPPoint3D endpoint2 = triangularMesh.PointCloud[(int)idx2];
			CPAngle angle = new CPAngle(endpoint1, endpoint2);
			
			double xMax = Math.Max(endpoint1.X, endpoint2.X);
			double yMax = Math.Max(endpoint1.Y, endpoint2.Y);
			double xMin = Math.Min(endpoint1.X, endpoint2.X);
			double yMin = Math.Min(endpoint1.Y, endpoint2.Y);
			for (uint i = 0; i < triangularMesh.PointCloud.Count; i++) {
				if (i != idx1 && i != idx2) {
					CPPoint3D vertex = triangularMesh.PointCloud[(int)i];
					// Inclusive comparisons keep vertices with the same X or Y as an endpoint,
					// so points on an exactly horizontal or vertical segment are found.
					if (vertex.X <= xMax && vertex.X >= xMin && vertex.Y <= yMax && vertex.Y >= yMin) {
						CPAngle currentAngle = new CPAngle(endpoint1, vertex);
						// A vertex counts as aligned when its direction from endpoint1 is within
						// 0.003 radians of the segment direction.
						if (Math.Abs(angle.Radian - currentAngle.Radian) < 0.003) {
							double distance = CPMath.Hypot(vertex.X - endpoint1.X, vertex.Y - endpoint1.Y);
							// Insertion sort on distance: a vertex at equal distance goes before
							// the one already listed, and setting distance to infinity marks it as
							// placed.
							for (int j = 0; j < alignedVertexIndexes.Count; j++) {
								if (alignedVertexDistances[j] >= distance) {
									alignedVertexIndexes.Insert(j, i);
									alignedVertexDistances.Insert(j, distance);
									distance = double.PositiveInfinity;
									break;
								}
							}
							if (distance != double.PositiveInfinity) {
								alignedVertexIndexes.Add(i);
								alignedVertexDistances.Add(distance);
							}
						}
					}
				}
			}
			
			return alignedVertexIndexes;
		}
		
		/// <summary>
		/// Returns a closed polygon around the segment v1-v2: v1, right-side vertices in crossing
		/// order, v2, left-side vertices in reverse, v1. With crossings whose right ends are r1, r2
		/// and left ends are l1, l2 it gives [v1, r1, r2, v2, l2, l1, v1]. It also collects each
		/// triangle touching a crossed side.
		/// </summary>
		private List<uint> SearchBorder(uint v1, uint v2, List<int> trianglesToRemove)
		{
			List<uint> leftVertices = new List<uint>();
			List<uint> rightVertices = new List<uint>();
			List<double> alignedDistances = new List<double>();
			
			CPPoint3D endpoint1 = triangularMesh.PointCloud[(int)v1];
			CPPoint3D endpoint2 = triangularMesh.PointCloud[(int)v2];
			
			foreach (DictionaryEntry entry1 in triangularMesh.TriangleSides) {
				Dictionary<string, CPTriangleSide> triangleSides = (Dictionary<string, CPTriangleSide>)entry1.Value;
				foreach (CPTriangleSide triangleSide in triangleSides.Values) {
					uint s1 = triangleSide.V1;
					uint s2 = triangleSide.V2;
					// Sides touching an endpoint share a vertex with the segment and cannot cross
					// it.
					if (s1 != v1 && s1 != v2 && s2 != v1 && s2 != v2) {
						CPPoint3D intersection = CheckIntersection(endpoint1, endpoint2, s1, s2);
						
						if (intersection != null) {
							uint left;
							uint right;
							CheckSide(endpoint1, endpoint2, s1, s2, out left, out right);
							double distance = endpoint1.GetDistance(intersection);
							
							// A vertex already listed on the same side gets a uint.MaxValue
							// placeholder rather than being skipped, so the three parallel lists
							// stay index-aligned for the sorted inserts; placeholders are removed
							// at the end.
							if(leftVertices.Contains(left)) {
								left = uint.MaxValue;
							}
							
							if (rightVertices.Contains(right)) {
								right = uint.MaxValue;
							}
							
							for (int i = 0; i < alignedDistances.Count; i++) {
								if (alignedDistances[i] > distance) {
									alignedDistances.Insert(i, distance);
									leftVertices.Insert(i, left);
									rightVertices.Insert(i, right);
									distance = double.PositiveInfinity;
									break;
								}
							}
							if (distance != double.PositiveInfinity) {
								alignedDistances.Add(distance);
								leftVertices.Add(left);
								rightVertices.Add(right);
							}
							
							// T1 and T2 are the triangles on each side of the crossed side; -1
							// means none, and duplicates are not added.
							if (triangleSide.T1 != -1 && !trianglesToRemove.Contains(triangleSide.T1)) {
								trianglesToRemove.Add(triangleSide.T1);
							}
							if (triangleSide.T2 != -1 && !trianglesToRemove.Contains(triangleSide.T2)) {
								trianglesToRemove.Add(triangleSide.T2);
							}
						}
					}
				}
			}
			
			List<uint> border = new List<uint>();
			if (leftVertices.Count > 0) {
				border.Add(v1);
				border.AddRange(rightVertices);
				border.Add(v2);
				leftVertices.Reverse();
				border.AddRange(leftVertices);
				border.Add(v1);
			}
			border.RemoveAll(IsUIntMaxValue);
			return border;
		}
		
		
		private static bool IsUIntMaxValue(uint u)
		{
			return u == uint.MaxValue;
		}
		
		private CPPoint3D CheckIntersection(CPPoint3D endpoint1, CPPoint3D endpoint2, uint s1, uint s2)
		{
			double endpoint1X = endpoint1.X;
			double endpoint1Y = endpoint1.Y;
			double endpoint2X = endpoint2.X;
			double endpoint2Y = endpoint2.Y;
			double endpoint1XMax = Math.Max(endpoint1X, endpoint2X);
			double endpoint1XMin = Math.Min(endpoint1X, endpoint2X);
			double endpoint1YMax = Math.Max(endpoint1Y, endpoint2Y);
			double endpoint1YMin = Math.Min(endpoint1Y, endpoint2Y);
			
			CPPoint3D point1 = triangularMesh.PointCloud[(int)s1];
			CPPoint3D point2 = triangularMesh.PointCloud[(int)s2];
			double sideEndpoint1X = point1.X;
			double sideEndpoint1Y = point1.Y;
			double sideEndpoint2X = point2.X;
			double sideEndpoint2Y = point2.Y;
			double sideEndpoint1XMax = Math.Max(sideEndpoint1X, sideEndpoint2X);
			double sideEndpoint1XMin = Math.Min(sideEndpoint1X, sideEndpoint2X);
			double sideEndpoint1YMax = Math.Max(sideEndpoint1Y, sideEndpoint2Y);
			double sideEndpoint1YMin = Math.Min(sideEndpoint1Y, sideEndpoint2Y);
			
			// Bounding boxes that do not overlap cannot intersect, so the exact test is skipped.
			if (endpoint1XMax < sideEndpoint1XMin || endpoint1XMin > sideEndpoint1XMax || endpoint1YMax < sideEndpoint1YMin || endpoint1YMin > sideEndpoint1YMax) {
				return null;
			}
			
			double denominator = (endpoint2X - endpoint1X) * (sideEndpoint2Y - sideEndpoint1Y) - (sideEndpoint2X - sideEndpoint1X) * (endpoint2Y - endpoint1Y);
			// A zero cross product means the segments are parallel.
			if (denominator == 0) {
				return null;
			}
			
			// firstDistance is the crossing parameter along the constraint and secondDistance
			// along the side, 0 at the first endpoint and 1 at the second. For constraint
			// (0,0)-(10,0) and side (5,-1)-(5,1): denominator 20, both parameters 0.5.
			double firstDistance = ((sideEndpoint1X - endpoint1X) * (sideEndpoint2Y - sideEndpoint1Y) - (sideEndpoint2X - sideEndpoint1X) * (sideEndpoint1Y - endpoint1Y)) / denominator;
			double secondDistance = ((sideEndpoint1X - endpoint1X) * (endpoint2Y - endpoint1Y) - (endpoint2X - endpoint1X) * (sideEndpoint1Y - endpoint1Y)) / denominator;
			// The open range 0.0001 to 0.9999 rejects crossings at or near an endpoint of either
			// segment.
			if (firstDistance < 0.9999 && firstDistance > 0.0001 && secondDistance < 0.9999 && secondDistance > 0.0001) {
				double endpointDeltaX = endpoint2X - endpoint1X;
				double endpointDeltaY = endpoint2Y - endpoint1Y;
				double endpointSlope;
				if (endpointDeltaX != 0) {
					endpointSlope = endpointDeltaY / endpointDeltaX;
				}
				else {
					endpointSlope = double.PositiveInfinity;
				}
				
				double sideDeltaX = sideEndpoint2X - sideEndpoint1X;
				double sideDeltaY = sideEndpoint2Y - sideEndpoint1Y;
				double sideSlope;
				if (sideDeltaX != 0) {
					sideSlope = sideDeltaY / sideDeltaX;
				}
				else {
					sideSlope = double.PositiveInfinity;
				}
				
				double deltaSlope = endpointSlope - sideSlope;
				// Slopes equal to 3 decimals are treated as parallel and give no intersection.
				if (CPMath.Fix(deltaSlope, 3) == 0) {
					return null;
				}
				// The point is taken along the constraint segment at the parameter found above.
			    secondDistance = endpoint1Y + firstDistance * endpointDeltaY;
			    // Runs after the Y line because it overwrites firstDistance, which the Y line
			    // still needs.
			    firstDistance = endpoint1X + firstDistance * endpointDeltaX;
			    CPPoint3D intersection = new CPPoint3D(firstDistance, secondDistance);
			    return intersection;
			}
			else {
				return null;
			}
		}
		
		private void CheckSide(CPPoint3D p1, CPPoint3D p2, uint s1, uint s2, out uint left, out uint right)
		{
			CPPoint3D p3 = triangularMesh.PointCloud[(int)s1];
			// Only s1 is classified; any result other than Left, including on the line, puts s1 on
			// the right.
			if (CPMath.Side(p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y) == PointPosition.Left) {
				left = s1;
				right = s2;
			}
			else {
				left = s2;
				right = s1;
			}
		}
		
		private void RemoveTriangles(List<int> trianglesToRemove)
		{
			foreach (int triangleIdx in trianglesToRemove) {
				triangularMesh.RemoveTriangle(triangleIdx);
			}
		}
		
		private void AddTriangles(List<uint> trianglesToAdd)
		{
			// trianglesToAdd holds vertex index triples, so each step of 3 adds one triangle.
			for (int i = 0; i < trianglesToAdd.Count; i += 3) {
				triangularMesh.AddTriangle(trianglesToAdd[i], trianglesToAdd[i + 1], trianglesToAdd[i + 2]);
			}
		}
		
		private void RemoveTriangles(bool inside)
		{
			// A triangle is tested by its barycenter against the constraint polygon; inside true
			// removes Inside triangles, false removes Outside ones, and a barycenter on the border
			// keeps the triangle.
			for (int i = 0; i < triangularMesh.TriangleCount; i++) {
				uint v1, v2, v3;
				triangularMesh.GetTriangle(i, out v1, out v2, out v3);
				
				// Only a triangle whose three indexes are all 0 is skipped.
				if (v1 != 0 || v2 != 0 || v3 != 0) {
					CPPoint3D p1 = triangularMesh.PointCloud[(int)v1];
					CPPoint3D p2 = triangularMesh.PointCloud[(int)v2];
					CPPoint3D p3 = triangularMesh.PointCloud[(int)v3];
					CPPoint3D bary = CPGeomUtil.Barycenter(p1, p2, p3);
					PointPolygonPosition position = CPGeomUtil.Inside(constraints, bary);
					if ((inside && position == PointPolygonPosition.Inside) || (!inside && position == PointPolygonPosition.Outside)) {
						triangularMesh.RemoveTriangle(i);
					}
				}
			}
		}
	}
}
