namespace TortaTix.Roads.HorizontalAlignment
{
    using SysaNix;
    using TortaTix.BasicObjects;
    using TortaTix.General;
    using TortaTix.Point;
    using System;
    using System.IO;

    /// <summary>
    /// A CPCurveHSpiral is an CPCurveH that connects a Tangent and a Circle. It will
    /// have the shape described by a clothoid (or Euler's spiral).
    /// </summary>
    public class CPCurveHSpiral : CPCurveH
    {
        /// <summary>
        /// Returns the clothoid that describes the shape of the CPCurveHSpiral.
        /// </summary>
        /// <returns> The CPClothoid that describes the shape of the CPCurveHSpiral. </returns>
        public CPClothoid Clothoid
        {
            // Every constructor replaces it with a fresh CPClothoid, and the copy constructor
            // deep-copies it, so instances never share one.
            get;
            private set;
        }

        /// <summary>
        /// The distance on the X axis of the first point of the CPCurveHSpiral
        /// from the point of infinite radius. If the value of this property is
        /// 0.0, then the spiral is a "Full" spiral. Otherwise it is an "Offset"
        /// spiral.
        /// </summary>
        public double L1
        {
            get;
            set;
        }

        /// <summary>
        /// The radius of the central CPCurveH towards which the CPCurveHSpiral bends.
        /// Value is needed to check user input when the Parameter of the clothoid
        /// changes.
        /// </summary>
        public double R
        {
            get;
            set;
        }

        /// <summary>
        /// The parameter A of the clothoid that describes the shape of the clothoid.
        /// </summary>
        public double A
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the ClothoidType member from the clothoid. The type of clothoid without
        /// infinite radius value (Incoming or Outgoing).
        /// </summary>
        public ClothoidType ClothoidType
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the spiral's starting radius. Function assumes it is called on a
        /// correctly initialized object (either incoming or outgoing spiral).
        /// </summary>
        public double StartRadius
        {
            get
            {
                // An incoming spiral always leaves the tangent, so it starts at infinite radius.
                if (this.CurveType == CurveHType.IncomingSpiral)
                {
                    return Double.PositiveInfinity;
                }
                else if (CurveType == CurveHType.OutgoingSpiral ||
                    (CurveType == CurveHType.MiddleSpiral &&
                    ClothoidType == ClothoidType.Outgoing))
                {
                    // An outgoing spiral, or a middle spiral of Outgoing type, starts on the
                    // circle of radius R.
                    return R;
                }
                else if (Clothoid == null)
                {
                    return Double.PositiveInfinity;
                }
                else
                {
                    // The remaining case is a middle spiral of Incoming type, which starts at the
                    // radius reached at L1.
                    return Clothoid.RadiusAtL1;
                }
            }
        }

        /// <summary>
        /// Returns the spiral's ending radius. Function assumes it is called on a
        /// correctly initialized object (either incoming or outgoing spiral).
        /// </summary>
        public double EndRadius
        {
            get
            {
                // This mirrors StartRadius: incoming spirals, and middle spirals of Incoming type,
                // end on the circle of radius R.
                if (CurveType == CurveHType.IncomingSpiral ||
                    (CurveType == CurveHType.MiddleSpiral &&
                    ClothoidType == ClothoidType.Incoming))
                {
                    return R;
                }
                else if (CurveType == CurveHType.OutgoingSpiral)
                {
                    return Double.PositiveInfinity;
                }
                else if (Clothoid == null)
                {
                    return Double.PositiveInfinity;
                }
                else
                {
                    return Clothoid.RadiusAtL1;
                }
            }
        }

        /// <summary>
        /// Returns the calculated length of the CPCurveH.
        /// </summary>
        /// <returns> The length of the CPCurveH. </returns>
        public override double Length
        {
            get
            {
                // Freshly built spirals hold infinite A and R, so the length reads as infinite
                // until both are set.
                if (A == Double.PositiveInfinity)
                {
                    return Double.PositiveInfinity;
                }

                if (R == Double.PositiveInfinity)
                {
                    return Double.PositiveInfinity;
                }

                // A^2/R is the clothoid length from the infinite-radius point, and the first L1 of
                // it lies before the spiral. Example: A=100, R=200 and L1=10 give 50-10 = 40.
                return (A * A / R) - L1;
            }            
        }

