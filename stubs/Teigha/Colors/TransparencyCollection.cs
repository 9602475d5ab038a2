// Stand-in for the DWG library: a growable list of transparencies (alpha values).
namespace Teigha.Colors
{
    public class TransparencyCollection : System.Collections.ObjectModel.Collection<byte>
    {
    }
}
