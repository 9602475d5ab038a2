// Stand-in for the design-links framework: a link to a print set.
using Bentley.MicroStation.Print;

namespace Bentley.DesignLinks
{
    public interface IPrintSetLink : ILink
    {
        IPrintSet PrintSet { get; }
        string GetPath ();
    }
}
