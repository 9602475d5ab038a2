// Stand-in for the design-explorer framework: told when the elements an element-list provider lists change.
namespace Bentley.DesignExplorer
{
    public delegate void ElementListChangedHandler (object sender, System.EventArgs eventArgs);
}
