/*
 * Adds a name and a description to CPObject, with constructors, a text form and binary
 * serialization built on the base class. Both setters ignore null, so each string keeps its
 * empty-string default until given a non-null value. SerializeIn reads the base data first and
 * then the two strings, in the order SerializeOut writes them.
 */
using System;
using System.IO;

namespace SysaNix
{
    public class CPNameable : CPObject
    {
        /// <summary>
        /// Base class used as generic class with Name and Description properties, 
        /// will be re-implemented to add XML and Serialization methods
        /// </summary>
        #region Properties

        public String Name
        {
            get { return name; }
            set
            {
                // Assigns only a non-null value that differs from the current one by
                // culture-sensitive comparison; null leaves the old name.
                if (name != null && value != null && name.CompareTo(value) != 0 ||
                    (name == null && value != null))
                    name = value;
            }
        }
        public String Description
        {
            get { return description; }
            set
            {
                if (description != null && value != null && description.CompareTo(value) != 0 ||
                    (description == null && value != null))
                    description = value;
            }
        }

        #endregion

        #region Members

        private String name = "";
        private String description = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Non-Base Constructor should not be used.
        /// </summary>
        protected CPNameable(String name, String description)
            : base(ObjectType.Undefined, 1)
        {
            // A null argument here leaves the empty default in place.
            Name = name;
            Description = description;
        }

        protected CPNameable(ObjectType objectType = ObjectType.Undefined, string name = "", string description = "", byte version = 1) : base(objectType, version)
        {
            Name = name;
            Description = description;
        }

        protected CPNameable(CPNameable nameableObject) : base(nameableObject)            //Copy Constructor
        {
            // Goes through the setters, so the copy holds the same strings as the source.
            Name = nameableObject.Name;
            Description = nameableObject.Description;
        }

        #endregion

        #region XML and Serializers

        public override string ToString()
        {
            return "Name:[" + Name + "] Description[" + Description + "]";
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            // The base data must be read before the strings, mirroring SerializeOut.
            base.SerializeIn(binStream);

            // Name and Description are read only when Version is 1 or more.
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
            binStream.Write(Description);
        }

        #endregion
    }
}
