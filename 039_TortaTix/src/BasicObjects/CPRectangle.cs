using System;
using System.Collections.Generic;
using System.IO;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.BasicObjects
{
    ///<summary>
    /// Rectangle given by its origin corner, its width, its length and the angle (from OX,
    /// counter-clockwise) of its length side. The width side runs to the left of that direction.
    /// Corners: PointDA is the origin, PointAB the end of the width side, PointBC the far corner
    /// and PointCD the end of the length side.
    ///</summary>
    public class CPRectangle : CPGeomObject
    {
        #region Properties

        public CPPoint3D Origin { get; set; }

        public double Width { get; set; }

        public double Length { get; set; }

        public CPAngle Angle { get; set; }

        public CPPoint3D PointDA { get { return new CPPoint3D(Origin); } }

        public CPPoint3D PointAB { get { return Offset(Width, 0); } }

        public CPPoint3D PointBC { get { return Offset(Width, Length); } }

        public CPPoint3D PointCD { get { return Offset(0, Length); } }

        #endregion

        #region Constructors

        public CPRectangle()
            : this(new CPPoint3D(), 0, 0, 0)
        {
        }

        public CPRectangle(CPPoint3D origin, double width, double length, double angleRadian)
            : base(GeometricType.Rectangle)
        {
            Origin = new CPPoint3D(origin);
            Width = width;
            Length = length;
            Angle = new CPAngle(angleRadian);
        }

        public CPRectangle(CPRectangle rectangle)
            : base(rectangle)
        {
            Origin = new CPPoint3D(rectangle.Origin);
            Width = rectangle.Width;
            Length = rectangle.Length;
            Angle = new CPAngle(rectangle.Angle.Radian);
        }

        #endregion

        #region Methods

        private CPPoint3D Offset(double across, double along)
        {
            double cos = Math.Cos(Angle.Radian), sin = Math.Sin(Angle.Radian);
            return new CPPoint3D(Origin.X + along * cos - across * sin, Origin.Y + along * sin + across * cos, Origin.Z);
        }

        /// <summary>
        /// The four corners, from the origin round the rectangle.
        /// </summary>
        public List<CPPoint3D> GetPoints()
        {
            return new List<CPPoint3D> { PointDA, PointAB, PointBC, PointCD };
        }

        /// <summary>
        /// Extremes of the corners.
        /// </summary>
        public void MaxMin(out double maxX, out double maxY, out double minX, out double minY)
        {
            maxX = maxY = double.NegativeInfinity;
            minX = minY = double.PositiveInfinity;
            foreach (CPPoint3D pt in GetPoints())
            {
                maxX = Math.Max(maxX, pt.X);
                maxY = Math.Max(maxY, pt.Y);
                minX = Math.Min(minX, pt.X);
                minY = Math.Min(minY, pt.Y);
            }
        }

        public override CPGeomObject Copy()
        {
            return new CPRectangle(this);
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            Width = binStream.ReadDouble();
            Length = binStream.ReadDouble();
            Angle.SerializeIn(binStream);
            Origin.SerializeIn(binStream);
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(Width);
            binStream.Write(Length);
            Angle.SerializeOut(binStream);
            Origin.SerializeOut(binStream);
        }

        #endregion
    }
}
