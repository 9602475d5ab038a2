// Stand-in for the design-explorer framework: what feeds a navigator tree its nodes.
namespace Bentley.DesignExplorer
{
    public interface INavigatorTreeProvider : Bentley.MicroStation.General.IProvider
    {
        NavigatorNode CreateRoot ();
        bool DoesAllowChildren (NavigatorNode nodeIn);
        void RegisterNode (NavigatorNode nodeIn);
        void DeregisterNode (NavigatorNode nodeIn);
        Bentley.UI.Controls.WinForms.NavigatorTree NavigatorTree { get; set; }
    }
}
