using System;
using System.Linq;
using SysaNix;
using System.Collections;
using CPGraphic.Document.Settings;
using CPGraphic.Style;

// classe que trata os objetos floating - objetos flutuantes

namespace  Bentley.topoGRAPH.ObjectCreation
{
    /// <summary>
    /// Attribute class for floating objects
    /// </summary>
    public class CPAttributes : CPObjectHash
    {
        /// <summary>
        /// get or private set a mother draw setting
        /// </summary>
        public CPDrawingSettings DrawingSettings
        {
            // The cast fails if Parent was set to anything other than a CPDrawingSettings.
            get
            {
                return ((CPDrawingSettings)Parent);
            }
            private set
            {
                Parent = value;
            }
        }

        /// <summary>
        /// get or set an attribute type
        /// </summary>
        public AttributeType AttributeType { get; set; }
        /// <summary>
        /// get or set an active attribute
        /// </summary>
        public BitArray AttributeActive { get; set; }

        /// <summary>
        /// protect constructor for only color
        /// </summary>
        /// <param name="drawingSettings">a drawing setting</param>
        protected CPAttributes(CPDrawingSettings drawingSettings)
            : base(ObjectType.Attribute, 1)
        {
            // This constructor leaves AttributeActive null, so Complete
            // throws on an instance built this way.
            DrawingSettings = drawingSettings;
            AttributeType = AttributeType.ColorOnly;
        }

        /// <summary>
        /// protect constructor
        /// </summary>
        /// <param name="attributeType">an attribute type</param>
        /// <param name="bitArraySize">a bit array size</param>
        /// <param name="drawingSettings">a drawing setting</param>
        protected CPAttributes(AttributeType attributeType, int bitArraySize, CPDrawingSettings drawingSettings)
            : base(ObjectType.Attribute, 1)
        {
            AttributeType = attributeType;
            DrawingSettings = drawingSettings;
            // Every attribute starts active; with a size of zero the array is empty and Complete
            // returns true.
            AttributeActive = new BitArray(bitArraySize);
            AttributeActive.SetAll(true);
        }

        /// <summary>
        /// protect constructor for nameable
        /// </summary>
        /// <param name="attribute">a specific attribute</param>
        /// <param name="drawingSettings">a drawing setting</param>
        protected CPAttributes(CPAttributes attribute, CPDrawingSettings drawingSettings = null)
            : base(ObjectType.Attribute, 1)
        {
            AttributeType = attribute.AttributeType;
            if (drawingSettings != null)            
                DrawingSettings = drawingSettings;            
            else
                DrawingSettings = attribute.DrawingSettings;

            // Copies bit by bit into a new array so later changes to one instance's flags never
            // reach the other.
            AttributeActive = new BitArray(attribute.AttributeActive.Length);
            for (int i = 0; i < attribute.AttributeActive.Length; i++)
            {
                AttributeActive[i] = attribute.AttributeActive[i];
            }
            // A copy gets its own Guid, so ToString tells it apart from the source even when
            // Equals reports them equal.
            Guid = Guid.NewGuid();

        }

        /// <summary>
        /// overwrite to string
        /// </summary>
        /// <returns>to string definition</returns>
        public override string ToString()
        {
            return base.ToString() + " [" + Guid.ToString() + "]";
        }

        /// <summary>
        /// overwrite get hash code method
        /// </summary>
        /// <returns>a hash code</returns>
        public override int GetHashCode()
        {
            // The hash is the type value plus the number of active flags, e.g. type 2 with flags
            // {true,false,true} gives 4; instances that are equal always produce the same hash.
            int code = (int)AttributeType;
            if (AttributeActive != null)
                foreach(bool active in AttributeActive)            
                    if (active)
                        code++;
            return code;
        }

        /// <summary>
        /// overwrite equal
        /// </summary>
        /// <param name="other">an attribute</param>
        /// <returns>true if equals</returns>
        public override bool Equals(CPObject other)
        {
            if (other == null)
                return false;

            // A direct cast, so passing a CPObject of another class throws InvalidCastException
            // instead of returning false.
            CPAttributes otherAttributes = (CPAttributes)other;

            //if any object attribute is different from the compare object attribute or if this object and the compare object are not same class
            if (AttributeType != otherAttributes.AttributeType || !SameFlags(AttributeActive, otherAttributes.AttributeActive))
                return false;
            return true;
        }

        private static bool SameFlags(BitArray a, BitArray b)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }
        
        /// <summary>
        /// Verifica se todos os atributos estão preenchidos
        /// </summary>
        /// <returns></returns>
        public bool Complete()
        {
            // Returns false at the first inactive flag; an empty array counts as complete.
            foreach (bool bNotExist in AttributeActive)
                if (!bNotExist)
                    return false;

            return true;
        }


        /// <summary>
        /// copy method for store correct type
        /// </summary>
        /// <returns>a copy of the specific attribute</returns>
        internal virtual CPAttributes Copy(CPDrawingSettings drawingSettings)
        {
            // Each subclass must override this to return a copy of its own type; the base version
            // always throws.
            throw new System.NotSupportedException("Override method not implemented");
        }
    }
}
