/*
 * Holds the text style settings for drawn text: face, color, size in millimetres, four style
 * flags, offsets, rotation and alignment, and saves them to and restores them from a binary
 * stream. The properties are plain wrappers over private fields, and their order attributes set
 * the order a property grid shows them in. SerializeIn reads fields in the same order SerializeOut
 * writes them, after the base class handles its own part. A second, small attribute class carries
 * three display flags and has no logic.
 */
using System;
using SysaNix;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using TortaTix.General;
using System.ComponentModel.Design.Serialization;

namespace CPGraphic.Font
{
    //Definición de la clase CPTextProperties
    [TypeConverterAttribute(typeof(SysaNix.PropertySorter))]
    public class CPTextProperties : CPObject
    {
        #region Atributos
        //Cara de la letra
        private string m_face;
        //Color de la letra
        private Color m_color;
        //Ancho de las letras (mm)
        private double m_width;
        //Altura de las letras (mm)
        private double m_height;
        //Negrita
        private bool m_bold;
        //Italica
        private bool m_italic;
        //Subrayada
        private bool m_underlined;
        //Tachada
        private bool m_striked;
        //Desplazamiento en el eje x.
        private double m_xDisplacement;
        //Desplazamiento en el eje y.
        private double m_yDisplacement;
        //Inclinación del texto.
        private CPAngle m_rotation;
        //Alineacion del texto
        private TextAlignment m_alignment;
        #endregion

        #region Propiedades
        //Cara de la letra
        [PropertyOrderAttribute(10)]
        public string Face
        {
            get { return m_face; }
            set { m_face=value;}
        }
            
        //Color de la letra
        [PropertyOrderAttribute(20)]
        public Color Color
        {
            get { return m_color; }
            set { m_color=value;}
        }
        
        //Ancho de las letras (mm)
        [TypeConverter(typeof(CPDimensionConverter))]
        [PropertyOrderAttribute(30)]
        public double Width
        {
            // The setter does no checking, so zero or negative sizes are stored as given; the same
            // holds for Height and both displacements.
            get { return m_width; }
            set { m_width=value;}
        }
    
        //Altura de las letras (mm)
        [TypeConverter(typeof(CPDimensionConverter))]
        [PropertyOrderAttribute(40)]
        public double Height
        {
            get { return m_height; }
            set { m_height=value;}
        }

        //Negrita
        [PropertyOrderAttribute(50)]
        public bool Bold
        {
            get { return m_bold; }
            set { m_bold=value;}
        }
                          
        //Italica
        [PropertyOrderAttribute(60)]
        public bool Italic
        {
            get { return m_italic; }
            set { m_italic=value;}
        }
        
        //Subrayada
        [PropertyOrderAttribute(70)]
        public bool Underline
        {
            get { return m_underlined; }
            set { m_underlined=value;}
        }
        
        //Tachada
        [PropertyOrderAttribute(80)]
        public bool Striked
        {
            get { return m_striked; }
            set { m_striked=value;}
        }
             
        //Desplazamiento en el eje x.
        [TypeConverter(typeof(CPDimensionConverter))]
        [PropertyOrderAttribute(90)]     
        public double XDisplacement
        {
            get { return m_xDisplacement; }
            set { m_xDisplacement=value;}
        } 
        
        //Desplazamiento en el eje y.
        [TypeConverter(typeof(CPDimensionConverter))]
        [PropertyOrderAttribute(100)]
        public double YDisplacement
        {
            get { return m_yDisplacement; }
            set { m_yDisplacement=value;}
        } 
       
        //Inclinación del texto.
        [TypeConverter(typeof(CPAngleConverter))]
        [PropertyOrderAttribute(110)]       
        public CPAngle Rotation
        {
            get { return m_rotation; }
            set { m_rotation=value;}
        }   
         
