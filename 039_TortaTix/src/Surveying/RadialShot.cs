using TortaTix.Point;
using System;
using System.Linq;
using System.IO;
using System.ComponentModel;

namespace TortaTix.Surveying
{
    /// <summary>
    /// A station position together with the radial shots taken from it. Reference is not part of
    /// the binary form and is null after loading.
    /// </summary>
    public class CPRadialShotStation : SysaNix.CPNameable
    {
        /// <summary>
        /// Get or set the Point3D.
        /// </summary>
        public CPPoint3D Position { get; set; }

        /// <summary>
        /// Get or set Connection between the other object and this.
        /// </summary>
        public CPSurveyRadialShotPointCollection RadialShots { get; set; }

        /// <summary>
        /// Get or set reference point
        /// </summary>
        [Browsable(false)]
        public SysaNix.CPObject Reference { get; set; }

        /// <summary>
        /// Default constructor method.
        /// </summary>
        public CPRadialShotStation()
            : base("", "")
        {
            // Position must be non-null before SerializeIn, which reads into the existing
            // instance.
            Position = new CPPoint3D();
            RadialShots = new CPSurveyRadialShotPointCollection();
            Reference = null;
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="name">Object name</param>
        /// <param name="descript">Object description</param>
        /// <param name="point">Point.</param>
        public CPRadialShotStation(string name, string descript, CPPoint3D point)
            : base(name, descript)
        {
            Position = point;
            RadialShots = new CPSurveyRadialShotPointCollection();
            Reference = null;
        }

        /// <summary>
        /// Method that reads object from binary stream.
        /// </summary>
        /// <param name="binStream">Stream reference.</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The read order must match SerializeOut exactly: the base fields, then the position,
            // then the shots.
            base.SerializeIn(binStream);
            Position.SerializeIn(binStream);
            RadialShots.SerializeIn(binStream);
        }

        /// <summary>
        /// Method that writes object on binary stream.
        /// </summary>
        /// <param name="binStream">Stream reference.</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Position.SerializeOut(binStream);
            RadialShots.SerializeOut(binStream);
        }
    }

    /// <summary>
    /// Class that stores a list of CPRadialShotStation.
    /// </summary>
    public class CPRadialShotStationCollection : BindingList<CPRadialShotStation>
    {
        /// <summary>
        /// Default constructor method.
        /// </summary>
        public CPRadialShotStationCollection() : base() { }

        /// <summary>
        /// Finds a object in the collection.
        /// </summary>
        /// <param name="stationName">Station name</param>
        /// <return>Returns the object.</return>
        public CPRadialShotStation Find(string stationName)
        {
            return this.FirstOrDefault(s => s.Name == stationName);
        }

        /// <summary>
        /// Finds a object in the collection.
        /// </summary>
        /// <param name="guid">Station guid</param>
        /// <return>Returns the object.</return>
        public CPRadialShotStation Find(Guid guid)
        {
            return this.FirstOrDefault(s => s.Guid == guid);
        }

        /// <summary>
        /// Method that reads the collection from a binary stream.
        /// </summary>
        /// <param name="binStream">Binary stream.</param>
        public void SerializeIn(BinaryReader binaryStream)
        {
            int i;
            // A count prefix is written first, followed by that many stations. Loaded stations are
            // appended to any already in the list.
            int objQty = binaryStream.ReadInt32();
            for (i = 0; i < objQty; i++)
            {
                CPRadialShotStation aStation = new CPRadialShotStation();
                aStation.SerializeIn(binaryStream);
                this.Add(aStation);
            }
        }

        /// <summary>
        /// Method that saves the collection to a binary stream.
        /// </summary>
        /// <param name="binStream">Binary stream.</param>
        public void SerializeOut(BinaryWriter binaryStream)
        {
            // The count is written before the items so SerializeIn knows how many to read.
            binaryStream.Write(this.Count);
            foreach (CPRadialShotStation aStation in this)
            {
                aStation.SerializeOut(binaryStream);
            }
        }
    }
}
