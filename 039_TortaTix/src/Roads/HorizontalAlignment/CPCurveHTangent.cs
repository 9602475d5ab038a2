namespace TortaTix.Roads.HorizontalAlignment
{
    using SysaNix;
    using TortaTix.BasicObjects;
    using TortaTix.General;
    using TortaTix.Point;
    using System;
    using System.IO;

    /// <summary>
    /// A CPCurveHTangent is a kind of CPCurveH which is simply a straight.
    /// </summary>
    public class CPCurveHTangent : CPCurveH
    {
        /// <summary>
        /// Returns the CPLine describing the shape of the CPCurveHTangent.
        /// </summary>
        /// <returns> The CPLine describing the shape of the CPCurveHTangent. </returns>
        public CPLine Line
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the calculated length of the curve.
        /// </summary>
        /// <returns> The length of the CPCurveH. </returns>
        public override double Length
        {
            // Length is the 2D length, so Z coordinates do not count toward the progressive.
            get { return Line.GetCalcLength2D(); }
        }

        /// <summary>
        /// Returns the endpoint of the CPCurveHTangent.
        /// </summary>
        /// <returns> The CPCurveHTangent's ending point. </returns>
        public override CPPoint3D EndPoint
        {
            get { return new CPPoint3D(Line.EndPoint); }
        }

        /// <summary>
        /// Returns the StartAzimuth of the CPCurveHTangent because the two values with
        /// a CPCurveHTangent are always the same.
        /// </summary>
        /// <returns> The outgoing azimuth of the CPCurveHTangent. </returns>        
        public override CPAzimuth OutgoingAzimuth
        {
            get { return new CPAzimuth(IncomingAzimuth); }
        }

        /// <summary>
        /// Returns the central angle traced by a CPCurveHTangent, which is always 
        /// equal to 0.0 radians.
        /// </summary>
        /// <returns> The value of the central angle traced by the curve. </returns>
        public override CPAngle CentralAngle
        {
            get { return new CPAngle(0.0); }
        }

        /// <summary>
        /// A constructor to instantiate a new CPCurveHTangent without an alignment.
        /// </summary>
        public CPCurveHTangent() : base(CurveHType.Tangent, null)
        {            
            Line = new CPLine();
        }

        /// <summary>
        /// A constructor used to create a new CPCurveHTangent.
        /// </summary>
        public CPCurveHTangent(CPHAlignment alignment)
            : base(CurveHType.Tangent, alignment)
        {
            Line = new CPLine();
        }

        /// <summary>
        /// A constructor to instantiate a new CPCurveHTangent from another one.
        /// </summary>
        /// <param name="tangent"> A CPCurveHTangent. </param>
        public CPCurveHTangent(CPCurveHTangent tangent)
            : base(tangent)
        {
            Line = new CPLine(tangent.Line);
        }

        /// <summary>
        /// Create a new CPCurveHTangent combining the specified start and end points.
        /// </summary>
        /// <param name="startX"> The X-coordinate of the CPCurveHTangent's starting point. </param>
        /// <param name="startY"> The Y-coordinate of the CPCurveHTangent's starting point. </param>
        /// <param name="ednX"> The X-coordinate of the CPCurveHTangent's endpoint. </param>
        /// <param name="endY"> The Y-coordinate of the CPCurveHTangent's endpoint. </param>
        public CPCurveHTangent(double startX, double startY, double ednX, double endY,
            CPHAlignment alignment)
            : base(CurveHType.Tangent, alignment)
        {
            Line = new CPLine(startX, startY, ednX, endY);

            StartPoint = new CPPoint3D(startX, startY);
            // The azimuth comes from the start-to-end deltas, so it matches the Line direction.
            IncomingAzimuth = new CPAzimuth(ednX - startX, endY - startY);            
        }

        /// <summary>
        /// Copies the specified CPCurveHTangent's values into this one.
        /// </summary>
        /// <param name="tan"> A CPCurveHTangent. </param>
        public void Copy(CPCurveHTangent tan)
        {
            #region CPCurveH

            // Points, the azimuth and the Line are copied into new instances, while HAlignment,
            // Pih and GraphicObject are shared references.
            CurveType = tan.CurveType;
            HAlignment = tan.HAlignment;
            StartProgressive = tan.StartProgressive;
            StartPoint = new CPPoint3D(tan.StartPoint);
            IncomingAzimuth = new CPAzimuth(tan.IncomingAzimuth);
            CurveSense = tan.CurveSense;
            Pih = tan.Pih;
            GraphicObject = tan.GraphicObject;
            StartPointName = tan.StartPointName;

            #endregion

            #region CPCurveHTangent

            Line = new CPLine(tan.Line);
            
            #endregion
        }
      
        /// <summary>
        /// Returns the position and direction angle of a point lying on the CPCurveHTangent.
        /// </summary>
        /// <param name="length"> The length traced from the beginning of the CPCurveHTangent. </param>
        /// <param name="x"> (Out) The X position of the point. </param>
        /// <param name="y"> (Out) The Y position of the point. </param>
        /// <param name="sectionAzi"> (Out) The direction angle of the point. </param>
        /// <returns>
        /// Always CPStatus.OK.
        /// </returns>
        public override CPStatus CalculateXY(double length, ref double x,
                                                            ref double y,
                                                            ref double sectionAzi)
        {
            // the direction of the section (tangent) is the section azimuth 
            // minus a right angle
            CPPoint3D p = new CPPoint3D(Line.StartPoint, IncomingAzimuth.Radian, length);
            x = p.X;
            y = p.Y;
            // Subtracting a right angle gives the section direction, in the same way as for
            // incoming spirals.
            sectionAzi = IncomingAzimuth.Radian - Math.PI / 2.0;
            return CPStatus.OK;
        }

        /// <summary>
        /// Returns the a string with informations about the curve.
        /// </summary>
        /// <returns> The string with informations about the curve. </returns>
        public override string ToString()
        {
            string s = base.ToString();

            s += "Line Start Point: [X=" + Line.StartPoint.X +
                                 " Y=" + Line.StartPoint.Y + "]" + Environment.NewLine +
                 "Line End Point: [X=" + Line.EndPoint.X +
                                " Y=" + Line.EndPoint.Y + "]" + Environment.NewLine;
            return s;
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
                // Line is read into the existing instance, so the constructor must already have
                // created it.
                Line.SerializeIn(binStream);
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
            // The Line follows the base data and must stay in the position SerializeIn reads.
            Line.SerializeOut(binStream);
        }

        #endregion
    }
}
