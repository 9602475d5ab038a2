using System.IO;
using CPGraphic.Pattern;

namespace CPGraphic.Attribute
{
    public class CPAttributeCrosshatch: CPAttribute
    {
        /// <summary>
        /// Indexer to reach the flag into the BitArray of the attribute. 
        /// If false the attribute must not be applied.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool this[AttributeCrosshatchFlagType index]
        {
            get { return this.AttributeActive[(int)index]; }
            set { this.AttributeActive[(int)index] = value; }
        }

        /// <summary>
        /// If border is enabled.
        /// </summary>
        public bool TurnedOnBorder { get; set; }

        /// <summary>
        /// If hatching is enabled.
        /// </summary>
        public bool TurnedOnHatch { get; set; }

        /// <summary>
        /// Angle between hatching lines.
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// Distance between hatching lines.
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// The pattern of the hatch.
        /// <remarks>NULL means use none/default.</remarks>
        /// </summary>
        public CPPatternLine PatternLine { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingSettings"></param>
        public CPAttributeCrosshatch(Document.Settings.CPDrawingSettings drawingSettings)
            : base(drawingSettings)
        {
            this.AttributeType = AttributeType.Crosshatch;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="borderOn"></param>
        /// <param name="hatchOn"></param>
        /// <param name="hatchPattern"></param>
        /// <param name="angle"></param>
        /// <param name="space"></param>
        /// <param name="drawingSettings"></param>
        public CPAttributeCrosshatch(bool borderOn, bool hatchOn, CPPatternLine hatchPattern, double angle, double space, Document.Settings.CPDrawingSettings drawingSettings)
            : base(AttributeType.Crosshatch, System.Enum.GetValues(typeof(AttributeCrosshatchFlagType)).Length, drawingSettings)
        {
            this.TurnedOnBorder = borderOn;
            this.TurnedOnHatch = hatchOn;
            this.Angle = angle;
            this.Distance = space;
            this.PatternLine = hatchPattern;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="drawingSettings">the drawing settings in which to insert the copy to</param>
        public CPAttributeCrosshatch(CPAttributeCrosshatch attribute, Document.Settings.CPDrawingSettings drawingSettings = null)
            : base(attribute, drawingSettings)
        {
            this.TurnedOnBorder = attribute.TurnedOnBorder;
            this.TurnedOnHatch = attribute.TurnedOnHatch;
            this.Angle = attribute.Angle;
            this.Distance = attribute.Distance;
            
            if (attribute.PatternLine != null)
            {
                // The pattern is looked up by Guid in the pattern collection of the target drawing
                // settings, not taken from the source, so the copy refers to the target drawing's
                // own pattern; that collection must already hold it.
                PatternLine = this.DrawingSettings.PatternCollection.Get(attribute.PatternLine.Guid);
            }
            else
            {
                PatternLine = null;
            }
        }

        /// <summary>
        /// Interrogator about the border turned on information.
        /// </summary>
        /// <returns>Returns TRUE if turned on border information is complete</returns>
        public bool TurnedOnBorderOK()
        {
            return this[AttributeCrosshatchFlagType.TurnedOnBorder];
        }

        /// <summary>
        /// Interrogator about the hatch turned on information.
        /// </summary>
        /// <returns>Returns TRUE if turned on hatch information is complete</returns>
        public bool TurnedOnHatchOK()
        {
            return this[AttributeCrosshatchFlagType.TurnedOnHatch];
        }

        /// <summary>
        /// Interrogator about the fill turned on information.
        /// </summary>
        /// <returns>Returns TRUE if turned on fill information is complete</returns>
        public bool TurnedOnFillOK()
        {
            // There is a fill flag but no fill value on this class; the flag alone says whether
            // fill is set.
            return this[AttributeCrosshatchFlagType.TurnedOnFill];
        }

        /// <summary>
        /// Interrogator about the angle information.
        /// </summary>
        /// <returns>Returns TRUE if angle information is complete</returns>
        public bool AngleOK()
        {
            return this[AttributeCrosshatchFlagType.Angle];
        }

        /// <summary>
        /// Interrogator about the distance information.
        /// </summary>
        /// <returns>Returns TRUE if distance information is complete</returns>
        public bool DistanceOK()
        {
            return this[AttributeCrosshatchFlagType.Distance];
        }

        /// <summary>
        /// Creates a string that represents the current crosshatch attribute.
        /// </summary>
        /// <returns>the string</returns>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Creates a unique hash code for the crosshatch attribute
        /// </summary>
        /// <returns>the hashcode</returns>
        public override int GetHashCode()
        {
            // Angle and Distance enter the hash through double.GetHashCode, matching the exact
            // comparison done in Equals.
            int hashCode = base.GetHashCode() + this.TurnedOnBorder.GetHashCode() + this.TurnedOnHatch.GetHashCode() + this.Angle.GetHashCode() + this.Distance.GetHashCode();

            if (this.PatternLine != null)
            {
                hashCode += this.PatternLine.GetHashCode();
            }

            return hashCode;
        }

        /// <summary>
        /// Determines whether the specified CPAttributeCrosshatch is equal to the current CPAttributeCrosshatch.
        /// </summary>
        /// <param name="other">the obj to compare with</param>
        /// <returns>if was equal</returns>
        public override bool Equals(SysaNix.CPObject other)
        {
            if (base.Equals(other) == false)
            {
                return false;
            }

            CPAttributeCrosshatch obj = (CPAttributeCrosshatch)other;

            // test basilar fields
            if (this.TurnedOnBorder != obj.TurnedOnBorder ||
                this.TurnedOnHatch != obj.TurnedOnHatch ||
                this.Angle != obj.Angle ||
                this.Distance != obj.Distance)
            {
                return false;
            }

            // Patterns match when both are null or both have the same Guid; the pattern contents
            // are not compared.
            if( (this.PatternLine != null && obj.PatternLine == null) ||
                (this.PatternLine == null && obj.PatternLine != null) ||
                (this.PatternLine != null && obj.PatternLine != null && this.PatternLine.Guid != obj.PatternLine.Guid))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create a copy of the crosshatch attribute.
        /// </summary>
        /// <param name="drawingSettings"></param>
        /// <returns></returns>
        internal override CPAttribute Copy(Document.Settings.CPDrawingSettings drawingSettings)
        {
            // The source Guid is kept so references to this attribute by Guid still resolve in the
            // target drawing.
            return new CPAttributeCrosshatch(this, drawingSettings)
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
                this.TurnedOnBorder = binStream.ReadBoolean();
                this.TurnedOnHatch = binStream.ReadBoolean();
                this.Angle = binStream.ReadDouble();
                this.Distance = binStream.ReadDouble();
                
                // Guid.Empty in the stream stands for no pattern; any other Guid must be found in
                // the pattern collection, which has to be loaded before the attributes.
                System.Guid guidPattern = new System.Guid(binStream.ReadString());

                if (guidPattern == System.Guid.Empty)
                {
                    this.PatternLine = null;
                }
                else
                {
                    this.PatternLine = this.DrawingSettings.PatternCollection.Get(guidPattern);
                }
            }
        }

        /// <summary>
        /// Serialize Out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.TurnedOnBorder);
            binStream.Write(this.TurnedOnHatch);
            binStream.Write(this.Angle);
            binStream.Write(this.Distance);
            
            // A null pattern is written as Guid.Empty so SerializeIn can turn it back into null.
            if (this.PatternLine == null)
            {
                binStream.Write(System.Guid.Empty.ToString());
            }
            else
            {
                binStream.Write(this.PatternLine.Guid.ToString());
            }
        }
    }
}