        /// <summary>
        /// Returns whichever is the ending point of the CPCurveH.
        /// </summary>
        /// <returns>
        /// The ending point of the CPCurveH.
        /// </returns>
        public override CPPoint3D EndPoint
        {
            get
            {
                if (Clothoid == null)
                {
                    return new CPPoint3D();
                }

                // An outgoing spiral is stored as a reversed clothoid, so its end is the
                // clothoid's StartPoint.
                if (CurveType == CurveHType.IncomingSpiral ||
                    (CurveType == CurveHType.MiddleSpiral &&
                    ClothoidType == ClothoidType.Incoming))
                {
                    return Clothoid.EndPoint;
                }
                else if (CurveType == CurveHType.OutgoingSpiral)
                {
                    return Clothoid.StartPoint;
                }
                else
                {
                    // Only a middle spiral of Outgoing type reaches here, and it ends at the L1
                    // point.
                    return Clothoid.PointAtL1;
                }
            }
        }

        /// <summary>
        /// Returns the outgoing azimuth of the CPCurveHSpiral, basing the calculus
        /// from the incoming azimuth and the clothoid's total angle.
        /// </summary>
        /// <returns>
        /// If Clothoid is not null, the outgoing azimuth of the CPCurveHSpiral,
        /// or an invalid CPAzimuth otherwise.
        /// </returns>
        public override CPAzimuth OutgoingAzimuth
        {
            get
            {
                if (Clothoid == null || !IncomingAzimuth.IsValid()
                    || !CentralAngle.IsValid())
                {
                    return new CPAzimuth();
                }

                // A right turn adds the swept angle to the azimuth and a left turn subtracts it.
                if (CurveSense == CurveHSense.Right)
                {
                    return new CPAzimuth(IncomingAzimuth.Radian + CentralAngle.Radian);
                }
                else
                {
                    return new CPAzimuth(IncomingAzimuth.Radian - CentralAngle.Radian);
                }
            }
        }

        /// <summary>
        /// Returns the value of the central angle traced by the clothoid.
        /// </summary>
        /// <returns>
        /// If Clothoid is not null, the value of the central angle traced by the clothoid,
        /// or an invalid CPAngle otherwise.
        /// </returns>
        public override CPAngle CentralAngle
        {
            get
            {
                if (Clothoid != null)
                {
                    double b = Clothoid.Theta;

                    // A full spiral sweeps Theta in total. An offset spiral leaves out the Theta1
                    // already swept before L1.
                    if (L1 == 0)
                    {
                        return new CPAngle(b);
                    }
                    else
                    {
                        double a = Clothoid.Theta1;
                        return new CPAngle(b - a);
                    }
                }

                return new CPAngle();
            }
        }

        /// <summary>
        /// A constructor used to instantiate a new CPCurveHSpiral.
        /// </summary>
        public CPCurveHSpiral() : base(null)
        {
            // There is no alignment, and CurveSense is left as the base set it.
            this.Clothoid = new CPClothoid();
            this.L1 = 0.0;
            this.R = Double.PositiveInfinity;
            this.A = Double.PositiveInfinity;
            this.ClothoidType = ClothoidType.Incoming;
        }

        /// <summary>
        /// A constructor that creates a new CPCurveHSpiral of the specified type.
        /// </summary>
        /// <param name="type"> The type of CPCurveH that will be created. </param>
        /// <param name="alignment"> The CPHAlignment that will contain the new CPCurveHSpiral. </param>
        public CPCurveHSpiral(CurveHType type, CPHAlignment alignment)
            : base(type, alignment)
        {
            // Only the three spiral kinds are accepted. Any other kind throws before any field is
            // set.
            if (type != CurveHType.IncomingSpiral &&
                type != CurveHType.MiddleSpiral &&
                type != CurveHType.OutgoingSpiral)
            {
                throw new Exception("Invalid type");
            }

            this.Clothoid = new CPClothoid();
            this.L1 = 0.0;
            this.R = Double.PositiveInfinity;
            this.A = Double.PositiveInfinity;
            this.ClothoidType = ClothoidType.Incoming;
            this.CurveSense = CurveHSense.Left;
        }

