/*
 * Holds the closure tolerance limits for geometric calculations: the angular and altimetric
 * limits, their "informed" counterparts, a relative linear limit and a set of ABNT-style limits.
 * The default constructor and ResetTolerance put PositiveInfinity in every double and a fresh
 * CPAngle in every angle; the other two constructors do the same for whatever they are not given.
 * SerializeIn and SerializeOut first handle the CPNameable base data, then walk the fields in one
 * fixed order. The two methods must keep that order in step, or a stream written by one will be
 * misread by the other.
 */
using System;
using System.Linq;
using System.IO;
using SysaNix;
using TortaTix.General;

namespace TortaTix.Surveying.Configurations
{
    /// <summary>
    /// Tolerance limits in geometric calculations.
    /// </summary>
    public class CPClosureTolerance : CPNameable
    {
        /// <summary>
        /// Angular closure tolerance.
        /// </summary>
        public CPAngle AngularTolerance { get; set; }

        /// <summary>
        /// Altimetrical closure tolerance.
        /// </summary>
        public double AltimetricalTolerance { get; set; }

        /// <summary>
        /// Informed Angular Closure Tolerance
        /// </summary>
        public CPAngle InformedAngularTolerance { get; set; }

        /// <summary>
        /// Informed Altimetrical Closure Tolerance
        /// </summary>
        public double InformedAltimetricalTolerance { get; set; }

        /// <summary>
        /// Informed Altimetrical Linear Tolerance Unit
        /// </summary>
        public String InformedAltimToleranceUnit { get; set; }

        /// <summary>
        /// Relative linear tolerance.
        /// </summary>
        public double RelativeLinearTolerance { get; set; }

        /// <summary>
        /// Linear error.
        /// </summary>
        public double AbntLinearErrorTolerance { get; set; }

        /// <summary>
        /// Longitudinal error.
        /// </summary>
        public double AbntLongitudinalErrorTolerance { get; set; }

        /// <summary>
        /// Transversal error.
        /// </summary>
        public double AbntTransversalErrorTolerance { get; set; }

        /// <summary>
        /// Mean relative error.
        /// </summary>
        public double AbntMeanRelativeErrorTolerance { get; set; }

        /// <summary>
        /// Mean coordinate error.
        /// </summary>
        public double AbntMeanCoordinatesErrorTolerance { get; set; }

        /// <summary>
        /// Mean azimuth error.
        /// </summary>
        public CPAngle AbntMeanAzimuthErrorTolerance { get; set; }

