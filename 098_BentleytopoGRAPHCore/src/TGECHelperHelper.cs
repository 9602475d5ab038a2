/*
 * Provides helpers for attaching EC data to MicroStation elements. The constants name the EC
 * classes and properties of the topoGRAPH schema. The methods create instances keyed to an
 * element, write string property values through a ChangeSet that PersistenceService commits,
 * resolve an instance ID back to its element, and find instances already on an element.
 * SetTopographTypeConverters binds named extended types, with type converters and in two cases a
 * WinForms editor, to style, text-style, line-template, angle and color properties so the EC
 * property pane can edit them.
 */
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Repository;
using Bentley.MstnPlatformNET;
using Bentley.DGNECPlugin;
using Bentley.EC.Persistence;
using Bentley.ECObjects.XML;
using Bentley.Interop.MicroStationDGN;
using Bentley.ECObjects.UI;
using Bentley.ECObjects;
using Bentley.EC;
using Bentley.DGNECPlugin.Common;
using Bentley.Geometry;

namespace Bentley.topoGRAPH.Core
{	
	public partial class TGECHelper
	{
		/// <summary>
		/// Property names shared by several classes below: Sheet, Point, Ramp, Table and
		/// GraphicScale each read Style and some read TextStyle and LineTemplate from here, so a
		/// rename must match every class in the schema.
		/// </summary>
		public const string EC_PROP_STYLE               = "Style";		
		/// <summary>
		/// The value is "Color", not "Type"; EC lookups use the value, so callers reading a color
		/// property go through this name.
		/// </summary>
		public const string EC_PROP_TYPE                = "Color";
		public const string EC_PROP_LINETEMPLATE        = "LineTemplate";
		public const string EC_PROP_TEXTSTYLE           = "TextStyle";
		/// <summary>
		/// Margin property names, given per side so each side can be read or written on its own.
		/// </summary>
		public const string EC_PROP_BOTTOMMARGIN        = "BottomMargin";
		public const string EC_PROP_LEFTMARGIN          = "LeftMargin";
		public const string EC_PROP_RIGHTMARGIN         = "RightMargin";
		public const string EC_PROP_TOPMARGIN           = "TopMargin";

		/// <summary>
		/// Ramp class name and its own properties; Style and LineTemplate for Ramp come from the
		/// shared names above.
		/// </summary>
		public const string ECRAMP_CLASS                = "Ramp";		
		/// <summary>
		/// Looked up in SetTopographTypeConverters to bind RampTypeConverter.
		/// </summary>
		public const string ECRAMP_PROP_TYPE            = "Type";
		public const string ECRAMP_PROP_SPACE           = "Space";
		public const string ECRAMP_PROP_MAJORLINE       = "MajorLine";
		public const string ECRAMP_PROP_MINORLINE       = "MinorLine";

		#region Classe TGPoint

		// Classe Point do EC		
		public const string ECPOINT_CLASS                              = "Point";		
		/// <summary>
		/// Point properties are grouped by label (name, description, elevation): each has a show
		/// flag, horizontal and vertical displacement and a style.
		/// </summary>
		public const string ECPOINT_PROP_NAME                          = "Name";
		public const string ECPOINT_PROP_SHOWNAME                      = "ShowName";
		public const string ECPOINT_PROP_NAMEHORIZONTALDISPLACEMENT    = "NameHorizontalDisplacement";
		public const string ECPOINT_PROP_NAMEVERTICALDISPLACEMENT      = "NameVerticalDisplacement";
		public const string ECPOINT_PROP_NAMESTYLE                     = "NameStyle";
		public const string ECPOINT_PROP_DESCRIPTION                   = "Description";
		public const string ECPOINT_PROP_SHOWDESCRIPTION               = "ShowDescription";
		public const string ECPOINT_PROP_DESCRIPTIONHORIZONTALDISPLACEMENT = "DescriptionHorizontalDisplacement";
		public const string ECPOINT_PROP_DESCRIPTIONVERTICALDISPLACEMENT   = "DescriptionVerticalDisplacement";
		public const string ECPOINT_PROP_DESCRIPTIONSTYLE                  = "DescriptionStyle";
		public const string ECPOINT_PROP_ELEVATION                     = "Elevation";
		public const string ECPOINT_PROP_SHOWELEVATION                 = "ShowElevation";
		public const string ECPOINT_PROP_ELEVATIONHORIZONTALDISPLACEMENT = "ElevationHorizontalDisplacement";
		public const string ECPOINT_PROP_ELEVATIONVERTICALDISPLACEMENT   = "ElevationVerticalDisplacement";
		/// <summary>
		/// Elevation adds decimal places and a separator for formatting the displayed number.
		/// </summary>
		public const string ECPOINT_PROP_ELEVATIONDECIMALPLACES        = "ElevationDecimalPlaces";
		public const string ECPOINT_PROP_ELEVATIONSEPARATOR            = "ElevationSeparator";
		public const string ECPOINT_PROP_ELEVATIONSTYLE                = "ElevationStyle";
		/// <summary>
		/// Symbol properties; SymbolShape and SymbolColor get custom converters in
		/// SetTopographTypeConverters.
		/// </summary>
		public const string ECPOINT_PROP_SHOWSYMBOL                    = "ShowSymbol";
		public const string ECPOINT_PROP_SYMBOLSHAPE                   = "SymbolShape";
		public const string ECPOINT_PROP_SYMBOLSCALE                   = "SymbolScale";
		public const string ECPOINT_PROP_SYMBOLROTATION                = "SymbolRotation";
		public const string ECPOINT_PROP_SYMBOLCOLOR                   = "SymbolColor";		

