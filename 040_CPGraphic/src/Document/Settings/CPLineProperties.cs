using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using SysaNix;
using TortaTix.General;
using CPGraphic.Pattern;

namespace CPGraphic.Document.Settings {
    /// <summary>
    /// Pattern, colour and thickness for one kind of line. The pattern is stored by Guid and
    /// resolved against a pattern collection when read.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CPLineProperties : CPObject {
        #region Properties
        //Patron que se utilizara en todos los lineProperties por defecto que no se hayan modificado
        [PropertyOrder(10)]
        public CPPatternLine Pattern { get; set; }
        [PropertyOrder(20)]
        public Color Color { get; set; }
        [TypeConverter(typeof(CPDimensionConverter))]
        [PropertyOrder(30)]
        public double Thickness { get; set; }
        #endregion
        /// <summary>
        /// Constructor por defecto para linepropierties, le damos de entrada el patron
        /// </summary>
        /// <param name="pattern"></param>
        public CPLineProperties(CPPatternLine pattern)
            : base( ObjectType.Style, 1 ) {//el nombre del objeto y la version 
                // Defaults are white with zero thickness. The pattern is taken as given and may be
                // whatever the caller looked up.
                this.Color = Color.White;
                this.Pattern = pattern;
                this.Thickness = 0;
        }
        /// <summary>
        /// Constructor por defecto para linepropierties con color y patron, cuando es necesario cambiar color, o se provee del patron
        /// </summary>
        /// <param name="pattern"></param>
        public CPLineProperties(Color color, CPPatternLine pattern)
            : base( ObjectType.Style, 1 ){
                this.Color = color;
                this.Pattern = pattern;
                this.Thickness = 0;
        }
        /// <summary>
        /// Constructor por defecto para linepropierties con color,patron, y thickness, una constructora complets por asi decir
        /// </summary>
        /// <param name="pattern"></param>
        public CPLineProperties(Color color, CPPatternLine pattern, double thickness)
            : base( ObjectType.Style, 1 ){
                this.Color = color;
                this.Pattern = pattern;
                this.Thickness = thickness;
            
        }
        /// <summary>
        /// Constructor que utiliza linepropierties ya existente para copiar sus valores.
        /// </summary>
        /// <param name="lineProperties"></param>
        public CPLineProperties(CPLineProperties lineProperties, CPDrawingSettings drawingSettings)
            : base( ObjectType.Style, 1 ) {
                // Resolves the source pattern by Guid in the target collection, so the copy never
                // holds a pattern from another document. If the Guid is not there, it falls back
                // to the fixed default Guid. lineProperties.Pattern must not be null.
                this.Pattern = drawingSettings.PatternCollection.Get(lineProperties.Pattern.Guid);
                if (this.Pattern == null) { this.Pattern = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517")); }
                this.Color = lineProperties.Color;
                this.Thickness = lineProperties.Thickness;
        }
        #region Overrides
        /// <summary>
        /// Reescribimos el metodo ToString para devolver lo que querramos respecto de las caracteristicas propias del lineproperties
        /// </summary>
        /// <returns>Un string explicativo de las características de este lineproperties</returns>
        public override string ToString() {
            string propertyString = "";
            // Named colours print their name. Others use Color.ToString, which lists the ARGB
            // components. Pattern must be set or this throws.
            if (Color.IsNamedColor) {
                propertyString = Pattern.Name + ", " + this.Color.Name + ", [Thickness=" + SysaNix.CPMath.Fix(this.Thickness, 1).ToString() + "]";
            } else {
                propertyString = Pattern.Name + ", " + this.Color.ToString() + ", [Thickness=" + SysaNix.CPMath.Fix(this.Thickness, 1).ToString() + "]";
            }

            return propertyString;
        }
        #endregion
        #region Métodos de serialización

        ///<summary>Sobrecarga del metodo de deserialización ya que guardamos y recuperamos directamente en el metodo</summary>
        /// <param name="binStream">BinaryReader</param>
        /// <param name="patterns">Coleccion de patrones de la que recuperamos el patron correspondiente a este lineproperties</param>
        public virtual void SerializeIn( BinaryReader binStream, CPPatternLineCollection patterns ) {
            base.SerializeIn( binStream );

            // Only the version 1 layout is read here.
            if (this.Version == 1) {
                this.Color = this.SerializeColorIn( binStream );
                // The pattern Guid is stored as its string form, which matches the Guid.ToString()
                // written by SerializeOut.
                Guid patternGuid = new Guid( binStream.ReadString() );
                this.Pattern = patterns.Get( patternGuid );
                this.Thickness = binStream.ReadDouble();
            }
        }
        ///<summary>Sobrecargamos el metodo original, con la amenaza de que no debemos utilizalo</summary>
        public override void SerializeIn( BinaryReader binStream ) {
            // Reading needs a pattern collection to turn the stored Guid into a pattern, so the
            // plain overload is blocked and callers must pass the collection.
            throw new Exception( "Use SerializeIn( BinaryReader binStream, CPPatternLineCollection patterns )" );
        }
        /// <summary>
        /// Metodo de serializacion  del lineProperties.
        /// </summary>
        /// <param name="binStream">BinaryWriter</param>
        public override void SerializeOut(BinaryWriter binStream) {
            //Serializar todas las propiedades
            base.SerializeOut(binStream);
            // Colour, then pattern Guid string, then thickness. This matches the read order in
            // SerializeIn.
            base.SerializeColorOut(binStream, this.Color);
            binStream.Write(this.Pattern.Guid.ToString());
            binStream.Write(this.Thickness);
        }
        #endregion 
    }
}