        /// <summary>
        /// Default constructor.
        /// Tolerances are set to infinity.
        /// </summary>
        public CPClosureTolerance()
            : base(ObjectType.Undefined, "", "", 1)
        {
            // Each angle gets its own new CPAngle, so the three angle fields do not share an
            // instance.
            this.AngularTolerance = new CPAngle();
            this.AltimetricalTolerance = Double.PositiveInfinity;
            this.InformedAngularTolerance = new CPAngle();
            this.InformedAltimetricalTolerance = Double.PositiveInfinity;
            this.RelativeLinearTolerance = Double.PositiveInfinity;
            // The remaining limits start at PositiveInfinity, the same "unset" value that
            // ResetTolerance restores.
            this.AbntLinearErrorTolerance = Double.PositiveInfinity;
            this.AbntLongitudinalErrorTolerance = Double.PositiveInfinity;
            this.AbntTransversalErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanRelativeErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanCoordinatesErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanAzimuthErrorTolerance = new CPAngle();
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="angular"> Angular tolerance </param>
        /// <param name="altimetrical"> Altimetrical tolerance. </param>
        /// <param name="relativePrecision"> Linear precision. </param>
        public CPClosureTolerance(CPAngle angular, double altimetrical, double relativePrecision)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // Only the angular, altimetric and relative limits come from the caller, and the angle
            // is stored as passed. The informed and ABNT limits get the same defaults as the
            // default constructor.
            this.AngularTolerance = angular;
            this.AltimetricalTolerance = altimetrical;
            this.InformedAngularTolerance = new CPAngle();
            this.InformedAltimetricalTolerance = Double.PositiveInfinity;
            // The relativePrecision argument goes into RelativeLinearTolerance; no other field
            // takes it.
            this.RelativeLinearTolerance = relativePrecision;
            this.AbntLinearErrorTolerance = Double.PositiveInfinity;
            this.AbntLongitudinalErrorTolerance = Double.PositiveInfinity;
            this.AbntTransversalErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanRelativeErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanCoordinatesErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanAzimuthErrorTolerance = new CPAngle();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="tol"> Tolerance to copy. </param>
        public CPClosureTolerance(CPClosureTolerance tol)
            : base(tol.Name, tol.Description)
        {
            // Unlike the other constructors, this one passes the source's Name and Description to
            // the base. Each angle is rebuilt with new CPAngle(...), while the doubles are copied
            // by value.
            this.AngularTolerance = new CPAngle(tol.AngularTolerance);
            this.AltimetricalTolerance = tol.AltimetricalTolerance;
            this.InformedAngularTolerance = new CPAngle(tol.InformedAngularTolerance);
            this.InformedAltimetricalTolerance = tol.InformedAltimetricalTolerance;
            this.RelativeLinearTolerance = tol.RelativeLinearTolerance;
            this.AbntLinearErrorTolerance = tol.AbntLinearErrorTolerance;
            this.AbntLongitudinalErrorTolerance = tol.AbntLongitudinalErrorTolerance;
            this.AbntTransversalErrorTolerance = tol.AbntTransversalErrorTolerance;
            this.AbntMeanRelativeErrorTolerance = tol.AbntMeanRelativeErrorTolerance;
            this.AbntMeanCoordinatesErrorTolerance = tol.AbntMeanCoordinatesErrorTolerance;
            this.AbntMeanAzimuthErrorTolerance = new CPAngle(tol.AbntMeanAzimuthErrorTolerance);
        }

        /// <summary>
        /// Reset all closure tolerance values to Infinity
        /// </summary>
        public void ResetTolerance()
        {
            // This assigns fresh CPAngle objects rather than changing the existing ones, so any
            // angle a caller still holds from before the reset keeps its old value.
            this.AngularTolerance = new CPAngle();
            this.AltimetricalTolerance = Double.PositiveInfinity;
            this.InformedAngularTolerance = new CPAngle();
            this.InformedAltimetricalTolerance = Double.PositiveInfinity;
            this.RelativeLinearTolerance = Double.PositiveInfinity;
            this.AbntLinearErrorTolerance = Double.PositiveInfinity;
            this.AbntLongitudinalErrorTolerance = Double.PositiveInfinity;
            this.AbntTransversalErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanRelativeErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanCoordinatesErrorTolerance = Double.PositiveInfinity;
            this.AbntMeanAzimuthErrorTolerance = new CPAngle();
        }

        /// <summary>
        /// De-serialize object from BinaryReader
        /// </summary>
        /// <param name="binStream"> BinaryReader </param>
        override public void SerializeIn(BinaryReader binStream)
        {
            // The base data comes first, matching the order SerializeOut writes it in.
            base.SerializeIn(binStream);

            // This reads into the existing CPAngle in place, so AngularTolerance must already hold
            // an object; the constructors and ResetTolerance each assign one.
            this.AngularTolerance.SerializeIn(binStream);
            this.AltimetricalTolerance = binStream.ReadDouble();

            // The informed pair follows the angular and altimetric pair. It is an angle followed
            // by a double, the same shape as the pair before it.
            this.InformedAngularTolerance.SerializeIn(binStream);
            this.InformedAltimetricalTolerance = binStream.ReadDouble();

            // Six doubles follow in a row, 8 bytes each, so this block takes 48 bytes. Adding the
            // two earlier doubles gives 64 bytes of doubles in the record, on top of the base data
            // and the three angles.
            this.RelativeLinearTolerance = binStream.ReadDouble();
            this.AbntLinearErrorTolerance = binStream.ReadDouble();
            this.AbntLongitudinalErrorTolerance = binStream.ReadDouble();
            this.AbntTransversalErrorTolerance = binStream.ReadDouble();
            this.AbntMeanRelativeErrorTolerance = binStream.ReadDouble();
            this.AbntMeanCoordinatesErrorTolerance = binStream.ReadDouble();
            // The ABNT mean azimuth angle is the last item read, so the next object in the stream
            // starts right after it.
            this.AbntMeanAzimuthErrorTolerance.SerializeIn(binStream);
        }

        /// <summary>
        /// Serialize object to BinaryWriter
        /// </summary>
        /// <param name="binStream"> BinaryWriter </param>
        override public void SerializeOut(BinaryWriter binStream)
        {
            // The write order below must match SerializeIn field for field: base, angle, double,
            // angle, double, then six doubles, then an angle.
            base.SerializeOut(binStream);

            this.AngularTolerance.SerializeOut(binStream);
            binStream.Write(this.AltimetricalTolerance);

            // The informed angle is written between the two altimetric values, so it cannot be
            // moved without also changing SerializeIn.
            this.InformedAngularTolerance.SerializeOut(binStream);
            binStream.Write(this.InformedAltimetricalTolerance);

            // BinaryWriter.Write(double) writes 8 bytes per value, so PositiveInfinity is stored
            // as is. It reads back as PositiveInfinity, which keeps an unset limit unset across a
            // save and load.
            binStream.Write(this.RelativeLinearTolerance);
            binStream.Write(this.AbntLinearErrorTolerance);
            binStream.Write(this.AbntLongitudinalErrorTolerance);
            binStream.Write(this.AbntTransversalErrorTolerance);
            binStream.Write(this.AbntMeanRelativeErrorTolerance);
            binStream.Write(this.AbntMeanCoordinatesErrorTolerance);
            // Ending with the angle mirrors the last read in SerializeIn.
            this.AbntMeanAzimuthErrorTolerance.SerializeOut(binStream);
        }
    }
}
