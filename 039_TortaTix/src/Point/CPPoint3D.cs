/*
 * Extends a 2D point with a Z coordinate and uses positive infinity to mark a coordinate that has
 * not been set. It adds 3D arithmetic, distance, equality, rotation, scaling and binary
 * persistence on top of the planar point. Most methods call the base class first for X and Y and
 * then handle Z themselves. Text output goes through the type converter registered on the class.
 * Binary output writes Z after the base data, so reading must follow the same order.
 */
using TortaTix.General;
using System;
using System.ComponentModel;
using System.IO;




namespace TortaTix.Point
{
    /// <summary>
    /// ToString looks up this converter through TypeDescriptor, so changing it changes the point's
    /// text form.
    /// </summary>
    [TypeConverterAttribute(typeof(CPPoint3DConverter))]
    /// <summary>
    /// 3D Point representation as X, Y, Z
    /// </summary>
    public class CPPoint3D : CPPoint2D  
    {          
        #region constructor

        /// <summary>
        /// Every coordinate starts at positive infinity, which IsValid3D treats as unset.
        /// </summary>
        public CPPoint3D() : base()
        {
            GeometricType = GeometricType.Point3D;
            X = Y = Z = Double.PositiveInfinity;
        }

        public CPPoint3D(double x, double y, double z)
            : base(x, y, GeometricType.Point3D)
        {  
            Z = z;
        }

        public CPPoint3D(double x, double y)
            : base(x, y, GeometricType.Point3D)
        {
            // Only X and Y are given, so Z stays unset and IsValid3D returns false.
            Z = Double.PositiveInfinity;
        }

        /// <summary>
        /// X and Y are projected from ptStart along the azimuth by dLength, and Z is carried over
        /// unchanged from ptStart.
        /// </summary>
        public CPPoint3D(CPPoint3D ptStart, double azimRadians, double dLength)
        {
            GeometricType = GeometricType.Point3D;
            CalcPointCoord(ptStart, azimRadians, dLength);
            Z = ptStart.Z;
        }

        public CPPoint3D(CPPoint3D point)
            : base(point, GeometricType.Point3D)
        {
            // If point is null, Z keeps its default value of 0.
            if (point != null)
                Z = point.Z;
        }

        public CPPoint3D(CPPoint2D point)
            : base(point, GeometricType.Point3D)
        {
            Z = Double.PositiveInfinity;
        }
        #endregion

        [DisplayName("Z")]
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Z
        {
            get;
            set;
        }

        /// <summary>
        /// An unset coordinate stays infinite in the sum, so adding to a point without Z gives a
        /// point without Z.
        /// </summary>
        public static CPPoint3D operator +(CPPoint3D p1, CPPoint3D p2)
        {
            return new CPPoint3D(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z);
        }