		#endregion

		// Classe Sheet
		public const string ECSHEET_CLASS               = "Sheet";
		/// <summary>
		/// Rotation is edited through AngleConverter once SetTopographTypeConverters has run.
		/// </summary>
		public const string ECSHEET_PROP_ROTATION       = "Rotation";
		/// <summary>
		/// MeshType is bound to SheetMeshTypeTypeConverter; the mesh value strings are defined
		/// further down.
		/// </summary>
		public const string ECSHEET_PROP_MESHTYPE       = "MeshType";		
		public const string ECSHEET_PROP_SHOWMESH       = "ShowMesh";
		public const string ECSHEET_PROP_MESHCROSSSIZE  = "MeshCrossSize";
		public const string ECSHEET_PROP_VERTICALLABEL  = "VerticalLabel";
		public const string ECSHEET_PROP_HORIZONTALLABEL= "HorizontalLabel";
		/// <summary>
		/// One visibility flag per sheet side, matching the margin property names.
		/// </summary>
		public const string ECSHEET_PROP_SHOWBOTTOM     = "ShowBottom";
		public const string ECSHEET_PROP_SHOWLEFT       = "ShowLeft";
		public const string ECSHEET_PROP_SHOWRIGHT      = "ShowRight";
		public const string ECSHEET_PROP_SHOWTOP        = "ShowTop";

		// Classe Table		
		public const string ECTABLE_CLASS               = "Table";
		/// <summary>
		/// Table-only flags; the Table class also reads Style, TextStyle and LineTemplate from the
		/// shared names.
		/// </summary>
		public const string ECTABLE_PROP_SHOWGRID       = "ShowGrid";
		public const string ECTABLE_PROP_SHOWCOLUMNTITLE= "ShowColumnTitle";		

		// Classe GraphicScale
		public const string ECGRASCALE_CLASS             = "GraphicScale";		
		/// <summary>
		/// FillColor gets the same color converter and editor as the point SymbolColor.
		/// </summary>
		public const string ECGRASCALE_PROP_FILLCOLOR    = "FillColor";
		public const string ECGRASCALE_PROP_WIDTH        = "Width";
		public const string ECGRASCALE_PROP_HEIGHT       = "Height";		

        // Classe Parcel
        public const string ECPARCEL_CLASS               = "Parcel";
        /// <summary>
        /// Parcel and Lot both use "Name", yet each has its own constant so the two classes can be
        /// changed separately.
        /// </summary>
        public const string ECPARCEL_PROP_NAME           = "Name";

        // Classe Lot
        public const string ECLOT_CLASS                  = "Lot";
        public const string ECLOT_PROP_NAME              = "Name";
        /// <summary>
        /// Lot measurement and grouping properties, written and read by name as strings through the
        /// helpers below.
        /// </summary>
        public const string ECLOT_PROP_AREA              = "Area";
        public const string ECLOT_PROP_PERIMETER         = "Perimeter";
        public const string ECLOT_PROP_BLOCK             = "Block";

