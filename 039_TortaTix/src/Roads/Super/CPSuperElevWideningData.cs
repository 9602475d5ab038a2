namespace TortaTix.Roads.Super
{
    using System;
    using System.IO;
    using SysaNix;
    using TortaTix.Roads.Sections.Template;

    /// <summary>
    /// Represents the transition lengths, superelevations and widenings along the alignment
    /// </summary>
    public class CPSuperElevWideningData : CPObject
    {
        /// <summary>
        /// Defaults use double.PositiveInfinity to mark the parabola length, slope and width as not
        /// set yet; the collections start as null.
        /// </summary>
        public CPSuperElevWideningData()
            : base(ObjectType.Geometric, 1)
        {
            Superelevations = null;
            Widenings = null;
            Distribution = DistributionType.Linear;
            ParabolaLength = double.PositiveInfinity;
            TransversalSlope = double.PositiveInfinity;
            TraveledWidth = double.PositiveInfinity;
            Camber = PlatformCamber.Crowned;
            WithTransition = WideningSide.Internal;
            WithoutTransition = WideningSide.Internal;
        }

        /// <summary>
        /// Copy constructor. Each collection is rebuilt through the CPSuperCollection copy
        /// constructor, so the copy does not hold the source's collection instances. A null
        /// collection stays null.
        /// </summary>
        public CPSuperElevWideningData(CPSuperElevWideningData data)
            : base(ObjectType.Geometric, 1)
        {
            if (data.Superelevations != null) Superelevations = new CPSuperCollection(data.Superelevations);
            else Superelevations = null;
            if (data.Widenings != null) Widenings = new CPSuperCollection(data.Widenings);
            else Widenings = null;
            Distribution = data.Distribution;
            ParabolaLength = data.ParabolaLength;
            TransversalSlope = data.TransversalSlope;
            TraveledWidth = data.TraveledWidth;
            LeftTransversalSlope = data.LeftTransversalSlope;
            RightTransversalSlope = data.RightTransversalSlope;
            Camber = data.Camber;
            WithTransition = data.WithTransition;
            WithoutTransition = data.WithoutTransition;
        }

        /// <summary>
        /// Superelevations of the alignment
        /// </summary>
        public CPSuperCollection Superelevations { get; set; }

        /// <summary>
        /// Widenings of the alignment
        /// </summary>
        public CPSuperCollection Widenings { get; set; }

        /// <summary>
        /// Dristribution type for the super elevations
        /// </summary>
        public DistributionType Distribution { get; set; }

        /// <summary>
        /// In case of a parabollic distribution, this is the length of the parabola for super elevation transition
        /// </summary>
        public double ParabolaLength { get; set; }

        /// <summary>
        /// Platform camber
        /// </summary>
        public PlatformCamber Camber { get; set; }

        /// <summary>
        /// Side of pavement to apply the super elevation and widenings for the transition
        /// </summary>
        public WideningSide WithTransition { get; set; }

        /// <summary>
        /// Side of pavement to apply the super elevation and widenings for the circular section
        /// </summary>
        public WideningSide WithoutTransition { get; set; }

        /// <summary>
        /// Previous transversal slope for the transitioning table
        /// </summary>
        public double TransversalSlope { get; set; }

        /// <summary>
        /// Traveled width, in double.PositiveInfinity if there is no platform defined.
        /// </summary>
        public double? TraveledWidth { get; set; }

        /// <summary>
        /// Gets or Sets the left transversal slope for the transitioning table.
        /// </summary>
        public double LeftTransversalSlope { get; set; }

        /// <summary>
        /// Gets or Sets the right transversal slope for the transitioning table.
        /// </summary>
        public double RightTransversalSlope { get; set; }

        #region Serialization

        /// <summary>
        /// Read operation.
        /// </summary>
        /// <param name="binStream">Binary sream to the file to write in, positioned o the right WritePos through a Seek operation</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // Base fields come first in the stream, so the read order must match SerializeOut.
            base.SerializeIn(binStream);
            // Only the version 1 layout is read; for any other version every property keeps its
            // current value.
            if (Version == 1)
            {
                // Each collection is preceded by a boolean presence flag. When the flag is false,
                // the property is left as it was rather than reset to null.
                if (binStream.ReadBoolean())
                {
                    Superelevations = new CPSuperCollection();
                    Superelevations.SerializeIn(binStream);
                }
                if (binStream.ReadBoolean())
                {
                    Widenings = new CPSuperCollection();
                    Widenings.SerializeIn(binStream);
                }
                // The fields that follow must be read in exactly the order SerializeOut writes
                // them.
                TransversalSlope = binStream.ReadDouble();
                double traveledWidth = binStream.ReadDouble();
                // PositiveInfinity in the file means no traveled width and is read back as null.
                TraveledWidth = traveledWidth != double.PositiveInfinity ? traveledWidth : new double?();
                // Enums are stored as Int32 values, so renumbering an enum member changes the
                // meaning of saved files.
                Distribution = (DistributionType)binStream.ReadInt32();
                ParabolaLength = binStream.ReadDouble();
                Camber = (PlatformCamber)binStream.ReadInt32();
                WithTransition = (WideningSide)binStream.ReadInt32();
                WithoutTransition = (WideningSide)binStream.ReadInt32();
            }
        }

        /// <summary>
        /// Write operation. 
        /// </summary>
        /// <param name="binStream">Binary stream to the file to write in, positioned on the right WritePos through a Seek 
        /// operation</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            if (Superelevations == null)
            {
                binStream.Write(false);
            }
            else
            {
                binStream.Write(true);
                Superelevations.SerializeOut(binStream);
            }
            if (Widenings == null)
            {
                binStream.Write(false);
            }
            else
            {
                binStream.Write(true);
                Widenings.SerializeOut(binStream);
            }
            binStream.Write(TransversalSlope);
            // A null width is written as PositiveInfinity, the same marker SerializeIn turns back
            // into null.
            binStream.Write(!TraveledWidth.HasValue ? double.PositiveInfinity : TraveledWidth.Value);
            binStream.Write((int)Distribution);
            binStream.Write(ParabolaLength);
            binStream.Write((int)Camber);
            binStream.Write((int)WithTransition);
            binStream.Write((int)WithoutTransition);
        }

        #endregion
    }
}
