/*
 * Holds the columns of a service note in order and stores them as an Int32 count followed by each
 * column's own serialized form. The copy constructor builds new column objects, so editing the
 * copy leaves the source's columns unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using SysaNix;

namespace TortaTix.Roads.Sections.ServicingNotes
{
    /// <summary>
    /// Collection for columns on service notes.
    /// </summary>
    public class CPUserDefSNColumnCollection : List<CPUserDefSNColumn>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CPUserDefSNColumnCollection()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="columns">Object to be copied.</param>
        public CPUserDefSNColumnCollection(CPUserDefSNColumnCollection columns)
        {
            foreach (CPUserDefSNColumn column in columns)
                this.Add(new CPUserDefSNColumn(column));
        }

        public void Add(CPUserDefSNColumn column)
        {
            base.Add(column);
        }
        //-----------------------------------------------------------------------------------------------
        public  void SerializeIn(BinaryReader binaryStream)
        {
            // Columns read here are appended, so reading into a list that already holds columns
            // keeps those ahead of the new ones.
            int quant = binaryStream.ReadInt32();
            for (int index = 0; index < quant; index++)
            {
                CPUserDefSNColumn col = new CPUserDefSNColumn();
                col.SerializeIn(binaryStream);
                this.Add(col);
            }
        }
        //-----------------------------------------------------------------------------------------------
        public  void SerializeOut(BinaryWriter binaryStream)
        {
            // The count must come first because SerializeIn reads it to learn how many columns
            // follow.
            binaryStream.Write(this.Count);
            foreach (CPUserDefSNColumn col in this)
                col.SerializeOut(binaryStream);
        }
    }
}
