// Stand-in for the design-links framework: a link to a print definition of a print set.
using Bentley.MicroStation.Print;

namespace Bentley.DesignLinks
{
    public interface IPrintDefinitionLink : ILink
    {
        IPrintDefinition PrintDefinition { get; }
    }
}
