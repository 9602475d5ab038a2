/*
 * CPSymbolCollection keeps symbols in a dictionary keyed by each symbol's Guid, and uses its
 * CPObject parent as the drawing settings. Its constructor fills the dictionary with ten built-in
 * symbols marked Reserved, each given a fixed GUID from CPGraphConstants and drawn in small model
 * units around the origin. Symbols are looked up by GUID or by case-insensitive name. SizeWorld
 * forwards a scale to every symbol, and binary serialization writes a count followed by each
 * symbol; reading replaces the whole dictionary. CPSymbolProperties holds a symbol reference with
 * colour, scale and rotation, but stores only the symbol's GUID in the stream. Reading it
 * therefore needs a collection that is already loaded.
 */
using System;
using TortaTix;
using System.Collections.Generic;
using System.IO;
using CPGraphic.Document.Settings;
using TortaTix.BasicObjects;
using TortaTix.General;
using SysaNix;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using TortaTix.Point;


namespace CPGraphic.Symbol
{
    #region CPSymbolCollection

    /// <summary>
    /// Represents a collection of symbols.
    /// </summary>
    public class CPSymbolCollection : CPObject
    {
        #region Properties

        /// <summary>
        /// The inherited Parent doubles as the drawing settings. The getter casts it, so Parent
        /// must be a CPDrawingSettings or null, or the cast throws InvalidCastException.
        /// </summary>
        private CPDrawingSettings DrawingSettings
        {
            get { return (CPDrawingSettings)Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// Keyed by CPSymbol.Guid, so a symbol's Guid must be set before it is added.
        /// </summary>
        private Dictionary<Guid, CPSymbol> Symbols { get; set; }

        #endregion

        #region Constructor

        public CPSymbolCollection( CPDrawingSettings drawingSettings )
            : base( ObjectType.Symbol )
        {
            // Must be set before CreateDefaultSymbols, because every default CPSymbol receives
            // DrawingSettings in its constructor. The dictionary must also exist before any Add
            // call.
            DrawingSettings = drawingSettings;
            Symbols = new Dictionary<Guid, CPSymbol>();
            CreateDefaultSymbols();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the default symbols 
        /// </summary>
        private void CreateDefaultSymbols()
        {
            // triangle 
            CPSymbol symbol = new CPSymbol( CPSymbolString.TriangleString, CPSymbolString.Default, DrawingSettings );
            // Each default symbol is marked Reserved, and its Guid is replaced before Add so that
            // it is keyed by its fixed constant.
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolTriangle );
            // Closed outline: the fourth point repeats the first, (-0.0006, -0.0003), giving three
            // edges. The shape spans 0.0012 in width and 0.001 in height.
            CPPolyline geo = new CPPolyline( PolylineType.Polyline );
            geo.Points.Add( new CPPoint3D( -0.0006, -0.0003, 0 ) );
            geo.Points.Add( new CPPoint3D( 0, 0.0007, 0 ) );
            geo.Points.Add( new CPPoint3D( 0.0006, -0.0003, 0 ) );
            geo.Points.Add( new CPPoint3D( -0.0006, -0.0003, 0 ) );
            symbol.AddItem( geo );
            Add( symbol );

            // small ball
            symbol = new CPSymbol( CPSymbolString.SmallBallString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolSmallBall );
            // A circle centred on the origin with radius 0.0003. The ball symbol below uses the
            // same form with radius 0.0005.
            CPArc arc = new CPArc( new CPPoint3D( 0, 0, 0 ), 0.0003 );
            symbol.AddItem( arc );
            Add( symbol );

            // square
            symbol = new CPSymbol( CPSymbolString.SquareString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolSquare );
            // Half-side 0.00025 gives a 0.0005 square. A fifth point repeats the first to close
            // it.
            geo = new CPPolyline( PolylineType.Polyline );
            geo.Points.Add( new CPPoint3D( -0.00025, -0.00025, 0 ) );
            geo.Points.Add( new CPPoint3D( 0.00025, -0.00025, 0 ) );
            geo.Points.Add( new CPPoint3D( 0.00025, 0.00025, 0 ) );
            geo.Points.Add( new CPPoint3D( -0.00025, 0.00025, 0 ) );
            geo.Points.Add( new CPPoint3D( -0.00025, -0.00025, 0 ) );
            symbol.AddItem( geo );
            Add( symbol );

            // cross (+1)
            symbol = new CPSymbol( CPSymbolString.CrossString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolCross );
            // The four points form two spans through the origin, each 0.001 long: first
            // horizontal, then vertical. The type is Multiline, not the closed Polyline used
            // above.
            geo = new CPPolyline( PolylineType.Multiline );
            geo.Points.Add( new CPPoint3D( -0.0005, 0, 0 ) );
            geo.Points.Add( new CPPoint3D( 0.0005, 0, 0 ) );
            geo.Points.Add( new CPPoint3D( 0, -0.0005, 0 ) );
            geo.Points.Add( new CPPoint3D( 0, 0.0005, 0 ) );
            symbol.AddItem( geo );
            Add( symbol );

            // The point symbol is given no geometry items. CPSymbolProperties also falls back to
            // it when a copied symbol's GUID is missing.
            symbol = new CPSymbol( CPSymbolString.PointString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolPoint );
            Add( symbol );

            // tree
            symbol = new CPSymbol( CPSymbolString.TreeString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolTree );
            // The tree is five counter-clockwise arcs of radius 0.00115. Their centres sit around
            // the origin, at about x = ±0.00109 and ±0.00176, and at (0, -0.00185).
            CPArc arc1 = new CPArc( new CPPoint3D( -0.00109, 0.0015, 0 ), new CPAngle( 0.00109, 0.00037 ),
                new CPAngle( -0.00069, -0.00092 ), 0.00115, ArcSense.CounterClockwise );
            symbol.AddItem( arc1 );
            arc1 = new CPArc( new CPPoint3D( -0.00176, -0.00057, 0 ), new CPAngle( -0.00002, 0.00115 ),
                new CPAngle( 0.00066, -0.00094 ), 0.00115, ArcSense.CounterClockwise );
            symbol.AddItem( arc1 );
            arc1 = new CPArc( new CPPoint3D( 0, -0.00185, 0 ), new CPAngle( -0.0011, 0.00034 ),
                new CPAngle( 0.0011, 0.00034 ), 0.00115, ArcSense.CounterClockwise );
            symbol.AddItem( arc1 );
            arc1 = new CPArc( new CPPoint3D( 0.00176, -0.00057, 0 ), new CPAngle( -0.00066, -0.00094 ),
                new CPAngle( 0.00002, 0.00115 ), 0.00115, ArcSense.CounterClockwise );
            symbol.AddItem( arc1 );
            arc1 = new CPArc( new CPPoint3D( 0.00109, 0.0015, 0 ), new CPAngle( 0.00069, -0.00092 ),
                new CPAngle( -0.00109, 0.00037 ), 0.00115, ArcSense.CounterClockwise );
            symbol.AddItem( arc1 );
            Add( symbol );

            // pole
            symbol = new CPSymbol( CPSymbolString.PoleString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolPole );
            // Six points in three pairs: a vertical span from (0,0) to (0,0.005), a 0.003-wide
            // cross span at y 0.003, and a 0.002-wide span at y 0.004.
            CPPolyline polyline = new CPPolyline( PolylineType.Multiline );
            polyline.Points.Add( new CPPoint3D( 0, 0, 0 ) );
            polyline.Points.Add( new CPPoint3D( 0, 0.005, 0 ) );
            polyline.Points.Add( new CPPoint3D( -0.0015, 0.003, 0 ) );
            polyline.Points.Add( new CPPoint3D( 0.0015, 0.003, 0 ) );
            polyline.Points.Add( new CPPoint3D( -0.001, 0.004, 0 ) );
            polyline.Points.Add( new CPPoint3D( 0.001, 0.004, 0 ) );
            symbol.AddItem( polyline );
            Add( symbol );

            // x
            symbol = new CPSymbol( CPSymbolString.XString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolX );
            // Two diagonal spans corner to corner across a 0.0007 by 0.001 box.
            polyline = new CPPolyline( PolylineType.Multiline );
            polyline.Points.Add( new CPPoint3D( -0.00035, -0.0005, 0 ) );
            polyline.Points.Add( new CPPoint3D( 0.00035, 0.0005, 0 ) );
            polyline.Points.Add( new CPPoint3D( 0.00035, -0.0005, 0 ) );
            polyline.Points.Add( new CPPoint3D( -0.00035, 0.0005, 0 ) );
            symbol.AddItem( polyline );
            Add( symbol );

            // bars
            symbol = new CPSymbol( CPSymbolString.BarsString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolBars );
            // Two slanted spans: one from (-0.00035, -0.0005) up to (-0.0001, 0.0005), and one
            // from (0.00035, 0.0005) down to (0.0001, -0.0005).
            polyline = new CPPolyline( PolylineType.Multiline );
            polyline.Points.Add( new CPPoint3D( -0.00035, -0.0005, 0 ) );
            polyline.Points.Add( new CPPoint3D( -0.0001, 0.0005, 0 ) );
            polyline.Points.Add( new CPPoint3D( 0.00035, 0.0005, 0 ) );
            polyline.Points.Add( new CPPoint3D( 0.0001, -0.0005, 0 ) );
            symbol.AddItem( polyline );
            Add( symbol );

            // ball
            symbol = new CPSymbol( CPSymbolString.BallString, CPSymbolString.Default, DrawingSettings );
            symbol.Reserved = true;
            symbol.Guid = new Guid( CPGraphConstants.GuidSymbolBall );
            arc = new CPArc( new CPPoint3D( 0, 0, 0 ), 0.0005 );
            symbol.AddItem( arc );
            Add( symbol );
        }

        public void Add( CPSymbol symbol )
        {
            // Dictionary.Add throws ArgumentException when the Guid is already present. For
            // example, adding a symbol that reuses a default symbol's GUID throws.
            Symbols.Add( symbol.Guid, symbol );
        }

        public bool Remove( CPSymbol symbol )
        {
            // Returns false when no symbol has that Guid; the match is by Guid, not by reference.
            return Symbols.Remove( symbol.Guid );
        }

        public bool Remove( Guid guid )
        {
            return Symbols.Remove( guid );
        }

        public CPSymbol Get( Guid guid )
        {
            CPSymbol symbol;
            // TryGetValue leaves symbol null when the key is missing, so Get returns null rather
            // than throwing.
            Symbols.TryGetValue( guid, out symbol );
            return symbol;
        }

        public CPSymbol Get( string name )
        {
            // A linear scan comparing lower-cased names, so "Tree" matches "tree". The first match
            // in dictionary enumeration order is returned, and a null name throws
            // NullReferenceException at ToLower.
            foreach ( CPSymbol sym in Symbols.Values )
            {
                if ( sym.Name.ToLower() == name.ToLower() )
                {
                    return sym;
                }
            }

            return null;
        }

        public List<CPSymbol> GetSymbolList()
        {
            // A new list is built on each call, so adding to or removing from it leaves the
            // collection unchanged. The CPSymbol objects themselves are shared.
            List<CPSymbol> list = new List<CPSymbol>();
            list.AddRange( Symbols.Values );
            return list;
        }

        #region CPObject methods

        /// <summary>
        /// Forwards the same scale to every symbol, built-in ones included.
        /// </summary>
        public void SizeWorld( double scale )
        {
            foreach ( CPSymbol symbol in Symbols.Values )
            {
                symbol.SizeWorld( scale );
            }
        }

        public override void SerializeIn( BinaryReader binStream )
        {
            base.SerializeIn( binStream );

            // Reads the Int32 count that SerializeOut writes before the symbols.
            int symCount = binStream.ReadInt32();

            // Clearing drops the defaults built by the constructor; the result holds only the
            // symbols in the stream. Two symbols in the stream with the same Guid would make Add
            // throw partway through.
            Symbols.Clear();
            for ( int i = 0; i < symCount; i++ )
            {
                CPSymbol symbol = new CPSymbol( "", "", DrawingSettings );
                symbol.SerializeIn( binStream );
                Add( symbol );
            }
        }

        public override void SerializeOut( BinaryWriter binStream )
        {
            base.SerializeOut( binStream );

            // The count is written first and the symbols in dictionary order after it, matching
            // the read loop in SerializeIn.
            binStream.Write( Symbols.Count );
            foreach ( CPSymbol symbol in Symbols.Values )
            {
                symbol.SerializeOut( binStream );
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region CPSymbolProperties

    /// <summary>
    /// Represents the propreties of a symbol.
    /// </summary>
    [TypeConverter( typeof( PropertySorter ) )]
    public class CPSymbolProperties : CPObject
    {
        #region Properties

        /// <summary>
        /// Order values of 10, 20, 30 and 40 leave gaps so a property can be placed between
        /// existing ones.
        /// </summary>
        [PropertyOrder( 10 )]
        public CPSymbol Symbol
        {
            get;
            set;
        }

        [PropertyOrder( 20 )]
        public System.Drawing.Color Color { get; set; }

        [PropertyOrder( 30 )]
        [TypeConverter( typeof( CPDimensionConverter ) )]
        public double Scale { get; set; }

        [PropertyOrder( 40 )]
        [TypeConverter( typeof( CPAngleConverter ) )]
        public CPAngle Rotation { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Cria uma nova instância de um símbolo
        /// </summary>
        /// <param name="symbol">Símbolo</param>
        /// <param name="color">Cor</param>
        /// <param name="scale">Escala</param>
        public CPSymbolProperties( CPSymbol symbol, System.Drawing.Color color, double scale, CPAngle rotation )
            : base( ObjectType.Style )
        {
            // Stores the given references as they are, so this object shares the symbol and the
            // rotation instance with the caller.
            Symbol = symbol;
            Color = color;
            Scale = scale;
            Rotation = rotation;
        }

        public CPSymbolProperties( CPSymbolProperties symbolProperties, CPDrawingSettings drawingSettings )
            : base( ObjectType.Style )
        {
            // Looks the symbol up by GUID in the target settings, so the copy refers to that
            // collection's instance. When the GUID is absent there, it falls back to the point
            // symbol. The rotation is copied into a new CPAngle rather than shared.
            Symbol = drawingSettings.SymbolCollection.Get( symbolProperties.Symbol.Guid );
            if ( Symbol == null ) Symbol = drawingSettings.SymbolCollection.Get( new Guid( CPGraphConstants.GuidSymbolPoint ) );
            Color = symbolProperties.Color;
            Scale = symbolProperties.Scale;
            Rotation = new CPAngle( symbolProperties.Rotation );
        }

        #endregion

        #region Methods

        #region CPObject methods

        public virtual void SerializeIn( BinaryReader binStream, CPSymbolCollection symbols )
        {
            base.SerializeIn( binStream );

            // Fields are read only when Version is 1, in the order GUID string, colour, scale,
            // then rotation. Any other version leaves them unchanged. Rotation must already be
            // non-null, because it is read into in place.
            if ( Version == 1 )
            {
                Guid guid = new Guid( binStream.ReadString() );
                // Get returns null for an unknown GUID, so Symbol can be null after reading; there
                // is no point-symbol fallback here.
                Symbol = symbols.Get( guid );
                Color = base.SerializeColorIn( binStream );
                Scale = binStream.ReadDouble();
                Rotation.SerializeIn( binStream );
            }

        }

        public override void SerializeIn( BinaryReader binStream )
        {
            // The single-argument overload always throws, since the stream holds only the symbol's
            // GUID and a collection is needed to resolve it.
            throw new Exception( "Use SerializeIn( BinaryReader binStream, CPSymbolCollection symbols )" );
        }

        public override void SerializeOut( BinaryWriter binStream )
        {
            base.SerializeOut( binStream );

            // Writes the GUID as a string, then the colour, the scale and the rotation, mirroring
            // the read order. Symbol must be non-null here.
            binStream.Write( Symbol.Guid.ToString() );
            SerializeColorOut( binStream, this.Color );
            binStream.Write( this.Scale );
            Rotation.SerializeOut( binStream );
        }

        #endregion

        public override string ToString()
        {
            string strout = "";

            // A named colour shows its name, for example "Tree, Red". Any other colour uses
            // Color.ToString(), for example "Color [A=255, R=10, G=20, B=30]".
            if ( Color.IsNamedColor )
            {
                strout = Symbol.Name + ", " + Color.Name;
            }
            else
            {
                strout = Symbol.Name + ", " + Color.ToString();
            }

            return strout;
        }

        #endregion
    }

    #endregion
}
