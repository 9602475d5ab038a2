// Stand-in for the DWG library: a growable list of page parameters.
namespace Teigha.GraphicsSystem
{
    public class PageParamsCollection : System.Collections.ObjectModel.Collection<PageParams>
    {
    }
}
