// Stand-in for the host program: the active settings new elements take (level, weight, line style), read from the
// active model.
namespace Bentley.Internal.MicroStation
{
    public static class Settings
    {
        /// <summary>The name of the active level.</summary>
        public static string Level
        {
            get
            {
                ModelReference model = ModelReference.Active;
                Level level = model.FindLevel (model.ActiveLevel);
                return null == level ? "" : level.DisplayName;
            }
        }

        public static int LineWeight
        {
            get { return ModelReference.Active.ActiveWeight; }
        }

        /// <summary>The name of the active line style ("0" to "7", ByLevel, ByCell or a named style).</summary>
        public static string LineStyleName
        {
            get { return new LineStyle (ModelReference.Active, ModelReference.Active.ActiveLineStyle).Name; }
        }
    }
}
