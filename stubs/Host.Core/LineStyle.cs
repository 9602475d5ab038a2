// Stand-in for the host program: a line style of a model, by number or name. Standard styles 0 to 7 are named by
// their number, "ByLevel" and "ByCell" stand for the settings, and the model's named styles are numbered from 1000.
using System;
using System.Globalization;

namespace Bentley.Internal.MicroStation
{
    public class LineStyle
    {
        public const int FirstNamedStyle = 1000;
        public static readonly string ByLevelString = "ByLevel";
        public static readonly string ByCellString = "ByCell";

        private readonly ModelReference m_model;
        private readonly LineStyleID m_number;
        private readonly string m_name;

        public LineStyle (ModelReference model, LineStyleID number)
        {
            m_model = model;
            m_number = number;
            m_name = NameOf (model, number);
        }

        public LineStyle (IntPtr model, LineStyleID number) : this (ModelReference.FromHandle (model), number)
        {
        }

        /// <summary>The line style a level gives its elements.</summary>
        public LineStyle (IntPtr model, Level level) : this (ModelReference.FromHandle (model), level.ElementLineStyle)
        {
        }

        /// <summary>The style of that name: a standard number, ByLevel, ByCell or a named style; invalid when unknown.</summary>
        public LineStyle (ModelReference model, string name)
        {
            m_model = model;
            m_name = name;
            int number;
            if (null == name)
                m_number = LineStyleID.InvalidStyle;
            else if (name == ByLevelString)
                m_number = LineStyleID.StyleByLevel;
            else if (name == ByCellString)
                m_number = LineStyleID.StyleByCell;
            else if (int.TryParse (name, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 0 && number <= 7)
                m_number = (LineStyleID)number;
            else
            {
                int index = null == model ? -1 : model.LineStyleNames.IndexOf (name);
                m_number = index < 0 ? LineStyleID.InvalidStyle : (LineStyleID)(FirstNamedStyle + index);
            }
        }

        private static string NameOf (ModelReference model, LineStyleID number)
        {
            if (LineStyleID.StyleByLevel == number)
                return ByLevelString;
            if (LineStyleID.StyleByCell == number)
                return ByCellString;
            int value = (int)number;
            if (value >= 0 && value <= 7)
                return value.ToString (CultureInfo.InvariantCulture);
            int index = value - FirstNamedStyle;
            if (null != model && index >= 0 && index < model.LineStyleNames.Count)
                return model.LineStyleNames[index];
            return null;
        }

        public string Name
        {
            get { return m_name; }
        }

        public bool IsCustom
        {
            get { return (int)m_number >= FirstNamedStyle && LineStyleID.InvalidStyle != m_number && LineStyleID.StyleByCell != m_number && LineStyleID.StyleByLevel != m_number; }
        }

        public LineStyleID GetNumber (bool validate)
        {
            return m_number;
        }
    }
}
