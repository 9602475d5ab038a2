using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using TortaTix.Roads.HorizontalAlignment;

namespace TortaTix.Roads.VerticalAlignment
{
    /// <summary>
    /// Collection of vertical alignments (CPVAlignment).
    /// Usually a subcollection of a Stakeout
    /// </summary>
    public class CPVAlignmentCollection : List<CPVAlignment>
    {
        #region Private Members

        /// <summary>
        /// Parent stakeout shared by every alignment in the list.
        /// </summary>
        private CPStakeout stakeout;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Parent Stakeout
        /// </summary>
        public CPStakeout Stakeout
        {
            get
            {
                return this.stakeout;
            }
            // Assigning a stakeout passes it on to every alignment already in the collection.
            set
            {
                this.stakeout = value;
                foreach (CPVAlignment vAlignment in this)
                {
                    vAlignment.Stakeout = this.stakeout;
                }
            }
        }

        #endregion Public Members

        #region Constructors and Destructors

        /// <summary>
        /// Overriden Default constructor
        /// </summary>
        private CPVAlignmentCollection()
            : base()
        {

        }

        /// <summary>
        /// Standard
        /// Extended Default Constructor.
        /// </summary>
        /// <param name="stakeout"> Stakeout </param>
        public CPVAlignmentCollection(CPStakeout stakeout)
        {
            // A collection must always have a parent stakeout.
            if (null == stakeout)
                throw new Exception("Invalid parameter");
            this.stakeout = stakeout;
        }

        /// <summary>
        /// Parameter copy constructor
        /// </summary>
        /// <param name="alignments"> V Alignment Collection to copy</param>
        /// <param name="stakeout"> If not null, use this Stakeout instead </param>
        public CPVAlignmentCollection(CPVAlignmentCollection alignments,
                                      CPStakeout stakeout = null)
        {
            if (null != stakeout)
            {
                this.stakeout = stakeout;
            }
            else
            {
                this.stakeout = alignments.Stakeout;
            }

            foreach (CPVAlignment item in alignments)
            {
                // The source collection's stakeout is overridden on the next line, so every copy
                // ends up under this collection's stakeout.
                CPVAlignment vAlignment = new CPVAlignment(item, stakeout);
                vAlignment.Stakeout = this.stakeout;
                this.Add(vAlignment);
            }
        }

        #endregion Constructors and Destructors

        #region Public Methods

        /// <summary>
        /// Retrieve a vertical alignment given its Guid.
        /// </summary>
        /// <param name="guid"> Guid. </param>
        /// <returns> Vertical alignment. </returns>
        public CPVAlignment Get(Guid guid)
        {
            // Returns null when no alignment has the given Guid. With duplicate Guids, the first
            // one in list order is returned.
            return this.Where(p => p.Guid == guid).FirstOrDefault();
        }

        /// <summary>
        /// Deserialize a CPVAlignment collection object from a BinaryReader
        /// </summary>
        /// <param name="binStream"> BinaryReader </param>
        public void SerializeIn(BinaryReader binStream)
        {
            // Alignments read from the stream are appended to any items already in the list.
            int n = binStream.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                // The default name and description are placeholders that the base deserialization
                // overwrites.
                CPVAlignment alignment = new CPVAlignment(this.Stakeout,
                                                          TortaTixStringTable.DefaultVAName,
                                                          TortaTixStringTable.DefaultVADescription);
                alignment.SerializeIn(binStream);
                this.Add(alignment);
            }
        }

        /// <summary>
        /// Serialize a CPAlignment collection to a BinaryWriter
        /// </summary>
        /// <param name="binStream"> BinaryWriter </param>
        public void SerializeOut(BinaryWriter binStream)
        {
            // The count prefix has to match the Int32 read in SerializeIn.
            binStream.Write(this.Count);
            foreach (CPVAlignment alignment in this)
            {
                alignment.SerializeOut(binStream);
            }
        }

        #endregion Public Methods
    }
}
