/*
 * Represents a single 3D point drawable whose coordinates stay writable, which lets
 * CPDrawableCollection scale and translate it in place; the text and symbol drawables derive from
 * it.
 */
using SysaNix;
using TortaTix.Point;
using System;

namespace CPEngineControl.Drawable
{
    public class CPDrawablePoint : CPDrawable
    {
        //**********************************************
        //  public properties
        //**********************************************

        /// <summary>
        /// Get the X coordinate of the point
        /// </summary>
        public Double X { get; set; }

        /// <summary>
        /// Get the Y coordinate of the point
        /// </summary>
        public Double Y { get; set; }

        /// <summary>
        /// Get the Z coordinate of the point
        /// </summary>
        public Double Z { get; set; }

        //**********************************************
        //  constructor
        //**********************************************
        protected internal CPDrawablePoint(double x, double y, double z, DrawableType type) : base(type)
        {
            // The checking constructor, used for derived and non-Point types, rejects x or y equal
            // to positive infinity; the test is an exact comparison, so NaN and negative infinity
            // pass, and Z is not checked.
            if (x == double.PositiveInfinity)
                throw new ArgumentException("x must be a valid value");
            if (y == double.PositiveInfinity)
                throw new ArgumentException("y must be a valid value");

            X = x;
            Y = y;
            Z = z;
        }

        internal CPDrawablePoint(double x, double y, double z) : base(DrawableType.Point)
        {
            // The plain Point constructor checks nothing, leaving IsValid to reject positive
            // infinity when the entry is added.
            X = x;
            Y = y;
            Z = z;
        }

        //**********************************************
        //  public methods
        //**********************************************
        public override bool IsValid()
        {
            return (X != double.PositiveInfinity && Y != double.PositiveInfinity);
        }

        public override string ToString()
        {
            return base.ToString() + " X=[" + X.ToString() + "] Y=[" + Y.ToString() + "] Z=[" + Z.ToString() + "]";
        }
    }
}