        /// <summary>
        /// A constructor used to instantiate a new CPCurveHSpiral having
        /// the same properties as the other CPCurveHSpiral.
        /// </summary>
        /// <param name="curve"> A CPCurveHSpiral. </param>
        public CPCurveHSpiral(CPCurveHSpiral curve)
            : base(curve)
        {
            this.Clothoid = new CPClothoid(curve.Clothoid);
            this.L1 = curve.L1;
            this.R = curve.R;
            this.A = curve.A;
            this.ClothoidType = curve.ClothoidType;
        }

        /// <summary>
        /// A constructor that creates a new CPCurveHSpiral having the specified
        /// starting azimuth and origin point and its shape defined by the specified
        /// radius and clothoid's parameter.
        /// </summary>
        /// <param name="type"> The type of CPCurveH that will be created. </param>
        /// <param name="initialPoint"> The point where the CPCurveHSpiral will start. </param>
        /// <param name="incomingAzimuth"> The azimuth of the CPCurveHSpiral's starting point. </param>
        /// <param name="sense"> The sense of the spiral's curve. </param>
        /// <param name="R"> The radius of the central circle towards which the spiral will bend. </param>
        /// <param name="A"> The clothoid's parameter that describes the shape of the CPCurveHSpiral. </param>
        /// <param name="alignment"> The CPHAlignment that will contain the new CPCurveHSpiral. </param>
        public CPCurveHSpiral(CurveHType type, CPPoint3D initialPoint,
                                                CPAzimuth incomingAzimuth,
                                                CurveHSense sense,
                                                double R, double A,
                                                CPHAlignment alignment)
            : this(type, alignment)
        {
            // A middle spiral needs L1, which only the dedicated constructor takes.
            if (type == CurveHType.MiddleSpiral)
            {
                throw new Exception("Invalid type.");
            }

            //Create paramaters for clothoid
            if (type == CurveHType.IncomingSpiral)
            {
                CPClothoidParam r = new CPClothoidParam(ClothoidParamType.R, R);
                CPClothoidParam param = new CPClothoidParam(ClothoidParamType.A, A);

                Clothoid = new CPClothoid(initialPoint,
                                          incomingAzimuth,
                                          r,
                                          param,
                                          ClothoidType.Incoming,
                                          (sense == CurveHSense.Left) ? ClothoidSense.Left : ClothoidSense.Right,
                                          0.0 /* The radius of ininite radius point for a full clothoid will be 0.0 */);

            }

            // Outgoing clothoid: to avoid calculus errors on the intermediate 
            // calculation of the radius and parameters the factory method is used
            else
            {
                // The outgoing clothoid is created by the factory from R and A directly.
                Clothoid = CPClothoid.CreateOutgoingClothoid(initialPoint,
                                                             incomingAzimuth,
                                                             (sense == CurveHSense.Left) ? ClothoidSense.Left : ClothoidSense.Right,
                                                             R,
                                                             A);
            }

            this.R = R;
            this.A = A;
            // L1 is taken from the built clothoid, not given by the caller.
            this.L1 = Clothoid.L1;
            StartPoint = initialPoint;
            IncomingAzimuth = incomingAzimuth;
            CurveSense = sense;
        }