		// Values
        public const string EC_BORDER_MESH               = "Borda";
        /// <summary>
        /// These are property values, not property names: the three mesh value strings, next to
        /// MeshType.
        /// </summary>
        public const string EC_LINES_MESH                = "Linhas";
        public const string EC_CROSS_MESH                = "Cruzeta";

		/// <summary>
		/// Value strings for the two ramp kinds, next to the Ramp Type property.
		/// </summary>
		public const string EC_RAMP_HEAD                 = "Crista";
		public const string EC_RAMP_FOOT                 = "Pé";

        #region Methods



        /// <summary>
        /// Resolves the model's DgnModelRef pointer and hands off to the pointer overload, so the
        /// same null and missing-class rules apply.
        /// </summary>
        public static unsafe IECInstance CreateECInstance( RepositoryConnection ecConnection, IECSchema ecSchema, string ecClassName, ITGModel model, uint elementId )
        {
            return CreateECInstance( ecConnection, ecSchema, ecClassName, model.GetModelRef(), elementId );
        }

        /// <summary>
        /// Builds a new, unsaved instance of the named class whose InstanceId points at the
        /// element, so a later commit attaches it to that element.
        /// </summary>
        public static unsafe IECInstance CreateECInstance( RepositoryConnection ecConnection, IECSchema ecSchema, string ecClassName, Bentley.Ustn.DgnModelRef* modelRef, uint elementId )
        {
            // Returns null instead of throwing when the connection, schema, class name or model
            // ref is null; callers must check for null.
            if( ecConnection != null && ecSchema != null && ecClassName != null && modelRef != null )
            {
                IECClass ecClass = ecSchema[ecClassName];
                // A class name absent from the schema is an error, not a null result, so a
                // misspelled constant surfaces at once.
                if( ecClass == null )
                {
                    throw new ECObjectsException( String.Format( "Could not find the EC class '{0}' in the EC Schema.", ecClassName ) );
                }
                IECInstance instance = ecClass.CreateInstance();
                // The partial instance ID joins the connection, the model-ref pointer and the
                // element ID; the same pair is what TryGetElement later gets back from an instance
                // ID.
                instance.InstanceId = DgnECPersistence.CreatePartialInstanceId( ecConnection, new IntPtr(modelRef), elementId);
                return instance;
            }

            return null;
        }

        /// <summary>
        /// Takes the model ref and ID from an existing element object; the ID is cast to uint to
        /// fit the pointer overload.
        /// </summary>
        public static unsafe IECInstance CreateECInstance( RepositoryConnection ecConnection, IECSchema ecSchema, string ecClassName, Bentley.Internal.MicroStation.Elements.Element element )
        {
            return CreateECInstance(ecConnection, ecSchema, ecClassName, (Bentley.Ustn.DgnModelRef*)(void*)element.DgnModelRefP, (uint)element.ElementID );
        }

        /// <summary>
        /// Each row of properties is one pair, column 0 the property name and column 1 its value as
        /// text; e.g. {{"Name","P1"},{"ShowName","True"}} gives two SetAsString calls. Nothing is
        /// committed here.
        /// </summary>
        public static void SetECProperties( IECInstance ecInstance, RepositoryConnection ecConnection, string[,] properties, ChangeSet changeSet )
        {
            int nrOfProperties = properties.GetLength( 0 );
            // The column count is checked before the change set is touched, so a malformed array
            // leaves the change set unchanged.
            if( properties.GetLength( 1 ) != 2 )
            {
                throw new ArgumentException( "Properties array is formatted incorrectly." );
            }

            // The instance is registered as modified before its values change, so the values set
            // next are part of this change set.
            changeSet.Add( ecInstance, ChangeSetElementState.Modified_BeginOnly );
            for( int i = 0; i < nrOfProperties; ++i )
            {
                // Set the names
                ecInstance.SetAsString( properties[i,0], properties[i,1] );	
            }            		
        }

