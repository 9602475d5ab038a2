namespace TortaTix.Roads.VerticalAlignment
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using SysaNix;
    using TortaTix.General;
    using TortaTix.Point;

    /// <summary>
    /// Represents a vertical curve in a given vertical alignment
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No need to split")]
    public abstract class CPCurveV : CPGeomObject
    {
        /// <summary>
        /// Initialised so that PcvStation and PcvElevation can be used before a subclass assigns
        /// its own point.
        /// </summary>
        private CPPoint3D pcvPoint = new CPPoint3D();
        protected CPCurveV(CurveVType type, CPVAlignment alignment)
            : base(GeometricType.VerticalCurve, 1)
        {
            CurveType = type;
            VAlignment = alignment;
            StartPointName = "";
            // The graphic representation is never shared; a new curve or a copy starts without
            // one.
            GraphicObject = null;
        }
        protected CPCurveV(CPCurveV curve)
            : base(curve)
        {
            CurveType = curve.CurveType;
            // The copy points to the same parent alignment, not to a copy of it.
            VAlignment = curve.VAlignment;
            StartPointName = curve.StartPointName;
            GraphicObject = null;
        }

        /// <summary>
        /// Creates a copy of a given CPCurveV object
        /// </summary>
        /// <param name="curve"> CPCurveV object to copy</param>
        /// <returns> CPCurveV deep copy of the vertical object</returns>
        public static CPCurveV Copy(CPCurveV curve)
        {
            // Dispatch is on CurveType. The cast throws if CurveType does not match the object's
            // runtime type.
            switch (curve.CurveType)
            {
                case CurveVType.Circular:
                    return new CPCurveVCircular((CPCurveVCircular)curve);
                case CurveVType.Gradient:
                    return new CPCurveVGradient((CPCurveVGradient)curve);
                case CurveVType.Parabola:
                    return new CPCurveVParabola((CPCurveVParabola)curve);
                case CurveVType.EndPoint:
                    return new CPCurveVEndPoint((CPCurveVEndPoint)curve);
                default:
                    // Any CurveType value not listed here cannot be copied.
                    throw new System.Exception("CPCurveV.Copy: Invalid type");
            }
        }

        /// <summary>
        /// Creates a new instance of an empty CPCurveV
        /// </summary>
        /// <param name="type"> Vertical curve type</param>
        /// <param name="vAlignment"> Vertical alignment to which it belongs</param>
        /// <returns> A newly created CPCurveV</returns>
        public static CPCurveV CreateCurve(CurveVType type, CPVAlignment vAlignment)
        {
            switch (type)
            {
                case CurveVType.Gradient:
                    return new CPCurveVGradient(vAlignment);
                case CurveVType.Circular:
                    return new CPCurveVCircular(vAlignment);
                case CurveVType.Parabola:
                    return new CPCurveVParabola(vAlignment);
                case CurveVType.EndPoint:
                    return new CPCurveVEndPoint(vAlignment);
                default:
                    throw new System.Exception("Invalid vertical curve type");
            }
        }

        /// <summary>
        /// Get the name of all the vertical types of curves in a Dictionary
        /// </summary>
        /// <returns> A dictionary with all the vertical curve types and their names</returns>
        public static Dictionary<CurveVType, string> GetCurveVNames()
        {
            Dictionary<CurveVType, string> names = new Dictionary<CurveVType, string>();
            // Adding a CurveVType member without a name here makes the count check below throw on
            // every call.
            names.Add(CurveVType.Circular, TortaTixStringTable.Circular);
            names.Add(CurveVType.Gradient, TortaTixStringTable.Gradient);
            names.Add(CurveVType.Parabola, TortaTixStringTable.Parabola);
            names.Add(CurveVType.EndPoint, TortaTixStringTable.EndPoint);
            // Every enum member must have a name, or the dictionary is rejected.
            if (Enum.GetValues(typeof(CurveVType)).Length != names.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }

            return names;
        }

        /// <summary>
        /// Defines an abstract method to obtain the elevation in a given station in the vertical curve
        /// </summary>
        /// <param name="station"> Station at which to obtain the elevation or height</param>
        /// <returns> Double elevation or height</returns>
        public abstract double GetElevationAt(double station);

        /// <summary>
        /// Gets the PIV in which the vertical curve is located, this means that only two curves can be attached to a specific PIV (one ingoing and one outgoing)
        /// </summary>
        /// <value> PIV for the curve</value>
        public CPPiv Piv { get; set; }

        /// <summary>
        /// Gets the graphics representation of the vertical curve
        /// </summary>
        /// <value> Graphics representation for this object</value>
        public CPObject GraphicObject { get; set; }

        /// <summary>
        /// Returns the PC or start of the vertical curve
        /// </summary>
        /// <value> PC CPPoint3D</value>
        public CPPoint3D PcvPoint
        {
            get
            {
                return pcvPoint;
            }
            set
            {
                pcvPoint = value;
            }
        }
        /// <summary>
        /// Gets the Vertical alignment of the vertical curve
        /// </summary>
        /// <value> Vertical alignment of which it is part of</value>
        public CPVAlignment VAlignment
        {
            get
            {
                // The alignment is stored as Parent. The getter returns null when Parent is not a
                // CPVAlignment.
                return Parent as CPVAlignment;
            }
            set
            {
                Parent = value;
            }
        }

        /// <summary>
        /// Gets the type of vertical curve this is
        /// </summary>
        /// <value> Type from the enumeration CurveVType</value>
        public CurveVType CurveType { get; private set; }

        /// <summary>
        /// Gets or sets the name of the point at the start of the vertical curve
        /// </summary>
        /// <value> Point name</value>
        public string StartPointName { get; set; }

        /// <summary>
        /// Gets or sets the initial station of the vertical curve
        /// </summary>
        /// <value> Double station</value>
        public double StartStation
        {
            get
            {
                // In the profile plane, X holds the station and Y holds the elevation.
                return StartPoint.X;
            }

            set
            {
                StartPoint.X = value;
            }
        }

        /// <summary>
        /// Gets or sets the initial elevation of the vertical curve
        /// </summary>
        /// <value> Double elevation</value>
        public double StartElevation
        {
            get
            {
                return StartPoint.Y;
            }

            set
            {
                StartPoint.Y = value;
            }
        }

        /// <summary>
        /// Gets or sets the PCV station for the vertical curve
        /// </summary>
        /// <value> Double station</value>
        public double PcvStation
        {
            get
            {
                return PcvPoint.X;
            }

            set
            {
                PcvPoint.X = value;
            }
        }

        /// <summary>
        /// Gets or sets the PCV elevation for the vertical curve
        /// </summary>
        /// <value> Double elevation</value>
        public double PcvElevation
        {
            get
            {
                return PcvPoint.Y;
            }

            set
            {
                PcvPoint.Y = value;
            }
        }

        /// <summary>
        /// Gets the end station for the vertical curve
        /// </summary>
        /// <value> Double station</value>
        public double EndStation
        {
            get
            {
                return EndPoint.X;
            }
        }

        /// <summary>
        /// Gets the end elevation for the vertical curve
        /// </summary>
        /// <value> Double elevation</value>
        public double EndElevation
        {
            get
            {
                return EndPoint.Y;
            }
        }

        /// <summary>
        /// Gets the horizontal length for the vertical curve
        /// </summary>
        /// <value> Double horizontal length</value>
        public double HorizontalLength
        {
            get
            {
                // PositiveInfinity marks an undefined station and makes the length infinite.
                // Example: start 100, end 250 gives a length of 150.
                if (StartStation == double.PositiveInfinity || EndPoint.X == double.PositiveInfinity)
                {
                    return double.PositiveInfinity;
                }

                return EndPoint.X - StartPoint.X;
            }
        }

        /// <summary>
        /// Gets or sets the initial point for the vertical alignment
        /// </summary>
        /// <value> CPPoint3D initial point</value>
        public abstract CPPoint3D StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the lenght of the vertical curve
        /// </summary>
        /// <value> Double length</value>
        public abstract double Length { get; set; }

        /// <summary>
        /// Gets or sets the End point for the vertical alignment
        /// </summary>
        /// <value> CPPoint3D end point</value>
        public abstract CPPoint3D EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the outgoing gradient for the vertical curve
        /// </summary>
        /// <value> Double outgoing gradient</value>
        public abstract double OutgoingGradient { get; set; }

        /// <summary>
        /// Gets or sets the ingoing gradient for the vertical curve
        /// </summary>
        /// <value> Double ingoing gradient</value>
        public abstract double IncomingGradient { get; set; }
       
        /// <summary>
        /// Divides the vertical curve in two at a given station
        /// </summary>
        /// <param name="station"> Station at which to divide the vertical curve</param>
        /// <returns> CPCurveV with the part of the curve after the station</returns>
        public abstract CPCurveV DivideCurveAt(double station);

        /// <summary>
        /// Displaces the whole curve, points and properties in the horizontal and vertical directions
        /// </summary>
        /// <param name="hDist"> Horizontal distance to displace</param>
        /// <param name="vDist"> Vertical distance to displace</param>
        public abstract void DisplaceCurve(double hDist, double vDist);

        #region Serialization

        public override string ToString()
        {
            return base.ToString() + string.Format("\nInitial Station={0:F4}\nInitial Elevation={1:F4}\nEnd Station=" +
                "{2:F4}\nEnd Elevation={3:F4}\nHorizontal Length={4:F4}", new object[] { StartStation, StartElevation, EndStation, EndElevation, HorizontalLength });
        }
        /// <summary>
        /// Read operation, not valid in this class, only for subclasses
        /// </summary>
        /// <param name="binStream"> Binary sream to the file to read from, positioned o the right WritePos through a Seek operation
        /// </param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // Reading a curve needs the PIV collection to resolve its PIV, so the overload taking
            // pivs must be used.
            throw new Exception("DO NOT USE THIS METHOD!!!");
        }

        public virtual void SerializeIn(BinaryReader binStream, CPPivCollection pivs)
        {
            base.SerializeIn(binStream);
            // CurveType is read right after the base fields, in the same order SerializeOut writes
            // it.
            CurveType = (CurveVType)binStream.ReadInt32();
            Guid temp = new Guid(binStream.ReadString());
            // Guid.Empty in the file means the curve has no PIV.
            if (temp.CompareTo(Guid.Empty) == 0)
            {
                Piv = null;
            }
            else
            {
                Piv = pivs.Get(temp);
            }
            StartPointName = binStream.ReadString();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)CurveType);
            
            if (Piv == null)
            {
                // With no PIV, an empty GUID string is written, which SerializeIn maps back to
                // null.
                binStream.Write(Guid.Empty.ToString());
            }
            else
            {
                binStream.Write(Piv.Guid.ToString());
            }
            binStream.Write(StartPointName);
        }

        #endregion
    }
}
