using Teigha.Geometry;
using Teigha.Colors;

namespace Teigha.DatabaseServices
{
  public partial struct MeshDataCollection
  {
    private Point3dCollection vertexArray;
    private Int32Collection faceArray;
    private EntityColorCollection colorArray;
    private ObjectIdCollection materialIdArray;
  }
}