        /// <summary>
        /// Wraps the array overload with its own ChangeSet and commits it at once, so every row is
        /// written in one commit.
        /// </summary>
        public static void SetECProperties( IECInstance ecInstance, RepositoryConnection ecConnection, string[,] properties )
        {
            PersistenceService persistenceService = PersistenceServiceFactory.GetService();
            
            ChangeSet changeSet = new ChangeSet();

            SetECProperties( ecInstance, ecConnection, properties, changeSet );

            // The commit goes through the caller's connection; if it throws, the values already
            // set stay on the in-memory instance.
            persistenceService.CommitChangeSet( ecConnection, changeSet );
        }

        /// <summary>
        /// Same as the array overload but takes pairs, e.g. new
        /// KeyValuePair&lt;string,string&gt;("Name","P1"), and commits straight away.
        /// </summary>
        public static void SetECProperties( IECInstance ecInstance, RepositoryConnection ecConnection, params KeyValuePair<string,string>[] properties)
        {
            PersistenceService persistenceService = PersistenceServiceFactory.GetService();
            
            ChangeSet changeSet = new ChangeSet();

            // Calls the ChangeSet overload below; with no pairs the instance is still added and
            // committed with no values changed.
            SetECProperties( ecInstance, ecConnection, changeSet, properties );

            persistenceService.CommitChangeSet( ecConnection, changeSet );
        }

        /// <summary>
        /// Adds the instance to the change set as modified and sets each pair's property (key: its name, value: its
        /// value as text). Nothing is committed here.
        /// </summary>
        public static void SetECProperties( IECInstance ecInstance, RepositoryConnection ecConnection, ChangeSet changeSet, params KeyValuePair<string,string>[] properties)
        {
            // A name the class does not define fails inside SetAsString after the instance is
            // already in the change set.
            changeSet.Add( ecInstance, ChangeSetElementState.Modified_BeginOnly );
            foreach( KeyValuePair<string,string> property in properties )
            {
                ecInstance.SetAsString( property.Key, property.Value );
            }
        }

        /// <summary>
        /// Maps an EC instance ID back to its element, model reference and local key; returns false
        /// on a failed lookup or on any exception.
        /// </summary>
        public static bool TryGetElement(RepositoryConnection connection, string instanceId, out Bentley.Internal.MicroStation.Elements.Element element, out Bentley.Internal.MicroStation.ModelReference modelReferencee, out string localKey) 
        {
            bool succeeded = false;
            // The out values are cleared first, so on failure they stay null unless a step after
            // the lookup throws.
            element = null;
            modelReferencee = null;
            localKey = null;
            try  {
                IntPtr modelRefP;
                modelRefP = IntPtr.Zero;
                UInt64 elementId = 0; 
                // On success this fills the model-ref pointer and 64-bit element ID that the two
                // element objects below are built from.
                succeeded = Bentley.DGNECPlugin.DgnECPersistence.TryGetElementInfo(connection, instanceId, out modelRefP, out elementId, out localKey);
                if (succeeded)
                {
                    element = Bentley.Internal.MicroStation.Elements.Element.FromElementID(elementId, modelRefP);
                    modelReferencee = Bentley.Internal.MicroStation.ModelReference.FromHandle(modelRefP);
                }

            }
            catch (Exception)
            {
                // Every exception becomes a false result, so callers only learn success or
                // failure, not the cause.
                succeeded = false;
            }
            return succeeded;
        }

        /// <summary>
        /// For callers that need no local key; it is fetched and dropped.
        /// </summary>
        public static bool TryGetElement(RepositoryConnection connection, string instanceId, out Bentley.Internal.MicroStation.Elements.Element element, out Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            String localKey=null;
            return TryGetElement(connection, instanceId, out element, out modelRef, out localKey);
            
        }

        /// <summary>
        /// Same lookup, but true only when the element exists and is of type T; e.g. asking for a
        /// subtype when the element is another kind gives false and a null element.
        /// </summary>
        public static bool TryGetElement<T>(RepositoryConnection connection, string instanceId, out T element, out Bentley.Internal.MicroStation.ModelReference modelRef) where T : Bentley.Internal.MicroStation.Elements.Element
        {
            String localKey=null;
            Bentley.Internal.MicroStation.Elements.Element basicElement = null;
            bool success = TryGetElement(connection, instanceId, out basicElement, out modelRef, out localKey);

            try
            {
                // A null basicElement casts to null without throwing, which the final element !=
                // null check turns into false.
                element = (T)basicElement;
            }
            catch (System.InvalidCastException)
            {
                element = null;
                success = false;
            }

            // Both the lookup and the cast must succeed; a failed lookup gives false even when the
            // cast did not throw.
            return (success && (element != null));
        }

