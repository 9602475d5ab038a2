// Stand-in for the design-links framework: a link to a reference attachment of a design file. Its target is the file
// and model that hold the attachment; it keeps the name of the file attached.
namespace Bentley.DesignLinks
{
    public class ReferenceLink : ModelLink
    {
        public string AttachedFileName { get; set; }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_Reference;
        }
    }
}
