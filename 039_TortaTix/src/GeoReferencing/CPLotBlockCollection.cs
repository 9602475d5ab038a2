/*
 * Keeps an ordered list of CPLotBlock items and moves it to and from a binary stream. The stream
 * holds an Int32 count followed by each block's own serialized form, so SerializeIn and
 * SerializeOut must stay mirror images of each other.
 */
using System.Collections.Generic;
using System.IO;

namespace TortaTix.GeoReferencing
{
    public class CPLotBlockCollection : List<CPLotBlock>
    {
        public CPLotBlockCollection(): base()
        {
        }

        public void Add(CPLotBlock block)
        {
            base.Add(block);
        }

        public void SerializeIn(BinaryReader binaryStream)
        {
            // The blocks that are read are appended after any items already in the list, because
            // the list is not cleared first.
            int iCount = binaryStream.ReadInt32();

            for (int i = 0; i < iCount; i++)
            {
                CPLotBlock block = new CPLotBlock();
                block.SerializeIn(binaryStream);

                Add(block);
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(Count);

            foreach (CPLotBlock lBlock in this)
            {
                lBlock.SerializeOut(binaryStream);
            }
        }
    }
}
