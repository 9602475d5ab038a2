using System;
using System.Linq;
using System.IO;
using SysaNix;
using TortaTix.Point;

namespace TortaTix.GeoReferencing
{
    /// <summary>
    /// Describes a lot, which means a parcel in landdevlopment.
    /// </summary>
    public class CPLot:CPNameable
    {
        /// <summary>
        /// Index at its LotPlan
        /// </summary>
        public Int32 LotPlanIdx { get; set; }

        /// <summary>
        /// Block index
        /// </summary>
        public Int32 BlockIdx { get; set; }



        #region Properties
        /// <summary>
        /// Area in Square Meters
        /// </summary>
        public Double Area { get; set; }
        /// <summary>
        /// Perimeter in Meters.
        /// </summary>
        public Double Perimeter { get; set; }
        /// <summary>
        /// Id+Index
        /// </summary>
        public String BlockName { get; set; }
        /// <summary>
        /// Int/Ext/None
        /// </summary>
        public string DeductionType { get; set; }
        /// <summary>
        /// Area for recalculate
        /// </summary>
        public double DeductionArea { get; set; }
        /// <summary>
        /// Recalculate
        /// </summary>
        public double LegalReserve { get; set; }
        /// <summary>
        /// Recalculate
        /// </summary>
        public double PermanentPreservation { get; set; }
        /// <summary>
        /// Recalculate
        /// </summary>
        public double NetArea { get; set; }

        public string Proprietary { get; set; }

        /// <summary>
        /// String with area.
        /// </summary>
        public string StrArea { get; set; }

        /// <summary>
        /// String with perimeter.
        /// </summary>
        public string StrPerimeter { get; set; }


        /// <summary>
        /// Gets or sets the Bounds elements.
        /// </summary>
        public CPBoundElementCollection BoundaryElements { get; set; }

        /// <summary>
        /// Ordered list of connections forming a polygon
        /// </summary>
        public ParcelSense Sense { get; set; }

        /// <summary>
        /// Element ID
        /// </summary>
        public UInt64 ElementId { get; set; }

        /// <summary>
        /// Gets ors sets the collection of boundaries.
        /// </summary>
        public CPBoundaryCollection Boundaries { get; set; }
        #endregion

        /// <summary>
        /// Constructor for Lot.
        /// </summary>
        public CPLot() : base("", "")
        {
            // -1 marks a lot not yet placed in a plan or a block.
            LotPlanIdx = -1;
            BlockIdx = -1;
            BlockName = "";
            Area = 0;
            Perimeter = 0;
            DeductionType = "";
            // Positive infinity marks these values as not yet calculated.
            DeductionArea = double.PositiveInfinity;
            LegalReserve = double.PositiveInfinity;
            PermanentPreservation = double.PositiveInfinity;
            NetArea = double.PositiveInfinity;
            Proprietary = "";
            Sense = ParcelSense.Invalid;
            ElementId = 0;
            // Boundaries is not set here and stays null.
            BoundaryElements = new CPBoundElementCollection();
        }

        public CPLot(CPLot lot): base(lot.Name, lot.Description)
        {
            this.LotPlanIdx = lot.LotPlanIdx;
            this.BlockIdx = lot.BlockIdx;
            this.BlockName = lot.BlockName;
            this.Area = lot.Area;
            this.Perimeter = lot.Perimeter;
            this.DeductionType = lot.DeductionType;
            this.DeductionArea = lot.DeductionArea;
            this.LegalReserve = lot.LegalReserve;
            this.PermanentPreservation = lot.PermanentPreservation;
            this.NetArea = lot.NetArea;
            this.Proprietary = lot.Proprietary;
            this.Sense = lot.Sense;
            this.ElementId = lot.ElementId;
            // The element list is new, but its elements are shared with the source lot; Boundaries
            // is not copied.
            this.BoundaryElements = new CPBoundElementCollection(lot.BoundaryElements);
        }
        #region ISerilizable members

        /// <summary>
        /// Reads a lot from a binary stream.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            LotPlanIdx = binStream.ReadInt32();
            BlockIdx = binStream.ReadInt32();
            this.BlockName = binStream.ReadString();
            // The list is replaced rather than appended to, so elements left over from before are
            // discarded.
            this.BoundaryElements = new CPBoundElementCollection();
            this.BoundaryElements.SerializeIn(binStream);
            Area = binStream.ReadDouble();
            Perimeter = binStream.ReadDouble();
            DeductionType = binStream.ReadString();
            DeductionArea = binStream.ReadDouble();
            LegalReserve = binStream.ReadDouble();
            PermanentPreservation = binStream.ReadDouble();
            NetArea = binStream.ReadDouble();
            Proprietary = binStream.ReadString();
            // The field order must mirror SerializeOut exactly, because there is no version
            // marker.
            Sense = (ParcelSense)binStream.ReadInt32();
            ElementId = binStream.ReadUInt64();
        }

        /// <summary>
        /// Writes a lot to a binary stream.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(LotPlanIdx);
            binStream.Write(BlockIdx);
            binStream.Write(this.BlockName);
            // Boundaries is never written, so it does not survive a save and load.
            this.BoundaryElements.SerializeOut(binStream);
            binStream.Write(Area);
            binStream.Write(Perimeter);
            binStream.Write(DeductionType);
            binStream.Write(DeductionArea);
            binStream.Write(LegalReserve);
            binStream.Write(PermanentPreservation);
            binStream.Write(NetArea);
            binStream.Write(Proprietary);
            binStream.Write((Int32)Sense);
            binStream.Write(this.ElementId);
        }
        #endregion
    }
}
