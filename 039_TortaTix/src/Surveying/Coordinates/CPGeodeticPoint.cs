/*
 * Represents a named point by latitude, longitude and an optional altitude, and writes them after
 * the base object's data. Altitude is kept in a plain double where positive infinity means none,
 * and the nullable property converts between the two forms in both directions.
 */
using System;
using TortaTix.General;
using SysaNix;
using System.IO;

namespace TortaTix.Surveying.Coordinates
{
    public class CPGeodeticPoint : CPGeomNameableObject
    {
        double altitude;
        public double? Altitude {
            get
            {
                if( altitude == double.PositiveInfinity )
                    return null;

                return altitude; 
            }
            set
            {
                altitude = value == null ? double.PositiveInfinity : value.Value;
            }
        }
        
        public CPAngle Longitude { get; set; }
        public CPAngle Latitude { get; set; }

        public CPGeodeticPoint() 
            :base(GeometricType.GeodeticPoint,"" ,"" )
        {
            altitude = double.PositiveInfinity;
            Latitude = new CPAngle();
            Longitude = new CPAngle();
        }


        /// <summary>
        /// Always sets an altitude, since the parameter is a non-nullable double.
        /// </summary>
        public CPGeodeticPoint( String name, String description, CPAngle latitude, CPAngle  longitude, 
                            double altitud)
            :base(GeometricType.GeodeticPoint, name, description)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitud;
        }

        /// <summary>
        /// Latitude and Longitude are assigned by reference, so the copy shares those angle objects
        /// with the source point.
        /// </summary>
        public CPGeodeticPoint( CPGeodeticPoint point)
            :base(point)
        {
            Altitude = point.Altitude;
            Latitude = point.Latitude;
            Longitude = point.Longitude;
        }

        public override string ToString()
        {
            return Name + ", " + Description + Latitude + ", "
                + Longitude + ", " + altitude;
        }

        /// <summary>
        /// A point is valid only when both angles report valid and an altitude is set.
        /// </summary>
        public bool IsValid()
        {
            if (Longitude.IsValid() && Latitude.IsValid() && Altitude != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the angles into the existing Latitude and Longitude objects, so these must be
        /// non-null, as the parameterless constructor ensures; fields are read only for Version 1.
        /// </summary>
        public override void  SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                altitude = binStream.ReadDouble();
                Latitude.SerializeIn(binStream);
                Longitude.SerializeIn(binStream);
            }
        }

        public override void  SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // The raw field is written, so a missing altitude is stored as positive infinity and
            // maps back to null on read.
            binStream.Write(altitude);
            Latitude.SerializeOut(binStream);
            Longitude.SerializeOut(binStream);
        }
    }
}