        /// <summary>
        /// Subtracting two points that both lack Z yields NaN for Z, because infinity minus
        /// infinity is NaN.
        /// </summary>
        public static CPPoint3D operator -(CPPoint3D p1, CPPoint3D p2)
        {
            return new CPPoint3D(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }

        /// <summary>
        /// This is stricter than IsValid, which checks only the base class and so accepts a point
        /// whose Z is unset.
        /// </summary>
        public bool IsValid3D() 
        {
            return base.IsValid() && (Z != double.PositiveInfinity);
        }

        public double GetDistance3D(CPPoint3D pt)
        {  
            // Returns positive infinity instead of throwing when either point lacks a valid Z; for
            // (0,0,0) and (1,2,2) the result is 3.
            if (!IsValid3D() || !pt.IsValid3D())
                return double.PositiveInfinity;
            double distanceSqr = (X - pt.X) * (X - pt.X);
            distanceSqr += ((Y - pt.Y) * (Y - pt.Y));
            distanceSqr += ((Z - pt.Z) * (Z - pt.Z));
            return Math.Sqrt(distanceSqr);
        }

        public void SetPoint(double dx, double dy, double dz)
        {
            X = dx;
            Y = dy;
            Z = dz;
        }

        public void SetPoint(CPPoint3D point)
        {
            base.SetPoint(point);
            Z = point.Z;
        }

        public CPPoint3D Copy()
        {
            return new CPPoint3D(this.X, this.Y, this.Z);
        }

        public virtual bool GetIsEqual(CPPoint3D pt)
        {
            return base.GetIsEqual(pt) && pt.Z == Z;
        }

        public virtual bool GetIsEqual(CPPoint3D pt, byte precision)
        {
            return base.GetIsEqual(pt, precision) &&
                        SysaNix.CPMath.Fix(pt.Z, precision) == SysaNix.CPMath.Fix(Z, precision);
        }

        /// <summary>
        /// Wraps pt in a new point and compares it through the base class method, so the Z check in
        /// this class's overload is not applied.
        /// </summary>
        public virtual bool GetIsEqualXY(CPPoint3D pt, byte precision)
        {
            return base.GetIsEqual(new CPPoint3D(pt), precision);
        }

        /// <summary>
        /// Tests for containment in the axis-aligned box from _prior to _next, bounds inclusive.
        /// Each bound in _prior must not exceed the matching bound in _next: (1,1,1) lies between
        /// (0,0,0) and (2,2,2) but not between (2,2,2) and (0,0,0).
        /// </summary>
        public virtual bool Between(CPPoint3D _prior, CPPoint3D _next)
        {
            return (X >= _prior.X) && (X <= _next.X)
                && (Y >= _prior.Y) && (Y <= _next.Y)
                && (Z >= _prior.Z) && (Z <= _next.Z); 
        }

        public virtual void CalcPointCoord(CPPoint3D _ptStart, double _azimRadians, double _dLength)
        {
            base.CalcPointCoord(_ptStart, _azimRadians, _dLength);
            Z = _ptStart.Z;
        }

        /// <summary>
        /// Works on a copy, so this point is unchanged, and the result has this point's Z.
        /// </summary>
        public CPPoint3D Locate(CPAzimuth azimuth, double distance)
        {
            CPPoint3D refPoint = new CPPoint3D(this);
            refPoint.CalcPointCoord(refPoint, (double)azimuth, distance);
            return refPoint;
        }

        public bool InsidePlane(CPPoint3D pt, CPAzimuth azi1, CPAzimuth azi2, ArcSense sense)
        {
            // Both rays start at pt and run 5000 units along their azimuths; only their X and Y
            // feed the side tests.
            TortaTix.BasicObjects.CPLine first = new TortaTix.BasicObjects.CPLine(pt, new CPPoint3D(pt, (double)azi1, 5000));
            TortaTix.BasicObjects.CPLine second = new TortaTix.BasicObjects.CPLine(pt, new CPPoint3D(pt, (double)azi2, 5000));

            SysaNix.PointPosition ps1 = SysaNix.CPMath.Side(first.StartPoint.X, first.StartPoint.Y, first.EndPoint.X,
                                             first.EndPoint.Y, X, Y);
            SysaNix.PointPosition ps2 = SysaNix.CPMath.Side(second.StartPoint.X, second.StartPoint.Y, second.EndPoint.X,
                                             second.EndPoint.Y, X, Y);
           
            // Counterclockwise needs this point left of the first ray and right of the second, and
            // clockwise reverses both; any other pair of Side results returns false.
            if (sense == ArcSense.CounterClockwise)
            {
                if (ps1 == SysaNix.PointPosition.Left && ps2 == SysaNix.PointPosition.Right)
                    return true;
            }
            else
            {
                if (ps1 == SysaNix.PointPosition.Right && ps2 == SysaNix.PointPosition.Left)
                    return true;
            }

            return false;   
        }

        /// <summary>
        /// Uses IsValid, which ignores Z, so a point with an unset Z still reports ObjectOk.
        /// </summary>
        public override GeometricObjectStatus GetGeomStatus()
        {
            if (!IsValid())
                return GeometricObjectStatus.InvalidInfo;
            return GeometricObjectStatus.ObjectOk;
        }

        public override bool IsZero()
        {
            return base.IsZero() && Z == 0; 
        }

        public override bool IsValid()
        {
            return base.IsValid();
        }


        /// <summary>
        /// Adds the base hash to Z's hash, so points with equal coordinates hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + Z.GetHashCode();
        }

