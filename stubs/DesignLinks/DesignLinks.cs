// Stand-in for the design-links framework: the framework's entry point, its link type keys and the link manager.
namespace Bentley.DesignLinks
{
    public static class DesignLinks
    {
        public const string LINK_TYPEKEY_File = "File";
        public const string LINK_TYPEKEY_Model = "Model";
        public const string LINKSET_TYPEKEY_Folder = "Folder";
        public const string LINKSET_TYPEKEY_LinkFolder = "LinkFolder";
        public const string LINK_TYPEKEY_ConfigurationVariable = ConfigurationVariableLink.TypeKey;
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
    }
}
