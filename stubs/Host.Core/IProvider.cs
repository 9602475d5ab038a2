// Stand-in for the host program: a provider of an explorer panel, told apart by its name.
namespace Bentley.MicroStation.General
{
    public interface IProvider
    {
        string Name { get; }
        /// <summary>The name shown to the user.</summary>
        string LocalizedName { get; }
    }
}
