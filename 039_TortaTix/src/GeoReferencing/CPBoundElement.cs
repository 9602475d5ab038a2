/*
 * Holds one boundary segment as an element id, the ids of its start and end points and their
 * coordinates, with a copy constructor and a fixed-order binary form.
 */
using System;
using System.IO;
using SysaNix;
using TortaTix.Point;

namespace TortaTix.GeoReferencing
{
    public class CPBoundElement : CPObject
    {
        /// <summary>
        /// This is the value FindBoundEleByXYCoordinates in CPBoundElementCollection returns on a
        /// coordinate match.
        /// </summary>
        public UInt64 ElementID { get; set; }

        public UInt64 StartTGPointID { get; set; }
    
        public UInt64 EndTGPointID { get; set; }

        public CPPoint3D StartCP3DPoint { get; set; }

        public CPPoint3D EndCP3DPoint { get; set; }
        #region Constructors
        public CPBoundElement() : base()
        {
            ElementID = 0;
            StartTGPointID = 0;
            EndTGPointID = 0;
            // Both points are created up front because SerializeIn fills them in place rather than
            // assigning new ones.
            StartCP3DPoint = new CPPoint3D();
            EndCP3DPoint = new CPPoint3D();
        }

        public CPBoundElement(CPBoundElement bEle) : base()
        {
            this.ElementID = bEle.ElementID;
            this.StartTGPointID = bEle.StartTGPointID;
            this.EndTGPointID = bEle.EndTGPointID;
            this.StartCP3DPoint = new CPPoint3D(bEle.StartCP3DPoint);
            this.EndCP3DPoint = new CPPoint3D(bEle.EndCP3DPoint);
        }
        #endregion

        #region IStorable members
        /// <summary>
        /// Reads three UInt64 values then two points, matching SerializeOut; neither method reads
        /// or writes the CPObject base data, so the two must change together.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            this.ElementID = binStream.ReadUInt64();
            this.StartTGPointID = binStream.ReadUInt64();
            this.EndTGPointID = binStream.ReadUInt64();
            this.StartCP3DPoint.SerializeIn(binStream);
            this.EndCP3DPoint.SerializeIn(binStream);
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(this.ElementID);
            binStream.Write(this.StartTGPointID);
            binStream.Write(this.EndTGPointID);
            this.StartCP3DPoint.SerializeOut(binStream);
            this.EndCP3DPoint.SerializeOut(binStream);
        }
        #endregion
    }
}
