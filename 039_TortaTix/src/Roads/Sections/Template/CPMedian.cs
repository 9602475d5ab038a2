/*
 * Builds a three-point median cross-section profile from the right and left edge points, and
 * stores its slope and number in a versioned binary format. CalculatePoints replaces Points on
 * each call. Its middle point sits at X = 0 and is dropped from the lower of the two edges by the
 * absolute X of that edge times Slope. SerializeOut writes a version byte after the base data, and
 * SerializeIn reads that byte only when the base Version is at least 100.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using SysaNix;
using TortaTix.Point;

namespace TortaTix.Roads.Sections.Template
{
    public class CPMedian : CPTemplateObject
    {
        #region fields

        /// <summary>
        /// Median cross slope
        /// </summary>
        public double Slope { get; set; }

        /// <summary>
        /// Sequential number
        /// </summary>
        public int Number { get; set; }
        #endregion fields

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CPMedian()
            : base(TemplateObject.Median)
        {
            // Until they are assigned or read from a stream, Slope stays positive infinity and
            // Number stays -1.
            Slope = double.PositiveInfinity;
            Number = -1;
        }

        /// <summary>
        /// Constructor
        /// from other proprety
        /// </summary>
        /// <param name="median">Other proprety</param>
        public CPMedian(CPMedian median)
            : base(median)
        {
            Slope = median.Slope;
            Number = median.Number;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Calculate points
        /// </summary>
        /// <param name="leftPoint">Left points</param>
        /// <param name="rightPoint">Right points</param>
        public void CalculatePoints(CPPoint2D[] rightPoint, CPPoint2D[] leftPoint)
        {
            Points = new BindingList<CPSectionProfilePoint>();

            // rightPoint needs at least one element and leftPoint at least two. If both Y values
            // are equal, the else branch is taken.
            if (rightPoint[0].Y < leftPoint[1].Y)
            {
                Points.Add(new CPSectionProfilePoint(
                    rightPoint[0].X, rightPoint[0].Y, TemplateCode.None,
                    0, "-1", TortaTixStringTable.Median));

                // For example, with rightPoint[0] at (-3, 10) and Slope 0.02, this point gets Y =
                // 10 - 3 * 0.02 = 9.94.
                Points.Add(new CPSectionProfilePoint(
                    0,
                    rightPoint[0].Y - System.Math.Abs(rightPoint[0].X) * Slope, TemplateCode.Median,
                    0, Number.ToString(), TortaTixStringTable.Median));

                Points.Add(new CPSectionProfilePoint(
                    leftPoint[1].X, leftPoint[1].Y, TemplateCode.None,
                    0, "-1", ""));
            }
            else
            {
                Points.Add(new CPSectionProfilePoint(
                    rightPoint[0].X, rightPoint[0].Y, TemplateCode.None,
                    0, "-1", TortaTixStringTable.Median));

                Points.Add(new CPSectionProfilePoint(
                    0,
                    leftPoint[1].Y - System.Math.Abs(leftPoint[1].X) * Slope, TemplateCode.Median,
                    0, Number.ToString(), TortaTixStringTable.Median));

                Points.Add(new CPSectionProfilePoint(
                    leftPoint[1].X, leftPoint[1].Y, TemplateCode.None,
                    0, "-1", TortaTixStringTable.Median));
            }
        }

        /// <summary>
        /// Read from stream
        /// </summary>
        /// <param name="binStream">Stream</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Streams whose Version is below 100 have no version byte, so the reader treats them
            // as version 1 and goes straight to the fields.
            byte version = 1;
            if (Version >= 100)
                version = binStream.ReadByte();

            if (version >= 1)
            {
                Slope = binStream.ReadDouble();
                Number = binStream.ReadInt32();
            }
        }

        /// <summary>
        /// Write to stream
        /// </summary>
        /// <param name="binStream">Stream</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // SerializeIn checks Version after base.SerializeIn to decide whether to read the
            // version byte, so this value must stay at 100 or higher for that byte to be read
            // back.
            Version = 100;
            base.SerializeOut(binStream);

            // Version
            byte version = 2;
            binStream.Write(version);

            // Slope must be written before Number to match the read order in SerializeIn.
            binStream.Write(Slope);
            binStream.Write(Number);
        }
        #endregion methods
    }

}
