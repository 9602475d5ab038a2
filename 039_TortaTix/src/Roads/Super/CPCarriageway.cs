using System;
using System.IO;
using SysaNix;

namespace TortaTix.Roads.Super
{
    /// <summary>
    /// Specifies carriageway's road
    /// </summary>
    public class CPCarriageway : CPObject 
    {
        #region Properties

        /// <summary>
        /// Gets or sets the left carriageway slope
        /// </summary>
        public double? Left
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the right carriageway slope
        /// </summary>
        public double? Right
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CPCarriageway()
            : base(ObjectType.Undefined)
        {
            this.Left = null;
            this.Right = null;
        }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        /// <param name="cw">The <see cref="CPCarriageway"/> to be copied</param>
        public CPCarriageway(CPCarriageway cw)
            : base(ObjectType.Undefined)
        {
            this.Left = cw.Left;
            this.Right = cw.Right;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the specified side carriageway's slope
        /// </summary>
        /// <param name="side">The carriageway's side to be gotten</param>
        /// <returns>The side carriageway's slope</returns>
        public double? Get(CarriagewaySide side)
        {
            // Any side that is not Left is treated as Right.
            return (side == CarriagewaySide.Left) ? this.Left : this.Right;
        }

        /// <summary>
        /// Sets the specified side carriageway's slope
        /// </summary>
        /// <param name="value">The carriageway's slope</param>
        /// <param name="side">The carriageway's side to be set</param>
        public void Set(double? value, CarriagewaySide side)
        {
            if (side == CarriagewaySide.Left)
                this.Left = value;
            else
                this.Right = value;
        }

        /// <summary>
        /// Sets the specified side carriageway's slope
        /// </summary>
        /// <param name="value">The carriageway's slope</param>
        /// <param name="side">The carriageway's side to be set</param>
        public void Set(double value, CarriagewaySide side)
        {
            double? v = value;
            // Positive infinity is the same no-value marker used in the stream, so passing it
            // clears the side. Negative infinity and NaN are stored as given.
            if (value == double.PositiveInfinity) { v = null; }

            if (side == CarriagewaySide.Left)
                this.Left = v;
            else
                this.Right = v;
        }

        /// <summary>
        /// Restores this instance from the specified <see cref="BinaryReader">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryReader">data stream</see></param>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Only Version 1 is read, with no sub-version byte. SerializeOut does not set Version,
            // so it writes the instance's current Version.
            if (this.Version == 1)
            {
                double v = binStream.ReadDouble();
                // Positive infinity on disk stands for null, so a real slope of positive infinity
                // cannot be stored.
                if (v == double.PositiveInfinity) { this.Left = null; }
                else { this.Left = v; }

                v = binStream.ReadDouble();
                if (v == double.PositiveInfinity) { this.Right = null; }
                else { this.Right = v; }
            }
        }

        /// <summary>
        /// Stores this instance to the specified <see cref="BinaryWriter">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryWriter">data stream</see></param>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(this.Left.HasValue ? (double)this.Left : double.PositiveInfinity);
            binStream.Write(this.Right.HasValue ? (double)this.Right : double.PositiveInfinity);
        }

        #endregion
    }
}
