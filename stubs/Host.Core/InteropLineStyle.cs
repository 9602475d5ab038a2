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

        /// <summary>The style's number (0-7 standard, named styles from 1000).</summary>
        public int Number
        {
            get { return (int)m_style.GetNumber (false); }
        }

        /// <summary>The active model's style of that number.</summary>
        internal static LineStyle FromNumber (int number)
        {
            return new LineStyle (new Bentley.Internal.MicroStation.LineStyle (Bentley.Internal.MicroStation.ModelReference.Active, (Bentley.Internal.MicroStation.LineStyleID)number));
        }
    }
}