        /// <summary>
        /// A constructor that creates a new CPCurveHSpiral having the specified
        /// starting A Point, passing through an additional point and its shape
        /// defined by the specified radius and clothoid's parameter. The first
        /// Point determines the shape and direction; the second Point determines
        /// the side.
        /// </summary>
        /// <param name="type"> The type of spiral. </param>
        /// <param name="pcPoint"> The point where the Clothoid will start. </param>
        /// <param name="ptPoint"> Another Point of the Clothoid. </param>
        /// <param name="sense"> The sense of the spiral's curve. </param>
        /// <param name="radius"> The Radius of the central circle towards which the CPCurveHSpiral will bend. </param>
        /// <param name="paramA"> The clothoid's parameter that describes the shape of the CPCurveHSpiral. </param>
        public CPCurveHSpiral(CurveHType type, CPPoint3D pcPoint,
                                                CPPoint3D ptPoint,
                                                CurveHSense sense,
                                                double radius,
                                                double paramA,
                                                CPHAlignment alignment)
            : this(type, alignment)
        {
            if (type == CurveHType.MiddleSpiral)
            {
                throw new Exception("Invalid type.");
            }

            // Calculate the clothoid's total length
            double l = (paramA * paramA) / radius;

            // Calculate the direction of the AC line
            double da = new CPAzimuth(pcPoint, ptPoint).Radian;

            // Calculate the clothoid's X and Y in internal coordinates
            double xCenterC, yCenterC;
            // These are the local coordinates of the clothoid end, with the origin at the
            // infinite-radius point and L1 = 0.
            CPClothoid.CalculateXY(l, paramA, 0.0, out xCenterC, out yCenterC);

            // Calculate the clothoid's internal angle at the ending point
            double da2 = Math.Atan(yCenterC / xCenterC);

            // Calculate the clothoid's incoming azimuth

            // Incoming clothoid
            if (type == CurveHType.IncomingSpiral)
            {
                // The chord is turned back by the chord angle, against the sense of the curve, to
                // get the start tangent.
                if (sense == CurveHSense.Right)
                {
                    IncomingAzimuth = new CPAzimuth(da - da2);
                }
                else
                {
                    IncomingAzimuth = new CPAzimuth(da + da2);
                }
            }
            // Outgoing clothoid
            else
            {
                // gamma = l/(2R) is the tangent angle at the circle end. Example: l=50 and R=200
                // give 0.125 rad.
                double gamma = l / (2.0 * radius);

                // For an outgoing spiral, pcPoint lies on the circle end, so the chord angle is
                // measured from the far end. The offset from the start tangent is therefore gamma
                // minus the chord angle.
                double delta = gamma - da2;
                if (sense == CurveHSense.Right)
                {
                    IncomingAzimuth = new CPAzimuth(da - delta);
                }
                else
                {
                    IncomingAzimuth = new CPAzimuth(da + delta);
                }
            }

            // Create paramaters for clothoid

            // Incoming clothoid: using this definition, the clothoid will
            // always have an external starting point with an infinite radius,
            // matching the straight and not changing it's direction
            if (type == CurveHType.IncomingSpiral)
            {
                CPClothoidParam r = new CPClothoidParam(ClothoidParamType.R, radius);
                CPClothoidParam a = new CPClothoidParam(ClothoidParamType.A, paramA);

                Clothoid = new CPClothoid(pcPoint,
                                          IncomingAzimuth,
                                          r,
                                          a,
                                          ClothoidType.Incoming,
                                          (sense == CurveHSense.Left) ? ClothoidSense.Left : ClothoidSense.Right,
                                          0.0);
            }

            // Outgoing clothoid: to avoid calculus errors on the intermediate 
            // calculation of the radius and parameters the factory method is used
            else
            {
                Clothoid = CPClothoid.CreateOutgoingClothoid(pcPoint,
                                                             IncomingAzimuth,
                                                             (sense == CurveHSense.Left) ? ClothoidSense.Left : ClothoidSense.Right,
                                                             radius,
                                                             paramA);
            }
            
            // L1 is not set here and stays 0.0 from the chained constructor.
            R = radius;
            A = paramA;
            StartPoint = pcPoint;
            CurveSense = sense;
        }

