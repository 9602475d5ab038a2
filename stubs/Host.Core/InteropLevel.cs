// Stand-in for the host program's COM-style object model: a level of the design file (its model's level).
namespace Bentley.Interop.MicroStationDGN
{
    public class Level
    {
        private readonly Bentley.Internal.MicroStation.Level m_level;

        public Level (Bentley.Internal.MicroStation.Level level)
        {
            m_level = level;
        }

        public string Name
        {
            get { return m_level.Name; }
        }

        public int ID
        {
            get { return (int)m_level.Number; }
        }

        /// <summary>True for the model's active level.</summary>
        public bool IsActive
        {
            get { return null != m_level.Model && m_level.Model.ActiveLevel == m_level.Number; }
        }
    }
}
