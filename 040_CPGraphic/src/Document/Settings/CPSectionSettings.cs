/*
 * Stores the drawing options for road cross sections and saves them in a versioned binary layout.
 * The options cover which profiles, pavement layers, grid lines, leader lines, template parts and
 * platform elements are drawn, and the line, text, point and colour styles for each. An instance
 * is built under a CPRoadSettings, whose own parent supplies the drawing settings. The line styles
 * resolve against that object's pattern collection and the point styles against its symbol
 * collection. The constructor either builds defaults or copies another instance, and in both cases
 * it creates every style object that SerializeIn later fills in place. SerializeOut and
 * SerializeIn walk the fields in one fixed order, and the lookup methods map template and pavement
 * kinds to a style, colour or visibility flag.
 */
namespace CPGraphic.Document.Settings {
	#region using directives

	using SysaNix;
	using TortaTix.General;
	using TortaTix.Roads.Sections;
	using TortaTix.Roads.Sections.Template;
	using CPGraphic;
	using CPGraphic.Font;
	using CPGraphic.Pattern;
	using CPGraphic.Symbol;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.IO;

	#endregion using directives

	/// <summary>
	/// Every reference-typed member is allocated in the constructor, and SerializeIn reads into
	/// those existing instances instead of creating new ones. An instance must therefore come from
	/// one of the two constructor branches before it is read.
	/// </summary>
	public class CPSectionSettings : CPObject {
		#region Properties

		/// <summary>
		/// Typed view of the inherited Parent. The getter casts, so a Parent of any other type
		/// throws InvalidCastException. ParentSettings.ParentSettings.DrawingSettings is the chain
		/// that the constructor and SerializeIn use to reach the pattern and symbol collections.
		/// </summary>
		public CPRoadSettings ParentSettings {
			get {
				return ( CPRoadSettings )Parent;
			}
			set {
				Parent = value;
			}
		}

		#region General

		/// <summary>
		/// Most Draw… flags pair with the …Line or …Text style declared next to them, and the two
		/// are copied and serialized side by side. The six pavement flags are also looked up by
		/// layer in ShowPavementLine.
		/// </summary>
		public bool DrawTerrainProfile { get; set; }

		public CPLineProperties TerrainProfileLine { get; set; }

		public bool DrawProjectProfile { get; set; }

		public CPLineProperties ProjectProfileLine { get; set; }

		public bool DrawGenericProfile { get; set; }

		public CPLineProperties GenericProfileLine { get; set; }

		public bool DrawMeasurementProfile { get; set; }

		public CPLineProperties MeasurementProfileLine { get; set; }

		public bool DrawMeasurementNumber { get; set; }

		[CPTextProperties( false, true, false )]
		public CPTextProperties MeasurementText { get; set; }

		public bool DrawGeologicalProfile { get; set; }

		public CPLineProperties GeologicalProfileLine { get; set; }

		public bool DrawGeologicalName { get; set; }

		[CPTextProperties( false, true, false )]
		public CPTextProperties GeologicalText { get; set; }

		public bool DrawPavementGeneric { get; set; }

		public CPLineProperties PavementGenericLine { get; set; }

		public bool DrawPavementSurface { get; set; }

		public CPLineProperties PavementSurfaceLine { get; set; }

		public bool DrawPavementBase { get; set; }

		public CPLineProperties PavementBaseLine { get; set; }

		public bool DrawPavementSubBase { get; set; }

		public CPLineProperties PavementSubBaseLine { get; set; }

		public bool DrawPavementSubGrade { get; set; }

		public CPLineProperties PavementSubGradeLine { get; set; }

		public bool DrawPavementShoulder { get; set; }

		public CPLineProperties PavementShoulderLine { get; set; }

		public bool DrawGraduation { get; set; }

		[CPTextProperties( false, false, false )]
		public CPTextProperties GraduationText { get; set; }

		public CPLineProperties GraduationLine { get; set; }

		/// <summary>
		/// Properties marked with CPDimensionConverter hold lengths. Their defaults are in metres,
		/// as the centimetre notes in the constructor show (0.025 is 2.5 cm).
		/// </summary>
		[TypeConverter(typeof(CPDimensionConverter))]
		public double GraduationMinimumClearance { get; set; }

		public bool DrawProjectElevation { get; set; }

		public CPLineProperties AxisLine { get; set; }

		[CPTextProperties( false, false, false )]
		public CPTextProperties AxisText { get; set; }

		public bool DrawLeaderLines { get; set; }

