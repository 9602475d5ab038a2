// Stand-in for the design-links framework: a link to a print set (a file the print organizer reads itself).
namespace Bentley.DesignLinks
{
    public interface IPlotSetLink : ILink
    {
    }
}
