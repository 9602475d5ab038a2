/*
 * Holds the options for drawing lot plans and their reports. These cover the geodetic reference,
 * area units and orientation, which labels and tables appear, a precision value per quantity, text
 * and element style names, and the sheet layout. The constructor either fills built-in defaults or
 * copies every value from another instance, and in both cases attaches the object to the given
 * parent settings. SerializeOut writes all values after a layout version byte, and SerializeIn
 * reads them back in the same order. Fields added in later layouts are skipped when the stored
 * version is lower, so they keep their constructor values.
 */
using System;


using SysaNix;

using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Surveying;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Configurations;


using CPGraphic.Symbol;

namespace CPGraphic.Document.Settings
{
    public class CPLotPlanSettings : CPObject
    {
        /// <summary>
        /// SerializeOut stores this as its int value and SerializeIn casts it back, so the numbers
        /// assigned here are part of the saved format; renumbering members would change how
        /// existing files load.
        /// </summary>
        public enum AreaAndPerimeterTypes
        {
            None            = 0,
            OnlyArea        = 1,
            OnlyPerimeter   = 2,
            /// <summary>
            /// The values line up as bits, since OnlyArea | OnlyPerimeter is 1 | 2 = 3, but the
            /// type carries no Flags attribute.
            /// </summary>
            AreaAndPerimeter= 3
        };

        /// <summary>
        /// Persisted as an int like the other enums here, so Azimuth must stay 0 and Bearing 1 for
        /// saved files to read back the same.
        /// </summary>
        public enum OrientationTypes
        {
            Azimuth = 0,
            Bearing = 1
        }

        /// <summary>
        /// Persisted as an int; SquareMeter is 0 and Hectare is 1 in the stream.
        /// </summary>
        public enum AreaUnits
        {
            SquareMeter = 0,
            Hectare     = 1
        }

        /// <summary>
        /// Persisted as an int; the default is ByLotCenter (1).
        /// </summary>
        public enum NeighborDefinitionTypes
        {
            ByLotSides  = 0,
            ByLotCenter = 1
        }

        /// <summary>
        /// Persisted as an int after the precision block; the default is Normal (0).
        /// </summary>
        public enum BearingTypes
        {
            Normal = 0,
            Incoming = 1,
            Outgoing = 2
        }

        /// <summary>
        /// Casts the base Parent on every read: a null Parent gives null, and a Parent of another
        /// type makes the cast throw InvalidCastException. The constructor sets it before reading
        /// DrawingSettings through it.
        /// </summary>
        public CPSettings ParentSettings
        {
            get { return (CPSettings)this.Parent; }
            set { this.Parent = value; }
        }

        /// <summary>
        /// BinaryWriter.Write(string) throws ArgumentNullException for null, which holds for every
        /// string property of this class; the defaults therefore use empty strings or names, never
        /// null.
        /// </summary>
        public string DatumName { get; set; }

        /// <summary>
        /// StrCentralMeridian ignores the sign of this value and takes east or west only from
        /// EWHemisphere.
        /// </summary>
        public int CentralMeridian { get; set; }

        public TortaTix.Surveying.GeoDatum.Hemisphere NSHemisphere { get; set; }

        public EWHemisphere EWHemisphere { get; set; }

        /// <summary>
        /// Builds display text from the absolute meridian plus a suffix chosen by EWHemisphere:
        /// West gives " WGr" and any other value gives " EGr". For example, -45 with West yields
        /// "45 WGr", 51 with East yields "51 EGr", and -45 with East yields "45 EGr" because the
        /// sign is dropped.
        /// </summary>
        public string StrCentralMeridian
        {
            get
            {
                string strCentralMeridian = Math.Abs(this.CentralMeridian).ToString();
                if (this.EWHemisphere == EWHemisphere.West)
                {
                    strCentralMeridian += " WGr";
                }
                else
                {
                    strCentralMeridian += " EGr";
                }
                return strCentralMeridian;
            }
        }

        public AreaUnits AreaUnit { get; set; }

        public OrientationTypes OrietationType { get; set; }

        public NeighborDefinitionTypes NeighborDefinition { get; set; }

