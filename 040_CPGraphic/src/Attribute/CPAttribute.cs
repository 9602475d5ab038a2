using System;
using System.Collections;
using System.Linq;
using System.IO;
using SysaNix;

namespace CPGraphic.Attribute
{
    #region composer attribute

    /// <summary>
    /// Implementation of Attribute
    /// </summary>
    public class CPAttribute : CPObjectHash
    {
        /// <summary>
        /// Drawing Settings in which the attribute is inserted
        /// </summary>
        public Document.Settings.CPDrawingSettings DrawingSettings
        {
            // The parent object doubles as the drawing settings, so the cast assumes nothing else
            // is ever set as parent of an attribute.
            get { return (Document.Settings.CPDrawingSettings)this.Parent; }
            private set 
            { 
                this.Parent = value; 
            }
        }

        /// <summary>
        /// Type of attribute
        /// </summary>
        public AttributeType AttributeType { get; set; }

        /// <summary>
        /// Complete or not
        /// </summary>
        public BitArray AttributeActive { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingSettings"></param>
        protected CPAttribute(Document.Settings.CPDrawingSettings drawingSettings)
            : base(ObjectType.Attribute, 1)
        {
            // This constructor leaves AttributeActive unset; a subclass built this way needs
            // SerializeIn or an explicit BitArray before hashing, comparing or Complete, which all
            // read the flags.
            this.DrawingSettings = drawingSettings;
            this.AttributeType = AttributeType.ColorOnly;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attributeType">Type of attribute</param>
        /// <param name="bitArraySize"></param>
        /// <param name="drawingSettings"></param>
        protected CPAttribute(AttributeType attributeType, int bitArraySize, Document.Settings.CPDrawingSettings drawingSettings)
            :  base(ObjectType.Attribute, 1)
        {
            this.AttributeType = attributeType;
            this.DrawingSettings = drawingSettings;
            // Every flag starts true, so an attribute built from explicit values counts as
            // complete until a flag is cleared.
            this.AttributeActive = new System.Collections.BitArray(bitArraySize);
            this.AttributeActive.SetAll(true);
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="drawingSettings">The drawing settings into which the attribut has to be copied</param>
        protected CPAttribute(CPAttribute attribute, Document.Settings.CPDrawingSettings drawingSettings = null)
            : base(ObjectType.Attribute, 1)
        {
            this.AttributeType = attribute.AttributeType;
            if (drawingSettings != null)
            {
                this.DrawingSettings = drawingSettings;
            }
            else
            {
                this.DrawingSettings = attribute.DrawingSettings;
            }
            // The flags are copied element by element into a new BitArray, so changing the copy's
            // flags leaves the source's flags unchanged.
            this.AttributeActive = new BitArray(attribute.AttributeActive.Length);
            for (int i = 0; i < attribute.AttributeActive.Length; i++)
            {
                this.AttributeActive[i] = attribute.AttributeActive[i];
            }
            // A copy gets a fresh identity; Copy overrides put the source Guid back when the same
            // attribute is carried into another drawing.
            this.Guid = Guid.NewGuid();
        }

        /// <summary>
        /// Creates a string that represents the current attribute.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString() + " [" + this.Guid.ToString() + "]";
        }

        /// <summary>
        /// Creates a unique hash code for the attribute
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is the type number plus the count of true flags. Example: type 2 with flags
            // true, false, true gives 4. Equal attributes always give the same value, but many
            // different ones collide.
            int hashCode = (int)AttributeType;

            foreach (bool on in AttributeActive)
            {
                if (on)
                {
                    hashCode++;
                }
            }

            return hashCode;
        }

        /// <summary>
        /// Determines whether the specified CPAttribute is equal to the current CPAttribute
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(CPObject other)
        {
            if (other == null)
            {
                return false;
            }

            // The cast throws when other is not a CPAttribute, so callers compare only attributes.
            CPAttribute obj = (CPAttribute)other;

            // The Guid is not part of equality, so two attributes with the same type, flags and
            // values are equal even with different identities; this is what lets the store keep
            // each distinct setting once.
            if (this.AttributeType != obj.AttributeType || SameActiveAttribute(obj.AttributeActive) == false)
            {
                return false;
            }

            return true;
        }

        private bool SameActiveAttribute(BitArray otherArray)
        {
            // Arrays of different length never match, even if the shared flags agree.
            if (this.AttributeActive.Length != otherArray.Length)
            {
                return false;
            }

            for (int i = 0; i < this.AttributeActive.Length; i++)
            {
                if (this.AttributeActive[i] != otherArray[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// TRUE if every flag is TRUE
        /// </summary>
        /// <returns></returns>
        public bool Complete()
        {
            foreach (bool flag in this.AttributeActive)
            {
                if (flag == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Create a copy of the attribute
        /// </summary>
        /// <param name="drawingSettings"></param>
        /// <returns></returns>
        internal virtual CPAttribute Copy(Document.Settings.CPDrawingSettings drawingSettings)
        {
            throw new NotImplementedException("Override method not implemented");
        }

        /// <summary>
        /// Serialize In
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (this.Version >= 1)
            {
                this.AttributeType = (AttributeType)binStream.ReadInt32();
                // The flag count comes from the stream, not from the flag enum, so a file written
                // with another number of flags loads with that number.
                int count = binStream.ReadInt32();
                this.AttributeActive = new BitArray(count);
                for (int i = 0; i < count; i++)
                {
                    this.AttributeActive[i] = binStream.ReadBoolean();
                }
            }
        }

        /// <summary>
        /// Serialize out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Written order must match SerializeIn: type, flag count, then one boolean per flag.
            binStream.Write((int)this.AttributeType);
            binStream.Write(this.AttributeActive.Count);
            for (int i = 0; i < this.AttributeActive.Count; i++)
            {
                binStream.Write(this.AttributeActive[i]);
            }

        }
    }
    #endregion
}
