/*
 * Groups the surveying settings under the root CPSettings: fieldbook, traverse, radial shots and
 * coordinates settings, plus a collection of description codes. The constructor builds each part
 * with defaults or copies it from another instance. The two serialize methods hand the shared
 * stream to the parts in one fixed order.
 */
using System;
using System.IO;
using SysaNix;
using TortaTix.Surveying.Coordinates;

namespace CPGraphic.Document.Settings
{
    public class CPSurveyingSettings : CPObject
    {
        public CPSettings ParentSettings
        {
            get { return (CPSettings)this.Parent; }
            private set { this.Parent = value; }
        }
        public CPFieldbookSettings FieldbookSettings { get; set; }
        public CPTraverseSettings TraverseSettings { get; set; }
        public CPRadialShotsSettings RadialShotsSettings { get; set; }
        public CPCoordinatesSettings CoordinatesSettings { get; set; }
        public CPDescriptionCodeCollection DescriptionCodes { get; set; }

        public CPSurveyingSettings(CPSettings parentSettings, CPSurveyingSettings surveyingSettings = null) : base(ObjectType.Undefined)
        {
            // Set before the children are built, because the fieldbook and traverse constructors
            // reach DrawingSettings through this parent.
            this.ParentSettings = parentSettings;

            if (surveyingSettings == null)
            {               
                this.FieldbookSettings = new CPFieldbookSettings(this);
                this.TraverseSettings = new CPTraverseSettings(this);
                this.RadialShotsSettings = new CPRadialShotsSettings(this);
                this.CoordinatesSettings = new CPCoordinatesSettings(this);
                // DescriptionCodes is the one part built without a parent argument.
                this.DescriptionCodes = new CPDescriptionCodeCollection();
            }
            else
            {
                this.FieldbookSettings = new CPFieldbookSettings(this, surveyingSettings.FieldbookSettings);
                this.TraverseSettings = new CPTraverseSettings(this, surveyingSettings.TraverseSettings);
                this.RadialShotsSettings = new CPRadialShotsSettings(this, surveyingSettings.RadialShotsSettings);
                this.CoordinatesSettings = new CPCoordinatesSettings(this, surveyingSettings.CoordinatesSettings);
                this.DescriptionCodes = new CPDescriptionCodeCollection(surveyingSettings.DescriptionCodes);
            }
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Only version 1 is read; for any other stamped version the child sections are not
            // read and keep their current values.
            if (this.Version == 1)
            {
                this.FieldbookSettings.SerializeIn(binStream);
                this.TraverseSettings.SerializeIn(binStream);
                this.RadialShotsSettings.SerializeIn(binStream);
                this.CoordinatesSettings.SerializeIn(binStream);
                this.DescriptionCodes.SerializeIn(binStream);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // This order must match SerializeIn exactly, since each child reads its bytes straight
            // from the shared stream.
            this.FieldbookSettings.SerializeOut(binStream);
            this.TraverseSettings.SerializeOut(binStream);
            this.RadialShotsSettings.SerializeOut(binStream);
            this.CoordinatesSettings.SerializeOut(binStream);
            this.DescriptionCodes.SerializeOut(binStream);
        }
    }
}
