// Stand-in for the design-links framework: the framework's entry point, its link type keys and the link manager.
namespace Bentley.DesignLinks
{
    public static class DesignLinks
    {
        public const string LINK_TYPEKEY_File = "File";
        public const string LINK_TYPEKEY_Model = "Model";
        public const string LINK_TYPEKEY_Reference = "Reference";
        public const string LINKSET_TYPEKEY_Folder = "Folder";
        public const string LINKSET_TYPEKEY_LinkFolder = "LinkFolder";
        public const string LINK_TYPEKEY_ConfigurationVariable = ConfigurationVariableLink.TypeKey;
        public const string LINK_TYPEKEY_URLLink = "URL";
        public const string LINK_TYPEKEY_Folder = "FileFolder";
        public const string LINK_TYPEKEY_Region = "Region";
        public const string LINK_TYPEKEY_WordRegion = "WordBookmark";
        public const string LINK_TYPEKEY_WordHeading = "WordHeading";
        public const string LINK_TYPEKEY_PDFRegion = "PDFBookmark";
        public const string LINK_TYPEKEY_ExcelSheet = "ExcelSheet";
        public const string LINK_TYPEKEY_LinkLinkSet = "LinkLinkSet";

        public enum Status
        {
            SUCCESS = 0,
            ERROR = 32768,
        }
        /// <summary>The property of a clipboard moniker instance that holds the node's full path in its tree.</summary>
        public const string XMLTAG_LinkTreeFullPath = "LinkTreeFullPath";

        private static readonly ILinkManager s_manager = new LinkManager ();

        public static ILinkManager GetManager ()
        {
            return s_manager;
        }

        /// <summary>Reads link nodes put on the clipboard (ILinkTreeNodeArray.GetClipboardData) and calls the callback
        /// once per source tree with a moniker instance per node.</summary>
        public static void ProcessClipboardData (string clipboardData, ProcessClipboardDataCallback callback, object userArg)
        {
            if (string.IsNullOrEmpty (clipboardData) || null == callback)
                return;
            Bentley.ECObjects.Schema.ECClass monikerClass = new Bentley.ECObjects.Schema.ECClass ("LinkTreeNodeMoniker");
            monikerClass.Add (new Bentley.ECObjects.Schema.ECProperty (XMLTAG_LinkTreeFullPath, Bentley.ECObjects.ECObjects.StringType));
            System.Xml.XmlDocument document = new System.Xml.XmlDocument ();
            document.LoadXml (clipboardData);
            foreach (System.Xml.XmlElement treeElement in document.DocumentElement.SelectNodes ("Tree"))
            {
                Bentley.ECObjects.Instance.ECInstanceList monikers = new Bentley.ECObjects.Instance.ECInstanceList ();
                foreach (System.Xml.XmlElement nodeElement in treeElement.SelectNodes ("Node"))
                {
                    Bentley.ECObjects.Instance.ECInstance moniker = new Bentley.ECObjects.Instance.ECInstance (monikerClass);
                    moniker[XMLTAG_LinkTreeFullPath].StringValue = nodeElement.GetAttribute (XMLTAG_LinkTreeFullPath);
                    monikers.Add (moniker);
                }
                callback (treeElement.GetAttribute ("File"), treeElement.GetAttribute ("Name"), monikers, userArg);
            }
        }

        /// <summary>The stored tree of the name in the file; null when there is none.</summary>
        public static ILinkTree Open (string fileName, string treeName)
        {
            ILinkTreeSpec spec = s_manager.FindProjectTree (treeName, fileName);
            return null == spec ? null : s_manager.ReadLinkTree (spec, false);
        }

        /// <summary>A temporary tree whose root holds a file link (folder link for a folder moniker) per moniker.</summary>
        public static ILinkTree CreateLinkTreeFromMonikers (Bentley.Internal.MicroStation.MSBaseMonikerList monikers)
        {
            Adapter.LinkTree tree = new Adapter.LinkTree (LinkTreeKey.LT_Temporary, "", "");
            ILinkTreeBranch folder = s_manager.CreateLinkSet (LINKSET_TYPEKEY_Folder);
            ILinkTreeBranch root = tree.CreateBranch (folder.GetLinkSet (), folder.GetHandler (), null);
            tree.SetRoot (root);
            for (int i = 0; null != monikers && i < monikers.GetCount (); i++)
            {
                Bentley.Internal.MicroStation.MSBaseMoniker moniker = monikers.GetEntry (i);
                if (moniker is Bentley.Internal.MicroStation.MSFolderMoniker)
                {
                    FolderLink link = (FolderLink)s_manager.CreateLink (LINK_TYPEKEY_Folder).GetLink ();
                    link.SetMonikerString (moniker.GetMonikerString ());
                    tree.CreateLeaf (link, link.Handler, root).SetName (System.IO.Path.GetFileName (moniker.GetMonikerString ().TrimEnd ('/', '\\')));
                }
                else
                    CreateFileLinkFromMonikerWithName (root, (Bentley.Internal.MicroStation.MSDocumentMoniker)moniker, System.IO.Path.GetFileName (moniker.GetMonikerString ()));
            }
            return tree;
        }

        /// <summary>Adds a file link to the moniker's file, named as given, at the end of the branch.</summary>
        public static ILinkTreeLeaf CreateFileLinkFromMonikerWithName (ILinkTreeBranch parent, Bentley.Internal.MicroStation.MSDocumentMoniker moniker, string name)
        {
            ILinkTreeLeaf leaf = s_manager.CreateLink (LINK_TYPEKEY_File);
            ((FileLink)leaf.GetLink ()).SetMonikerString (null == moniker.FullPath ? moniker.GetMonikerString () : moniker.FullPath);
            leaf.SetName (name);
            parent.AddChild (leaf, -1);
            return leaf;
        }
    }
}
