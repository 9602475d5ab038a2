// Stand-in for the DWG library: a growable list of DWF page data.
namespace Teigha.Export_Import
{
    public class DwfPageDataCollection : System.Collections.ObjectModel.Collection<DWFPageData>
    {
    }
}