        public string MetesBoundsTemplateFile { get; set; }

        public string BlocksReportTemplateFile { get; set; }

        public string LegendCellName { get; set; }

        public AreaAndPerimeterTypes AreaPerimeterInTheLots { get; set; }

        public AreaAndPerimeterTypes AreaPerimeterInTheSheets { get; set; }

        public bool ShowLotNumber { get; set; }
        public bool ShowCircleNumber { get; set; }
        public bool ShowMerConvInSheet { get; set; }

        public bool AdjustScale { get; set; }

        /// <summary>
        /// Defaults to positive infinity; BinaryWriter stores it as an ordinary IEEE double, so the
        /// infinity survives a save and load.
        /// </summary>
        public double ScaleToAdjust { get; set; }

        public bool ShowDeduction { get; set; }
        public bool ShowLegalReserve { get; set; }
        public double LegalReservePercentage { get; set; }
        public bool ShowPermanentPreservation { get; set; }
        public bool ShowNetArea { get; set; }
        /// <summary>
        /// Added in layout version 3; a stream with a lower version byte leaves the constructor
        /// value, 0.5 for a new object.
        /// </summary>
        public double MinIndicativeLength { get; set; }

        /// <summary>
        /// Precision settings, one per quantity, each stored as an Int32 in the order declared
        /// here. The defaults are 2 for the angle, convergence, square meter and linear values, 3
        /// for elevation, 4 for hectares, 5 for coordinates and 6 for geodetic coordinates.
        /// </summary>
        public int LotPlanCoordPrecision { get; set; }
        public int LotPlanGeodeticCoordPrecision { get; set; }

        public int LotPlanAziAnglePrecision { get; set; }

        public int LotPlanMerConvPrecision { get; set; }
        public int LotPlanAreaM2Precision { get; set; }
        public int LotPlanAreaHaPrecision { get; set; }
        public int LotPlanLinearPrecision { get; set; }
        public int LotPlanElevationPrecision { get; set; }

        public BearingTypes BearingType { get; set; }

        public bool ShowAreaUnit { get; set; }
        public bool ShowPerimeterUnit { get; set; }

        public bool ShowRadiusInCurve { get; set; }
        public bool ShowLengthInCurve { get; set; }

        public bool ShowAziDistInSmartLines { get; set; }

        public bool ShowAziDistTable { get; set; }

        /// <summary>
        /// Only the style names are stored, not the styles themselves; all five default to the same
        /// name.
        /// </summary>
        public string LotNameTextStyleName { get; set; }
        public string NeighborNameTextStyleName { get; set; }
        public string AreaPerimeterTextStyleName { get; set; }
        public string AzimuthDistanceTextStyleName { get; set; }
        public string TableTextStyleName { get; set; }

        /// <summary>
        /// Element template names, stored as plain strings; the defaults contain a
        /// backslash-separated path.
        /// </summary>
        public string LineElementTemplateName { get; set; }
        public string CircleElementTemplateName { get; set; }
        public string TableLineElementTemplateName { get; set; }

        public bool CircleRadiusFixed { get; set; }
        public double CircleRadius { get; set; }

        public double LineExtentSize { get; set; }

        /// <summary>
        /// UseConfiguredSheetStyle, SheetScale and ConfiguredSheetSize arrived with layout version
        /// 2, and SheetStyleName with version 4.
        /// </summary>
        public bool UseConfiguredSheetStyle { get; set; }
        public double SheetScale { get; set; }
        public PaperSheetFormat ConfiguredSheetSize { get; set; }
        public string SheetStyleName { get; set; }

