using System.Collections.Generic;
using System.IO;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Collection of <seealso cref="CPStakeType"/>
    /// </summary>
    public class CPStakeTypeCollection : List<CPStakeType>
	{
        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public CPStakeTypeCollection() : base()
		{
        }
        #endregion

        /// <summary>
        /// Constructor by copy
        /// </summary>
        /// <param name="collection"><seealso cref="CPStakeTypeCollection"/> to copy</param>
        public CPStakeTypeCollection(CPStakeTypeCollection collection)
        {
            // The list is new here, so Clear has nothing to remove.
            Clear();
            foreach (CPStakeType stkType in collection)
            {
                // Each item is rebuilt through the checked constructor, so the copy shares no
                // instances with the source and an item whose type and GUID break the
                // constructor's rule makes the copy throw.
                Add(new CPStakeType(stkType.StakeType, stkType.GuidType));
            }
        }

        /// <summary>
        /// Method to find a <seealso cref="CPStakeType"/>
        /// </summary>
        /// <param name="type">Stake type</param>
        /// <param name="guidType">guid</param>
        /// <returns>Returns a <seealso cref="CPStakeType"/> if founds in the collection; otherwise, returns null.</returns>
        public CPStakeType Find(StakeType type, System.Guid guidType)
        {
            foreach (CPStakeType item in this)
            {
                if (type == item.StakeType)
                {
                    // An empty GUID acts as a wildcard: the first item of the given type is
                    // returned whatever its GUID. A non-empty GUID must match exactly. Example:
                    // searching (type, Guid.Empty) in a list holding (type, G1) and (type, G2)
                    // returns the G1 item.
                    if (guidType == System.Guid.Empty || (guidType != System.Guid.Empty && guidType == item.GuidType))
                        return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Find and remove a stake type
        /// </summary>
        /// <param name="type">Stake type</param>
        /// <param name="guidType">guid</param>
        /// <returns>Returns a <seealso cref="CPStakeType"/> if founds in the collection; otherwise, returns null.</returns>
        public CPStakeType Remove(StakeType type, System.Guid guidType)
        {
            // Because of the wildcard in Find, an empty GUID removes only the first item of that
            // type, not all of them.
            CPStakeType stakeType = Find(type, guidType);

            if (stakeType != null)
                Remove(stakeType);

            return stakeType;
        }

        #region Serialize
        /// <summary>
        /// Read all <seealso cref="CPStakeType"/> from binary file
        /// </summary>
        /// <param name="binStream"><seealso cref="BinaryReader"/></param>
        public void SerializeIn(BinaryReader binStream)
        {
            // The count comes first and items are appended to whatever the list already holds; a
            // negative count reads nothing.
            int nValues = binStream.ReadInt32();

            for (int i = 0; i < nValues; i++)
            {
                CPStakeType stakeType = new CPStakeType();
                stakeType.SerializeIn(binStream);
                // Items are added without checking for duplicates.
                Add(stakeType);
            }
        }
        /// <summary>
        /// Write all <seealso cref="CPStakeType"/> in binary file
        /// </summary>
        /// <param name="binStream"><seealso cref="BinaryWriter"/></param>
        public void SerializeOut(BinaryWriter binStream)
        {
            // The count is written before the items so SerializeIn knows how many records follow.
            binStream.Write(Count);

            foreach (CPStakeType stakeType in this)
                stakeType.SerializeOut(binStream);

        }
        #endregion
    }
}
