// Stand-in for the design-links framework: what a stored link tree is found by: its owning file and name.
namespace Bentley.DesignLinks
{
    public class LinkTreeSpec : ILinkTreeSpec
    {
        private readonly string m_owningFile;
        private readonly string m_name;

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
    }
}
