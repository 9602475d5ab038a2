namespace TextEditor.Properties
{
    /// <summary>The add-in's strings (Resources.resx).</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager s_resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (null == s_resourceMan)
                    s_resourceMan = new global::System.Resources.ResourceManager ("TextEditor.Properties.Resources", typeof (Resources).Assembly);
                return s_resourceMan;
            }
        }

        internal static string AddToFavoriteListMenuItem
        {
            get { return ResourceManager.GetString ("AddToFavoriteListMenuItem"); }
        }

        internal static string NoValideFontFamily
        {
            get { return ResourceManager.GetString ("NoValideFontFamily"); }
        }

        internal static string SymbolInserterText
        {
            get { return ResourceManager.GetString ("SymbolInserterText"); }
        }

        internal static string Warning
        {
            get { return ResourceManager.GetString ("Warning"); }
        }
    }
}
