// Stand-in for the design-links framework: a link to the folders a configuration variable names; its bookmark
// tree holds a file link for each file in them.
using System.IO;
using Bentley.DesignLinks.Adapter;
using Bentley.Internal.MicroStation.Interop;

namespace Bentley.DesignLinks
{
    public class ConfigurationVariableLink : Link, IConfigurationVariableLink
    {
        public const string TypeKey = "ConfigurationVariable";

        public string Name { get; set; }

        private string m_filter;

        public void Initialize (string configVar, string filter)
        {
            Name = configVar;
            m_filter = filter;
        }

        public override string GetTypeKey ()
        {
            return TypeKey;
        }

        public override bool IsTargetValid ()
        {
            return !string.IsNullOrEmpty (Name) && MdlConfigVar.IsConfigVarDefined (Name);
        }

        public bool IsBookmarkTreeVisibleFolder ()
        {
            return true;
        }

        public string GetBookmarkTreeIdentifier ()
        {
            return Name;
        }

        /// <summary>A tree whose root holds a file link for each file in the variable's folders (and each file it
        /// names); null when the variable is not defined.</summary>
        public ILinkTree LoadBookmarkTree ()
        {
            string value = string.IsNullOrEmpty (Name) ? null : MdlConfigVar.GetExpandedConfigVar (Name);
            if (null == value)
                return null;
            LinkTree tree = new LinkTree (LinkTreeKey.BookmarkTree, Name, "");
            ILinkTreeBranch folder = DesignLinks.GetManager ().CreateLinkSet (DesignLinks.LINKSET_TYPEKEY_Folder);
            ILinkTreeBranch root = tree.CreateBranch (folder.GetLinkSet (), folder.GetHandler (), null);
            root.SetName (Name);
            tree.SetRoot (root);
            foreach (string entry in value.Split (';'))
            {
                string path = entry.Trim ();
                string[] files = Directory.Exists (path) ? Directory.GetFiles (path, string.IsNullOrEmpty (m_filter) ? "*" : m_filter) : File.Exists (path) ? new string[] { path } : new string[0];
                System.Array.Sort (files, System.StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    FileLink link = (FileLink)DesignLinks.GetManager ().CreateLink (DesignLinks.LINK_TYPEKEY_File).GetLink ();
                    link.SetMonikerString (file);
                    tree.CreateLeaf (link, link.Handler, root).SetName (Path.GetFileName (file));
                }
            }
            return tree;
        }
    }
}
