// Stand-in for the host program: a level of a model, with the symbology elements "by level" take from it.
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation
{
    public class Level
    {
        private readonly ModelReference m_model;
        private readonly LevelID m_number;
        private string m_name;

        internal Level (ModelReference model, LevelID number, string name)
        {
            m_model = model;
            m_number = number;
            m_name = name;
            ElementColor = new ElementColor (0);
        }

        /// <summary>The level of that number in the model; its name is empty when the model has none.</summary>
        public Level (ModelReference model, LevelID number)
        {
            m_model = model;
            m_number = number;
            Level found = null == model ? null : model.FindLevel (number);
            m_name = null == found ? "" : found.m_name;
            ElementColor = null == found ? new ElementColor (0) : found.ElementColor;
            ElementWeight = null == found ? 0 : found.ElementWeight;
            ElementLineStyle = null == found ? LineStyleID.Solid : found.ElementLineStyle;
        }

        public ModelReference Model
        {
            get { return m_model; }
        }

        public LevelID Number
        {
            get { return m_number; }
        }

        public string DisplayName
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public ElementColor ElementColor { get; set; }

        public int ElementWeight { get; set; }

        public LineStyleID ElementLineStyle { get; set; }
    }
}
