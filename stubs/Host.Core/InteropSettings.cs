// Stand-in for the host program's COM-style object model: the active settings new elements take.
namespace Bentley.Interop.MicroStationDGN
{
    public class Settings
    {
        private static TextStyle s_textStyle;

        /// <summary>The active text style settings; a style set here stays active for the session.</summary>
        public TextStyle TextStyle
        {
            get { return s_textStyle ?? new TextStyle (Bentley.Internal.MicroStation.TextStyle.ActiveSetting ()); }
            set { s_textStyle = value; }
        }

        /// <summary>The active symbology new elements take: the active model's.</summary>
        public int Color
        {
            get { return null == Model.ActiveColor ? 0 : Model.ActiveColor.Index; }
            set { Model.ActiveColor = new Bentley.Internal.MicroStation.Elements.ElementColor (value); }
        }

        public int LineWeight
        {
            get { return Model.ActiveWeight; }
            set { Model.ActiveWeight = value; }
        }

        public LineStyle LineStyle
        {
            get { return LineStyle.FromNumber ((int)Model.ActiveLineStyle); }
            set { Model.ActiveLineStyle = (Bentley.Internal.MicroStation.LineStyleID)(null == value ? 0 : value.Number); }
        }

        public Level Level
        {
            get
            {
                Bentley.Internal.MicroStation.Level level = Model.FindLevel (Model.ActiveLevel);
                return null == level ? null : new Level (level);
            }
            set { Model.ActiveLevel = (Bentley.Internal.MicroStation.LevelID)(null == value ? 0 : value.ID); }
        }

        private static Bentley.Internal.MicroStation.ModelReference Model
        {
            get { return Bentley.Internal.MicroStation.ModelReference.Active; }
        }
    }
}
