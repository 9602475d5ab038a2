// Stand-in for the host program's COM-style object model: the line styles of the design file: the standard styles
// 0 to 7, then the file's named styles.
using System.Collections;

namespace Bentley.Interop.MicroStationDGN
{
    public class LineStyles : IEnumerable
    {
        private readonly Bentley.Internal.MicroStation.ModelReference m_model;

        public LineStyles (Bentley.Internal.MicroStation.ModelReference model)
        {
            m_model = model;
        }

        /// <summary>The style of that name (ignoring case); null when the file has none.</summary>
        public LineStyle Find (string name, ModelReference model = null)
        {
            foreach (LineStyle style in this)
                if (string.Equals (style.Name, name, System.StringComparison.OrdinalIgnoreCase))
                    return style;
            return null;
        }

        public int Count
        {
            get { return 8 + m_model.LineStyleNames.Count; }
        }

        public IEnumerator GetEnumerator ()
        {
            for (int number = 0; number < 8; number++)
                yield return new LineStyle (new Bentley.Internal.MicroStation.LineStyle (m_model, (Bentley.Internal.MicroStation.LineStyleID)number));
            for (int index = 0; index < m_model.LineStyleNames.Count; index++)
                yield return new LineStyle (new Bentley.Internal.MicroStation.LineStyle (m_model, (Bentley.Internal.MicroStation.LineStyleID)(Bentley.Internal.MicroStation.LineStyle.FirstNamedStyle + index)));
        }
    }
}
