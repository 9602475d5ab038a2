/*
 * Holds one geodetic datum: optional ellipsoid parameters (semi-minor axis, semi-major axis,
 * flattening) and an optional three-part translation vector. The values are stored in a binary
 * stream after the base class's own data. A missing value is written as positive infinity and read
 * back as null, so SerializeIn must read the six doubles in the same order SerializeOut writes
 * them. Five static GUIDs mark built-in datums, and Reserved reports whether this instance carries
 * one of them.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

using SysaNix;

namespace TortaTix.Surveying.GeoDatum
{
    public class CPDatum : CPNameable
    {
        /// <summary>Semi-minor axis.</summary>
        public double? SemiMinorAxis { get; set; }
        /// <summary>Semi-major axis.</summary>
        public double? SemiMajorAxis { get; set; }
        /// <summary>Flattening</summary>
        public double? Flatness { get; set; }

        /// <summary>Translation vector.[m]</summary>
        public double? DeltaX { get; set; }
        /// <summary>Translation vector.[m]</summary>
        public double? DeltaY { get; set; }
        /// <summary>Translation vector.[m]</summary>
        public double? DeltaZ { get; set; }

        /// <summary>For those who do not have configurable parameters.</summary>
        [Browsable(false)]
        public bool Reserved
        {
            // True when the inherited Guid equals any of the five static GUIDs in the Reserved
            // Data region, and false for every other Guid.
            get { return (Guid == GuidCorregoAlegre || Guid == GuidSAD69 || Guid == GuidSIRGAS2000 || Guid == GuidWGS84_G1150 || Guid == GuidWGS84_G873); }
        }

        /// <summary> Default constructor </summary>
        public CPDatum()
            : base(ObjectType.Undefined, "", "", 1)
        {
            // Name and Description are empty rather than null after default construction, and all
            // six numeric values stay null.
            Name = "";
            Description = "";
        }

        /// <summary> Copy constructor </summary>
        public CPDatum(CPDatum datum)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // Copies the name, the description and the six numeric values, but not the Guid.
            Name = datum.Name;
            Description = datum.Description;
            SemiMinorAxis = datum.SemiMinorAxis;
            SemiMajorAxis = datum.SemiMajorAxis;
            Flatness = datum.Flatness;
            DeltaX = datum.DeltaX;
            DeltaY = datum.DeltaY;
            DeltaZ = datum.DeltaZ;
        }

        /// <summary> Parameterized constructor </summary>
        /// <param name="name">Nombre del datum.</param>
        /// <param name="descript">Nombre fuente de la realización.</param>
        /// <param name="major">Semieje mayor del elipsoide.[m]</param>
        public CPDatum(string name, string descript, double? major, double? flat, double? dX, double? dY, double? dZ)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // This constructor has no semi-minor axis parameter, so SemiMinorAxis stays null until
            // a caller sets it.
            Name = name;
            Description = descript;
            SemiMajorAxis = major;
            Flatness = flat;
            DeltaX = dX;
            DeltaY = dY;
            DeltaZ = dZ;
        }

        #region Serialization

        /// <summary> Reader
        /// Serialization in
        /// </summary>
        /// <param name="binStream">Stream</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // Base data comes first, then six doubles in a fixed order: semi-minor, semi-major,
            // flattening, X, Y, Z. This must match SerializeOut exactly or every later field is
            // misread.
            base.SerializeIn(binStream);

            double db;
            db = binStream.ReadDouble();
            // Positive infinity is the marker for "no value". A stored infinity becomes null,
            // while a real number such as 6378137.0 is kept as is.
            SemiMinorAxis = (db != double.PositiveInfinity) ? db : null;

            db = binStream.ReadDouble();
            SemiMajorAxis = (db != double.PositiveInfinity) ? db : null;

            db = binStream.ReadDouble();
            Flatness = (db != double.PositiveInfinity) ? db : null;

            db = binStream.ReadDouble();
            DeltaX = (db != double.PositiveInfinity) ? db : null;

            db = binStream.ReadDouble();
            DeltaY = (db != double.PositiveInfinity) ? db : null;

            db = binStream.ReadDouble();
            DeltaZ = (db != double.PositiveInfinity) ? db : null;
        }

        /// <summary> Writer
        /// Serialization out
        /// </summary>
        /// <param name="binStream">Stream</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Writes the base data first, in the same order SerializeIn reads it back.
            base.SerializeOut(binStream);

            // A null value is written as positive infinity. A value that is itself positive
            // infinity therefore reads back as null.
            binStream.Write(!SemiMinorAxis.HasValue ? double.PositiveInfinity : SemiMinorAxis.Value);
            binStream.Write(!SemiMajorAxis.HasValue ? double.PositiveInfinity : SemiMajorAxis.Value);
            binStream.Write(!Flatness.HasValue ? double.PositiveInfinity : Flatness.Value);
            binStream.Write(!DeltaX.HasValue ? double.PositiveInfinity : DeltaX.Value);
            binStream.Write(!DeltaY.HasValue ? double.PositiveInfinity : DeltaY.Value);
            binStream.Write(!DeltaZ.HasValue ? double.PositiveInfinity : DeltaZ.Value);
        }
        #endregion

        #region Reserved Data
        /// <summary>
        /// These are the GUIDs that Reserved compares against.
        /// </summary>
        public static Guid GuidCorregoAlegre = new Guid("dafc847e-7f0a-48a9-aca2-eaf1d6a1e55c");
        public static Guid GuidSAD69 = new Guid("29043f34-647e-4b3d-bb4e-ba6dcd6d6bd2");
        public static Guid GuidSIRGAS2000 = new Guid("11fb2eda-6a9a-49e8-9970-c22c56a3ed1d");
        public static Guid GuidWGS84_G873 = new Guid("53ac87a7-cfa4-463c-9a6a-66e9b19c4a22");
        public static Guid GuidWGS84_G1150 = new Guid("a77bc08c-2827-40b4-9bd9-9882663aa99d");
        #endregion
    }
}
