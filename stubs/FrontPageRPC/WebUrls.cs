// Stand-in for the FrontPage RPC client library: a document URL split into its site and its file in the site.
namespace Bentley.FrontPageRPC
{
    public class WebUrls
    {
        public WebUrls (string siteUrl, string fileUrl)
        {
            SiteUrl = siteUrl;
            FileUrl = fileUrl;
        }

        public string SiteUrl { get; private set; }
        public string FileUrl { get; private set; }
    }
}
