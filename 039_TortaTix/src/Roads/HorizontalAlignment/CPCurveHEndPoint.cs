namespace TortaTix.Roads.HorizontalAlignment
{
    using SysaNix;
    using TortaTix.General;
    using TortaTix.Point;
    using System.IO;

    /// <summary>
    /// A CPCurveHEndPoint is a zero-length CPCurveH having only its starting point.
    /// This kind of CPCurveH is used to allow the addition of additional stakeouts
    /// at the end of an horizontal alignment.
    /// </summary>
    public class CPCurveHEndPoint : CPCurveH
    {
        /// <summary>
        /// Returns the calculated length of the CPCurveH.
        /// </summary>
        /// <returns> The length of the CPCurveH. </returns>
        public override double Length
        {
            // An end point has no extent, so stations past it never fall inside it.
            get { return 0.0; }
        }

        /// <summary>
        /// Returns whichever is the ending point of the CPCurveH.
        /// </summary>
        /// <returns>
        /// The ending point of the CPCurveH.
        /// </returns>
        public override CPPoint3D EndPoint
        {
            // Returns a new instance, so changing the result never moves StartPoint.
            get { return new CPPoint3D(StartPoint); }
        }

        /// <summary>
        /// Returns the outgoing azimuth of the curve.
        /// </summary>
        /// <returns> The outgoing azimuth of the curve. </returns>        
        public override CPAzimuth OutgoingAzimuth
        {
            // The direction cannot change over zero length, so it leaves as it came in.
            get { return new CPAzimuth(IncomingAzimuth); }
        }

        /// <summary>
        /// Returns the value of the central angle traced by the curve.
        /// </summary>
        /// <returns> The value of the central angle traced by the curve. </returns>
        public override CPAngle CentralAngle
        {
            get { return new CPAngle(0.0); }
        }

        /// <summary>
        /// A constructor used to create a new CPCurveHEndPoint having the specified coordinates.
        /// </summary>
        /// <param name="x"> The X-coordinate of the CPCurveH's endpoint. </param>
        /// <param name="y"> The Y-coordinate of the CPCurveH's endpoint. </param>
        /// <param name="alignment"> The CPHAlignment that will contain the new CPCurveH. </param>
        public CPCurveHEndPoint(double x, double y, CPHAlignment alignment)
            : this(alignment)
        {
            // StartPoint is set after the chained constructor, so it replaces anything the base
            // set.
            StartPoint = new CPPoint3D(x, y);
        }     

        /// <summary>
        /// A constructor used to instantiate a new CPCurveHEndPoint.
        /// </summary>
        /// <param name="alignment"> The CPHAlignment that will contain the new CPCurveHEndPoint. </param>
        public CPCurveHEndPoint(CPHAlignment alignment)
            : base(CurveHType.EndPoint, alignment)
        {
        }

        /// <summary>
        /// A constructor used to instantiate a new CPCurveHEndPoint that is an
        /// exact copy of the one supplied.
        /// </summary>
        /// <param name="curve"> The CPCurveHEndPoint that will be copied. </param>
        public CPCurveHEndPoint(CPCurveHEndPoint curve)
            : base(curve) { }

        /// <summary>
        /// Returns the position and direction angle of a point lying on the CPCurveHEndPoint.
        /// </summary>
        /// <param name="_dLength"> The length traced from the beginning of the CPCurveHEndPoint. </param>
        /// <param name="_x"> (Out) The X position of the point. </param>
        /// <param name="_y"> (Out) The Y position of the point. </param>
        /// <param name="sectionAzi"> (Out) The direction angle of the point. </param>
        /// <returns>
        /// CPStatus.OK if the length is 0.0, CPStatus.Generic if
        /// the length is different from 0.0.
        /// </returns>
        public override CPStatus CalculateXY(double _dLength, ref double _x,
                                                              ref double _y,
                                                              ref double sectionAzi)
        {
            // Length must be 0.0.
            if (_dLength != 0.0)
            {
                // The test is exact, with no tolerance, so even a tiny rounding remainder fails.
                return CPStatus.Generic;
            }

            // The only point that can be asked for is the start itself.
            _x = StartPoint.X;
            _y = StartPoint.Y;

            sectionAzi = IncomingAzimuth.Radian - System.Math.PI / 2.0;

            return CPStatus.OK;
        }

        /// <summary>
        /// This method is used for data serialization from a binary input stream.
        /// </summary>
        /// <param name="binStream">
        /// The BinaryReader object containing the binary input stream to be used for
        /// serialization.
        /// </param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // There are no fields of its own, so its stream layout is exactly the base layout.
            base.SerializeIn(binStream);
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
        }
    }
}
