using System;
using System.Collections;
using System.IO;

namespace CPGraphic.Attribute
{
    public class CPAttributeImage : CPAttribute
    {
        /// <summary>
        /// Indexer to reach the flag into the BitArray of the attribute. 
        /// If false the attribute must not be applied.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool this[AttributeImageFlagType index]
        {
            get { return this.AttributeActive[(int)index]; }
            set { this.AttributeActive[(int)index] = value; }
        }

        /// <summary>
        /// TRUE if Photo Camera position must be drawn
        /// </summary>
        public bool ShowPhotoCameraPosition { get; set; }

        /// <summary>
        /// TRUE if frame must be drawn
        /// </summary>
        public bool ShowFrame { get; set; }

        /// <summary>
        /// Alpha value for image. Relative 0 - 1 (0 means 100% transparency, 1 means 100% opacity).
        /// </summary>
        public float Alpha { get; set; }

        /// <summary>
        /// Distance between Camera Position and Central Point of Photo.
        /// </summary>
        public float Distance { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingSettings"></param>
        public CPAttributeImage(Document.Settings.CPDrawingSettings drawingSettings)
            : base(drawingSettings)
        {
            this.AttributeType = AttributeType.Image;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="showFrame"></param>
        /// <param name="showPhotoCameraPosition"></param>
        /// <param name="alpha"></param>
        /// <param name="distance"></param>
        /// <param name="drawingSettings"></param>
        public CPAttributeImage(bool showFrame, bool showPhotoCameraPosition, float alpha, float distance, Document.Settings.CPDrawingSettings drawingSettings)
            : base(AttributeType.Image, System.Enum.GetValues(typeof(AttributeImageFlagType)).Length, drawingSettings)
        {
            this.ShowFrame = showFrame;
            this.ShowPhotoCameraPosition = showPhotoCameraPosition;
            this.Alpha = alpha;
            this.Distance = distance;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="drawingSettings">the drawing settings in which to insert the copy to</param>
        public CPAttributeImage(CPAttributeImage attribute, Document.Settings.CPDrawingSettings drawingSettings = null)
            : base(attribute, drawingSettings)
        {
            // The base constructor has already read attribute, so a null attribute throws before
            // this check is reached.
            if (attribute != null)
            {
                // This replaces the flag array the base constructor already copied with a clone of
                // the same bits; the result is the same.
                this.AttributeActive = (BitArray)attribute.AttributeActive.Clone();
                this.ShowFrame = attribute.ShowFrame;
                this.ShowPhotoCameraPosition = attribute.ShowPhotoCameraPosition;
                this.Alpha = attribute.Alpha;
                this.Distance = attribute.Distance;
            }
        }

        /// <summary>
        /// Creates a string that represents the current image attribute.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Creates a unique hash code for the image attribute
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode() + this.ShowFrame.GetHashCode() +
                this.ShowPhotoCameraPosition.GetHashCode() + this.Alpha.GetHashCode() + this.Distance.GetHashCode();
        }
        /// <summary>
        /// Determines whether the specified CPAttributeImage is equal to the current CPAttributeImage
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(SysaNix.CPObject other)
        {
            if (base.Equals(other) == false)
            {
                return false;
            }

            CPAttributeImage obj = (CPAttributeImage)other;

            // Alpha and Distance are floats compared exactly.
            return (this.ShowFrame == obj.ShowFrame && this.ShowPhotoCameraPosition == obj.ShowPhotoCameraPosition && this.Alpha == obj.Alpha && this.Distance == obj.Distance);

        }

        /// <summary>
        /// Interrogator about the Show Frame information.
        /// </summary>
        /// <returns>Returns TRUE if Show Frame information is complete</returns>
        public bool ShowFrameOK()
        {
            return this[AttributeImageFlagType.ShowFrame];
        }

        /// <summary>
        /// Interrogator about the Show Phot Camera information.
        /// </summary>
        /// <returns>Returns TRUE if Show Photo Camera information is complete</returns>
        public bool ShowPhotoCameraPositionOK()
        {
            return this[AttributeImageFlagType.ShowPhotoCameraPosition];
        }

        /// <summary>
        /// Interrogator about the Photo Camera Distance information.
        /// </summary>
        /// <returns>Returns TRUE if distance information is complete</returns>
        public bool DistanceOK()
        {
            return this[AttributeImageFlagType.Distance];
        }

        /// <summary>
        /// Interrogator about the Alpha information.
        /// </summary>
        /// <returns>Returns TRUE if alpha information is complete</returns>
        public bool AlphaOK()
        {
            return this[AttributeImageFlagType.Alpha];
        }

        /// <summary>
        /// Create a copy of the image attribute
        /// </summary>
        /// <param name="drawingSettings"></param>
        /// <returns></returns>
        internal override CPAttribute Copy(Document.Settings.CPDrawingSettings drawingSettings)
        {
            // The source Guid is kept so references by Guid still resolve in the target drawing.
            return new CPAttributeImage(this, drawingSettings)
            {
                Guid = this.Guid
            };
        }

        /// <summary>
        /// Serialize In
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {

            base.SerializeIn(binStream);

            if (this.Version == 1)
            {
                this.ShowFrame = binStream.ReadBoolean();
                this.ShowPhotoCameraPosition = binStream.ReadBoolean();
                // Alpha and Distance are stored as 4-byte floats; writing them as doubles would
                // break reading.
                this.Alpha = binStream.ReadSingle();
                this.Distance = binStream.ReadSingle();
            }
        }

        /// <summary>
        /// Serialize Out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.ShowFrame);
            binStream.Write(this.ShowPhotoCameraPosition);
            binStream.Write(this.Alpha);
            binStream.Write(this.Distance);
        }
    }
}
