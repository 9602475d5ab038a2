// Stand-in for the design-links framework: a link whose target can be printed by a print organizer.
namespace Bentley.DesignLinks
{
    public interface IPlotDescriptor
    {
        bool CanSelectPlot ();
    }
}
