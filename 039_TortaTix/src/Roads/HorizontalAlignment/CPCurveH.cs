using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Base of every horizontal alignment segment. A segment is placed by StartPoint,
    /// IncomingAzimuth and StartProgressive, and subclasses derive Length, EndPoint,
    /// OutgoingAzimuth and CentralAngle from that placement.
    /// </summary>
    public abstract class CPCurveH : CPGeomObject
    {
        #region Properties

        /// <summary>
        /// Parent.
        /// </summary>
        public CPHAlignment HAlignment
        {
            get { return (CPHAlignment)Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// Curve type.
        /// </summary>
        public CurveHType CurveType
        {
            get;
            protected set;
        }

        /// <summary>
        /// Progressive
        /// </summary>
        public double StartProgressive { get;set; }

        /// <summary>
        /// Start Point
        /// </summary>
        public CPPoint3D StartPoint { get;set; }

        /// <summary>
        /// Start Point Name
        /// </summary>
        public string StartPointName { get;set; }

        /// <summary>
        /// Curve length.
        /// </summary>
        public abstract double Length { get; }
             
        /// <summary>
        /// End point.
        /// </summary>
        public abstract CPPoint3D EndPoint { get; }
      
        /// <summary>
        /// Incoming azimuth.
        /// </summary>
        public CPAzimuth IncomingAzimuth { get;set; }
      
        /// <summary>
        /// Outgoing azimuth.
        /// </summary>
        public abstract CPAzimuth OutgoingAzimuth { get; }

        /// <summary>
        /// Curve sense.
        /// </summary>
        public CurveHSense CurveSense { get; set; }

        /// <summary>
        /// Curve central angle.
        /// </summary>
        public abstract CPAngle CentralAngle { get; }

        /// <summary>
        /// Phi parameter.
        /// </summary>
        public CPPhi Pih { get;set; }

        /// <summary>
        /// Graphic object.
        /// </summary>
        public CPObject GraphicObject { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Curve type.</param>
        /// <param name="alignment">Parent.</param>
        protected CPCurveH(CurveHType type, CPHAlignment alignment) : base(GeometricType.HorizontalCurve, (byte)TraversalMode.CPTraversalParent)
        {
            CurveType = type;
            HAlignment = alignment;            
            // Positive infinity marks a progressive that has not been assigned yet. StakeAt
            // rejects every progressive until it is set, because nothing can be at or beyond
            // infinity.
            StartProgressive = Double.PositiveInfinity;
            StartPoint = new CPPoint3D();         
            IncomingAzimuth = new CPAzimuth();
            CurveSense = CurveHSense.Aligned;
            // Pih stays null when the segment has no Phi parameter, and SerializeOut then writes
            // Guid.Empty in its place.
            Pih = null;
            GraphicObject = null;
            StartPointName = String.Empty;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="curve">Reference object.</param>
        protected CPCurveH(CPCurveH curve) : base(curve)
        {
            CurveType = curve.CurveType;
            HAlignment = curve.HAlignment;
            StartProgressive = curve.StartProgressive;
            StartPoint = new CPPoint3D(curve.StartPoint);
            IncomingAzimuth = new CPAzimuth(curve.IncomingAzimuth);
            CurveSense = curve.CurveSense;
            // Pih is shared with the source rather than cloned, so the copy keeps referring to the
            // same entry in the alignment's Phis.
            Pih = curve.Pih;
            // The graphic object is not carried over, so a copy has no display object until one is
            // assigned.
            GraphicObject = null;
            StartPointName = curve.StartPointName;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get curve points.
        /// </summary>
        /// <param name="points">Curve points.</param>
        public void GetPoints(ref Collection<CPPoint3D> points)
        {
            // The points are sampled every 1 unit of length along the segment. For a Length of
            // 3.4, the output is the start point, then the points at 1, 2 and 3, then EndPoint,
            // which gives 5 points. The start and end are always added, so a zero-length segment
            // still yields two points.
            double localAzimuth = 0.0f;
            double localX;
            double localY;
            var deltaX = 1.0f;

            var increment = 0.0;

            var lim = Length;

            //Initial point
            var p = StartPoint;
            points.Add(new CPPoint3D(p.X, p.Y, 0));
            increment += deltaX;

            //Intermediate points
            while (increment < lim)
            {
                // CalculateXY receives x and y seeded with the start point each time. The circular
                // override ignores these inputs and overwrites them.
                localX = p.X;
                localY = p.Y;

                CalculateXY(increment, ref localX, ref localY, ref localAzimuth);

                points.Add(new CPPoint3D(localX, localY, 0));

                increment += deltaX;
            }

            //Last point
            p = EndPoint;
            points.Add(new CPPoint3D(p.X, p.Y, 0));
           
            
        }

        /// <summary>
        /// Get the stake for a given progressive. First, the section is extracted before tracing the stake.
        /// </summary>
        /// <param name="progressive">Progressive.</param>
        /// <returns>A stake or null if it cannot be retrieved for the current section.</returns>
        public CPStake StakeAt(double progressive)
        {
            //Check expected progressive.
            if (progressive < StartProgressive || progressive > StartProgressive + Length)
            {
                return null;
            }

            double xvertical = Double.PositiveInfinity;
            double yvertical = Double.PositiveInfinity;
            double sectionAzimuth = Double.PositiveInfinity;

            //To avoid numerical approximation errors, limit accuracy to 3 decimal places
            if (CalculateXY(CPMath.Fix((progressive - StartProgressive), 3), ref xvertical, ref yvertical, ref sectionAzimuth) != CPStatus.OK)
            {
                // An evaluation failure is raised as an exception rather than returned as null.
                // Null only means the progressive lies outside this segment.
                throw new Exception(TortaTixStringTable.Error_calculating_stakes);
            }


            var stake = new CPStake(new CPPoint3D(xvertical, yvertical), new CPAzimuth(sectionAzimuth), progressive);

            stake.CurveH = this;

            //To avoid numerical approximation errors, limit accuracy to 3 decimal places
            if (CPMath.Fix((progressive - StartProgressive), 3) == 0 || CPMath.Fix((progressive - StartProgressive - Length), 3) == 0)
            {
                stake.AddStakeType(new CPStakeType(StakeType.NotableHorizontal));
            }

            return stake;
        }

        /// <summary>
        /// Returns a copy of a horizontal curve.
        /// </summary>
        /// <param name="curve">Curve to be copied.</param>
        /// <returns>Curve copy.</returns>
        public static CPCurveH Copy(CPCurveH curve)
        {
            // The copy is dispatched on CurveType rather than the runtime type, so CurveType must
            // match the concrete class or the cast throws.
            switch (curve.CurveType)
            {
                case CurveHType.Tangent:
                    return new CPCurveHTangent((CPCurveHTangent)curve);

                case CurveHType.Circular:
                    return new CPCurveHCircular((CPCurveHCircular)curve);

                // All three spiral kinds share one class, and the copy keeps the kind through the
                // base copy constructor.
                case CurveHType.IncomingSpiral:
                case CurveHType.MiddleSpiral:
                case CurveHType.OutgoingSpiral:
                    return new CPCurveHSpiral((CPCurveHSpiral)curve);

                case CurveHType.EndPoint:
                    return new CPCurveHEndPoint((CPCurveHEndPoint)curve);

                default:
                    throw new Exception("CPCurveH.Copy: Invalid type");

            }
        }

        /// <summary>
        /// Creates a new horizontal section.
        /// </summary>
        /// <param name="type">Type of section to be created.</param>
        /// <param name="hAlignment">Parent object.</param>
        /// <returns>New curve sction.</returns>
        public static CPCurveH CreateCurve(CurveHType type, CPHAlignment hAlignment)
        {
            switch (type)
            {
                case CurveHType.Tangent:
                    return new CPCurveHTangent(hAlignment);

                case CurveHType.Circular:
                    return new CPCurveHCircular(hAlignment);

                case CurveHType.IncomingSpiral:
                    return new CPCurveHSpiral(CurveHType.IncomingSpiral, hAlignment);

                case CurveHType.MiddleSpiral:
                    return new CPCurveHSpiral(CurveHType.MiddleSpiral, hAlignment);

                case CurveHType.OutgoingSpiral:
                    return new CPCurveHSpiral(CurveHType.OutgoingSpiral, hAlignment);

                case CurveHType.EndPoint:
                    return new CPCurveHEndPoint(hAlignment);

                default:
                    throw new Exception("Invalid horizontal curve type");
            }
        }

        /// <summary>
        /// Get the set of Curve names
        /// </summary>
        /// <returns>Names dictionary</returns>
        public static Dictionary<CurveHType, string> GetCurveHNames()
        {
            Dictionary<CurveHType, string> names = new Dictionary<CurveHType, string>();
            names.Add(CurveHType.Tangent, TortaTixStringTable.Tangent);
            names.Add(CurveHType.Circular, TortaTixStringTable.Circular);
            names.Add(CurveHType.IncomingSpiral, TortaTixStringTable.IncomingSpiral);
            names.Add(CurveHType.MiddleSpiral, TortaTixStringTable.MiddleSpiral);
            names.Add(CurveHType.OutgoingSpiral, TortaTixStringTable.OutgoingSpiral);
            names.Add(CurveHType.EndPoint, TortaTixStringTable.EndPoint);

            // This guard fails whenever a CurveHType value is added to the enum without a display
            // name here.
            if (Enum.GetValues(typeof(CurveHType)).Length != names.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }
            return names;
        }

        /// <summary>
        /// Get the set of Curve H Sense names.
        /// </summary>
        /// <returns>Names dictionary</returns>
        public static Dictionary<CurveHSense, string> GetCurveHSenseNames()
        {
            Dictionary<CurveHSense, string> names = new Dictionary<CurveHSense, string>();
            names.Add(CurveHSense.Aligned, TortaTixStringTable.Aligned);
            names.Add(CurveHSense.Left, TortaTixStringTable.Left);
            names.Add(CurveHSense.Right, TortaTixStringTable.Right);

            // The same guard as for curve types: every CurveHSense value must have a display name.
            if (Enum.GetValues(typeof(CurveHSense)).Length != names.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }
            return names;
        }
      
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Calculates X, Y coordinates and local azimuth for the given progressive.
        /// </summary>
        /// <param name="length">Section progressive.</param>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <param name="sectionAzi">Local azimuth.</param>
        /// <returns>Calculation status.</returns>
        public abstract CPStatus CalculateXY(double length, ref double x, ref double y, ref double sectionAzi);       

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Overridden ToString method.
        /// </summary>
        /// <returns>Horizontal curve string representation.</returns>
        public override string ToString()
        {
            return base.ToString() + "CurveType: [" + CurveType + "]" + Environment.NewLine +
                "Input Azimuth Radian: [" + IncomingAzimuth.Radian + "]" + Environment.NewLine +
                "Start Progressive: [" + StartProgressive + "]" + Environment.NewLine;
        }

        /// <summary>
        /// The read order must mirror SerializeOut field for field, and subclasses append their own
        /// data after it.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            CurveType = (CurveHType)binStream.ReadInt32();
            StartProgressive = binStream.ReadDouble();
            StartPoint.SerializeIn(binStream);
            StartPointName = binStream.ReadString();
            IncomingAzimuth.SerializeIn(binStream);
            CurveSense = (CurveHSense)binStream.ReadInt32();
            // The Phi reference is stored as a Guid string. Guid.Empty means no Phi. Any other
            // value is resolved through the parent alignment, so HAlignment must be set before
            // loading.
            Guid guid = new Guid(binStream.ReadString());
            if(guid.CompareTo(Guid.Empty)==0)
            {
                Pih = null;
            }
            else
            {
                Pih = HAlignment.Phis.Get(guid);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)CurveType);
            binStream.Write(StartProgressive);
            StartPoint.SerializeOut(binStream);
            binStream.Write(StartPointName);
            IncomingAzimuth.SerializeOut(binStream);
            binStream.Write((int)CurveSense);
            // Writing Guid.Empty for a null Pih is what lets SerializeIn restore null.
            if(Pih == null)
            {
                binStream.Write(Guid.Empty.ToString());
            }
            else
            {
                binStream.Write(Pih.Guid.ToString());
            }
        }


        #endregion

    }
}
