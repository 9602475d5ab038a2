// Stand-in for the host program's COM-style object model: a text element: text at an origin, turned by a rotation, in a text style.
namespace Bentley.Interop.MicroStationDGN
{
    public class TextElement : Element
    {
        private readonly Element m_element;

        /// <summary>The text element an element is (see Element.AsTextElement).</summary>
        public TextElement (Element element) : base (element.InternalType)
        {
            m_element = element;
        }

        internal TextElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
            m_element = this;
        }

        /// <summary>A new text (Application.CreateTextElement1).</summary>
        internal TextElement (string text, Point3d origin, Matrix3d rotation) : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.Text)
        {
            m_element = this;
            Text = text;
            Points.Add (origin.ToDPoint3d ());
            Rotation = rotation;
        }

        public Matrix3d Rotation { get; set; } = Matrix3d.Identity;

        public Point3d Origin
        {
            get { return 0 == Points.Count ? new Point3d () : Point3d.FromDPoint3d (Points[0]); }
        }

        /// <summary>The text's style: the file's style of the element's style id; null for the default.</summary>
        public TextStyle TextStyle
        {
            get { return m_textStyle ?? (m_textStyle = TextStyle.FromID (m_element.TextStyleId) ?? new TextStyle (Bentley.Internal.MicroStation.TextStyle.ActiveSetting ())); }
            set
            {
                m_textStyle = value;
                m_element.TextStyleId = null == value ? 0 : value.ID;
            }
        }

        private TextStyle m_textStyle;

        /// <summary>The size the text takes: its characters' count times the style's width, by the style's height.</summary>
        public void GetTotalTextSize (out double length, out double height)
        {
            TextStyle style = TextStyle;
            length = (Text ?? "").Length * style.Width;
            height = style.Height;
        }
    }
}
