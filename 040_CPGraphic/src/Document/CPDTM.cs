/*
 * Holds an author, a creation time, an integer ID and an untyped Tag for an item owned by a
 * CPGraphDoc, and reads and writes the first three after the base fields in one fixed binary
 * order.
 */
using System;
using System.IO;

using SysaNix;

namespace CPGraphic.Document
{
    public class CPDTM: CPNameable
    {
        #region PROPRIETA'

        public string Author { get; set; }
        public DateTime Date { get; set; }
        public int ID { get; set; }
        [System.ComponentModel.Browsable(false)]
        public object Tag { get; set; }

        #endregion

        #region COSTRUTTORI
        
        /// <summary>
        /// The ID defaults to -1 when none is given, and Date starts as the local time of
        /// construction.
        /// </summary>
        public CPDTM(CPGraphDoc parentDoc, int dtmID = -1) : base()
        {
            this.Author = "";
            this.Date = System.DateTime.Now;
            this.Parent = parentDoc;
            this.ID = dtmID;
            this.Tag = null;
        }

        #endregion

        #region METODI PUBBLICI

        // Serializza da file
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            this.Author = binStream.ReadString();
            // Only the tick count is stored, so a date that is read back has Unspecified kind.
            this.Date = new DateTime(binStream.ReadInt64());
            this.ID = binStream.ReadInt32();
        }

        // Serializza su file
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(Author);
            binStream.Write(Date.Ticks);
            binStream.Write(ID);
        }

        #endregion
    }
}
