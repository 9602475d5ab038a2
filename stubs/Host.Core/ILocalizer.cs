// Stand-in for the host program: the localizer of a section of an add-in's strings. Part 008 names the type and
// calls none of its members.
namespace Bentley.MicroStation.General
{
    public interface ILocalizer
    {
    }
}