        //Alineacion del texto
        [PropertyOrderAttribute(120)]       
        public TextAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment=value;}
        }      
        #endregion
        
        #region Constructores
        //Constructor por defecto.
        public CPTextProperties():
        base(ObjectType.Style,1) 
        //Constructor
        {
            // These defaults are the state a freshly built object has, and the parameterized
            // constructor relies on them for the fields it does not take.
            Face="SIMPLEX";
            Color=Color.White;
            Width=1.1;
            Height=1.5;
            Bold=false;
            Italic=false;
            Underline=false;
            Striked=false;
            XDisplacement=0.0;
            YDisplacement=0.0;
            Rotation=new CPAngle(0.0);
            Alignment=TextAlignment.BottomLeft;
        }
        
        //Constructor asignando los parámetros.
        public CPTextProperties(string face, Color color, double width, double height, bool bold,
                                bool italic, bool underlined, bool striked):
        this() 
        //Constructor
        {
            // Because this() runs first, XDisplacement and YDisplacement stay 0.0, Rotation stays
            // a zero angle and Alignment stays BottomLeft.
            Face=face;
            Color=color;
            Width=width;
            Height=height;
            Bold=bold;
            Italic=italic;
            Underline=underlined;
            Striked=striked;
        }
        
        //Constructor copia
        public CPTextProperties(CPTextProperties textProperties):
        base(ObjectType.Style,1) //Constructor
        {
            // This constructor calls the base directly instead of this(), so every one of the
            // twelve properties must be assigned here or it would keep its type default.
            Face=textProperties.Face;
            Color=textProperties.Color;
            Width=textProperties.Width;
            Height=textProperties.Height;
            Bold=textProperties.Bold;
            Italic=textProperties.Italic;
            Underline=textProperties.Underline;
            Striked=textProperties.Striked;
            XDisplacement=textProperties.XDisplacement;
            YDisplacement=textProperties.YDisplacement;
            Rotation=new CPAngle(textProperties.Rotation);
            Alignment=textProperties.Alignment;
        }
        #endregion
        
        #region Serializacion
        public override void SerializeIn(BinaryReader binStream)
        {
            // The base call reads its own data first and sets Version; fields are read only for
            // version 1, and for any other version the object keeps its current values, which are
            // the constructor defaults on a new instance.
            base.SerializeIn(binStream);

            if (this.Version==1)
            {
                // The read order must match SerializeOut exactly: string, color, two doubles, four
                // booleans, two doubles, rotation, then a 32-bit alignment.
                Face=binStream.ReadString();
                Color=SerializeColorIn(binStream);
                Width=binStream.ReadDouble();
                Height=binStream.ReadDouble();
                Bold=binStream.ReadBoolean();
                Italic=binStream.ReadBoolean();
                Underline=binStream.ReadBoolean();
                Striked=binStream.ReadBoolean();
                XDisplacement=binStream.ReadDouble();
                YDisplacement=binStream.ReadDouble();
                // Rotation is read into the object the property already holds rather than
                // replaced, so it depends on the constructors having set Rotation.
                Rotation.SerializeIn(binStream); 
                // The alignment is stored as its Int32 value and cast back to the enum.
                Alignment=(TextAlignment)binStream.ReadInt32();
            }
        }
        
        public override void SerializeOut(BinaryWriter binStream)
        {
            // The base data is written first so that the base call in SerializeIn consumes the
            // same bytes before the field reads start.
            base.SerializeOut (binStream);
            // BinaryWriter writes the string with a length prefix, which ReadString expects; a
            // null Face makes this call throw ArgumentNullException.
            binStream.Write(Face);
            SerializeColorOut(binStream,Color);
            binStream.Write(Width);
            binStream.Write(Height);
            binStream.Write(Bold);
            binStream.Write(Italic);
            binStream.Write(Underline);
            binStream.Write(Striked);
            binStream.Write(XDisplacement);
            binStream.Write(YDisplacement);
            Rotation.SerializeOut(binStream); 
            // The cast makes the enum go out as four bytes, matching ReadInt32 on the way in.
            binStream.Write((Int32)Alignment);
        }
        #endregion
        
        #region Utilidades
        //Monta la representación de la referencia como texto.
        public override string ToString()
        {
            // Only face and color appear; with the defaults this gives "SIMPLEX, White", while an
            // unnamed color falls back to Color.ToString(), e.g. "SIMPLEX, Color [A=255, R=16,
            // G=32, B=48]".
            string text="";
            if(Color.IsNamedColor)
            {   
                text=Face+", "+Color.Name;
            }
            else
            {
                text=Face+", "+Color.ToString();
            }
            return text;
        }
        #endregion
    }

    /// <summary>
    /// Holds three flags for whether rotation, displacement and alignment are shown; nothing in
    /// this file reads them.
    /// </summary>
    public class CPTextPropertiesAttribute:System.Attribute
    {
        public bool ShowRotation
        {
            get;set;
        }
        
        public bool ShowDisplacement
        {
            get;set;
        }
        
        public bool ShowAlignment
        {
            get;set;
        }
        
        /// <summary>
        /// The three flags are positional, in the order rotation, displacement, alignment.
        /// </summary>
        public CPTextPropertiesAttribute(bool showRotation,bool showDisplacement,bool showAlignment)
        {
            ShowRotation=showRotation;            
            ShowDisplacement=showDisplacement;
            ShowAlignment=showAlignment;
        }
    }
}
