// Stand-in for the host program's COM-style object model: a text style of the design file; its ID is its place in
// the file's style table, from 1.
namespace Bentley.Interop.MicroStationDGN
{
    public class TextStyle
    {
        public TextStyle (Bentley.Internal.MicroStation.TextStyle style)
        {
            Style = style;
        }

        /// <summary>The file's own style.</summary>
        internal Bentley.Internal.MicroStation.TextStyle Style { get; private set; }

        public string Name
        {
            get { return Style.Name; }
        }

        public int ID
        {
            get { return Bentley.Internal.MicroStation.TextStyle.GetAll (false).IndexOf (Style) + 1; }
        }

        /// <summary>The file's style of that ID; null for none (0, the default) or an unknown one.</summary>
        internal static TextStyle FromID (int id)
        {
            System.Collections.Generic.List<Bentley.Internal.MicroStation.TextStyle> styles = Bentley.Internal.MicroStation.TextStyle.GetAll (false);
            return id >= 1 && id <= styles.Count ? new TextStyle (styles[id - 1]) : null;
        }

        /// <summary>Text size: the file's style keeps it.</summary>
        public double Height
        {
            get { return Style.Height; }
            set { Style.Height = value; }
        }

        public double Width
        {
            get { return Style.Width; }
            set { Style.Width = value; }
        }

        public MsdTextJustification Justification { get; set; } = MsdTextJustification.msdTextJustificationLeftBottom;

        public int Color { get; set; }

        public double NodeLineSpacing { get; set; }

        public MsdTextNodeLineSpacingType NodeLineSpacingType { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsOverlined { get; set; }

        public bool IsUnderlined { get; set; }

        public Font Font
        {
            get { return null == Style.FontName ? null : new Bentley.Interop.MicroStationDGN.Fonts ()[Style.FontName]; }
            set { Style.FontName = null == value ? null : value.GetName (); }
        }
    }
}
