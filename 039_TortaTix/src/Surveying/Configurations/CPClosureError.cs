using System;
using System.Linq;
using System.IO;
using SysaNix;
using TortaTix.General;

namespace TortaTix.Surveying.Configurations
{
    /// <summary>
    /// Error values in geometric calculations.
    /// </summary>
    public class CPClosureError : CPNameable
    {
        /// <summary>
        /// Angular closure error.
        /// </summary>
        public CPAngle AngularError { get; set; }

        /// <summary>
        /// Altimetrical (height) closure error.
        /// </summary>
        public double AltimetricalError { get; set; }

        /// <summary>
        /// Linear closure error on X-axis.
        /// </summary>
        public double XLinearError { get; set; }

        /// <summary>
        /// Linear closure error on Y-axis.
        /// </summary>
        public double YLinearError { get; set; }

        /// <summary>
        /// Total linear closure error.
        /// </summary>
        public double TotalLinearError { get; set; }

        /// <summary>
        /// Relative linear closure error.
        /// </summary>
        public double RelativeLinearError { get; set; }

        /// <summary>
        /// Longitudinal error.
        /// </summary>
        public double AbntLongitudinalError { get; set; }

        /// <summary>
        /// Transversal error.
        /// </summary>
        public double AbntTransversalError { get; set; }

        /// <summary>
        /// Mean relative error.
        /// </summary>
        public double AbntMeanRelativeError { get; set; }

        /// <summary>
        /// Mean coordinate error.
        /// </summary>
        public double AbntMeanCoordinatesError { get; set; }

        /// <summary>
        /// Mean azimuth error.
        /// </summary>
        public CPAngle AbntMeanAzimuthError { get; set; }

        /// <summary>
        /// Default constructor.
        /// Errors are set to infinity
        /// </summary>
        public CPClosureError()
            : base(ObjectType.Undefined, "", "", 1)
        {
            // Every error starts at positive infinity, which marks it as not computed.
            this.AngularError = new CPAngle();
            this.AltimetricalError = Double.PositiveInfinity;
            this.XLinearError = Double.PositiveInfinity;
            this.YLinearError = Double.PositiveInfinity;
            this.TotalLinearError = Double.PositiveInfinity;
            this.RelativeLinearError = Double.PositiveInfinity;
            this.AbntLongitudinalError = Double.PositiveInfinity;
            this.AbntTransversalError = Double.PositiveInfinity;
            this.AbntMeanRelativeError = Double.PositiveInfinity;
            this.AbntMeanCoordinatesError = Double.PositiveInfinity;
            this.AbntMeanAzimuthError = new CPAngle();
        }

        /// <summary>
        /// Overloaded constructor with errors found upon loading a file.
        /// </summary>
        /// <param name="angular"> Angular closure error. </param>
        /// <param name="altimetrical"> Altimetrical (height) closure error. </param>
        /// <param name="relative"> Relative linear closure error. </param>
        /// <param name="errX"> Linear closure error on X-axis [optional parameter, default = Double.PositiveInfinity]. </param>
        /// <param name="errY"> Linear closure error on Y-axis [optional parameter, default = Double.PositiveInfinity]. </param>
        /// <param name="total"> Total linear closure error [optional parameter, default = Double.PositiveInfinity]. </param>
        public CPClosureError(CPAngle angular,
                              double altimetrical,
                              double relative,
                              double errX = Double.PositiveInfinity,
                              double errY = Double.PositiveInfinity,
                              double total = Double.PositiveInfinity)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // The angle is stored by reference. The ABNT measures are always reset here, whatever
            // the arguments.
            this.AngularError = angular;
            this.AltimetricalError = altimetrical;
            this.XLinearError = errX;
            this.YLinearError = errY;
            this.TotalLinearError = total;
            this.RelativeLinearError = relative;
            this.AbntLongitudinalError = Double.PositiveInfinity;
            this.AbntTransversalError = Double.PositiveInfinity;
            this.AbntMeanRelativeError = Double.PositiveInfinity;
            this.AbntMeanCoordinatesError = Double.PositiveInfinity;
            this.AbntMeanAzimuthError = new CPAngle();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="error"> Error to be copied. </param>
        public CPClosureError(CPClosureError error)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // The name and description are not copied. The angles are cloned so the copy has its
            // own instances.
            this.AngularError = new CPAngle(error.AngularError);
            this.AltimetricalError = error.AltimetricalError;
            this.XLinearError = error.XLinearError;
            this.YLinearError = error.YLinearError;
            this.TotalLinearError = error.TotalLinearError;
            this.RelativeLinearError = error.RelativeLinearError;
            this.AbntLongitudinalError = error.AbntLongitudinalError;
            this.AbntTransversalError = error.AbntTransversalError;
            this.AbntMeanRelativeError = error.AbntMeanRelativeError;
            this.AbntMeanCoordinatesError = error.AbntMeanCoordinatesError;
            this.AbntMeanAzimuthError = new CPAngle(error.AbntMeanAzimuthError);
        }

        /// <summary>
        /// Reset all errors.
        /// </summary>
        public void ResetError()
        {
            // Angles are replaced with new instances instead of being modified, so any reference
            // held elsewhere keeps its old value.
            this.AngularError = new CPAngle();
            this.AltimetricalError = Double.PositiveInfinity;
            this.XLinearError = Double.PositiveInfinity;
            this.YLinearError = Double.PositiveInfinity;
            this.TotalLinearError = Double.PositiveInfinity;
            this.RelativeLinearError = Double.PositiveInfinity;
            this.AbntLongitudinalError = Double.PositiveInfinity;
            this.AbntTransversalError = Double.PositiveInfinity;
            this.AbntMeanRelativeError = Double.PositiveInfinity;
            this.AbntMeanCoordinatesError = Double.PositiveInfinity;
            this.AbntMeanAzimuthError = new CPAngle();
        }

        /// <summary>
        /// Serialize object from Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // The angles are read into existing instances, so they must not be null. The order
            // must match SerializeOut.
            this.AngularError.SerializeIn(binStream);
            this.AltimetricalError = binStream.ReadDouble();
            this.XLinearError = binStream.ReadDouble();
            this.YLinearError = binStream.ReadDouble();
            this.TotalLinearError = binStream.ReadDouble();
            this.RelativeLinearError = binStream.ReadDouble();
            this.AbntLongitudinalError = binStream.ReadDouble();
            this.AbntTransversalError = binStream.ReadDouble();
            this.AbntMeanRelativeError = binStream.ReadDouble();
            this.AbntMeanCoordinatesError = binStream.ReadDouble();
            this.AbntMeanAzimuthError.SerializeIn(binStream);
        }

        /// <summary>
        /// Serialize object to Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            this.AngularError.SerializeOut(binStream);
            binStream.Write(this.AltimetricalError);
            binStream.Write(this.XLinearError);
            binStream.Write(this.YLinearError);
            binStream.Write(this.TotalLinearError);
            binStream.Write(this.RelativeLinearError);
            binStream.Write(this.AbntLongitudinalError);
            binStream.Write(this.AbntTransversalError);
            binStream.Write(this.AbntMeanRelativeError);
            binStream.Write(this.AbntMeanCoordinatesError);
            this.AbntMeanAzimuthError.SerializeOut(binStream);
        }
    }
}
