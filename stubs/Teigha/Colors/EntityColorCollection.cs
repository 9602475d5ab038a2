// Stand-in for the DWG library: a growable list of entity colors.
namespace Teigha.Colors
{
    public class EntityColorCollection : System.Collections.ObjectModel.Collection<Color>
    {
    }
}
