/*
 * Holds an ordered list of description codes, copies it item by item, persists it as an Int32
 * count followed by each code, and expands text with the first code that changes it.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace TortaTix.Surveying.Coordinates
{
    public class CPDescriptionCodeCollection :BindingList<CPDescriptionCode>
    {
        public CPDescriptionCodeCollection()
            :base()
        {
        }

        /// <summary>
        /// Each code is duplicated through the CPDescriptionCode copy constructor, so the new list
        /// holds separate objects from the source.
        /// </summary>
        public CPDescriptionCodeCollection(CPDescriptionCodeCollection codes)
        {
            foreach (CPDescriptionCode code in codes)
            {
                Add(new CPDescriptionCode(code));
            }
        }

        /// <summary>
        /// Any exception while opening or reading returns false; because SerializeIn clears first,
        /// codes read before the failure stay in the list.
        /// </summary>
        public bool Load(String filename)
        {
            try
            {
                using (FileStream fileStream = new FileStream(filename, FileMode.Open,FileAccess.Read))
                {
                    BinaryReader binStream = new BinaryReader(fileStream);

                    SerializeIn(binStream);
                    binStream.Close();
                }
            }
            catch( Exception)
            {
                return false;
            }

            return true;
        }

        public bool Save(String filename)
        {
            try
            {
                FileStream fileStream = new FileStream(filename, FileMode.Create,FileAccess.Write);
                BinaryWriter binStream = new BinaryWriter(fileStream);

                SerializeOut(binStream);
                binStream.Close();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Order matters: the first code whose Replace result differs from the input wins, and null
        /// means no code changed it. For example, with a code "FH" for "Fire hydrant" and symbol
        /// 12, "FH" becomes ",S12-Fire hydrant".
        /// </summary>
        public string ReplaceCode( string description )
        {
            foreach( CPDescriptionCode code in this )
            {
                string newDescription = code.Replace(description);
                if( newDescription != description )
                {
                    return newDescription;
                }
            }
            return null;
        }
    
        public void SerializeIn(BinaryReader binStream)
        {
            // Clearing first makes a load replace the list rather than add to it.
            Clear();

            int i = binStream.ReadInt32();
            for( int j = 0; j < i ; j++ )
            {
                CPDescriptionCode code = new CPDescriptionCode();
                code.SerializeIn(binStream);
                Add(code);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Count);
            foreach(CPDescriptionCode code in this)
            {
                code.SerializeOut(binStream); 
            }
        }
    }
}
