using System;
using System.Linq;
using SysaNix;
using System.IO;

namespace TortaTix.GeoReferencing
{
    /// <summary>
    /// Represents a lot block.
    /// </summary>
    public class CPLotBlock:CPNameable
    {
        public CPLotCollection Lots {get;set;}

        #region Constructors
        public CPLotBlock()
            : base()
        {
            // Lots must be non-null before SerializeIn, which reads into this existing collection.
            this.Lots = new CPLotCollection();

        }

        /// <param name="name"></param>
        /// <param name="description"></param>
        public CPLotBlock(String name, String description)
            : base(name, description)
        {
            this.Lots = new CPLotCollection();

        }
        #endregion

        #region ISerilizable members

        /// <summary>
        /// Reads a lot block from binarystream.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Lots are read into the existing collection, so a block that already holds lots may
            // keep them.
            this.Lots.SerializeIn(binStream);
        }

        /// <summary>
        /// Writes a lot block to a binary stream.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Lots.SerializeOut(binStream);
        }
        #endregion
    }
}
