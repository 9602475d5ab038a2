/*
 * Holds the tolerance values and the line and point display styles used for fieldbook data, as one
 * child of a CPSurveyingSettings node in the settings tree. The constructor either fills in
 * defaults, taking a line pattern and two symbols from the drawing settings reached through the
 * parent chain, or deep-copies another instance and rebinds its styles to this tree's drawing
 * settings. SerializeIn and SerializeOut move the same fields in the same order. The parent must
 * be set, and the drawing settings built, before this object is constructed or read.
 */
using System;
using System.IO;
using SysaNix;
using TortaTix.General;
using CPGraphic.Symbol;

namespace CPGraphic.Document.Settings
{
    public class CPFieldbookSettings : CPObject
    {
        /// <summary>
        /// The setter is private, so only the constructor assigns the parent; the getter's cast
        /// relies on that parent being a CPSurveyingSettings.
        /// </summary>
        public CPSurveyingSettings ParentSettings
        {
            get { return (CPSurveyingSettings)this.Parent; }
            private set { this.Parent = value; }
        }

        public double CalculatedDistanceTolerance { get; set; }
        public double BackForeDistanceTolerance { get; set; }
        public double BackForeLevelTolerance { get; set; }
        public CPAngle HorizontalAngleTolerance { get; set; }
        public CPAngle CollimationTolerance { get; set; }
        public CPAngle AngularReadingTolerance { get; set; }
        public double LinearReadingTolerance { get; set; }
        public double CoordinateTolerance { get; set; }
        public double ElevationTolerance { get; set; }
        public CPLineProperties Line { get; set; }
        public CPPointProperties StationPoint { get; set; }
        public CPPointProperties AuxiliaryPoint { get; set; }
        
        public CPFieldbookSettings(CPSurveyingSettings parentObject, CPFieldbookSettings settings = null) : base(ObjectType.Undefined)
        {
            // Must run first, because every style lookup below goes through
            // ParentSettings.ParentSettings.DrawingSettings.
            this.ParentSettings = parentObject;

            // A null source means fresh defaults, with all nine tolerances starting at zero.
            if (settings == null)
            {               
                this.CalculatedDistanceTolerance = 0.0;
                this.BackForeDistanceTolerance = 0.0;
                this.BackForeLevelTolerance = 0.0;
                this.HorizontalAngleTolerance = new CPAngle(0.0);
                this.CollimationTolerance = new CPAngle(0.0);
                this.AngularReadingTolerance = new CPAngle(0.0);
                this.LinearReadingTolerance = 0.0;
                this.CoordinateTolerance = 0.0;
                this.ElevationTolerance = 0.0;
                
                // This lookup and the two symbol lookups below need the root settings to have
                // built DrawingSettings before SurveyingSettings; the pattern and symbols are
                // fetched from its collections by fixed identifiers.
                this.Line = new CPLineProperties(parentObject.ParentSettings.DrawingSettings.PatternCollection.Get(new Guid("2933FDF4-2A38-102F-8EA9-9B54D11B1517")));

                CPSymbol symbol = this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection.Get(new Guid("7a8128b9-2918-102f-b42e-9ec500af6d17"));
                this.StationPoint = new CPPointProperties(symbol, System.Drawing.Color.Green, 1.00, true, false, false);

                CPSymbol symbol2 = this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection.Get(new Guid("1CDAA6B0-8046-4e9a-B042-0BF38DEB648D"));
                this.AuxiliaryPoint = new CPPointProperties(symbol2, System.Drawing.Color.Green, 1.00, true, false, false);
            }
            else
            {
                this.CalculatedDistanceTolerance = settings.CalculatedDistanceTolerance;
                this.BackForeDistanceTolerance = settings.BackForeDistanceTolerance;
                this.BackForeLevelTolerance = settings.BackForeLevelTolerance;
                // Angles are copied through the CPAngle constructor, so this instance and the
                // source hold separate angle objects; the double tolerances are plain value
                // copies.
                this.HorizontalAngleTolerance = new CPAngle(settings.HorizontalAngleTolerance);
                this.CollimationTolerance = new CPAngle(settings.CollimationTolerance);
                this.AngularReadingTolerance = new CPAngle(settings.AngularReadingTolerance);
                this.LinearReadingTolerance = settings.LinearReadingTolerance;
                this.CoordinateTolerance = settings.CoordinateTolerance;
                this.ElevationTolerance = settings.ElevationTolerance;
                

                // The styles are rebuilt against this tree's DrawingSettings rather than the
                // source's, so a copy placed under another settings root refers to that root's
                // collections.
                this.Line = new CPLineProperties(settings.Line, this.ParentSettings.ParentSettings.DrawingSettings);
                this.StationPoint = new CPPointProperties(settings.StationPoint, this.ParentSettings.ParentSettings.DrawingSettings);
                this.AuxiliaryPoint = new CPPointProperties(settings.AuxiliaryPoint, this.ParentSettings.ParentSettings.DrawingSettings);                
            }
        }
        
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Only layout version 1 is read; for any other stamped version the fields keep the
            // values they had before the call.
            if (this.Version == 1)
            {
                this.CalculatedDistanceTolerance = binStream.ReadDouble();
                this.BackForeDistanceTolerance = binStream.ReadDouble();
                this.BackForeLevelTolerance = binStream.ReadDouble();
                // The angle tolerances are read in place into existing CPAngle objects, which is
                // why both constructor branches must allocate them.
                this.HorizontalAngleTolerance.SerializeIn(binStream);
                this.CollimationTolerance.SerializeIn(binStream);
                this.AngularReadingTolerance.SerializeIn(binStream);
                this.LinearReadingTolerance = binStream.ReadDouble();
                this.CoordinateTolerance = binStream.ReadDouble();
                this.ElevationTolerance = binStream.ReadDouble();
                // The line style receives the owning drawing settings' pattern collection and the
                // point styles receive its symbol collection while they are read.
                this.Line.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.PatternCollection);
                this.StationPoint.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection);
                this.AuxiliaryPoint.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // The field order below must stay identical to the version 1 branch of SerializeIn, or
            // this section and every section read after it would be misaligned.
            base.SerializeOut(binStream);

            binStream.Write(this.CalculatedDistanceTolerance);
            binStream.Write(this.BackForeDistanceTolerance);
            binStream.Write(this.BackForeLevelTolerance);
            this.HorizontalAngleTolerance.SerializeOut(binStream);
            this.CollimationTolerance.SerializeOut(binStream);
            this.AngularReadingTolerance.SerializeOut(binStream);
            binStream.Write(this.LinearReadingTolerance);
            binStream.Write(this.CoordinateTolerance);
            binStream.Write(this.ElevationTolerance);
            this.Line.SerializeOut(binStream);
            this.StationPoint.SerializeOut(binStream);
            this.AuxiliaryPoint.SerializeOut(binStream);
        }
    }
}
