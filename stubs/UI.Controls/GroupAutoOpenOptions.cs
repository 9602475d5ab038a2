// Stand-in for the UI control library: how a group panel opens when its header is clicked.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public enum GroupAutoOpenOptions
    {
        EXPANDCOLLAPSE = 0,
        /// <summary>The group opens only when its display state is set.</summary>
        None = 1,
        /// <summary>Open groups stay open; clicking a header opens or closes only that group.</summary>
        ButtonGroup = 2,
        /// <summary>The first group opens when groups are added and none is open.</summary>
        AutoOpenFirstPanel = 3,
    }
}