        public override string ToString()
        {
            System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(CPPoint3D));
            return converter.ConvertToString(this);
        }

        /// <summary>
        /// Rotates about the origin in the XY plane and keeps Z; rotating (1,0) by 90 degrees gives
        /// about (0,1).
        /// </summary>
        public CPPoint3D Rotate(CPAngle angle)
        {
            double cA = Math.Cos(angle.Radian);
            double sA = Math.Sin(angle.Radian);

            double x = (X * cA) - (Y * sA);
            double y = (X * sA) + (Y * cA);

            return new CPPoint3D(x, y, Z);
        }

        public void Move(CPPoint3D vector)
        {
            X += vector.X;
            Y += vector.Y;
            // Z shifts only when both this Z and the vector's Z are set; otherwise Z stays as it
            // was, while X and Y always move.
            Z = (vector.Z != Double.PositiveInfinity && Z != Double.PositiveInfinity) ? Z + vector.Z : Z;
        }


        /// <summary>
        /// Scales each offset from refPoint; scaling (3,1,1) by 2 about (1,1,1) gives (5,1,1).
        /// </summary>
        public CPPoint3D Scale(double scale, CPPoint3D refPoint)
        {
            double dx = refPoint.X + (X - refPoint.X) * scale;
            double dy = refPoint.Y + (Y - refPoint.Y) * scale;
            double dz = refPoint.Z + (Z - refPoint.Z) * scale;
            return new CPPoint3D(dx, dy, dz);
        }

        public CPPoint3D Rotate(double rotRadian, CPPoint3D refPoint, SysaNix.AxisId axis = SysaNix.AxisId.zAxis)
        {
            double sA = Math.Sin(rotRadian);
            double cA = Math.Cos(rotRadian);

            double dx = this.X - refPoint.X;
            double dy = this.Y - refPoint.Y;
            double dz = this.Z - refPoint.Z;

            double dx_;
            double dy_;
            double dz_;

            // About the Z axis, X and Y rotate around refPoint and Z is kept.
            if (axis == SysaNix.AxisId.zAxis)
            {
                dx_ = (dx * cA) + (dy * (-sA)) + refPoint.X;
                dy_ = (dx * sA) + (dy * cA) + refPoint.Y;
                dz_ = this.Z;
            }
            else if (axis == SysaNix.AxisId.xAxis)
            {
                // About the X axis, X is kept and Y and Z rotate around refPoint.
                dx_ = this.X;
                dy_ = (dy * cA) + (dz * (-sA)) + refPoint.Y;
                dz_ = (dy * sA) + (dz * cA) + refPoint.Z;
            }
            else
            {
                // Any other axis value is treated as the Y axis: Y is kept and the sine signs
                // flip, which matches a right-handed rotation about Y.
                dx_ = (dx * cA) + (dz * sA) + refPoint.X;
                dy_ = this.Y;
                dz_ = (dx * (-sA)) + (dz * cA) + refPoint.Z;
            }                        

            return new CPPoint3D(dx_, dy_, dz_);

        }

        #region IEquatable<CPPoint3D> Members

        /// <summary>
        /// Compares all three coordinates exactly, with no tolerance, unlike the GetIsEqual
        /// overload that takes a precision.
        /// </summary>
        public bool Equals(CPPoint3D point3D)
        {
            return this.X == point3D.X && this.Y == point3D.Y && this.Z == point3D.Z;
        }

        #endregion

        #region IPersistent members

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Z is read only when Version is 1; for other values Z keeps whatever it held before
            // the call.
            if (Version == 1)
                Z = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // Z is written after the base data, matching the order in which SerializeIn reads it.
            binStream.Write(Z);
        }

        #endregion

    }
}
