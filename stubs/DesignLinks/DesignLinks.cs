// Stand-in for the design-links framework: the framework's entry point, its link type keys and the link manager.
namespace Bentley.DesignLinks
{
    public static class DesignLinks
    {
        public const string LINK_TYPEKEY_File = "File";
        public const string LINK_TYPEKEY_Model = "Model";
        public const string LINKSET_TYPEKEY_Folder = "Folder";

        private static readonly ILinkManager s_manager = new LinkManager ();

        public static ILinkManager GetManager ()
        {
            return s_manager;
        }
    }
}
