// Stand-in for the Janus tab control: the border drawn around a page.
namespace Janus.Windows.UI.Tab
{
    public enum PageBorder
    {
        Default, None, Solid, ThinRaised, Custom
    }
}
