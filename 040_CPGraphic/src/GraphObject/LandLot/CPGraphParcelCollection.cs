/*
 * Holds the graphic parcels of a document and lets you find one by Guid. It moves them to and from
 * a binary stream as a four-byte count followed by each parcel's own record.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SysaNix;
using TortaTix;

namespace CPGraphic.GraphObject.LandLot
{
	public class CPGraphParcelCollection : Collection<CPGraphParcel>
	{
		/// <summary>
		/// Copies references only, so both collections share the same parcel objects.
		/// </summary>
		public CPGraphParcelCollection(CPGraphParcelCollection collection=null)
		{
			if (collection != null)
				foreach (var parcel in collection)
					this.Add(parcel);
		}

		/// <summary>
		/// Appends new parcels built by the copy constructor and keeps the existing items.
		/// </summary>
		public void Duplicate(CPGraphParcelCollection objColletion)
		{
			if (objColletion != null)
			{
				foreach (var obj in objColletion)
				{
					var parcel = new CPGraphParcel(obj);
					this.Add(parcel);
				}
			}
		}

		public CPGraphParcel Find(Guid guid)
		{
			return this.Where(p => p.Guid == guid).FirstOrDefault();
		}

		public void SerializeIn(BinaryReader binStream)
		{
			// The count is read as unsigned, while SerializeOut writes Count as a four-byte int,
			// so the layouts match for any real count.
			var count = binStream.ReadUInt32();
			for (uint i = 0; i < count; i++)
			{
				var graphParcel = new CPGraphParcel();
                graphParcel.SerializeIn(binStream);
				this.Add(graphParcel);
			}
		}

		public void SerializeOut(BinaryWriter binStream)
		{
			binStream.Write(this.Count);
			foreach (var graphParcel in this)
				graphParcel.SerializeOut(binStream);
		}
	}
}
