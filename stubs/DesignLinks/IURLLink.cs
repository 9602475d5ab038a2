// Stand-in for the design-links framework: a link to a web address.
namespace Bentley.DesignLinks
{
    public interface IURLLink : ILink
    {
        /// <summary>Sets the address; false when it is not one (empty).</summary>
        bool SetAddress (string address);
        string GetAddress ();
    }
}
