/*
 * Keeps an ordered list of geodetic points and finds duplicates either by name or by rounded
 * coordinates, returning every copy after the first one found. It also renames points in sequence
 * and persists the list as an Int32 count followed by each point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using SysaNix;

namespace TortaTix.Surveying.Coordinates
{
    public class CPGeodeticPointCollection : BindingList<CPGeodeticPoint>
    {
        public CPGeodeticPointCollection()
            :base()
        {
        }

        /// <summary>
        /// Names follow collection order: start 100 and step 10 give "100", "110", "120".
        /// </summary>
        public void Renumber(int startNumber, int step)
        {
            foreach (CPGeodeticPoint p in this)
            {
                p.Name = String.Format("{0}", startNumber);
                startNumber += step;
            }
        }

        /// <summary>
        /// Names are grouped exactly, so a difference in case makes a different name; for names A,
        /// B, A, A the second and third A are returned.
        /// </summary>
        public List<CPGeodeticPoint> GetRepeatedByName()
        {
            List<CPGeodeticPoint> repeated = new List<CPGeodeticPoint>();

            var repKeys = from p in this
                          group p by  p.Name into g
                          select new { Key = g.Key, Count = g.Count() };

            foreach (var key in repKeys)
            {
                if (key.Count > 1)
                {
                    var pList = (from p in this
                                 where p.Name == key.Key
                                 select p);

                    for (int i = 1; i < pList.Count(); i++)
                    {
                        repeated.Add(pList.ToList()[i]);
                    }
                }
            }

            return repeated;
        }

        /// <summary>
        /// Each point is compared with every later one, and a point already marked is not used as a
        /// base, so three matching points x, y, z give y and z once each. Latitude and longitude
        /// are compared after CPMath.Fix with angularPrecision + 5, and altitude with
        /// elevationPrecision.
        /// </summary>
        public List<CPGeodeticPoint> GetRepeatedByCoordinates(int angularPrecision, int elevationPrecision )
        {
            List<CPGeodeticPoint> repeated = new List<CPGeodeticPoint>();

            for( int i = 0; i < Count; i++ )
            {
                CPGeodeticPoint p0 = this[ i ];

                if( repeated.Contains(p0)==false && p0.IsValid())
                {
                    for( int j = i + 1; j < Count; j++ )
                    {
                        CPGeodeticPoint p1 = this[ j ];

                        // Invalid points are skipped on both sides, so Altitude.Value is read only
                        // when an altitude is set.
                        if (p1.IsValid() == false)
                            continue;

                        if (CPMath.Fix(p0.Latitude.Radian, angularPrecision + 5) == CPMath.Fix(p1.Latitude.Radian , angularPrecision + 5))
                        {
                            if (CPMath.Fix(p0.Longitude.Radian, angularPrecision + 5) == CPMath.Fix(p1.Longitude.Radian, angularPrecision + 5))
                            {
                                if (CPMath.Fix(p0.Altitude.Value, elevationPrecision) == CPMath.Fix(p1.Altitude.Value, elevationPrecision))
                                {
                                    repeated.Add(p1);
                                }
                            }
                        }
                    }
                }
            }

            return repeated;
        }
        
        public void SerializeIn(BinaryReader binStream)
        {
            // Clears first, so loading replaces the current points.
            Clear();

            int numOfPoints = binStream.ReadInt32();
            for (int i = 0; i < numOfPoints; i++)
            {
                CPGeodeticPoint point = new CPGeodeticPoint();
                point.SerializeIn(binStream);
                this.Add(point);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Count);
            foreach (CPGeodeticPoint point in this)
            {
                point.SerializeOut(binStream);
            }       
        }
    }
}
