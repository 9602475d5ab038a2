using System.Linq;
using System.IO;
using SysaNix;
using TortaTix.GeoReference;

namespace TortaTix.Georeferencing
{
    /// <summary>
    /// Certifier responsible for a digital terrain model, with its code and technician.
    /// </summary>
    public class CPCertifier : CPNameable
    {
        /// <summary>
        /// Responsible code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Technician in charge of digital terrain model production.
        /// </summary>
        public CPTechnician Techinician { get; set; }

        /// <summary>
        /// Default constructor.
        /// Code is empty and a new technician is created.
        /// </summary>
        public CPCertifier()
            : base(ObjectType.Undefined, "", "", 1)
        {
            this.Techinician = new CPTechnician();
            this.Code = "";
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="certif"> Certifier to be copied. </param>
        public CPCertifier(CPCertifier certif)
            : base(certif.Name, certif.Description)
        {
            // The technician is cloned, so the copy can be edited without changing the source.
            this.Techinician = new CPTechnician(certif.Techinician);
            this.Code = certif.Code;
        }

        /// <summary>
        /// Serialize object from Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // The code must be read before the technician, matching the order written by
            // SerializeOut.
            this.Code = binStream.ReadString();
            Techinician.SerializeIn(binStream);
        }

        /// <summary>
        /// Serialize object to Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(this.Code);
            Techinician.SerializeOut(binStream);
        }
    }
}
