// Stand-in for the DWG library: the kind of a sub-entity.
namespace Teigha.DatabaseServices
{
    public enum SubentityType
    {
        Null = 0,
        Face = 1,
        Edge = 2,
        Vertex = 3,
        Class = 5
    }
}
