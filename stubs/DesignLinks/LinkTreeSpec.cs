// Stand-in for the design-links framework: what a stored link tree is found by: its owning file and name.
namespace Bentley.DesignLinks
{
    public class LinkTreeSpec : ILinkTreeSpec, System.IComparable
    {
        private readonly string m_owningFile;
        private readonly string m_name;
        private readonly LinkTreeKey m_key = LinkTreeKey.Project;

        public LinkTreeSpec (string owningFile, string name, LinkTreeKey key) : this (owningFile, name)
        {
            m_key = key;
        }

        public LinkTreeSpec (string owningFile, string name)
        {
            m_owningFile = owningFile ?? "";
            m_name = name ?? "";
        }

        public string GetOwningFile ()
        {
            return m_owningFile;
        }

        public string GetName ()
        {
            return m_name;
        }

        public override bool Equals (object obj)
        {
            ILinkTreeSpec other = obj as ILinkTreeSpec;
            return null != other && string.Equals (m_owningFile, other.GetOwningFile (), System.StringComparison.OrdinalIgnoreCase) && m_name == other.GetName ();
        }

        public override int GetHashCode ()
        {
            return m_owningFile.ToLowerInvariant ().GetHashCode () ^ m_name.GetHashCode ();
        }

        public string GetFilePath ()
        {
            return m_owningFile;
        }

        public string GetTreeName ()
        {
            return m_name;
        }

        /// <summary>The tree's name, for lists that show a spec by a property.</summary>
        public string TreeName
        {
            get { return m_name; }
        }

        public LinkTreeKey GetTypeKey ()
        {
            return m_key;
        }

        /// <summary>0 when both name the same tree of the same file; else ordered by file, then name.</summary>
        public int CompareTo (object obj)
        {
            ILinkTreeSpec other = obj as ILinkTreeSpec;
            if (null == other)
                return 1;
            int result = string.Compare (m_owningFile, other.GetOwningFile (), System.StringComparison.OrdinalIgnoreCase);
            return 0 != result ? result : string.CompareOrdinal (m_name, other.GetName ());
        }
    }
}
