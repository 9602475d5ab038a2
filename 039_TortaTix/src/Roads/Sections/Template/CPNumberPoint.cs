using System.IO;
using TortaTix.Point;

namespace TortaTix.Roads.Sections.Template
{
    /// <summary>
    /// A 2D point that carries an integer number and adds it to the point's binary record.
    /// </summary>
    public class CPNumberPoint : CPPoint2D
    {
        #region fields

        /// <summary>
        /// Number
        /// </summary>
        public int Number { get; set; }
        #endregion fields

        #region constructors
        /// <summary>
        /// Constructor
        /// from x, y and number
        /// </summary>
        /// <param name="x">Horizontal</param>
        /// <param name="y">Vertial</param>
        /// <param name="number">Number</param>
        public CPNumberPoint(double x, double y, int number)
            : base()
        {
            // The parameterless base constructor runs first, and the coordinates are then set
            // here.
            X = x;
            Y = y;
            Number = number;
        }
        #endregion constructors

        #region methods

        /// <summary>
        /// Read from stream
        /// </summary>
        /// <param name="binStream">Stream</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The base point record is read first, and its Version decides whether a version byte
            // follows.
            base.SerializeIn(binStream);

            byte version = 1;
            if (Version >= 100)
                version = binStream.ReadByte();

            if (version >= 1)
            {
                Number = binStream.ReadInt32();
            }
        }

        /// <summary>
        /// Write to stream
        /// </summary>
        /// <param name="binStream">Stream</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version 100 makes the reader expect the version byte written after the base point.
            Version = 100;
            base.SerializeOut(binStream);

            // Version
            byte version = 2;
            binStream.Write(version);

            binStream.Write(Number);
        }
        #endregion methods
    }
}
