// Stand-in for the UI control library: how a group panel container sizes its groups.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public enum GroupLayoutPreset
    {
        PREFERREDWIDTHANDFULLGROUPCLIENTWIDTH = 0,
        ManualGroupSizerButtons = 1,
        DefaultLayout = PREFERREDWIDTHANDFULLGROUPCLIENTWIDTH,
    }
}