        /// <summary>
        /// Loads every instance on the element and returns the first whose class name matches
        /// exactly (case-sensitive, ordinal); null when none matches.
        /// </summary>
        public static IECInstance GetFirstInstanceOfClassOnElement(RepositoryConnection connection, Bentley.Internal.MicroStation.Elements.Element element, string ecClassName)
        {

            // The order of the loaded list decides which instance is "first" when an element has
            // several of the class.
            foreach (IECInstance instance in TGECHelper.GetInstancesOnElement(connection, element))
            {
                if (instance.ClassDefinition.Name.Equals(ecClassName))
                {
                    return instance;
                }
            }

            return null;

        }

        /// <summary>
        /// Matches on ecClass.Name only, so a class with the same name from another schema also
        /// matches.
        /// </summary>
        public static IECInstance GetFirstInstanceOfClassOnElement(RepositoryConnection connection, Bentley.Internal.MicroStation.Elements.Element element, IECClass ecClass)
        {
            return GetFirstInstanceOfClassOnElement(connection, element, ecClass.Name);
        }

        /// <summary>
        /// Builds the element from its ID and the model's model-ref pointer, then searches through
        /// the model's own EC connection.
        /// </summary>
        public static IECInstance GetFirstInstanceOfClassOnElement(ITGModel model, UInt64 elementId, string ecClassName)
        {
            IntPtr modelRefPtr = model.GetModelReference().DgnModelRefIntPtr;
            return GetFirstInstanceOfClassOnElement(model.ECConnection, Bentley.Internal.MicroStation.Elements.Element.FromElementID(elementId, modelRefPtr), ecClassName);
        }

        /// <summary>
        /// Same as the string overload, using the class's name.
        /// </summary>
        public static IECInstance GetFirstInstanceOfClassOnElement(ITGModel model, UInt64 elementId, IECClass ecClass)
        {
            IntPtr modelRefPtr = model.GetModelReference().DgnModelRefIntPtr;
            return GetFirstInstanceOfClassOnElement(model.ECConnection, Bentley.Internal.MicroStation.Elements.Element.FromElementID(elementId, modelRefPtr), ecClass.Name);
        }

        /// <summary>
        /// Loads all EC instances on the element that belong to this connection, with no load
        /// modifiers.
        /// </summary>
        public static IList<IECInstance> GetInstancesOnElement(RepositoryConnection connection, Bentley.Internal.MicroStation.Elements.Element element)
        {
            return ECInstancePersistenceManager.LoadECInstanceListFilteredByConnection(connection, element, EC.Persistence.LoadModifiers.None);
        }

		#endregion

