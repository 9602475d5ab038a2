// Stand-in for the UI control library: why a group panel's display state changes.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public enum GroupDisplayStateChangeReason
    {
        /// <summary>Set through the DisplayState property.</summary>
        Programmatic = 0,
        /// <summary>The user clicked the group's header.</summary>
        HeaderClick = 1,
        /// <summary>The user clicked the header's push pin.</summary>
        HeaderPushPin = 2,
        /// <summary>The group's container opened or closed it (one open group at a time, auto open).</summary>
        TaskGroupContainerRequest = 3,
    }
}
