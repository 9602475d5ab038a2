using System;
using System.Linq;
using System.IO;
using SysaNix;
using TortaTix.General;

namespace TortaTix.Surveying.Configurations
{
    /// <summary>
    /// Brazilian compliance error data structure for digital terrain models, as described by ABNT
    /// (Associação Brasileira de Normas Técnicas).
    /// </summary>
    public class CPAbntErro : CPNameable
    {
        /// <summary>
        /// Longitudinal error.
        /// </summary>
        public double LongError { get; set; }

        /// <summary>
        /// Transversal error.
        /// </summary>
        public double TransError { get; set; }

        /// <summary>
        /// Mean relative error.
        /// </summary>
        public double MeanRelError { get; set; }

        /// <summary>
        /// Mean coordinate error.
        /// </summary>
        public double MeanCoordError { get; set; }

        /// <summary>
        /// Mean azimuth error.
        /// </summary>
        public CPAngle MeanAzError { get; set; }

        /// <summary>
        /// Default constructor.
        /// All errors are initialized to infinity.
        /// </summary>
        public CPAbntErro()
            : base(ObjectType.Undefined, "", "", 1)
        {
            this.LongError = Double.PositiveInfinity;
            this.TransError = Double.PositiveInfinity;
            this.MeanRelError = Double.PositiveInfinity;
            this.MeanCoordError = Double.PositiveInfinity;
            this.MeanAzError = new CPAngle();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="error"> ABNT Error to be copied. </param>
        public CPAbntErro(CPAbntErro error)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // The name and description are not copied; the copy gets empty ones from the base.
            this.LongError = error.LongError;
            this.TransError = error.TransError;
            this.MeanRelError = error.MeanRelError;
            this.MeanCoordError = error.MeanCoordError;
            // The angle is cloned so that the copy and the source do not share one mutable
            // CPAngle.
            this.MeanAzError = new CPAngle(error.MeanAzError);
        }

        /// <summary>
        /// Unset all error members to infinity.
        /// </summary>
        public void ResetError()
        {
            this.LongError = Double.PositiveInfinity;
            this.TransError = Double.PositiveInfinity;
            this.MeanRelError = Double.PositiveInfinity;
            this.MeanCoordError = Double.PositiveInfinity;
            this.MeanAzError = new CPAngle();
        }

        /// <summary>
        /// Serialize object from Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            this.LongError = binStream.ReadDouble();
            this.TransError = binStream.ReadDouble();
            this.MeanRelError = binStream.ReadDouble();
            this.MeanCoordError = binStream.ReadDouble();
            // MeanAzError is read into the existing instance, so it must not be null. The field
            // order must match SerializeOut.
            this.MeanAzError.SerializeIn(binStream);
        }

        /// <summary>
        /// Serialize object to Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.LongError);
            binStream.Write(this.TransError);
            binStream.Write(this.MeanRelError);
            binStream.Write(this.MeanCoordError);
            this.MeanAzError.SerializeOut(binStream);
        }
    }
}