        /// <summary>
        /// Registers, once per schema, the extended types the property pane uses to show and edit
        /// topoGRAPH properties: Sheet gets five, GraphicScale four, and Point, Ramp and Table
        /// three each. A class missing from the schema is skipped; the result is always true.
        /// </summary>
        public static bool SetTopographTypeConverters(IECSchema ecSchema)
		{
			// Only a null schema throws; the missing-class checks below never do.
			if( ecSchema == null ) throw new ArgumentNullException( "ecSchema cannot be null" );

			// ExtSheetStyle
			IECClass ecClass = ecSchema[ ECSHEET_CLASS ];
			if( ecClass != null )
			{
				// Each property gets the same three steps: create a named extended type, attach it
				// to the property, then register its converter.
				IECProperty ecProperty = ecClass[ EC_PROP_STYLE ];
                // Each extended type has its own name, so a converter set on one property never
                // spreads to another.
                IECInstance extType1 = ECPropertyPane.CreateExtendedType("ExtSheetStyle");
                ECPropertyPane.SetExtendedType(ecProperty, extType1);				
                ECPropertyPane.SetExtendedTypeTypeConverter(extType1, typeof(StyleSheetConverter));

                IECProperty ecProperty1 = ecClass[EC_PROP_TEXTSTYLE];
                IECInstance extType8 = ECPropertyPane.CreateExtendedType("ExtSheetTextStyle");
                ECPropertyPane.SetExtendedType(ecProperty1, extType8);				
                ECPropertyPane.SetExtendedTypeTypeConverter(extType8, typeof(TextStyleConverter));
				
				// Rotation is shown and parsed through AngleConverter.
				IECProperty ecProperty3 = ecClass[ECSHEET_PROP_ROTATION];
                IECInstance extType9 = ECPropertyPane.CreateExtendedType("ExtSheetRotation");
				ECPropertyPane.SetExtendedType( ecProperty3 , extType9 );
				ECPropertyPane.SetExtendedTypeTypeConverter(extType9 , typeof( AngleConverter ) );
				
				// MeshType is shown and parsed through SheetMeshTypeTypeConverter.
				IECProperty ecProperty5 = ecClass[ECSHEET_PROP_MESHTYPE];
                IECInstance extType11 = ECPropertyPane.CreateExtendedType("ExtMeshType");
				ECPropertyPane.SetExtendedType( ecProperty5 , extType11 );
				ECPropertyPane.SetExtendedTypeTypeConverter(extType11 , typeof( SheetMeshTypeTypeConverter ) );

                IECProperty ecProperty7 = ecClass[EC_PROP_LINETEMPLATE];
                IECInstance extType13 = ECPropertyPane.CreateExtendedType("ExtSheetLineTemplate");
                ECPropertyPane.SetExtendedType(ecProperty7, extType13);
                ECPropertyPane.SetExtendedTypeTypeConverter(extType13, typeof(LineTemplateConverter));
            }

			// ExtPointStyle
			ecClass = ecSchema[ ECPOINT_CLASS ];
			if( ecClass != null )
			{
				// Point style uses its own converter, StylePointConverter.
				IECProperty ecProperty = ecClass[ EC_PROP_STYLE ];
                IECInstance extType1 = ECPropertyPane.CreateExtendedType("ExtPointStyle");
                ECPropertyPane.SetExtendedType(ecProperty, extType1);				
                ECPropertyPane.SetExtendedTypeTypeConverter(extType1, typeof(StylePointConverter));
				
				// The symbol shape is chosen through CellDefinitionTypeConverter.
				IECProperty ecProperty8 = ecClass[ECPOINT_PROP_SYMBOLSHAPE];
                IECInstance extType2 = ECPropertyPane.CreateExtendedType("ExtSymbolShape");
				ECPropertyPane.SetExtendedType( ecProperty8  , extType2  );
				ECPropertyPane.SetExtendedTypeTypeConverter( extType2 , typeof( CellDefinitionTypeConverter ) );
				
				IECProperty ecProperty9 = ecClass[ECPOINT_PROP_SYMBOLCOLOR];
                // For colors the converter and the WinForms editor go on the extended type before
                // it is attached to the property, unlike the attach-first order elsewhere.
                IECInstance extType3 = ECPropertyPane.CreateExtendedType("ExtSymbolColor");                
				ECPropertyPane.SetExtendedTypeTypeConverter( extType3 , typeof( TGColorTypeConverter ) );
                // Adds a WinForms editor for the color value next to its converter.
                ECPropertyPane.SetExtendedTypeWinFormUIEditor(extType3, typeof(global::Bentley.topoGRAPH.Support.TGColorTypeEditor));
                ECPropertyPane.SetExtendedType(ecProperty9, extType3);				
			}

			// ExtRampStyle
			ecClass = ecSchema[ ECRAMP_CLASS ];
			if( ecClass != null )
			{
				
				// Ramp style uses StyleRampConverter.
				IECProperty ecProperty6 = ecClass[EC_PROP_STYLE];
                IECInstance extType12 = ECPropertyPane.CreateExtendedType("ExtRampStyle");
                ECPropertyPane.SetExtendedType(ecProperty6, extType12);
                ECPropertyPane.SetExtendedTypeTypeConverter(extType12, typeof(StyleRampConverter));
				
				// The ramp Type property is edited through RampTypeConverter.
				IECProperty ecProperty7 = ecClass[ECRAMP_PROP_TYPE];
                IECInstance extType13 = ECPropertyPane.CreateExtendedType("ExtRampType");
                ECPropertyPane.SetExtendedType(ecProperty7, extType13);
                ECPropertyPane.SetExtendedTypeTypeConverter(extType13, typeof(RampTypeConverter));

                // Ramp line template reuses LineTemplateConverter under its own extended type
                // name.
                IECProperty ecProperty8 = ecClass[EC_PROP_LINETEMPLATE];
                IECInstance extType14 = ECPropertyPane.CreateExtendedType("ExtRampLineTemplateType");
                ECPropertyPane.SetExtendedType(ecProperty8, extType14);
                ECPropertyPane.SetExtendedTypeTypeConverter(extType14, typeof(LineTemplateConverter));
			}

			// ExtTableStyle
			ecClass = ecSchema[ ECTABLE_CLASS ];
			if( ecClass != null )
			{
				// Table style uses StyleTableConverter; text style and line template reuse the
				// shared converters.
				IECProperty ecProperty = ecClass[ EC_PROP_STYLE ];
                IECInstance extType1 = ECPropertyPane.CreateExtendedType("ExtTableStyle");
				ECPropertyPane.SetExtendedType( ecProperty, extType1 );
				ECPropertyPane.SetExtendedTypeTypeConverter( extType1 , typeof( StyleTableConverter ) );

                // TextStyleConverter is shared with Sheet and GraphicScale, each under its own
                // extended type name.
                IECProperty ecProperty3 = ecClass[EC_PROP_TEXTSTYLE];
                IECInstance extType10 = ECPropertyPane.CreateExtendedType("ExtTableTextStyle");
                ECPropertyPane.SetExtendedType(ecProperty3, extType10);
                ECPropertyPane.SetExtendedTypeTypeConverter(extType10, typeof(TextStyleConverter));             

				// Table line template also goes through LineTemplateConverter.
				IECProperty ecProperty9 = ecClass[ EC_PROP_LINETEMPLATE ];
                IECInstance extType13 = ECPropertyPane.CreateExtendedType("ExtTableLineTemplateType");
				ECPropertyPane.SetExtendedType( ecProperty9 , extType13 );
				ECPropertyPane.SetExtendedTypeTypeConverter( extType13 , typeof( LineTemplateConverter ) );
			}

			// ExtGraphicScaleStyle
			ecClass = ecSchema[ ECGRASCALE_CLASS ];
			if( ecClass != null )
			{	
				// GraphicScale style uses StyleGraphicScaleConverter.
				IECProperty ecProperty = ecClass[ EC_PROP_STYLE ];
                IECInstance extType1 = ECPropertyPane.CreateExtendedType("ExtGraphicScaleStyle");
                ECPropertyPane.SetExtendedType(ecProperty, extType1);
                ECPropertyPane.SetExtendedTypeTypeConverter(extType1, typeof(StyleGraphicScaleConverter));
				
                // Text style again goes through TextStyleConverter.
                IECProperty ecProperty3 = ecClass[EC_PROP_TEXTSTYLE];
                IECInstance extType10 = ECPropertyPane.CreateExtendedType("ExtGraphicScaleTextStyle");
                ECPropertyPane.SetExtendedType(ecProperty3, extType10);
                ECPropertyPane.SetExtendedTypeTypeConverter(extType10, typeof(TextStyleConverter));

				IECProperty ecProperty9 = ecClass[EC_PROP_LINETEMPLATE];
                // The name string here differs in form from the other "Ext" names; EC keys on the
                // exact string.
                IECInstance extType13 = ECPropertyPane.CreateExtendedType("ExGraphicScaleLineTemplateType");
				ECPropertyPane.SetExtendedType(ecProperty9 , extType13);
				ECPropertyPane.SetExtendedTypeTypeConverter(extType13 , typeof(LineTemplateConverter));

				// Fill color uses the same converter and editor as the point SymbolColor, in the
				// same order.
				IECProperty ecProperty11 = ecClass[ECGRASCALE_PROP_FILLCOLOR];
                IECInstance extType14 = ECPropertyPane.CreateExtendedType("ExtFillColor");
				ECPropertyPane.SetExtendedTypeTypeConverter(extType14, typeof(TGColorTypeConverter));
                ECPropertyPane.SetExtendedTypeWinFormUIEditor(extType14, typeof(global::Bentley.topoGRAPH.Support.TGColorTypeEditor));
                ECPropertyPane.SetExtendedType(ecProperty11, extType14);				
			}

			// Returns true even when no class was found, so the result says nothing about what was
			// registered.
			return true;
		}
	}	
}
