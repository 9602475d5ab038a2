namespace CPGraphic.Document.Settings {
	#region using directives

	using SysaNix;
	using TortaTix.General;
	using CPGraphic.Font;
	using CPGraphic.Pattern;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;

	#endregion using directives

	/// <summary>
	/// Drawing settings of a vertical profile: sheet, grid, graduation, PIV marks and title frames.
	/// Distances are paper metres, as in CPSectionSettings.
	/// </summary>
	public class CPVerticalSettings : CPObject {
		#region Properties

		public CPRoadSettings ParentSettings {
			get {
				return ( CPRoadSettings )Parent;
			}
			set {
				Parent = value;
			}
		}

		public bool DrawSheet { get; set; }

		public bool DrawGraduation { get; set; }

		public bool DrawGraduationMarks { get; set; }

		public bool DrawGraduationTexts { get; set; }

		public bool DrawGrid { get; set; }

		public bool DrawGridMasterLines { get; set; }

		public bool DrawPiv { get; set; }

		public bool DrawVerticalLines { get; set; }

		public bool DrawHorizontalNotables { get; set; }

		public bool DrawFrames { get; set; }

		public double HorizontalScale { get; set; }

		public double VerticalScale { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double GridInterval { get; set; }

		public double GraduationMarkInterval { get; set; }

		public double GraduationTextsInterval { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double PivSize { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double VSeparator { get; set; }

		// Greatest height of a mounted profile drawing (DlgMountingVerticalProfile); kept in memory only, the
		// stream layout below stays as it is. PositiveInfinity: no limit.
		[TypeConverter(typeof(CPDimensionConverter))]
		public double MaximumHeight { get; set; } = double.PositiveInfinity;

		[TypeConverter(typeof(CPDimensionConverter))]
		public double SheetHDisplacement { get; set; }

		[TypeConverter(typeof(CPDimensionConverter))]
		public double SheetVDisplacement { get; set; }

		public int GridMasterLineInterval { get; set; }

		public CPLineProperties TerrainProfileLine { get; set; }

		public CPLineProperties SimpleLeftGradeProfileLine { get; set; }

		public CPLineProperties GraduationLine { get; set; }

		public CPLineProperties GridLine { get; set; }

		public CPLineProperties GridMasterLine { get; set; }

		public CPLineProperties PivLine { get; set; }

		public CPLineProperties VerticalLine { get; set; }

		[CPTextProperties( false, false, false )]
		public CPTextProperties GraduationFont { get; set; }

		[CPTextProperties( false, false, false )]
		public CPTextProperties PivFont { get; set; }

		public CPVerticalFramesSettings FramesSettings { get; set; }

		#endregion Properties

		public CPVerticalSettings( CPRoadSettings parentSettings, CPVerticalSettings settings = null )
			: base( ObjectType.Undefined, 1 ) {
			ParentSettings = parentSettings;
			CPDrawingSettings drg = parentSettings.ParentSettings.DrawingSettings;

			if ( settings != null ) {
				DrawSheet = settings.DrawSheet;
				DrawGraduation = settings.DrawGraduation;
				DrawGraduationMarks = settings.DrawGraduationMarks;
				DrawGraduationTexts = settings.DrawGraduationTexts;
				DrawGrid = settings.DrawGrid;
				DrawGridMasterLines = settings.DrawGridMasterLines;
				DrawPiv = settings.DrawPiv;
				DrawVerticalLines = settings.DrawVerticalLines;
				DrawHorizontalNotables = settings.DrawHorizontalNotables;
				DrawFrames = settings.DrawFrames;
				HorizontalScale = settings.HorizontalScale;
				VerticalScale = settings.VerticalScale;
				GridInterval = settings.GridInterval;
				GraduationMarkInterval = settings.GraduationMarkInterval;
				GraduationTextsInterval = settings.GraduationTextsInterval;
				PivSize = settings.PivSize;
				VSeparator = settings.VSeparator;
				MaximumHeight = settings.MaximumHeight;
				SheetHDisplacement = settings.SheetHDisplacement;
				SheetVDisplacement = settings.SheetVDisplacement;
				GridMasterLineInterval = settings.GridMasterLineInterval;
				TerrainProfileLine = new CPLineProperties( settings.TerrainProfileLine, drg );
				SimpleLeftGradeProfileLine = new CPLineProperties( settings.SimpleLeftGradeProfileLine, drg );
				GraduationLine = new CPLineProperties( settings.GraduationLine, drg );
				GridLine = new CPLineProperties( settings.GridLine, drg );
				GridMasterLine = new CPLineProperties( settings.GridMasterLine, drg );
				PivLine = new CPLineProperties( settings.PivLine, drg );
				VerticalLine = new CPLineProperties( settings.VerticalLine, drg );
				GraduationFont = new CPTextProperties( settings.GraduationFont );
				PivFont = new CPTextProperties( settings.PivFont );
				FramesSettings = new CPVerticalFramesSettings( settings.FramesSettings, this );
			} else {
				CPPatternLine patternLine = drg.PatternCollection.Get( new System.Guid( "2933fdf4-2a38-102f-8ea9-9b54d11b1517" ) );

				DrawSheet = true;
				DrawGraduation = true;
				DrawGraduationMarks = true;
				DrawGraduationTexts = true;
				DrawGrid = false;
				DrawGridMasterLines = false;
				DrawPiv = true;
				DrawVerticalLines = true;
				DrawHorizontalNotables = true;
				DrawFrames = true;
				HorizontalScale = 1000;
				VerticalScale = 100;
				GridInterval = 0.01;
				GraduationMarkInterval = 1;
				GraduationTextsInterval = 5;
				PivSize = 0.01;
				VSeparator = 0.02;
				SheetHDisplacement = 0.01;
				SheetVDisplacement = 0.01;
				GridMasterLineInterval = 5;
				TerrainProfileLine = new CPLineProperties( Color.White, patternLine );
				SimpleLeftGradeProfileLine = new CPLineProperties( Color.Green, patternLine );
				GraduationLine = new CPLineProperties( Color.White, patternLine );
				GridLine = new CPLineProperties( Color.LightGray, patternLine );
				GridMasterLine = new CPLineProperties( Color.DarkRed, patternLine );
				PivLine = new CPLineProperties( Color.Red, patternLine );
				VerticalLine = new CPLineProperties( Color.White, patternLine );
				GraduationFont = new CPTextProperties();
				PivFont = new CPTextProperties();
				FramesSettings = new CPVerticalFramesSettings( this );
			}
		}

		public virtual void SerializeIn( BinaryReader binStream, CPGraphDoc graphDoc = null ) {
			base.SerializeIn( binStream );
			if ( Version == 1 ) {
				CPDrawingSettings drg = ParentSettings.ParentSettings.DrawingSettings;

				DrawSheet = binStream.ReadBoolean();
				DrawGraduation = binStream.ReadBoolean();
				DrawGraduationMarks = binStream.ReadBoolean();
				DrawGraduationTexts = binStream.ReadBoolean();
				DrawGrid = binStream.ReadBoolean();
				DrawGridMasterLines = binStream.ReadBoolean();
				DrawPiv = binStream.ReadBoolean();
				DrawVerticalLines = binStream.ReadBoolean();
				DrawHorizontalNotables = binStream.ReadBoolean();
				DrawFrames = binStream.ReadBoolean();
				HorizontalScale = binStream.ReadDouble();
				VerticalScale = binStream.ReadDouble();
				GridInterval = binStream.ReadDouble();
				GraduationMarkInterval = binStream.ReadDouble();
				GraduationTextsInterval = binStream.ReadDouble();
				PivSize = binStream.ReadDouble();
				VSeparator = binStream.ReadDouble();
				SheetHDisplacement = binStream.ReadDouble();
				SheetVDisplacement = binStream.ReadDouble();
				GridMasterLineInterval = binStream.ReadInt32();
				TerrainProfileLine.SerializeIn( binStream, drg.PatternCollection );
				SimpleLeftGradeProfileLine.SerializeIn( binStream, drg.PatternCollection );
				GraduationLine.SerializeIn( binStream, drg.PatternCollection );
				GridLine.SerializeIn( binStream, drg.PatternCollection );
				GridMasterLine.SerializeIn( binStream, drg.PatternCollection );
				PivLine.SerializeIn( binStream, drg.PatternCollection );
				VerticalLine.SerializeIn( binStream, drg.PatternCollection );
				GraduationFont.SerializeIn( binStream );
				PivFont.SerializeIn( binStream );
				FramesSettings.SerializeIn( binStream );
			}
		}

		public override void SerializeOut( BinaryWriter binStream ) {
			base.SerializeOut( binStream );
			binStream.Write( DrawSheet );
			binStream.Write( DrawGraduation );
			binStream.Write( DrawGraduationMarks );
			binStream.Write( DrawGraduationTexts );
			binStream.Write( DrawGrid );
			binStream.Write( DrawGridMasterLines );
			binStream.Write( DrawPiv );
			binStream.Write( DrawVerticalLines );
			binStream.Write( DrawHorizontalNotables );
			binStream.Write( DrawFrames );
			binStream.Write( HorizontalScale );
			binStream.Write( VerticalScale );
			binStream.Write( GridInterval );
			binStream.Write( GraduationMarkInterval );
			binStream.Write( GraduationTextsInterval );
			binStream.Write( PivSize );
			binStream.Write( VSeparator );
			binStream.Write( SheetHDisplacement );
			binStream.Write( SheetVDisplacement );
			binStream.Write( GridMasterLineInterval );
			TerrainProfileLine.SerializeOut( binStream );
			SimpleLeftGradeProfileLine.SerializeOut( binStream );
			GraduationLine.SerializeOut( binStream );
			GridLine.SerializeOut( binStream );
			GridMasterLine.SerializeOut( binStream );
			PivLine.SerializeOut( binStream );
			VerticalLine.SerializeOut( binStream );
			GraduationFont.SerializeOut( binStream );
			PivFont.SerializeOut( binStream );
			FramesSettings.SerializeOut( binStream );
		}
	}
}
