/*
 * Describes one boundary between two named survey points: their coordinates, the kind of limit and
 * text about owner and registry. Its display methods derive azimuth, length, an end coordinate, a
 * geodetic angle and a scale factor from Start and End, the last two through a CPDatumClass.
 * SerializeOut sets the base Version to 100 and follows it with a boundary-level version byte, and
 * SerializeIn maps retired boundary types onto current ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying.GeoDatum;
using System.Globalization;

namespace TortaTix.GeoReferencing
{
    /// <summary>
    /// Class that describes a boundary.
    /// </summary>
    public class CPBoundary: CPObject
    {
        /// <summary>
        /// Boundary initial coordinate
        /// </summary>
        [Browsable(false)]
        public CPPoint3D Start;

        /// <summary>
        /// Boundary final coordinate
        /// </summary>
        [Browsable(false)]
        public CPPoint3D End;


        /// <summary>
        /// Name of the start point, separate from its coordinates in Start;
        /// CPBoundaryCollection.FindByStartEnd matches on this and EndPoint.
        /// </summary>
        public string StartPoint { get; set; }

        public string EndPoint { get; set; }

        public BoundaryType BoundType { get; set; }

        public string AuxText { get; set; }

        public string DistanceText { get; set; }


        public string Owner { get; set; }

        public string CodeSNCR { get; set; }

        public String CodeCNS { get; set; }

        public string Registry { get; set; }

        public string DescritiveText { get; set; }

        /// <summary>
        /// Builds a default boundary.
        /// </summary>
       public CPBoundary(String startPoint = "", 
                         String endPoint = "", 
                         BoundaryType boundType = BoundaryType.Unknown, 
                         String auxText = "", 
                         String distance = "", 
                         String owner="",
                         String code="",
                         String registry="",
                         String cns="",
                         String descritive = "") : base()
        {
            // Start and End are allocated here because SerializeIn reads into them in place.
            StartPoint = startPoint;
            Start = new CPPoint3D();
            EndPoint = endPoint;
            End = new CPPoint3D();
            BoundType = boundType;
            AuxText = auxText;
            DistanceText = distance;

            Owner = owner;
            CodeSNCR = code;
            Registry = registry;
            CodeCNS = cns;
            DescritiveText = descritive;
        }

        public CPBoundary(CPBoundary bound) : base()
        {
            this.StartPoint = bound.StartPoint;
            // Start and End are copied, so moving a point of one leaves the other unchanged.
            this.Start = new CPPoint3D(bound.Start);
            this.EndPoint = bound.EndPoint;
            this.End = new CPPoint3D(bound.End);
            this.BoundType = bound.BoundType;
            this.AuxText = bound.AuxText;
            this.DistanceText = bound.DistanceText;

            this.Owner = bound.Owner;
            this.CodeSNCR = bound.CodeSNCR;
            this.Registry = bound.Registry;
            this.CodeCNS = bound.CodeCNS;
            this.DescritiveText = bound.DescritiveText;
        }

        #region DisplayMethods
        /// <summary>
        /// Get's the azimuth from start and end points.
        /// </summary>
        public CPAzimuth GetAzimuth()
        {
            return new CPAzimuth(Start, End);
        }

        /// <summary>
        /// Calcuates the distance from start position to end.
        /// </summary>
        public Double GetDistance()
        {
            return this.Start.GetDistance(this.End);
        }

        
        /// <summary>
        /// Gets the end coordinate 
        /// of the boundary.
        /// </summary>
        public Double GetEndCoordinate(Char ch)
        {
            // 'N' selects the northing End.Y; any other character, 'E' included, returns End.X.
            if(ch == 'N')
            {
                return this.End.Y;
            }

            return this.End.X;
        }

        /// <summary>
        /// Gets a geodetic angle of the end point from UTM.
        /// </summary>
        /// <param name="datumClass"></param>
        /// <param name="ch"></param>
        public CPAngle GetGeodetic(CPDatumClass datumClass, char ch)
        {
            return CPBoundary.GetGeodetic(datumClass, this.End, ch);
        }

        /// <summary>
        /// Gets a geodetic angle of a point from UTM.
        /// </summary>
        /// <param name="datumClass"></param>
        /// <param name="ptUTM"></param>
        /// <param name="ch"></param>
        public static CPAngle GetGeodetic(CPDatumClass datumClass, CPPoint3D ptUTM, char ch)
        {
            CPAngle lat = new CPAngle();
            CPAngle lon = new CPAngle();
            // Only X and Y go to UTMToGeodetic; Z is ignored. 'E' returns the first angle it fills
            // and any other character the second.
            datumClass.UTMToGeodetic(ref lat, ref lon, ptUTM.X, ptUTM.Y);

            if(ch == 'E')
            {
                return lat;
            }
            return lon;
        }

        /// <summary>
        /// Gets the scale factor of a boundary.
        /// </summary>
        public String GetKFactor(CPDatumClass datumClass, int nPrec)
        {
            // Builds a custom format with nPrec zeros after the point: nPrec = 4 gives {0:0.0000},
            // so 0.999612 prints as 0.9996. A negative nPrec makes the string constructor throw.
            String format = "{0:0." + new string('0', nPrec) + "}";
            // A fixed '.' separator keeps the output the same under every current culture.
            NumberFormatInfo nFI = new NumberFormatInfo { NumberDecimalSeparator = "." };

            // Coordinates go northing first: Y then X of Start, then of End.
            return string.Format(nFI, format, datumClass.ScaleFactorLine(Start.Y, Start.X, 
                                                                          End.Y, End.X));


        }

        public String GetBoundTypeString()
        {
            // A BoundType missing from the table, such as a retired value SerializeIn maps away,
            // makes the indexer throw KeyNotFoundException.
            Dictionary<BoundaryType, String> d = GetBoundaryTypeNames();
            return (d[this.BoundType]);
        }

        public static Dictionary<BoundaryType, String> GetBoundaryTypeNames()
        {
            // A new dictionary is built on every call; Unknown maps to an empty string and the
            // others to names from CPGeoReferencingStringTable.
            return new Dictionary<BoundaryType, String> {
                { BoundaryType.Unknown , ""},
                { BoundaryType.Fence , CPGeoReferencingStringTable.Fence},
                { BoundaryType.Wall , CPGeoReferencingStringTable.Wall },
                { BoundaryType.Road , CPGeoReferencingStringTable.Road },
                { BoundaryType.Ditch , CPGeoReferencingStringTable.Ditch },
                { BoundaryType.Canal , CPGeoReferencingStringTable.Canal },
                { BoundaryType.IdealLine, CPGeoReferencingStringTable.IdealLine },
                { BoundaryType.OtherArtificialLimit, CPGeoReferencingStringTable.OtherArtificialLimit },
                { BoundaryType.WaterStream, CPGeoReferencingStringTable.WaterStream },
                { BoundaryType.CrestLine, CPGeoReferencingStringTable.CrestLine },
                { BoundaryType.Gorge, CPGeoReferencingStringTable.Gorge },
                { BoundaryType.HillsideCrest, CPGeoReferencingStringTable.HillsideCrest },
                { BoundaryType.HillsideBase, CPGeoReferencingStringTable.HillsideBase },
                { BoundaryType.OtherNaturalLimit, CPGeoReferencingStringTable.OtherNaturalLimit },
            };
        }
        #endregion


        #region ISerilizable members
        /// <summary>
        /// Reads a boundary from a binary reader.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            Byte version = 1;

            // A base Version of 100 or more marks the layout with its own version byte; older data
            // has none and is read as version 1.
            if (this.Version >= 100)
            {
                version = binStream.ReadByte();
            }

            // A version byte of 0 skips all reading and leaves the fields as they were.
            if (version >= 1)
            {
                // Start and End are read in place, so they must not be null; the read order
                // matches SerializeOut.
                this.StartPoint = binStream.ReadString();
                this.Start.SerializeIn(binStream);
                this.EndPoint = binStream.ReadString();
                this.End.SerializeIn(binStream);
                this.BoundType = (BoundaryType)binStream.ReadInt32();
                this.AuxText = binStream.ReadString();
                this.DistanceText = binStream.ReadString();

                this.Owner = binStream.ReadString();
                this.CodeSNCR = binStream.ReadString();
                this.Registry = binStream.ReadString();
                // Retired types are folded into current ones: Hedgerow becomes Fence, River, Brook
                // and Creek become WaterStream, and MunicipalRoad, InternalRoad and Highway become
                // Road.
                if (this.BoundType == BoundaryType.Hedgerow)
                {
                    this.BoundType = BoundaryType.Fence;
                }
                else if (this.BoundType == BoundaryType.River || this.BoundType == BoundaryType.Brook || this.BoundType == BoundaryType.Creek)
                {
                    this.BoundType = BoundaryType.WaterStream;
                }
                else if (this.BoundType == BoundaryType.MunicipalRoad || this.BoundType == BoundaryType.InternalRoad || this.BoundType == BoundaryType.Highway)
                {
                    this.BoundType = BoundaryType.Road;
                }
                // Version 1 records end here, so these two fields are cleared before the version 2
                // read instead of keeping earlier values.
                this.CodeCNS = "";
                this.DescritiveText = "";
                if (version >= 2)
                {
                    this.CodeCNS = binStream.ReadString();
                    this.DescritiveText = binStream.ReadString();
                }
            }
        }

        /// <summary>
        /// Writes boundary to a binary writer.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            // Version is set to 100 before the base writes, matching the test in SerializeIn that
            // expects the version byte below; the object keeps Version 100 afterwards.
            this.Version = 100;
            base.SerializeOut(binStream);
            binStream.Write((Byte)2);//version
            // BinaryWriter.Write(string) throws ArgumentNullException on null, so no string
            // property may be null when writing; the constructor defaults are empty strings.
            binStream.Write(this.StartPoint);
            this.Start.SerializeOut(binStream);
            binStream.Write(this.EndPoint);
            this.End.SerializeOut(binStream);
            // The type is stored as its Int32 value and cast back on read, so the enum numbers
            // must stay fixed for stored data to keep its meaning.
            binStream.Write((Int32)this.BoundType);
            binStream.Write(this.AuxText);
            binStream.Write(this.DistanceText);

            binStream.Write(this.Owner);
            binStream.Write(this.CodeSNCR);
            binStream.Write(this.Registry);
            binStream.Write(this.CodeCNS);
            binStream.Write(this.DescritiveText);
        }

        #endregion
    }
}
