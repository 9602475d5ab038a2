/*
 * Keeps an ordered list of CPLot items and moves it to and from a binary stream. The stream holds
 * an Int32 count followed by each lot's own serialized form, so the two Serialize methods must
 * stay in step.
 */
using System.Collections.Generic;
using System.IO;

namespace TortaTix.GeoReferencing
{
    public class CPLotCollection : List<CPLot>
    {
        public CPLotCollection(): base()
        {
        }

        public void Add(CPLot lot)
        {
            base.Add(lot);
        }

        public void SerializeIn(BinaryReader binaryStream)
        {
            // The lots that are read are appended after any items already in the list, because the
            // list is not cleared first.
            int iCount = binaryStream.ReadInt32();

            for (int i = 0; i < iCount; i++)
            {
                CPLot lot = new CPLot();
                lot.SerializeIn(binaryStream);

                Add(lot);
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(Count);

            foreach (CPLot lot in this)
            {
                lot.SerializeOut(binaryStream);
            }
        }
    }
}
