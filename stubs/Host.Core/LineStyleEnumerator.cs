// Stand-in for the host program: walks the line styles a model offers: ByLevel, ByCell, the standard styles 0 to 7,
// then the model's named styles.
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class LineStyleEnumerator : IDisposable
    {
        private readonly List<LineStyle> m_styles = new List<LineStyle> ();
        private int m_index = -1;

        public LineStyleEnumerator (ModelReference model, string nameFilter, bool includeByLevelAndByCell)
        {
            if (includeByLevelAndByCell)
            {
                m_styles.Add (new LineStyle (model, LineStyleID.StyleByLevel));
                m_styles.Add (new LineStyle (model, LineStyleID.StyleByCell));
            }
            for (int number = 0; number <= 7; number++)
                m_styles.Add (new LineStyle (model, (LineStyleID)number));
            for (int index = 0; null != model && index < model.LineStyleNames.Count; index++)
            {
                if (null == nameFilter || model.LineStyleNames[index].IndexOf (nameFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                    m_styles.Add (new LineStyle (model, (LineStyleID)(LineStyle.FirstNamedStyle + index)));
            }
        }

        public bool MoveNext ()
        {
            return ++m_index < m_styles.Count;
        }

        public LineStyle Current
        {
            get { return m_styles[m_index]; }
        }

        public void Dispose ()
        {
        }
    }
}
