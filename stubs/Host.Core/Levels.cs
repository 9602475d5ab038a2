// Stand-in for the host program's COM-style object model: the levels of a design file, in the order they were added.
using System;
using System.Collections;

namespace Bentley.Interop.MicroStationDGN
{
    public class Levels : IEnumerable
    {
        private readonly Bentley.Internal.MicroStation.ModelReference m_model;

        public Levels (Bentley.Internal.MicroStation.ModelReference model)
        {
            m_model = model;
        }

        public int Count
        {
            get { return m_model.Levels.Count; }
        }

        public IEnumerator GetEnumerator ()
        {
            foreach (Bentley.Internal.MicroStation.Level level in new System.Collections.Generic.List<Bentley.Internal.MicroStation.Level> (m_model.Levels))
                yield return new Level (level);
        }

        /// <summary>The level of that name (level names ignore case); null when there is none.</summary>
        public Level Find (string name, object parentLevel)
        {
            foreach (Bentley.Internal.MicroStation.Level level in m_model.Levels)
            {
                if (string.Equals (level.Name, name, StringComparison.OrdinalIgnoreCase))
                    return new Level (level);
            }
            return null;
        }
    }
}