        /// <summary>
        /// parentSettings is attached before anything else because the default branch reads
        /// SheetScale from ParentSettings.DrawingSettings. Without a source, parentSettings must
        /// therefore be non-null and have DrawingSettings ready. With a source, every property is
        /// copied and the new object is attached to parentSettings, not to the source's parent.
        /// </summary>
        public CPLotPlanSettings(CPSettings parentSettings, CPLotPlanSettings lotPlanSettings = null)
            : base(ObjectType.Style, 1)
        {
            this.ParentSettings = parentSettings;

            if (lotPlanSettings == null)
            {
                this.DatumName = "";
                this.CentralMeridian = 0;
                this.NSHemisphere = TortaTix.Surveying.GeoDatum.Hemisphere.Southern;
                this.EWHemisphere = EWHemisphere.West;

                this.AreaUnit = AreaUnits.SquareMeter;

                this.OrietationType = OrientationTypes.Azimuth;
                this.NeighborDefinition = NeighborDefinitionTypes.ByLotCenter;

                this.MetesBoundsTemplateFile = "";
                this.BlocksReportTemplateFile = "";

                this.LegendCellName = "";

                this.AreaPerimeterInTheLots = AreaAndPerimeterTypes.AreaAndPerimeter;
                this.AreaPerimeterInTheSheets = AreaAndPerimeterTypes.AreaAndPerimeter;

                this.ShowLotNumber      = true;
                this.ShowCircleNumber   = false;
                this.ShowMerConvInSheet = true;

                this.AdjustScale = false;
                this.ScaleToAdjust = double.PositiveInfinity;

                this.ShowDeduction = true;
                this.ShowLegalReserve = false;
                this.LegalReservePercentage = 20;
                this.ShowPermanentPreservation = false;
                this.ShowNetArea = false;

                this.LotPlanCoordPrecision       = 5;
                this.LotPlanGeodeticCoordPrecision       = 6;
                this.LotPlanAziAnglePrecision    = 2;
                this.LotPlanMerConvPrecision     = 2;
                this.LotPlanAreaM2Precision      = 2;
                this.LotPlanAreaHaPrecision      = 4;
                this.LotPlanLinearPrecision      = 2;
                this.LotPlanElevationPrecision   = 3;

                this.BearingType = BearingTypes.Normal;

                this.ShowAreaUnit       = true;
                this.ShowPerimeterUnit  = true;

                this.ShowRadiusInCurve = true;
                this.ShowLengthInCurve = true;

                this.ShowAziDistInSmartLines = true;

                this.ShowAziDistTable = false;

                this.LotNameTextStyleName = "TG";
                this.NeighborNameTextStyleName = "TG";
                this.AreaPerimeterTextStyleName = "TG";
                this.AzimuthDistanceTextStyleName = "TG";
                this.TableTextStyleName = "TG";
                this.LineElementTemplateName = "topoGRAPH\\TG";
                this.CircleElementTemplateName = "topoGRAPH\\TG";
                this.TableLineElementTemplateName = "topoGRAPH\\TG";

                this.CircleRadiusFixed = false;
                this.CircleRadius = 10.0;

                this.LineExtentSize = 5.0;

                this.UseConfiguredSheetStyle = true;
                // SheetScale copies the parent's drawing scale as a double at construction time,
                // so later changes to the drawing scale do not reach it.
                this.SheetScale = this.ParentSettings.DrawingSettings.Scale;
                this.ConfiguredSheetSize = PaperSheetFormat.A4;
                this.SheetStyleName = "TG-A4";

                this.MinIndicativeLength = 0.5;
            }
            else
            {
                // Each value is assigned directly; strings are immutable and numbers, bools and
                // enums copy by value. A new property needs a line here, in the default branch,
                // and in both serializers.
                this.DatumName = lotPlanSettings.DatumName;
                this.CentralMeridian = lotPlanSettings.CentralMeridian;
                this.NSHemisphere = lotPlanSettings.NSHemisphere;
                this.EWHemisphere = lotPlanSettings.EWHemisphere;

                this.AreaUnit = lotPlanSettings.AreaUnit;

                this.OrietationType = lotPlanSettings.OrietationType;
                this.NeighborDefinition = lotPlanSettings.NeighborDefinition;

                this.MetesBoundsTemplateFile = lotPlanSettings.MetesBoundsTemplateFile;
                this.BlocksReportTemplateFile = lotPlanSettings.BlocksReportTemplateFile;

                this.LegendCellName = lotPlanSettings.LegendCellName;

                this.AreaPerimeterInTheLots  = lotPlanSettings.AreaPerimeterInTheLots;
                this.AreaPerimeterInTheSheets= lotPlanSettings.AreaPerimeterInTheSheets;

                this.ShowLotNumber      = lotPlanSettings.ShowLotNumber;
                this.ShowCircleNumber   = lotPlanSettings.ShowCircleNumber;
                this.ShowMerConvInSheet = lotPlanSettings.ShowMerConvInSheet;

                this.AdjustScale        = lotPlanSettings.AdjustScale;
                this.ScaleToAdjust      = lotPlanSettings.ScaleToAdjust;

                this.ShowDeduction      = lotPlanSettings.ShowDeduction;
                this.ShowLegalReserve   = lotPlanSettings.ShowLegalReserve;
                this.LegalReservePercentage = lotPlanSettings.LegalReservePercentage;
                this.ShowPermanentPreservation   = lotPlanSettings.ShowPermanentPreservation;
                this.ShowNetArea   = lotPlanSettings.ShowNetArea;

                this.LotPlanCoordPrecision       = lotPlanSettings.LotPlanCoordPrecision;
                this.LotPlanGeodeticCoordPrecision       = lotPlanSettings.LotPlanGeodeticCoordPrecision;
                this.LotPlanAziAnglePrecision    = lotPlanSettings.LotPlanAziAnglePrecision;
                this.LotPlanMerConvPrecision     = lotPlanSettings.LotPlanMerConvPrecision;
                this.LotPlanAreaM2Precision      = lotPlanSettings.LotPlanAreaM2Precision;
                this.LotPlanAreaHaPrecision      = lotPlanSettings.LotPlanAreaHaPrecision;
                this.LotPlanLinearPrecision      = lotPlanSettings.LotPlanLinearPrecision;
                this.LotPlanElevationPrecision   = lotPlanSettings.LotPlanElevationPrecision;

                this.BearingType = lotPlanSettings.BearingType;

                this.ShowAreaUnit       = lotPlanSettings.ShowAreaUnit;
                this.ShowPerimeterUnit  = lotPlanSettings.ShowPerimeterUnit;

                this.ShowRadiusInCurve = lotPlanSettings.ShowRadiusInCurve;
                this.ShowLengthInCurve = lotPlanSettings.ShowLengthInCurve;

                this.ShowAziDistInSmartLines = lotPlanSettings.ShowAziDistInSmartLines;

                this.ShowAziDistTable = lotPlanSettings.ShowAziDistTable;

                this.LotNameTextStyleName = lotPlanSettings.LotNameTextStyleName;
                this.NeighborNameTextStyleName = lotPlanSettings.NeighborNameTextStyleName;
                this.AreaPerimeterTextStyleName = lotPlanSettings.AreaPerimeterTextStyleName;
                this.AzimuthDistanceTextStyleName = lotPlanSettings.AzimuthDistanceTextStyleName;
                this.TableTextStyleName = lotPlanSettings.TableTextStyleName;
                this.LineElementTemplateName = lotPlanSettings.LineElementTemplateName;
                this.CircleElementTemplateName = lotPlanSettings.CircleElementTemplateName;
                this.TableLineElementTemplateName = lotPlanSettings.TableLineElementTemplateName;

                this.CircleRadiusFixed = lotPlanSettings.CircleRadiusFixed;
                this.CircleRadius = lotPlanSettings.CircleRadius;

                this.LineExtentSize = lotPlanSettings.LineExtentSize;

                this.UseConfiguredSheetStyle = lotPlanSettings.UseConfiguredSheetStyle;
                this.SheetScale = lotPlanSettings.SheetScale;
                this.ConfiguredSheetSize = lotPlanSettings.ConfiguredSheetSize;
                // Assignment order in this branch does not matter; only the two serializers depend
                // on field order.
                this.MinIndicativeLength = lotPlanSettings.MinIndicativeLength;
                this.SheetStyleName = lotPlanSettings.SheetStyleName;
            }
        }