        /// <summary>
        /// A constructor that creates a new CPCurveHSpiral having the specified
        /// starting A Point, the incoming azimuth and its shape
        /// defined by the specified radius and clothoid's parameter. This option
        /// of the constructor can be used when the spiral shares
        /// the same initial point and incoming azimuth of an incoming spiral.
        /// In this case the other auxiliary point could not be used to calculate
        /// the shape of the clothoid. Using this constructor the point shares
        /// the first point and angle, then the correct shape is calculated.
        /// </summary>
        /// <param name="type"> The type of spiral. </param>
        /// <param name="pcPoint"> The point where the Clothoid will start. </param>
        /// <param name="ptAux"> A Point of the Clothoid to calculate shape and direction. </param>
        /// <param name="incoming"> The incoming azimut. </param>
        /// <param name="sense"> The sense of the spiral's curve. </param>
        /// <param name="radius"> The Radius of the central circle towards which the CPCurveHSpiral will bend. </param>
        /// <param name="paramA"> The clothoid's parameter that describes the shape of the CPCurveHSpiral. </param>
        public CPCurveHSpiral(CurveHType type, CPPoint3D pcPoint,
                                                CPPoint3D ptAux,
                                                CPAzimuth incoming,
                                                CurveHSense sense,
                                                double radius,
                                                double paramA,
                                                CPHAlignment alignment)
            : this(type, alignment)
        {
            if (type == CurveHType.MiddleSpiral)
            {
                throw new Exception("Invalid type.");
            }

            // set the incoming azimuth
            IncomingAzimuth = new CPAzimuth(incoming);

            // Incoming clothoid: using this definition, the clothoid will
            // always have an external starting point with an infinite radius,
            // matching the straight and not changing it's direction
            if (type == CurveHType.IncomingSpiral)
            {
                CPClothoidParam r = new CPClothoidParam(ClothoidParamType.R, radius);
                CPClothoidParam a = new CPClothoidParam(ClothoidParamType.A, paramA);

                Clothoid = new CPClothoid(pcPoint,
                                          IncomingAzimuth,
                                          r,
                                          a,
                                          ClothoidType.Incoming,
                                          (sense == CurveHSense.Left) ? ClothoidSense.Left : ClothoidSense.Right,
                                          0.0);
            }

            // Outgoing clothoid: to avoid calculus errors on the intermediate 
            // calculation of the radius and parameters the factory method is used
            else
            {
                Clothoid = CPClothoid.CreateOutgoingClothoid(pcPoint,
                                                             IncomingAzimuth,
                                                             (sense == CurveHSense.Left) ? ClothoidSense.Left : ClothoidSense.Right,
                                                             radius,
                                                             paramA);
            }
            
            R = radius;
            A = paramA;
            StartPoint = pcPoint;
            CurveSense = sense;
        }

        /// <summary>
        /// A constructor that creates a new CPCurveHSpiral of the MiddleSpiral type
        /// having the specified starting point and azimuth, and its shape defined by
        /// the specified radius, clothoid's parameter and length in the X axis.
        /// </summary>
        /// <param name="initialPoint"> The origin of the spiral. </param>
        /// <param name="incomingAzimuth"> The azimuth of the first point of the spiral. </param>
        /// <param name="type"> The ClothoidType of the middle clothoid.</param>
        /// <param name="sense"> The sense of the spiral's curve. </param>
        /// <param name="R"> The radius of the central circle towards which the
        /// spiral will start. </param>
        /// <param name="A"> The clothoid's parameter that describes the shape of the
        /// CPCurveHSpiral. </param>
        /// <param name="alignment"> The CPHAlignment that will contain the new CPCurveHSpiral. </param>
        public CPCurveHSpiral(CPPoint3D initialPoint, CPAzimuth incomingAzimuth,
                              ClothoidType type, CurveHSense sense, double R, double A,
                              double L1, CPHAlignment alignment)
            : this(CurveHType.MiddleSpiral, alignment)
        {
            // The middle clothoid starts from the given L1 offset. Unlike the other constructors,
            // ClothoidType is kept from the argument.
            Clothoid = CPClothoid.CreateMiddleClothoid(initialPoint, incomingAzimuth,
                                                       type, (sense == CurveHSense.Right) ? ClothoidSense.Right : ClothoidSense.Left,
                                                       R, A, L1);
            this.A = A;
            this.R = R;
            this.L1 = L1;
            this.ClothoidType = type;

            this.StartPoint = initialPoint;
            this.IncomingAzimuth = incomingAzimuth;
            this.CurveSense = sense;
        }

