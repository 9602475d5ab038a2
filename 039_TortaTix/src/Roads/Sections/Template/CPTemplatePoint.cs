using System;
using System.ComponentModel;
using System.IO;

using SysaNix;

namespace TortaTix.Roads.Sections.Template
{
    /// <summary>
    /// Specifies a point of a template's profile
    /// </summary>
    public class CPTemplatePoint : CPTemplateObject
    {

        #region Properties

        /// <summary>
        /// Gets or sets the offset signal
        /// </summary>
        public double Dx { get; set; }

        /// <summary>
        /// Gets or sets the elevation delta
        /// </summary>
        public double Dy { get; set; }

        /// <summary>
        /// Gets or sets the point number
        /// </summary>
        public int Number { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="CPTemplatePoint">Template point</see>
        /// </summary>
        public CPTemplatePoint()
            : base(TemplateObject.Point)
        {
            // Positive infinity marks an offset or elevation that has not been set, and -1 marks a
            // point without a number.
            this.Dx = double.PositiveInfinity;
            this.Dy = double.PositiveInfinity;
            this.Number = -1;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CPTemplatePoint">Template point</see>
        /// </summary>
        /// <param name="point">A source <see cref="CPTemplatePoint">template point</see></param>
        public CPTemplatePoint(CPTemplatePoint point)
            : base(point)
        {
            this.Dx = point.Dx;
            this.Dy = point.Dy;
            this.Number = point.Number;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calculates this point coordinates on a section
        /// </summary>
        /// <param name="signal">The section signal</param>
        /// <param name="lastPoint">The last calculated point coordinates</param>
        public void CalculatePoints(double signal, ref Point.CPPoint2D lastPoint)
        {
            // The profile is rebuilt on every call: the incoming point comes first, then the
            // offset point.
            this.Points = new System.ComponentModel.BindingList<CPSectionProfilePoint>();

            // adds last point
            this.Points.Add(new CPSectionProfilePoint(lastPoint.X, lastPoint.Y, 
                TemplateCode.None, signal, "-1", TortaTixStringTable.Point));

            // calculates current point
            lastPoint.X += this.Dx * signal;
            // lastPoint is passed by ref, so the caller's running position moves forward, and the
            // next template object starts from this point.
            lastPoint.Y += this.Dy;
            this.Points.Add(new CPSectionProfilePoint(lastPoint.X, lastPoint.Y, TemplateCode.Point,
                signal, this.Number.ToString(), TortaTixStringTable.Point));
        }

        /// <summary>
        /// Restores this instance from the specified <see cref="BinaryReader">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryReader">data stream</see></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // Same versioning scheme as the library: a base Version of 100 or more is followed by
            // a sub-version byte.
            base.SerializeIn(binStream);

            byte v = 1;
            if (this.Version >= 100) { v = binStream.ReadByte(); }

            if (v >= 1)
            {
                this.Dx = binStream.ReadDouble();
                this.Dy = binStream.ReadDouble();
                this.Number = binStream.ReadInt32();
            }
        }

        /// <summary>
        /// Stores this instance to the specified <see cref="BinaryWriter">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryWriter">data stream</see></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            this.Version = 100;
            base.SerializeOut(binStream);
            binStream.Write((byte)2);

            binStream.Write(this.Dx);
            binStream.Write(this.Dy);
            binStream.Write(this.Number);
        }

        #endregion

    }
}
