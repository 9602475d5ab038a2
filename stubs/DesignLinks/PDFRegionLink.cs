// Stand-in for the design-links framework: a link to a bookmark of a PDF document.
namespace Bentley.DesignLinks
{
    public class PDFRegionLink : TargetFileLink, IPDFRegionLink, IFileDescriptor
    {
        private string m_targetName;

        public void SetTarget (PDFRegionType regionType, string targetName, int match)
        {
            m_targetName = targetName;
        }

        public string GetTargetName ()
        {
            return m_targetName;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_PDFRegion;
        }
    }
}
