// Stand-in for the Telerik reporting library: how an item looks. Values not set come from the report's style
// sheet, then (font and text colour) from the container, then the defaults.
using System.Drawing;

namespace Telerik.Reporting.Drawing
{
    public class Style
    {
        Color? backgroundColor, color;
        HorizontalAlign? textAlign;
        VerticalAlign? verticalAlign;
        bool? visible;

        public Style()
        {
            Font = new Font();
            BorderStyle = new Sides<BorderType>(BorderType.None);
            BorderWidth = new Sides<Unit>(Unit.Point(1));
            BorderColor = new Sides<Color>(Color.Black);
            Padding = new Sides<Unit>(Unit.Zero);
        }

        public Color BackgroundColor { get { return backgroundColor ?? Color.Transparent; } set { backgroundColor = value; } }
        public Color Color { get { return color ?? Color.Black; } set { color = value; } }
        public HorizontalAlign TextAlign { get { return textAlign ?? HorizontalAlign.Left; } set { textAlign = value; } }
        public VerticalAlign VerticalAlign { get { return verticalAlign ?? VerticalAlign.Top; } set { verticalAlign = value; } }
        public bool Visible { get { return visible ?? true; } set { visible = value; } }
        public Font Font { get; private set; }
        public Sides<BorderType> BorderStyle { get; private set; }
        public Sides<Unit> BorderWidth { get; private set; }
        public Sides<Color> BorderColor { get; private set; }
        public Sides<Unit> Padding { get; private set; }

        /// <summary>This style laid over another: what is set here wins. With inheritOnly only the font and the
        /// text colour come from under (what a container passes on to its items).</summary>
        internal Style Over(Style under, bool inheritOnly)
        {
            var s = new Style();
            s.color = color ?? under.color;
            s.Font = Font.Over(under.Font);
            if (inheritOnly)
            {
                s.backgroundColor = backgroundColor; s.textAlign = textAlign; s.verticalAlign = verticalAlign; s.visible = visible;
                s.BorderStyle = BorderStyle; s.BorderWidth = BorderWidth; s.BorderColor = BorderColor; s.Padding = Padding;
                return s;
            }
            s.backgroundColor = backgroundColor ?? under.backgroundColor;
            s.textAlign = textAlign ?? under.textAlign;
            s.verticalAlign = verticalAlign ?? under.verticalAlign;
            s.visible = visible ?? under.visible;
            s.BorderStyle = BorderStyle.Over(under.BorderStyle);
            s.BorderWidth = BorderWidth.Over(under.BorderWidth);
            s.BorderColor = BorderColor.Over(under.BorderColor);
            s.Padding = Padding.Over(under.Padding);
            return s;
        }
    }
}
