/*
 * Extends the survey point with values used by traverse calculations and provides lists of
 * traverse points and topographic points. A traverse point serializes only what its base point
 * writes. The topographic list computes the area and perimeter of a closed outline and skips
 * points typed as arc centres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using TortaTix.Surveying.Configurations;
using TortaTix.Equation;

namespace TortaTix.Surveying
{
    /// <summary>
    /// The members added here (Residuals, DErrorABNT, AuxiliaryData, MeanLatitude, DepartureDX,
    /// LatitudeDY) are not written by SerializeOut. After reading back, a point holds the default
    /// constructor's values: a new Residuals point, MeanLatitude at positive infinity, and the rest
    /// at their type defaults.
    /// </summary>
    public class CPSurveyTraversePoint : CPSurveyPoint
    {
        #region Properties
        public TortaTix.Point.CPPoint3D Residuals { get; set; }
        public double DErrorABNT { get; set; }
        public Object AuxiliaryData { get; set; }
        [System.ComponentModel.Browsable(false)]
        public double MeanLatitude { get; set; }
        [System.ComponentModel.Browsable(false)]
        public double DepartureDX { get; set; }
        [System.ComponentModel.Browsable(false)]
        public double LatitudeDY { get; set; }
        #endregion Fold

        #region Constructor
        public CPSurveyTraversePoint()
        {
            Residuals = new TortaTix.Point.CPPoint3D();
            MeanLatitude = double.PositiveInfinity;
        }
        public CPSurveyTraversePoint(string name, string descript, TortaTix.Point.CPPoint3D point) : base(name, descript, point)
        {
            Residuals = new TortaTix.Point.CPPoint3D();
            MeanLatitude = double.PositiveInfinity;
        }
        public CPSurveyTraversePoint(CPSurveyTraversePoint tvp) : base(tvp)
        {
            Name = tvp.Name;
            Description = tvp.Description;
            Point = new TortaTix.Point.CPPoint3D(tvp.Point);
            Residuals = new TortaTix.Point.CPPoint3D(tvp.Residuals);
            DErrorABNT = tvp.DErrorABNT;
            // AuxiliaryData is not carried over; the copy gets a fresh Object.
            AuxiliaryData = new Object();
            MeanLatitude = tvp.MeanLatitude;
            DepartureDX = tvp.DepartureDX;
            LatitudeDY = tvp.LatitudeDY;
        }
        #endregion Fold
        #region Binary serialization methods
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
        }
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
        }
        #endregion Fold
    }
    public class CPSurveyTraversePointCollection : List<CPSurveyTraversePoint>
    {
        #region Constructors
        public CPSurveyTraversePointCollection() : base() {}
        /// <summary>
        /// Each point goes through its copy constructor, so the new list shares no point objects
        /// with array.
        /// </summary>
        public CPSurveyTraversePointCollection(CPSurveyTraversePointCollection array) : base()
        {
            foreach(CPSurveyTraversePoint station in array)
            {
                Add(new CPSurveyTraversePoint(station));
            }
        }
        #endregion

        #region Methods
        public CPSurveyTraversePoint Find(string ptName)
        {
            return this.FirstOrDefault(t => t.Name == ptName);
        }
        #endregion Methods

        #region Binary Methods
        /// <summary>
        /// Reads a count and appends that many points after any already in the list.
        /// </summary>
        public void SerializeIn(System.IO.BinaryReader binaryStream)
        {
            var count = binaryStream.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                CPSurveyTraversePoint point = new CPSurveyTraversePoint();
                point.SerializeIn(binaryStream);
                Add(point);
            }
        }
        public void SerializeOut(System.IO.BinaryWriter binaryStream)
        {
            binaryStream.Write(Count);

            foreach (CPSurveyTraversePoint point in this)
            {
                point.SerializeOut(binaryStream);
            }
        }
#endregion Fold
    }

    public class CPTopographicPointCollection : List<CPTopographicPoint>
    {
        #region Constructors
        public CPTopographicPointCollection() : base() { }
        public CPTopographicPointCollection(CPTopographicPointCollection array) : base()
        {
            foreach(CPTopographicPoint t in array)
            {
                Add(new CPTopographicPoint(t));
            }
        }
        #endregion Fold
        /// <summary>
        /// Returns the area of a closed outline by the trapezoid formula, on coordinates shifted so
        /// that the first point is the origin. Each kept vertex adds (x + xPrev)(y - yPrev)/2, and
        /// the absolute value of the sum is returned. For the square
        /// (0,0),(10,0),(10,10),(0,10),(0,0) the legs add 0, 100, 0 and 0, giving 100. An outline
        /// whose first and last X or Y differ gives 0, and an empty list throws at this[0].
        /// </summary>
        public double GetArea()
        {
            if (this[0].X != this[Count - 1].X || this[0].Y != this[Count - 1].Y) return -0;
            double totalArea = 0;
            var previous = this[0];
            var previousT = new CPTopographicPoint(previous);
            previousT.X = 0;
            previousT.Y = 0;

            for (int i = 1; i < Count; i++)
            {
                var current = new CPTopographicPoint(this[i]);
                // Arc centre points are skipped and previousT stays on the last kept vertex. The
                // outline therefore runs straight from that vertex to the next kept point.
                if(current.Point.GeometricType != TortaTix.General.GeometricType.CenterPointCCW && current.Point.GeometricType != TortaTix.General.GeometricType.CenterPointCW)
                {
                    current.X = current.X - previous.X;
                    current.Y = current.Y - previous.Y;
                    var currentArea = (current.X.Value + previousT.X.Value) * (current.Y.Value - previousT.Y.Value) / 2.0;
                    totalArea += currentArea;
                    previousT = current;
                }
            }

            return Math.Abs(totalArea);
        }
        /// <summary>
        /// Returns the perimeter of a closed outline, adding each leg length after CPMath.Fix with
        /// decimalPlaces. For the same square each leg is 10 and the result is 40. It uses the same
        /// closure check and arc centre skipping as GetArea.
        /// </summary>
        public double GetPerimeter(int decimalPlaces = 2)
        {
            if (this[0].X != this[Count - 1].X || this[0].Y != this[Count - 1].Y) return -0;
            double totalPerimeter = 0;
            var previous = this[0];
            var previousT = new CPTopographicPoint(previous);
            previousT.X = 0;
            previousT.Y = 0;
            for (int i = 1; i < Count; i++)
            {
                var current = new CPTopographicPoint(this[i]);
                if (current.Point.GeometricType != TortaTix.General.GeometricType.CenterPointCCW && current.Point.GeometricType != TortaTix.General.GeometricType.CenterPointCW)
                {
                    current.X = current.X - previous.X;
                    current.Y = current.Y - previous.Y;
                    var dx = current.X.Value - previousT.X.Value;
                    var dy = current.Y.Value - previousT.Y.Value;
                    var currentDist = CPMath.Fix(CPMath.Hypot(dx, dy), decimalPlaces);

                    totalPerimeter += currentDist;
                    previousT = current;
                }
            }

            return totalPerimeter;
        }
        public CPTopographicPoint Find(string ptName)
        {
            return this.FirstOrDefault(p => p.Name == ptName);
        }
    }
}
