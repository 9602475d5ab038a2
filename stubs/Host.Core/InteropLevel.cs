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

        /// <summary>True for the model's active level; setting it makes it the active one.</summary>
        public bool IsActive
        {
            get { return null != m_level.Model && m_level.Model.ActiveLevel == m_level.Number; }
            set
            {
                if (value && null != m_level.Model)
                    m_level.Model.ActiveLevel = m_level.Number;
            }
        }

        public int Number
        {
            get { return (int)m_level.Number; }
        }

        public string Description { get; set; }

        public int ElementColor
        {
            get { return null == m_level.ElementColor ? 0 : m_level.ElementColor.Index; }
            set { m_level.ElementColor = new Bentley.Internal.MicroStation.Elements.ElementColor (value); }
        }

        public int ElementLineWeight
        {
            get { return m_level.ElementWeight; }
            set { m_level.ElementWeight = value; }
        }
    }
}
