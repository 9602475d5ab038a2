using System.Collections.Generic;
using System.IO;

namespace CPControls
{
    /// <summary>
    /// A grid's saved column layout, stored by the project document: a count, then each column.
    /// </summary>
    public class CPGridExColumnPropertiesCollection : List<CPGridExColumnProperties>
    {
        public CPGridExColumnPropertiesCollection()
        {
        }

        public CPGridExColumnPropertiesCollection(IEnumerable<CPGridExColumnProperties> columns)
            : base(columns)
        {
        }

        public void SerializeIn(BinaryReader binStream)
        {
            this.Clear();
            int count = binStream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                CPGridExColumnProperties column = new CPGridExColumnProperties();
                column.SerializeIn(binStream);
                this.Add(column);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(this.Count);
            foreach (CPGridExColumnProperties column in this)
            {
                column.SerializeOut(binStream);
            }
        }
    }
}
