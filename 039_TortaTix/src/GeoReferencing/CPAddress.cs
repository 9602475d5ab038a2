using System;
using System.IO;
using SysaNix;

namespace TortaTix.Georeferencing
{
    /// <summary>
    /// Adress solution referenced to map datum
    /// </summary>
    public class CPAddress : CPNameable
    {
        /// <summary>
        /// Country.
        /// </summary>
        public String Country { get; set; }

        /// <summary>
        /// State.
        /// </summary>
        public String State { get; set; }

        /// <summary>
        /// Municipality.
        /// </summary>
        public String Municipality { get; set; }

        /// <summary>
        /// District.
        /// </summary>
        public String District { get; set; }

        /// <summary>
        /// Circumscription.
        /// </summary>
        public String Circumscription { get; set; }

        /// <summary>
        /// Street name.
        /// </summary>
        public String StreetName { get; set; }

        /// <summary>
        /// Complement.
        /// </summary>
        public String Complement { get; set; }

        /// <summary>
        /// Postal code.
        /// </summary>
        public String PostalCode { get; set; }

        /// <summary>
        ///  Default constructor.
        /// </summary>
        public CPAddress()
            : base(ObjectType.Undefined, "", "", 1)
        {
            // A new address defaults to Brazil as the country, and every other field starts empty
            // rather than null.
            this.Country = "Brazil";
            this.State = this.Municipality = this.District = this.Circumscription = this.StreetName = this.Complement = this.PostalCode = "";
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="address"> Address to be copied. </param>
        public CPAddress(CPAddress address)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // The name and description are not copied; the copy gets empty ones from the base.
            this.Country = address.Country;
            this.State = address.State;
            this.Municipality = address.Municipality;
            this.District = address.District;
            this.Circumscription = address.Circumscription;
            this.StreetName = address.StreetName;
            this.Complement = address.Complement;
            this.PostalCode = address.PostalCode;
        }

        /// <summary>
        /// Serialize object from Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Strings are read in the same order SerializeOut writes them, and a null field would
            // fail on write.
            this.Country = binStream.ReadString();
            this.State = binStream.ReadString();
            this.Municipality = binStream.ReadString();
            this.District = binStream.ReadString();
            this.Circumscription = binStream.ReadString();
            this.StreetName = binStream.ReadString();
            this.Complement = binStream.ReadString();
            this.PostalCode = binStream.ReadString();
        }

        /// <summary>
        /// Serialize object to Binary stream.
        /// </summary>
        /// <param name="binStream"> Binary stream. </param>
        override public void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(this.Country);
            binStream.Write(this.State);
            binStream.Write(this.Municipality);
            binStream.Write(this.District);
            binStream.Write(this.Circumscription);
            binStream.Write(this.StreetName);
            binStream.Write(this.Complement);
            binStream.Write(this.PostalCode);
        }
    }
}
