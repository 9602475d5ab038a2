/*
 * Keeps a table name and an ordered list of column settings for one grid, and saves or restores
 * them through a binary stream after the base object's own data. SerializeIn expects exactly what
 * SerializeOut writes, in the same order: the name, an Int32 column count, then each column.
 */
using System;
using System.Collections.Generic;

namespace CPGraphic.Document.Structure
{
    /// <summary>
    /// Stores the information of a CP Grid layout
    /// </summary>
    public class CPGridStructure : SysaNix.CPObject
    {
        private string _TableName;
        private List<CPColumnGridCfg> _Columns;

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public List<CPColumnGridCfg> Columns
        {
            get { return _Columns; }
            set { _Columns = value; }
        }


        #region Constructors
        public CPGridStructure()
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            TableName = "";
            Columns = new List<CPColumnGridCfg>();
        }
        public CPGridStructure(string tableName)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            TableName = tableName;
            Columns = new List<CPColumnGridCfg>();
        }

        /// <summary>
        /// constructor for make a copy of Grid Structure object
        /// </summary>
        /// <param name="gridStructure"></param>
        public CPGridStructure(CPGridStructure gridStructure)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            TableName = gridStructure.TableName;
            Columns = new List<CPColumnGridCfg>();
            // Copies each column entry into a fresh list, so adding or removing columns on the
            // copy leaves the source's list unchanged.
            foreach (CPColumnGridCfg col in gridStructure.Columns)
            {
                Columns.Add(col);
            }
        }
        #endregion

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // The body is read only when Version equals 1. For any other value nothing further is
            // read, and the stream position stays right after the base data.
            if (Version == 1)
            {
                TableName = binStream.ReadString();
                int count = binStream.ReadInt32();
                // Columns read here are appended to the current list. A grid built with the
                // parameterless constructor starts empty, so a stored count of 3 yields exactly
                // three columns.
                for (int i = 0; i < count; i++)
                {
                    CPColumnGridCfg col = new CPColumnGridCfg();
                    col.SerializeIn(binStream);
                    Columns.Add(col);
                }
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(TableName);
            // The count is written before the columns so SerializeIn knows how many column records
            // to read back.
            binStream.Write(Columns.Count);
            foreach (CPColumnGridCfg col in Columns)
            {
                col.SerializeOut(binStream);
            }
        }
    }
}
