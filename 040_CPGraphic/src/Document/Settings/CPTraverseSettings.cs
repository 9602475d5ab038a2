/*
 * Holds traverse tolerances and the line and station point styles used for traverses, as a child
 * of CPSurveyingSettings. The height tolerance and the relative linear tolerance are optional, and
 * they pass through the stream as doubles, with positive infinity marking an absent value. The
 * constructor either takes defaults, including a pattern and a symbol from the drawing settings,
 * or copies another instance against this tree's drawing settings.
 */
using System;
using System.IO;
using SysaNix;
using TortaTix.General;
using TortaTix.Surveying;
using CPGraphic.Symbol;

namespace CPGraphic.Document.Settings
{
    public class CPTraverseSettings : CPObject
    {
        public CPSurveyingSettings ParentSettings
        {
            get { return (CPSurveyingSettings)this.Parent; }
            private set { this.Parent = value; }
        }
               
        public CPAngle AngularTolerance { get; set; }
        /// <summary>
        /// Null means no height tolerance is set; the default constructor leaves both nullable
        /// tolerances null.
        /// </summary>
        public double? HeightTolerance { get; set; }
        public double? LinearRelativeTolerance { get; set; }
        public CPLineProperties Line { get; set; }        
        public CPPointProperties StationPoint { get; set; }


        public CPTraverseSettings(CPSurveyingSettings parentObject, CPTraverseSettings settings = null) : base(ObjectType.Undefined)
        {
            this.ParentSettings = parentObject;

            if (settings == null)
            {
                this.AngularTolerance = new CPAngle();
                this.HeightTolerance = null;
                this.LinearRelativeTolerance = null;
                // Requires the root settings to have built DrawingSettings already; the pattern
                // and the symbol are fetched by fixed identifiers.
                this.Line = new CPLineProperties(parentObject.ParentSettings.DrawingSettings.PatternCollection.Get(new Guid("2933FDF4-2A38-102F-8EA9-9B54D11B1517")));
                CPSymbol stationSymbol = this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection.Get(new Guid("7a8128b9-2918-102f-b42e-9ec500af6d17"));
                this.StationPoint = new CPPointProperties(stationSymbol, System.Drawing.Color.Green, 1.00, true, false, false);
            }
            else
            {
                this.AngularTolerance = new CPAngle(settings.AngularTolerance);
                this.HeightTolerance = settings.HeightTolerance;
                this.LinearRelativeTolerance = settings.LinearRelativeTolerance;

                // The styles are rebuilt against this tree's DrawingSettings, not the source's.
                this.Line = new CPLineProperties(settings.Line, this.ParentSettings.ParentSettings.DrawingSettings);
                this.StationPoint = new CPPointProperties(settings.StationPoint, this.ParentSettings.ParentSettings.DrawingSettings);
            }
        }

        public virtual void SerializeIn(BinaryReader binStream, CPGraphDoc graphDoc = null)
        {
            base.SerializeIn(binStream);

            if (this.Version == 1)
            {
                this.AngularTolerance.SerializeIn(binStream);

                double val = binStream.ReadDouble();
                // Positive infinity is read back as null, the inverse of SerializeOut. For
                // example, a null HeightTolerance is written as positive infinity and returns as
                // null, while 0.5 round-trips as 0.5.
                this.HeightTolerance = (val == double.PositiveInfinity) ? null : val;

                val = binStream.ReadDouble();
                this.LinearRelativeTolerance = (val == double.PositiveInfinity) ? null : val;

                this.Line.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.PatternCollection);
                this.StationPoint.SerializeIn(binStream, this.ParentSettings.ParentSettings.DrawingSettings.SymbolCollection);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            this.AngularTolerance.SerializeOut(binStream);      
            
            // Because positive infinity stands for null, a tolerance whose value is itself
            // positive infinity comes back as null after a round trip.
            binStream.Write(HeightTolerance.HasValue ? HeightTolerance.Value : double.PositiveInfinity);
            binStream.Write(LinearRelativeTolerance.HasValue ? LinearRelativeTolerance.Value : double.PositiveInfinity);

            this.Line.SerializeOut(binStream);            
            this.StationPoint.SerializeOut(binStream);
        }
    }
}