        /// <summary>
        /// Returns the position and direction angle of a point lying on the CPCurveHSpiral.
        /// </summary>
        /// <param name="length"> The length traced from the beginning of the CPCurveHSpiral. </param>
        /// <param name="x"> (Out) The X position of the point. </param>
        /// <param name="y"> (Out) The Y position of the point. </param>
        /// <param name="sectionAzi"> (Out) The direction angle of the point. </param>
        /// <returns>
        /// CPStatus.OK if no error has occurred inside the function, CPStatus.Generic
        /// if the clothoid is not geometrically valid.
        /// </returns>
        public override CPStatus CalculateXY(double length, ref double x,
                                                            ref double y,
                                                            ref double sectionAzi)
        {
            // Geometry that is not valid fails before any output parameter is written.
            if (Clothoid.GetGeomStatus() != GeometricObjectStatus.ObjectOk)
            {
                return CPStatus.Generic;
            }
            
            double lentemp = 0;

            if (Clothoid.ClothoidType == ClothoidType.Incoming)
            {
                // Distance along the curve starts at L1 on the clothoid. Example: L1=10 and length
                // 5 sample the clothoid at 15.
                lentemp = length + Clothoid.L1;
            }
            else
            {
                // Outgoing clothoids run opposite to the curve, so the distance is taken from the
                // far end. Example: L=60 and length 20 give 40.
                lentemp = Clothoid.L - length;
            }

            lentemp = CPMath.Fix(lentemp, 3);

            // get the X and Y:
            CPPoint3D p = Clothoid.GetPointAt(lentemp);
            x = p.X;
            y = p.Y;

            // get the section direction:
            CPAzimuth dSecAzi = Clothoid.GetAzimuthAt(lentemp);

            // The direction of the section (tangent) is the clothoid's azimuth
            // minus a right angle for Incoming or
            // plus a right angle for Outgoing clothoids.
            if (Clothoid.ClothoidType == ClothoidType.Incoming)
            {
                // The section runs perpendicular to the path, so it is the clothoid azimuth turned
                // back by a right angle. The reversed outgoing clothoid turns the other way.
                sectionAzi = dSecAzi.Radian - Math.PI / 2.0;
            }
            else
            {
                sectionAzi = dSecAzi.Radian + Math.PI / 2.0;
            }

            return CPStatus.OK;
        }

        #region CPObject implementation 

        /// <summary>
        /// This method is used for data serialization from a binary input stream.
        /// </summary>
        /// <param name="binStream">
        /// The BinaryReader object containing the binary input stream to be used for
        /// serialization.
        /// </param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Version 1
            if (Version == 1)
            {                
                // A new clothoid is built before reading, so nothing from the previous state
                // carries over.
                Clothoid = new CPClothoid();
                Clothoid.SerializeIn(binStream);
                // The read order is clothoid, A, R, L1, type, and it must match SerializeOut
                // exactly.
                A = binStream.ReadDouble();
                R = binStream.ReadDouble();
                L1 = binStream.ReadDouble();
                ClothoidType = (ClothoidType)binStream.ReadInt32();
            }
        }

        /// <summary>
        /// This method is used for data serialization to a binary output stream.
        /// </summary>
        /// <param name="binStream">
        /// The BinaryWriter object containing the binary output stream to be used for
        /// serialization.
        /// </param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // The fields after the base are written in the order SerializeIn reads them back.
            Clothoid.SerializeOut(binStream);
            binStream.Write(A);
            binStream.Write(R);
            binStream.Write(L1);
            binStream.Write((int)ClothoidType);
        }

        #endregion
    }
}
