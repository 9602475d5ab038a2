/*
 * Adds a name and a description to a geometric object and carries both through copying, ToString
 * and binary serialization. Both strings are written after the base data and read back in the same
 * order.
 */
using System;
using System.IO;
using SysaNix;

namespace TortaTix.General
{
    public class CPGeomNameableObject : CPGeomObject
    {
     
        public string Name { get; set; }

        public string Description { get; set; }


    	/// <summary>
    	/// New objects get version 1, the version SerializeIn requires before it reads the strings.
    	/// </summary>
    	public CPGeomNameableObject(GeometricType geometricType, string name) :
            base(geometricType, 1)
        {
            Name = name;
            Description = string.Empty;
        }


        public CPGeomNameableObject(GeometricType geometricType, string name, string description) :
            base(geometricType, 1)
        {
            Name = name;
            Description = description;
        }


		public CPGeomNameableObject(CPGeomNameableObject geomObject) :
            base(geomObject)
        {
            Name = geomObject.Name;
            Description = geomObject.Description;
        }

        public override string ToString()
        {
            return "Name:[" + Name + "] Description[" + Description + "]";
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Version 1 or later reads Name then Description, matching the order SerializeOut
            // writes them.
            if (Version >= 1)
            {
                Name = binStream.ReadString();
                Description = binStream.ReadString();
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(Name);
            // A null Description is written as empty text, so after a round trip it reads back as
            // an empty string.
            if (Description == null)
            {
                binStream.Write("");
            }
            else
            {
                binStream.Write(Description);
            }
        }
    }
}
