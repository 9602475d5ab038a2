/*
 * A bindable list of CPCoordinate with survey helpers: area and perimeter of the polygon the
 * points form, azimuth/distance legs between consecutive points, renumbering, and searches for
 * points without valid elevation, with repeated names or with repeated coordinates. Area,
 * Perimeter and the list-filling GetAzimuthDistances go through ToPoints, which gives up on the
 * whole list if any point is invalid. The collection reads and writes itself as a count followed
 * by that many coordinates.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TortaTix.Point;
using System.Collections.Generic;
using TortaTix.General;
using SysaNix;
using TortaTix.Surveying.AzimuthDistance;

namespace TortaTix.Surveying.Coordinates
{
	// =============================================
	//
	// CPCoordinateCollection
	//
	// =============================================

	public class CPCoordinateCollection : BindingList<CPCoordinate>
	{
		/// <summary>
		/// Returns the points in list order, or null as soon as one fails IsValid, so a single bad
		/// point makes its callers fall back to their empty result.
		/// </summary>
		private CPPoint3DCollection ToPoints()
		{
			CPPoint3DCollection points = new CPPoint3DCollection();
			foreach(var p in this)
			{
				if(!p.Point.IsValid())
					return null;

				points.Add(p.Point);
			}

			return points;
		}
		
		#region Public Methods
		public double Area()
		{
			// Returns PositiveInfinity for any invalid point, fewer than three points or a zero
			// area; two points, for example, never give an area.
			double area = double.PositiveInfinity;
			var coords=ToPoints();
			if(coords!=null && coords.Count>2)
			{
				area = coords.Area();
				if(area==0)
					area = double.PositiveInfinity;
			}

			return area;
		}

		public double Perimeter()
		{
			// Follows the same rules as Area: PositiveInfinity for an invalid point, fewer than
			// three points or a zero result.
			double perimeter = double.PositiveInfinity;
			var coords=ToPoints();
			if(coords!=null && coords.Count>2)
			{
				perimeter = coords.Perimeter();
				if(perimeter==0)
					perimeter = double.PositiveInfinity;
			}

			return perimeter;
		}

		public void GetAzimuthDistances(List<CPAzimuth> azimuths, List<double> distances)
		{
			// Both lists are cleared first, so on failure the caller gets them empty. n valid
			// points give n - 1 azimuth/distance pairs, with leg i running from point i-1 to point
			// i.
			azimuths.Clear();
			distances.Clear();
			CPPoint3DCollection points=ToPoints();
			if(points==null || points.Count<2)
				return;

			for(int i=1;i<points.Count;i++)
			{
				CPPoint3D p0 = points[i-1];
				CPPoint3D p1 = points[i];
				CPAzimuth azm = new CPAzimuth(p0,p1);
				double dst = p0.GetDistance(p1);
				azimuths.Add(azm);
				distances.Add(dst);
			}
		}

		public CPAzimuthDistanceCollection GetAzimuthDistances()
		{
			var azdists=new CPAzimuthDistanceCollection();
			// Fewer than two coordinates return null, not an empty collection.
			if(Count<2)
				return null;

			CPAzimuthDistance ad=null;
			// Invalid points are kept here. Each entry gets the start point's name and X/Y, with
			// PositiveInfinity turned into null, plus the azimuth and distance to the next point.
			for(int i=1;i<Count; i++)
			{
				var pi    = this[i-1];
				var piPls = this[i];
				CPAzimuth azm = new CPAzimuth(pi.Point,piPls.Point);
				double dst = pi.Point.GetDistance(piPls.Point);
				double? dstP = dst==double.PositiveInfinity? null : dst;
				double? x = pi.Point.X == double.PositiveInfinity ? null : pi.Point.X;
				double? y = pi.Point.Y == double.PositiveInfinity ? null : pi.Point.Y;
				ad=new CPAzimuthDistance(pi.Name,x,y,azm,dstP);
				azdists.Add(ad);
			}

			// The last point gets its own entry with a default azimuth and no distance, so n
			// coordinates produce n entries.
			var last=this[Count-1];
			double? xl = last.Point.X == double.PositiveInfinity ? null : last.Point.X;
			double? yl = last.Point.Y == double.PositiveInfinity ? null : last.Point.Y;
			ad=new CPAzimuthDistance(last.Name,xl,yl,new CPAzimuth(),null);
			azdists.Add(ad);
			return azdists;
		}

		public void Renumber(int startNumber, int step)
		{
			// Names become decimal strings advancing by step: start 10 with step 5 over three
			// points gives 10, 15, 20. startNumber is a local copy, so the caller's value is
			// unchanged.
			foreach(var p in this)
			{
				p.Name = string.Format("{0}",startNumber);
				startNumber+=step;
			}
		}

		public List<CPCoordinate> GetPointsWithInvalidQuota()
		{
			List<CPCoordinate> ptsWithOutInvalidQuota=new List<CPCoordinate>();

			// Selects, in list order, the coordinates whose point fails IsValid3D.
			var selectedPts = from p in this
				where !p.Point.IsValid3D()
					select p;

			ptsWithOutInvalidQuota.AddRange(selectedPts);
			return ptsWithOutInvalidQuota;
		}

		public List<CPCoordinate> GetRepeatedByName()
		{
			List<CPCoordinate> repeatedPoints=new List<CPCoordinate>();
			// Counts each name once. For a name seen more than once, every occurrence after the
			// first in list order is reported: A, B, A, A yields the second and third A.
			var frequenciesByName = from p in this
						  group p by p.Name
						into pts
						select new
				{
							Key=pts.Key,
							Count=pts.Count()
				};

			foreach(var fq in frequenciesByName)
			{
				if(fq.Count>1)
				{
					var selectedPts = from p in this
						where p.Name==fq.Key
							select p;
					for(int i=1;i<selectedPts.Count();i++)
						repeatedPoints.Add(selectedPts.ToList()[i]);
				}
			}

			return repeatedPoints;
		}

		public List<CPCoordinate> GetRepeatedByCoordinates(int coordinatePrecision, int elevationPrecision)
		{
			List<CPCoordinate> repeatedPoints=new List<CPCoordinate>();
			for(int i=0;i<Count;i++)
			{
				CPCoordinate ptI=this[i];
				// A point already reported as a repeat isn't used as a base again, and points
				// failing IsValid are skipped on both sides.
				if(repeatedPoints.Contains(ptI)||!ptI.Point.IsValid())
					continue;

				for(int j=i+1;j<Count;j++)
				{
					CPCoordinate ptJ=this[j];
					if(!ptJ.Point.IsValid())
						continue;

					// Two points match when X and Y agree after CPMath.Fix with
					// coordinatePrecision and Z agrees after CPMath.Fix with elevationPrecision;
					// the later point of the pair is reported.
					if( 
						(CPMath.Fix(ptI.Point.X,coordinatePrecision)==CPMath.Fix(ptJ.Point.X,coordinatePrecision)) &&
					    (CPMath.Fix(ptI.Point.Y,coordinatePrecision)==CPMath.Fix(ptJ.Point.Y,coordinatePrecision)) &&
					    (CPMath.Fix(ptI.Point.Z,elevationPrecision)==CPMath.Fix(ptJ.Point.Z,elevationPrecision))
					    )
						repeatedPoints.Add(ptJ);
				}
			}

			return repeatedPoints;
		}

		public CPCoordinate Find(string ptName)
		{
			var coords = from p in this where p.Name == ptName select p;
			// Returns the first exact-name match, or null if none.
			return coords.FirstOrDefault();
		}
		#endregion

		#region Serialize Methods
		public void SerializeIn(BinaryReader binStream)
		{
			// Existing items are dropped before loading; each coordinate is read into a new
			// default CPCoordinate and added in stream order.
			Clear ();
			int nPoints=binStream.ReadInt32();
			for(int j=0; j<nPoints; j++)
			{
				CPCoordinate p = new CPCoordinate();
				p.SerializeIn (binStream);
				Add (p);
			}
		}

		public void SerializeOut(BinaryWriter binStream)
		{
			//Para corrigir o nPoints
			int nPoints = 0;
			// The count must equal the number of items written, so counting and writing use the
			// same filter: a non-empty name and a valid point. Items failing it are left out of
			// the stream.
			foreach(var p in this)
				if(p.Name.Length>0 && p.Point.IsValid())
					nPoints++;
			binStream.Write(nPoints);
			foreach(var p in this)
				if(p.Name.Length>0 && p.Point.IsValid())
					p.SerializeOut(binStream);
		}
		#endregion
	}
}