        /// <summary>
        /// Reads the base data first, then this class's fields in exactly the order SerializeOut
        /// writes them. If the Version left by base.SerializeIn is below 100, no version byte is in
        /// the stream and the layout counts as version 1. From 100 on, a byte gives the layout
        /// version. A version byte of 0 reads no fields at all.
        /// </summary>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            byte version = 1;

            if (this.Version >= 100)
            {
                // A single byte, so layout versions range from 0 to 255.
                version = binStream.ReadByte();
            }

            // The version 1 block runs through LineExtentSize; later layouts only append fields at
            // the end, so each newer block is read after the older ones.
            if (version >= 1)
            {
                this.DatumName = binStream.ReadString();
                this.CentralMeridian = binStream.ReadInt32();
                // Enum values are read as Int32 and cast without checking, so an unknown stored
                // number becomes an enum value with no named member rather than an error.
                this.NSHemisphere = (TortaTix.Surveying.GeoDatum.Hemisphere)binStream.ReadInt32();
                this.EWHemisphere = (EWHemisphere)binStream.ReadInt32();

                this.AreaUnit = (AreaUnits)binStream.ReadInt32();

                this.OrietationType = (OrientationTypes)binStream.ReadInt32();
                this.NeighborDefinition = (NeighborDefinitionTypes)binStream.ReadInt32();

                this.MetesBoundsTemplateFile = binStream.ReadString();
                this.BlocksReportTemplateFile = binStream.ReadString();

                this.LegendCellName = binStream.ReadString();

                this.AreaPerimeterInTheLots = (AreaAndPerimeterTypes)binStream.ReadInt32();
                this.AreaPerimeterInTheSheets = (AreaAndPerimeterTypes)binStream.ReadInt32();

                this.ShowLotNumber = binStream.ReadBoolean();
                this.ShowCircleNumber = binStream.ReadBoolean();
                this.ShowMerConvInSheet = binStream.ReadBoolean();

                this.AdjustScale = binStream.ReadBoolean();
                this.ScaleToAdjust = binStream.ReadDouble();

                this.ShowDeduction = binStream.ReadBoolean();
                this.ShowLegalReserve = binStream.ReadBoolean();
                this.LegalReservePercentage = binStream.ReadDouble();
                this.ShowPermanentPreservation = binStream.ReadBoolean();
                this.ShowNetArea = binStream.ReadBoolean();

                this.LotPlanCoordPrecision = binStream.ReadInt32();
                this.LotPlanGeodeticCoordPrecision = binStream.ReadInt32();
                this.LotPlanAziAnglePrecision = binStream.ReadInt32();
                this.LotPlanMerConvPrecision = binStream.ReadInt32();
                this.LotPlanAreaM2Precision = binStream.ReadInt32();
                this.LotPlanAreaHaPrecision = binStream.ReadInt32();
                this.LotPlanLinearPrecision = binStream.ReadInt32();
                this.LotPlanElevationPrecision = binStream.ReadInt32();

                this.BearingType = (BearingTypes)binStream.ReadInt32();

                this.ShowAreaUnit = binStream.ReadBoolean();
                this.ShowPerimeterUnit = binStream.ReadBoolean();

                this.ShowRadiusInCurve = binStream.ReadBoolean();
                this.ShowLengthInCurve = binStream.ReadBoolean();

                this.ShowAziDistInSmartLines = binStream.ReadBoolean();

                this.ShowAziDistTable = binStream.ReadBoolean();

                this.LotNameTextStyleName = binStream.ReadString();
                this.NeighborNameTextStyleName = binStream.ReadString();
                this.AreaPerimeterTextStyleName = binStream.ReadString();
                this.AzimuthDistanceTextStyleName = binStream.ReadString();
                this.TableTextStyleName = binStream.ReadString();
                this.LineElementTemplateName = binStream.ReadString();
                this.CircleElementTemplateName = binStream.ReadString();
                this.TableLineElementTemplateName = binStream.ReadString();

                this.CircleRadiusFixed = binStream.ReadBoolean();
                this.CircleRadius = binStream.ReadDouble();

                this.LineExtentSize = binStream.ReadDouble();

                // A version 1 stream leaves these three at their constructor values; for a new
                // object SheetScale stays at the parent's drawing scale.
                if (version >= 2)
                {
                    this.UseConfiguredSheetStyle = binStream.ReadBoolean();
                    this.SheetScale = binStream.ReadDouble();
                    this.ConfiguredSheetSize = (PaperSheetFormat)binStream.ReadInt32();
                }

                if (version >= 3)
                {
                    this.MinIndicativeLength = binStream.ReadDouble();
                }

                // Only layout 4 carries SheetStyleName; older streams keep the constructor value,
                // for a new object the A4 style name.
                if (version >= 4)
                {
                    this.SheetStyleName = binStream.ReadString();
                }
            }
        }