		/// <summary>
		/// Saved as its Int32 value. FillLeaderLineTypeList supplies the display names for it.
		/// </summary>
		public LeaderLineType LeaderLineType { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double LeaderLineTopGap { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double LeaderLineBottomGap { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double LeaderLineInitialGap { get; set; }

		[CPTextProperties( false, false, false )]
		public CPTextProperties LeaderLineText { get; set; }

		public CPLineProperties LeaderLineLine { get; set; }

		public bool DrawGrid { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double GridInterval { get; set; }

		public CPLineProperties GridLine { get; set; }

		public bool DrawGridMasterLines { get; set; }

		/// <summary>
		/// Unlike GridInterval, this is an Int32 and not a length, and it is serialized with
		/// Write(int). The default is 5.
		/// </summary>
		public int GridMasterLineInterval { get; set; }

		public CPLineProperties GridMasterLine { get; set; }

		public bool DrawFrames { get; set; }

		/// <summary>
		/// Owned by this object. The copy constructor builds a new instance with this object as
		/// owner, and SerializeIn fills the existing instance through its own SerializeIn.
		/// </summary>
		public CPCrossSectionFramesSettings FramesSettings { get; set; }

		public bool SeparateElevationTexts { get; set; }

		public bool SortPoints { get; set; }

		/// <summary>
		/// Both scales are written as doubles and default to 1000.
		/// </summary>
		[TypeConverter(typeof(CPDimensionConverter))]
		public double HorizontalScale { get; set; }
		[TypeConverter(typeof(CPDimensionConverter))]
		public double VerticalScale { get; set; }

		public bool DrawAreas { get; set; }

		public bool DrawPartialVolumes { get; set; }

		public bool DrawAccumulatedVolumes { get; set; }

		public bool DrawScale { get; set; }

		/// <summary>
		/// Saved as its Int32 enum value. FillSectionGroupingTypeList supplies the display names.
		/// </summary>
		public SectionGroupingType GroupingSections { get; set; }

		/// <summary>
		/// Default is 1. Like every other field it is saved on each write, whatever grouping mode
		/// is chosen.
		/// </summary>
		public int SectionsPerSheet { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double SheetHDisplacement { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double SheetVDisplacement { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double SectionSeparator { get; set; }

		public string SectionNamePrompt { get; set; }

		/// <summary>
		/// The name and the GUID are both stored as strings. The GUID goes out through ToString and
		/// comes back through the Guid string constructor.
		/// </summary>
		public string TemplateLibraryName { get; set; }
		public Guid TemplateLibraryGuid { get; set; }

		public CPLineProperties TemplateGenericLine { get; set; }

		public CPLineProperties TemplatePlatformLine { get; set; }

		public CPLineProperties TemplateEmbankmentLine { get; set; }

		public CPLineProperties TemplateElementLine { get; set; }

		public CPLineProperties TemplatePavementLine { get; set; }

		/// <summary>
		/// Unlike its neighbours, this is a point style resolved against the symbol collection
		/// rather than the pattern collection. GetTemplateColor reads its colour through
		/// SymbolProperties.
		/// </summary>
		public CPPointProperties TemplatePointLine { get; set; }

		public CPLineProperties TemplateMedianLine { get; set; }

		public CPLineProperties TemplateShoulderLine { get; set; }

		public CPLineProperties TemplateTemplateLine { get; set; }

		/// <summary>
		/// Saved as its Int32 enum value. The default is ShowPlatform.Basic.
		/// </summary>
		public ShowPlatform Platform { get; set; }

		/// <summary>
		/// The plain Color properties go through the inherited SerializeColorOut and
		/// SerializeColorIn helpers in declaration order. OffsetColor is the exception: it is read
		/// only from class version 4 on.
		/// </summary>
		public Color AxisColor { get; set; }

		public Color BorderColor { get; set; }

		public Color BorderShoulderColor { get; set; }

		public Color SideColor { get; set; }

		public Color BankColor { get; set; }

		public Color OffsetColor { get; set; }

		public Color CutOffsetColor { get; set; }

		public Color FillOffsetColor { get; set; }

		public Color CrossSectionsColor { get; set; }

		public Color BandColor { get; set; }

		/// <summary>
		/// These flags are written in declaration order. ShowOffset is read only from version 4 on,
		/// and ShowCrossSections and ShowBand come after the two legacy flags that older streams
		/// carry.
		/// </summary>
		public bool ShowAxis { get; set; }

		public bool ShowBorder { get; set; }

		public bool ShowBorderShoulder { get; set; }

		public bool ShowSide { get; set; }

		public bool ShowBank { get; set; }

		public bool ShowOffset { get; set; }

		public bool ShowCrossSections { get; set; }

		public bool ShowBand { get; set; }

		/// <summary>
		/// Read only from class version 2 on, so older files keep the constructor value. Neither
		/// width carries the dimension converter.
		/// </summary>
		public double BasicBorderWidth { get; set; }

		public double BandWidth { get; set; }

		public bool LoadProjectPoints { get; set; }

		public CPPointProperties ProjectPoint { get; set; }

		public bool RemoveTerrainPoints { get; set; }

		public bool CreateMandatoryLines { get; set; }

		public bool DiferentiateCutAndFill { get; set; }

		#endregion General

		#endregion Properties

		#region Constructors

		/// <summary>
		/// When settings is null, builds defaults; otherwise copies settings field by field. Each
		/// style object is rebuilt through its copy constructor rather than shared. Line and point
		/// styles receive the new parent's drawing settings, so the copy resolves patterns and
		/// symbols against parentSettings and not against the source's parent. parentSettings must
		/// be non-null and lead to a drawing settings object in both branches.
		/// </summary>
		public CPSectionSettings( CPRoadSettings parentSettings, CPSectionSettings settings = null )
			: base( ObjectType.Undefined, 1 ) {
			// Set first, so this object is already parented when it is handed to a
			// CPCrossSectionFramesSettings constructor below.
			ParentSettings = parentSettings;

			if ( settings != null ) {
				// Drawing settings of the new parent. They are passed to every copied line and
				// point style.
				CPDrawingSettings drg = parentSettings.ParentSettings.DrawingSettings;

				settings.ParentSettings.ParentSettings.DrawingSettings
					.PatternCollection.Get( "2933fdf4-2a38-102f-8ea9-9b54d11b1517" );

				// Bool, double, enum and Color values are assigned directly. Each style is built
				// as a new object from the source's style, so the copy holds its own instances.
				DrawTerrainProfile = settings.DrawTerrainProfile;
				TerrainProfileLine = new CPLineProperties( settings.TerrainProfileLine, drg );

				DrawProjectProfile = settings.DrawProjectProfile;
				ProjectProfileLine = new CPLineProperties( settings.ProjectProfileLine, drg );

				DrawGenericProfile = settings.DrawGenericProfile;
				GenericProfileLine = new CPLineProperties( settings.GenericProfileLine, drg );

				DrawMeasurementProfile = settings.DrawMeasurementProfile;
				MeasurementProfileLine = new CPLineProperties( settings.MeasurementProfileLine, drg );
				DrawMeasurementNumber = settings.DrawMeasurementNumber;
				MeasurementText = new CPTextProperties( settings.MeasurementText );

				DrawGeologicalProfile = settings.DrawGeologicalProfile;
				GeologicalProfileLine = new CPLineProperties( settings.GeologicalProfileLine, drg );
				DrawGeologicalName = settings.DrawGeologicalName;
				GeologicalText = new CPTextProperties( settings.GeologicalText );

				DrawPavementGeneric = settings.DrawPavementGeneric;
				PavementGenericLine = new CPLineProperties( settings.PavementGenericLine, drg );

				DrawPavementSurface = settings.DrawPavementSurface;
				PavementSurfaceLine = new CPLineProperties( settings.PavementSurfaceLine, drg );

				DrawPavementBase = settings.DrawPavementBase;
				PavementBaseLine = new CPLineProperties( settings.PavementBaseLine, drg );

				DrawPavementSubBase = settings.DrawPavementSubBase;
				PavementSubBaseLine = new CPLineProperties( settings.PavementSubBaseLine, drg );

				DrawPavementSubGrade = settings.DrawPavementSubGrade;
				PavementSubGradeLine = new CPLineProperties( settings.PavementSubGradeLine, drg );

				DrawPavementShoulder = settings.DrawPavementShoulder;
				PavementShoulderLine = new CPLineProperties( settings.PavementShoulderLine, drg );

				DrawGraduation = settings.DrawGraduation;
				GraduationText = new CPTextProperties( settings.GraduationText );
				GraduationLine = new CPLineProperties( settings.GraduationLine, drg );
				GraduationMinimumClearance = settings.GraduationMinimumClearance;

				DrawProjectElevation = settings.DrawProjectElevation;
				AxisLine = new CPLineProperties( settings.AxisLine, drg );
				AxisText = new CPTextProperties( settings.AxisText );

				DrawLeaderLines = settings.DrawLeaderLines;
				LeaderLineType = settings.LeaderLineType;
				LeaderLineTopGap = settings.LeaderLineTopGap;
				LeaderLineBottomGap = settings.LeaderLineBottomGap;
				LeaderLineInitialGap = settings.LeaderLineInitialGap;
				LeaderLineText = new CPTextProperties( settings.LeaderLineText );
				LeaderLineLine = new CPLineProperties( settings.LeaderLineLine, drg );

				DrawGrid = settings.DrawGrid;
				GridInterval = settings.GridInterval;
				GridLine = new CPLineProperties( settings.GridLine, drg );
				DrawGridMasterLines = settings.DrawGridMasterLines;
				GridMasterLineInterval = settings.GridMasterLineInterval;
				GridMasterLine = new CPLineProperties( settings.GridMasterLine, drg );

				DrawFrames = settings.DrawFrames;
				// The frame options are copied with this new object, not the source, as their
				// owner.
				FramesSettings = new CPCrossSectionFramesSettings( settings.FramesSettings, this );

				SeparateElevationTexts = settings.SeparateElevationTexts;
				SortPoints = settings.SortPoints;

				HorizontalScale = settings.HorizontalScale;
				VerticalScale = settings.VerticalScale;

				DrawAreas = settings.DrawAreas;
				DrawPartialVolumes = settings.DrawPartialVolumes;
				DrawAccumulatedVolumes = settings.DrawAccumulatedVolumes;
				DrawScale = settings.DrawScale;

				GroupingSections = settings.GroupingSections;
				SectionsPerSheet = settings.SectionsPerSheet;
				SheetHDisplacement = settings.SheetHDisplacement;
				SheetVDisplacement = settings.SheetVDisplacement;
				SectionSeparator = settings.SectionSeparator;
				SectionNamePrompt = settings.SectionNamePrompt;

				TemplateLibraryName = settings.TemplateLibraryName;
				// Round-trips the GUID through its string form, which yields an equal value.
				TemplateLibraryGuid = new Guid( settings.TemplateLibraryGuid.ToString() );

				TemplateGenericLine = new CPLineProperties( settings.TemplateGenericLine, drg );
				TemplatePlatformLine = new CPLineProperties( settings.TemplatePlatformLine, drg );
				TemplateEmbankmentLine = new CPLineProperties( settings.TemplateEmbankmentLine, drg );
				TemplateElementLine = new CPLineProperties( settings.TemplateElementLine, drg );
				TemplatePavementLine = new CPLineProperties( settings.TemplatePavementLine, drg );
				TemplatePointLine = new CPPointProperties( settings.TemplatePointLine, drg );
				TemplateMedianLine = new CPLineProperties( settings.TemplateMedianLine, drg );
				TemplateShoulderLine = new CPLineProperties( settings.TemplateShoulderLine, drg );
				TemplateTemplateLine = new CPLineProperties( settings.TemplateTemplateLine, drg );


				Platform = settings.Platform;

				AxisColor = settings.AxisColor;
				BorderColor = settings.BorderColor;
				BorderShoulderColor = settings.BorderShoulderColor;
				SideColor = settings.SideColor;
				BankColor = settings.BankColor;
				OffsetColor = settings.OffsetColor;
				CutOffsetColor = settings.CutOffsetColor;
				FillOffsetColor = settings.FillOffsetColor;
				CrossSectionsColor = settings.CrossSectionsColor;
				BandColor = settings.BandColor;

				BasicBorderWidth = settings.BasicBorderWidth;

				BandWidth = settings.BandWidth;

				LoadProjectPoints = settings.LoadProjectPoints;
				// The project point style is rebuilt against the new parent's drawing settings,
				// like the template point style above.
				ProjectPoint = new CPPointProperties( settings.ProjectPoint, drg );
				RemoveTerrainPoints = settings.RemoveTerrainPoints;
				CreateMandatoryLines = settings.CreateMandatoryLines;
				DiferentiateCutAndFill = settings.DiferentiateCutAndFill;

				ShowAxis = settings.ShowAxis;
				ShowBorder = settings.ShowBorder;
				ShowBorderShoulder = settings.ShowBorderShoulder;
				ShowSide = settings.ShowSide;
				ShowBank = settings.ShowBank;
				ShowOffset = settings.ShowOffset;
				ShowCrossSections = settings.ShowCrossSections;
				ShowBand = settings.ShowBand;
			} else {
				// Default branch. A single line pattern, fetched by a fixed GUID from the parent's
				// pattern collection, is passed to every default line style below. Those styles
				// differ only in colour.
				CPPatternLine patternLine = parentSettings.ParentSettings.DrawingSettings
					.PatternCollection.Get( new Guid( "2933fdf4-2a38-102f-8ea9-9b54d11b1517" ) );

				DrawTerrainProfile = true;
				TerrainProfileLine = new CPLineProperties( Color.White, patternLine );

				DrawProjectProfile = true;
				ProjectProfileLine = new CPLineProperties( Color.Green, patternLine );

				DrawGenericProfile = true;
				GenericProfileLine = new CPLineProperties( Color.White, patternLine );

				DrawMeasurementProfile = true;
				MeasurementProfileLine = new CPLineProperties( Color.Yellow, patternLine );
				DrawMeasurementNumber = false;
				MeasurementText = new CPTextProperties();

				DrawGeologicalProfile = true;
				GeologicalProfileLine = new CPLineProperties( Color.Cyan, patternLine );
				DrawGeologicalName = false;
				GeologicalText = new CPTextProperties();

				DrawPavementGeneric = true;
				PavementGenericLine = new CPLineProperties( Color.SaddleBrown, patternLine );

				DrawPavementSurface = true;
				PavementSurfaceLine = new CPLineProperties( Color.Green, patternLine );

				DrawPavementBase = true;
				PavementBaseLine = new CPLineProperties( Color.Red, patternLine );

				DrawPavementSubBase = true;
				PavementSubBaseLine = new CPLineProperties( Color.Cyan, patternLine );

				DrawPavementSubGrade = true;
				PavementSubGradeLine = new CPLineProperties( Color.Magenta, patternLine );

				DrawPavementShoulder = true;
				PavementShoulderLine = new CPLineProperties( Color.Yellow, patternLine );

				DrawGraduation = true;
				GraduationText = new CPTextProperties();
				GraduationLine = new CPLineProperties( Color.White, patternLine );
				// The lengths in this branch are in metres, per the centimetre notes.
				GraduationMinimumClearance = 0.025; //--- [2.5cm]

				DrawProjectElevation = false; //--- A nueva cota del proyecto no se colocará texto.
				AxisLine = new CPLineProperties( Color.Red, patternLine );
				AxisText = new CPTextProperties();

				DrawLeaderLines = false;
				LeaderLineType = LeaderLineType.Horizontal;
				LeaderLineTopGap = 0.007; //--- [0.7cm]
				LeaderLineBottomGap = 0.007; //--- [0.7cm]
				LeaderLineInitialGap = 0.007; //--- [0.7cm]
				LeaderLineText = new CPTextProperties();
				LeaderLineLine = new CPLineProperties( Color.White, patternLine );

				DrawGrid = false;
				GridInterval = 0.05; //--- [5cm]
				GridLine = new CPLineProperties( Color.LightGray, patternLine );
				DrawGridMasterLines = false;
				GridMasterLineInterval = 5;
				GridMasterLine = new CPLineProperties( Color.DarkRed, patternLine );

				DrawFrames = true;
				// Default frame options, owned by this object.
				FramesSettings = new CPCrossSectionFramesSettings( this );

				SeparateElevationTexts = false;
				SortPoints = false;

				// Both scales default to the same value, so a fresh settings object draws with
				// equal horizontal and vertical scale.
				HorizontalScale = 1000;
				VerticalScale = 1000;

				DrawAreas = false;
				DrawPartialVolumes = false;
				DrawAccumulatedVolumes = false;
				DrawScale = false;

				GroupingSections = SectionGroupingType.AllTogether;
				SectionsPerSheet = 1;
				SheetHDisplacement = 0.03; //--- [3cm].
				SheetVDisplacement = 0.03; //--- [3cm].
				SectionSeparator = 0.02; //--- [2cm].
				SectionNamePrompt = "";

				TemplateLibraryName = "NORMEDOR.tpl";
				TemplateLibraryGuid = Guid.Empty;

				// Point symbol fetched by a fixed GUID. It serves both TemplatePointLine and
				// ProjectPoint, which differ in colour and in the first of their three boolean
				// arguments.
				CPSymbol point = parentSettings.ParentSettings.DrawingSettings
					.SymbolCollection.Get( new Guid( "1cdaa6b0-8046-4e9a-b042-0bf38deb648d" ) );

				TemplateGenericLine = new CPLineProperties( Color.Orange, patternLine );
				TemplatePlatformLine = new CPLineProperties( Color.Green, patternLine );
				TemplateEmbankmentLine = new CPLineProperties( Color.Brown, patternLine );
				TemplateElementLine = new CPLineProperties( Color.SkyBlue, patternLine );
				TemplatePavementLine = new CPLineProperties( Color.Yellow, patternLine );
				TemplatePointLine = new CPPointProperties( point, Color.Salmon, 1, false, false, false );
				TemplateMedianLine = new CPLineProperties( Color.LightGreen, patternLine );
				TemplateShoulderLine = new CPLineProperties( Color.Yellow, patternLine );
				TemplateTemplateLine = new CPLineProperties( Color.Magenta, patternLine );

				Platform = ShowPlatform.Basic;

				AxisColor = Color.Red;
				BorderColor = Color.Cyan;
				BorderShoulderColor = Color.Blue;
				SideColor = Color.Orange;
				BankColor = Color.Green;
				OffsetColor = Color.Blue;
				CutOffsetColor = Color.Brown;
				FillOffsetColor = Color.Salmon;
				CrossSectionsColor = Color.WhiteSmoke;
				BandColor = Color.Magenta;

				// Plain doubles without a dimension converter: 7.5 and 50.
				BasicBorderWidth = 7.5d;
				BandWidth = 50;

				LoadProjectPoints = true;
				ProjectPoint = new CPPointProperties( point, Color.Green, 1, true, false, false );
				RemoveTerrainPoints = true;
				CreateMandatoryLines = true;
				DiferentiateCutAndFill = false;

				ShowAxis = true;
				ShowBorder = true;
				ShowBorderShoulder = true;
				ShowSide = true;
				ShowBank = true;
				ShowOffset = true;
				ShowCrossSections = false;
				ShowBand = false;
			}
		}

		#endregion Constructors

		#region Serialization

		/// <summary>
		/// Reads the layout that SerializeOut writes, in the same order, and fills the style
		/// objects created by the constructor; graphDoc is not used here. ParentSettings and its
		/// parent's DrawingSettings must already be set, because line styles resolve patterns and
		/// point styles resolve symbols through them.
		/// </summary>
		public virtual void SerializeIn( BinaryReader binStream, CPGraphDoc graphDoc = null ) {
			// The base reads its own header first, which sets Version.
			base.SerializeIn( binStream );
			byte version = base.Version;

			// There are two formats. When the base reports version 100 or more, a separate class
			// byte follows the base header; older files carry one shared version, which is used as
			// is. For example, a file written now has base 100 and class byte 7, so every
			// version-gated read below is taken and the legacy pair is skipped. An old file with
			// version 3 reads BasicBorderWidth and ProjectPoint, skips OffsetColor and ShowOffset,
			// and consumes the two legacy booleans.
			if ( base.Version >= 100 ) { version = binStream.ReadByte(); }

			// A version of 0 reads nothing further and leaves every constructor value in place.
			if ( version >= 1 ) {
				CPDrawingSettings drg = ParentSettings.ParentSettings.DrawingSettings;

				DrawTerrainProfile = binStream.ReadBoolean();
				TerrainProfileLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawProjectProfile = binStream.ReadBoolean();
				ProjectProfileLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawGenericProfile = binStream.ReadBoolean();
				GenericProfileLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );

				DrawMeasurementProfile = binStream.ReadBoolean();
				MeasurementProfileLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawMeasurementNumber = binStream.ReadBoolean();
				// Text styles read with no collection argument, unlike the line styles around
				// them.
				MeasurementText.SerializeIn( binStream );

				DrawGeologicalProfile = binStream.ReadBoolean();
				GeologicalProfileLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawGeologicalName = binStream.ReadBoolean();
				GeologicalText.SerializeIn( binStream );

				DrawPavementGeneric = binStream.ReadBoolean();
				PavementGenericLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawPavementSurface = binStream.ReadBoolean();
				PavementSurfaceLine.SerializeIn( binStream, ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawPavementBase = binStream.ReadBoolean();
				PavementBaseLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawPavementSubBase = binStream.ReadBoolean();
				PavementSubBaseLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawPavementSubGrade = binStream.ReadBoolean();
				PavementSubGradeLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawPavementShoulder = binStream.ReadBoolean();
				PavementShoulderLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );

				DrawGraduation = binStream.ReadBoolean();
				GraduationText.SerializeIn( binStream );
				GraduationLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				GraduationMinimumClearance = binStream.ReadDouble();

				DrawProjectElevation = binStream.ReadBoolean();
				AxisLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				AxisText.SerializeIn( binStream );

				DrawLeaderLines = binStream.ReadBoolean();
				// Enums are stored as Int32 and cast back as they are, so a stored number with no
				// named member still becomes an enum value.
				LeaderLineType = ( LeaderLineType )binStream.ReadInt32();
				LeaderLineTopGap = binStream.ReadDouble();
				LeaderLineBottomGap = binStream.ReadDouble();
				LeaderLineInitialGap = binStream.ReadDouble();
				LeaderLineText.SerializeIn( binStream );
				LeaderLineLine.SerializeIn( binStream, ParentSettings.ParentSettings.DrawingSettings.PatternCollection );

				DrawGrid = binStream.ReadBoolean();
				GridInterval = binStream.ReadDouble();
				GridLine.SerializeIn( binStream, ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				DrawGridMasterLines = binStream.ReadBoolean();
				GridMasterLineInterval = binStream.ReadInt32();
				GridMasterLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );

				// Tests the base-level version, not the class byte. When the base header reports
				// 6, this flag is absent from the stream and DrawFrames keeps its current value.
				// Files whose base reports 100 always include it.
				if ( base.Version != 6 ) {
					DrawFrames = binStream.ReadBoolean();
				}
				// The frame options read their own block, with no collection argument.
				FramesSettings.SerializeIn( binStream );

				SeparateElevationTexts = binStream.ReadBoolean();
				SortPoints = binStream.ReadBoolean();

				HorizontalScale = binStream.ReadDouble();
				VerticalScale = binStream.ReadDouble();

				DrawAreas = binStream.ReadBoolean();
				DrawPartialVolumes = binStream.ReadBoolean();
				DrawAccumulatedVolumes = binStream.ReadBoolean();
				DrawScale = binStream.ReadBoolean();

				// Section grouping is stored as an Int32 enum value, followed by the sheet count
				// and the three lengths.
				GroupingSections = ( SectionGroupingType )binStream.ReadInt32();
				SectionsPerSheet = binStream.ReadInt32();
				SheetHDisplacement = binStream.ReadDouble();
				SheetVDisplacement = binStream.ReadDouble();
				SectionSeparator = binStream.ReadDouble();
				// ReadString expects the length-prefixed form that BinaryWriter.Write(string)
				// produces.
				SectionNamePrompt = binStream.ReadString();

				TemplateLibraryName = binStream.ReadString();
				// Parsed from the stored string. new Guid(string) throws FormatException if the
				// text is not in a GUID format.
				TemplateLibraryGuid = new Guid( binStream.ReadString() );

				TemplateGenericLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				TemplatePlatformLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				TemplateEmbankmentLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				TemplateElementLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				TemplatePavementLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				// The only template style read against the symbol collection.
				TemplatePointLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.SymbolCollection );
				TemplateMedianLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				TemplateShoulderLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );
				TemplateTemplateLine.SerializeIn( binStream,
					ParentSettings.ParentSettings.DrawingSettings.PatternCollection );

				Platform = ( ShowPlatform )binStream.ReadInt32();

				AxisColor = SerializeColorIn( binStream );
				BorderColor = SerializeColorIn( binStream );
				BorderShoulderColor = SerializeColorIn( binStream );
				SideColor = SerializeColorIn( binStream );
				BankColor = SerializeColorIn( binStream );
				// OffsetColor exists only from version 4 on. Earlier files keep the constructor
				// colour, and the following colours move up one slot.
				if ( version >= 4 ) { OffsetColor = SerializeColorIn( binStream ); }
				CutOffsetColor = SerializeColorIn( binStream );
				FillOffsetColor = SerializeColorIn( binStream );
				CrossSectionsColor = SerializeColorIn( binStream );
				BandColor = SerializeColorIn( binStream );

				if ( version >= 2 ) { BasicBorderWidth = binStream.ReadDouble(); }

				BandWidth = binStream.ReadDouble();

				LoadProjectPoints = binStream.ReadBoolean();
				// LoadProjectPoints is present in every version, but the ProjectPoint style only
				// from version 3 on. Older files keep the constructor's point style.
				if ( version >= 3 ) { ProjectPoint.SerializeIn( binStream, drg.SymbolCollection ); }
				RemoveTerrainPoints = binStream.ReadBoolean();
				CreateMandatoryLines = binStream.ReadBoolean();
				DiferentiateCutAndFill = binStream.ReadBoolean();

				ShowAxis = binStream.ReadBoolean();
				ShowBorder = binStream.ReadBoolean();
				ShowBorderShoulder = binStream.ReadBoolean();
				ShowSide = binStream.ReadBoolean();
				ShowBank = binStream.ReadBoolean();
				if ( version >= 4 ) { ShowOffset = binStream.ReadBoolean(); }

				// Versions up to 4 stored two more flags at this point. They are read and
				// discarded so that the stream stays aligned for ShowCrossSections and ShowBand.
				// Version 4 therefore carries both ShowOffset and these two flags.
				if ( version <= 4 ) {
					binStream.ReadBoolean(); //--- TSideWPaintEdges
					binStream.ReadBoolean(); //--- TInnerPaintBorder
				}

				ShowCrossSections = binStream.ReadBoolean();
				ShowBand = binStream.ReadBoolean();
			}
		}

		/// <summary>
		/// Always writes the newest layout: a base header with version 100, then class byte 7, then
		/// every field in the order SerializeIn reads them, with no version gates. To add a field,
		/// append it here, raise the byte, and read it in SerializeIn behind a matching version
		/// test.
		/// </summary>
		public override void SerializeOut( BinaryWriter binStream ) {
			//--- Se hace así porque muchas clases heredan de esta, y no son compatibles entre sí
			//--- las versiones que pueden tener de esta clase.
			base.Version = 100;

			// Version must be set to 100 before the base header is written. SerializeIn only looks
			// for the class byte when the base reports 100 or more.
			base.SerializeOut( binStream );

			byte version = 7;

			// Write(byte) emits exactly one byte, which ReadByte in SerializeIn consumes.
			binStream.Write( version );

			binStream.Write( DrawTerrainProfile );
			TerrainProfileLine.SerializeOut( binStream );
			binStream.Write( DrawProjectProfile );
			ProjectProfileLine.SerializeOut( binStream );
			binStream.Write( DrawGenericProfile );
			GenericProfileLine.SerializeOut( binStream );

			binStream.Write( DrawMeasurementProfile );
			MeasurementProfileLine.SerializeOut( binStream );
			binStream.Write( DrawMeasurementNumber );
			MeasurementText.SerializeOut( binStream );

			binStream.Write( DrawGeologicalProfile );
			GeologicalProfileLine.SerializeOut( binStream );
			binStream.Write( DrawGeologicalName );
			GeologicalText.SerializeOut( binStream );

			binStream.Write( DrawPavementGeneric );
			PavementGenericLine.SerializeOut( binStream );
			binStream.Write( DrawPavementSurface );
			PavementSurfaceLine.SerializeOut( binStream );
			binStream.Write( DrawPavementBase );
			PavementBaseLine.SerializeOut( binStream );
			binStream.Write( DrawPavementSubBase );
			PavementSubBaseLine.SerializeOut( binStream );
			binStream.Write( DrawPavementSubGrade );
			PavementSubGradeLine.SerializeOut( binStream );
			binStream.Write( DrawPavementShoulder );
			PavementShoulderLine.SerializeOut( binStream );

			binStream.Write( DrawGraduation );
			GraduationText.SerializeOut( binStream );
			GraduationLine.SerializeOut( binStream );
			binStream.Write( GraduationMinimumClearance );

			binStream.Write( DrawProjectElevation );
			AxisLine.SerializeOut( binStream );
			AxisText.SerializeOut( binStream );

			binStream.Write( DrawLeaderLines );
			binStream.Write( ( int )LeaderLineType );
			binStream.Write( LeaderLineTopGap );
			binStream.Write( LeaderLineBottomGap );
			binStream.Write( LeaderLineInitialGap );
			LeaderLineText.SerializeOut( binStream );
			LeaderLineLine.SerializeOut( binStream );

			binStream.Write( DrawGrid );
			binStream.Write( GridInterval );
			GridLine.SerializeOut( binStream );
			binStream.Write( DrawGridMasterLines );
			binStream.Write( GridMasterLineInterval );
			GridMasterLine.SerializeOut( binStream );

			// Always written. Only a stream whose base version is 6 lacks this flag on reading.
			binStream.Write( DrawFrames );
			FramesSettings.SerializeOut( binStream );

			binStream.Write( SeparateElevationTexts );
			binStream.Write( SortPoints );

			binStream.Write( HorizontalScale );
			binStream.Write( VerticalScale );

			binStream.Write( DrawAreas );
			binStream.Write( DrawPartialVolumes );
			binStream.Write( DrawAccumulatedVolumes );
			binStream.Write( DrawScale );

			binStream.Write( ( int )GroupingSections );
			binStream.Write( SectionsPerSheet );
			binStream.Write( SheetHDisplacement );
			binStream.Write( SheetVDisplacement );
			binStream.Write( SectionSeparator );
			// BinaryWriter.Write(string) throws ArgumentNullException on null, so
			// SectionNamePrompt and TemplateLibraryName must be non-null when saving. The default
			// constructor sets both to strings.
			binStream.Write( SectionNamePrompt );

			binStream.Write( TemplateLibraryName );
			// Written in the default Guid string format, which the Guid string constructor in
			// SerializeIn accepts.
			binStream.Write( TemplateLibraryGuid.ToString() );

			TemplateGenericLine.SerializeOut( binStream );
			TemplatePlatformLine.SerializeOut( binStream );
			TemplateEmbankmentLine.SerializeOut( binStream );
			TemplateElementLine.SerializeOut( binStream );
			TemplatePavementLine.SerializeOut( binStream );
			TemplatePointLine.SerializeOut( binStream );
			TemplateMedianLine.SerializeOut( binStream );
			TemplateShoulderLine.SerializeOut( binStream );
			TemplateTemplateLine.SerializeOut( binStream );

			binStream.Write( ( int )Platform );

			SerializeColorOut( binStream, AxisColor );
			SerializeColorOut( binStream, BorderColor );
			SerializeColorOut( binStream, BorderShoulderColor );
			SerializeColorOut( binStream, SideColor );
			SerializeColorOut( binStream, BankColor );
			// Always written, because the class byte written here is above 4.
			SerializeColorOut( binStream, OffsetColor );
			SerializeColorOut( binStream, CutOffsetColor );
			SerializeColorOut( binStream, FillOffsetColor );
			SerializeColorOut( binStream, CrossSectionsColor );
			SerializeColorOut( binStream, BandColor );

			binStream.Write( BasicBorderWidth );

			binStream.Write( BandWidth );

			binStream.Write( LoadProjectPoints );
			// Always written, because class byte 7 is at least 3, the version from which
			// SerializeIn reads it.
			ProjectPoint.SerializeOut( binStream );
			binStream.Write( RemoveTerrainPoints );
			binStream.Write( CreateMandatoryLines );
			binStream.Write( DiferentiateCutAndFill );

			binStream.Write( ShowAxis );
			binStream.Write( ShowBorder );
			binStream.Write( ShowBorderShoulder );
			binStream.Write( ShowSide );
			binStream.Write( ShowBank );
			binStream.Write( ShowOffset );
			binStream.Write( ShowCrossSections );
			binStream.Write( ShowBand );
		}

		#endregion Serialization

		#region Functions

		/// <summary>
		/// Maps a template object kind to the colour of its style. Any value outside the listed
		/// cases throws InvalidEnumArgumentException.
		/// </summary>
		public Color GetTemplateColor( TemplateObject type ) {
			switch ( type ) {
				case TemplateObject.Generic:
					return TemplateGenericLine.Color;
				case TemplateObject.Embankment:
					return TemplateGenericLine.Color;
				case TemplateObject.Platform:
					return TemplatePlatformLine.Color;
				case TemplateObject.Element:
					return TemplateElementLine.Color;
				case TemplateObject.Pavement:
					return TemplatePavementLine.Color;
				// The point kind takes its colour from the point style's symbol properties, not
				// from a line colour.
				case TemplateObject.Point:
					return TemplatePointLine.SymbolProperties.Color;
				case TemplateObject.Median:
					return TemplateMedianLine.Color;
				case TemplateObject.Shoulder:
					return TemplateShoulderLine.Color;
				case TemplateObject.Template:
					return TemplateTemplateLine.Color;
			}

			throw new InvalidEnumArgumentException();
		}

		/// <summary>
		/// Returns the stored style object itself, so changes made through the result alter these
		/// settings. Values outside the six layer kinds throw InvalidEnumArgumentException.
		/// </summary>
		public CPLineProperties GetPavementLine( PavementLayerType type ) {
			switch ( type ) {
				case PavementLayerType.Generic:
					return PavementGenericLine;
				case PavementLayerType.Surface:
					return PavementSurfaceLine;
				case PavementLayerType.Base:
					return PavementBaseLine;
				case PavementLayerType.SubBase:
					return PavementSubBaseLine;
				case PavementLayerType.SubGrade:
					return PavementSubGradeLine;
				case PavementLayerType.Shoulder:
					return PavementShoulderLine;
			}

			throw new InvalidEnumArgumentException();
		}

		/// <summary>
		/// Visibility counterpart of GetPavementLine. It covers the same six layer kinds and throws
		/// on any other value.
		/// </summary>
		public bool ShowPavementLine( PavementLayerType type ) {
			switch ( type ) {
				case PavementLayerType.Generic:
					return DrawPavementGeneric;
				case PavementLayerType.Surface:
					return DrawPavementSurface;
				case PavementLayerType.Base:
					return DrawPavementBase;
				case PavementLayerType.SubBase:
					return DrawPavementSubBase;
				case PavementLayerType.SubGrade:
					return DrawPavementSubGrade;
				case PavementLayerType.Shoulder:
					return DrawPavementShoulder;
			}

			throw new InvalidEnumArgumentException();
		}

		/// <summary>
		/// Covers the same six cases as GetPavementLine, but a value outside them yields White
		/// instead of throwing.
		/// </summary>
		public Color GetPavementColor( PavementLayerType type ) {
			switch ( type ) {
				case PavementLayerType.Generic:
					return PavementGenericLine.Color;
				case PavementLayerType.Surface:
					return PavementSurfaceLine.Color;
				case PavementLayerType.Base:
					return PavementBaseLine.Color;
				case PavementLayerType.SubBase:
					return PavementSubBaseLine.Color;
				case PavementLayerType.SubGrade:
					return PavementSubGradeLine.Color;
				case PavementLayerType.Shoulder:
					return PavementShoulderLine.Color;
			}

			return Color.White;
		}

		#endregion Functions

		#region Static functions

		/// <summary>
		/// Builds display names for LeaderLineType from SettingsStrings. The count check compares
		/// against the number of enum members, so adding a member to LeaderLineType without a line
		/// here makes every call throw.
		/// </summary>
		public static Dictionary<LeaderLineType, string> FillLeaderLineTypeList() {
			Dictionary<LeaderLineType, string> list = new Dictionary<LeaderLineType, string>();

			list.Add( LeaderLineType.Horizontal, SettingsStrings.Horizontal );
			list.Add( LeaderLineType.Vertical, SettingsStrings.Vertical );

			if ( Enum.GetValues( typeof( LeaderLineType ) ).Length != list.Count )
				throw new Exception( "A string is missing in the dictionary" );

			return list;
		}

		/// <summary>
		/// Same pattern for SectionGroupingType, with three entries. A new grouping member needs
		/// its string added here, or the count check throws on every call.
		/// </summary>
		public static Dictionary<SectionGroupingType, string> FillSectionGroupingTypeList() {
			Dictionary<SectionGroupingType, string> list = new Dictionary<SectionGroupingType, string>();

			list.Add( SectionGroupingType.AllTogether, SettingsStrings.AllTogether );
			list.Add( SectionGroupingType.OnePerLayer, SettingsStrings.OnePerLayer );
			list.Add( SectionGroupingType.SheetDivision, SettingsStrings.SheetDivision );

			if ( Enum.GetValues( typeof( SectionGroupingType ) ).Length != list.Count )
				throw new Exception( "A string is missing in the dictionary" );

			return list;
		}

		#endregion Static functions
	}
}
