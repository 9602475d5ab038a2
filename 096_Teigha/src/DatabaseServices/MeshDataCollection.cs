/*
 * Bundles a mesh's vertex points, face integers, entity colors and material ids as four
 * collections. The constructor stores them. After that, each property setter accepts only the
 * collection it already holds and throws Runtime.Exception for any other value, so changes go
 * through the returned collections.
 */
using System;
using Teigha.Runtime;
using Teigha.Geometry;
using Teigha.Colors;

namespace Teigha.DatabaseServices
{
  /// <group Other_Structs>
  public partial struct MeshDataCollection
  {

    /// <summary>
    /// Constructor (MeshDataCollection)
    /// </summary>
    ///
    public MeshDataCollection(Point3dCollection pts,
                              Int32Collection faces,
                              EntityColorCollection colors,
                              ObjectIdCollection materialIds)
    { 
      // The arguments are assigned as given, with no null check.
      faceArray = faces;
      materialIdArray = materialIds;
      vertexArray = pts;
      colorArray = colors;
    }


    public ObjectIdCollection MaterialIdArray
    {
      get { return materialIdArray; }
      set
      {
        // Assigning the value already held does nothing. Any value that compares unequal throws.
        if(value != materialIdArray)
          throw new Runtime.Exception();
      }
    }
    public Int32Collection FaceArray
    {
      get { return faceArray; }
      set
      {
        if(value != faceArray)
          throw new Runtime.Exception();
      }
    }
    public Point3dCollection VertexArray
    {
      get { return vertexArray; }
      set
      {
        if(value != vertexArray)
          throw new Runtime.Exception();
      }
    }
    public EntityColorCollection ColorArray
    {
      get { return colorArray; }
      set
      {
        if(value != colorArray)
          throw new Runtime.Exception();
      }
    }

  }
}