        /// <summary>
        /// Always writes the newest layout. Version is set to 100 before base.SerializeOut runs,
        /// matching the Version &gt;= 100 test that makes SerializeIn read a version byte. Then
        /// byte 4 and every field follow, so reading back takes all blocks through SheetStyleName.
        /// </summary>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            this.Version = 100;

            base.SerializeOut(binStream);

            // When fields are appended, this byte and a matching version test in SerializeIn must
            // rise together, with the new fields written after SheetStyleName.
            byte version = 4;

            binStream.Write(version);

            binStream.Write(this.DatumName);
            binStream.Write(this.CentralMeridian);
            binStream.Write((int)this.NSHemisphere);
            binStream.Write((int)this.EWHemisphere);

            binStream.Write((int)this.AreaUnit);

            binStream.Write((int)this.OrietationType);
            binStream.Write((int)this.NeighborDefinition);

            binStream.Write(this.MetesBoundsTemplateFile);
            binStream.Write(this.BlocksReportTemplateFile);

            binStream.Write(this.LegendCellName);

            binStream.Write((int)this.AreaPerimeterInTheLots);
            binStream.Write((int)this.AreaPerimeterInTheSheets );

            binStream.Write(this.ShowLotNumber);
            binStream.Write(this.ShowCircleNumber);
            binStream.Write(this.ShowMerConvInSheet);

