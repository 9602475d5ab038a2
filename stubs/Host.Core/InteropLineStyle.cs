// Stand-in for the host program's COM-style object model: a line style of the design file.
namespace Bentley.Interop.MicroStationDGN
{
    public class LineStyle
    {
        private readonly Bentley.Internal.MicroStation.LineStyle m_style;

        public LineStyle (Bentley.Internal.MicroStation.LineStyle style)
        {
            m_style = style;
        }

        public string Name
        {
            get { return m_style.Name; }
        }
    }
}
