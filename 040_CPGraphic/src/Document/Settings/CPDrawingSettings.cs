using SysaNix;
using CPGraphic.Attribute;
using CPGraphic.Font;
using CPGraphic.Pattern;
using CPGraphic.Style;
using CPGraphic.Symbol;
using System;
using System.Drawing;
using System.IO;

namespace CPGraphic.Document.Settings
{
	/// <summary>
	/// Class to hold all these <c>CPDrawingSettings</c> settings that deal directly with graphic drawing process
	/// </summary>
	/// <seealso cref="SysaNix.CPObject" />
	public class CPDrawingSettings : CPObject
	{
		/// <summary>
		/// Also builds the collections, which take this object as their owner, so other settings
		/// groups can look up patterns and symbols from here.
		/// </summary>
		public CPDrawingSettings(CPSettings parentSettings)
			: base(ObjectType.Undefined, 1)
		{
			ParentSettings = parentSettings;

            ViewBackColor = Color.Black;
            ViewSelColor = Color.Magenta;
            BlipColor = Color.Cyan;
            AlphaColorForLinks = 100;
            ShowArcBall = true;
            ShowAxes = true;
            Scale = 1000;
            VectorFonts = new CPFontVectorCollection();
            LineDimensionDisplay = LineDimensionDisplay.None;
            CurveDimensionDisplay = CurveDimensionDisplay.None;
            AngularId = AngularId.Variable;
            RadiusDimension = 20;
            AzimuthDimensionPrompt = SettingsStrings.promptAz;
            DistanceDimensionPrompt = SettingsStrings.promptDist;
            AngleDimensionPrompt = SettingsStrings.promptAngle;
            DevelopmentDimensionPrompt = SettingsStrings.promptDist;
            RadiusDimensionPrompt = SettingsStrings.promptRadius;
            ShowDimensionUnity = true;
            DynamicDimension = false;
            DimensionFont = new CPTextProperties();
            AreaNotation = AreaNotation.SquareMeters;
            ShowAreaValue = true;
            ShowAreaUnity = true;
            AreaPrompt = SettingsStrings.promptArea;
            ShowPerimeterValue = true;
            ShowPerimeterUnity = true;
            PerimeterPrompt = SettingsStrings.promptPerimeter;
            AreaFont = new CPTextProperties();
            AngularSystem = AngularSystem.Azimuth;
            FollowLayer = false;
            UseFilter = false;
            AutomaticConnection = true;
            CreateLayerByDescription = false;

            //create a default object for collections and attributes
            SymbolCollection = new CPSymbolCollection(this);
            PatternCollection = new CPPatternLineCollection(this);
            AttributeContainer = new CPAttributeContainer(this);
            StyleCollection = new CPStyleCollection(this);
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="parentObject"></param>
		/// <param name="settings"></param>
		public CPDrawingSettings(CPSettings parentObject, CPDrawingSettings settings)
		: this(parentObject)
		{
			//we use memory serialization to create a clone of this object
			MemoryStream ms = new MemoryStream();
			// The copy constructor runs this(parentObject) first, so every nested object already
			// exists for SerializeIn to fill in. The resulting copy is as complete as the
			// serialized format: anything SerializeOut does not write keeps its default value.
			BinaryWriter wBinStream = new BinaryWriter(ms);
			settings.SerializeOut(wBinStream);
			wBinStream.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			BinaryReader rBinStream = new BinaryReader(ms);
			SerializeIn(rBinStream);
			rBinStream.Close();
		}

		/// <summary>
		/// Parent settings
		/// </summary>
		public CPSettings ParentSettings
		{
			get { return (CPSettings)Parent; }
			set { Parent = value; }
		}

		/// <summary>
		/// Attributes definition
		/// </summary>
		public CPAttributeContainer AttributeContainer { get; set; }

		/// <summary>
		/// Styles definition
		/// </summary>
		public CPStyleCollection StyleCollection { get; set; }

		/// <summary>
		/// Symbol definition
		/// </summary>
		public CPSymbolCollection SymbolCollection { get; set; }

		/// <summary>
		/// Pattern definition
		/// </summary>
		public CPPatternLineCollection PatternCollection { get; set; }

		/// <summary>
		/// Vector fonts definition
		/// </summary>
		public CPFontVectorCollection VectorFonts { get; set; }

		#region View

		/// <summary>
		/// Cursor color
		/// </summary>
		public CursorColor CursorColor { get; set; }

		/// <summary>
		/// Background view color
		/// </summary>
		public Color ViewBackColor { get; set; }

		/// <summary>
		/// Background view color for selected entities
		/// </summary>
		public Color ViewSelColor { get; set; }

		/// <summary>
		/// Blip color for selected entities
		/// </summary>
		public Color BlipColor { get; set; }

		/// <summary>
		/// Show arc ball defaults
		/// </summary>
		public bool ShowArcBall { get; set; }

		/// <summary>
		/// Show axes defaults
		/// </summary>
		public bool ShowAxes { get; set; }

		/// <summary>
		/// Follow layer
		/// </summary>
		public bool FollowLayer { get; set; }

		/// <summary>
		/// Use subcategory filtering
		/// </summary>
		public bool UseFilter { get; set; }

		#endregion View

		/// <summary>
		/// Scale default
		/// </summary>
		public int Scale { get; set; }

		/// <summary>
		/// Alpha color for weblinks
		/// </summary>
		public double AlphaColorForLinks { get; set; }

		#region Dimension

		/// <summary>
		/// Line dimension definition
		/// </summary>
		public LineDimensionDisplay LineDimensionDisplay { get; set; }

		/// <summary>
		/// Curve dimensioning definition
		/// </summary>
		public CurveDimensionDisplay CurveDimensionDisplay { get; set; }

		/// <summary>
		/// Angular prompt
		/// </summary>
		public AngularId AngularId { get; set; }

		/// <summary>
		/// Radius dimensions
		/// </summary>
		public double RadiusDimension { get; set; }

		/// <summary>
		/// Azimuth prompt
		/// </summary>
		public string AzimuthDimensionPrompt { get; set; }

		/// <summary>
		/// Distance prompt
		/// </summary>
		public string DistanceDimensionPrompt { get; set; }

		/// <summary>
		/// Angle prompt
		/// </summary>
		public string AngleDimensionPrompt { get; set; }

		/// <summary>
		/// La unidad del Desarrollo
		/// </summary>
		public string DevelopmentDimensionPrompt { get; set; }

		/// <summary>
		/// Radius prompt
		/// </summary>
		public string RadiusDimensionPrompt { get; set; }

		/// <summary>
		/// Show dimension unit
		/// </summary>
		public bool ShowDimensionUnity { get; set; }

		/// <summary>
		/// Settings del texto de la Cota
		/// </summary>
		[CPTextPropertiesAttribute(false, false, false)]
		public CPTextProperties DimensionFont { get; set; }

		/// <summary>
		/// Dynamic dimension
		/// </summary>
		public bool DynamicDimension { get; set; }

		#endregion Dimension

		#region Area

		/// <summary>
		/// Area notation
		/// </summary>
		public AreaNotation AreaNotation { get; set; }

		/// <summary>
		/// Show area value
		/// </summary>
		public bool ShowAreaValue { get; set; }

		/// <summary>
		/// Show perimeter value
		/// </summary>
		public bool ShowPerimeterValue { get; set; }

		/// <summary>
		/// Area prompt
		/// </summary>
		public string AreaPrompt { get; set; }

		/// <summary>
		/// Perimeter prompt
		/// </summary>
		public string PerimeterPrompt { get; set; }

		/// <summary>
		/// Show area unity
		/// </summary>
		public bool ShowAreaUnity { get; set; }

		/// <summary>
		/// Show perimeter unity
		/// </summary>
		public bool ShowPerimeterUnity { get; set; }

		/// <summary>
		/// Area text settings
		/// </summary>
		[CPTextPropertiesAttribute(false, false, false)]
		public CPTextProperties AreaFont { get; set; }

		#endregion Area

		/// <summary>
		/// Angular system
		/// </summary>
		public AngularSystem AngularSystem { get; set; }

		/// <summary>
		/// Create closed line when the first and last stakeout point are very close (less than 1cm)
		/// </summary>
		public bool AutomaticConnection { get; set; }

		/// <summary>
		/// Automatically create a new layer according to the element description
		/// </summary>
		public bool CreateLayerByDescription { get; set; }

		/// <summary>
		/// Serialize in this instance
		/// </summary>
		/// <param name="binStream"></param>
		public override void SerializeIn(BinaryReader binStream)
		{
			// The Version read by the base header decides which optional blocks follow. The order
			// must match SerializeOut exactly.
			base.SerializeIn(binStream);

			if (Version >= Versions.V1)
			{
				CursorColor = (CursorColor)binStream.ReadInt32();
				ViewBackColor = SerializeColorIn(binStream);
				ViewSelColor = SerializeColorIn(binStream);
				BlipColor = SerializeColorIn(binStream);
				Scale = binStream.ReadInt32();

				// Streams of version V2 and earlier have two extra ints after Scale. They are read
				// only to keep the stream aligned, and their values are discarded.
				if (Version <= Versions.V2)
				{
					binStream.ReadInt32();
					binStream.ReadInt32();
				}

				ShowArcBall = binStream.ReadBoolean();
				ShowAxes = binStream.ReadBoolean();
				FollowLayer = binStream.ReadBoolean();
				UseFilter = binStream.ReadBoolean();
				AlphaColorForLinks = binStream.ReadDouble();
				LineDimensionDisplay = (LineDimensionDisplay)binStream.ReadInt32();
				CurveDimensionDisplay = (CurveDimensionDisplay)binStream.ReadInt32();
				AngularId = (AngularId)binStream.ReadInt32();
				RadiusDimension = binStream.ReadDouble();
				AzimuthDimensionPrompt = binStream.ReadString();
				DistanceDimensionPrompt = binStream.ReadString();
				AngleDimensionPrompt = binStream.ReadString();
				DevelopmentDimensionPrompt = binStream.ReadString();
				RadiusDimensionPrompt = binStream.ReadString();
				ShowDimensionUnity = binStream.ReadBoolean();
				DimensionFont.SerializeIn(binStream);
				AreaNotation = (AreaNotation)binStream.ReadInt32();
				ShowAreaValue = binStream.ReadBoolean();
				ShowPerimeterValue = binStream.ReadBoolean();
				AreaPrompt = binStream.ReadString();
				PerimeterPrompt = binStream.ReadString();
				ShowAreaUnity = binStream.ReadBoolean();
				ShowPerimeterUnity = binStream.ReadBoolean();
				AreaFont.SerializeIn(binStream);
				AngularSystem = (AngularSystem)binStream.ReadInt32();
				AutomaticConnection = binStream.ReadBoolean();
				CreateLayerByDescription = binStream.ReadBoolean();

				// The collections are read after the text properties and before the versioned
				// trailer, in the same order as they are written.
				SymbolCollection.SerializeIn(binStream);
				PatternCollection.SerializeIn(binStream);
				AttributeContainer.SerializeIn(binStream);
				StyleCollection.SerializeIn(binStream);


				// Version-specific trailing values: V2 adds two ints and V4 adds one boolean. They
				// are skipped so the reader stays aligned.
				if (Version == Versions.V2)
				{
					binStream.ReadInt32();
					binStream.ReadInt32();
				}

				if (Version == Versions.V4)
				{
					binStream.ReadBoolean();
				}

				// DynamicDimension exists only from V6 on; older streams keep the constructor
				// default of false.
				if (Version >= Versions.V6)
				{
					DynamicDimension = binStream.ReadBoolean();
				}
			}
		}

		/// <summary>
		/// Serialize out this instance
		/// </summary>
		/// <param name="binStream"></param>
		public override void SerializeOut(BinaryWriter binStream)
		{
			// The version is forced before the header is written, so every save uses the V6 layout
			// that SerializeIn expects.
			Version = Versions.V6;

			base.SerializeOut(binStream);

            //view
			binStream.Write((int)CursorColor);
			SerializeColorOut(binStream, ViewBackColor);
			SerializeColorOut(binStream, ViewSelColor);
			SerializeColorOut(binStream, BlipColor);
			binStream.Write(Scale);
			binStream.Write(ShowArcBall);
			binStream.Write(ShowAxes);
			binStream.Write(FollowLayer);
			binStream.Write(UseFilter);
			binStream.Write(AlphaColorForLinks);
            
            //dimension
			binStream.Write((int)LineDimensionDisplay);
			binStream.Write((int)CurveDimensionDisplay);
			binStream.Write((int)AngularId);
			binStream.Write(RadiusDimension);
			binStream.Write(AzimuthDimensionPrompt);
			binStream.Write(DistanceDimensionPrompt);
			binStream.Write(AngleDimensionPrompt);
			binStream.Write(DevelopmentDimensionPrompt);
			binStream.Write(RadiusDimensionPrompt);
			binStream.Write(ShowDimensionUnity);
			DimensionFont.SerializeOut(binStream);

			//area
			binStream.Write((int)AreaNotation);
			binStream.Write(ShowAreaValue);
			binStream.Write(ShowPerimeterValue);
			binStream.Write(AreaPrompt);
			binStream.Write(PerimeterPrompt);
			binStream.Write(ShowAreaUnity);
			binStream.Write(ShowPerimeterUnity);
			AreaFont.SerializeOut(binStream);

			//Other settings
			binStream.Write((int)AngularSystem);
			binStream.Write(AutomaticConnection);
			binStream.Write(CreateLayerByDescription);

			//Attributes
			SymbolCollection.SerializeOut(binStream);
			PatternCollection.SerializeOut(binStream);
			AttributeContainer.SerializeOut(binStream);
			StyleCollection.SerializeOut(binStream);

			//dynamic dimension
			binStream.Write(DynamicDimension);
		}
	}
}
