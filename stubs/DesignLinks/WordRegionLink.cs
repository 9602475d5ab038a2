// Stand-in for the design-links framework: a link to a heading or bookmark of a word-processor document.
namespace Bentley.DesignLinks
{
    public class WordRegionLink : TargetFileLink, IWordRegionLink, IFileDescriptor
    {
        private WordRegionType m_regionType;
        private string m_targetName;
        private int m_sequenceNumber;

        public bool SetTarget (WordRegionType regionType, string targetName, int sequenceNumber)
        {
            if (string.IsNullOrEmpty (targetName))
                return false;
            m_regionType = regionType;
            m_targetName = targetName;
            m_sequenceNumber = sequenceNumber;
            return true;
        }

        public WordRegionType GetTargetType ()
        {
            return m_regionType;
        }

        public string GetTargetName ()
        {
            return m_targetName;
        }

        public override string GetTypeKey ()
        {
            return WordRegionType.Heading == m_regionType ? DesignLinks.LINK_TYPEKEY_WordHeading : DesignLinks.LINK_TYPEKEY_WordRegion;
        }
    }
}
