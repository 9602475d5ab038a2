// Stand-in for the design-links framework: a link validation that does nothing with invalid links.
namespace Bentley.DesignLinks
{
    public class NopLinkValidation : ILinkValidation
    {
        public void OnInvalidLink (ILink link)
        {
        }
    }
}
