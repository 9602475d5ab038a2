namespace TortaTix.Roads.HorizontalAlignment
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Collection class containing the CPStakeOut objects
    /// </summary>
    public class CPStakeoutCollection : List<CPStakeout>
    {
        /// <summary>
        /// The horizontal alignment of the stake outs
        /// </summary>
        private CPHAlignment hAlignment;

        /// <summary>
        /// Gets or sets the horizontal alignment of the stake outs
        /// </summary>
        public CPHAlignment HAlignment
        {
            get
            {
                return this.hAlignment;
            }

            set
            {
                // Setting the alignment also re-parents every stakeout already in the list.
                this.hAlignment = value;

                foreach (CPStakeout stakeout in this)
                {
                    stakeout.HAlignment = this.hAlignment;
                }
            }
        }

        /// <summary>
        /// Empty Constructor
        /// </summary>
        private CPStakeoutCollection()
        {
        }

        /// <summary>
        /// Constructor with arguments
        /// </summary>
        /// <param name="alignment"> the alignment associated with the stake outs </param>
        public CPStakeoutCollection(CPHAlignment alignment)
        {
            this.HAlignment = alignment;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="stakeouts"> the collection of stake outs to copy from </param>
        public CPStakeoutCollection(CPStakeoutCollection stakeouts, CPHAlignment alignment = null)
        {
            if (alignment != null)
            {
                this.HAlignment = alignment;
            }
            else
            { 
                this.HAlignment = stakeouts.HAlignment;
            }

            foreach (CPStakeout stockout in stakeouts)
            {
                // Copies are attached to this collection's alignment, not the source's.
                var temp = new CPStakeout(stockout, this.HAlignment);
                base.Add(temp);
            }
        }

        /// <summary>
        /// Searchs a stakeout in the collection by its Guid
        /// </summary>
        /// <param name="guid"> the guid of the stakeout </param>
        /// <returns> the stakeout if the search succeed. Null if not </returns>
        public CPStakeout Get(Guid guid)
        {
            return this.Where(p => p.Guid == guid).FirstOrDefault();
        }

        /// <summary>
        /// Deserialize the collection of CPStakeOut objects from a BinaryReader
        /// </summary>
        /// <param name="binStream"> the BinaryReader to read from</param>
        public void SerializeIn(BinaryReader binStream)
        {
            int count = binStream.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                // Each stakeout is built with this collection's alignment, because SerializeIn
                // discards the stored alignment Guid.
                CPStakeout stakeout = new CPStakeout(this.HAlignment);
                stakeout.SerializeIn(binStream);
                this.Add(stakeout);
            }
        }

        /// <summary>
        /// Serializes the collection of CPStakeOut out in a BinaryWriter parameter
        /// </summary>
        /// <param name="binStream"> the BinaryWriter to write into</param>
        public void SerializeOut(BinaryWriter binStream)
        {
            // The count prefix is what SerializeIn reads to know how many stakeouts follow.
            binStream.Write(this.Count);

            foreach (var stakeout in this)
            {
                stakeout.SerializeOut(binStream);
            }
        }
    }
}
