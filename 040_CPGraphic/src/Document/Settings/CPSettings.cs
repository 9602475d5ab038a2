/*
 * Forms the root of the settings tree. It holds units, precisions, language, axis notation, a
 * company name and a level-creation option, and it owns one child node for each settings area:
 * drawing, surveying, road, contours, georeference, reporting and lot plan. The constructor builds
 * the children with defaults or deep-copies them from another instance, passing itself as their
 * parent. SerializeOut writes layout 3 under base version 100 followed by a layout byte, while
 * SerializeIn also accepts older streams whose base version is itself the layout.
 * FillCreateLevelOptionsList supplies display strings for CreateLevelOptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SysaNix;

namespace CPGraphic.Document.Settings
{
    /*
    Versions:	
    1: Initial version
    2: Added VolumePrecision
    3: Added CreateLevel
    100: Changed binStream mechanism
    */
    public class CPSettings : CPObject
    {
        public MeasurementSystem MeasurementSystem { get; set; }
        public Language Language { get; set; }
        public AxisNotation AxisNotation { get; set; }
        public AngularUnit AngularUnits { get; set; }
        public int AngularPrecision { get; set; }
        public int LinearPrecision { get; set; }
        public int AreaPrecision { get; set; }
        public int VolumePrecision { get; set; }
        public int CoordinatePrecision { get; set; }
        public int ElevationPrecision { get; set; }
        public CreateLevelOptions CreateLevel { get; set; }
        public CPDrawingSettings DrawingSettings { get; set; }
        public CPSurveyingSettings SurveyingSettings { get; set; }
        public CPRoadSettings RoadSettings { get; set; }
        public CPContoursSettings ContourSettings { get; set; }
        public CPGeoReferenceSettings GeoRefSettings { get; set; }
        public CPReportingSettings ReportingSettings { get; set; }
        public CPLotPlanSettings LotPlanSettings { get; set; }
        public string CompanyName { get; set; }

        public CPSettings(CPObject parentObject, CPSettings settings = null) : base(ObjectType.Undefined)
        {
            // Parent is set before the children are built, so they can walk back up the tree while
            // they are being constructed.
            Parent = parentObject;

            if (settings == null)
            {
                this.MeasurementSystem = MeasurementSystem.Metric;
                this.Language = Language.English;
                this.AxisNotation = AxisNotation.NEC;
                this.AngularUnits = AngularUnit.Degree;
                this.AngularPrecision = 1;
                this.LinearPrecision = 5;
                this.AreaPrecision = 4;
                this.VolumePrecision = 3;
                this.CoordinatePrecision = 5;
                this.ElevationPrecision = 4;
                this.CompanyName = SettingsStrings.CompanyName;
                this.CreateLevel = CreateLevelOptions.None;
                // DrawingSettings must be created before SurveyingSettings, because the fieldbook
                // and traverse nodes under it fetch their line pattern and symbols from
                // DrawingSettings during construction.
                this.DrawingSettings = new CPDrawingSettings(this);
                this.SurveyingSettings = new CPSurveyingSettings(this);
                this.RoadSettings = new CPRoadSettings(this);
                this.ContourSettings = new CPContoursSettings(this);
                this.GeoRefSettings = new CPGeoReferenceSettings(this);
                this.ReportingSettings = new CPReportingSettings(this);
                this.LotPlanSettings = new CPLotPlanSettings(this);
            }
            else
            {                
                // On the copy path, value fields are copied directly and each child is built anew
                // with this instance as its parent.
                this.MeasurementSystem = settings.MeasurementSystem;
                this.AxisNotation = settings.AxisNotation;
                this.Language = settings.Language;
                this.AngularUnits = settings.AngularUnits;
                this.AngularPrecision = settings.AngularPrecision;
                this.LinearPrecision = settings.LinearPrecision;
                this.AreaPrecision = settings.AreaPrecision;
                this.VolumePrecision = settings.VolumePrecision;
                this.CoordinatePrecision = settings.CoordinatePrecision;
                this.ElevationPrecision = settings.ElevationPrecision;
                this.CompanyName = settings.CompanyName;
                this.CreateLevel = settings.CreateLevel;
                // The default path's ordering rule applies here too, because the copied surveying
                // settings rebind their styles to this.DrawingSettings, which must already exist.
                this.DrawingSettings = new CPDrawingSettings(this, settings.DrawingSettings);
                this.SurveyingSettings = new CPSurveyingSettings(this, settings.SurveyingSettings);
                this.RoadSettings = new CPRoadSettings(this, settings.RoadSettings);
                this.ContourSettings = new CPContoursSettings(this, settings.ContourSettings);
                this.GeoRefSettings = new CPGeoReferenceSettings(this, settings.GeoRefSettings);
                this.ReportingSettings = new CPReportingSettings(this, settings.ReportingSettings);
                this.LotPlanSettings = new CPLotPlanSettings(this, settings.LotPlanSettings);
            }
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Starts at layout 1, so a stream stamped with base version 1 is read with the
            // original field set.
            byte iVersion = 1;
            // Only a stream stamped with base version 100 carries an explicit version byte.
            // Older streams use their stamped version (1 to 3) as the layout, so fields added
            // after that layout keep their constructor values.
            if (this.Version == 100)
            {
                iVersion = binStream.ReadByte();
            }
            else if (this.Version >= 2 && this.Version <= 3)
            {
                iVersion = Version;
            }

            // Example: a stream written by SerializeOut has base version 100 and layout byte 3, so
            // every field is read, including VolumePrecision and CreateLevel. A base version 2
            // stream reads VolumePrecision but leaves CreateLevel as it was before the call.
            if (iVersion >= 1)
            {
                this.MeasurementSystem = (MeasurementSystem)binStream.ReadInt32();
                this.Language = (Language)binStream.ReadInt32();
                this.AxisNotation = (AxisNotation)binStream.ReadInt32();
                this.AngularUnits = (AngularUnit)binStream.ReadInt32();
                this.AngularPrecision = binStream.ReadInt32();
                this.LinearPrecision = binStream.ReadInt32();
                this.AreaPrecision = binStream.ReadInt32();
                if (iVersion >= 2)
                {
                    this.VolumePrecision = binStream.ReadInt32();
                }
                this.CoordinatePrecision = binStream.ReadInt32();
                this.ElevationPrecision = binStream.ReadInt32();
                this.CompanyName = binStream.ReadString();

                // Section for drawing properties
                this.DrawingSettings.SerializeIn(binStream);

                // Section for Surveying properties
                this.SurveyingSettings.SerializeIn(binStream);

                // Section for road properties
                this.RoadSettings.SerializeIn(binStream);

                // Section for contours settings
                this.ContourSettings.SerializeIn(binStream);

                // Each child reads its own base header and version check, so the children must be
                // read in exactly the order SerializeOut writes them.
                this.ReportingSettings.SerializeIn(binStream);

                if (iVersion >= 3)
                {
                    // CreateLevel comes after all child sections because it belongs to layout 3;
                    // moving its read earlier would misread every layout 3 stream.
                    this.CreateLevel = (CreateLevelOptions)binStream.ReadInt32();
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version is forced to 100 before the base header is written, which sends SerializeIn
            // down the branch that reads the layout byte written next.
            this.Version = 100;
            base.SerializeOut(binStream);

            // Gives the layout of the data that follows. It has to agree with the highest iVersion
            // check in SerializeIn, and a new field needs a new number, a write appended at the
            // end and a matching check there.
            binStream.Write((byte)3);
            binStream.Write((int)this.MeasurementSystem);
            binStream.Write((int)this.Language);
            binStream.Write((int)this.AxisNotation);
            binStream.Write((int)this.AngularUnits);
            binStream.Write(this.AngularPrecision);
            binStream.Write(this.LinearPrecision);
            binStream.Write(this.AreaPrecision);
            binStream.Write(this.VolumePrecision);
            binStream.Write(this.CoordinatePrecision);
            binStream.Write(this.ElevationPrecision);
            binStream.Write(this.CompanyName);

            // Section for drawing properties
            this.DrawingSettings.SerializeOut(binStream);

            // Section for Surveying properties
            this.SurveyingSettings.SerializeOut(binStream);

            // Section for road properties
            this.RoadSettings.SerializeOut(binStream);

            // Contours Report
            this.ContourSettings.SerializeOut(binStream);

            this.ReportingSettings.SerializeOut(binStream);

            // Written last to mirror the read order in SerializeIn.
            binStream.Write((int)this.CreateLevel);
        }

        /// <summary>
        /// Builds a new map from each CreateLevelOptions value to its display string on every call.
        /// </summary>
        public static Dictionary<CreateLevelOptions, string> FillCreateLevelOptionsList()
        {
            Dictionary<CreateLevelOptions, string> items = new Dictionary<CreateLevelOptions, string>();
            items.Add(CreateLevelOptions.None, SettingsStrings.LevelNone);
            items.Add(CreateLevelOptions.RadialShotsDescription, SettingsStrings.LevelRadialShotsDescription);
            items.Add(CreateLevelOptions.FieldbookName, SettingsStrings.LevelFieldBookName);

            // If the number of enum values differs from the three entries added above, every call
            // throws, so a new enum member also needs a string here.
            if (Enum.GetValues(typeof(CreateLevelOptions)).Length != items.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }

            return items;
        }
    }
}
