namespace Bentley.WmsClient
{
	using System;

	using Bentley.Geometry;
	using Bentley.GeoCoordinates;

	/// <summary>
	/// GeoRange is a utility class used to manage Lat0,Lon0 and Lat1,Lon1
	/// and intersections between them.
	/// </summary>
	class GeoRange
	{
		public double maxLongitude;
		public double minLongitude;
		public double maxLatitude;
		public double minLatitude;

		/// <summary>
		/// Constructs a new GeoRange and stores the input params in the appropriate variables.
		/// </summary>
		/// <param name="maxLat"></param>
		/// <param name="maxLong"></param>
		/// <param name="minLat"></param>
		/// <param name="minLong"></param>
		public GeoRange(double maxLat, double maxLong, double minLat, double minLong)
		{
			// Arguments may come in either order; after this, max is never below min.
			if (maxLat > minLat)
			{
				maxLatitude = maxLat;
				minLatitude = minLat;
			}
			else
			{
				maxLatitude = minLat;
				minLatitude = maxLat;
			}

			if (maxLong > minLong)
			{
				maxLongitude = maxLong;
				minLongitude = minLong;
			}
			else
			{
				maxLongitude = minLong;
				minLongitude = maxLong;
			}
		}

		/// <summary>
		/// Constructs a new GeoRange that represents an intersection of the receiver with the 
		/// passed GeoRange.
		/// </summary>
		/// <param name="r">The GeoRange to intersect the receiver with.</param>
		/// <returns>
		/// A GeoRange that represents the results of an intersection. If r is null, the receiver 
		/// is returned.
		/// </returns>
		public GeoRange Intersect(GeoRange r)
		{
			if (null == r)
				return this;

			double top;
			double bottom;
			double left;
			double right;

			// The overlap is the larger of the minimums and the smaller of the maximums on each
			// axis.
			left = Math.Max(minLongitude, r.minLongitude);
			top = Math.Min(maxLatitude, r.maxLatitude);
			right = Math.Min(maxLongitude, r.maxLongitude);
			bottom = Math.Max(minLatitude, r.minLatitude);

			// minLong,maxLat and maxLong,minLat should become the middle effectively

			if (left > right)
				left = right;

			if (bottom > top)
				bottom = top;

			// Argument order matches the constructor: maxLat, maxLong, minLat, minLong.
			return new GeoRange(top, right, bottom, left);
		}

		/// <summary>
		/// Calculates the area of a the GeoRange.
		/// </summary>
		/// <returns>
		/// A double that represents the area of the GeoRange.
		/// </returns>
		public double Area()
		{
			// Measured in square degrees, with no adjustment for latitude or for crossing the
			// 180th meridian.
			return (maxLongitude - minLongitude) * (maxLatitude - minLatitude);
		}

		/// <summary>
		/// Compares two GeoRanges to see which is a better fit.
		/// </summary>
		/// <param name="candidate">A candidate.</param>
		/// <param name="prevBest">The previous best.</param>
		/// <returns>
		/// A GeoRange that represents whichever GeoRange was a better fit.
		/// </returns>
		public GeoRange BetterFit(GeoRange candidate, GeoRange prevBest)
		{
			// No intersection
			if (candidate.maxLatitude < minLatitude || candidate.minLatitude > maxLatitude || candidate.maxLongitude < minLongitude || candidate.minLongitude > maxLongitude)
				return prevBest;

			// No previous fit - nothing to compare with
			if (null == prevBest)
				return candidate;

			// The candidate replaces prevBest only when its overlap with this range is strictly
			// larger, so ties keep prevBest.
			GeoRange candidateIntersection = Intersect(candidate);
			GeoRange prevBestIntersection = Intersect(prevBest);

			if (candidateIntersection.Area() > prevBestIntersection.Area())
				return candidate;

			return prevBest;
		}
	}
}