            binStream.Write(this.AdjustScale);
            binStream.Write(this.ScaleToAdjust);

            binStream.Write(this.ShowDeduction);
            binStream.Write(this.ShowLegalReserve);
            binStream.Write(this.LegalReservePercentage);
            binStream.Write(this.ShowPermanentPreservation);
            binStream.Write(this.ShowNetArea);

            binStream.Write(this.LotPlanCoordPrecision);
            binStream.Write(this.LotPlanGeodeticCoordPrecision);
            binStream.Write(this.LotPlanAziAnglePrecision);
            binStream.Write(this.LotPlanMerConvPrecision);
            binStream.Write(this.LotPlanAreaM2Precision);
            binStream.Write(this.LotPlanAreaHaPrecision);
            binStream.Write(this.LotPlanLinearPrecision);
            binStream.Write(this.LotPlanElevationPrecision);

            binStream.Write((int)this.BearingType);

            binStream.Write(this.ShowAreaUnit);
            binStream.Write(this.ShowPerimeterUnit);

            binStream.Write(this.ShowRadiusInCurve );
            binStream.Write(this.ShowLengthInCurve);

            binStream.Write(this.ShowAziDistInSmartLines );

            binStream.Write(this.ShowAziDistTable);

            binStream.Write(this.LotNameTextStyleName);
            binStream.Write(this.NeighborNameTextStyleName);
            binStream.Write(this.AreaPerimeterTextStyleName);
            binStream.Write(this.AzimuthDistanceTextStyleName);
            binStream.Write(this.TableTextStyleName);
            binStream.Write(this.LineElementTemplateName);
            binStream.Write(this.CircleElementTemplateName );
            binStream.Write(this.TableLineElementTemplateName);

            binStream.Write(this.CircleRadiusFixed);
            binStream.Write(this.CircleRadius);

            binStream.Write(this.LineExtentSize);

            // Version 2 block: sheet style flag, scale and sheet size as an int.
            binStream.Write(this.UseConfiguredSheetStyle);
            binStream.Write(this.SheetScale);
            binStream.Write((int)this.ConfiguredSheetSize);

            // Version 3 block.
            binStream.Write(this.MinIndicativeLength);

            // Version 4 block, the last value in the stream.
            binStream.Write(this.SheetStyleName);
        }
    }
}
