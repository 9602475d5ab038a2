// Stand-in for the host program: a provider of an explorer panel, told apart by its name.
namespace Bentley.MicroStation.General
{
    public interface IProvider
    {
        string Name { get; }
        /// <summary>The name shown to the user.</summary>
        string LocalizedName { get; }
        bool IsEnabled { get; }
        /// <summary>Starts the provider: its tree is shown and follows the host's changes.</summary>
        void Enable ();
        void Disable ();
        /// <summary>The object the provider was made for (its add-in or dialog).</summary>
        object Application { get; }
    }
}
