/*
 * Base for objects that carry a Guid identity, a parent link, a type and a version, and that write
 * themselves to and read themselves from binary streams. SerializeOut writes the version byte, the
 * type as an Int32, the parent Guid text and the object's own Guid text. SerializeIn reads in the
 * same order, so subclasses that override both must keep them matched. SaveToMemory and
 * ReadFromMemory wrap this pair around a byte array, and the colour helpers give subclasses a
 * shared colour format.
 */
using System.ComponentModel;
using System.IO;
using System;
using System.Drawing;

namespace SysaNix
{
    public class CPObject
    {
        #region public properties

        [Browsable(false)]
        public Guid Guid { get; set; }
        [Browsable(false)]
        public CPObject Parent { get; set; }
        [Browsable(false)]
        public ObjectType ObjectType { get; protected set; }
        [Browsable(false)]
        public byte Version { get; protected set; }
        [Browsable(false)]
        public Guid ParentGuid { get; set; }
        #endregion


        #region Constructors

        protected CPObject(ObjectType objectType = ObjectType.Undefined, byte version = 1)
        {
            Parent = null;
            ObjectType = objectType;
            Version = version;
            ParentGuid = Guid.Empty;
            Guid = Guid.NewGuid();     
        }

        /// <summary>
        /// The copy shares the source's parent but gets a fresh Guid, so the copy and the source
        /// have different identities.
        /// </summary>
        protected CPObject(CPObject obj)
        {
            Version = obj.Version;
            ObjectType = obj.ObjectType;
            Parent = obj.Parent; //A Guid is associated with a member and objects are duplicated by memberwise copy
            ParentGuid = obj.ParentGuid;
            Guid = Guid.NewGuid();     
        }

        #endregion

        public bool HasValidGuid()
        {
            if (Guid.CompareTo(Guid.Empty) == 0)
                return false;
            return true;
        }

        #region Serialization
        public virtual void SerializeIn(BinaryReader binStream)
        {
            Version = binStream.ReadByte();
            // A version byte below 1 ends reading at once; the type and Guids keep their current
            // values.
            if (Version < 1) return;

            ObjectType = (ObjectType)binStream.ReadInt32();

            string parentGuid = binStream.ReadString();
            string itemGuid = binStream.ReadString();

            // Text that is not a valid Guid yields Guid.Empty instead of throwing, so HasValidGuid
            // then reports false.
            try
            {
                ParentGuid = new Guid(parentGuid);
            }
            catch (FormatException)
            {
                ParentGuid = Guid.Empty;
            }
            try
            {
                Guid = new Guid(itemGuid);
            }
            catch (FormatException)
            {
                Guid = Guid.Empty;
            }

        }

        public virtual void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Version);
            binStream.Write((int)ObjectType);
            // The parent Guid comes from Parent, not ParentGuid, so an object with only ParentGuid
            // set writes Guid.Empty.
            if (Parent == null)
                binStream.Write(Guid.Empty.ToString());
            else
                binStream.Write(Parent.Guid.ToString());
            binStream.Write(Guid.ToString());
        }

        protected Color SerializeColorIn(BinaryReader binStream)
        {
            // The ARGB value is always present; for a named colour it is read and then dropped in
            // favour of the name.
            int abgr = binStream.ReadInt32();
            bool isItNamed = binStream.ReadBoolean();

            if (isItNamed)
            {
                string theName = binStream.ReadString();
                return Color.FromName(theName);
            }
            else
                return Color.FromArgb(abgr);
                    
        }

        protected void SerializeColorOut(BinaryWriter binStream, Color color)
        {
            binStream.Write(color.ToArgb());
            if (color.IsNamedColor)
            {
                binStream.Write(color.IsNamedColor);
                binStream.Write(color.Name);
            }
            else
                binStream.Write(color.IsNamedColor);
        }

        public void ReadFromMemory(byte[] binaryData)
        {
            MemoryStream s = new MemoryStream(binaryData);

            // Disposing the reader also closes the MemoryStream.
            using (BinaryReader reader = new BinaryReader(s))
            {
                SerializeIn(reader);
                reader.Close();
            }
        }

        public byte[] SaveToMemory()
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter binWriter = new BinaryWriter(s);
            SerializeOut(binWriter);
            // r is sized from the stream length after all the writes, so the Read below copies the
            // whole record.
            byte[] r = new byte[s.Length];
            s.Seek(0, SeekOrigin.Begin);//do not forget to return to begin
            s.Read(r, 0, r.Length);
            binWriter.Close();
            return r;
        }

        #endregion
    }
}
