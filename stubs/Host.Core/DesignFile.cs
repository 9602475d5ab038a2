// Stand-in for the host program's COM-style object model: the active design file, seen through its in-memory model:
// its levels, text styles, line styles and fonts.
namespace Bentley.Interop.MicroStationDGN
{
    public class DesignFile
    {
        private readonly Bentley.Internal.MicroStation.ModelReference m_model;

        public DesignFile (Bentley.Internal.MicroStation.ModelReference model)
        {
            m_model = model;
        }

        public Levels Levels
        {
            get { return new Levels (m_model); }
        }

        public TextStyles TextStyles
        {
            get { return new TextStyles (); }
        }

        public LineStyles LineStyles
        {
            get { return new LineStyles (m_model); }
        }

        public Fonts Fonts
        {
            get { return new Fonts (); }
        }

        /// <summary>The models of the file.</summary>
        public ModelReferences Models
        {
            get { return new ModelReferences (); }
        }

        /// <summary>The view windows, numbered from 1.</summary>
        public Views Views
        {
            get { return new Views (); }
        }

        public Fence Fence
        {
            get { return new Fence (); }
        }

        /// <summary>Adds a level numbered after the highest the file holds.</summary>
        public Level AddNewLevel (string levelName)
        {
            int number = 0;
            foreach (Bentley.Internal.MicroStation.Level level in m_model.Levels)
                number = System.Math.Max (number, (int)level.Number);
            return new Level (m_model.AddLevel (levelName, (Bentley.Internal.MicroStation.LevelID)(number + 1)));
        }

        public void DeleteLevel (Level level)
        {
            Bentley.Internal.MicroStation.Level own = m_model.FindLevel ((Bentley.Internal.MicroStation.LevelID)level.ID);
            if (null != own)
                m_model.Levels.Remove (own);
        }

        /// <summary>Writes the level table to the file; the stand-in's levels live in the file already.</summary>
        public void RewriteLevels ()
        {
        }
    }
}
