using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using SysaNix;
using static SysaNix.CPGlobalStructs;
using TortaTix.General;

namespace TortaTix.Point
{
    /// <summary>
    /// Point 2D
    /// </summary>
    [TypeConverter(typeof(CPPoint2DConverter))]
    public class CPPoint2D : CPGeomObject, IEquatable<CPPoint2D>
    {
        #region Constructors
        /// <summary>
        /// The default constructor marks the point as unset with +Infinity in both coordinates,
        /// which IsValid and GetGeomStatus treat as invalid.
        /// </summary>
        public CPPoint2D() : base(GeometricType.Point2D, 1)
        {
            X = double.PositiveInfinity;
            Y = double.PositiveInfinity;
        }
        public CPPoint2D(double x, double y)
            : base(GeometricType.Point2D, 1)
        {
            X = x;
            Y = y;
        }
        public CPPoint2D(double x, double y, GeometricType geometricType = GeometricType.Point2D)
            : base(geometricType, 1)
        {
            X = x;
            Y = y;
        }
        /// <summary>
        /// A null source leaves X and Y at 0, not at the +Infinity "unset" value the default
        /// constructor uses.
        /// </summary>
        public CPPoint2D(CPPoint2D point, GeometricType geometricType = GeometricType.Point2D)
            : base(geometricType, 1)
        {
            if (point != null)
            {
                X = point.X;
                Y = point.Y;
            }
        }
        #endregion//Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the x.
        /// </summary>
        /// <value>The X.</value>
        [TypeConverter(typeof(CPDimensionConverter)), DisplayName("X")]
        public double X { get; set; }
        /// <summary>
        /// Gets or sets the y.
        /// </summary>
        /// <value>The Y.</value>
        [TypeConverter(typeof(CPDimensionConverter)), DisplayName("Y")]
        public double Y { get; set; }
        #endregion//Properties

        public CPPoint2D Copy()
        {
            return new CPPoint2D(X, Y);
        }
        /// <summary>
        /// The azimuth is measured from the +Y axis, clockwise: sin drives X and cos drives Y.
        /// Example: azimuth π/2 with length 10 from (0,0) gives (10, 0).
        /// </summary>
        public virtual void CalcPointCoord(CPPoint2D ptStart, double azimRadians, double dLength)
        {
            X = ptStart.X + Math.Sin(azimRadians) * dLength;
            Y = ptStart.Y + Math.Cos(azimRadians) * dLength;
        }
        public virtual bool IsValid()
        {
            // Only +Infinity counts as unset. NaN and -Infinity pass as valid.
            if (X == double.PositiveInfinity || Y == double.PositiveInfinity) return false;
            return true;
        }
        public virtual bool IsZero()
        {
            if (X == 0 && Y == 0)
                return true;
            return false;
        }
        /// <summary>
        /// Both bounds are inclusive, and _prior must hold the smaller X and Y. A box given in
        /// reverse order always returns false.
        /// </summary>
        public virtual bool Between(CPPoint2D _prior, CPPoint2D _next)
        {
            return (X >= _prior.X && X <= _next.X && Y >= _prior.Y && Y <= _next.Y);
        }
        /// <summary>
        /// Each axis is tested in both orders, so the area corners may be given in either order.
        /// </summary>
        public virtual bool AtRegion(CPCursorArea area)
        {
            return ((X >= area.minX && X <= area.maxX || X >= area.maxX && X <= area.minX) &&
                    (Y >= area.minY && Y <= area.maxY || Y >= area.maxY && Y <= area.minY));
        }
        /// <summary>
        /// returns distance between this point and another specified point.
        /// </summary>
        /// <param name="pt">CPPoint2D from which the distance will be calculated.</param>
        /// <returns>Returns a Double representing the distance between this point and the specified point.</returns>
        public virtual double GetDistance(CPPoint2D pt)
        {
            double dx = pt.X - X;
            double dy = pt.Y - Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
        /// <summary>
        /// Returns the square of the distance between this point and another specified point.
        /// </summary>
        /// <param name="pt">Point from which the distance will be calculated.</param>
        /// <returns>
        /// A <see cref="System.Double" /> representing the square of the distance between this point and the specified point.
        /// </returns>
        public virtual double GetSquaredDistance(CPPoint2D pt)
        {
            double dx = pt.X - X;
            double dy = pt.Y - Y;
            return dx * dx + dy * dy;
        }
        public virtual bool GetIsEqual(CPPoint2D pt)
        {
            return pt.X == X && pt.Y == Y ? true : false;
        }
        /// <summary>
        /// Coordinates are compared after CPMath.Fix at the given precision, not with a distance
        /// tolerance.
        /// </summary>
        public virtual bool GetIsEqual(CPPoint2D pt, byte precision)
        {
            return CPMath.Fix(pt.X, precision) == CPMath.Fix(X, precision) && CPMath.Fix(pt.Y, precision) == CPMath.Fix(Y, precision) ? true : false;
        }
        public virtual void SetPoint(CPPoint2D point)
        {
            X = point.X;
            Y = point.Y;
        }
        /// <summary>
        /// Rotates the point along origin with a especified angle.
        /// </summary>
        /// <param name="angle">Angle to rotate</param>
        /// <returns>a new point holding the rotated coordinates</returns>
        public CPPoint2D Rotate(CPAngle angle)
        {
            double cosa = Math.Cos(angle.Radian);
            double sina = Math.Sin(angle.Radian);
            double x = this.X * cosa - this.Y * sina;
            double y = this.X * sina + this.Y * cosa;
            return new CPPoint2D(x, y);
        }

        /// <summary>
        /// This rotation keeps the distance from origin and adds angle in radians to the azimuth.
        /// The angle is clockwise here because the azimuth runs clockwise from +Y.
        /// </summary>
        public static CPPoint2D Rotate(CPPoint2D origin, CPPoint2D end, double angle)
        {
            double cAzimRadian = new CPAzimuth(origin, end).Radian + angle;
            double _Length = origin.GetDistance(end);
            return new CPPoint2D(origin.X + Math.Sin(cAzimRadian) * _Length, origin.Y + Math.Cos(cAzimRadian) * _Length);
        }

        public bool Equals(CPPoint2D point2D)
        {
            return X == point2D.X && Y == point2D.Y ? true : false;
        }

        public override GeometricObjectStatus GetGeomStatus()
        {
            if (!IsValid()) 
                return GeometricObjectStatus.InvalidInfo;
            return GeometricObjectStatus.ObjectOk;
        }

        /// <summary>
        /// Equal points always hash alike. Swapped coordinates such as (1,2) and (2,1) also
        /// collide.
        /// </summary>
        public override int GetHashCode()
        {
            return X.GetHashCode() + Y.GetHashCode();
        }

        public override string ToString()
        {
            var oConverter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(CPPoint2D));
            return oConverter.ConvertToString(this);
        }

        #region Save/Load

        /// <summary>
        /// The base reads its header first and sets Version. Coordinates are read only when Version
        /// is 1, otherwise X and Y keep their prior values.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                X = binStream.ReadDouble();
                Y = binStream.ReadDouble();
            }
        }

        /// <summary>
        /// The write order must mirror SerializeIn: the base header, then X, then Y.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(X);
            binStream.Write(Y);
        }
        #endregion//Save/Load
    }
}
