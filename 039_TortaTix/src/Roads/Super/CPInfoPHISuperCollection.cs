/*
 * Keeps an ordered list of CPInfoPHISuper records together with a format version. It can deep-copy
 * records from another collection, find a record by Guid, and report whether any record is a
 * curve. Its binary form is the version, the count, and then each record's own serialized data in
 * list order. Exceptions raised while copying or searching are shown to the user in a message box
 * and are not passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using System.IO;
using System.Windows.Forms;

namespace TortaTix.Roads.Super
{
    public class CPInfoPHISuperCollection : List<CPInfoPHISuper>
    {
        /// <summary>
        /// Set to 1 by the constructors, replaced by the value read in SerializeIn, and written as
        /// it stands by SerializeOut.
        /// </summary>
        public int Version { get; set; }
        public CPInfoPHISuperCollection()
        {
            Version = 1;
        }
        /// <summary>
        /// Deep copy: each record is cloned with its own CurveLengths list; a null source gives
        /// an empty list.
        /// </summary>
        public CPInfoPHISuperCollection(CPInfoPHISuperCollection infoArray)
        {
            Version = 1;
            try
            {
                CPInfoPHISuper newInfo;
                if (infoArray != null)
                {
                    foreach (CPInfoPHISuper info in infoArray)
                    {
                        newInfo = new CPInfoPHISuper(info);
                        this.Add(newInfo);
                    }
                }
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "CPInfoPHISuperCollection - Copy Constructor");
            }
        }

        /// <summary>
        /// Appends clones after any existing items without clearing them. If an exception occurs (a
        /// null argument, for example), the error is shown, false is returned, and any clones added
        /// before the failure stay in the list.
        /// </summary>
        public bool Copy(CPInfoPHISuperCollection infoArray)
        {
            try
            {
                foreach (CPInfoPHISuper info in infoArray)
                {
                    this.Add(new CPInfoPHISuper(info));
                }
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "CPInfoPHISuperCollection - Copy()");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when any record's type is other than Point; an empty collection returns
        /// false.
        /// </summary>
        public bool HasCurve()
        {
            // Yes if at least one info is a curve.

            IEnumerable<CPInfoPHISuper> results = null;
            try
            {
                results = this.Where(info => info.PhiType != PihType.Point);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "CPInfoPHISuperCollection - HasCurve()");
            }

            if ((results != null) && (results.Count() > 0))
                return true;
            else
                return false;

        }

        /// <summary>
        /// When several records share a Guid, the first one in list order is returned; null means
        /// no record matched.
        /// </summary>
        public CPInfoPHISuper FindByGuid(Guid guid)
        {
            IEnumerable<CPInfoPHISuper> results = null;

            try
            {
                results = this.Where(info => (info.Guid == guid));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "CPInfoPHISuperCollection - FindByGuid()");
            }

            if ((results != null) && (results.Count() > 0))
                return results.ElementAt(0);
            else
                return null;
        }

        #region Serialization

        /// <summary>
        /// The collection is not cleared here, so reading into a collection that already has items
        /// appends the stream's records after them. For a version other than 1, no elements are
        /// read.
        /// </summary>
        public void SerializeIn(BinaryReader binaryStream)
        {
            Version = binaryStream.ReadInt32();

            if (Version == 1)
            {				
				int nElements = binaryStream.ReadInt32();
				for (int i = 0; i < nElements; i++)
				{
					CPInfoPHISuper newInfo = new CPInfoPHISuper();
					newInfo.SerializeIn(binaryStream);
					this.Add(newInfo);
				}
            }
        }

        /// <summary>
        /// Writes the version and the count before the records, which is the layout SerializeIn
        /// expects.
        /// </summary>
        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(Version);
            binaryStream.Write(Count);
            foreach (CPInfoPHISuper info in this)
            {
                info.SerializeOut(binaryStream);
            }
        }
        #endregion
    }
}
