// Stand-in for the DWG library: a growable list of line types for a drawing context.
namespace Teigha.GraphicsInterface
{
    public class LinetypeCollection : System.Collections.ObjectModel.Collection<DatabaseServices.ObjectId>
    {
    }
}
