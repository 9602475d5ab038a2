// Stand-in for the DWG library: a growable list of object ids.
namespace Teigha.DatabaseServices
{
    public class ObjectIdCollection : System.Collections.ObjectModel.Collection<ObjectId>
    {
    }
}
