using System;
using System.Collections.Generic;
using System.IO;

namespace CPGraphic.Document.Settings.ServicingNotes
{
    /// <summary>
    /// The user-defined service notes of a file.
    /// </summary>
    public class CPUserDefServiceNoteCollection : List<CPUserDefServiceNote>
    {
        /// <summary>
        /// Reads the notes of a file; a file that does not exist yet gives an empty collection.
        /// </summary>
        public static CPUserDefServiceNoteCollection Load(string filePath)
        {
            CPUserDefServiceNoteCollection collection = new CPUserDefServiceNoteCollection();
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return collection;

            using (BinaryReader reader = new BinaryReader(File.OpenRead(filePath)))
            {
                int quant = reader.ReadInt32();
                for (int index = 0; index < quant; index++)
                {
                    CPUserDefServiceNote serviceNote = new CPUserDefServiceNote();
                    serviceNote.SerializeIn(reader);
                    collection.Add(serviceNote);
                }
            }
            return collection;
        }

        /// <summary>
        /// Writes the notes to a file; false when the file cannot be written.
        /// </summary>
        public bool Save(string filePath)
        {
            try
            {
                using (BinaryWriter writer = new BinaryWriter(File.Create(filePath)))
                {
                    writer.Write(this.Count);
                    foreach (CPUserDefServiceNote serviceNote in this)
                        serviceNote.SerializeOut(writer);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
