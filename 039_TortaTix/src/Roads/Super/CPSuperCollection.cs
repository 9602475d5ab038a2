/*
 * Keeps a list of CPSuper points with a format version. It can check for near-duplicates within a
 * tolerance, append only new points, find neighbouring points by Progressive, compute the largest
 * absolute value, copy, and serialize. The binary form is the version, the count, and then each
 * point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using System.IO;
using System.Windows.Forms;

namespace TortaTix.Roads.Super
{
    public class CPSuperCollection : List<CPSuper>
    {
        public int Version { get; set; }

        public CPSuperCollection()
        {
            Version = 1;
        }

        public CPSuperCollection(CPSuperCollection superArray)
        {
            Version = 1;
            try
            {
                CPSuper newSuper;
                if (superArray != null)
                {
                    foreach (CPSuper super in superArray)
                    {
                        newSuper = new CPSuper(super);
                        this.Add(newSuper);
                    }
                }
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "CPSuperCollection - Copy Constructor");
            }
        }

        /// <summary>
        /// A match needs all three values within 0.00015: for example, Left 2.0 against 2.0001
        /// differs by 0.0001 and counts as the same value.
        /// </summary>
        public bool Exist(CPSuper sup)
        {
            return this.Where(p => Math.Abs(p.Left - sup.Left) <= 0.00015 &&
                                    Math.Abs(p.Right - sup.Right) <= 0.00015 &&
                                    Math.Abs(p.Progressive - sup.Progressive) <= 0.00015).FirstOrDefault() != null;
        }

        /// <summary>
        /// Adds the given instances themselves, not copies, so both collections share them. Each
        /// candidate is checked against points already appended from the same call, so
        /// near-duplicates inside the argument are dropped too.
        /// </summary>
        public void AppendIfNotExistRange(CPSuperCollection supers)
        {
            foreach(CPSuper sup in supers)
            {
                if(!this.Exist(sup))
                {
                    this.Add(sup);
                }
            }
        }

        /// <summary>
        /// Returns the point with the largest Progressive not above the argument: with points at 0,
        /// 100 and 200, a query of 150 gives the point at 100 and a query of -5 gives null.
        /// </summary>
        public CPSuper FindBefore(double progressive)
        {
            IEnumerable<CPSuper> results = this.Where(p => p.Progressive <= progressive).OrderByDescending(p => p.Progressive);
            if (results.Count() > 0)
                return results.FirstOrDefault();
            else
                return null;
                    
        }

        /// <summary>
        /// Returns the first match in list order, not the nearest one. With points stored as 200
        /// and then 100, a query of 50 gives 200, so the result is the nearest only when the list
        /// is sorted ascending.
        /// </summary>
        public CPSuper FindAfter(double progressive)
        {
            IEnumerable<CPSuper> results = this.Where(p => p.Progressive >= progressive);
            if (results.Count() > 0)
                return results.FirstOrDefault();
            else
                return null;
        }

        /// <summary>
        /// Takes the larger absolute value of Left and Right for each point, e.g. Left -4 and Right
        /// 2.5 give 4. An empty collection returns the starting value -100.
        /// </summary>
        public double GetMaxValue()
        {
            double maxValue = -100.0;
            double tmpMax;
            foreach (CPSuper super in this)
            {

                tmpMax = Math.Max(Math.Abs(super.Left), Math.Abs(super.Right));
                if (tmpMax > maxValue)
                    maxValue = tmpMax;
            }
            return maxValue;
        }

        /// <summary>
        /// Appends copies without clearing the list. On an exception the error is shown and false
        /// is returned, and copies already added stay in the list.
        /// </summary>
        public bool Copy(CPSuperCollection superArray)
        {
            CPSuper newSuper;

            try
            {
                foreach (CPSuper super in superArray)
                {
                    newSuper = new CPSuper(super);
                    this.Add(newSuper);
                }
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(e.Message, "CPSuperCollection - Copy()");
                return false;
            }

            return true;
        }

        #region Serialization

        public void SerializeIn(BinaryReader binaryStream)
        {
            Version = binaryStream.ReadInt32();

            if (Version == 1)
            {
				// Unlike CPInfoPHISuperCollection, this clears first, so afterwards the collection
				// holds only the stream's points.
				Clear();
				int nElements = binaryStream.ReadInt32();
				for (int i = 0; i < nElements; i++)
				{
					CPSuper newSuper = new CPSuper();
					newSuper.SerializeIn(binaryStream);
					this.Add(newSuper);
				}
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(Version);
            binaryStream.Write(Count);
            foreach (CPSuper sup in this)
            {
                sup.SerializeOut(binaryStream);
            }
        }
        #endregion
    }
}
