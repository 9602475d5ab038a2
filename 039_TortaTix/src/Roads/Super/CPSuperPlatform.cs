namespace TortaTix.Roads.Super
{
    using System;
    using System.IO;
    using SysaNix;
    using TortaTix.Roads.Sections.Template;
    using TortaTix.Point;

    /// <summary>
    /// Defines the a platform for a given station for 2d solids and the cuts and fills for a platform
    /// </summary>
    public class CPSuperPlatform : CPNameable
    {
        public CPSuperPlatform()
            : base(ObjectType.Geometric, "", "", 1)
        {

        }

        /// <summary>
        /// Only the three heights and the displacement are copied; the base always gets empty
        /// strings.
        /// </summary>
        public CPSuperPlatform(CPSuperPlatform superPlat)
            : base(ObjectType.Geometric, "", "", 1)
        {
            SuperelevatedHeightCut = superPlat.SuperelevatedHeightCut;
            SuperelevatedHeightFill = superPlat.SuperelevatedHeightFill;
            PointEDisplacement = superPlat.PointEDisplacement;
        }

        public CPSuperPlatform(double? heightCut, double? heightFill, double? displacement)
            : base(ObjectType.Geometric, "", "", 1)
        {
            SuperelevatedHeightCut = heightCut;
            SuperelevatedHeightFill = heightFill;
            PointEDisplacement = displacement;
        }

        /// <summary>
        /// Gets or sets the new cut height of the point which has been located in the platform.
        /// </summary>
        /// <value>
        /// The new height cut.
        /// </value>
        public double? SuperelevatedHeightCut { get; set; }

        /// <summary>
        /// Gets or sets the new fill height of the point which has been located in the platform.
        /// </summary>
        /// <value>
        /// The new height fill.
        /// </value>
        public double? SuperelevatedHeightFill { get; set; }

        /// <summary>
        /// Gets or sets the displacement of the point located in the new alignment compared to the point in the alignment.
        /// </summary>
        /// <value>
        /// The point E displacement.
        /// </value>
        public double? PointEDisplacement { get; set; }

        #region Serialization

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                // Each nullable value is stored as a double, with PositiveInfinity standing for
                // null. The read order is cut, fill, then displacement, matching SerializeOut.
                double test = binStream.ReadDouble();
                SuperelevatedHeightCut = test != double.PositiveInfinity ? test : new double?();
                test = binStream.ReadDouble();
                SuperelevatedHeightFill = test != double.PositiveInfinity ? test : new double?();
                test = binStream.ReadDouble();
                PointEDisplacement = test != double.PositiveInfinity ? test : new double?();
            }
        }


        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // A null value is written as PositiveInfinity. A stored value that really is
            // PositiveInfinity therefore also reads back as null.
            binStream.Write(!SuperelevatedHeightCut.HasValue ? double.PositiveInfinity : SuperelevatedHeightCut.Value);
            binStream.Write(!SuperelevatedHeightFill.HasValue ? double.PositiveInfinity : SuperelevatedHeightFill.Value);
            binStream.Write(!PointEDisplacement.HasValue ? double.PositiveInfinity : PointEDisplacement.Value);
        }

        #endregion
    }
}
