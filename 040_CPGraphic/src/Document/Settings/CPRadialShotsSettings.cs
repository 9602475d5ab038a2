/*
 * Holds the drawing style for radial shots: a flag for showing lines, a line style, and point
 * styles for the station and the shot points. Patterns and symbols come from the drawing settings
 * reached through ParentSettings.ParentSettings.DrawingSettings, both for defaults and when
 * reading. SerializeOut writes the flag and then the three sub-objects, and SerializeIn reads them
 * back in that order into the sub-objects the constructor created.
 */
using System;

using SysaNix;

using CPGraphic.Pattern;
using CPGraphic.Symbol;

namespace CPGraphic.Document.Settings
{
    public class CPRadialShotsSettings : CPObject
    {
        public CPSurveyingSettings ParentSettings
        {
            get
            {
                return (CPSurveyingSettings)this.Parent;
            }
            // Private, so the parent is fixed once by the constructor.
            private set
            {
                this.Parent = value;
            }
        }

        public bool ShowLines { get; set; }

        public CPLineProperties Line { get; set; }
        public CPPointProperties StationPoint { get; set; }
        public CPPointProperties RadialShotsPoint { get; set; }

        /// <summary>
        /// ParentSettings is assigned first because both branches reach the drawing settings
        /// through it. Without a source, the line pattern and both symbols are looked up by fixed
        /// Guids. Both point styles are green at scale 1.0 with only the name label shown.
        /// </summary>
        public CPRadialShotsSettings( CPSurveyingSettings parentObject, CPRadialShotsSettings settings = null )
            : base(ObjectType.Style, 1)
        {
            this.ParentSettings = parentObject;

            if (settings != null)
            {
                this.ShowLines = settings.ShowLines;
                this.Line = new CPLineProperties(settings.Line, this.ParentSettings.ParentSettings.DrawingSettings);
                this.StationPoint = new CPPointProperties(settings.StationPoint, this.ParentSettings.ParentSettings.DrawingSettings);
                this.RadialShotsPoint = new CPPointProperties(settings.RadialShotsPoint, this.ParentSettings.ParentSettings.DrawingSettings);
            }
            else
            {
                this.ShowLines = true;

                this.Line = new CPLineProperties( parentObject.ParentSettings.DrawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517")));

                CPSymbol station = this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection.Get(new Guid("7a8128b9-2918-102f-b42e-9ec500af6d17"));
                this.StationPoint = new CPPointProperties( station, System.Drawing.Color.Green, 1.0, true, false, false);
                
                CPSymbol radialShot = this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection.Get(new Guid("1cdaa6b0-8046-4e9a-b042-0bf38deb648d"));
                this.RadialShotsPoint = new CPPointProperties( radialShot, System.Drawing.Color.Green, 1.0, true, false, false);
            }
        }


        /// <summary>
        /// Only a base Version of exactly 1 reads the fields; any other value leaves the
        /// constructor's values in place.
        /// </summary>
        public virtual void SerializeIn(System.IO.BinaryReader binStream, CPGraphDoc graphDoc = null)
        {
            base.SerializeIn(binStream);

            if (this.Version == 1)
            {
                this.ShowLines = binStream.ReadBoolean();

                this.Line.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
                this.StationPoint.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection);
                this.RadialShotsPoint.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection);
            }
        }

        /// <summary>
        /// Writes the flag and the three sub-objects after the base data, in the order SerializeIn
        /// reads them.
        /// </summary>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.ShowLines);

            this.Line.SerializeOut(binStream);
            this.StationPoint.SerializeOut(binStream);
            this.RadialShotsPoint.SerializeOut(binStream);
        }
    }
}
