/*
 * Persists a list of leveling points as a version byte, an Int32 count and each point's own
 * serialized form.
 */
using System.IO;
using System.ComponentModel;

namespace TortaTix.Surveying.Leveling
{
    public class CPLevelingPointCollection : BindingList<CPLevelingPoint>
    {
        #region Construtores
        public CPLevelingPointCollection() : base()
        { }
        #endregion

        #region Métodos Públicos
        public void SerializeIn(BinaryReader binStream)
        {
            byte version;
            int count;

            // Clearing first makes reading replace the list rather than add to it.
            this.Clear();

            version = binStream.ReadByte();
            // A version of 0 leaves the list empty after the Clear.
            if (version >= 1)
            {
                count = binStream.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    CPLevelingPoint cstr = new CPLevelingPoint();
                    cstr.SerializeIn(binStream);
                    Add(cstr);
                }
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            byte version = 1;
            binStream.Write(version);
            // The count precedes the items so SerializeIn knows how many to read.
            binStream.Write(Count);

            foreach (CPLevelingPoint cstr in this)
            {
                cstr.SerializeOut(binStream);
            }
        }
        #endregion
    }
}
