using System.Collections.Generic;
using System.IO;
using TortaTix.Roads.Sections.ServicingNotes;

namespace CPGraphic.Document.Settings.ServicingNotes
{
    /// <summary>
    /// The lines of a user-defined service note: each line is a collection of columns; the last
    /// line holds the data columns, the ones above are title lines.
    /// </summary>
    public class CPUserDefSNColumnsList : List<CPUserDefSNColumnCollection>
    {
        public CPUserDefSNColumnsList()
        {
        }

        /// <summary>
        /// Copy constructor: every line and column is copied.
        /// </summary>
        public CPUserDefSNColumnsList(CPUserDefSNColumnsList lines)
        {
            foreach (CPUserDefSNColumnCollection line in lines)
                this.Add(new CPUserDefSNColumnCollection(line));
        }

        public void SerializeIn(BinaryReader binaryStream)
        {
            // An Int32 count of lines, then each line's columns.
            int quant = binaryStream.ReadInt32();
            for (int index = 0; index < quant; index++)
            {
                CPUserDefSNColumnCollection line = new CPUserDefSNColumnCollection();
                line.SerializeIn(binaryStream);
                // The file keeps a column's point content as its index: give it back as this part's enum.
                foreach (CPUserDefSNColumn column in line)
                    column.ContentInfo = (UDSNContentInfo)column.ContentInfoIndex;
                this.Add(line);
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(this.Count);
            foreach (CPUserDefSNColumnCollection line in this)
                line.SerializeOut(binaryStream);
        }
    }
}
