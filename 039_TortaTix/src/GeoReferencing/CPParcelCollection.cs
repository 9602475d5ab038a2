/*
 * Holds a list of parcels and stores it as a count followed by each parcel's own binary record.
 * SerializeIn appends parcels to the items already present and does not clear them.
 */
using System.Collections.Generic;
using System.IO;
using SysaNix;
using TortaTix.GeoReferencing;

namespace TortaTix.GeoReferencing
{
    public class CPParcelCollection : List<CPParcel>
    {
        public CPParcelCollection() : base() { }

        public void Add(CPParcel parcel)
        {
            base.Add(parcel);
        }

        public void SerializeIn(BinaryReader binaryStream)
        {
            int count = binaryStream.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                CPParcel parcel = new CPParcel();
                parcel.SerializeIn(binaryStream);
                this.Add(parcel);
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(this.Count);
            foreach (CPParcel parcel in this)
            {
                parcel.SerializeOut(binaryStream);
            }
        }
    }
}
